/*
 * Handles commands on a document: picking a contact person by document type, copying an article
 * position into this document, comparing ID lists, renumbering positions, checking required
 * fields, moving to another controller, deleting and disposing. A transfer builds a new position,
 * registers the source document in HauptBelege and in the locked documents, saves the position,
 * books stock planning and adds follow positions. If any step fails, the new position is deleted
 * again. Delete runs its database work in one transaction, marks the object deleted only on
 * success and reloads it otherwise. Dispose empties the shared lists, sets the disposed flag and
 * then detaches from the controller. ClearBelegController acts only once that flag is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using FiBuModul.Zahlungsbedingungen;

namespace WaWi.Belege.Base
{
    public abstract partial class BelegBase : BelegExt, IBeleg, IDatensatzExt, IDatensatz, IDatabaseRow, ILockableDatensatz2, ILockableDatensatz, ILagerbewegung, IDisposable
    {
        /// <summary>
        /// Adds to the warnings collected over several calls: the text is appended with CRLF to
        /// warningMessage and the type is OR-ed into the fehlerTypen flags. A null text still
        /// records its type. Example: ("A", T1) followed by ("B", T2) gives "A\r\nB\r\n" and T1|T2.
        /// </summary>
        public void AddWarning(string S, KonsistenzFehlerTyp Typ)
        {
            if (S != null)
            {
                warningMessage += S + "\r\n";
            }

            fehlerTypen = fehlerTypen | Typ;
        }

        /// <summary>Ansprechpartner für aktuellen Belegtyp ermitteln.</summary>
        public Ansprechpartner AP_für_Belegtyp_ermitteln(WaWi.Geschäftspartner.Geschäftspartner TempGP)
        {
            // Uses this document's own belegTyp field as the type.
            return AP_für_Belegtyp_ermitteln(belegTyp, TempGP);
        }

        /// <summary>Ansprechpartner für Belegtyp ermitteln.</summary>
        public Ansprechpartner AP_für_Belegtyp_ermitteln(
          BelegTyp Belegtyp,
          WaWi.Geschäftspartner.Geschäftspartner TempGP)
        {
            // A null partner gives null. Otherwise the first contact in the partner's list order
            // whose flag fits the type wins, and null is returned when none fits.
            if (TempGP != null)
            {
                foreach (Ansprechpartner ansp in TempGP.Ansprechpartner)
                {
                    // Framework orders use the Auftrag flag and down-payment invoices the Rechnung
                    // flag. Supplier delivery notes accept either VersandInfo or Lieferschein.
                    // Return-order types are found through the BelegTypen helpers rather than one
                    // enum value, and they use the Rueckgabe flag.
                    var result = Belegtyp == BelegTyp.AngebotKunde && ansp.Angebot ||
                                 (Belegtyp == BelegTyp.AuftragKunde && ansp.Auftrag) ||
                                 (Belegtyp == BelegTyp.RahmenauftragKunde && ansp.Auftrag) ||
                                 (Belegtyp == BelegTyp.AbschlagsrechnungKunde && ansp.Rechnung) ||
                                 (Belegtyp == BelegTyp.RechnungsKunde && ansp.Rechnung) ||
                                 (Belegtyp == BelegTyp.GutschriftKunde && ansp.Gutschrift) ||
                                 (Belegtyp == BelegTyp.BeistellKunde && ansp.Beistellung) ||
                                 (Belegtyp == BelegTyp.RücknahmeKunde && ansp.Rueckgabe) ||
                                 (BelegTypen.IstRückgabeauftrag(Belegtyp) && ansp.Rueckgabe) ||
                                 (Belegtyp == BelegTyp.LieferscheinKunde && ansp.Lieferschein) ||
                                 (Belegtyp == BelegTyp.BeistellKunde && ansp.Beistellung) ||
                                 (Belegtyp == BelegTyp.AngebotLieferant && ansp.Angebot) ||
                                 (Belegtyp == BelegTyp.AuftragLieferant && ansp.Auftrag) ||
                                 (Belegtyp == BelegTyp.RahmenauftragLieferant && ansp.Auftrag) ||
                                 (Belegtyp == BelegTyp.LieferscheinLieferant && (ansp.VersandInfo || ansp.Lieferschein)) ||
                                 (Belegtyp == BelegTyp.RechnungsLieferant && ansp.Rechnung) ||
                                 (Belegtyp == BelegTyp.AbschlagsrechnungLieferant && ansp.Rechnung) ||
                                 (Belegtyp == BelegTyp.RücknahmeLieferant && ansp.Rueckgabe) ||
                                 (BelegTypen.IstRücknahmeauftrag(Belegtyp) && ansp.Rueckgabe) ||
                                 (Belegtyp == BelegTyp.GutschriftLieferant && ansp.Gutschrift) ||
                                 (Belegtyp == BelegTyp.BeistellLieferant && ansp.Beistellung);
                    if (result)
                    {
                        return ansp;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Artikel in ein bestehendes Dokument überführen
        /// </summary>
        /// <param name="QuellPos">Quell Artikel Position</param>
        public IArtikelPosition ArtikelPositionsÜberführung(
          IArtikelPosition QuellPos,
          decimal Abrufmenge)
        {
            // A zero quantity creates nothing: no position, no lock and no save. Only zero is
            // caught here, so negative quantities go on.
            if (Abrufmenge == Decimal.Zero)
            {
                return null;
            }

            IArtikelPosition Pos = null;
            // The position class depends on the case. A main document receiving a
            // BasisArtikelPosition gets a new BasisArtikelPosition priced by
            // PreisbasisÜberführung. Every other case gets a FolgeArtikelPosition.
            if (BelegTypen.IsHauptbeleg(belegTyp) && QuellPos is BasisArtikelPosition)
            {
                // Überführung vom Folgeartikelbeleg in einen Hauptbeleg
                Pos = new BasisArtikelPosition(this, (BasisArtikelPosition)QuellPos, Abrufmenge, PreisbasisÜberführung);
                // When the setup flag ProduktReservieren is on, production articles are reserved
                // right away.
                if (Pos.Artikel != null && Pos.Artikel.BasisArtikel != null && Pos.Artikel.BasisArtikel.ArtikelTyp == ArtikelTyp.Produktionsartikel && Wawieinrichtung.ProduktReservieren)
                {
                    Pos.PositionReservieren = true;
                }
            }
            else
            {
                // Überführung vom Hautpbeleg in einen Folgeartigkelbeleg
                Pos = new FolgeArtikelPosition(this, QuellPos, Abrufmenge);

                // The consumption list is taken over only when the source is itself a follow
                // position.
                if (QuellPos is FolgeArtikelPosition)
                {
                    ((FolgeArtikelPosition)Pos).Verbrauchsliste =
                        ((FolgeArtikelPosition)QuellPos).Verbrauchsliste;
                }
            }

            // These registrations happen before the try block. The catch below only deletes the
            // position, so the source document stays in HauptBelege and among the locked documents
            // after a failure.
            var quellBelegID = QuellPos.BestellungsPosition.BelegID;
            // Hauptbelege und alle ihre Folgebelege Sperren.
            HauptBelege.Add(quellBelegID);
            AddGesperrtenBeleg(quellBelegID);

            // The position number is assigned before the first save.
            Pos.BelegPositionsNummer = GetNextPosNumber(Pos);
            // CanClear stays false for the whole transfer, so the GebindeObjektZuordnungen survive
            // until the container objects are carried over. The finally block turns it back on and
            // clears the assignments, also when the transfer fails.
            try
            {
                // GebindeObjektZuordnungen CanClear deaktivieren
                GebindeObjektZuordnungen.CanClear = false;

                // Wenn der Beleg Art verschieden ist , muss die Liefer und Lagerbestandsinformation zurückgesetzt werden
                // Wenn der Beleg Art verschieden ist , müssen die Provisionsempfänger zurückgesetzt werden
                BelegTyp QuellbelegTyp = QuellPos.Beleg.BelegTyp;
                // The two flags look at different documents. VerkaufNachVerkauf tests the source
                // type, EinkaufNachEinkauf tests this document's type.
                bool VerkaufNachVerkauf = BelegTypen.IsVerkaufbeleg(QuellbelegTyp);
                bool EinkaufNachEinkauf = BelegTypen.IsEinkaufbeleg(belegTyp);

                // When the source and target belong to different areas, the delivery address is
                // chosen anew. The default address is used first, then the first entry of
                // lieferAnschriften, and otherwise it stays null.
                if (BelegTypen.VerschiedeneWaWiBereiche(QuellbelegTyp, belegTyp))
                {
                    Pos.Lieferanschrift = null;

                    foreach (Lieferanschrift Laa in Lieferanschriften)
                    {
                        if (Laa.IsDefault)
                        {
                            Pos.Lieferanschrift = Laa;
                            break;
                        }
                    }

                    if (Pos.Lieferanschrift == null)
                    {
                        if (lieferAnschriften.Count > 0)
                        {
                            Pos.Lieferanschrift = lieferAnschriften[0];
                        }
                    }
                }

                // Purchase targets lose both representatives. Non-purchase targets from a
                // non-sales source get this document's default representatives and share.
                // Sales-to-sales transfers keep whatever the new position already carries.
                if (EinkaufNachEinkauf)
                {
                    Pos.Vertreter1 = null;
                    Pos.Vertreter2 = null;
                }
                else if (!VerkaufNachVerkauf)
                {
                    Pos.Vertreter1 = this.DefaultVertreter1;
                    Pos.Vertreter2 = this.DefaultVertreter2;
                    Pos.VertreterAnteil2 = this.defaultVertreterAnteil2;
                }

                // restliche Zuweisungen
                if (Pos.Artikel != null && Pos.Artikel.BasisArtikel.Bestandführung && Pos.ZielLager == null &&
                    this.belegTyp != BelegTyp.RücknahmeKunde)
                {
                    // Standardlagerplatz zuweisen
                    Pos.ZielLager = Pos.Artikel.DefaultLager;

                    // This applies to stock-managed articles without a target storage, except in
                    // customer returns (RücknahmeKunde). They get the article's default storage
                    // first and the standard storage's default place as a fallback.
                    if (Pos.ZielLager == null)
                    {
                        Pos.ZielLager = LagerManager.GetStandardLagerDefaultPlatz();
                    }
                }

                // For positions from a customer quote that have no QuellBelegIdOhneQuellbeleg yet,
                // the code checks whether that quote has a row in rabatte with the same document
                // number and type. If it does, the quote's ID is stored as a string. Query errors
                // are only traced and do not stop the transfer.
                if (QuellbelegTyp == BelegTyp.AngebotKunde
                    && string.IsNullOrEmpty(Pos.QuellBelegIdOhneQuellbeleg))
                {
                    try
                    {
                        dbConn.EnableExceptions();
                        var Num = dbConn.getScalar("SELECT eb.BelegID FROM einkaufbeleg eb JOIN rabatte rab ON eb.BelegNummer=rab.BelegNr " +
                                                              "WHERE eb.BelegID=" + quellBelegID.ToString() + " AND eb.BelegTyp=" + ((int)BelegTyp.AngebotKunde).ToString() +
                                                              " AND rab.BelegTyp=eb.BelegTyp");
                        if (Num != null)
                        {
                            Pos.QuellBelegIdOhneQuellbeleg = Num.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.Message);
                    }
                }

                // Speichern
                Pos.Save();

                // After saving, the caller's source position object gets the called-off quantity
                // as held by the new position's predecessor.
                if (Pos.VorgängerPosition != null)
                {
                    QuellPos.AbgerufeneMenge = Pos.VorgängerPosition.AbgerufeneMenge;
                }

                // wenn es eine Gebindeposition ist müssen die Referenzen zum Gebinde geladen werden.
                if (Pos.PositionsTyp == PositionsTyp.GebindePosition)
                {
                    // For container positions, the code first finds the position linked to the
                    // predecessor in the source document. It then looks in this document for the
                    // positions whose predecessor is that linked position. Each match gets the
                    // first container definition between its article and the new position's
                    // article, and is then set up, saved and given the bound objects in that
                    // order.
                    var VorgängerPosition = Pos.VorgängerPosition;
                    var QuellGebindePosition = VorgängerPosition.Beleg.GetVerknüpftePosition(VorgängerPosition);

                    if (QuellGebindePosition != null)
                    {
                        foreach (var P in Pos.Beleg.ArtikelPositionen)
                        {
                            if (P.VorgängerPosition != null && P.VorgängerPosition.ID == QuellGebindePosition.ID)
                            {
                                // Wir haben die korrekte Position erwischt, jetzt muss die passende GebindeDef
                                // gefunden werden.
                                var GDef = Gebindedefinition.GetGebindeDefinitionenArtikelGebindeArtikel(P.ArtikelID,
                                    Pos.ArtikelID);

                                if (GDef.Count > 0)
                                {
                                    var AktGDef = GDef[0];
                                    // Info !!!
                                    // Die Reihenfolge der gebundenen Objekte darf nicht verändert werden.
                                    P.SetzeParameterFürGebindePosition(Pos, AktGDef);
                                    P.Save();
                                    FolgeArtikelPosition.ÜberführeGebindePositionsObjekte(P, Pos, AktGDef);
                                }
                            }
                        }
                    }
                }

                {
                    // !!! MUSS ABER VOR LAGERPLANUNG STEHEN WEGEN ABHÄNGIGKEIT ERFÜLLUNGSGRAD
                    var IstAbschlagsrechnung = IsAbschlagsrechnung(Pos.Beleg);

                    // Stock planning is booked for every position except on down-payment invoices.
                    // Follow positions are always booked. Basic positions are booked only if the
                    // document is closed or the setup does not delay planning until closing.
                    // Example: a basic position in an open document with
                    // LagerplanungErstNachBelegabschluss on is not booked yet.
                    if (!IstAbschlagsrechnung && (Pos is FolgeArtikelPosition || abgeschlossen || !Wawieinrichtung.LagerplanungErstNachBelegabschluss))
                    {
                        Pos.Lagerplanung_buchen(true);
                    }
                }

                // Follow positions are added from the source position whenever the new position
                // has an article or a bill of materials.
                if (Pos.Artikel != null || Pos.Stückliste != null)
                {
                    PositionsToolkit.FolgeartikelPositionenZuPositionEinfügen(QuellPos, Pos, true, false);
                }
                else if (Pos.Stückliste != null)
                {
                    PositionsToolkit.FolgeartikelPositionenZuStücklistenPositionEinfügen(Pos, false, false);
                }
            }
            catch (Exception)
            {
                // On any failure the new position is deleted again. The original exception is then
                // rethrown with its stack intact.
                Pos.Delete(false, false, false);
                throw;
            }
            finally
            {
                // GebindeObjektZuordnungen CanClear aktivieren
                GebindeObjektZuordnungen.CanClear = true;
                // Nicht mehr benötigte Zuordnungen löschen
                GebindeObjektZuordnungen.Clear();
            }

            // Returns the saved position, registered under its new number.
            return Pos;
        }

        /// <summary>
        /// Computes a symmetric difference that respects repeats, since each element of Liste2
        /// cancels at most one equal element of Liste1. Unmatched items of Liste1 come first in
        /// their order, followed by what is left of Liste2. Example: [1,2,2,3] and [2,4] give 1,
        /// then the first 2 cancels, then 2 and 3, then the leftover 4, so [1,2,3,4]. Null lists
        /// throw, and an empty list returns a copy of the other.
        /// </summary>
        internal List<int> BelegID_Abgleich_Exklusion(IList<int> Liste1, IList<int> Liste2)
        {
            if (Liste1 == null || Liste2 == null)
            {
                throw new ArgumentNullException();
            }

            var result = new List<int>();
            if (Liste1.Count == 0)
            {
                result.AddRange(Liste2);
                return result;
            }

            if (Liste2.Count == 0)
            {
                result.AddRange(Liste1);
                return result;
            }

            // A working copy is consumed, so neither input list is changed.
            var Lst1 = new List<int>(Liste2);

            int I;
            for (var A = 0; A < Liste1.Count; A++)
            {
                var Found = true;
                I = Liste1[A];
                for (var B = 0; B < Lst1.Count; B++)
                {
                    if (I == Lst1[B])
                    {
                        Lst1.RemoveAt(B);
                        Found = false;
                        break;
                    }
                }

                if (Found)
                {
                    result.Add(I);
                }
            }

            result.AddRange(Lst1);

            return result;
        }

        /// <summary>
        /// Computes an intersection that respects repeats, in Liste1's order. Each element of
        /// Liste2 can match only once, so [1,2,2,3] with [2,2,5] gives [2,2], while [2,2] with [2]
        /// gives [2]. An empty input gives an empty result, and null throws.
        /// </summary>
        internal List<int> BelegID_Abgleich_Inklusion(IList<int> Liste1, IList<int> Liste2)
        {
            if (Liste1 == null || Liste2 == null)
            {
                throw new ArgumentNullException();
            }

            var result = new List<int>();
            if (Liste1.Count > 0 && Liste2.Count > 0)
            {
                var Lst1 = new List<int>(Liste2);

                int I;
                for (var A = 0; A < Liste1.Count; A++)
                {
                    I = Liste1[A];
                    for (var B = 0; B < Lst1.Count; B++)
                    {
                        if (I == Lst1[B])
                        {
                            result.Add(I);
                            Lst1.RemoveAt(B);
                            break;
                        }
                    }
                }
            }

            return result;
        }

        // Positionen
        public void BelegPositionSetzen(int Index)
        {
            // Numbers the positions one after another from Index, in collection order.
            // SetPosition(false) is called only for positions whose number actually changes.
            // Example: Index 1 with numbers 1,3,4 renumbers the second position to 2 and the third
            // to 3.
            foreach (var currpos in Positionen)
            {
                if (currpos.BelegPosition != Index)
                {
                    currpos.BelegPosition = Index;
                    currpos.SetPosition(false);
                }

                Index += 1;
            }
        }

        // Belegsdaten
        public BelegTyp BelegTypErmitteln()
        {
            // Only types for which IstRetoureauftrag holds are adjusted, and the result is also
            // written back to the belegTyp field. With no article positions the type stays as it
            // is.
            if (BelegTypen.IstRetoureauftrag(this.belegTyp) == false)
            {
                return this.belegTyp;
            }

            if (ArtikelPositionen == null || artikelPositionen.Count == 0)
            {
                return this.belegTyp;
            }

            foreach (var currPos in artikelPositionen)
            {
                // The first position that has a predecessor is enough to switch from the
                // return-order type to the plain return type.
                if (currPos.VorgängerPosition != null)
                {
                    // Ab dem ersten Vorgänger wird der Belegtyp durch den Vorgänger bestimmt
                    if (this.belegTyp == BelegTyp.RetoureauftragKunde)
                    {
                        this.belegTyp = BelegTyp.RetoureKunde;
                    }
                    else if (this.belegTyp == BelegTyp.RetoureauftragLieferant)
                    {
                        this.belegTyp = BelegTyp.RetoureLieferant;
                    }

                    return this.belegTyp;
                }
            }

            // If no position has a predecessor, a plain return type is turned back into its
            // return-order type.
            if (this.belegTyp == BelegTyp.RetoureKunde)
            {
                this.belegTyp = BelegTyp.RetoureauftragKunde;
            }
            else if (this.belegTyp == BelegTyp.RetoureLieferant)
            {
                this.belegTyp = BelegTyp.RetoureauftragLieferant;
            }

            return this.belegTyp;
        }

        #region ErweiterteBelegVerarbeitung

        /// <summary>
        /// Prüfung der wesentlichen Belegdaten.
        /// </summary>
        public void BelegVerifizieren()
        {
            // The checks run in order: partner, payment terms, editor ID not 0, date. The first
            // missing item throws, and a complete document passes silently.
            if (this.Geschäftspartner == null)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Beleg ist unvollständig. Geben sie einen {0} an.", GeschäftspartnerBez));
            }

            if (Zahlungsbedingung == null)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Beleg ist unvollständig. Geben sie eine Zahlungsbedingung ein."));
            }

            if (bearbeiterID == 0)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Beleg ist unvollständig. Geben sie einen Bearbeiter ein."));
            }

            if (this.BelegDatum == null)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Beleg ist unvollständig. Geben sie ein Belegdatum ein."));
            }
        }

        #endregion ErweiterteBelegVerarbeitung

        // #### Methoden

        #region Befehle

        /// <summary>
        /// <para>Transferiert den Beleg in einen anderen BelegController.</para>
        /// </summary>
        /// <param name="Belegcontroller">neuer BelegController</param>
        /// <param name="TransferiereAuchHauptbelege">
        /// transferiert auch für diesen Beleg angemeldete Hauptbelege mit den entsprechenden BelegController-Argumenten
        /// </param>
        /// <remarks>
        /// Für die richtige Anwendung:
        /// ==> Siehe ChangeBelegController(BelegController, BelegController)
        /// </remarks>
        public void ChangeBelegController(
          BelegController Belegcontroller,
          bool TransferiereAuchHauptbelege)
        {
            // Passes the current controller as the old one, so the old-controller check in the
            // overload always agrees.
            this.ChangeBelegController(this.belegController, Belegcontroller);
        }

        /// <summary>
        /// <para>Transferiert den Beleg in einen anderen BelegController.</para>
        /// </summary>
        /// <param name="BelegcontrollerOld">bisheriger BelegController</param>
        /// <param name="BelegcontrollerNew">Neuer Arbeitsbereich</param>
        public void ChangeBelegController(BelegController BelegcontrollerOld, BelegController BelegcontrollerNew)
        {
            // The new controller is required, and handing over the same controller does nothing.
            // The old controller must match the current field by object.Equals, so a null current
            // field passes only with a null old argument. The change is traced before the field is
            // replaced.
            if (BelegcontrollerNew == null)
            {
                throw new ArgumentNullException();
            }

            if (BelegcontrollerNew.Equals(BelegcontrollerOld)) return;

            if (!object.Equals(belegController, BelegcontrollerOld))
            {
                throw new ArgumentException("Der alte BelegController stimmt nicht überein!");
            }

            if (belegController == null)
            {
                Trace.WriteLine("XCHANGE BelegController [NULL] ==> " + BelegcontrollerNew.TRACE_Kennung() + " : " + TRACE_Kennung(), "><<°>");
            }
            else
            {
                Trace.WriteLine("XCHANGE " + belegController.TRACE_Kennung() + " ==> " + BelegcontrollerNew.TRACE_Kennung() + " : " + TRACE_Kennung(), "><<°>");
            }

            belegController = BelegcontrollerNew;
        }

        /// <summary>
        /// <para>Prüft auf Editiermodus vom  Beleg</para>
        /// </summary>
        public sbyte CheckEditmode() => this.rowLocker.CheckEditmode();

        /// <summary>
        /// <para>Prüft auf Editiermodus des angegebenen Belegs.</para>
        /// </summary>
        public sbyte CheckEditmode(int BelegID) => rowLocker.CheckEditmode(BelegID);

        /// <summary>
        /// Detaches the controller only after Dispose has set disposed and while a controller is
        /// still set. The return value says whether anything was detached, and Notify only decides
        /// whether a trace line is written.
        /// </summary>
        internal bool ClearBelegController(bool Notify)
        {
            if (this.belegController != null && this.disposed)
            {
                Trace.WriteLineIf(Notify, "CLEAR " + this.belegController.TRACE_Kennung() + " : " + TRACE_Kennung(), "><<°>");
                this.belegController = null;

                return true;
            }
            else
            {
                return false;
            }
        }

        #region "Datensatz..."

        /// <summary>
        /// The row locker works on the einkaufbeleg table, keyed by BelegID with this document's
        /// ID.
        /// </summary>
        private DataRowLocker2 CreateDataRowLocker() => new DataRowLocker2(this.user, "einkaufbeleg", "BelegID", this.ID);

        #endregion "Datensatz..."

        /// <summary>Belegstamm löschen.</summary>
        public void Delete() => Delete(true, false);

        /// <summary>Belegstamm löschen.</summary>
        public void Delete(bool Bestandzurücksetzen) => Delete(Bestandzurücksetzen, false);

        /// <summary>Belegstamm löschen.</summary>
        public void Delete(bool Bestandzurücksetzen, bool IgnorePPSconstraints)
        {
            // Guards run before any transaction is opened: already deleted, booked, paid, or a
            // closed invoice each throw.
            if (deleted)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Beleg bereits gelöscht!"));
            }

            if (this.verbucht)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Gebuchte Belege dürfen nicht gelöscht werden!"));
            }

            if (this.Bezahlt)
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Bezahlte Belege dürfen nicht gelöscht werden!"));
            }

            if (this.Abgeschlossen && BelegTypen.IsRechnungsbeleg(this.BelegTyp))
            {
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Abgeschlossene Rechnungen dürfen nicht gelöscht werden!"));
            }

            // The role code checked depends on whether this is a purchase document. Without delete
            // permission the document is saved instead, and the method returns without deleting
            // anything.
            if (!User.Current.RolePermission(BelegTypen.IsEinkaufbeleg(this.belegTyp) ? "0B" : "11", RoleAccess.Delete))
            {
                this.Save();

                return;
            }

            if (BelegTypen.IsRechnungsbeleg(this.belegTyp))
            {
                // For invoices the supplier catalogue IDs are gathered before deletion. Their
                // timestamps are updated near the end of the transaction.
                LfKatIDs.TryAddRange(Lieferantenkatalog.PrepareEKVK_Timestamp(this, BsArtIDs));
            }

            // Trans starts as DummyTransaction.Instance, so the Rollback calls in the catch blocks
            // have an object even if BeginTransaction fails.
            IDbTransaction Trans = DummyTransaction.Instance;
            try
            {
                Trans = dbConn.BeginTransaction();

                // Alle Vorgänger In Einkaufartikelpositionen
                List<int> Pos_VorgängerBelegID = new List<int>();
                // The predecessor document IDs are read while this document's positions still
                // exist. They are checked for completeness after the commit.
                using (IDataReader Reader = dbConn.getResultReader("SELECT DISTINCT vap.BelegID FROM einkaufartikelpositionen eap JOIN einkaufartikelpositionen vap " +
                                                     "ON vap.EinkaufArtikelPositionenID=eap.VorgaengerPositionID WHERE eap.BelegID=" + ID.ToString()))
                {
                    while (Reader.Read())
                    {
                        Pos_VorgängerBelegID.Add(Reader.GetInt32(0));
                    }
                }

                // The document number is released in the running number series before the
                // positions are deleted.
                Laufnummer.LöscheNummer(this.GetNummernBez(), BelegNummer);

                int cHauptbelegeIDs = HauptbelegeIDs.Count;
                // neuladen stays false during the deletion and is set back to true only on
                // success.
                neuladen = false;

                // Customer and supplier orders that feed this document are gathered once per
                // BelegID. Their delivery deadline and due date are recalculated after the
                // positions are gone.
                Dictionary<int, BelegBase> ListeAbgeschlosseneBelege = new Dictionary<int, BelegBase>();
                foreach (var currArtikelPosition in ArtikelPositionen)
                {
                    if (currArtikelPosition.VorgängerPosition != null && currArtikelPosition.VorgängerPosition.Beleg is BelegBase)
                    {
                        // Bestellungen sammeln, deren completeStatus aktualisiert werden soll!
                        if (currArtikelPosition.VorgängerPosition.Beleg.BelegTyp == BelegTyp.AuftragLieferant ||
                            currArtikelPosition.VorgängerPosition.Beleg.BelegTyp == BelegTyp.AuftragKunde)
                        {
                            if (!ListeAbgeschlosseneBelege.ContainsKey(currArtikelPosition.VorgängerPosition.BelegID))
                            {
                                ListeAbgeschlosseneBelege.Add(currArtikelPosition.VorgängerPosition.BelegID, currArtikelPosition.VorgängerPosition.Beleg as BelegBase);
                            }
                        }
                    }
                }

                // The loop walks a cloned array, so deleting positions does not change the
                // sequence being walked. An article position with a follow position aborts the run
                // with ZephirConstraintException, which the catch turns into the message about
                // follow documents. Container positions are skipped in this loop.
                foreach (var currPosition in Positionen.ToCloneArray())
                {
                    if (currPosition is IArtikelPosition ArtikelPos)
                    {
                        if (ArtikelPos.HatFolgeposition)
                        {
                            throw new ZephirConstraintException();
                        }

                        if (ArtikelPos.PositionsTyp != PositionsTyp.GebindePosition)
                        {
                            ArtikelPos.Delete(Bestandzurücksetzen, true, IgnorePPSconstraints);
                        }
                    }
                    else if (currPosition is BestellungTextPosition)
                    {
                        ((BestellungTextPosition)currPosition).Delete();
                    }
                    else
                    {
                        currPosition.Delete();
                    }
                }

                foreach (var currBeleg in ListeAbgeschlosseneBelege.Values)
                {
                    var NeedTemporaryLock = false;
                    // Edit mode is entered only temporarily and only if the order was not already
                    // being edited, so the caller's edit state is restored afterwards.
                    if (!currBeleg.Editiermodus)
                    {
                        currBeleg.SetTempEditiermodus(currBeleg, true);
                        NeedTemporaryLock = true;
                    }

                    currBeleg.NeueLieferfristBerechnen();
                    currBeleg.QuickSave(QuickSaveEnumBeleg.dateFaellig);

                    // Reset lock
                    if (NeedTemporaryLock)
                    {
                        currBeleg.LeaveEditmode(false, null);
                    }
                }

                // For contract documents only the notice is shown. None of the statements in the
                // other branch run for them.
                if (this.BelegTyp == BelegTyp.VertragLieferant || belegTyp == BelegTyp.VertragKunde)
                {
                    MessageBox.Show(
                      ZephirBaseForm4.MainWindow,
                      Sprachtools.Translate(@"Die Vertragszuordnung wurde entfernt."),
                      Sprachtools.S_Hinweis,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Information);
                }
                else
                {
                    var Adressen = new StringBuilder();
                    // Only MySQL is handled. Any other driver throws InvalidCastException, which
                    // the general catch rolls back and wraps as ApplicationException.
                    if (dbConn.getDB_Type.Equals(DB_TYPE.MySQL))
                    {
                        // Collects the delivery address IDs other than the tenant's own address.
                        // Example: IDs 7 and 9 build "7,9,", which becomes "DELETE IGNORE FROM
                        // anschrift WHERE AnschriftID IN(7,9)". The statement runs only after the
                        // document row is deleted.
                        using (var Reader = dbConn.getResultReaderEx("SELECT AnschriftID FROM bestellunglieferanschriften WHERE " +
                          "BelegID=" + this.belegID + " AND AnschriftID<>" + this.user.Mandant.AnschriftID))
                        {
                            while (Reader.Read())
                            {
                                Adressen.Append(Reader[0]).Append(',');
                            }

                            if (Adressen.Length > 0)
                            {
                                Adressen.Insert(0, "DELETE IGNORE FROM anschrift WHERE AnschriftID IN(");
                                Adressen[Adressen.Length - 1] = ')';
                            }
                        }
                    }
                    else
                    {
                        throw new InvalidCastException("Bitte die Methode (BelegBase::Delete) für den aktuellen DB-Treiber erweitern.");
                    }

                    var belegAlsText = BelegeToolkit.BelegTypKurzzeichen(this.belegTyp) + " " +
                      this.belegnummer.ToString();

                    // Matching history entries are detached from this document (BelegID set to
                    // NULL). Their aWert is prefixed with the type short code and number so the
                    // entry still names the document.
                    this.dbConn.nonquery(
                      "UPDATE history h JOIN beleghistoryzuordnung z ON h.HistoryID=z.HistoryID SET z.BelegID=NULL,h.aWert=CONCAT(" +
                      DbTools.ValueToDBValue(belegAlsText) + ",' ',h.aWert) WHERE z.BelegID=" + this.belegID + " AND h.eStatus=4 AND h.aFeld='Lagerpflege'");
                    this.dbConn.nonquery("DELETE FROM einkaufbeleg WHERE BelegID=" + this.belegID);

                    // The number goes back to the pool only for customer and supplier invoices and
                    // credit notes. It also must not already be in the pool or used by another row
                    // of the same type. The document date is stored as DateAusgang.
                    var Vorh = this.dbConn.getSingleColumn_Int32("SELECT COUNT(*) FROM  belegnummern_pool WHERE " +
                                                           "BelegTyp=" + ((int)this.belegTyp).ToString() + " AND " +
                                                           "Belegnummer =" + this.belegnummer.ToString());

                    var Vorh2 = this.dbConn.getSingleColumn_Int32("SELECT COUNT(*) FROM  einkaufbeleg WHERE " +
                                                            "BelegTyp=" + ((int)this.belegTyp).ToString() + " AND " +
                                                            "Belegnummer =" + this.belegnummer.ToString());

                    if (Vorh != null && Vorh[0] < 1 && Vorh2 != null && Vorh2[0] < 1)
                    {
                        if (this.belegTyp == BelegTyp.RechnungsKunde || this.belegTyp == BelegTyp.RechnungsLieferant ||
                          this.belegTyp == BelegTyp.GutschriftKunde || this.belegTyp == BelegTyp.GutschriftLieferant)
                        {
                            this.dbConn.InsertValues(
                              "belegnummern_pool",
                              new Parameter("Belegnummer", this.belegnummer),
                              new Parameter("Belegtyp", (int)this.belegTyp),
                              new Parameter("DateAusgang", this.BelegDatum));
                        }
                    }

                    if (Adressen.Length > 0)
                    {
                        this.dbConn.nonquery(Adressen.ToString());
                    }

                    if (anschrift != null)
                    {
                        anschrift.Delete();
                    }

                    history.Delete(belegAlsText);
                    if (BelegTypen.IsRechnungsbeleg(belegTyp))
                    {
                        Lieferantenkatalog.UpdateEKVK_Timestamp(dbConn, belegTyp, LfKatIDs, BsArtIDs);
                    }
                }

                // The commit comes before the hidden payment terms are deleted. That deletion runs
                // outside the transaction, and constraint or application errors there are ignored.
                Trans.Commit();
                try
                {
                    if (zahlungsbedingung != null && zahlungsbedingung.Hidden)
                    {
                        zahlungsbedingung.Delete();
                    }
                }
                catch (ZephirConstraintException)
                {
                    // Nicht weiter bearbeiten, da es noch referenzen gibt
                }
                catch (ApplicationException)
                {
                    // Nicht weiter bearbeiten, da es noch referenzen gibt
                }

                // Vorgänger auf Komplett prüfen / anpassen
                VorgängerBelegeAufKomplettPrüfen(Pos_VorgängerBelegID);

                // These flags are set only after the whole deletion and the predecessor check have
                // succeeded.
                neuladen = true;
                deleted = true;
                modified = false;
            }
            catch (ZephirIllegalOperationException)
            {
                // ZephirIllegalOperationException is rethrown unchanged. Constraint errors get the
                // explanatory message, and every other error becomes an ApplicationException
                // carrying only its message.
                Trans.Rollback();
                throw;
            }
            catch (ZephirConstraintException)
            {
                Trans.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Der Beleg konnte nicht gelöscht werden, " +
                  "da bereits Folgebelege oder Zuordnungen zu Verträgen, Fertigungsaufträgen oder Postbucheinträgen existieren."));
            }
            catch (Exception ex)
            {
                Trans.Rollback();
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                // After any failure inside the try block, the document is reloaded so its
                // in-memory state is read again after the rollback. The permission return above
                // exits before the try block and skips this step.
                if (deleted == false)
                {
                    this.Reload();
                }
            }
        }

        #endregion Befehle

        #region für Belegcontroller

        /// <summary>Der BelegController beendet die Aktivität dieses Belege[...]</summary>
        public void Dispose()
        {
            // If the main documents locked here still appear in the controller's locked list, this
            // is only traced. Then the locked list, the positions and the main documents are
            // cleared, disposed is set, and only then is _RemoveBelegController_ called.
            try
            {
                Trace.WriteLine("DISPOSE " + TRACE_Kennung(), "><<°>");
                // Disposing must not throw. Any error is swallowed,
                // and the document may then stay without the disposed flag.
                if (gesperrteHauptBelege.Count > 0 && this.belegController != null &&
                    BelegID_Abgleich_Inklusion(gesperrteHauptBelege.Keys, this.belegController.GesperrteHauptBelegeIDs_List).Count > 0)
                {
                    Trace.WriteLine("DISPOSE MIT GESPERRTEN HAUPTBELEGEN!!!", "><<°>");
                }

                this.gesperrteHauptBelege.Clear();

                if (this.positionen != null)
                {
                    this.positionen.Clear();
                }

                if (this.hauptBelege != null)
                {
                    this.hauptBelege.Clear();
                }

                this.disposed = true;
                this._RemoveBelegController_();
            }
            catch
            {
                // wir wollen nicht
            }
        }

        #endregion für Belegcontroller
    }
}
