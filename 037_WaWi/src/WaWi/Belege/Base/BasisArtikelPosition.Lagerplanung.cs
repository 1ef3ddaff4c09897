/*
 * Works out how much of a document line can be delivered from stock, books, updates and reverses
 * the stock planning entries tied to the line, and loads or inserts the line's database row.
 * Delivery checks and planning both walk the article objects that
 * Belege.BasisPositionsArtikelIDListe returns for the position. Booking sets the lagerbebucht flag
 * and reversal clears it, so LagerUpdateRückgängig does nothing until Lagerplanung_buchen has run.
 * Load expects beleg to be set already, because which column receives the second due date depends
 * on the document type. Quantity transfer writes the called-off amount back to a predecessor line
 * and then rebooks that line's planning.
 */
using DatabaseLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DatabaseLibrary.Base;

using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Belege.WaWiEinrichtung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Base
{
    public partial class BasisArtikelPosition
    : IArtikelPosition, ILagerplanung
    {
        /// <summary>
        /// Shortcut that shows no warnings and treats articles that allow negative stock as fully
        /// deliverable.
        /// </summary>
        public decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, decimal Benötigt)
        {
            return this.GetMaxLieferMenge(Typ, false, true, Benötigt);
        }

        /// <summary>
        /// Passes the position itself, its stock-keeping flag and its stock-keeping dataset on to a
        /// further overload.
        /// </summary>
        public decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, bool WarnungenAnzeigen, bool NegativZulässigeAlsLieferbarAnzeigen)
        {
            return GetMaxLieferMenge(Typ, WarnungenAnzeigen,
            NegativZulässigeAlsLieferbarAnzeigen, this, Bestandsführung, LagerführungsDatensatz);
        }

        /// <summary>
        /// Max lieferbare Menge ermitteln
        /// </summary>
        /// <param name="Typ">Typ der Lieferbarkeit(min oder max)</param>
        /// <param name="WarnungenAnzeigen">Negativwarnungen anzeigen</param>
        /// <param name="NegativZulässigeAlsLieferbarAnzeigen">Negative Bestände als lieferbar anzeigen</param>
        /// <param name="Benötigt">hier sollte die Gesamt Menge übergeben werden</param>
        /// <returns>maximal lieferbare menge</returns>
        public decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, bool WarnungenAnzeigen,
        bool NegativZulässigeAlsLieferbarAnzeigen, decimal Benötigt)
        {
            // The result starts at the full requirement. The loop below can only lower it, and a
            // negative value is returned as 0.
            decimal Lieferbar = Benötigt;

            IDatensatz ziel = LagerführungsDatensatz;

            if (ziel == null || !Bestandsführung)// falls der Beleg nicht bestandsrelevant ist oder der Custom bei der Prüfung zugriff auf einen fehlenden Vorgänger geführt hat
            {
                if (Typ == LieferbarkeitsTyp.Indirekt)// im Indirekten Modus wird nichts geliefert
                {
                    return 0;
                }
                else// im Direkten Modus ist alles lieferbar
                {
                    return Benötigt;
                }
            }

            // If every article object is skipped below because it has no article or no stock
            // keeping, the loop changes nothing and the full requirement is returned.
            foreach (ArtikelObjekt ao in Belege.BasisPositionsArtikelIDListe(this, ziel, Benötigt))
            {
                if (ao.Artikel == null || !ao.BasisArtikel.Bestandführung)
                {
                    continue;
                }
                decimal Vorrätig;

                // For a bill-of-materials line without quantity calculation, stock is set to the
                // component quantity itself. The ratio in the branch further down then equals 1,
                // so that component never limits the result.
                if (ao.BasisArtikel.NegativbestandZulassen & NegativZulässigeAlsLieferbarAnzeigen)
                // hier alles als lieferbar deklarieren, da negativbestände erlaubt sind
                {
                    Vorrätig = (this.positionsTyp == PositionsTyp.keine_MengenberechnungInStückliste) ? ao.Menge : Benötigt;
                }
                else
                {
                    if (Typ == LieferbarkeitsTyp.Indirekt)
                    {
                        // The indirect check takes availability at the due date over all storage
                        // places, or at the current time when no due date is set. It then
                        // subtracts the plain stock of the object's own storage place.
                        Vorrätig = Lagerplanung.VerfügbarerLagerbestandAnDatum(ao.ArtikelID, null, (FälligkeitsDatum != null) ? FälligkeitsDatum.Date : DateTime.Now, 0, false, lagerPlanungen, null, false, false, true, false);
                        // Falls der Indirekte Lieferbarkeitscheck ausgeführt wird ziehen wir hier für den indirekten Check die im selben beleg eingetragenen Planungen wieder vom RestBestand ab.
                        Vorrätig -= Lagerplanung.Bestand(ao.ArtikelID, ao.LagerPlatz, false, null, LEOTyp.Bestand);
                    }
                    else if (Typ == LieferbarkeitsTyp.Direkt)
                    {
                        // The direct check only counts availability at the storage place of the
                        // article object.
                        Vorrätig = Lagerplanung.VerfügbarerLagerbestandAnDatum(ao.ArtikelID, ao.LagerPlatz, (FälligkeitsDatum != null) ? FälligkeitsDatum.Date : DateTime.Now, 0, false, lagerPlanungen, null, false, false, true, false);
                    }
                    else
                    {
                        // Any other delivery type counts availability over all storage places,
                        // without subtracting anything.
                        Vorrätig = Lagerplanung.VerfügbarerLagerbestandAnDatum(ao.ArtikelID, null, (FälligkeitsDatum != null) ? FälligkeitsDatum.Date : DateTime.Now, 0, false, lagerPlanungen, null, false, false, true, false);
                    }

                    // When the line is not in the sales unit, stock is converted into the line's
                    // unit. For example, 10 with a factor of 3 and two decimal places gives 3.33.
                    if (!this.bVerkaufseinheitAusgewählt)
                    {
                        Vorrätig = Math.Round(Vorrätig / this.EinheitUmrechnungsFaktorZurBerechnung, einr.MengenAngabenMaxNKS);
                    }
                }
                // The warning compares against the amount not yet called off and only shows a
                // notification; it does not change the result. For example, a requirement of 10
                // with 4 called off and 5 in stock gives 5 < 6, which triggers it.
                if (WarnungenAnzeigen && Vorrätig < Benötigt - AbgerufeneMenge)
                {
                    WaWi.Artikel.Artikelstamm.Artikel art = ao.Artikel;
                    if (art.BasisArtikel.Negativbestandwarnung)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Achtung: Der Lagerbestand des Artikels {0} wird negativ", art.Artikelnummer));
                    }
                    else
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Der Artikel '{0}' ({1}) hat ungenügenden Lagerbestand", art.Bezeichnung, art.Artikelnummer));
                    }
                }
                if (this.positionsTyp == PositionsTyp.keine_MengenberechnungInStückliste)
                {
                    if (ao.Menge > 0)
                    {
                        // Scales the stock per component quantity up to the requested amount and
                        // truncates it to whole units. For example, stock 5, component quantity 4
                        // and requirement 2 give 2.5, truncated to 2. The lowest value across all
                        // components wins.
                        decimal GLGefunden = decimal.Truncate((Vorrätig / ao.Menge) * Benötigt);
                        if (GLGefunden < Lieferbar) Lieferbar = GLGefunden;
                    }
                }
                else
                {
                    // For every other line type, the first stock-managed article object decides
                    // the result and the method returns right away.
                    Lieferbar = Math.Min(Benötigt, Vorrätig);

                    return Lieferbar < 0 ? 0 : Lieferbar;
                }
            }
            // Rückgabe ist kleiner 0 ist, wird auf 0 gesetzt
            return Lieferbar < 0 ? 0 : Lieferbar;
        }

        /// <summary>
        /// Speichert ob diese Position eine restmengenposition hat (nicht als Attribut, da es auch auf dem Server in der
        /// BelegMethoden.cs::LieferungAusAuftrag festgestellt wird
        /// </summary>
        /// <param name="HauptBelegPositionID">bei restmengenpositionen wird hier die Position aus einem VorgängerBeleg gespeichert</param>
        /// <param name="FolgeBelegPositionID">bei vorgängerpositionen wird die folgeBelegPosition gespeichert, wenn eins exis.</param>
        public void GetVorgängerPositionID(out int HauptBelegPositionID, out int FolgeBelegPositionID)
        {
            // The predecessor line ID is returned as the main line. The follow-up line ID is
            // always 0 here.
            HauptBelegPositionID = vorgängerPositionID;
            FolgeBelegPositionID = 0;
        }

        /// <summary>
        /// Marks the document modified before inserting the row. The generated key becomes the
        /// position ID.
        /// </summary>
        private void Insert()
        {
            // TabellenModTime weiterstellen
            beleg.SetModified();

            // LagerbelegeErzeugen stores two flags as bits: 1 for a picking slip and 2 for a
            // put-away document, so both together are stored as 3. Load decodes the same bits.
            id = dbConn.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", beleg.ID),
                new Parameter("LieferanschriftID", Lieferanschrift), new Parameter("ePositionsTyp", positionsTyp), new Parameter("EKFaktorID", ekf.ID),
                new Parameter("LagerPlatzID", zielLager != null ? zielLager.ID : null),
                new Parameter("LagerbelegeErzeugen", (rüstscheinErzeugen ? 1 : 0) + (einlagerungErzeugen ? 2 : 0))
                );
            IArtikelPosition vg = VorgängerPosition;
            // Only a new line whose predecessor is in an offer and which itself sits in a customer
            // order triggers the production-order assignment.
            if (isnew && vg != null && vg.Beleg.BelegTyp == BelegTyp.Angebot && beleg.BelegTyp == BelegTyp.Kundenauftrag)
            {
                //Relation zwischen Fertigungsauftrag(Vorgänger) und Beleg eintragen
                this.FertigungsauftragBelegzuordnungUpdaten();
            }
        }

        public void LadeBeleg(BelegController Belegcontroller)
        {
            // Without a controller the document is loaded directly; otherwise the controller
            // supplies it, and it may already hold the document.
            this.beleg = (Belegcontroller == null) ? BelegController.BelegLaden(belegID) : Belegcontroller.Lade_Beleg(belegID);
        }

        /// <summary>
        /// Erstellt die Lagerplanung für den Beleg
        /// </summary>
        /// <param name="Planungstyp">Lagerplanungstyp</param>
        /// <param name="Menge">Belegmenge</param>
        public void Lagerplanen(LagerplanungsTyp Planungstyp, decimal Menge, DateTime Datum, IBeleg Beleg, int PosID, ArtikelObjekt ArtikelObjekt, LagerPlatz Lagerplatz, Option Option, bool Reservieren)
        {
            // Adds the planning to this position's own planning list through the shared helper.
            LagerplanungHelper.Lagerplanen(LagerplanungsListe, Planungstyp, Menge, Datum, Beleg, PosID, ArtikelObjekt, Lagerplatz, Option, Reservieren);
        }

        internal void Lagerplanen_(LagerplanungsTyp Typ)
        {
            // Only the part not yet called off is planned. For example, 10 ordered with 10 called
            // off gives 0.
            decimal restmenge = Menge - AbgerufeneMenge;
            // With nothing left to plan, existing planning is removed only for a zero-quantity
            // line or a frame order or frame purchase. Other documents keep their entries, and the
            // method returns either way.
            if (restmenge == 0)
            {
                //vor-buchen im exporierer können postionen von vg. Positionen abgezörgt werden
                if (menge == 0 || beleg.BelegTyp == BelegTyp.Rahmenauftrag || beleg.BelegTyp == BelegTyp.Rahmenbestellung)
                {
                    LagerplanungLöschen2();
                }
                return;
            }

            // Groups the article objects by article ID, so that several objects for the same
            // article end up in one list.
            var Positionen = new Dictionary<int, List<ArtikelObjekt>>();

            foreach (ArtikelObjekt ao in Belege.BasisPositionsArtikelIDListe(this, LagerführungsDatensatz, restmenge, true))
            {
                if (Positionen.ContainsKey(ao.ArtikelID))
                {
                    Positionen[ao.ArtikelID].Add(ao);
                }
                else
                {
                    List<ArtikelObjekt> positionen = new List<ArtikelObjekt>();
                    Positionen.Add(ao.ArtikelID, positionen);
                    positionen.Add(ao);
                }
            }

            foreach (int sklID in Positionen.Keys)
            {
                var lstArtikelObjekt = Positionen[sklID];

                // Walks each group from its last entry back to its first. Objects without a
                // planning object or with a zero quantity get no planning entry.
                for (int i = lstArtikelObjekt.Count - 1; i >= 0; i--)
                {
                    var ao = lstArtikelObjekt[i];
                    if (ao.LagerplanungsObjekt != null)
                    {
                        var Mengeni = ao.Menge;

                        if (Mengeni != 0)
                        {
                            // In diese If-Verzweigung kommen wir nur bei einem Kundenauftrag zu.
                            // Wenn wir eine Bestellung anlegen warden die POs von der Logistik angelegt.
                            if (this.beleg.BelegTyp == BelegTyp.Kundenauftrag && this.VerkaufKonsignation && Typ == LagerplanungsTyp.Bestellt)
                            {
                                //hier wird noch nichts verbucht, das das im Exporter passiert
                                //die Logistik verbucht die Lagerplanungen um genau zu sein
                                ao.LagerPlatz = WaWi.Artikel.Lagerverwaltung.LagerManager.Get_LagerDefaultPlatz(WaWi.Artikel.Lagerverwaltung.LagerTyp.Kundenkonsignationslager);
                            }

                            // Lagerplanungen erstellen
                            ao.LagerplanungsObjekt.Lagerplanen(Typ, Mengeni, (FälligkeitsDatum != null && FälligkeitsDatum.Date != new DateTime())
                            ? FälligkeitsDatum.Date : DateTime.Today, this.beleg, this.id, ao, ao.LagerPlatz, Option.Normal, this.positionReservieren);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bucht für diesen Beleg die Reservierung.
        /// Das muß bei allen Beleg-Positionen VOR dem Anzeigen der Verbleibsliste erfolgt sein.
        /// </summary>
        public void Lagerplanung_buchen(bool Planung)
        {
            // By default, the follow-up article lines are planned as well.
            Lagerplanung_buchen(Planung, true);
        }
        public void Lagerplanung_buchen(bool Planung, bool Auch_Folgeartikel_planen)
        {
            // Nothing happens unless planning is requested and the line refers to an article, a
            // supplier article or a bill of materials.
            if (Planung)
            {
                if (Artikel != null || lieferantenartikel != null || Stückliste != null)
                {
                    BelegTyp myBelegTyp = beleg.BelegTyp;
                    LagerplanungsTyp myPlanungstyp = LagerplanungsTyp.None;
                    // Kommt bei ToLagerplanung der Beleg aus dem Auftrag, da die Verkaufspositionen ja was anderes sind.
                    myPlanungstyp = LagerplanungsTyp.GetPlanungstyp(myBelegTyp, positionsTyp, menge, positionReservieren);

                    // A consignment sale in a customer order is always planned as committed. The
                    // target warehouse comes from the article's default warehouse, or else from
                    // the document's default place, unless it is also a purchase consignment.
                    // Without a picking slip, a second "ordered" planning follows.
                    if (myBelegTyp == BelegTyp.Kundenauftrag && this.VerkaufKonsignation)
                    {
                        myPlanungstyp = LagerplanungsTyp.Verfügt;
                        if (!this.EinkaufKonsignation)
                        {
                            this.ZielLager = Artikel != null && Artikel.BasisArtikel.DefaultLager != null ? Artikel.BasisArtikel.DefaultLager : beleg.DefaultLagerplatz;
                        }
                        Lagerplanen_(myPlanungstyp);
                        if (!rüstscheinErzeugen)
                        {
                            myPlanungstyp = LagerplanungsTyp.Bestellt;
                            Lagerplanen_(myPlanungstyp);
                        }
                    }
                    else if (myPlanungstyp != LagerplanungsTyp.None)
                    {
                        Lagerplanen_(myPlanungstyp);

                        // Each follow-up article line is planned with the same type. The one
                        // exception is a reserved base line whose follow-up line does not reserve:
                        // that follow-up line is planned as committed instead.
                        if (Auch_Folgeartikel_planen)
                        {
                            foreach (var fav in FolgeartikelBelegzuordnung.GetFolgeartikelPositionen(this, true))
                            {
                                var belegpos = fav.Belegposition;
                                if (myPlanungstyp == LagerplanungsTyp.Reserviert && !belegpos.positionReservieren) //Wenn Basis reserviert und Folge nicht reserviert ist fäng das nur gelrgert an
                                {
                                    belegpos.Lagerplanen_(LagerplanungsTyp.Verfügt);
                                }
                                else
                                {
                                    belegpos.Lagerplanen_(myPlanungstyp);
                                }
                            }
                        }
                    }
                    else
                    {
                        // When no planning type applies, only an offer line that does not reserve
                        // has its earlier planning removed.
                        if (Beleg.BelegTyp == BelegTyp.Angebot && !this.positionReservieren)
                        {
                            LagerplanungLöschen2();
                        }
                    }
                    // Every branch that reaches this point marks the line as booked, even if no
                    // planning entry was made.
                    SetLagerBebucht_(true);
                }
            }
        }

        public void LagerplanungAktualisieren(DateTime FälligkeitsDatum)
        {
            // Only planning entries already attached to the article objects are retargeted. Each
            // one is saved on its own.
            List<ArtikelObjekt> positionen = Belege.BasisPositionsArtikelIDListe(this, LagerführungsDatensatz, menge, true);
            for (int i = positionen.Count - 1; i >= 0; i--)
            {
                var apos = positionen[i];
                if (apos.LagerplanungsObjekt != null && apos.LagerplanungsObjekt.Lagerplanungen != null)
                {
                    foreach (var lp in apos.LagerplanungsObjekt.Lagerplanungen)
                    {
                        lp.Termin = FälligkeitsDatum;
                        lp.Save();
                    }
                }
            }
        }

        internal void LagerplanungLöschen2()
        {
            LagerplanungLöschen2(null);
        }

        /// <summary>
        /// The quantity passed in replaces the line quantity, both for building the article objects
        /// and for choosing the planning type.
        /// </summary>
        internal void LagerplanungLöschen2(decimal? StklstMenge)
        {
            List<ArtikelObjekt> positionen = Belege.BasisPositionsArtikelIDListe(this, LagerführungsDatensatz, StklstMenge ?? menge, true);
            for (int i = positionen.Count - 1; i >= 0; i--)
            {
                var apos = positionen[i];
                if (apos.LagerplanungsObjekt == null) continue;
                decimal Mengeni = apos.Menge;
                BelegTyp myBelegTyp = beleg.BelegTyp;
                LagerplanungsTyp myPlanungstyp = LagerplanungsTyp.GetPlanungstyp(myBelegTyp, positionsTyp, StklstMenge ?? menge, positionReservieren);
                // Reverses the planning of the type that booking would choose for the same
                // document and line settings. The date passed is the minimum date value.
                apos.LagerplanungsObjekt.Lagerplanen(myPlanungstyp, Mengeni, DateTime.MinValue, beleg, id, apos, apos.LagerPlatz, Option.Rückgängig, positionReservieren);
                // For consignment customer orders without a picking slip, the committed planning
                // at the default customer consignment place is reversed as well.
                if (apos.VerkaufKonsignation && beleg.BelegTyp == BelegTyp.Kundenauftrag)
                {
                    if (!RüstscheinErzeugen)
                    {
                        apos.LagerplanungsObjekt.Lagerplanen(LagerplanungsTyp.Verfügt, Mengeni, DateTime.MinValue, this.beleg, this.id, apos, LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager), Option.Rückgängig, positionReservieren);
                    }
                }
            }
        }

        /// <summary>
        /// macht alle LP Updates rückgängig und setzt lagerbebucht zurück.
        /// LagerplanungBebuchen muß danach explizit aufgerufen werden
        /// </summary>
        private void LagerUpdateRückgängig()
        {
            // After the reversal, the flag is cleared, so booking has to be called again to
            // restore the planning.
            if (!lagerbebucht) return;   // hier ergibt kein Aufräumen Sinn, wenn die LagerPlanung noch gar nicht gebucht ist.
            LagerplanungLöschen2();

            SetLagerBebucht_(false);
        }

        /// <summary>
        /// A nonzero delivery time from the business partner takes precedence. Otherwise the
        /// setup's sales or purchase delivery time is used, depending on the document type. For
        /// example, a document date plus 14 days. Any other document type yields null.
        /// </summary>
        private ZephirDate LieferfristVoreinstellung()
        {
            if (beleg.Geschäftspartner != null && beleg.Geschäftspartner.LieferfristTage != 0)
            {
                return beleg.BelegDatum.AddDays(beleg.Geschäftspartner.LieferfristTage);
            }
            else if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
            {
                return beleg.BelegDatum.AddDays(WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().Lieferfrist);
            }
            else if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
            {
                return beleg.BelegDatum.AddDays(WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().EKLieferfrist);
            }
            return null;
        }

        /// <summary>
        /// Reads the row's columns into the position's fields. Quantity-related amounts are clamped
        /// at the end against the loaded quantity.
        /// </summary>
        public void Load(IDataRecordEx RD)
        {
            id = RD.GetInt32("bestellungartikelpositionenID");
            vorgängerPositionID = RD.GetNullsafeInt("VorgaengerArtikelPositionenID");
            belegID = RD.GetInt32("bestellungID");
            vorgängerBelegID = RD.GetNullsafeInt("VgBelegID");
            artikelNummer = RD.GetString("aArtikelNummer");
            artikelNummer2 = RD.GetString("aArtikelNummer2");
            ArtikelbezeichnungSprachvariante = RD.GetString("aArtikelbezeichnungSprache");
            Artikelbezeichnung2Sprachvariante = RD.GetString("aArtikelbezeichnung2Sprache");
            kundenartikelnummer = RD.GetString("aKundenartikelnummer");
            kundenArtikelstammID = RD.GetNullsafeInt("KundenArtikelstammID");
            verkaufkonsignation = RD.GetBoolean("bVerkaufKonsignation");
            einkaufkonsignation = RD.GetBoolean("bEinkaufKonsignation");
            bestellnummer = RD.GetString("aLieferantennummer");
            menge = RD.GetDecimal("fpMenge");
            zeichnungsnummer = RD.GetString("aZeichnungsnummer");
            version = RD.GetString("aVersion");
            einzelPreis = RD.GetDecimal("fpEinzelPreis");
            gesamtPreis = RD.GetDecimal("fpGesamtPreis");
            rohertrag = RD.GetDecimal("fpRohertrag");
            bezeichnung1 = RD.GetString("aBez1");
            bezeichnung2 = RD.GetString("aBez2");
            notizen = RD.GetString("aNotizen");
            rabatt = RD.GetDecimal("fpRabatt");
            inRechnung = RD.GetDecimal("fpInRechnung");
            retoureMenge = RD.GetDecimal("fpRetoureMenge");
            abgerufeneMenge = RD.GetDecimal("fpAbgerufeneMenge");
            abschlagsMenge = RD.GetNullsafeDecimal("fpAbschlagMenge");

            belegPosition = RD.GetInt32("BelegPosition");
            FälligkeitsDatum = RD.GetZephirDate("dateLieferfrist");

            // The dateFaellig2 column goes to the second due date for enquiries and offers, and to
            // the purchase due date for purchase orders and customer orders. Other types, or a
            // line without a loaded document, leave both empty.
            if (beleg == null)
            {
                this.FälligkeitsDatum2 = null;
                this.bestFälligkeitsDatum = null;
            }
            else if (beleg.BelegTyp == BelegTyp.Anfrage || beleg.BelegTyp == BelegTyp.Angebot)
            {
                fälligkeitsDatum2 = RD.GetZephirDate("dateFaellig2");
                this.bestFälligkeitsDatum = null;
            }
            else if (beleg.BelegTyp == BelegTyp.Bestellung || beleg.BelegTyp == BelegTyp.Kundenauftrag)
            {
                this.fälligkeitsDatum2 = null;
                bestFälligkeitsDatum = RD.GetZephirDate("dateFaellig2");
            }
            else
            {
                this.fälligkeitsDatum2 = null;
                this.bestFälligkeitsDatum = null;
            }

            stSchlID = RD.GetInt32("SteuerschluesselID");
            sammelkontoEKID = RD.GetNullsafeInt("SammelkontoEK");
            sammelkontoVKID = RD.GetNullsafeInt("SammelkontoVK");
            kostenkontoID = DB_Connection.DBToInt(RD["KostenkontoID"]);
            qStSchlüsselGewinnID = RD.GetNullsafeInt("QStGewinnStID");
            qStSchlüsselMwStID = RD.GetNullsafeInt("QStMwStID");
            qStSchlüsselGwStID = RD.GetNullsafeInt("QStGwStID");
            ortID = RD.GetNullsafeInt("OrtID");
            ortName = RD.GetNullsafeString("aOrt");
            kostenstelleID = DB_Connection.DBToInt(RD["KostenstelleID"]);
            kostenträgerID = DB_Connection.DBToInt(RD["KostentraegerID"]);
            vertreterID1 = RD.GetNullsafeInt("VertreterID1");
            vertreterID2 = RD.GetNullsafeInt("VertreterID2");
            prozentFürVertreter2 = RD.GetInt32("ProzentFuerVertreter2");

            // Both storage places are resolved right away from their stored IDs.
            ausgangslager = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatzEx(RD.GetNullsafeInt("AusgangslagerplatzID"));
            zielLager = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatzEx(RD.GetNullsafeInt("LagerplatzID"));
            positionsTyp = (PositionsTyp)RD.GetInt32("ePositionsTyp");
            ekp = RD.GetDecimal("fpEKP");
            lieferantenrabatt = RD.GetDecimal("fpEKRabatt");
            vkpreis = RD.GetDecimal("fpVKPreis");
            konditionsArtikel = RD.GetBoolean("bKonditionsartikel");
            ekf = EinkaufsFaktor.GetEinkaufsFaktor(RD.GetInt32("EKFaktorID"));
            einheit = new WindowsControlLibrary.SpecialControls.Einheiten.WaWiEinheit(ekf.EkEinheit, (WindowsControlLibrary.SpecialControls.Einheiten.WaWiEinheitModus)RD.GetInt32("eEinheitModus"));
            artikelID = RD.GetNullsafeInt("ArtikelID");
            stücklisteID = RD.GetNullsafeInt("stuecklisteID");
            katalogartikelID = RD.GetNullsafeInt("LieferantenArtikelstammID");
            folgeverarbeitungsParentID = RD.GetNullsafeInt("FolgeverarbeitungsParentID");
            this.lieferanschriftID = DB_Connection.DBToInt(RD["lieferanschriftID"]);
            lagerbebucht = RD.GetBoolean("bLagerbebucht");
            direktlieferung = RD.GetBoolean("bDirektlieferung");

            positionReservieren = RD.GetBoolean("bPositionReservieren");

            Skontierbar = RD.GetBoolean("bSkonto");

            Provisionierbar = RD.GetBoolean("bProvision");

            artikelDruckAnsicht = (ArtikelDruckAnsicht)RD.GetInt32("xArtikelDruckAnsicht");
            stücklistenImportType = (WindowsControlLibrary.Belege.ExportType)RD.GetInt32("xStuecklistenImportType");
            stücklistenImportObjekte = RD.GetInt32("xStuecklistenImportObjekte");
            teilsummenZugehörigkeit = RD.GetByte("xTeilsumme");

            istRetourePos = RD.GetNullsafeBoolean("bRetourePos");
            istFix = RD.GetBoolean("bFix");

            // A stored weight unit of 0 is replaced by the fixed unit ID 19.
            gewicht = WertEinheit.GetWertEinheit(RD.GetDecimal("fpEinzelGewicht"), RD.GetInt32("fpEinzelGewichtWE") == 0 ? 19 : RD.GetInt32("fpEinzelGewichtWE"));

            int LagerbelegeErzeugen = RD.GetInt32("LagerbelegeErzeugen");
            rüstscheinErzeugen = (LagerbelegeErzeugen & 1) == 1;
            einlagerungErzeugen = (LagerbelegeErzeugen & 2) == 2;

            projektID = RD.GetNullsafeInt("projektID");
            BelegPositionsNummer = RD.GetString("aBelegPositionsNummer");
            BelegPositionsNummerAlternativ = RD.GetString("aBelegPositionsNummerAlternativ");

            //Erweiterung der bisherigen Kundenartikelnummer Spalte um Weitere Werte getrennt durch #10 (lf) bei VDA-Kommunikation.
            var KundenartikelNummerAufgetrennt = RD.GetString("aKundenPositionsNummer").Split('\n');
            KundenPositionsNummer = KundenartikelNummerAufgetrennt.Length > 0 ? KundenartikelNummerAufgetrennt[0] : "";
            ZeichenKunde = KundenartikelNummerAufgetrennt.Length > 1 ? KundenartikelNummerAufgetrennt[1] : "";
            LagerKunde = KundenartikelNummerAufgetrennt.Length > 2 ? KundenartikelNummerAufgetrennt[2] : "";
            // Only a fourth part starting with a digit from 1 to 8 is looked up as a usage key, so
            // "5" gives GetByID(5). Anything else, or a failed lookup, falls back to Serie.
            if (KundenartikelNummerAufgetrennt.Length > 3 && KundenartikelNummerAufgetrennt[3].Length > 0 && KundenartikelNummerAufgetrennt[3][0] > '0' && KundenartikelNummerAufgetrennt[3][0] <= '8')
            {
                try { this.vdaVerwSchl = VDAverwendungsschlüssel.GetByID(int.Parse(KundenartikelNummerAufgetrennt[3].Substring(0, 1))); }
                catch { this.vdaVerwSchl = VDAverwendungsschlüssel.Serie; }
            }
            else
            {
                this.vdaVerwSchl = VDAverwendungsschlüssel.Serie;
            }
            quellBelegIdOhneQuellbeleg = (KundenartikelNummerAufgetrennt.Length > 4 && (KundenartikelNummerAufgetrennt[4].Trim().Length > 0)) ? KundenartikelNummerAufgetrennt[4].Trim() : "";
            //Ende Erweiterung Kundenartikelnummer

            KurzText = RD.GetString("aKurzText");
            LangText = RD.GetString("aLangText");
            FLNotiz = RD.GetString("aFlNotiz");
            this.AlternativPosition = AlternativPosition.GetByID(RD.GetInt32("eAlternativPosition"));
            this.zugeordneterGeschäftspartnerID = RD.GetNullsafeInt("ZugeordneterGeschaeftspartnerID");

            // Runs after the quantity, type and storage fields are loaded, because the planning
            // refresh happens here during loading.
            RefreshLagerplanungen();

            serienNrVerwOhneArtikelLaden = WaWi.Artikel.Artikelstamm.SerienNrVerw.GetByID(RD.GetInt32("eSerienNrVerw"));
            chargenNrVerwOhneArtikelLaden = WaWi.Artikel.Artikelstamm.ChargenNrVerw.GetByID(RD.GetInt32("eChargenNrVerw"));

            vorgaengerFolgeVerarbeitungsID = RD.GetNullsafeInt("VorgaengerFolgeVerarbeitungsID");

            folgeverarbeitungsTyp = FolgeverarbeitungsTyp.GetByID(RD.GetNullsafeInt("eFolgeverarbeitungsTyp"));
            Einkaufbedarfsliste = RD.GetBoolean("bEinkauf");
            //für den clone vorarbeit
            this.abgerufeneMenge = FMath.Clamp(abgerufeneMenge, 0, menge);
            this.abschlagsMenge = FMath.Clamp(abschlagsMenge, 0, menge);
            this.retoureMenge = FMath.Clamp(retoureMenge, 0, menge);
            this.inRechnung = FMath.Clamp(inRechnung, 0, menge);
        }

        public void LöscheFolgeartikelBezug()
        {
            // Removes only the links in which this line is the follow-up article. The line row
            // itself stays in place.
            dbConn.nonquery("DELETE FROM folgeartikelbelegzuordnung WHERE FolgeartikelPosID=" + this.id, new Parameter[] { });
        }

        private void Mengenüberführung(Option Option)
        {
            // Nothing is transferred for a zero quantity, an invalid predecessor ID, or a
            // predecessor that cannot be loaded.
            if (this.menge == 0 || !DatensatzToolkit.IsValidID(this.vorgängerPositionID)) return;

            IArtikelPosition VorgängerPosition = this.VorgängerPosition;
            if (VorgängerPosition == null) return;

            BelegTyp VgBelegTyp = VorgängerPosition.Beleg.BelegTyp;
            // Only call-offs from a blanket order into a customer order, from a blanket purchase
            // order into a purchase order, or an order made from an offer update the predecessor.
            if ((VgBelegTyp == BelegTyp.Rahmenauftrag && this.Beleg.BelegTyp == BelegTyp.Kundenauftrag) ||
            ((VgBelegTyp == BelegTyp.Rahmenbestellung && this.Beleg.BelegTyp == BelegTyp.Bestellung)) ||
            (VgBelegTyp == BelegTyp.Angebot && this.Beleg.BelegTyp == BelegTyp.Auftrag))
            {
                // Recomputes the amount already called off from the predecessor. A normal save
                // adds this line's quantity, while a reversal leaves it out.
                decimal AlteMenge = AbrufmengeErmitteln(dbConn, this, VorgängerPosition, VgBelegTyp); // Sind alle Mengen die abgehandelt wurden

                if (Option == Option.Normal)
                {
                    AlteMenge += this.menge;
                }

                // The result is capped at the predecessor's quantity. For example, 60 already
                // called off plus 50 against an order of 100 gives 100. The result is then saved
                // with the document's row lock token, and the predecessor's planning is rebooked
                // to match.
                VorgängerPosition.AbgerufeneMenge = FMath.Clamp(AlteMenge, 0, VorgängerPosition.Menge);
                VorgängerPosition.QuickSave(QuickSaveEnumPos.fpAbgerufeneMenge, this.beleg.RowLockerToken);
                VorgängerPosition.Lagerplanung_buchen(true);
            }
        }
    }
}
