/*
 * Edits, inserts and expands positions of the business document held in beleg on this form.
 * Bearbeiten opens a dialog chosen by the type of the selected position. When the user confirms on
 * a document that is not closed, it opens a database transaction, resets and rebooks stock
 * planning, recalculates dependent follow-up positions, saves, and commits, or rolls back on any
 * exception. miArtikel_Click and miBeistellung_Click create one saved position at a time, show its
 * selection dialog, then insert it or delete it, and repeat while the dialog asks for the next
 * one. FolgeArtikelAnwenden and BeistellungAusStücklisteInBeleg add extra positions through
 * InsertBelegPosition, and every path relies on the shared fields beleg, einfügeIndex and
 * lvPositionen.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using DatabaseLibrary.Base;

using ArtikelModul;
using WindowsControlLibrary.Benutzerverwaltung;
using LagerModul;
using StücklistenModul;
using ArtikelModul.Folgeverarbeitung;
using GeschäftspartnerModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace BelegeModul
{
    public partial class BelegEditFormularBase : ZephirBaseForm
    {
        /// <summary>
        /// Edits the selected position. The enabled state of buBearbeiten is the gate: when the
        /// button is disabled, nothing happens, whatever way the method was reached.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (!buBearbeiten.Enabled)
                return;

            // The business partner check comes first and the form values are taken over
            // afterwards; if either returns false, the method stops before any dialog or
            // transaction.
            if (!GeschäftspartnerTest()) return;
			IPosition pos = AusgewähltePosition;

            if (!WerteÜbernehmen()) return;

            // Den Einfügeindex überladen
            einfügeIndex = GetEinfügeIndex();
            // Stays null until a dialog is confirmed on a document that is not closed, so viewing
            // a position, cancelling or editing a closed document never opens a transaction, and
            // Commit and Rollback below run only when one exists.
            IDbTransaction transact = null;
            try
            {
				BelegTyp bt = beleg.BelegTyp;
				PositionsTyp pt = pos.PositionsTyp;
                DialogResult dr = DialogResult.Cancel;
                LagerplanungsTyp lptyp = LagerplanungsTyp.None;

                // Article positions go through the type switch and text positions through
                // PositionsTextDialog; a position of any other kind only gets the selection
                // refresh at the end.
                if (pos is IArtikelPosition)
                {                        
                    IArtikelPosition a = pos as IArtikelPosition;
                    BelegTyp oldBelegTyp = BelegTyp.None;
                    // For a position derived from a predecessor, WR1 becomes the predecessor
                    // quantity minus the quantities of all other positions derived from it. The
                    // query excludes a.ID so the position's own quantity is not counted. Example:
                    // predecessor 10, two sibling positions with 3 and 4, so WR1 = 10 - 7 = 3.
                    if (a.VorgängerPosition != null)
                    {
                        IArtikelPosition VorgänerPos = a.VorgängerPosition;
                        DataReaderEx reader = dbConn.getResultReaderEx(
                            "SELECT fpMenge FROM bestellungartikelpositionen WHERE VorgaengerartikelpositionenID=" + VorgänerPos.ID + " AND BestellungartikelpositionenID<>" + a.ID);

                        // WR1 is zero before the sum, so if reading throws, the exception reaches
                        // the outer catch and WR1 stays 0.
                        WR1 = 0;
                        decimal menge = 0;
                        try
                        {
                            while (reader.Read())
                            {
                                menge += reader.GetDecimal("fpMenge");
                            }
                        }
                        finally
                        {
                            // Closing in finally releases the reader even when GetDecimal throws
                            // partway through the rows.
                            reader.Close();
                        }
                        WR1 = VorgänerPos.Menge - menge;

                        // The predecessor's document type is passed to WarenrestInAbrufRückpflegen
                        // later; it stays BelegTyp.None when there is no predecessor.
                        oldBelegTyp = VorgänerPos.Beleg.BelegTyp;
                    }                    
                    
                    decimal oldMenge = a.Menge;

                    // Each case shows its own dialog and sets dr. Only on OK for a document that
                    // is not closed does it open the transaction and, in most cases, set lptyp. An
                    // unknown type throws, and the outer catch reports it.
                    switch (pt)
                    {
                        case PositionsTyp.Artikel:
                        case PositionsTyp.Beistellung_Lieferant:
						case PositionsTyp.FolgeArtikel:
                            ZephirBaseDialog dlg;
                            // Supplier-provision positions use BeistellDialog and pass
                            // a.EinlagerungErzeugen. Artikel and FolgeArtikel positions use
                            // ArtikelAuswahlDialog and pass the document's exchange rate.
                            if (pt == PositionsTyp.Beistellung_Lieferant)
                            {
                                dlg = new BeistellDialog(a, false, IstVerkaufsbelegeAufrufer, a.EinlagerungErzeugen);
                            }
                            else
                            {
                                dlg = new ArtikelAuswahlDialog(a, false, IstVerkaufsbelegeAufrufer, beleg.Kurs);
                            }

                            using (dlg)
                            {
                                // Computed before ShowDialog, so a.Menge here is the quantity from
                                // before the edit, even though the planning type is used only if
                                // the user confirms.
                                lptyp = LagerplanungsTyp.GetPlanungstyp(bt, pt, a.Menge, a.PositionReservieren);

                                // The document's closed state is handed to the dialog as
                                // Geschützt. Independently of the dialog, changes are persisted
                                // only when the document is not closed, which is checked again
                                // after it returns.
                                if (dlg is ArtikelAuswahlDialog)
                                    (dlg as ArtikelAuswahlDialog).Geschützt = beleg.Abgeschlossen;
                                else
                                    (dlg as BeistellDialog).Geschützt = beleg.Abgeschlossen;

                                // This cast cannot fail, because BeistellDialog is only created
                                // for Beistellung_Lieferant.
                                if (pt == PositionsTyp.FolgeArtikel)
                                    (dlg as ArtikelAuswahlDialog).Folgeartikel = true;

                                dr = dlg.ShowDialog(this);

                                if (dr == System.Windows.Forms.DialogResult.OK && !beleg.Abgeschlossen)
                                {
                                    // The transaction starts before the follow-up positions are
                                    // inserted, so those insertions are committed or rolled back
                                    // together with the rest of the edit.
                                    transact = dbConn.BeginTransaction();
                                    PositionsToolkit.FolgeartikelPositionenZuPositionEinfügen(a);
                                }

                                // Leaving the using block through break disposes the dialog before
                                // control leaves the switch.
                                break;
                            }


                        // Bill-of-material positions: the planning type is derived after the
                        // dialog, but from the quantity captured before it.
                        case PositionsTyp.Stückliste:
                            
                            StücklistenAuswahlDialog stda = new StücklistenAuswahlDialog(a, false, IstVerkaufsbelegeAufrufer);
                            try
                            {
                                decimal oldmenge = a.Menge;

                                stda.Geschützt = beleg.Abgeschlossen;

                                dr = stda.ShowDialog(this);

                                if (dr == System.Windows.Forms.DialogResult.OK && !beleg.Abgeschlossen)
                                {
                                    // Cleared after a confirmed edit, so later access to the
                                    // component positions does not use entries cached before the
                                    // dialog.
                                    a.listPositionsCache.Clear();

                                    lptyp = LagerplanungsTyp.GetPlanungstyp(bt, pt, oldmenge, a.PositionReservieren);

                                    transact = dbConn.BeginTransaction();
                                    PositionsToolkit.FolgeartikelPositionenZuStücklistenPositionEinfügen(a);
                                }
                                break;
                            }
                            finally
                            {
                                // The finally block runs on the break inside try, so the dialog is
                                // disposed on every path, including exceptions.
                                stda.Dispose();
                            }
                        case PositionsTyp.Lieferant:

                            
                            LieferantenartikelAuswahlDialog lada = new LieferantenartikelAuswahlDialog(a, false, IstVerkaufsbelegeAufrufer, 1M);
                            try
                            {
                                lada.Geschützt = beleg.Abgeschlossen;

                                dr = lada.ShowDialog(this);

                                if (dr == System.Windows.Forms.DialogResult.OK && !beleg.Abgeschlossen)
                                {
                                    transact = dbConn.BeginTransaction();

                                    // After OK, order number, drawing number and version are
                                    // refreshed from the supplier article. If that article is gone
                                    // (null), a warning is shown and the old values stay, but the
                                    // edit itself is still saved.
                                    var lart = a.Lieferantenartikel;
                                    if (lart == null) // Gelöschter Lieferantenartikel
                                        MessageBox.Show(this, Sprachtools.Translate("Der Lieferantenartikel ist nicht mehr vorhanden, die Bestell- und Zeichnungsnummer können somit nicht aktuaisiert werden."),Sprachtools.Translate("Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
                                    else
                                    {
                                        a.Bestellnummer = lart.Bestellnummer;
                                        a.Zeichnungsnummer = lart.Zeichnungsnummer;
                                        a.Version = lart.Version;
                                    }
                                    // Unlike the Artikel case, the planning type here uses a.Menge
                                    // after the dialog, so an edited quantity is included.
                                    lptyp = LagerplanungsTyp.GetPlanungstyp(bt, pt, a.Menge, a.PositionReservieren);
                                }
                                break;
                            }
                            finally
                            {
                                lada.Dispose();
                            }

                        case PositionsTyp.Beistellung_Kunde:
                            
                            // Dimensions are shown only for a FolgeArtikelPosition that has
                            // Einlagerung set; every other customer-provision position passes
                            // false.
                            bool showDimension = false;
                            if (pos is FolgeArtikelPosition)
                            {
                                FolgeArtikelPosition faPos = (FolgeArtikelPosition)pos;
                                showDimension = faPos.Einlagerung;
                            }
                            BeistellDialog diag = new BeistellDialog(a, false, IstVerkaufsbelegeAufrufer, showDimension);
                            
                            try
                            {
                                diag.Geschützt = beleg.Abgeschlossen;
                                diag.EnableOK();

                                dr = diag.ShowDialog(this);

                                if (dr == System.Windows.Forms.DialogResult.OK && !beleg.Abgeschlossen)
                                {
                                    transact = dbConn.BeginTransaction();
                                    // Customer provisions always get the Bestellt planning type
                                    // instead of one from GetPlanungstyp.
                                    lptyp = LagerplanungsTyp.Bestellt;
                                }
                                break;
                            }
                            finally
                            {
                                diag.Dispose();
                            }
                        default:
                            throw new ZephirIllegalOperationException();
                    }

                    // All follow-up processing needs a confirmed dialog on a document that is not
                    // closed. Otherwise the else branch reloads the position and discards what the
                    // dialog changed in memory.
                    if (dr == System.Windows.Forms.DialogResult.OK && !beleg.Abgeschlossen)
                    {

                        // For these four purchase-side document types, the position's own planning
                        // records are set to quantity 0 and given the new planning type, so they
                        // can be rebooked later. Rückgabe and Rücknahme records are kept unless
                        // the document itself is a return document.
                        if (bt == BelegTyp.Bestellung || bt == BelegTyp.Gutschrift || bt == BelegTyp.Warenrechnung || bt == BelegTyp.Wareneingang)
                        {
                            foreach (Lagerplanung p in a.Lagerplanungen)
                            {
                                if (p.WaWiBelegPosID == pos.ID)
                                {
                                    if (!(p.LagerplanungsTyp == LagerplanungsTyp.Rückgabe ||
                                        p.LagerplanungsTyp == LagerplanungsTyp.Rücknahme) || BelegTypen.IsRetourebeleg(bt))
                                    {
                                        p.Menge = 0;
                                        p.LagerplanungsTyp = lptyp;
                                    }
                                }
                            }
                            // Follow-up positions are looked up from the base position. For a
                            // FolgeArtikelPosition, that is its BestellungsPosition.
                            BasisArtikelPosition b = a as BasisArtikelPosition;
                            if (b == null)
                                b = (a as FolgeArtikelPosition).BestellungsPosition as BasisArtikelPosition;

                            // On each follow-up position, only planning records of the same
                            // planning type or its negation are zeroed; others keep their
                            // quantity.
                            var folgen = FolgeartikelBelegzuordnung.GetFolgeartikelPositionen(b, true);
                            foreach (FolgeartikelBelegzuordnung fz in folgen)
                            {
                                var b1 = fz.Belegposition;
                                foreach (Lagerplanung p2 in b1.Lagerplanungen)
                                {
                                    if (p2.WaWiBelegPosID == b1.ID)
                                    {
                                        if (p2.LagerplanungsTyp == lptyp || p2.LagerplanungsTyp == lptyp.Negate())
                                        {
                                            p2.Menge = 0;
                                        }
                                    }
                                }
                            }

                        }

                        // Uses the current and the predecessor document type to write the
                        // remaining goods quantity back.
                        WarenrestInAbrufRückpflegen(bt, oldBelegTyp, a);

                        // Zur Aktualisierung der Einkaufpreise und der geöffneten Mengen
                        lvPositionen.FillListview(beleg, false);

                        // Collects one line per follow-up outcome, so all messages appear together
                        // in a single window at the end.
                        string hinweis="";

                        // The edited position is saved before its follow-ups are adjusted; the
                        // follow-up loop uses a.Menge for proportional quantities.
                        a.Save();

                        if (a is BasisArtikelPosition)
                        {
                            // Folgeartikel aktualisieren  
                            var folgeLst = FolgeartikelBelegzuordnung.GetFolgeartikelPositionen(a as BasisArtikelPosition, true);
                            // Target quantity is fz.Menge when fixed, otherwise fz.Menge times the
                            // main quantity. Example: not fixed, fz.Menge 2, a.Menge 5 gives 10. A
                            // follow-up already at its target is left untouched. A follow-up whose
                            // invoiced or called-off quantity exceeds the target is skipped with a
                            // message, so its remainders cannot become negative.
                            foreach (FolgeartikelBelegzuordnung fz in folgeLst)
                            {
                                bool skip = false; // Soll Position anhand seiner Tests übersprungen werden
                                // Only a follow-up that still carries the article of its
                                // assignment is adjusted; otherwise the else branch reports both
                                // article numbers and changes nothing.
                                if ((fz.ArtikelID == fz.Belegposition.ArtikelID))
                                {
                                    if (!(fz.Fix && fz.Menge == fz.Belegposition.Menge) && 
                                        !(!fz.Fix && fz.Menge * a.Menge == fz.Belegposition.Menge))
                                    {
                                        var neuemenge = fz.Fix ? fz.Menge : fz.Menge * a.Menge;
                                        // Both checks run, so a position can add both messages
                                        // before it is skipped.
                                        if (fz.Belegposition.InRechnung > neuemenge)
                                        {
                                            hinweis += Sprachtools.Translate("Position {0} wurde nicht aktualisiert, damit kein negativer Rechnungsrest entsteht.", fz.Belegposition.BelegPositionsNummer) + "\r\n";
                                            skip = true;
                                        }
                                        if (fz.Belegposition.AbgerufeneMenge > neuemenge)
                                        {
                                            hinweis += Sprachtools.Translate("Position {0} wurde nicht aktualisiert, damit kein negativer Warenrest entsteht.", fz.Belegposition.BelegPositionsNummer) + "\r\n";
                                            skip = true;
                                        }

                                        if (!skip)
                                        {
                                            fz.Belegposition.Menge = neuemenge;
                                            fz.Belegposition.Save();
                                            // The quantity and unit price in the message are
                                            // formatted with the decimal places configured for
                                            // quantities and unit prices.
                                            hinweis += Sprachtools.Translate("Position {0} wurde aktualisiert: Neue Menge: {1}", fz.Belegposition.BelegPositionsNummer, neuemenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS)) + "  " + Sprachtools.Translate("Bitte prüfen Sie, ob der Einzelpreis {0} noch aktuell ist.", fz.Belegposition.EinzelPreis.ToString("n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS))+"\r\n";
                                            // In der Listenansicht aktualisieren
                                            lvPositionen.UpdateItem(fz.Belegposition);
                                        }
                                    }
                                }
                                else
                                {
                                    hinweis += Sprachtools.Translate("Position {0} wurde nicht aktualisiert, da ein anderer Artikel zugewiesen ist. ({1} statt {2}).", fz.Belegposition.BelegPositionsNummer, fz.Belegposition.Artikel.Artikelnummer, Artikel.GetArtikelnummer(fz.ArtikelID)) + "\r\n";
                                }
                            }
                        }

                        // The document is saved after its positions, so any totals it persists
                        // follow the saved positions.
                        beleg.Save();

                        PositionWurdeGeändert();

                        //alle Lagerplanungsmengen wurden hier auf 0 gesetzt und werden nun neu berechnet

                        GesamtGewichtberechnen(true);
						
                        SteuerschlüsselMaskenladen();
                        
                        // Lagerplanungsungen erstellen, wenn nicht abschließend später bei Beleg abschließen.
                        if (!WaWiEinrichtung.GetEinrichtung().LagerplanungErstNachBelegabschluss || beleg.Abgeschlossen)
                        {
                            // Rebooks planning for the position, then removes every planning
                            // record left at quantity 0, for example those zeroed above.
                            a.Lagerplanung_buchen(true);

                            // Iterates backwards, so the loop stays correct if Delete also removes
                            // the entry from a.Lagerplanungen.
                            for (int i = a.Lagerplanungen.Count - 1; i >= 0; i--)
                            {
                                Lagerplanung lplan = a.Lagerplanungen[i];
                                if (lplan != null)
                                {
                                    if (lplan.Menge == 0)
                                    {
                                        lplan.Delete();
                                    }
                                }
                            }

                        }
                        // The position is checked and its list row refreshed after all saves and
                        // bookings, so the row shows the final state.
                        PositionTesten(a);
                        lvPositionen.UpdateItem(a);


                        // The message window opens only when at least one follow-up produced a
                        // message.
                        if (hinweis != "")
                        {
                            EventLogWindow ew = new EventLogWindow(hinweis, Sprachtools.Translate("Folgeartikel aktualisieren"));
                            ew.ShowDialog(this);
                        }
                    }
                    else
                        a.Reload();       // Die Positionen werden auf die in der Datenbank stehenden Werte zurückgesetzt.
                }
                else if (pos is ITextPosition)
                {
                    // Text positions follow the same pattern: a protected dialog, then saving and
                    // refreshing inside a transaction only on OK for a document that is not
                    // closed.
                    ITextPosition tp = (ITextPosition)pos;
                    PositionsTextDialog ptd = new PositionsTextDialog(tp, false);

                    try
                    {
                        ptd.Geschützt = beleg.Abgeschlossen;

                        if (ptd.ShowDialog(this) == DialogResult.OK && !beleg.Abgeschlossen)
                        {
                            transact = dbConn.BeginTransaction();
                            tp.Save();
                            lvPositionen.UpdateItem(tp);
                            lvPositionen.FillListview(Beleg, false);
                            PositionWurdeGeändert();
                        }
                    }
                    finally
                    {
                        ptd.Dispose();
                    }
                }
                // Any exception from a dialog, a save, a booking or the default case ends in the
                // catch. The catch rolls back an open transaction and reports the exception, and
                // it is not rethrown.
                if (transact != null)
                    transact.Commit();
            }
            catch (Exception ex) 
            {
                if (transact != null)
                    transact.Rollback();

                ZephirEvents.Notification(ex);
            }

            // Runs on every path, including after an error, so the selection-dependent state of
            // the form is evaluated again.
            lvPositionen_SelectedIndexChanged(this, EventArgs.Empty);
            lvPositionen.Focus();
        }

        /// <summary>
        /// Returns false, after showing a message and focusing the partner control, when the
        /// document has no business partner. The message uses the document's own label for the
        /// partner kind.
        /// </summary>
        private bool GeschäftspartnerTest()
        {
            if (beleg.Geschäftspartner == null)
            {
                MessageBox.Show(this, Sprachtools.Translate("Sie müssen erst einen {0} angeben", beleg.GeschäftspartnerBez));
                ucGeschäftspartner.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only printed documents are checked; for an unprinted one, the method always returns
        /// true. For a printed one, GetNewPosNumber is called at einfügeIndex purely as a probe:
        /// its result is unused and only whether it throws matters.
        /// </summary>
        private bool EinfügeTest(bool first)
        {
            if (!beleg.Ausgedruckt)
                return true;

            bool exc = false;
            try
            {
                // Es wird eine Exception geworfen sobald keine freien Nummern mehr zur Verfügung stehen 
                // Diese wird hier ausgefangen werden
                beleg.GetNewPosNumber(einfügeIndex);
            }
            catch (ZephirIllegalOperationException)
            {
                exc = true;
            }

            if (exc)
            {
                // Only the first call of an insertion loop asks the user; later calls return false
                // without asking. Button2 makes No the default answer.
                if (first && MessageBox.Show(this, Sprachtools.Translate("Die Position kann nicht eingefügt werden, da keine Nummern mehr frei sind. Soll der Druckstatus zurückgesetzt und der Beleg neu nummeriert werden?"), Sprachtools.Translate("Beleg neu nummerieren?"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Resetting the print status makes later probes return true at once.
                    // editiermodus is false only while the check box is cleared and is true
                    // afterwards, whatever its earlier value.
                    beleg.Ausgedruckt = false;
                    editiermodus = false;
                    cbAusgedruckt.Checked = false;
                    editiermodus = true;

                    return true;
                }
                else
                    return false;

            }
            else
                return true;
        }

        /// <summary>
        /// Walks the article's follow-up processing objects and adds a position for each matching
        /// follow-up article rule. A rule matches when its scope fits the document side (purchase,
        /// sale, or both) and its threshold passes. Threshold 0 always passes; otherwise, for
        /// example with threshold 10, Größer accepts 12 but not 10, and GrößerGleich accepts 10.
        /// </summary>
        private void FolgeArtikelAnwenden(IArtikelPosition pos)
        {
            string hinweis = "";            
            foreach (FolgeverarbeitungsObjekt ausgabe in pos.Artikel.FolgeverarbeitungsObjekte)
            {
                var folgeartikel = ausgabe as Folgeartikel;
                // Short-circuit evaluation checks FolgeverarbeitungsTyp first, so the properties
                // of folgeartikel are read only when the object is a follow-up article.
                if (ausgabe.FolgeverarbeitungsTyp == FolgeverarbeitungsTyp.FolgeArtikel &&
                    ((folgeartikel.GültigkeitsBereich == WaWiBereich.Einkauf && BelegTypen.IsEinkaufbeleg(beleg.BelegTyp)) ||
                     (folgeartikel.GültigkeitsBereich == WaWiBereich.Verkauf && BelegTypen.IsVerkaufbeleg(beleg.BelegTyp)) ||
                     folgeartikel.GültigkeitsBereich == WaWiBereich.EinkaufUndVerkauf) &&
                    (folgeartikel.Schwellenwert == 0 ||
                     (pos.Menge > folgeartikel.Schwellenwert && folgeartikel.Schwellentyp == SchwellenTyp.Größer) ||
                     (pos.Menge < folgeartikel.Schwellenwert && folgeartikel.Schwellentyp == SchwellenTyp.Kleiner) ||
                     (pos.Menge >= folgeartikel.Schwellenwert && folgeartikel.Schwellentyp == SchwellenTyp.GrößerGleich) ||
                     (pos.Menge <= folgeartikel.Schwellenwert && folgeartikel.Schwellentyp == SchwellenTyp.KleinerGleich))
                    )
                {
                    // Ist der Folgeartikel gesperrt, nicht zuweisen
                    if (folgeartikel.FolgeArtikel.BasisArtikel==null 
                        || !folgeartikel.FolgeArtikel.BasisArtikel.ArtikelSperre 
                        )
                    {
                        // immer übernehmen oder zu fragen
                        if (folgeartikel.FolgeartikelAnwendung != FolgeartikelAnwendung.ImmerBeantragen)
                        {
                            // ImmerBeantragen inserts without asking and ImmerVorschlagen asks
                            // first. Any other setting skips an unlocked follow-up article.
                            if (folgeartikel.FolgeartikelAnwendung != FolgeartikelAnwendung.ImmerVorschlagen)
                                continue;

                            string frage = Sprachtools.Translate("Soll der Folgeartikel '{0}' mit in den Beleg übernommen werden?", folgeartikel.FolgeArtikel.Artikelnummer + " - " + folgeartikel.FolgeArtikel.Bezeichnung);
                            if (MessageBox.Show(frage, Sprachtools.Translate("Folgeartikel für {0}", pos.Artikel.Artikelnummer + " - " + pos.Artikel.Bezeichnung), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                                continue;
                        }

                        IArtikelPosition fpos;

                        // The follow-up position is built from the main position and the rule, and
                        // saved so it has an ID before the main article link is set.
                        fpos = PositionsToolkit.PosFromFolgeArtikel(pos, folgeartikel);

                        fpos.Save();

						// Um zu verhindern, dass beim Erstellen der Basispos durch die Methode
						// InsertBelegpositionen noch einmal ein Folgeartikel in die Belegpositionsliste
						// gepackt wird muss der Hauptartikel gesetzt werden.
						if (fpos is BasisArtikelPosition)
							(fpos as BasisArtikelPosition).SetHauptartikelPosition(pos.ID, ausgabe.ID, true);

                        // If an insertion fails, the whole loop stops and later rules are not
                        // evaluated, but the call after the loop and the message window still run.
                        if (!InsertBelegPosition(fpos, false))
                            break;

                        // Invoice hints of the inserted articles are collected and shown together
                        // with the lock messages.
                        if (fpos.Artikel.ID > 1 && (fpos.Artikel.BasisArtikel.Fakturahinweis != ""))
							hinweis += Sprachtools.Translate("Fakturahinweis Artikel {0}", fpos.Artikel.Bezeichnung) + ": " + fpos.Artikel.BasisArtikel.Fakturahinweis + "\r\n";

                        // Skips the lock message below, which applies only to locked follow-up
                        // articles.
                        continue;
                    }

                    // Reached only for a locked follow-up article. It is reported unless its rule
                    // is set to NieVorschlagen, and it is never inserted.
                    if (folgeartikel.FolgeArtikel.BasisArtikel != null &&
                        folgeartikel.FolgeArtikel.BasisArtikel.ArtikelSperre &&
                        folgeartikel.FolgeartikelAnwendung != FolgeartikelAnwendung.NieVorschlagen)
                    {
                        hinweis += Sprachtools.Translate("Der gesperrte Folgeartikel '{0}' kann nicht in den Beleg übernommen werden.", folgeartikel.FolgeArtikel.Artikelnummer + " - " + folgeartikel.FolgeArtikel.Bezeichnung) + "\r\n";
                        continue;
                    }
                }

            }

            // Runs once after the loop, whether or not any rule matched.
            PositionsToolkit.FolgeartikelPositionenZuPositionEinfügen(pos);

            if (hinweis != "")
            {
                EventLogWindow ew = new EventLogWindow(hinweis, Sprachtools.Translate("Folgeartikel für {0}", pos.Artikel.Artikelnummer + " - " + pos.Artikel.Bezeichnung));
                ew.ShowDialog(this);
            }
        }

        /// <summary>
        /// Adds supply positions from the bill of material of apos. Purchase documents use the
        /// supplier-provision lines (FindLBSinStückliste) and all other documents the
        /// customer-provision lines (FindKBSinStückliste). A null or empty list adds nothing. Each
        /// new quantity is the main quantity times the line quantity, for example 3 × 2.5 = 7.5.
        /// Lines of any other type are ignored.
        /// </summary>
        private void BeistellungAusStücklisteInBeleg(IArtikelPosition apos)
        {
            List<StücklistenPosition> stkposlst;

            if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
            {
                stkposlst = apos.Stückliste.FindLBSinStückliste();
            }
            else
            {
                stkposlst = apos.Stückliste.FindKBSinStückliste();
            }

            if (stkposlst == null || stkposlst.Count == 0)
                return;

            IArtikelPosition beistellpos;
            foreach (StücklistenPosition stkpos in stkposlst)
            {
                Artikel artikel;
                // The article is loaded only for IDs above 1; otherwise the position is filled
                // from the bill-of-material line alone.
                artikel = stkpos.ArtikelID > 1 ? Artikel.Load(stkpos.ArtikelID) : null;
                switch (stkpos.Art)
                {
                    case PositionsTyp.Beistellung_Kunde:
                        beistellpos = new BasisArtikelPosition(beleg, stkpos.Art);
                        if (artikel != null)
                        {
                            // With an article, its default warehouse becomes the target; without
                            // one, the standard warehouse and the customer supply warehouse's
                            // default place are used.
                            beistellpos.ZielLager = artikel.BasisArtikel.DefaultLager;
                            if (DatensatzToolkit.IsValidID(stkpos.ArtikelID))
                                Belege.ArtikeldatenInPosÜbernehmen(beistellpos, artikel);
                        }
                        else
                        {
                            // Beistellung_Kunde ist immer ein Verkaufsbeleg
                            // daher immer das Standardlager für das Ausgangs- für Zielagerfeld setzen
                            beistellpos.ZielLager = LagerEinrichtung.GetEinrichtung().Standardlager;
                            beistellpos.Ausgangslager = Lager.GetKundenbeistellLager().DefaultLagerPlatz;
                        }

                        // A blank article number is replaced by "*", so the position always has a
                        // number.
                        beistellpos.ArtikelNummer = (stkpos.Artikelnummer.Trim() == "") ? "*" : stkpos.Artikelnummer;
                        beistellpos.Bezeichnung1 = stkpos.Bezeichnung;
                        beistellpos.Bezeichnung2 = stkpos.Beschreibung;
                        beistellpos.Einheit = stkpos.Einheit;
                        beistellpos.Menge = apos.Menge * stkpos.Menge;
                        beistellpos.LangText = stkpos.RichText;
                        beistellpos.FälligkeitsDatum = apos.FälligkeitsDatum;
                        beistellpos.FälligkeitsDatum2 = apos.FälligkeitsDatum2;
                        beistellpos.Lieferanschrift = apos.Lieferanschrift;
                        beistellpos.Projekt = apos.Projekt;
                        
                        // The insertion result is ignored; a failed line does not stop the
                        // remaining lines.
                        InsertBelegPosition(beistellpos, true);
                        break;

                    case PositionsTyp.Beistellung_Lieferant:
                        beistellpos = new BasisArtikelPosition(beleg, stkpos.Art);
                        if (artikel != null)
                        {
                            // Beistellung_Lieferant ist immer ein Einkaufbeleg
                            // daher immer das Standardlager für das Ausgangslager setzen
                            beistellpos.Ausgangslager = artikel.BasisArtikel.DefaultLager;
                            // Either way, the target is the supplier supply warehouse's default
                            // place; only the source warehouse depends on whether an article
                            // exists.
                            beistellpos.ZielLager = Lager.GetLieferantenbeistellLager().DefaultLagerPlatz;
                            if (DatensatzToolkit.IsValidID(stkpos.ArtikelID))
                                Belege.ArtikeldatenInPosÜbernehmen(beistellpos, artikel);
                        }
                        else
                        {
                            beistellpos.Ausgangslager = LagerEinrichtung.GetEinrichtung().Standardlager;
                            beistellpos.ZielLager = Lager.GetLieferantenbeistellLager().DefaultLagerPlatz;
                        }
                        beistellpos.ArtikelNummer = (stkpos.Artikelnummer.Trim() == "") ? "*" : stkpos.Artikelnummer;
                        // Unlike customer provisions, supplier provisions also take unit price,
                        // purchase price, discount and tax key from the bill-of-material line.
                        beistellpos.EinzelPreis = stkpos.Einzelpreis;
                        beistellpos.EKP = stkpos.EkPreis;
                        beistellpos.Bezeichnung1 = stkpos.Bezeichnung;
                        beistellpos.Bezeichnung2 = stkpos.Beschreibung;
                        beistellpos.Einheit = stkpos.Einheit;
                        beistellpos.Menge = apos.Menge * stkpos.Menge;
                        // The discount is rounded to four decimal places.
                        beistellpos.Rabatt = FMath.Round(stkpos.Rabatt,4);
                        beistellpos.LangText = stkpos.RichText;
                        // The sales tax key of the line is passed through SteuerschlüsselTest of
                        // the document rather than copied directly.
                        beistellpos.Steuerschlüssel = beleg.SteuerschlüsselTest(stkpos.StSchl_VK);
                        beistellpos.FälligkeitsDatum = apos.FälligkeitsDatum;
                        beistellpos.FälligkeitsDatum2 = apos.FälligkeitsDatum2;
                        beistellpos.bestFälligkeitsDatum = apos.bestFälligkeitsDatum;
                        beistellpos.Lieferanschrift = apos.Lieferanschrift;
                        beistellpos.Projekt = apos.Projekt;

                        InsertBelegPosition(beistellpos, true);
                        break;
                }
            }
        }

        private void FolgeArtikelFürStücklisteAnwenden(IArtikelPosition pos)
        {
            PositionsToolkit.FolgeartikelPositionenZuStücklistenPositionEinfügen(pos);
        }

        /// <summary>
        /// Inserts article positions in a loop. Here the form values are taken over before the
        /// partner check, the reverse of Bearbeiten. The last position type is always recorded, but
        /// the tooltip changes only when the user's configuration keeps the last type.
        /// </summary>
        private void miArtikel_Click(object sender, EventArgs e)
        {
            if (!miArtikel.Enabled || !miArtikel.Visible)
                return;
            
			if (!WerteÜbernehmen()) return;

            if (!GeschäftspartnerTest()) return;

            letzterPositionsTyp = NeuPositionsTyp.Artikel;
            if (Benutzerverwaltung.User.Current.Konfig.ImmerletztenPositionsTyp)
            {
                buNeu.ToolTipText = Sprachtools.Translate("Erstellt eine neue Artikel-Position - F7");

            }
            buNeu.Text = Sprachtools.Translate("Neu");

            // Den Einfügeindex überladen
            einfügeIndex = GetEinfügeIndex();

            // Only ApplicationException is caught and reported; other exceptions leave the
            // handler.
            try
            {
                bool next = true;
                bool first = true;
                while (next)
               {
                    // The loop stops when no position number is free and the user declines
                    // renumbering, or on any later pass.
                    if (!EinfügeTest(first))
                        break;
                    first = false;

                    BasisArtikelPosition apos = new BasisArtikelPosition(beleg, PositionsTyp.Artikel);

                    // The blank position is saved before the dialog opens, so a cancelled dialog
                    // must delete it again.
                    apos.Save();

                    using (ArtikelAuswahlDialog artsel = new ArtikelAuswahlDialog(apos, true, einfügeIndex, IstVerkaufsbelegeAufrufer, beleg.Kurs))
                    {
                        if (artsel.ShowDialog(this) == DialogResult.OK)
                        {
                            // The position was created as an Artikel position. This branch covers
                            // the case where its type is Lieferant after the dialog, and then it
                            // copies the supplier article numbers.
                            if (apos.PositionsTyp == PositionsTyp.Lieferant)
                            {
                                apos.Bestellnummer = apos.Lieferantenartikel.Bestellnummer;
                                apos.Zeichnungsnummer = apos.Lieferantenartikel.Zeichnungsnummer;
                                apos.Version = apos.Lieferantenartikel.Version;

                            }

                            // The life-cycle flag follows the article's master data and is false
                            // when no article is assigned.
                            apos.LebenslaufErzeugen = 
                                apos.Artikel != null && apos.Artikel.BasisArtikel.Lebenslauf;


                            InsertBelegPosition(apos, true);

                        }
                        else
                        {
                            apos.Delete();
                        }
                        // The dialog's Nächster flag decides whether another position follows. The
                        // list is refilled after every pass, confirmed or cancelled.
                        next = artsel.Nächster;
                    }
                    lvPositionen.FillListview(beleg, false);
                }
            }
            catch (System.ApplicationException exc)
            {
                ZephirEvents.Notification(exc);
            }
        }

        /// <summary>
        /// Same loop as miArtikel_Click, but for supply positions. Sales callers get customer
        /// provisions and all others supplier provisions.
        /// </summary>
        private void miBeistellung_Click(object sender, EventArgs e)
        {
            if (!miBeistellung.Enabled || !miBeistellung.Visible)
                return;
           
			if (!WerteÜbernehmen()) return;

            if (!GeschäftspartnerTest()) return;

            letzterPositionsTyp = NeuPositionsTyp.Beistellung;
            if (Benutzerverwaltung.User.Current.Konfig.ImmerletztenPositionsTyp)
            {
                buNeu.ToolTipText = Sprachtools.Translate("Erstellt eine neue Beistellung-Position - F7");
            }
            buNeu.Text = Sprachtools.Translate("Neu");

            // Den Einfügeindex überladen
            einfügeIndex = GetEinfügeIndex();

            try
            {
                bool next = true;
                bool first = true;
                while (next)
                {
                    if (!EinfügeTest(first))
                        break;
                    first = false;

                    IArtikelPosition apos;

                    if (IstVerkaufsbelegeAufrufer)
                        apos = new BasisArtikelPosition(beleg, PositionsTyp.Beistellung_Kunde);
                    else
                        apos = new BasisArtikelPosition(beleg, PositionsTyp.Beistellung_Lieferant);
                    
                    apos.Save();

                    using (BeistellDialog beisel = new BeistellDialog(apos, true, einfügeIndex, IstVerkaufsbelegeAufrufer, false))
                    {
                        // Set before the dialog opens, so it applies throughout; no supplier
                        // article data is copied for supply positions.
                        beisel.HauptlagerBearbeitenWennDirektartikel = false;

                        if (beisel.ShowDialog(this) == DialogResult.OK)
                        {
                            apos.LebenslaufErzeugen = 
                                apos.Artikel != null && apos.Artikel.BasisArtikel.Lebenslauf;

                            InsertBelegPosition(apos, true);
                        }
                        else
                        {
                            apos.Delete();
                        }
                        // Another supply position follows only when the dialog's Nächster flag is
                        // set.
                        next = beisel.Nächster;
                    }
                    lvPositionen.FillListview(beleg, false);
                }
            }
            catch (System.ApplicationException exc)
            {
                ZephirEvents.Notification(exc);
            }
        }

    }
}
