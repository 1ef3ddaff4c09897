using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.FenvitoEinrichtung;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using EinkaufsModul;
using System.Windows.Forms;
using System.Collections;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using BelegeModul;
using LieferantenModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using LagerModul;
using LieferantenkatalogModul;
using GeschäftspartnerModul;

namespace WaWi.Bedarfsliste
{
    /// <summary>
    /// Simple Klasse, welche aus einem Einkaufsvorschlag die entsprechende Position eines Beleges erstellt
    /// </summary>
    public class EinkaufslisteBelegFactory
    {
        /// <summary>
        /// A private constructor keeps the class static in use; all entry points are static
        /// methods.
        /// </summary>
        private EinkaufslisteBelegFactory() { }

        /// <summary>
        /// Diese Funktion bildet die Standardlogik zur Erstellung einer Position aus einem Einkaufsvorschlag ab.
        /// </summary>
        /// <param name="beleg">Der Beleg, welchem die Position zugeordnet werden soll.</param>
        /// <param name="vorschlag">Der Einkaufsvorschlag welcher abgebildet werden soll.
        /// <para>Der Einkaufsvorschlag wird als gekauft gesetzt sobald dieser erfolgreich platziert wurde und muss gespeichert werden.</para></param>
        /// <returns>Die neu erstellte Position.</returns>
        private static BasisArtikelPosition BasisArtikelPositionAusEinkaufsvorschlag(IBeleg beleg, Einkaufsvorschlag vorschlag, bool unvollständigePositionenZulassen)
        {
            // The position becomes a supplier-article position only when the suggestion already
            // carries catalogue data; otherwise it starts as a plain article position.
            PositionsTyp positionsTyp = PositionsTyp.Artikel;
            if (vorschlag.Lieferantenartikel != null)
                positionsTyp = PositionsTyp.Lieferantenartikel;

            BasisArtikelPosition position = new BasisArtikelPosition(beleg, positionsTyp);
            
            // A suggestion without an article has no article unit to inherit, so the suggestion's
            // unit is used.
            if ((vorschlag.ArtikelID == 0) && (positionsTyp == PositionsTyp.Artikel)) // Falls es sich bei dem Vorschlag um einen Vorschlag ohne Artikel handelt,
                position.Einheit = vorschlag.Einheit;                                 // so wird die Einheit des Vorschlages der Position zugewiesen.
            // With several orders, only the first order's partner is assigned to the position.
            if (vorschlag.Aufträge.Count > 0) // Falls es sich bei dem Vorschlag um einen Vorschlag mit Aufträgen handelt,
                position.ZugeordneterGeschäftspartner = vorschlag.Aufträge[0].Geschäftspartner; // also Geschäftspartner, standardmäßig vom ersten eingef. Auftrag verwenden 

            if (vorschlag.Artikel != null) // Sofern es in der Bedarfsliste einen angelegten Artikel gibt
            {
                // For a real article, the article data (including its tax key) is copied, and the
                // tax-key fallback below is skipped.
                Belege.ArtikeldatenInPosÜbernehmen(position, vorschlag.Artikel);
            }
            else // Falls es sich um keinen Artikel handelt, Standard Steuerschlüssel verwenden
            {
                // Standard Steuerschlüssel setzen
                FiBuModul.Steuerschlüssel standardSchlüssel = position.Beleg.Steuerschlüssel[0];

                // Falls wir einen Beleg im Einkauf anlegen, so nutzen wir einen Steuerschlüssel der vorsteurabzugsfähig ist
                if (BelegTypen.IsEinkaufbeleg(position.Beleg.BelegTyp))
                {
                    // Falls back to the user's purchase default when the document's first tax key
                    // is missing or has ID 0.
                    if (standardSchlüssel == null || standardSchlüssel.ID == 0) // sonst noch nen Standardsteuerschlüssel aus dem Benutzer
                    {
                        standardSchlüssel = FiBuModul.Steuerschlüssel.GetStandardSchlüsselEK(User.Current); // Einkaufstandard = effektiver Standard Vorsteuersatz
                    }
                }
                else // falls nein(Verkauf)
                {
                    if (standardSchlüssel == null || standardSchlüssel.ID == 0) // sonst noch nen Standardsteuerschlüssel
                    {
                        standardSchlüssel = FiBuModul.Steuerschlüssel.GetStandardSchlüsselVK(User.Current); // Verkasufsstandard
                    }
                }

                // A tax key the document does not offer only produces a notification; the position
                // is still created without a tax key.
                try
                {
                    position.Steuerschlüssel = position.Beleg.SteuerschlüsselTest(standardSchlüssel.ID);
                    if (position.Steuerschlüssel == null)  // Steuerschlüssel nicht in diesem Beleg verfügbar
                    {
                        throw new System.ApplicationException(Sprachtools.Translate("Der Steuerschlüssel darf nicht null sein"));                       
                    }
                }
                catch (System.ApplicationException ex)
                {
                    FenvitoEvents.Notification(ex);
                }

                // Positions without an article are identified by the supplier order number, or by
                // "*" when no catalogue entry exists.
                if (vorschlag.Lieferantenartikel != null)
                    position.ArtikelNummer = vorschlag.Lieferantenartikel.Bestellnummer;
                else
                    position.ArtikelNummer = "*";
            }

            // The quantity is rounded up, never down, to the configured number of quantity
            // decimals; for example 2.341 with 2 decimals becomes 2.35.
            position.Lieferantenartikel = vorschlag.Lieferantenartikel;

            // Menge setzen
            position.Menge = Math.Ceiling(PositionsToolkit.GetArtikelpositionMengeDividiert(position,
                vorschlag.MengeVK, position.EinheitUmrechnungsFaktorZurBerechnung) *
                ((decimal)Math.Pow(10, FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS))) / ((decimal)Math.Pow(10, FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS));

            // Einzelpreis setzen
            decimal Kurs = position.Beleg.Kurs;            
            // The document rate is divided by the catalogue currency rate, converting the
            // supplier's price into the document currency.
            if (vorschlag.Lieferantenartikel != null && vorschlag.Lieferantenartikel.Währung != null)
                Kurs = Kurs / vorschlag.Lieferantenartikel.Währung.Kurs;            

            // Article prices are scaled by the unit factor and the article's EK quantity; prices
            // for positions without an article use the EKP directly.
            if (vorschlag.Artikel != null)
                position.EinzelPreis = vorschlag.EKP * position.EinheitUmrechnungsFaktorZurBerechnung * vorschlag.Artikel.BasisArtikel.EKMenge * Kurs;
            else
                position.EinzelPreis = vorschlag.EKP * Kurs;

            // The EKP is set after the price calculation and uses the same currency conversion.
            position.Rabatt = vorschlag.Rabatt;                                                         // RabattGruppe des GP

            // EKP setzen
            position.EKP = vorschlag.EKP * Kurs;

            // Catalogue data is looked up only when the suggestion brought none and the position
            // has an article.
            if (vorschlag.Lieferantenartikel == null)
            {
                if (position.Artikel != null)
                {
                    // Katalogartikel anhand von Artikel und Lieferant laden
                    Lieferantenkatalog[] katalogAr = Lieferantenkatalog.KatalogartikelLaden(position.Beleg.Geschäftspartner.ID, position.ArtikelID);

                    bool unvollständig = false;
                    // With no catalogue entry, the user is only warned, and the position is still
                    // created with the values above.
                    if (katalogAr.Length == 0) // falls kein Katalogartikel vorhanden
                    {                        
                        FenvitoEvents.Notification(Sprachtools.Translate(
                             "Achtung für den Artikel \"{0}\" sind keine Lieferantenspezifischen Daten für Lieferant \"{1}\" hinterlegt.\r\nBitte legen Sie einen Katalogartikel an oder geben Sie die Werte manuell ein.",
                             position.ArtikelNummer, position.Beleg.Geschäftspartner.FirmBez1));
                    }
                    else if (katalogAr.Length > 1) // mehrere Katalogartikel vorhanden
                    {
                        
                        FenvitoEvents.Notification(Sprachtools.Translate("Achtung für den Artikel \"{0}\" und den Lieferant \"{1}\" sind mehrere Katalogartikel hinterlegt.\r\nBitte wählen Sie manuell aus.", position.ArtikelNummer, position.Beleg.Geschäftspartner.FirmBez1));
                        // With several catalogue entries, the position counts as incomplete, and
                        // the caller can reject it.
                        unvollständig = true;
                        
                    }
                    else // genau ein Katalogartikel, suuveräin einsetzen
                    {
                        position.PositionsTyp = PositionsTyp.Lieferantenartikel;
                        position.Lieferantenartikel = katalogAr[0];
                        // With exactly one catalogue entry, the price and quantity from above are
                        // replaced by values based on that entry; the quantity is rounded up the
                        // same way.
                        position.EinzelPreis = PositionsToolkit.GetEinkaufspreis(position, vorschlag.MengeVK, position.ZugeordneterGeschäftspartner, PreisbasisEnum.Automatisch);

                        position.Menge = Math.Ceiling(vorschlag.MengeVK / position.Lieferantenartikel.FaktorEkZuVKZurBerechnung *
                            ((decimal)Math.Pow(10, FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS))) / ((decimal)Math.Pow(10, FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS));

                        // The unit is replaced only when the sales unit is selected.
                        if (position.bVerkaufseinheitAusgewählt)
                            position.Einheit = position.Lieferantenartikel.Einheit;
                    }

                    // A null return means no position was added and the suggestion was not saved.
                    if (unvollständig && (!unvollständigePositionenZulassen)) // versuchen, beim Nutzer zurück zu kommen
                        return null;

                }
            }

            // Liefertermin
            if (vorschlag.Lieferfrist != null)
                position.MappedLieferfrist = vorschlag.Lieferfrist;

            // Bezeichnung1 & 2
            position.Bezeichnung1 = vorschlag.Bez1;
            // Line breaks are replaced because notes are stored as a single line.
            position.Bezeichnung2 = vorschlag.Bez2;

            // Bemerkung
            if (vorschlag.Bemerkungen != "")
                position.Notizen = vorschlag.Bemerkungen.Replace(Environment.NewLine, " "); // Carriage returns mögen wir nicht           

            // Planungsdatei:Lager
            if (vorschlag.Lager != null)
                position.ZielLager = vorschlag.Lager;

            // Position anlegen
            position.BelegPosition = 1 + beleg.Positionen.Add(position);
            // The display position is one-based: the list index returned by Add plus one. The
            // position number is derived from the actual index.
            position.BelegPositionsNummer = beleg.GetNewPosNumber(beleg.Positionen.IndexOf(position));
            // The position must be saved before planning data is booked and follow-up articles are
            // inserted, since both work on the stored position.
            position.Save();

            // Planungsdaten wegbuchen
            position.Lagerplanung_buchen(true);

            PositionsToolkit.FolgeartikelPositionenZuPositionEinfügen(position);

            // The flags are set before the type check, so for any other document type the
            // exception is thrown without saving the suggestion.
            vorschlag.BestellungErstellt = position.Beleg.BelegTyp == BelegTyp.Bestellung;
            vorschlag.PreisanfrageErstellt = position.Beleg.BelegTyp == BelegTyp.Preisanfrage;
            if (position.Beleg.BelegTyp != BelegTyp.Preisanfrage && position.Beleg.BelegTyp != BelegTyp.Bestellung)
                throw new InvalidOperationException();

            // External-service suggestions are not saved here.
            if (!vorschlag.IsFremdleistung)
                vorschlag.Save();

            return position;
        }

        /// <summary>
        /// Diese Funktion generiert aus der vom Benutzer getroffenen Auswahl einzelne Belege.
        /// </summary>
        /// <param name="parent">Das Formular, welchem die Belege als Child zugewiesen werden.</param>
        /// <param name="lieferantenZuordnung">Die Auswahl des Users, Key ist jeweils die ID des Lieferanten, Value ist eine IList mit den Einkaufsvorschlägen.</param>
        /// <param name="belegTyp">Der evtl. vorbelegte Belegtyp.</param>
        public static void BelegErzeugen(Form parent, Hashtable lieferantenZuordnung, BelegTyp belegTyp)
        {
            // With exactly one supplier, no confirmation is asked; with several, or with zero, the
            // user must confirm.
            if (lieferantenZuordnung.Count != 1 &&
                MessageBox.Show(Sprachtools.Translate("Wollen Sie die ausgewählten Positionen in eine {0} überführen?",
                ((EnumWrapper)BelegTypenEnum.GetByID(belegTyp)).Bezeichnung),
                Sprachtools.Translate("{0} erzeugen",((EnumWrapper)BelegTypenEnum.GetByID(belegTyp)).Bezeichnung),
                MessageBoxButtons.OKCancel) != DialogResult.OK) return;

            bool bExceptionTriggered = false;
            // Notifications are buffered until EndCacheEvents, so the messages from all suppliers
            // are shown together.
            FenvitoEvents.BeginCacheEvents();
            foreach (int LieferstelleID in lieferantenZuordnung.Keys)
            {
                IBeleg beleg = null;
                var lieferant = new Lieferant(LieferstelleID);
                if (lieferant != null)
                {
                    // prüfen, ob es schon einen Beleg dafür gibt
                    String sql = BelegSuche.BelegeLaden("*", null, lieferant, null, 0, null, null, WaWiBereich.Einkauf, false, false, false, Suchart.AlleFelder, belegTyp, null,0);
                    // Only the existence of a matching document is checked, so one row is enough.
                    IList ar = Benutzerverwaltung.User.Current.Datenbankverbindung.getmore(sql + " limit 1");
                    // Wenn Ja, Bestellungsauswahl anzeigen                  
                    if (ar.Count > 0)
                    {
                        using (var dlg = new BestellungsListeDlg(lieferant, belegTyp, sql))
                        {
                            DialogResult resBestellungExistiert = dlg.ShowDialog();

                            // Yes reuses the selected document and takes its partner, Cancel skips
                            // this supplier, and any other result creates a new document.
                            if (resBestellungExistiert == DialogResult.Yes) // bestehenden Beleg auswählen
                            {
                                beleg = dlg.AusgewählterBeleg;
                                beleg.QueryEditmode();
                                lieferant = (Lieferant)beleg.Geschäftspartner;
                            }
                            else if (resBestellungExistiert == DialogResult.Cancel)
                                continue;
                            // anderenfalls neuen Beleg erzeugen
                        }
                    }

                    // neuen Beleg erstellen
                    if (beleg == null)
                        beleg = Belege.BelegErzeugen(belegTyp);
                    // Errors are collected across all suggestions and shown in the finally block,
                    // even if an exception occurs.
                    String errors = "";
                    bExceptionTriggered = false;
                    try
                    {
                        beleg.Geschäftspartner = lieferant;
                        beleg.Ansprechpartner = BelegeModul.Belege.AnspVorauswahl(beleg.BelegTyp, beleg.Geschäftspartner);

                        // Fakturahinweise zusammensuchen und anzeigen
                        string FakturaHinweise = "";
                        List<BelegeFakturahinweis> lFakturahinweis = new List<BelegeFakturahinweis>();

                        // Parent-document notes are loaded by document ID; for a new document this
                        // ID may not be saved yet.
                        lFakturahinweis = BelegeFakturahinweis.GetElternBelegFakturahinweise(beleg.ID);

                        if (beleg.Geschäftspartner != null && beleg.Geschäftspartner.FakturaNotizen != "")
                            FakturaHinweise += beleg.Geschäftspartner.Firmenname + ":\r\n" + beleg.Geschäftspartner.FakturaNotizen + "\r\n\r\n";

                        if (beleg.Fakturahinweis.Trim() != "")
                            FakturaHinweise += BelegeToolkit.BelegTypKurzzeichen(beleg.BelegTyp) + " " + beleg.BelegNummer + ":" + "\r\n" + beleg.Fakturahinweis + "\r\n\r\n";

                        foreach (BelegeFakturahinweis fakturahinweis in lFakturahinweis)
                            FakturaHinweise += fakturahinweis.Bezeichnung + ":" + "\r\n" + fakturahinweis.FakturaHinweis + "\r\n\r\n";

                        if (FakturaHinweise.Trim() != "")
                        {
                            using (EventLogWindow elw = new EventLogWindow(FakturaHinweise, Sprachtools.Translate("Fakturahinweise")))
                            {
                                elw.ShowDialog();
                            }
                        }

                        // Position erstellen
                        Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                        IList EinkaufsvorschlagAr = (IList)lieferantenZuordnung[LieferstelleID];

                        bool bPositionAngelegt = false;
                        foreach (Einkaufsvorschlag vorschlag in EinkaufsvorschlagAr)
                        {
                            if (vorschlag.IsFremdleistung && belegTyp == BelegTyp.Bestellung)
                            {
                                // External services for orders are handed to the PPS module
                                // through reflection; an empty string means success.
                                string ret = (string)ObjectSupport.InvokeStaticMethod(Dlls.PPS, "PPS.Fertigungsaufträge.Fremdleistung.FremdleistungController", "BestellungAuslösenAusWawi", vorschlag, beleg);
                                // The flag is only set on success, so a later failed external
                                // service does not clear it after earlier successes.
                                if (ret == "") bPositionAngelegt = true;
                                if (ret != "") errors += ret + "\r\n";
                            }
                            else
                            {
                                BasisArtikelPosition position = BasisArtikelPositionAusEinkaufsvorschlag(beleg, vorschlag, false);
                                if (position != null) // wird wieder auf null gesetzt falls Nutzer auf unvollständiger Position besteht
                                {
                                    bPositionAngelegt = true; // Wir haben zumindest eine Position angelegt
                                }
                            }
                        }

                        // A document that ends up with no positions is deleted.
                        if (beleg.Positionen.Count == 0)
                            ((ILockableDatensatz)beleg).Delete();

                        // The document is saved and opened only when at least one position was
                        // created.
                        if (bPositionAngelegt) // Nur speichern und EditFormular öffnen falls auch eine Position angelegt wurde
                        {
                            ((ILockableDatensatz)beleg).Save(); // am Ende den ganzen Beleg speichern

                            EinkaufsBelegEditFormular ef = new EinkaufsBelegEditFormular(beleg);

                            MdiHelper.AddChild(ef, parent); // für jeden Beleg ein neues Fenster
                        }
                        else
                            ((ILockableDatensatz)beleg).LeaveEditmode();
                    }
                    catch (System.ApplicationException aex)
                    {
                        // Application exceptions are reported and the loop continues with the next
                        // supplier; other exceptions are rethrown after the rollback.
                        bExceptionTriggered = true;
                        Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                        FenvitoEvents.Notification(aex);
                    }
                    catch (Exception)
                    {
                        bExceptionTriggered = true;
                        Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                        throw;
                    }
                    finally
                    {
                        if (errors != "")
                        {
                            using (EventLogWindow ELW = new EventLogWindow(errors, Sprachtools.Translate("Aufgetetene Fehler")))
                            {
                                ELW.ShowDialog();
                            }
                        }

                        // Commit runs only without an exception; after a failure the rollback has
                        // already happened, and the document only leaves edit mode.
                        if (bExceptionTriggered)
                            ((ILockableDatensatz)beleg).LeaveEditmode(); // Fehlverarbeitung
                        else
                            Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                        
                    }
                }
                else
                    FenvitoEvents.Notification(Sprachtools.Translate("Der angegebene Lieferant existiert nicht. Der Beleg konnte nicht angelegt werden."));
            }

            // Releases the notifications buffered since BeginCacheEvents, using the parent form.
            FenvitoEvents.EndCacheEvents(parent);
        }
    }
}
