/*
 * Holds the value properties and the delete logic of a position in a purchase document that
 * follows from an order position (BestellungsPosition). Many properties read straight through to
 * that order position. The text properties keep only the values that differ from the predecessor
 * position (VorgängerPosition). The price properties switch between gross and net using the
 * document's BruttoNetto mode and the position's tax key. Delete runs inside one database
 * transaction: it removes the linked position, reverses stock, deletes the row and re-balances the
 * transferred quantities, and only after the commit does it re-check the affected documents.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using FiBuModul.Steuerschlüssel;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Geschäftspartner;
using WaWi.Belege.Allgemein;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Stückliste;

namespace WaWi.Belege.Base
{
    public partial class FolgeArtikelPosition : IArtikelPosition, ILagerplanung
    {
        #region Propertys

        /// <summary>
        /// Both branches start from GesamtPreis. When the document is not kept gross, the tax of
        /// the tax key (0 when there is none) is added and the sum is rounded; a gross document's
        /// GesamtPreis is returned as it is. For example, a net document with GesamtPreis 100 and a
        /// rate of 19 yields FMath.Round(NettoSteuernAufschlagen(100, 19)).
        /// </summary>
        public virtual decimal GesamtPreisBrutto
        {
            get
            {
                // The negated comparison treats every mode other than Brutto as net, so there is
                // no separate case for an unset mode.
                if (!(beleg.BruttoNetto == BruttoNetto.Brutto))
                {
                    decimal positionsGesamtpreis = GesamtPreis;
                    positionsGesamtpreis = FMath.Round(FMath.NettoSteuernAufschlagen(positionsGesamtpreis, (this.Steuerschlüssel == null) ? 0m : this.Steuerschlüssel.Steuersatz));
                    return positionsGesamtpreis;
                }

                return GesamtPreis;
            }
        }

        /// <summary>
        /// Mirrors GesamtPreisBrutto. Tax is taken off only when the document is not kept net; a
        /// net document returns GesamtPreis unchanged.
        /// </summary>
        public virtual decimal GesamtPreisNetto
        {
            get
            {
                if (!(beleg.BruttoNetto == BruttoNetto.Netto))
                {
                    decimal positionsGesamtpreis = GesamtPreis;
                    positionsGesamtpreis = FMath.Round(FMath.BruttoSteuernAbschlagen(positionsGesamtpreis, (this.Steuerschlüssel == null) ? 0m : this.Steuerschlüssel.Steuersatz));
                    return positionsGesamtpreis;
                }

                return GesamtPreis;
            }
        }


        public virtual decimal InRechnung
        {
            get
            {
                // For Fremdleistung and BauzeitenzuschüsseFL positions the invoiced quantity
                // always equals the position quantity. The stored field is ignored for these
                // types, even though the setter still writes it.
                if (BestellungsPosition.PositionsTyp == PositionsTyp.Fremdleistung ||
                BestellungsPosition.PositionsTyp == PositionsTyp.BauzeitenzuschüsseFL)
                    return menge;

                return inRechnung;
            }
            set { inRechnung = value; }
        }

        public virtual decimal Lieferantenrabatt
        {
            get { return lieferantenrabatt; }
            set
            {
                // The change is written to the document history under the label "Herstellerrabatt"
                // only when the value really differs, so repeated assignments of the same value
                // leave no entries.
                if (value != lieferantenrabatt) beleg.History.LogItemGeändert(Sprachtools.Translate("Herstellerrabatt"), value.ToString());
                lieferantenrabatt = value;
            }
        }

        /// <summary>
        /// Errechnet die Marge mit den aktuellen Werten
        /// </summary>
        public virtual decimal Marge
        {
            // The net total is first converted with Wert_BW2MW so that it sits in the same
            // currency as GesamtEKP before the margin is computed and rounded.
            get { return FMath.Round(FMath.Marge(GesamtEKP, beleg.Wert_BW2MW(GesamtPreisNetto, 10))); }
        }

        public virtual decimal MaxMenge
        {
            get { return maxMenge; }
            set { maxMenge = value; }
        }

        public virtual decimal Menge
        {
            get { return menge; }
            set
            {
                // Plain assignment with no history entry and no price recalculation. Totals that
                // depend on Menge pick the change up on their next read.
                menge = value;
            }
        }

        public virtual decimal Ab2ReMenge
        {
            get { return ab2reMenge; }
            set { ab2reMenge = value; }
        }

        public virtual decimal MengeProPreis
        {
            // The setter discards the value, so MengeProPreis always reflects the order position.
            get { return BestellungsPosition.MengeProPreis; }
            set { }
        }

        public virtual decimal PosMengeImHB
        {
            get { return posMengeImHB; }
            set { posMengeImHB = value; }
        }

        public virtual decimal QStGesamtBetrag
        {
            // Sums the three stored QSt parts. Each part has its own setter, so this total changes
            // only when one of them is assigned.
            get { return qStGewinnBetrag + qStGwStBetrag + qStMwStBetrag; }
        }

        public virtual decimal QStGewinnBetrag
        {
            get { return qStGewinnBetrag; }
            set { qStGewinnBetrag = value; }
        }

        public virtual decimal QStGwStBetrag
        {
            get { return qStGwStBetrag; }
            set { qStGwStBetrag = value; }
        }

        public virtual decimal QStMwStBetrag
        {
            get { return qStMwStBetrag; }
            set { qStMwStBetrag = value; }
        }

        /// <summary> Rabatt in Prozent </summary>
        public virtual decimal Rabatt
        {
            get { return rabatt; }
            set
            {
                // The field is stored before VKpreis is recalculated, because the recalculation
                // reads the field rabatt.
                rabatt = value;
                // Recomputes the discounted unit price from einzelpreis with quantity factors 1
                // and 1. When an article is set but its basis article does not allow position
                // discounts, a discount of 0 is used. Going through the VKpreis setter records a
                // history entry whenever the price changes.
                VKpreis = Belege.PositionsGesamtpreisBerechnen(einzelpreis, 1, 1, (Artikel != null && !BasisArtikel.PositionsRabatt) ? 0m : rabatt, beleg.NksPreise, bVerkaufseinheitAusgewählt);
            }
        }

        public virtual decimal RabattAbsolutEinzelPreis
        {
            get
            {
                // Rabatt is a percentage of the net unit price. For example, EinzelPreisNetto 50
                // and Rabatt 10 give 50 * 0.1 = 5.
                return EinzelPreisNetto * (Rabatt / 100);
            }
        }

        public virtual decimal RabattAbsolutGesamtPreis
        {
            get
            {
                // Scales the absolute unit discount by the quantity. Continuing the example, 5
                // with Menge 3 gives 15.
                return RabattAbsolutEinzelPreis * Menge;
            }
        }

        public virtual decimal RetoureMenge
        {
            get { return retoureMenge; }
            set { retoureMenge = value; }
        }

        public virtual decimal Rohertrag
        {
            get
            {
                // When the document is not printed in its own currency, the gross profit is
                // computed by Rohertrag_MW instead.
                if (!beleg.DruckInBelegwährung) return Rohertrag_MW;
                // Applies the document discount and the energy surcharge to the net total, then
                // subtracts the purchase cost converted with Wert_MW2BW. For example, net 200,
                // BelegRabatt 10 and EnergiekostenZuschlag 5 give 200 * 0.9 * 1.05 = 189, minus
                // the converted GesamtEKP.
                return ((GesamtPreisNetto * (1 - beleg.BelegRabatt / 100) * (1 + beleg.EnergiekostenZuschlag / 100)) - beleg.Wert_MW2BW((decimal)GesamtEKP, 10));
            }
        }

        private decimal Rohertrag_MW
        {
            // Same formula as Rohertrag, but here the sale side is converted with Wert_BW2MW and
            // GesamtEKP is subtracted unconverted. Both variants therefore treat GesamtEKP as
            // already being in the currency Wert_BW2MW converts into.
            get { return beleg.Wert_BW2MW(((GesamtPreisNetto * (1 - beleg.BelegRabatt / 100) * (1 + beleg.EnergiekostenZuschlag / 100))), 2) - GesamtEKP; }
        }


        public virtual decimal RundungsMengeEkZuLagerRückgerechnet
        {
            // Delegates to PositionsToolkit, passing the serial-number quantity still to be
            // transferred together with two fixed flags.
            get { return PositionsToolkit.RundungsMengeEkZuLagerKorrigiert(this, ZuÜberführendeSeriennummern, true, false); }
        }

        /// <summary>
        /// Errechnet sich aus Gesamtbreis brutto - Gesamtpreis netto
        /// </summary>
        public virtual decimal Steuerbetrag
        {
            // Both totals derive from the same GesamtPreis, so one of them always equals
            // GesamtPreis. For example, a net document with GesamtPreis 100 and Brutto 119 gives
            // 19.
            get { return GesamtPreisBrutto - GesamtPreisNetto; }
        }


        public virtual decimal TempÜberführungsMenge
        {
            get { return tempÜberführungsMenge; }
            set
            {
                // The quantity is requested from the order position before it is stored. If that
                // request throws, the field keeps its old value.
                DemandTeilabrufMenge(value);
                this.tempÜberführungsMenge = value;

                // Makes the owning super position drop its cached TempÜberführungsMenge so that
                // its aggregate is recomputed on the next read.
                if (GehörtZuSuperPosition != null) GehörtZuSuperPosition.ResetValue("TempÜberführungsMenge");
            }
        }

        public virtual decimal VKpreis
        {
            get
            {
                // A price of 0 counts as not yet computed, so the value is built lazily on the
                // first read.
                if (vkpreis == 0m)
                {
                    // With no unit price, or with a discount of exactly 100, nothing is computed
                    // and 0 is returned. The check is then repeated on every read.
                    if (einzelpreis != 0 && Rabatt != 100)
                    {
                        // Assigns the field directly, so this lazy calculation writes no history
                        // entry, unlike the setter.
                        vkpreis = Belege.PositionsGesamtpreisBerechnen(einzelpreis, 1, 1, (Artikel != null && !BasisArtikel.PositionsRabatt) ? 0m : rabatt, beleg.NksPreise, bVerkaufseinheitAusgewählt);
                    }
                }
                return vkpreis;
            }
            set
            {
                // Logged under "Einzelpreis mit Rabatt" only when the new value differs from the
                // stored one.
                if (value != vkpreis) beleg.History.LogItemGeändert(Sprachtools.Translate("Einzelpreis mit Rabatt"), value.ToString());
                vkpreis = value;
            }
        }

        public virtual decimal ZuÜberführendeSeriennummern
        {
            get
            {
                decimal zuÜberführendeSeriennummern =decimal.Zero;
                // Adds up ÜberführungsMenge over all individual objects. With no objects the
                // result is 0.
                foreach (IPositionsEinzelObjekt position in EinzelObjekte)
                    zuÜberführendeSeriennummern += position.ÜberführungsMenge;
                return zuÜberführendeSeriennummern;
            }
        }

        #endregion

        #region Properties : IDatabaseRow

        public virtual int ArtikelID
        {
            // This and the other read-through properties with empty setters always return the
            // order position's value; assignments are silently discarded.
            get { return BestellungsPosition.ArtikelID; }
            set { }
        }

        public virtual int BelegID
        {
            get { return belegID; }
        }

        public virtual int BelegPosition
        {
            get { return belegPosition; }
            set { belegPosition = value; }
        }

        public virtual int BestellungID
        {
            get { return bestellungID; }
        }

        public virtual int BestellungsPositionID
        {
            get { return bestellungsPositionID; }
        }

        public virtual int FolgeverarbeitungsParentID
        {
            // Always 0 for this position type.
            get { return 0; }
        }

        public virtual int FremdleistungFlag
        {
            get { return fremdleistungFlag; }
            set { fremdleistungFlag = value; }
        }

        public virtual int DirektlieferungsAuftragsPositionID
        {
            get { return BestellungsPosition.DirektlieferungsAuftragsPositionID; }
            set { }
        }

        public virtual int ID
        {
            get
            {
                // An id of 0 means the row has not been inserted yet, so reading ID before saving
                // throws instead of returning 0.
                if (id == 0)
                    throw new InvalidOperationException(Sprachtools.Translate("Der Datensatz wurde noch nicht erzeugt eine Anfrage auf die ID ist ungültig"));
                return id;
            }
        }

        public virtual int KundenArtikelstammID
        {
            get { return BestellungsPosition.KundenArtikelstammID; }
            set { }
        }

        public virtual int LieferantenartikelID
        {
            get { return BestellungsPosition.LieferantenartikelID; }
        }

        public virtual int OrtID
        {
            get { return BestellungsPosition.OrtID; }
            set { }
        }

        public virtual int StücklistenImportObjekte
        {
            get { return BestellungsPosition.StücklistenImportObjekte; }
            set { }
        }

        public virtual int VertreterAnteil2
        {
            get
            {
                var bpos = BestellungsPosition;
                // 0 cannot act as a local override. When the stored value is 0 or equal to the
                // order position's value, the field is re-synced from the order position and that
                // value is returned. For example, a stored 0 with 30 on the order position returns
                // 30.
                if (prozentFürVertreter2 == bpos.VertreterAnteil2 || prozentFürVertreter2 == 0)
                    return prozentFürVertreter2 = bpos.VertreterAnteil2;
                return prozentFürVertreter2;
            }
            set
            {
                // Only values that differ from the order position's share are stored.
                if (BestellungsPosition.VertreterAnteil2 != value)
                    prozentFürVertreter2 = value;
            }

        }

        public virtual int VorgängerBelegID
        {
            get { return vorgängerBelegID; }
        }

        public virtual int VorgängerPositionID
        {
            get { return vorgängerPositionID; }
        }

        public virtual string Artikelbezeichnung2Sprachvariante
        {
            get
            {
                var lastpos = VorgängerPosition;
                // A non-empty local value wins. Otherwise the predecessor's value is used, and the
                // result is null when there is no predecessor.
                if (!string.IsNullOrEmpty(artikelbezeichnung2Sprachvariante))
                    return artikelbezeichnung2Sprachvariante;
                else if (lastpos == null)
                    return null;
                return lastpos.Artikelbezeichnung2Sprachvariante;
            }
            set
            {
                var lastpos = VorgängerPosition;
                // A value equal to the predecessor's is stored as null. Only real deviations are
                // kept, so later changes on the predecessor still show through.
                artikelbezeichnung2Sprachvariante = (lastpos != null ? lastpos.Artikelbezeichnung2Sprachvariante : null) == value ? null : value;
            }
        }

        public virtual string ArtikelbezeichnungSprachvariante
        {
            get
            {
                var lastpos = VorgängerPosition;
                // Same resolution as Artikelbezeichnung2Sprachvariante: local non-empty value
                // first, then the predecessor's, else null.
                if (!string.IsNullOrEmpty(artikelbezeichnungSprachvariante))
                    return artikelbezeichnungSprachvariante;
                else if (lastpos == null)
                    return null;
                return lastpos.ArtikelbezeichnungSprachvariante;
            }
            set
            {
                var lastpos = VorgängerPosition;
                // Stores null when the value matches the predecessor's, keeping only deviations.
                artikelbezeichnungSprachvariante = (lastpos != null ? lastpos.ArtikelbezeichnungSprachvariante : null) == value ? null : value;
            }
        }

        public virtual string ArtikelNummer
        {
            get { return BestellungsPosition.ArtikelNummer; }
            set { }
        }

        public virtual string ArtikelNummer2
        {
            get { return BestellungsPosition.ArtikelNummer2; }
            set { }
        }

        public virtual string BelegPositionsNummer
        {
            get { return belegPositionsNummer; }
            set { belegPositionsNummer = value; }
        }

        public virtual string BelegPositionsNummerAlternativ
        {
            get { return BestellungsPosition.BelegPositionsNummerAlternativ; }
            set { }
        }

        public virtual string BelegPositionsNummerAngezeigt
        {
            get
            {
                // When manual position numbers are enabled in the print settings, the alternative
                // number from the order position is shown instead of the document's own numbering.
                if ((beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.ManuellePositionsnummern) !=
                    BelegDruckeinstellungen.None)
                {
                    return BelegPositionsNummerAlternativ;
                }
                return BelegPositionsNummer;
            }
        }

        public virtual string Bestellnummer
        {
            get { return BestellungsPosition.Bestellnummer; }
            set { }
        }

        public virtual string Bezeichnung1
        {
            get { return BestellungsPosition.Bezeichnung1; }
            // Unlike the read-only pass-through properties, Bezeichnung1, Bezeichnung2 and Notizen
            // write into the order position object itself.
            set { BestellungsPosition.Bezeichnung1 = value; }
        }

        public virtual string Bezeichnung2
        {
            get { return BestellungsPosition.Bezeichnung2; }
            set { BestellungsPosition.Bezeichnung2 = value; }
        }

        public virtual string EinheitBezeichnung
        {
            get { return BestellungsPosition.EinheitBezeichnung; }
        }

        public virtual string FLNotiz
        {
            // null means the note is inherited from VorgängerPosition. Both accessors dereference
            // VorgängerPosition without a null check, so they need a predecessor position to
            // exist.
            get { return flnotiz == null ? VorgängerPosition.FLNotiz : flnotiz; }
            // Storing null for a value equal to the predecessor's keeps the inheritance intact.
            set { flnotiz = value == VorgängerPosition.FLNotiz ? null : value; }
        }

        public virtual string Kundenartikelnummer
        {
            get { return BestellungsPosition.Kundenartikelnummer; }
            set { }
        }

        public virtual string KundenPositionsNummer
        {
            get { return BestellungsPosition.KundenPositionsNummer; }
            set { }
        }

        public virtual string KurzText
        {
            // Same inheritance rule as FLNotiz: null means the predecessor's short text, and it
            // also needs a predecessor.
            get { return kurzText == null ? VorgängerPosition.KurzText : kurzText; }
            set { kurzText = value == VorgängerPosition.KurzText ? null : value; }
        }

        public virtual string LagerKunde
        {
            get { return BestellungsPosition.LagerKunde; }
            set { }
        }

        public virtual string LangText
        {
            get { return langText == null ? VorgängerPosition.LangText : langText; }
            // The setter stores null when the value equals the predecessor's long text.
            set { langText = value == VorgängerPosition.LangText ? null : value; }
        }

        public virtual string Notizen
        {
            get { return BestellungsPosition.Notizen; }
            set { BestellungsPosition.Notizen = value; }
        }

        public virtual string OrtName
        {
            get { return BestellungsPosition.OrtName; }
            set { }
        }

        public virtual string QuellBelegIdOhneQuellbeleg
        {
            get { return BestellungsPosition.QuellBelegIdOhneQuellbeleg; }
            set { }
        }

        public virtual string Version
        {
            get { return BestellungsPosition.Version; }
            set { }
        }

        public virtual string ZeichenKunde
        {
            get { return BestellungsPosition.ZeichenKunde; }
            set { }
        }

        public virtual string Zeichnungsnummer
        {
            get { return BestellungsPosition.Zeichnungsnummer; }
            set { }
        }
        /// <summary> Fremdschlüssel der zugewiesenen Verknüpften Position </summary>
        public virtual int VerknuepfteFolgeArtikelPositionID
        {
            get { return verknuepfteFolgeArtikelPositionID; }
            set { verknuepfteFolgeArtikelPositionID = value; }
        }

        /// <summary> Zugewiesene Verknüpfte Position </summary>
        public virtual int VerknuepftePositionID
        {
            get { return VerknuepfteFolgeArtikelPositionID; }
        }

        public virtual FolgeArtikelPosition VerknuepfteFolgeArtikelPosition
        {
            get
            {
                // The position is loaded lazily from its ID against the same document and cached.
                // Changing only the ID field afterwards does not reload the object, because the
                // cache is already filled.
                if (verknuepfteFolgeArtikelPosition == null && verknuepfteFolgeArtikelPositionID != 0)
                    verknuepfteFolgeArtikelPosition = new FolgeArtikelPosition(Beleg, verknuepfteFolgeArtikelPositionID);
                return verknuepfteFolgeArtikelPosition;
            }
            // Keeps the ID field in step with the assigned object, using GetNullSafeID so that a
            // null assignment also sets the ID.
            set { verknuepfteFolgeArtikelPosition = value; verknuepfteFolgeArtikelPositionID = DatensatzToolkit.GetNullSafeID(verknuepfteFolgeArtikelPosition); }
        }

        /// <summary> Zugewiesene Verknüpfte Position </summary>
        public virtual IArtikelPosition VerknuepftePosition
        {
            get { return VerknuepfteFolgeArtikelPosition; }
        }

        #endregion

        public virtual void BelegAbhängigeWerteLaden(IBeleg Beleg)
        {
            // The tax key is resolved from the stored stSchlID through the passed document before
            // the order position loads its own document-dependent values.
            steuerschlüssel = Beleg.SteuerschlüsselTest(stSchlID);

            BestellungsPosition.BelegAbhängigeWerteLaden(Beleg);
        }

        public virtual long BelegBelegNummerQuickLoad(out ZephirDate Datum)
        {
            // Datum is set before the query, so it stays null when no row is found.
            Datum = null;

            // Reads the number and outgoing date of the purchase document that owns this position
            // row in a single query. It returns 0 when the row does not exist.
            using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT b.DateAusgang,b.belegnummer FROM einkaufbeleg b " +
                                                            "JOIN einkaufartikelpositionen e ON e.BelegID=b.BelegID " +
                                                            "WHERE EinkaufArtikelPositionenID=" + id))
            {
                if (dr.Read())
                {
                    Datum = dr.GetZephirDate("DateAusgang");
                    return dr.GetInt64("belegnummer");
                }
            }
            return 0;
        }

        public virtual WertEinheit BerechneStücklistenGewicht(WaWi.Stückliste.Stückliste Stücklisten, decimal Menge)
        {
            // Ignores both arguments and always returns the same fixed WertEinheit.
            return WertEinheit.GetWertEinheit(0, 19);
        }

        /// <summary>
        /// Builds gaebKorrekurText, which lists the position price, the earlier ABR/TSR amounts and
        /// the remaining value. The method itself always returns 0.
        /// </summary>
        private decimal Calc_GAEB_Korrektur(bool NeuePosition)
        {
            decimal v_abrsum = 0;
            var abrtext = "";

            gaebKorrekurText = "";

            var eTypSchluessel = beleg.TypSchlüssel;

            // The query result is cached on the document in zdtGEAB, so all positions of the same
            // document share one load.
            var ds = ((BelegBase)Beleg).zdtGEAB;

            // The table is loaded only when it is not cached yet, the document is an invoice and
            // its type key is GAEB_Rechnung or GAEB_Teilrechnung. In every other case ds stays
            // null and the sum stays 0.
            if ((ds == null) && (beleg.BelegTyp == BelegTyp.Rechnung))
            {
                if ((eTypSchluessel == TypSchlüssel.GAEB_Rechnung) ||
                    (eTypSchluessel == TypSchlüssel.GAEB_Teilrechnung))
                {
                    // Selects every invoice position that refers to the same order and has a type
                    // key in abr_tsr, ordered by BelegID so that the loop sees the documents in
                    // that order.
                    ds = new ZephirDataTable(dbConn, "SELECT b.BestellungArtikelPositionenID" +
                                            ",e1.EinkaufArtikelPositionenID"+
                                            ",e1.fpGesamtpreis,e1.fpRohertrag" +
                                            ",eb1.BelegID,eb1.BelegNummer" +
                                            ",eb1.dateErstellung,eb1.eTypSchluessel" +
                                          " FROM bestellungartikelpositionen b" +
                                          " JOIN einkaufartikelpositionen e1 ON e1.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID" +
                                          " JOIN einkaufbeleg eb1 ON eb1.BelegID=e1.BelegID" +
                                         string.Format(" WHERE b.BestellungID={0}", BestellungsPosition.BelegID) +
                                         string.Format(" AND eb1.Belegtyp={0}", (int)BelegTyp.Rechnung) +
                                         " AND eb1.eTypSchluessel IN" + BelegBase.abr_tsr +
                                         " ORDER BY BelegID");
                    ((BelegBase)Beleg).zdtGEAB = ds;
                }
            }

            if (ds != null)
            {
                ds.First();
                while (!ds.EOF)
                {
                    // Only rows for this position's order position are counted.
                    if (ds.GetInt32("BestellungArtikelPositionenID") == bestellungsPositionID)
                    {
                        var ets = ds.GetInt32("eTypSchluessel");
                        // A row with eTypSchluessel 1 from this document ends the scan. One from
                        // another document clears the running sum and text, so only rows after the
                        // last such row count. On GAEB invoices that row itself is skipped. For
                        // example, rows 50 (type 3), 40 (type 1, other document), 30 (type 3) and
                        // then this document's type-1 row give a sum of 30 on a GAEB invoice.
                        if (ets == 1)
                        {
                            if (ds.GetInt32("BelegID") == belegID)
                                break;
                            v_abrsum = 0;
                            abrtext = "";
                            if ((eTypSchluessel == TypSchlüssel.GAEB_Rechnung) ||
                                (eTypSchluessel == TypSchlüssel.GAEB_Teilrechnung))
                            {
                                // Advances before continue; otherwise the loop would read the same
                                // row forever.
                                ds.Next();
                                continue;
                            }
                        }
                        v_abrsum += ds.GetDecimal("fpGesamtpreis");
                        // Type 3 rows are labelled ABR and all other counted rows TSR. Each line
                        // shows the document number and the amount as a negative value.
                        abrtext += (ets == 3 ? Sprachtools.Translate("ABR") : Sprachtools.Translate("TSR")) + " " + ds.GetString("BelegNummer") + "\t\t-" + ds.GetDecimal("fpGesamtpreis").ToString("n2") + "\r\n";
                    }
                    ds.Next();
                }
            }

            decimal thisPositionspreis = GesamtPreis;
            // The text puts the position price first, then the subtracted lines, a rule of 31
            // dashes and the remaining value. For example, a price of 100 with a sum of 30 shows a
            // Restwert of 70.00.
            gaebKorrekurText = Sprachtools.Translate("Positionspreis") + "\t" + thisPositionspreis.ToString("n2") + "\r\n" +
                               abrtext + "".PadLeft(31, '-') + "\r\n" +
                               Sprachtools.Translate("Restwert") + "\t\t" + (thisPositionspreis - v_abrsum).ToString("n2");
            return 0;
        }

        public virtual int[] ConstraintFeAuftragBelegZuordnungIDs()
        {
            return new int[0];
        }

        public virtual int ConstraintFremdleistungID()
        {
            // Finds the Fremdleistung linked to this position's order position. It reads ID, so it
            // throws for a position that has not been saved yet.
            object flid = dbConn.getScalar("SELECT FlID FROM fremdleistung fl" +
                           " JOIN bestellungartikelpositionen bap ON fl.bapid=bap.bestellungartikelpositionenid" +
                           " LEFT JOIN einkaufartikelpositionen eap ON eap.bestellungartikelpositionenid=bap.bestellungartikelpositionenid" +
                           " WHERE eap.Einkaufartikelpositionenid=" + ID);
            // Returns 0 when the query yields no row.
            return flid != null ? Convert.ToInt32(flid) : 0;
        }

        public virtual int ConstraintPreisanfrageFremdleistungID()
        {
            return 0;
        }

        public void Delete()
        {
            // Default deletion: reset stock, not part of deleting the whole document, and PPS
            // constraints respected.
            Delete(true, false, false);
        }

        public virtual void Delete(bool Bestand_zurücksetzen, bool DeletingBeleg, bool IgnorePPSconstraints)
        {
            IDbTransaction dbTrans = null;
            try
            {
                // All database changes below share this transaction. wirdGelöscht marks the
                // deletion in progress for the whole call and is cleared again in finally.
                dbTrans = dbConn.BeginTransaction();
                wirdGelöscht = true;
                // The stock-booked state is taken before LagerUpdatenRückgängig reverses the stock
                // further down.
                bool lagerbewegungenErstellt = Lagerbebucht;
                var art = Artikel;
                if (VerknuepfteFolgeArtikelPosition != null)
                {
                    // The linked position is deleted through its instance in the document's list,
                    // matched by ID, so that the list entry is removed. It gets the same flags and
                    // runs in the same transaction.
                    foreach (FolgeArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        if (pos.ID == VerknuepfteFolgeArtikelPosition.ID)
                        {
                            pos.Delete(Bestand_zurücksetzen, DeletingBeleg, IgnorePPSconstraints);
                            break;
                        }
                    }
                }

                if (PositionsTyp == PositionsTyp.ArtikelHH)
                {
                    IPosition vorgängerPosition = beleg.GetVerknüpftePosition(this);
                    if (vorgängerPosition != null)
                    {
                        var fp = (FolgeArtikelPosition)vorgängerPosition;
                        // Unless the predecessor's article manages numbers in the warehouse, all
                        // of the predecessor's individual objects are deleted. They are copied
                        // into a list first so that deleting them does not change the collection
                        // being enumerated.
                        if (!fp.Artikel.NummernverwaltungInLager)
                        {
                            var objektList = new List<IPositionsEinzelObjekt>();

                            foreach (IPositionsEinzelObjekt einzelObjekt in fp.EinzelObjekte)
                                objektList.Add(einzelObjekt);

                            foreach (IPositionsEinzelObjekt einzelObjekt in objektList)
                                einzelObjekt.Delete();
                        }
                        // Clears the predecessor's link to this position after its objects have
                        // been handled.
                        fp.ResetVerknüpftePosition();
                    }
                }

                bool bestandsführung = (ausgangslager != null || zielLager != null);

                // Stock handling applies only to bills of material and to articles whose basis
                // article keeps stock. All other positions never reset stock, whatever the caller
                // passed.
                if (Stückliste != null || (art != null && art.BasisArtikel != null && art.BasisArtikel.Bestandführung))
                {
                    bestandsführung = true;
                    // When stock was booked and is meant to stay, the deletion is recorded under
                    // "Lagerpflege" with the article or bill of material and the quantity. The
                    // history is saved immediately.
                    if (lagerbewegungenErstellt && !Bestand_zurücksetzen)
                    {
                        if (art != null)
                        {
                            beleg.History.LogItemGelöscht(Sprachtools.Translate("Lagerpflege"),
                                                            string.Format(
                                                                "(" + Sprachtools.Translate("Artikel:") + " {0}/{1}, " + Sprachtools.Translate("Menge:") + " {2} {3})",
                                                                art.Artikelnummer, art.Bezeichnung, Menge, WaWiEinheit.Bezeichnung));
                            beleg.History.Save();
                        }
                        else if (Stückliste != null)
                        {
                            beleg.History.LogItemGelöscht(Sprachtools.Translate("Lagerpflege"),
                                                            string.Format(
                                                                "(" + Sprachtools.Translate("Stückliste:") + " {0}, " + Sprachtools.Translate("Menge:") + " {1} {2})",
                                                                Stückliste, Menge, WaWiEinheit.Bezeichnung));
                            beleg.History.Save();
                        }
                    }
                }
                else
                {
                    bestandsführung = false;
                }

                // Resets stock only when the caller asked for it and stock handling applies.
                Bestand_zurücksetzen &= bestandsführung;

                // The predecessor is taken before the row is deleted, because it is still needed
                // for saving its objects and for the document check after the commit.
                var vp = VorgängerPosition;

                LagerUpdatenRückgängig(Bestand_zurücksetzen, true);

                try
                {
                    // Only saved positions touch the database; a new position is just removed from
                    // memory.
                    if (!isnew)
                    {
                        if (art != null && !art.BasisArtikel.Objektverwaltung)
                        {
                            bool changed = false;
                            // Walks backwards and deletes the predecessor object of each
                            // individual object. The predecessor's collection is saved only when
                            // at least one object was deleted.
                            for (int i = EinzelObjekte.Count - 1; i >= 0; i--)
                            {
                                var ps = EinzelObjekte[i].VorgängerObjekt as PositionsEinzelObjekt;
                                if (ps != null)
                                {
                                    changed = true;
                                    ps.Delete();
                                }
                            }
                            if (changed)
                                vp.EinzelObjekte.Save();
                        }
                        dbConn.nonquery($"DELETE FROM einkaufartikelpositionen WHERE EinkaufArtikelPositionenID={id}");
                        // After the row is gone, the transferred quantities on the source side are
                        // recalculated with the constraint flag passed through.
                        Mengenüberführung(false, IgnorePPSconstraints);
                    }
                    BelegHistoryHelper.ItemGelöscht(beleg, this);

                    var sp = GehörtZuSuperPosition;
                    // A position that has no super position, or is the only member of one, is
                    // removed from the document together with its delivery addresses, and the
                    // super position is released. Otherwise the position is removed only from the
                    // super position whose displayed number matches.
                    if (sp == null || sp.Count == 1)
                    {
                        beleg.ArtikelPositionen.Remove(this);
                        beleg.LieferanschriftenLöschen();
                        
                        sp?.Recyler();
                    }
                    else
                    {
                        string posnr = sp.BelegPositionsNummerAngezeigt;
                        foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                        {
                            if (pos is SuperPosition && pos.BelegPositionsNummerAngezeigt == posnr)
                            {
                                (pos as SuperPosition).Remove(this);
                                break;
                            }
                        }
                    }

                    beleg.SetModified();
                }
                catch (ZephirConstraintException)
                {
                    // A constraint violation is turned into a user message that the position is
                    // already used in a follow-up document. The outer catch rolls the transaction
                    // back.
                    throw new ApplicationException(Sprachtools.Translate("Die Position konnte nicht gelöscht werden, da sie bereits in einem Folgebeleg verwendet wird."));
                }

                if (beleg.BelegTyp == BelegTyp.Rechnung)
                {
                    // On invoices, the order position's invoiced quantity is compared with the
                    // summed fpMenge of all credit-note positions for the same order position, and
                    // GutschriftsWarnung is raised when the credit notes exceed it.
                    decimal gesamtInRechnungBestellung = BestellungsPosition.InRechnung;
                    decimal gesamtInRechnungEinkaufRech = Convert.ToDecimal(User.Current.Datenbankverbindung.getScalar("SELECT SUM(eap.fpMenge) FROM einkaufartikelpositionen eap JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID"
                        + " WHERE eb.BelegTyp=" + (int)BelegTyp.Gutschrift + " AND"
                        + " eap.BestellungArtikelPositionenID=" + bestellungsPositionID));

                    if (gesamtInRechnungBestellung < gesamtInRechnungEinkaufRech)
                        Belegüberführung.GutschriftsWarnung(beleg.BelegTyp, gesamtInRechnungBestellung, gesamtInRechnungEinkaufRech);
                }

                // Committed before the document checks, so that the checks see the deletion.
                dbTrans.Commit();

                // When the whole document is being deleted, the checks are skipped. Otherwise the
                // order's document is checked, and the predecessor's document as well when it is a
                // different one.
                if (DeletingBeleg == false)
                {
                    var beleg1 = BestellungsPosition.Beleg as IBeleg;
                    beleg1.KomplettPrüfung();
                    var beleg2 = vp.Beleg;
                    if (beleg1.ID != beleg2.ID)
                        beleg2.KomplettPrüfung();
                }

                // Marked as deleted only after everything above has succeeded.
                deleted = true;
            }
            catch (Exception)
            {
                // Any failure rolls back the transaction, when it was started, and rethrows the
                // original exception.
                if (dbTrans != null)
                    dbTrans.Rollback();
                throw;
            }
            finally
            {
                wirdGelöscht = false;
            }
        }

        public virtual void DemandTeilabrufMenge(decimal Abrufmenge)
        {
            // Forwards the requested quantity to the order position.
            BestellungsPosition.DemandTeilabrufMenge(Abrufmenge);
        }

        public void Dispose()
        {
            Trace.WriteLine("DISPOSE FolgeArtPos", "><<°>");
            // Only drops the document reference and the key fields in memory; no database row is
            // changed.
            disposed_ = true;
            beleg = null;
            this.bestellungsPositionID = 0;
            this.vorgängerPositionID = 0;
        }

        private void Einlagern_2T_rdy_LP(List<ArtikelObjekt> AO_List, Option Option, int EkfID)
        {
            Geschäftspartner.Geschäftspartner geschäftspartner = beleg.Geschäftspartner;
            // One movement object and the document's business partner are shared by every object
            // stored in this call.
            Bewegungsobjekt bewegungsObjekt = GetBewegungsObjekt();
            foreach (ArtikelObjekt ao in AO_List)
            {
                // The purchase-factor ID is set on the objects only for the option
                // SollEinbuchungEK2aBuchen. Every other option keeps their existing EKFaktorID.
                if (Option == Option.SollEinbuchungEK2aBuchen)
                    ao.EKFaktorID = EkfID;
                Lagerverwaltung.Ein_lagern_AO(ao, null, bewegungsObjekt, geschäftspartner, Option, false);
            }
        }
    }
}
