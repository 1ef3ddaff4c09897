using System;
using WindowsControlLibrary.Misc;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

using Fenvito;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Belege;
using Stammdaten;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Geschäftspartner;
using PersonalModul;
using FiBuModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Verträge;
using WaWi.Belege.Interfaces;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Serials;
using FiBuModul.FiBuEinrichtung;
using ÜberführungLogDlg = BelegeModul.ÜberführungLogDlg;
using WindowsControlLibrary.Base.Helper;

namespace WaWi.Belege.Base
{
    using WaWiEinrichtung = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung;
    using Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner;
    using Steuerschlüssel = FiBuModul.Steuerschlüssel.Steuerschlüssel;
    /// <summary>
    /// Zusammenfassung für Belegüberführung.
    /// </summary>
    public partial class Belegüberführung
    {
        /// <summary>
        /// Read only by DirektlieferungsTest: while false, a purchase order with no direct-delivery
        /// positions may go directly only into a goods receipt or a main document; it may not go
        /// into a revenue invoice.
        /// </summary>
        private bool direktüberführungBestellungInRechnungZulassen = false;
        private int nurLetztePositionenÜberführen = 0;

        private Form parent = null;
        /// <summary>
        /// Has one slot per type of the current transfer chain. The intermediates come first in
        /// chain order and the target is in the last slot. ÜberführungStarten allocates the array
        /// anew on each run, and a slot becomes null when its empty intermediate is deleted.
        /// </summary>
        private IBeleg[] überführungsBelege;
        /// <summary>
        /// Set through the out parameter of DirektlieferungsTest. When it is true,
        /// ÜberführungStarten builds the direct-delivery notes after the source has been saved.
        /// </summary>
        private bool direktLieferung = false;
        // Controller and token of the caller (the overloads that take them); null: the documents' own.
        private BelegController belegController;
        private Token token;

        // Hilfsklasse für schnellen Bestandsabgleich
        private class BestandAusbuchbar
        {
            /// <summary>
            /// Stock available for one position, and the running total to book out against it;
            /// KomplettlieferungsTest compares the two.
            /// </summary>
            public decimal Bestand;
            public decimal Auszubuchen;
            public BestandAusbuchbar(decimal bestand, decimal auszubuchen)
            {
                Bestand = bestand;
                Auszubuchen = auszubuchen;
            }
        }

        /// <summary>
        /// Controller and token stay null until one of the overloads that take them is called, so
        /// new documents are created without a controller.
        /// </summary>
        public Belegüberführung()
        {
        }

        /// <summary>
        /// Warns that the credit notes of an order line add up to more than the line still has
        /// invoiced (e.g. after an invoice line was deleted).
        /// </summary>
        public static void GutschriftsWarnung(BelegTyp belegTyp, decimal inRechnung, decimal gutgeschrieben)
        {
            // The message goes into the notification log, not into a dialog. Its arguments are the
            // credited quantity, then the invoiced quantity, then the display name of the given
            // document type.
            ZephirEvents.Notification(Sprachtools.Translate("Die gutgeschriebene Menge ({0}) übersteigt die berechnete Menge ({1}) der Position ({2}).",
                gutgeschrieben, inRechnung, BelegTypenEnum.GetByBelegtyp(belegTyp).Bezeichnung));
        }

        /// <summary>
        /// Übernimmt den Steuerschlüssel der (schon gespeicherten) Position auf ihre Vorgängerpositionen
        /// der Belegkette, bis zur Position des Hauptbelegs.
        /// </summary>
        public static void MehrwertSteuerBelegkettenübernahme(IArtikelPosition pos)
        {
            // Walks back from the direct predecessor until the chain ends (null) or a predecessor
            // has the same ID as the starting position. A predecessor whose key already matches is
            // skipped without a save, but the walk still goes on to the earlier ones. Example:
            // invoice → delivery note → order, where the delivery note already has the new key:
            // only the order position is changed and saved.
            for (IArtikelPosition vorgänger = pos.VorgängerPosition; vorgänger != null && vorgänger.ID != pos.ID; vorgänger = vorgänger.VorgängerPosition)
            {
                if (vorgänger.Steuerschlüssel == pos.Steuerschlüssel)
                    continue;
                vorgänger.Steuerschlüssel = pos.Steuerschlüssel;
                vorgänger.Save();
            }
        }

        /// <summary>
        /// Sucht für einen neu erfassten Artikel eine offene Position eines Abrufbelegs (Abrufauftrag,
        /// Abrufbestellung) desselben Geschäftspartners und Bereichs mit genug Restmenge. Will der Anwender
        /// daraus abrufen, wird die Position mit Verweis auf die Abrufposition in den Beleg übernommen
        /// und true geliefert; der Aufrufer verwirft dann seine neue Position.
        /// </summary>
        public static bool AbrufVerknüpfen(Form parent, IBeleg beleg, int geschäftspartnerID, int artikelID, string artikelnummer, decimal menge, BelegController belegController, PositionsTyp positionsTyp)
        {
            // A missing document or a quantity of zero or less makes no lookup, so the caller
            // keeps its own new position.
            if (beleg == null || menge <= 0)
                return false;
            int abrufBelegID = 0, abrufPosID = 0;
            string abrufNummer = "";
            decimal rest = 0;
            // Finds positions of the same partner, article and position type in other documents
            // whose open rest (quantity minus called-off quantity) covers the whole requested
            // quantity. The rows are ordered by document ID and then position ID, so the lowest
            // IDs are offered first.
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT b.BelegID, b.BelegTyp, b.BelegNummer, p.BestellungArtikelPositionenID, p.fpMenge-p.fpAbgerufeneMenge AS Rest" +
                " FROM bestellungartikelpositionen p JOIN einkaufbeleg b ON p.BestellungID=b.BelegID" +
                " WHERE b.GeschaeftspartnerID=@gp AND b.BelegID<>@beleg AND p.ArtikelID=@artikel AND p.ePositionsTyp=@typ AND p.fpMenge-p.fpAbgerufeneMenge>=@menge" +
                " ORDER BY b.BelegID, p.BestellungArtikelPositionenID",
                new Parameter("gp", geschäftspartnerID), new Parameter("beleg", beleg.ID), new Parameter("artikel", artikelID),
                new Parameter("typ", (int)positionsTyp), new Parameter("menge", menge)))
            {
                while (dr.Read())
                {
                    BelegTyp typ = (BelegTyp)dr.GetInt32("BelegTyp");
                    // Only rows from call-off documents on the same side (purchase or sales) as
                    // the current document count. The first row that passes is taken and the loop
                    // stops, so at most one call-off is offered.
                    if (!BelegTypen.IsAbrufbeleg(typ) || typ.IsEinkaufbeleg() != beleg.BelegTyp.IsEinkaufbeleg())
                        continue;
                    abrufBelegID = dr.GetInt32("BelegID");
                    abrufPosID = dr.GetInt32("BestellungArtikelPositionenID");
                    abrufNummer = dr.GetNullsafeInt("BelegNummer").ToString();
                    rest = dr.GetDecimal("Rest");
                    break;
                }
            }
            // No matching row: nothing is shown and nothing changes.
            if (abrufPosID == 0)
                return false;
            // Any answer other than Yes leaves the document as it was and makes the caller keep
            // its own position.
            if (MessageBox.Show(parent, Sprachtools.Translate("Der Artikel {0} ist im Abrufbeleg {1} mit einer Restmenge von {2} offen.\r\nSoll die Menge aus diesem Abruf abgerufen werden?", artikelnummer, abrufNummer, rest.ToString("0.##")),
                Sprachtools.Translate("Abruf"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;
            BelegBase abruf = BelegController.BelegLaden(abrufBelegID, belegController, true);
            // Looks for the matched position in the loaded call-off document and transfers the
            // requested quantity from it. The result is true only when the transfer returned a new
            // position; if the ID is not among the loaded positions, the result is false.
            foreach (IArtikelPosition quellPos in abruf.ArtikelPositionen)
            {
                if (quellPos.ID == abrufPosID)
                    return beleg.ArtikelPositionsÜberführung(quellPos, menge) != null;
            }
            return false;
        }

        // Stellt Lieferscheine aus den bisher bestellten Direktlieferungspositionen zusammen
        public void LieferscheinAusDirektlieferungsPositionen(IBeleg bestellung)
        {
            try
            {
                // One transaction covers every delivery note built here. Any exception rolls all
                // of them back and is thrown again to the caller.
                User.Current.Datenbankverbindung.BeginTransaction();

                // Collects, without duplicates, the documents that own the predecessor positions
                // of this order's positions; these are the documents the order positions were
                // transferred from. The single positional placeholder takes the order ID.
                IList lieferscheinBelegIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw(
                    "select distinct(aap.BestellungID) "
                    + "from einkaufbeleg be,bestellungartikelpositionen bap,bestellungartikelpositionen aap "
                    + "where bap.BestellungID=? "
                    + "and aap.BestellungArtikelPositionenID=bap.VorgaengerArtikelPositionenID "
                    , new Parameter("BestellungID", bestellung.ID));

                // Each source document found gets its own new delivery note. Both the loaded
                // source and the new note are put into edit mode before the note is initialized
                // from the source.
                foreach (int lieferscheinID in lieferscheinBelegIDs)
                {
                    IBeleg lieferscheinZiel = null;
                    IBeleg lieferscheinQuelle = null;
                    try
                    {
                        lieferscheinZiel = Belege.BelegErzeugen(BelegTyp.Lieferschein);
                        lieferscheinQuelle = BelegController.BelegLaden(lieferscheinID);

                        lieferscheinQuelle.QueryEditmode();
                        lieferscheinZiel.QueryEditmode();

                        // The address header is built from the source document's partner, so each
                        // note goes to the partner of its own source.
                        lieferscheinZiel.InitBelegÜberführung(lieferscheinQuelle, new BelegAdressKopf(lieferscheinQuelle.Geschäftspartner), null);

                        // Hashtable für Quellpositionen aufbauen.
                        Hashtable positionenHashtable = new Hashtable();
                        // Maps position ID to position, so that each order position can find the
                        // source position it delivers directly.
                        foreach (IArtikelPosition position in lieferscheinQuelle.ArtikelPositionen)
                            positionenHashtable.Add(position.ID, position);

                        // Übernahme der von uns per Direktlieferung zu liefernden Positionen.
                        // Die vom Lieferanten per Direktlieferung gelieferten Positionen werden
                        // nicht mehr zur Überführung zugelassen, da sonst die Mengenbuchung für
                        // die Aufträge und vor allem die Belieferungsmengen ganzer Aufträge falsch
                        // wären, abgesehen davon, daß das den Prozeß verkompliziert.
                        // Zur Überführung dürfen nur die Direktlieferungspositionen in Lieferscheinen
                        // verwendet werden, von denen jeder nur einen solchen vom Lieferanten gelieferten
                        // referenzieren darf.
                        foreach (IArtikelPosition artikelpos in bestellung.ArtikelPositionen)
                        {
                            // Only direct-delivery positions that carry a transfer quantity take
                            // part. All other positions of the order are ignored here.
                            if (artikelpos.Direktlieferung && artikelpos.TempÜberführungsMenge != 0)
                            {
                                // A position whose referenced position belongs to another source
                                // document finds nothing in this document's map and is skipped. It
                                // is handled in the loop pass for that document.
                                BasisArtikelPosition originalArtPos
                                    = (BasisArtikelPosition)positionenHashtable[artikelpos.DirektlieferungsAuftragsPositionID];
                                if (originalArtPos == null)
                                    continue;

                                // Zuerst noch die Einzelobjekte überführen. Wenn nämlich bei der Überführung keine
                                // EO angegeben sind, kann es passieren, daß einzelne Mengen hin und her verschoben
                                // werden, bis eine Position keine Einzelobjekte mehr überführen kann, weil sie
                                // keine mehr zu überführen hat. Das ist natürlich blöd
                                if (artikelpos.EinzelObjekte.Count > 0)
                                {
                                    // Copies the chosen single-object quantities onto the source
                                    // position. Objects are matched by both serial and charge; a
                                    // matched object takes the quantity, and an unmatched one is
                                    // created on the source position with it. The objects are then
                                    // saved before the quantity is worked out.
                                    foreach (PositionsEinzelObjekt eo in artikelpos.EinzelObjekte)
                                    {
                                        if (eo.ÜberführungsMenge != 0)
                                        {
                                            bool gematcht = false;
                                            foreach (PositionsEinzelObjekt eoorg in originalArtPos.EinzelObjekte)
                                            {
                                                if (eoorg.Serial == eo.Serial && eoorg.Charge == eo.Charge)
                                                {
                                                    gematcht = true;
                                                    eoorg.ÜberführungsMenge = eo.ÜberführungsMenge;
                                                    break;
                                                }
                                            }
                                            if (!gematcht)
                                            {
                                                // new PositionsEinzelObjekt registriert sich direkt in der neuen Position
                                                PositionsEinzelObjekt tmpEO = new PositionsEinzelObjekt(originalArtPos, eo);
                                                tmpEO.ÜberführungsMenge = eo.ÜberführungsMenge;
                                            }
                                        }
                                    }
                                    originalArtPos.EinzelObjekte.Save();
                                }

                                // testen, wieviel von der Bestellung nocht in den Zielbeleg übertragen werden kann
                                decimal bestellungMax = lieferscheinZiel.MaxÜberführungsmenge(originalArtPos);
                                decimal ueberfuehrungsMenge = 0;
                                // ergibt sich aus den bisher gelieferten Mengen vom Lieferanten und den von uns gelieferten Mengen
                                decimal artPosRestMenge = artikelpos.TempÜberführungsMenge;

                                // Takes the quantity with the smaller magnitude. Example: max 3,
                                // remaining 5 gives 3; max 5, remaining 2 gives 2. Comparing
                                // absolute values makes negative quantities behave the same, and
                                // the chosen value keeps its own sign.
                                if (System.Math.Abs(bestellungMax) < System.Math.Abs(artPosRestMenge))
                                    ueberfuehrungsMenge = bestellungMax;
                                else
                                    ueberfuehrungsMenge = artPosRestMenge;

                                // A result of zero adds no position. The new position's stock
                                // planning is booked with the same argument as the contract path
                                // in EinzelPositionsübernahme.
                                if (ueberfuehrungsMenge != 0)
                                {
                                    IArtikelPosition neuerLieferscheinArtPos =
                                        lieferscheinZiel.ArtikelPositionsÜberführung(originalArtPos, ueberfuehrungsMenge);
                                    neuerLieferscheinArtPos.Lagerplanung_buchen(true);
                                }
                            }
                        }
                        // Only a note that received positions is saved, together with its source.
                        // An empty note is deleted, and the notification says everything had
                        // already been delivered.
                        if (lieferscheinZiel.ArtikelPositionen.Count > 0)
                        {
                            lieferscheinQuelle.Save();
                            lieferscheinZiel.Save();
                        }
                        else
                        {
                            lieferscheinZiel.Delete();
							ZephirEvents.Notification(Sprachtools.Translate("Es konnten keine Positionen mehr in den Lieferschein der Direktlieferung überführt werden, da bereits geliefert wurde."));
                        }

                    }
                    finally
                    {
                        // Edit mode on both documents is released even when an exception ends the
                        // loop, before the outer catch rolls back.
                        if (lieferscheinQuelle != null) lieferscheinQuelle.LeaveEditmode();
                        if (lieferscheinZiel != null) lieferscheinZiel.LeaveEditmode();
                    }
                }
                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Moves one position into one document and returns the new position, or null when nothing
        /// was created. Article positions need a quantity other than zero and are moved inside
        /// their own transaction. Text positions are copied as they are. Any other position type
        /// returns null.
        /// </summary>
        private IPosition EinzelPositionsübernahme(ÜberführungsTyp überführungsTyp, IPosition QuellPos, IBeleg zielBeleg, decimal menge)
        {

            Vertrag vertrag;
            BelegTyp belegTypQuelle;
            BelegTyp belegTypZiel;
            // An article position with quantity zero skips this block and, since it is not a text
            // position, reaches the final return null.
            if (QuellPos is IArtikelPosition && menge != 0)
            {
                IArtikelPosition quellPos = ((IArtikelPosition)QuellPos);
                IBeleg quellBeleg = quellPos.Beleg;
                belegTypQuelle = quellBeleg.BelegTyp;
                belegTypZiel = zielBeleg.BelegTyp;

                // Testen, ob die Position eine Direktlieferungsposition ist. Solche werden nicht manuell überführt

                vertrag = Vertrag.GetVertragFromHauptBeleg(quellBeleg.ID, belegController, token);

                // Thrown before the try block, so it is not turned into a notification here; it
                // reaches the caller of this method.
                if (belegTypQuelle == BelegTyp.Auftrag && belegTypZiel == BelegTyp.Lieferschein && quellPos.Direktlieferung)
                    throw new ZephirIllegalOperationException(Sprachtools.Translate(@"Auftragspositionen, die als Direktlieferung markiert sind, dürfen nicht manuell in einen Lieferschein gezogen werden."));

                // A complete transfer gives every single object its whole rest: the invoice rest
                // for invoice targets, the delivery rest otherwise. A position transfer keeps the
                // single-object quantities the user chose.
                if (überführungsTyp == ÜberführungsTyp.Komplettüberführung)
                {
                    // Mengen in allen Einzelseriennummern setzen
                    if (BelegTypen.IsRechnungsbeleg(belegTypZiel))
                    {
                        foreach (IPositionsEinzelObjekt eo in quellPos.EinzelObjekte)
                            eo.ÜberführungsMenge = eo.RechnungsrestMenge;
                    }
                    else
                    {
                        foreach (IPositionsEinzelObjekt eo in quellPos.EinzelObjekte)
                            eo.ÜberführungsMenge = eo.RestMenge;
                    }
                }

                if (menge != 0
                    || (BelegTypen.IsHauptbeleg(belegTypZiel) && BelegTypen.IsHauptbeleg(belegTypQuelle) && überführungsTyp == ÜberführungsTyp.Komplettüberführung)
                    )
                {
                    IArtikelPosition tmpÜbernommeneArtikelPosition = null;
                    IDbTransaction tmpPos = null;

                    try
                    {
                        // For a source that belongs to a contract, a position transfer is refused
                        // when any template position of the contract has the same first
                        // description and quantity. Otherwise it is moved in its own transaction.
                        // Both cases return here, so the general path below is not used for them.
                        if (vertrag != null && überführungsTyp == ÜberführungsTyp.Positionsüberführung)
                        {
                            bool posGesendet = false;
                            for (int i = 0; i < vertrag.VorlageBeleg.ArtikelPositionen.Count; i++)
                            {
                                // Prüfung, ob die zu überführende Position die gleiche Bezeichnung und Menge wie die Position im Vertrag hat
                                if (quellPos.Bezeichnung1 == vertrag.VorlageBeleg.ArtikelPositionen[i].Bezeichnung1
                                    && quellPos.Menge == vertrag.VorlageBeleg.ArtikelPositionen[i].Menge)
                                    posGesendet = true;
                            }
                            if (!posGesendet)
                            {

                                tmpPos = User.Current.Datenbankverbindung.BeginTransaction();
                                tmpÜbernommeneArtikelPosition = zielBeleg.ArtikelPositionsÜberführung(quellPos, menge);
                                quellPos.Lagerplanung_buchen(true);
                                tmpPos.Commit();
                            }
                            else
                            {
                                ZephirEvents.Notification(
                                    Sprachtools.Translate("Die Position {0} darf nicht überführt werden, da sie zum Vertrag Nr. {1} gehört oder die gleiche Bezeichnung und Menge hat, wie die zu dem dazugehörigen Vertrag Nr. {1}.",
                                    quellPos.Bezeichnung1, vertrag.Vertragsnummer));
                                tmpÜbernommeneArtikelPosition = null;
                            }

                            return tmpÜbernommeneArtikelPosition;
                        }

                        // Each position gets its own transaction, so a failing position does not
                        // undo positions moved before it.
                        tmpPos = User.Current.Datenbankverbindung.BeginTransaction();

                        tmpÜbernommeneArtikelPosition = zielBeleg.ArtikelPositionsÜberführung(quellPos, menge);

                        // Rahmenauftrag in Auftrag: Keine Lagerplanung buchen
                        // Rahmenbestellung in Bestellung: Keine Lagerplanung buchen
                        bool deaktiviereLagerbuchungen = (belegTypQuelle == BelegTyp.Rahmenauftrag && belegTypZiel == BelegTyp.Auftrag) ||
                                                         (belegTypQuelle == BelegTyp.Rahmenbestellung && belegTypZiel == BelegTyp.Bestellung);
                        quellPos.Lagerplanung_buchen(deaktiviereLagerbuchungen);

                        tmpPos.Commit();
                        return tmpÜbernommeneArtikelPosition;
                    }
                    catch (Exception e)
                    {
                        // On any failure the new position is deleted and the transaction rolled
                        // back. The message is logged, after a line of ten dashes when the log
                        // already holds entries, and null is returned so the caller stops the
                        // chain for this position.
                        if (tmpÜbernommeneArtikelPosition != null)
                            tmpÜbernommeneArtikelPosition.Delete();
                        if (tmpPos != null)
                            tmpPos.Rollback();
                        if (!String.IsNullOrEmpty(ZephirEvents.Messages))
                            ZephirEvents.Notification("".PadLeft(10, '—'));
                        ZephirEvents.Notification(e.Message);
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (QuellPos is ITextPosition)
            {
                // Text positions move only when their transfer quantity is set;
                // MengeGleichRestMenge sets it to 1 for complete transfers.
                if (menge != 0)
                {
                    ITextPosition tpos = ((ITextPosition)QuellPos);

                    return zielBeleg.TextPositionsÜberführung(tpos);
                }
                else
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs over every source position, drops those that may not go into the chain, and passes
        /// each remaining one through the documents of überführungsBelege in order. The position
        /// created in one document is the source for the next. Returns true as soon as any transfer
        /// in any branch created a position; nachricht collects one line per blocked article.
        /// </summary>
        private bool BelegEinzelPositionenÜbernahme(ÜberführungsTyp überführungsTyp, IBeleg quellBeleg, IBeleg[] überführungsBelege, ref string nachricht)
        {
            WaWiEinrichtung waWiEinrichtung = WaWiEinrichtung.GetEinrichtung();

            bool ware = BelegTypen.IsEinkaufbeleg(quellBeleg.BelegTyp);

            bool ergebnis = false;
            int i = -1;

            bool wartungsTextPositionKopiert = false;

            bool kopiereDanach = false;

            // All type filters below use the first document of the chain, which is the first
            // intermediate, or the target when the chain has a single step.
            BelegTyp zielTyp = überführungsBelege[0].BelegTyp;

            Vertrag vertrag = Vertrag.GetVertragFromHauptBeleg(quellBeleg.ID, belegController, token);
            // For a complete transfer from a contract, a maintenance text built from the
            // contract's position info is stored on the contract. The text-position filter below
            // compares against it.
            if (vertrag != null
                && überführungsTyp == ÜberführungsTyp.Komplettüberführung)
            {
                BestellungTextPosition wartungstextPos = new BestellungTextPosition(vertrag.HauptBeleg);
                if (wartungstextPos != null)
                {
                    wartungstextPos.Rtf = vertrag.PositionsInfoRtfTextErstellen();
                    vertrag.ErstellterWartungstext = wartungstextPos;
                }
            }

            foreach (IPosition quellPosition in quellBeleg.Positionen)
            {
                i = i + 1;

                if (quellPosition != null)
                {
                    // Sonderabfrage, wenn ein Beleg aus einem Vertrag erstellt wird
                    // Beleg als erstellt markieren
                    if (vertrag != null)
                    {
                        // With a contract and a complete transfer, text positions are dropped
                        // until the first one equal to the maintenance text. From that one on they
                        // are copied until a second equal one, which is dropped, as are all later
                        // text positions. Example: texts A, W, B, W, C: W and B are copied, A, the
                        // second W and C are not. Other position types are not affected.
                        if (quellPosition.PositionsTyp == PositionsTyp.Text && überführungsTyp == ÜberführungsTyp.Komplettüberführung)
                        {
                            if (!wartungsTextPositionKopiert)
                            {
                                if (((BestellungTextPosition)quellPosition).Text == vertrag.ErstellterWartungstext.Text)
                                {
                                    kopiereDanach = true;
                                    wartungsTextPositionKopiert = true;
                                }
                            }
                            else
                            {
                                if (((BestellungTextPosition)quellPosition).Text == vertrag.ErstellterWartungstext.Text)
                                {
                                    kopiereDanach = false;
                                }
                            }
                            if (!kopiereDanach) continue;
                        }
                    }

                    // Positions with no transfer quantity and advert positions are never moved.
                    if (quellPosition.TempÜberführungsMenge != 0
                        && !(quellPosition.PositionsTyp == PositionsTyp.Inserat))
                    {
                        // Überführung in andere Belegtypen verhindern
                        if (quellBeleg.BelegTyp == BelegTyp.Auftrag
                            && zielTyp == BelegTyp.Beistellung
                            && quellPosition.PositionsTyp != PositionsTyp.MehrwertSteuerPosition
                            && quellPosition.PositionsTyp != PositionsTyp.Text)
                            continue;

                        // VAT positions are dropped for order into picking slip or delivery note,
                        // for an invoice correction when the position is fully invoiced, and for
                        // inventory, pro-forma and purchase targets.
                        if (quellPosition.PositionsTyp == PositionsTyp.MehrwertSteuerPosition)
                        {
                            if (quellBeleg.BelegTyp == BelegTyp.Auftrag
                                 && (zielTyp == BelegTyp.Rüstschein || zielTyp == BelegTyp.Lieferschein))
                                continue;

                            if (zielTyp == BelegTyp.RechnungsKorrektur)
                            {
                                IArtikelPosition artikelpos = (IArtikelPosition)quellPosition;
                                if (artikelpos != null
                                    && artikelpos.InRechnung == artikelpos.Menge)
                                    continue;
                            }

                            if (zielTyp == BelegTyp.Inventur || BelegTypen.IsProformarechnung(zielTyp) || BelegTypen.IsEinkaufbeleg(zielTyp))
                                continue;

                        }
                        // When a purchase order or picking slip goes into a supplier provision or
                        // a repair invoice, only credit and text positions enter this block; every
                        // other position of that combination is dropped without a message.
                        if (!((quellBeleg.BelegTyp == BelegTyp.Bestellung || quellBeleg.BelegTyp == BelegTyp.Rüstschein)
                              && (zielTyp == BelegTyp.Lieferantenbeistellung || zielTyp == BelegTyp.RechnungRepa))
                            || (quellPosition.PositionsTyp == PositionsTyp.Gutschrift
                                || quellPosition.PositionsTyp == PositionsTyp.Text))
                        {
                            // Credit positions go only into the listed target types, and never
                            // from a purchase order into a goods receipt. Non-credit positions
                            // never go into a delivery credit note.
                            if (quellPosition.PositionsTyp == PositionsTyp.Gutschrift)
                            {
                                if (quellBeleg.BelegTyp == BelegTyp.Bestellung && zielTyp == BelegTyp.Wareneingang)
                                    continue;
                                if (!(zielTyp == BelegTyp.Bestellung
                                      || zielTyp == BelegTyp.RechnungRepa
                                      || zielTyp == BelegTyp.Lieferantenbeistellung
                                      || zielTyp == BelegTyp.Wareneingang
                                      || zielTyp == BelegTyp.Einlagerungsschein
                                      || zielTyp == BelegTyp.Erlösrechung
                                      || zielTyp == BelegTyp.Kassenquittung
                                      || zielTyp == BelegTyp.Lieferungsgutschrift))
                                    continue;
                            }
                            else if (zielTyp == BelegTyp.Lieferungsgutschrift)
                            {
                                continue;
                            }

                            if (quellPosition is IArtikelPosition)
                            {
                                IArtikelPosition aP = (IArtikelPosition)quellPosition;

                                // The lock is checked only for positions with an article ID above
                                // 1 whose article is loaded. A locked article adds a line to
                                // nachricht and the position is skipped.
                                if (aP.ArtikelID > 1 && aP.Artikel != null)
                                {
                                    if (aP.Artikel.BasisArtikel.ArtikelSperreDB)
                                    {
                                        nachricht += Sprachtools.Translate("Artikel '{0} - {1}' konnte nicht überführt werden, weil er gesperrt ist.", aP.ArtikelNummer, aP.Bezeichnung1) + "\r\n";
                                        continue;
                                    }
                                }
                            }
                            
                            // Starts the chain at the source position. Every step is given the
                            // transfer quantity of the original source position, not a quantity
                            // taken from the position created before.
                            IPosition hlp = quellPosition;

                            // Stock-in slips are enabled and the source is a purchase or return
                            // document: the chain stops at the first failed step, the same as the
                            // loop condition of the branches below.
                            if (waWiEinrichtung.EinlagerungErzeugen
                                && (BelegTypen.IsEinkaufbeleg(quellBeleg.BelegTyp) || quellBeleg.BelegTyp == BelegTyp.Retoure))
                            {
                                for (int j = 0; j < überführungsBelege.Length; j++)
                                {
                                    hlp = EinzelPositionsübernahme(überführungsTyp, hlp, überführungsBelege[j], quellPosition.TempÜberführungsMenge);
                                    ergebnis = ergebnis || (hlp != null);

                                    if (hlp == null) break;
                                }
                            }
                            else if (waWiEinrichtung.RüstscheinErzeugen
                                     && BelegTypen.IsVerkaufbeleg(quellBeleg.BelegTyp))
                            {
                                for (int j = 0; j < überführungsBelege.Length && hlp != null; j++)
                                {
                                    hlp = EinzelPositionsübernahme(überführungsTyp, hlp, überführungsBelege[j], quellPosition.TempÜberführungsMenge);
                                    ergebnis = ergebnis || (hlp != null);
                                }
                            }
                            // Positionsübernahme für Quellbelege ohne Einlagerung-/ Rüstscheinerzeugung
                            else if (!waWiEinrichtung.EinlagerungErzeugen
                                     && (BelegTypen.IsEinkaufbeleg(quellBeleg.BelegTyp) && !BelegBase.Prüfe_ob_EinlagerungsscheinErzeugen(quellBeleg)))
                            {
                                for (int j = 0; j < überführungsBelege.Length && hlp != null; j++)
                                {
                                    hlp = EinzelPositionsübernahme(überführungsTyp, hlp, überführungsBelege[j], quellPosition.TempÜberführungsMenge);
                                    ergebnis = ergebnis || (hlp != null);
                                }
                            }
                            else if (!waWiEinrichtung.RüstscheinErzeugen
                                     && (BelegTypen.IsVerkaufbeleg(quellBeleg.BelegTyp) && !BelegBase.Prüfe_ob_RüstscheinErzeugen(quellBeleg)))
                            {
                                for (int j = 0; j < überführungsBelege.Length && hlp != null; j++)
                                {
                                    hlp = EinzelPositionsübernahme(überführungsTyp, hlp, überführungsBelege[j], quellPosition.TempÜberführungsMenge);
                                    ergebnis = ergebnis || (hlp != null);
                                }
                            }
                            else if ((!waWiEinrichtung.EinlagerungErzeugen && BelegBase.Prüfe_ob_EinlagerungsscheinErzeugen(quellBeleg))
                                     || (!waWiEinrichtung.RüstscheinErzeugen && BelegBase.Prüfe_ob_RüstscheinErzeugen(quellBeleg)))
                            {
                                var artPos = quellPosition as IArtikelPosition;

                                if (BelegTypen.IsEinkaufbeleg(quellBeleg.BelegTyp))
                                {
                                    for (int j = 0; j < überführungsBelege.Length && hlp != null; j++)
                                        if ((artPos == null)
                                            || (artPos.EinlagerungErzeugen)
                                            || (!artPos.EinlagerungErzeugen && überführungsBelege[j].BelegTyp != BelegTyp.Einlagerungsschein))
                                            hlp = EinzelPositionsübernahme(überführungsTyp, hlp, überführungsBelege[j], quellPosition.TempÜberführungsMenge);
                                }
                                else if (BelegTypen.IsVerkaufbeleg(quellBeleg.BelegTyp))
                                {
                                    for (int j = 0; j < überführungsBelege.Length && hlp != null; j++)
                                        if ((artPos == null)
                                            || (artPos.RüstscheinErzeugen)
                                            || (!artPos.RüstscheinErzeugen && überführungsBelege[j].BelegTyp != BelegTyp.Rüstschein))
                                            hlp = EinzelPositionsübernahme(überführungsTyp, hlp, überführungsBelege[j], quellPosition.TempÜberführungsMenge);
                                }
                                ergebnis = ergebnis || (hlp != null);
                            }
                        }
                    }
                }
            }
            // A position whose source fits none of the branches above is not moved at all.
            return ergebnis;
        }

        /// <summary>
        /// Creates the target, moves every transferable position into it and returns it, or null
        /// when the transfer was refused or the target stayed empty. In both cases the source is
        /// put back into edit mode under the caller's token, which frees it again.
        /// </summary>
        public BelegBase Komplettüberführung(Form parent, IBeleg quellBeleg, BelegTyp zielTyp, bool belegeAbschließen, bool vertragDurchlaufen, BelegController Belegcontroller, Token Token)
        {
            // The controller and token stay in the fields after this call, so later calls on the
            // same instance use them too.
            belegController = Belegcontroller;
            token = Token;
            return Komplettüberführung(parent, quellBeleg, zielTyp, belegeAbschließen, vertragDurchlaufen) as BelegBase;
        }

        public IBeleg Komplettüberführung(Form parent, IBeleg quellBeleg, BelegTyp zielTyp, bool belegeAbschließen, bool vertragDurchlaufen)
        {
            // The target is created through the controller when one is set.
            IBeleg zielBeleg = belegController != null ? Belege.BelegErzeugen(zielTyp, belegController) : Belege.BelegErzeugen(zielTyp);

            // Stores den Default-Lagerplatz mit, wenn es tatsächlich ein anderer ist.
            // Ein nachträglicher SET des Lagerplatzes auf einen Ungesetzten würde ansonsten den
            // Wareneingangslagerplatz ungültig machen.
            // Dies führt bei der Überführung auf verschiedene Rüstlager nicht zum erwarteten Ergebnis.
            if (BelegTypen.IsEinkaufbeleg(zielTyp) == BelegTypen.IsEinkaufbeleg(quellBeleg.BelegTyp)
                && quellBeleg.DefaultLagerplatz != null)
            {
                // The default storage location is copied only when source and target are on the
                // same side and the source has one. For an external repair target it is copied
                // only when the new target's default is not already the repair warehouse.
                if (zielTyp != BelegTyp.Fremdreparatur || zielBeleg.DefaultLagerplatz != WaWiEinrichtung.GetEinrichtung().ReparaturLager)
                {
                    zielBeleg.DefaultLagerplatz = quellBeleg.DefaultLagerplatz;
                }
            }

            if (BelegTypen.IsHauptbeleg(zielBeleg.BelegTyp))
            {
                // Only main-document targets take over the billing note.
                zielBeleg.Fakturahinweis = quellBeleg.Fakturahinweis;
            }
            
            Geschäftspartner geschäftspartner = quellBeleg.Geschäftspartner;
            
            // The source partner is a prospect and the target is neither an offer nor a supplier
            // inquiry. For an order target the user may turn the prospect into a customer; if that
            // throws an ApplicationException, the status goes back to prospect, edit mode is left,
            // and the error is logged.
            if (geschäftspartner != null
                && geschäftspartner.Status == GeschäftspartnerStatus.Interessent)
            {
                if (zielBeleg.BelegTyp != BelegTyp.Angebot
                    && zielBeleg.BelegTyp != BelegTyp.Lieferantenanfrage)
                {
                    if (zielBeleg.BelegTyp == BelegTyp.Auftrag)
                    {
                        if (MessageBox.Show(
                                Sprachtools.Translate("Sie versuchen einen Auftrag für einen Interessenten anzulegen. Möchten Sie den Status von Interessent in Kunde ändern?"),
                                Sprachtools.Translate("Achtung"), 
                                MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {

                            try
                            {
                                geschäftspartner.QueryEditmode();
                                geschäftspartner.Status = GeschäftspartnerStatus.Standard;
                                geschäftspartner.GeschäftpartnerTypWandeln(geschäftspartner.Status);
                                geschäftspartner.LeaveEditmode();
                            }
                            catch (ApplicationException ex)
                            {
                                // Wiederherstellung des alten Geschäftspartners
                                geschäftspartner.Status = GeschäftspartnerStatus.Interessent;
                                geschäftspartner.LeaveEditmode();
                                quellBeleg.Geschäftspartner = geschäftspartner;
                                ZephirEvents.Notification(ex);
                            }
                        }
                    }
                    // A partner still marked as prospect stops the transfer only when the source
                    // is an offer. The target is deleted, the source is locked again and null is
                    // returned; other source types go on.
                    if (geschäftspartner.Status == GeschäftspartnerStatus.Interessent
                        && quellBeleg.BelegTyp == BelegTyp.Angebot)
                    {
                        MessageBox.Show(
                            Sprachtools.Translate("Das Angebot wurde nicht überführt, da einem Interessenten kein {0} zugeordnet werden darf.", zielBeleg.BelegTyp.TypName()),
                            Sprachtools.Translate("Achtung!"),
                            MessageBoxButtons.OK);

                        zielBeleg.Delete();

                        zielBeleg = null;

                        if (!quellBeleg.Editiermodus) quellBeleg.QueryEditmode(true, token);

                        return zielBeleg;
                    }
                }
            }

            //Eigentlicher Überführungsdialog
            if (!ÜberführungStarten(parent, quellBeleg, ÜberführungsTyp.Komplettüberführung, zielBeleg, belegeAbschließen, vertragDurchlaufen))
            {
                // Wir sind am Ende des Dialags angelangt und der Beleg ist leer
                String translation="";

                // Reached whenever ÜberführungStarten returns false: a failed check, a cancelled
                // prompt, or no position moved. The message depends on the target type, and the
                // hint about missing serial or charge numbers or low stock is appended to every
                // variant.
                if (zielBeleg.BelegTyp == BelegTyp.Beistellung)
                    translation = Sprachtools.Translate("Keine Kundenbeistellungen zum Überführen gefunden");
                else if (zielBeleg.BelegTyp == BelegTyp.Lieferantenbeistellung)
                    translation = Sprachtools.Translate("Keine Lieferantenbeistellungen zum Überführen gefunden.");
                else
                    translation = Sprachtools.Translate("Keine Positionen zum Überführen gefunden.");

                if(translation!="")
                {
                    translation +="\r\n\r\n";
                    translation += Sprachtools.Translate("(Eine mögliche Ursache können fehlende Serien-/Chargennummern\r\n oder unzureichender Lagerbestand sein.)");
                }
                    
                // The target is deleted and set to null, so any failure leaves the caller with
                // null and no empty document.
                zielBeleg.Delete();
                zielBeleg = null;
                
                if(!String.IsNullOrEmpty(translation))
                    MessageBox.Show(translation, Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK,MessageBoxIcon.Information);
            }

            // Runs after both success and failure, so the source always ends in edit mode under
            // the caller's token.
            if (!quellBeleg.Editiermodus) quellBeleg.QueryEditmode(true, token);

            return zielBeleg;
        }

        /// <summary>
        /// Must be set before ÜberführungStarten; only DirektlieferungsTest reads it.
        /// </summary>
        public bool DirektüberführungBestellungInRechnungZulassen
        {
            get
            {
                return direktüberführungBestellungInRechnungZulassen;
            }
            set
            {
                direktüberführungBestellungInRechnungZulassen = value;
            }
        }

        public int NurLetztePositionenÜberführen
        {
            get
            {
                return nurLetztePositionenÜberführen;
            }
            set
            {
                nurLetztePositionenÜberführen = value;
            }
        }

        public IBeleg[] ErzeugteBelege
        {
            get
            {
                // Intermediates come first and the target last; slots of deleted empty
                // intermediates are null. Clone makes a shallow copy, so the caller can change the
                // array but shares the documents.
                return (IBeleg[])überführungsBelege.Clone();
            }
        }

        #region Testfunktionen

        /// <summary>
        /// Applies only to a purchase order going into a goods receipt or a revenue invoice. Every
        /// other combination sets direktLieferung to false and passes.
        /// </summary>
        private bool DirektlieferungsTest(IBeleg quellBeleg, IBeleg zielBeleg, out bool direktLieferung)
        {
            // Prüfen, ob die Bestellung Direktlieferungspositionen hat.
            // Wenn ja, darf der Benutzer entscheiden, ob der Kunde damit
            // zufrieden ist.
            if (quellBeleg.BelegTyp == BelegTyp.Bestellung
                && (zielBeleg.BelegTyp == BelegTyp.Wareneingang || zielBeleg.BelegTyp == BelegTyp.Erlösrechung))
            {
                // Zählen, wie viele Direktlieferungspositionen im Quellbeleg sind
                int anzDirektfirfungen = 0;
                foreach (IArtikelPosition pos in quellBeleg.ArtikelPositionen)
                {
                    if (pos.Direktlieferung)
                        anzDirektfirfungen++;
                }
                // No direct-delivery positions. Because the target here is either a goods receipt
                // or a revenue invoice, only a revenue invoice that is not a main document is
                // blocked while the setting is off; the reason goes into the notification log.
                if (anzDirektfirfungen == 0)
                {
                    direktLieferung = false;
                    // Wenn keine Direktlieferung und eine Rechnungserfassung direkt nach der Bestellung,
                    // ist die Einstellung im Parameter entscheidend.
                    if (!direktüberführungBestellungInRechnungZulassen
                        && zielBeleg.BelegTyp != BelegTyp.Wareneingang
                        && !BelegTypen.IsHauptbeleg(zielBeleg.BelegTyp))
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Nur Direktlieferungspositionen können von einer Bestellung in eine Rechnung gezogen werden."));
                        return false;
                    }
                }
                else
                {
                    // With direct-delivery positions, the user must confirm that the goods reached
                    // the customer; anything but OK stops the transfer.
                    direktLieferung = true;
                    if (MessageBox.Show(Sprachtools.Translate("Es befinden sich {0} Positionen für Direktlieferung in dieser Bestellung. Sind Sie sicher dass die Ware beim Kunden angekommen ist?", anzDirektfirfungen), Sprachtools.Translate("Direktlieferung"), MessageBoxButtons.OKCancel)
                        != DialogResult.OK)
                        return false;
                }
            }
            else
            {
                direktLieferung = false;
            }
            return true;
        }

        /// <summary>
        /// Checks only positions that carry a transfer quantity. The first one that belongs to a
        /// contract main document and is due after the database server's date triggers one
        /// OK/Cancel prompt, whose answer is returned without looking at the remaining positions.
        /// </summary>
        public bool VertragsBelegFälligTest(IBeleg quellBeleg)
        {
            foreach (IArtikelPosition ap in quellBeleg.ArtikelPositionen)
            {
                if (ap.TempÜberführungsMenge != 0)
                {
                    string vertragsnr = Vertrag.GetVertragNummerFromHauptBeleg(ap.BelegID);

                    if (BelegTypen.IsHauptbeleg(ap.Beleg.BelegTyp)
                        && !string.IsNullOrEmpty(vertragsnr)
                        && ap.FälligkeitsDatum != null
                        && ap.FälligkeitsDatum.Date > User.Current.Datenbankverbindung.GetDate())
                        return (MessageBox.Show(
                                        Sprachtools.Translate("Achtung: Der Beleg Nr. {0} ist ein Vertragsbeleg und die Positionen sind noch nicht fällig. Soll der Beleg trotzdem überführt werden?", quellBeleg.BelegNummer),
                                        Sprachtools.Translate("Vertragsbeleg noch nicht fällig"),
                                        MessageBoxButtons.OKCancel) == DialogResult.OK);
                }
            }
            return true;
        }

        /// <summary>
        /// Skipped when both source and target are offers or supplier inquiries. Otherwise, for
        /// complete transfers, the first alternative position found triggers a single prompt, and
        /// No stops the transfer.
        /// </summary>
        private bool AlternativPositionsTest(IBeleg quellBeleg, IBeleg zielBeleg, ÜberführungsTyp überführungsTyp)
        {
            bool alternativpositionsTest = false;
            if ((zielBeleg.BelegTyp != BelegTyp.Angebot && zielBeleg.BelegTyp != BelegTyp.Lieferantenanfrage)
                || (quellBeleg.BelegTyp != BelegTyp.Angebot && quellBeleg.BelegTyp != BelegTyp.Lieferantenanfrage))
            {
                // Komplettüberführungen Auswerten
                if (überführungsTyp == ÜberführungsTyp.Komplettüberführung)
                {
                    // Hat der Beleg Alternativpositionen?
                    foreach (IArtikelPosition artikelpos in quellBeleg.ArtikelPositionen)
                    {
                        if (artikelpos.AlternativPosition != AlternativPosition.Normal)
                        {
                            if (MessageBox.Show(Sprachtools.Translate("Dieser Beleg enthält Alternativpositionen. Bei der Überführung werden diese automatisch in reguläre Posititionen überführt. Trotzdem fortsetzen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                alternativpositionsTest = true;
                            }
                            break;
                        }
                    }
                }

                if (alternativpositionsTest)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Checks before a complete transfer whether the quantities can be delivered; false stops
        /// the transfer. A first pass logs positions that cannot be moved in full. When the source
        /// demands complete delivery into an order, framework, delivery-note or purchase-order
        /// target, a second pass compares stock with quantities and decides on its own. Otherwise
        /// the logged lines are shown and the user decides, unless a position does not allow
        /// negative stock.
        /// </summary>
        private bool KomplettlieferungsTest(IBeleg quellBeleg, IBeleg zielBeleg)
        {
            bool bestandsKritisch = false;

            // Abbruch von Vollüberführung, wenn Lagerbestand kleiner Überführungsmenge
            ZephirEvents.ClearCache();

            foreach (IArtikelPosition artPos in quellBeleg.ArtikelPositionen)
            {
                // Only positions with an open quantity (quantity minus called-off quantity) that
                // are not VAT positions are examined.
                if (artPos.Menge - artPos.AbgerufeneMenge != 0 && artPos.PositionsTyp != PositionsTyp.MehrwertSteuerPosition)
                {
                    decimal menge = PositionsToolkit.MaxÜberführungsMenge(artPos, zielBeleg.BelegTyp, zielBeleg.TypSchlüssel, false);
                    decimal maxÜberführungsMenge = BelegBase.MaxÜberführungsMenge(quellBeleg.BelegTyp, zielBeleg.BelegTyp, zielBeleg.TypSchlüssel, artPos, false);

                    // When the document-level maximum covers the position's own maximum, the
                    // position is still logged in one case: its article warns on negative stock,
                    // the target is a delivery-type document, the directly deliverable quantity is
                    // short, and, for a supplier provision, the position is a credit. A smaller
                    // document-level maximum is always logged.
                    if (maxÜberführungsMenge >= menge)
                    {
                        if (artPos.ArtikelID <= 1 || !artPos.Artikel.BasisArtikel.Negativbestandwarnung)
                            continue;

                        if (zielBeleg.BelegTyp != BelegTyp.Lieferantenbeistellung
                            && zielBeleg.BelegTyp != BelegTyp.Lieferschein
                            && zielBeleg.BelegTyp != BelegTyp.Rüstschein
                            && zielBeleg.BelegTyp != BelegTyp.Anlagerückgabe
                            && zielBeleg.BelegTyp != BelegTyp.RechnungRepa
                            && zielBeleg.BelegTyp != BelegTyp.Barrechnung)
                            continue;

                        if (artPos.GetMaxLieferMenge(LieferbarkeitsTyp.Direkt, false, false) >= menge)
                            continue;

                        if (zielBeleg.BelegTyp == BelegTyp.Lieferantenbeistellung
                            && artPos.PositionsTyp != PositionsTyp.Gutschrift)
                            continue;
                    }

                    // Negativbestandstest
                    string bestandsTestText = "";
                    if (artPos.Artikel != null && artPos.Artikel.BasisArtikel.Negativbestandwarnung)
                    {
                        bestandsTestText = "Bestand < 0 Warnung \t ";
                    }

                    // An article that does not allow negative stock makes the result critical, and
                    // its label replaces the warning label.
                    if (artPos.Artikel != null && !artPos.Artikel.BasisArtikel.NegativbestandZulassen)
                    {
                        bestandsKritisch = true;
                        bestandsTestText = "Bestand < 0 Sperre \t ";
                    }

                    ZephirEvents.Notification(Sprachtools.Translate("Position {0}:\t " + bestandsTestText + "Sollmenge:{1} \t Max. Liefermenge:{2}", artPos.BelegPositionsNummer, Format.Menge(menge), Format.Menge(maxÜberführungsMenge)));
                }
            }

            if (quellBeleg.KomplettLieferung)
            {
                if ((zielBeleg.BelegTyp == BelegTyp.Rahmenauftrag)
                    || (zielBeleg.BelegTyp == BelegTyp.Auftrag)
                    || (zielBeleg.BelegTyp == BelegTyp.Lieferschein)
                    || (zielBeleg.BelegTyp == BelegTyp.Bestellung)
                    || (zielBeleg.BelegTyp == BelegTyp.Rahmenbestellung)
                   )
                {
                    string nachricht = "Beleg kann nicht erstellt werden, da ein oder mehrere Artikel nicht lieferbar sind, der Beleg aber nur komplett geliefert werden darf.";
                    string zusatz = "";
                    bool bemerkungAngefügt = false;

                    foreach (IArtikelPosition artpos in quellBeleg.ArtikelPositionen)
                    {
                        SortedList<int, BestandAusbuchbar> tmpSammlung = new SortedList<int, BestandAusbuchbar>();

                        if (artpos.Artikel != null && artpos.ArtikelID > 1 && artpos.Artikel.BasisArtikel.Bestandführung)
                        {
                            BestandAusbuchbar bestAB = null;
                            if (tmpSammlung.ContainsKey(artpos.ID))
                            {
                                bestAB = tmpSammlung[artpos.ID];
                            }
                            else
                            {
                                PositionsEinzelObjekt eo = new PositionsEinzelObjekt(artpos);
                                // Stock is read for the article in the warehouse of the location
                                // that a new single object on the position gets.
                                decimal bestand = Lagerverwaltung.Bestand(artpos.Artikel.ID, eo.Lagerplatz.Lager);
                                // Stock of a supplier article is divided by the purchase-to-stock
                                // factor. Example: 20 in stock with factor 4 gives 5.
                                if (artpos.LieferantenartikelID > 0)
                                    if (bestand != 0)
                                        bestand = bestand / artpos.FaktorEkZuLagerZurBerechnung;
                                bestAB = new BestandAusbuchbar(bestand, 0);
                                tmpSammlung.Add(artpos.ID, bestAB);
                            }
                            // Adds the position's full quantity and flags a shortage when stock is
                            // below it. Example: stock 5, quantity 7 lists the position. The first
                            // shortage also adds the heading line.
                            bestAB.Auszubuchen += artpos.Menge;
                            if (bestAB.Bestand < bestAB.Auszubuchen)
                            {
                                if (!bemerkungAngefügt)
                                {
                                    zusatz = zusatz + Sprachtools.Translate(" Folgende Artikel sind betroffen:") + "\r\n";
                                }
                                bemerkungAngefügt = true;
                                zusatz = zusatz + Sprachtools.Translate("Position {0}, Artikel '{1}'", artpos.BelegPositionsNummer, artpos.Artikel.Nummer + " - " + artpos.Artikel.Bezeichnung) + "\r\n";
                            }
                        }
                    }
                    // For an order target, OK in the first window continues the transfer. Any
                    // other target, or an order whose first window was not confirmed, gets a
                    // second window in which OK stops the transfer and any other result continues.
                    if (bemerkungAngefügt)
                    {
                        if (zielBeleg.BelegTyp == BelegTyp.Auftrag)
                        {
                            nachricht = "Achtung, ein oder mehrere Artikel sind zurzeit nicht lieferbar.";
                            EventLogWindow logi = new EventLogWindow(ZephirEvents.Messages != "" ? ZephirEvents.Messages + "\r\n" + nachricht + zusatz : nachricht + zusatz);
                            if (logi.ShowDialog() == DialogResult.OK)
                                return true;
                        }

                        EventLogWindow bestA = new EventLogWindow(ZephirEvents.Messages != "" ? ZephirEvents.Messages + "\r\n" + nachricht + zusatz : nachricht + zusatz);
                        if (bestA.ShowDialog() == DialogResult.OK)
                            return false;
                    }
                    // This branch always returns here, so for these targets the first-pass log is
                    // shown only inside the windows above and the critical flag is not used.
                    return true;
                }
            }
            // Message-Window zusammenstellen
            if (!String.IsNullOrEmpty(ZephirEvents.Messages))
            {
                // A critical position shows the log and stops the transfer with no choice.
                // Otherwise the user is asked whether to create the document anyway, and anything
                // but OK stops it.
                if (bestandsKritisch)
                {
                    EventLogWindow log = new EventLogWindow(ZephirEvents.Messages);
                    log.ShowDialog();
                    return false;
                }

                string logText;
                logText = "Es können nicht alle Positionen komplett in " + BelegTypenEnum.GetByID(zielBeleg.BelegTyp).EinString + " " + BelegTypenEnum.GetByID(zielBeleg.BelegTyp).Bezeichnung + " übernommen werden. Weitere Informationen siehe Details.\nSoll der Beleg trotzdem erstellt werden?";
                ÜberführungLogDlg überführungsLogDlg = new ÜberführungLogDlg(logText, ZephirEvents.Messages);

                if (überführungsLogDlg.ShowDialog() != DialogResult.OK)
                    return false;
            }
            return true;
        }

        public bool TeillieferungsTest(IBeleg quellBeleg, IBeleg zielBeleg, ÜberführungsTyp überführungsTyp)
        {
            // Only a position transfer from a document marked for complete delivery into a picking
            // slip or delivery note asks the user, and Yes continues. A null source passes.
            if (quellBeleg != null && überführungsTyp == ÜberführungsTyp.Positionsüberführung
                && quellBeleg.KomplettLieferung
                && (zielBeleg.BelegTyp == BelegTyp.Rüstschein || zielBeleg.BelegTyp == BelegTyp.Lieferschein))
                return (MessageBox.Show(
                                Sprachtools.Translate(
                                    "Dieser Beleg ist mit \"Komplettüberführung\" markiert. Möchten Sie trotzdem eine Teillieferung erstellen?"),
                                Sprachtools.Translate("Achtung"),
                                MessageBoxButtons.YesNo)
                        == DialogResult.Yes);

            return true;
        }

        #endregion

        public bool ÜberführungStarten(Form parent, IBeleg quellBeleg, ÜberführungsTyp überführungsTyp, IBeleg zielBeleg, bool belegeAbschließen, bool vertragDurchlaufen, BelegController Belegcontroller, Token Token)
        {
            // Stores the caller's controller and token for this and later runs on the same
            // instance.
            belegController = Belegcontroller;
            token = Token;
            return ÜberführungStarten(parent, quellBeleg, überführungsTyp, zielBeleg, belegeAbschließen, vertragDurchlaufen);
        }

        /// <summary>
        /// Runs the whole transfer and returns true only when at least one position landed in the
        /// chain and the target was saved. Checks that fail return false early, but the inner
        /// finally still resets the transfer quantities, ends event caching and releases or marks
        /// the source. An ApplicationException rejects the target and deletes the intermediates,
        /// after that finally has run.
        /// </summary>
        public bool ÜberführungStarten(Form parent, IBeleg quellBeleg, ÜberführungsTyp überführungsTyp, IBeleg zielBeleg, bool belegeAbschließen, bool vertragDurchlaufen)
        {
            bool belegNichtLeer = false;
            bool mehrwertsteuerPrüfung = false;
            bool ergebnis = false;
            bool manuellePositionsnummerKopiert = false;

            try
            {
                // The tax-key cache stays on for the whole run; the outer finally turns it off.
                Steuerschlüssel.CacheDataFromDB = true;
                
                this.parent = parent;

                #region KreditLimitTest

                // For complete transfers the credit limit is tested against the net total of
                // positions that have no follow-up position yet. The test is skipped when source
                // or target is a provision. Its refusal is logged and ends the run before the
                // inner try block.
                if (überführungsTyp == ÜberführungsTyp.Komplettüberführung)
                {
                    try
                    {
                        decimal preis = 0;
                        foreach (IArtikelPosition artPos in quellBeleg.ArtikelPositionen)
                        {
                            if (!artPos.HatFolgeposition)
                            {
                                preis = preis + artPos.GesamtPreisNetto;
                            }
                        }

                        if (zielBeleg.BelegTyp != BelegTyp.Beistellung
                            && zielBeleg.BelegTyp != BelegTyp.Lieferantenbeistellung
                            && quellBeleg.BelegTyp != BelegTyp.Beistellung
                            && quellBeleg.BelegTyp != BelegTyp.Lieferantenbeistellung)
                        {
                            Belege.KreditlimitTest(zielBeleg, quellBeleg.Geschäftspartner, preis, vertragDurchlaufen);
                        }

                    }
                    catch (ZephirIllegalOperationException ex)
                    {
                        ZephirEvents.Notification(ex);
                        return false;
                    }
                }

            #endregion

                try
                {
                    // Geschäftspartner des Auftrags ermitteln
                    BelegAdressKopf adressKopf;
                    // The business partner and its contact are taken from the ordering document of
                    // the first article position, not from the source itself; with no article
                    // positions the partner stays null.
                    if (quellBeleg.ArtikelPositionen.Count != 0)
                    {
                        adressKopf = BelegAdressKopf.BelegAdressKopf_Hauptbeleg(quellBeleg);
                    }
                    else
                    {
                        adressKopf = new BelegAdressKopf(null);
                    }

                    // Prüfen, ob der Quellbeleg noch Teillieferungen durchführen darf.
                    if (!TeillieferungsTest(quellBeleg, zielBeleg, überführungsTyp))
                        return false;
                    // Prüfen, ob der Quellbeleg noch Alternativpositionen hat.
                    if (!AlternativPositionsTest(quellBeleg, zielBeleg, überführungsTyp))
                        return false;

                    // Prüfen, wenn die Quelle eine Bestellung ist, ob Direktlieferungspositionen enthalten sind
                    if (!DirektlieferungsTest(quellBeleg, zielBeleg, out direktLieferung))
                        return false;

                    string überführungsHinweiseTitel = "";
                    List<BelegeFakturahinweis> zwischenBelegeS, zwischenBelegeZ;

                    zwischenBelegeS = new List<BelegeFakturahinweis>();
                    zwischenBelegeS = BelegeFakturahinweis.GetElternBelegFakturahinweise(quellBeleg.ID);

                    zwischenBelegeZ = new List<BelegeFakturahinweis>();
                    zwischenBelegeZ = BelegeFakturahinweis.GetElternBelegFakturahinweise(zielBeleg.ID);

                    // Überführungshinweise anzeigen.
                    if (quellBeleg.Fakturahinweis != "" || zielBeleg.Fakturahinweis != "" || zwischenBelegeS.Count > 0 || zwischenBelegeZ.Count > 0)
                    {
                        if (quellBeleg.Geschäftspartner != null && quellBeleg.Geschäftspartner.FakturaNotizen != "")
                        {
                            überführungsHinweiseTitel += quellBeleg.Geschäftspartner.Firmenname + ":\r\n" + quellBeleg.Geschäftspartner.FakturaNotizen + "\r\n\r\n";
                        }
                        if (quellBeleg.Fakturahinweis.Trim()!="")
                        {
                            überführungsHinweiseTitel += BelegeToolkit.BelegTypKurzzeichen(quellBeleg.BelegTyp) + " " + quellBeleg.BelegNummer + ":\r\n" + quellBeleg.Fakturahinweis + "\r\n\r\n";
                        }                    
                        foreach (BelegeFakturahinweis fakturahinweis in zwischenBelegeS)
                        {
                            überführungsHinweiseTitel += fakturahinweis.Bezeichnung + ":\r\n" + fakturahinweis.FakturaHinweis + "\r\n\r\n";
                        }
                        if (zielBeleg.Geschäftspartner != null && zielBeleg.Geschäftspartner.FakturaNotizen != "")
                        {
                            überführungsHinweiseTitel += zielBeleg.Geschäftspartner.Firmenname + ":\r\n" + zielBeleg.Geschäftspartner.FakturaNotizen + "\r\n\r\n";
                        }
                        if (zielBeleg.Fakturahinweis.Trim() != "")
                        {
                            überführungsHinweiseTitel += BelegeToolkit.BelegTypKurzzeichen(zielBeleg.BelegTyp) + " " + zielBeleg.BelegNummer + ":\r\n" + zielBeleg.Fakturahinweis + "\r\n\r\n";
                        }
                        foreach (BelegeFakturahinweis fakturahinweis in zwischenBelegeZ)
                        {
                            überführungsHinweiseTitel += fakturahinweis.Bezeichnung + ":\r\n" + fakturahinweis.FakturaHinweis + "\r\n\r\n";
                        }

                        EventLogWindow dlg = new EventLogWindow(überführungsHinweiseTitel, "Fakturahinweise");
                        dlg.ShowDialog();
                    }

                    // The supervisor is copied only when the source has one, so an existing
                    // supervisor on the target is kept otherwise.
                    if (quellBeleg.Betreuer != null) zielBeleg.Betreuer = quellBeleg.Betreuer;

                    if (!quellBeleg.Editiermodus)
                        quellBeleg.QueryEditmode(false);

                    // Bei bestimmten Belegüberführungen habenl die Vorgänge
                    // Ihre Nummer von den Quellbelegen.
                    if ((zielBeleg.BelegTyp == BelegTyp.Barrechnung)
                        || (zielBeleg.BelegTyp == BelegTyp.Reparaturauftrag))
                    {
                        zielBeleg.BelegNummer2 = quellBeleg.BelegNummer2;
                    }
                    else if (quellBeleg.BelegTyp == BelegTyp.Lieferantenanfrage
                        && zielBeleg.BelegTyp == BelegTyp.Bestellung
                        && zielBeleg.Positionen != null
                        && zielBeleg.Positionen.Count == 0)
                    {
                            // Lieferantenanfrage -> Bestellung
                            zielBeleg.BelegNummer2 = quellBeleg.BelegNummer2;
                    }

                    // Beleginhalt übernehmen oder vorher Steuer- und Preisinformationen Setzen
                    if (überführungsTyp == ÜberführungsTyp.Komplettüberführung)
                    {
                        // Events are cached while quantities are filled and stock is tested. If
                        // the test refuses, the return leaves caching on, and the inner finally
                        // ends it without showing the events.
                        ZephirEvents.BeginCacheEvents();
                        ZephirEvents.SetKontext(BelegTypenEnum.GetByID(zielBeleg.BelegTyp).Bezeichnung + " #" + zielBeleg.BelegNummer);

                        // Fills every transfer quantity with its maximum, text positions included,
                        // before the stock test reads them.
                        MengeGleichRestMenge(quellBeleg, zielBeleg, true);

                        if (!KomplettlieferungsTest(quellBeleg, zielBeleg))
                            return false;

                        ZephirEvents.EndCacheEvents(null, false);
                    }

                    if(!VertragsBelegFälligTest(quellBeleg))
                        return false;

                    IBeleg tmpQuellBeleg = quellBeleg;
                    BelegTyp[] zwischenBelegTypen;

                    // An invoice correction with the matching type key uses a one-step chain, so
                    // no intermediates are created. Otherwise the chain comes from the document
                    // types, and its last entry stands for the target itself.
                    if (zielBeleg.BelegTyp == BelegTyp.RechnungsKorrektur
                        && zielBeleg.TypSchlüssel == TypSchlüssel.RechnungsKorrektur)
                        zwischenBelegTypen = new BelegTyp[] { quellBeleg.BelegTyp };
                    else
                        zwischenBelegTypen = BelegBase.Überführungskette(quellBeleg, zielBeleg.BelegTyp);

                    // Testen, ob von einem bestimmten MwSt.-Datum an Positionen mit alten
                    // Steuerschlüsseln enthalten sind. Anschließend die Positionen umstellen,
                    // vorausgesetzt sie wurden noch nicht anderweitig überführt
                    mehrwertsteuerPrüfung = Mehrwertsteueränderung(quellBeleg, zielBeleg, zwischenBelegTypen);

                    überführungsBelege = new IBeleg[zwischenBelegTypen.Length];

                    if (belegeAbschließen) quellBeleg.Abgeschlossen = true;

                    // Creates one intermediate per chain entry except the last. Each is
                    // initialized from the one before (the source for the first) and saved at
                    // once. Example: chain picking slip, delivery note gives one picking slip, and
                    // the target is then initialized from it.
                    for (int i = 0; i < zwischenBelegTypen.Length - 1; i++)
                    {
                        IBeleg zwischenBeleg = belegController != null ? Belege.BelegErzeugen(zwischenBelegTypen[i], belegController) : Belege.BelegErzeugen(zwischenBelegTypen[i]);

                        überführungsBelege[i] = zwischenBeleg;

                        if (belegeAbschließen) zwischenBeleg.Abgeschlossen = true;

                        zwischenBeleg.InitBelegÜberführung(tmpQuellBeleg, adressKopf, null);

                        zwischenBeleg.Save();

                        tmpQuellBeleg = zwischenBeleg;
                    }

                    // Manual position numbers are taken over only when the target has no positions
                    // yet; the flag is set on the target after the transfer.
                    if (zielBeleg.Positionen.Count == 0
                        && (quellBeleg.BelegDruckeinstellungen & BelegDruckeinstellungen.ManuellePositionsnummern) != 0)
                    {
                        manuellePositionsnummerKopiert = true;
                    }
                    
                    überführungsBelege[überführungsBelege.Length-1] = zielBeleg;

                    // Vorbehandlungen für den Vorgang sind abgeschlossen. Nun wird der
                    // die Vorgangserzeugung von den Ereignissen abgenabelt damit das
                    // Änderungsdatum nicht unnötig verändert wird.
                    ZephirEvents.BeginCacheEvents();

                    // The target is initialized from the last intermediate, or from the source
                    // when the chain has no intermediates.
                    zielBeleg.InitBelegÜberführung(tmpQuellBeleg, adressKopf, null);

                    String nachricht = "";
                    belegNichtLeer |= BelegEinzelPositionenÜbernahme(überführungsTyp, quellBeleg, überführungsBelege, ref nachricht);
                    if (nachricht != "")
                    {
                        EventLogWindow meldung = new EventLogWindow(nachricht);
                        meldung.ShowDialog();
                    }

                    // Cached events are ended against the given form, or against its owner when
                    // that form is not an MDI child.
                    if (parent == null || parent.IsMdiChild)
                        ZephirEvents.EndCacheEvents(parent);
                    else
                        ZephirEvents.EndCacheEvents(parent.Owner);

                    // The source is saved after its positions have moved. The direct-delivery
                    // notes are then built in a transaction of their own, which rolls back only
                    // those notes.
                    quellBeleg.Save();

                    if (direktLieferung)
                        LieferscheinAusDirektlieferungsPositionen(quellBeleg);
                }
                finally
                {
                    // Always reset, so transfer quantities never carry over into a later run or
                    // prompt.
                    TempÜberführungsMengeZurücksetzen(quellBeleg);

                    foreach (IBeleg lockBeleg in zielBeleg.HauptBelege.Belege)
                        lockBeleg.KomplettPrüfung(); // Wenn alle Positionen überführt wurden, muss das Komplettlieferungskennzeichen an allen Hauptbelegen gesetzt werden.

                    // Für den Fall, daß ein Fehler beim End des Caches aufgetaucht ist.
                    if (ZephirEvents.IsCacheEventsActive)
                        ZephirEvents.EndCacheEvents(parent, false);

                    // Schnellstes weiteres zu Ende führen, wenn sich bereits abzusehen ist, daß der Beleg keine Positionen hat.
                    if (!belegNichtLeer)
                    {
                        ergebnis = false;
                    }
                    else
                    {
                        // Datenbanken der lieferbaren Artikel aktualisieren
                        Lagerverwaltung.UpdateBelegeLieferbarkeit();


                        #region letzte Beleg-Modifikationen

                        // Gesamten Mehrwertsteueraufwand neu berechnen
                        if (mehrwertsteuerPrüfung)
                            MehrwertsteuerPrüfung(quellBeleg, zielBeleg);

                        zielBeleg.Gesamtgewicht = BelegBase.BerechneGesamtGewicht(zielBeleg, null);
                        
                        // Anschrift uebernehmen
                        if (zielBeleg.Ansprechpartner == null && quellBeleg.Geschäftspartner.ID == zielBeleg.Geschäftspartner.ID) 
                        {
                            if (quellBeleg.Geschäftspartner.Anschrift.Ort != quellBeleg.Anschrift.Ort ||
                                quellBeleg.Geschäftspartner.Anschrift.Straße != quellBeleg.Anschrift.Straße ||
                                quellBeleg.Geschäftspartner.Anschrift.Plz != quellBeleg.Anschrift.Plz) 
                            {
                                //Wenn die Beleganschrift von der Geschäftspartneranschrift
                                //abweicht, dann soll die Beleganschrift uebernommen werden

                                Anschriftübernehmen(quellBeleg, zielBeleg);
                            }
                        }

                        // Alte FälligkeitsDatum in neues Zielbeleg übernehmen, wenn es nicht eine Rechnung ist.
                        // Prozedur manuell von der loaded-Proc des Beleges in die Überführung verlegt.
                        // Notwendig, da ansonsten das Datum falsch errechnet wird und der Beleg als geändert markiert wird.
                        if (!BelegTypen.IsRechnungsbeleg(zielBeleg.BelegTyp))
                            zielBeleg.FälligkeitsDatum = quellBeleg.FälligkeitsDatum;

                        // Überführung vorher gesplitteter Lieferanschriften in Lieferung
                        if ((quellBeleg.BelegTyp != BelegTyp.Bestellung && BelegTypen.IsVerkaufbeleg(zielBeleg.BelegTyp))
                            || (quellBeleg.BelegTyp != BelegTyp.Auftrag && BelegTypen.IsEinkaufbeleg(zielBeleg.BelegTyp)))
                        {
                            if (zielBeleg.BelegTyp == BelegTyp.Rahmenauftrag
                                || zielBeleg.BelegTyp == BelegTyp.Rahmenbestellung
                                || zielBeleg.BelegTyp == BelegTyp.Angebot
                                || zielBeleg.BelegTyp == BelegTyp.Auftrag
                                || zielBeleg.BelegTyp == BelegTyp.Bestellung
                                || zielBeleg.BelegTyp == BelegTyp.Lieferantenanfrage
                                ) // Hier nur der Lieferanschriftencheck
                            {
                                zielBeleg.SynchronisiereLieferanschriften(quellBeleg.Lieferanschriften);
                            }
                        }

                        if (manuellePositionsnummerKopiert)
                        {
                            zielBeleg.BelegDruckeinstellungen |= BelegDruckeinstellungen.ManuellePositionsnummern;
                        }

                        zielBeleg.SetModified();

                        zielBeleg.Save();

                        #endregion
                        
                        ergebnis = true;
                    }

                    // Zwischenbelege abschließen und nicht mehr benötigte Hauptbelege freigeben
                    if (überführungsBelege != null)
                    {
                        // Every intermediate gets its weight and is closed, saved and released.
                        // Its main documents that are not main documents of the target are
                        // released too.
                        for (int i = 0; i < überführungsBelege.Length - 1; i++)
                        {
                            if (überführungsBelege[i] != null)
                            {
                                überführungsBelege[i].Gesamtgewicht = BelegBase.BerechneGesamtGewicht(überführungsBelege[i], null);
                                überführungsBelege[i].VorgangAbgeschlossen = true;
                                überführungsBelege[i].Save();
                                überführungsBelege[i].LeaveEditmode(false, überführungsBelege[i]);

                                foreach (int hauptbelegID in überführungsBelege[i].HauptBelege.BelegIDs)
                                {
                                    bool gefunden = false;
                                    foreach (int zielHauptbelegID in zielBeleg.HauptBelege.BelegIDs)
                                    {
                                        if (hauptbelegID == zielHauptbelegID)
                                        {
                                            gefunden = true;
                                            break;
                                        }
                                    }
                                    if (!gefunden)
                                        überführungsBelege[i].HauptBelege[hauptbelegID].LeaveEditmode(false, überführungsBelege[i]);
                                }

                                try
                                {
                                    // An empty intermediate is deleted only when no position moved
                                    // at all. Errors while deleting are ignored, and the slot
                                    // becomes null.
                                    if (!belegNichtLeer && überführungsBelege[i].Positionen.Count == 0)
                                    {
                                        überführungsBelege[i].Delete();
                                        überführungsBelege[i] = null;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                    // The source stays locked, marked as held by the target, while it is one of
                    // the target's main documents; otherwise it is released.
                    if (zielBeleg.HauptBelege[quellBeleg.ID] == null)
                        quellBeleg.LeaveEditmode();
                    else
                        zielBeleg.MarkiereHauptbelegAlsGesperrt(quellBeleg.ID);
                }
                return ergebnis;
            }
            catch (ApplicationException ex)
            {
                // Runs after the inner finally. The target is only rejected, since the caller owns
                // it; intermediates are rejected and deleted, last first. Errors during this
                // clean-up are ignored so that the original error is still logged.
                try
                {
                    if (überführungsBelege != null)
                    {
                        if (überführungsBelege[überführungsBelege.Length - 1] != null)
                            überführungsBelege[überführungsBelege.Length - 1].Reject();

                        for (int i = überführungsBelege.Length - 2; i >= 0; i--)
                        {
                            if (überführungsBelege[i] != null)
                            {
                                überführungsBelege[i].Reject();
                                überführungsBelege[i].Delete();
                            }
                        }
                    }
                }
                catch (ApplicationException)
                {
                }
                ZephirEvents.Notification(ex);
                return false;
            }
            finally
            {
                Steuerschlüssel.CacheDataFromDB = false;
            }
        }

        // Alle Überführungsmengen der Positionen des Quellbelegs und ihrer Einzelobjekte zurücksetzen
        private void TempÜberführungsMengeZurücksetzen(IBeleg quellBeleg)
        {
            // Covers every position, and all single objects of article positions, whether or not
            // they were moved.
            foreach (IPosition pos in quellBeleg.Positionen)
            {
                pos.TempÜberführungsMenge = 0;
                if (pos is IArtikelPosition)
                {
                    foreach (IPositionsEinzelObjekt eo in ((IArtikelPosition)pos).EinzelObjekte)
                        eo.ÜberführungsMenge = 0;
                }
            }
        }

        // Prüft, ob nach der Mehrwertsteuerumstellung Positionen mit altem Steuersatz überführt werden,
        // und fragt in diesem Fall nach, ob diese Positionen umgestellt werden sollen.
        private bool Mehrwertsteueränderung(IBeleg quellBeleg, IBeleg zielBeleg, BelegTyp[] typen)
        {
            // No check before the changeover date, and none when the default tax key still has the
            // old rate.
            // 2007-01-01: FiBuModul.Mehrwertsteuerumstellung.Umstellungsdatum (that class is written on the older FiBu types, not built)
            if (zielBeleg.BelegDatum < new DateTime(2007, 1, 1))
                return false;

            // A default key still at rate 16 for the target's side ends the check.
            if (BelegTypen.IsVerkaufbeleg(zielBeleg.BelegTyp)
                && FiBuParameter.GetFibuParameter().SteuerschlüsselVerkauf.Steuersatz == 16)
                return false;

            if (BelegTypen.IsEinkaufbeleg(zielBeleg.BelegTyp)
                && FiBuParameter.GetFibuParameter().SteuerschlüsselEinkauf.Steuersatz == 16)
                return false;

            // Repair targets never qualify. Otherwise only delivery notes, goods receipts, invoice
            // corrections, revenue invoices and main documents are checked.
            if ((zielBeleg.BelegTyp == BelegTyp.Fremdreparatur)
                 || (zielBeleg.BelegTyp == BelegTyp.Reparaturauftrag)
                 || (zielBeleg.BelegTyp != BelegTyp.Lieferschein
                     && zielBeleg.BelegTyp != BelegTyp.Wareneingang
                     && zielBeleg.BelegTyp != BelegTyp.RechnungsKorrektur
                     && zielBeleg.BelegTyp != BelegTyp.Erlösrechung
                     && !BelegTypen.IsHauptbeleg(zielBeleg.BelegTyp)))
                return false;


            // Testen, ob relevante MwSt.-Schlüssel umgestellt wurden.

            bool preisänderungEnthalten = false;
            foreach (IArtikelPosition pos in quellBeleg.ArtikelPositionen)
            {
                // The question is asked when a position is moved at rate 16 and its quantity
                // equals that of its ordering position.
                if (pos.Steuerschlüssel.Steuersatz == 16 && pos.TempÜberführungsMenge != 0 && pos.Menge == pos.BestellungsPosition.Menge)
                {
                    preisänderungEnthalten = true;
                    break;
                }
            }

            if (preisänderungEnthalten)
            {
                // Yes checks every moved rate-16 position again and throws when any has called-off
                // quantity, before anything is changed. No returns false, and the old keys are
                // moved unchanged.
                if (System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Achtung es wurden vom Vorgängerbeleg Steuerschlüssel mit {0}% übernommen. Die betreffenden Positionen jetzt auf {1}% umstellen?", 16, 19), Sprachtools.Translate("Alter Steuerschlüssel gefunden"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Testen, ob Vorgänger teilweise überführt wurden.
                    foreach (IArtikelPosition pos in quellBeleg.ArtikelPositionen)
                    {
                        // 16er, der gerade überführt wird, aber schon selber in eine Rechnung überführt wurde.
                        if (pos.Steuerschlüssel.Steuersatz == 16 && pos.TempÜberführungsMenge != 0 && pos.AbgerufeneMenge != 0)
                        {
                            throw new ZephirIllegalOperationException(Sprachtools.Translate("Achtung die Position {0} kann nicht auf den neuen Mehrwertsteuersatz umgestellt werden da die dazugehörige Quellposition bereits teilweise in einen Lieferschein gezogen wurde."
					+ "\r\n\r\nGehen Sie bitte folgendermaßen vor:\r\n\r\nKopieren Sie die Position im Quellbeleg und ändern Sie die Menge der Originalposition sodass keine Restmenge verbleibt.\r\nZiehen sie dann die kopierte Position wie gewohnt in den Lieferschein.", pos.BelegPositionsNummer));
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Diese Funktion durchläuft alle angegeben Belege und durchsucht die Positionen alle Positionen 
        /// der Belege nach bekannten Quell-Positionen. Alle gefundenen MwSt.-Positionen werden auf den expliziten
        /// Steuerschlüssel des jeweiligen Belegabschnittes bzw. des fibuparameters gesetzt 
        /// </summary>
        private void MehrwertsteuerPrüfung(IBeleg quellBeleg, IBeleg zielBeleg)
        {
            // Runs only after positions have moved, before any intermediate slot is nulled. The
            // array holds the source first and then every chain document, the target included.
            FiBuParameter fiBuParam = FiBuParameter.GetFibuParameter();

            IBeleg[] alleBelege = new IBeleg[überführungsBelege.Length + 1];

            Array.Copy(überführungsBelege, 0, alleBelege, 1, überführungsBelege.Length);

            alleBelege[0] = quellBeleg;

            // Hashtable mit allen verbrauchten Quellpositionen füllen
            Hashtable positionenHashtable = new Hashtable();
            // A set of ordering-position IDs used by the target's positions. Only positions in the
            // chain that point to one of these ordering positions are changed.
            foreach (IArtikelPosition pos in zielBeleg.ArtikelPositionen)
            {
                positionenHashtable[pos.BestellungsPosition.ID] = pos.BestellungsPosition.ID;
            }

            // Steuerschlüssel prüfen und ggf. korrigieren
            foreach (IBeleg beleg in alleBelege)
            {
                foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                {
                    if (positionenHashtable.ContainsKey(pos.BestellungsPosition.ID))
                    {
                        IBeleg check;
                        IArtikelPosition artPos;
                        // For a main-document target the found position itself gets the key the
                        // target chooses. Otherwise the ordering position gets the key chosen by
                        // its own document. The default purchase or sales key is used by the side
                        // of that position's document.
                        if (BelegTypen.IsHauptbeleg(zielBeleg.BelegTyp))
                        {
                            check = zielBeleg;
                            artPos = pos;
                        }
                        else
                        {
                            check = pos.BestellungsPosition.Beleg;
                            artPos = pos.BestellungsPosition;
                        }
                        if (BelegTypen.IsEinkaufbeleg(artPos.Beleg.BelegTyp))
                        {
                            artPos.Steuerschlüssel = check.SteuerschlüsselTest(fiBuParam.SteuerschlüsselEinkauf.ID);
                        }
                        else
                        {
                            artPos.Steuerschlüssel = check.SteuerschlüsselTest(fiBuParam.SteuerschlüsselVerkauf.ID);
                        }

                        artPos.Save();
                        check.Save();
                        pos.Save();
                        beleg.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Diese Funktion setzt die TempÜberführungsMengen aller Positionen des Quellbelegs
        /// auf ihre maximal in den Zielbeleg überführbare Menge.
        /// </summary>
        public static void MengeGleichRestMenge(IBeleg quellBeleg, IBeleg zielBeleg, bool mitTextPositionen)
        {
            // A null source leaves every quantity unchanged.
            if (quellBeleg == null)
            {
                return;
            }

            //Bei Seriennummerndokumenten müssen ebenfalls die Seriennummern selektiert werden
            foreach (IPosition pos in quellBeleg.Positionen)
            {
                IArtikelPosition apos = pos as IArtikelPosition;
                if (apos != null)
                {
                    // Article positions with object handling and single objects, except for two
                    // invoice target types, take their quantity from the single objects. Each
                    // object first gets its own maximum.
                    if (zielBeleg.BelegTyp != BelegTyp.Wareneingangsrechnung
                        && zielBeleg.BelegTyp != BelegTyp.Eigenertragsrechnung
                        && PositionsToolkit.HatObjektbehandlung(apos)
                        && apos.EinzelObjekte.Count != 0)
                    {
                        // Menge, die in die Rechnung kommen soll, ermitteln
                        foreach (IPositionsEinzelObjekt eo in apos.EinzelObjekte)
                        {
                            eo.ÜberführungsMenge = PositionsEinzelObjekt.MaxÜberführungsmenge(eo, zielBeleg.BelegTyp);
                        }
                        // Between two main documents the document-level maximum is used. Otherwise
                        // the quantity is derived from the selected serial numbers divided by the
                        // unit conversion factor.
                        if (BelegTypen.IsHauptbeleg(zielBeleg.BelegTyp) && BelegTypen.IsHauptbeleg(quellBeleg.BelegTyp))
                        {
                            apos.TempÜberführungsMenge = BelegBase.MaxÜberführungsMenge(apos.Beleg.BelegTyp, zielBeleg.BelegTyp, zielBeleg.TypSchlüssel, apos, false);
                        }
                        else
                        {
                            // Ermittlung der für die EO-Auswahl maximal ansteuerbaren Menge.
                            apos.TempÜberführungsMenge = PositionsToolkit.GetArtikelpositionMengeDividiert(
                                                                apos,
                                                                apos.ZuÜberführendeSeriennummern,
                                                                apos.EinheitUmrechnungsFaktorZurBerechnung);

                            // When no serial is selected and the total of the single objects does
                            // not match the position quantity, the position stays at zero and a
                            // notification names it.
                            if (apos.ZuÜberführendeSeriennummern == 0)
                                if (PositionsToolkit.GetArtikelpositionMengeDividiert(apos, apos.EinzelObjekte.GesamtMenge, apos.EinheitUmrechnungsFaktorZurBerechnung) != apos.Menge)
                                    ZephirEvents.Notification(Sprachtools.Translate("Position {0} kann aufgrund fehlender Serien- Chargen- oder Zeichnungsnummerneingabe nicht überführt werden",apos.BelegPositionsNummer));
                        }
                    }
                    else
                    {
                        // Down-payment invoices use their own maximum; all other targets use the
                        // normal transfer maximum.
                        if (BelegBase.IsAbschlagsrechnung(zielBeleg))
                        {
                            apos.TempÜberführungsMenge = BelegBase.MaxAbschlagsMenge(apos.Beleg.BelegTyp, apos.Beleg.TypSchlüssel, zielBeleg.BelegTyp, zielBeleg.TypSchlüssel, apos, false);
                        }
                        else
                        {
                            apos.TempÜberführungsMenge = BelegBase.MaxÜberführungsMenge(apos.Beleg.BelegTyp, zielBeleg.BelegTyp, zielBeleg.TypSchlüssel, apos, false);
                        }
                    }
                }
                else if (mitTextPositionen)
                {
                    // With mitTextPositionen set, every text position gets quantity 1 so that it
                    // is copied; otherwise text positions are left as they are.
                    ITextPosition tpos = pos as ITextPosition;
                    if (tpos != null)
                    {
                        tpos.TempÜberführungsMenge = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Übernahme der Anschrift vom Beleg auf den anderen Beleg
        /// </summary>
        private void Anschriftübernehmen(IBeleg quelle, IBeleg ziel)
        {
            // Only street, city, postal code and country are copied; every other address field of
            // the target keeps its value.
            ziel.Anschrift.Straße = quelle.Anschrift.Straße;
            ziel.Anschrift.Ort = quelle.Anschrift.Ort;
            ziel.Anschrift.Plz = quelle.Anschrift.Plz;
            ziel.Anschrift.Land = quelle.Anschrift.Land;
        }
    }
}
