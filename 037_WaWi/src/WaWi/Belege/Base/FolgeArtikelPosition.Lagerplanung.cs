/*
 * Handles stock planning for a follow-up article position whose rows live in the
 * einkaufartikelpositionen table. It reads follow-up document rows for a grid, walks the
 * predecessor chain to the first position that is not a FolgeArtikelPosition, works out the
 * EK-to-PPS unit factor and computes delivery and transfer quantities, mostly by passing the work
 * to the order position (BestellungsPosition). Planning calls go into this position's own
 * LagerplanungsListe for return orders, or else onto the order position or the article object's
 * planning object, with the document and position ID chosen by document type and consignment
 * flags. Insert sets id, and the id-based queries such as GetFaktorEkZuPPS read it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Belege.Base
{
    public partial class FolgeArtikelPosition : IArtikelPosition, ILagerplanung
    {
        /// <summary>
        /// Liefert die Liste der zur Füllung des Grids notwendigen Informationen zurück.
        /// </summary>
        /// <param name="EinkaufsArtikelPositionsID"></param>
        /// <returns>[Beleg (aber schon analysiert mit Belegtyp und Nummer und dem gelieferten Datum);Position;Menge;ArtikelBezeichnung]</returns>
        public virtual string[,] FolgeBelegPosInfo(int EinkaufsArtikelPositionsID, BelegTyp BTyp)
        {
            string[,] strInfo;
            // Builds a numeric format string from the configured quantity decimals, for example 2
            // gives "n2", so 1234.5 prints as "1,234.50" in an English culture.
            string strQty = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString();
            // Counts the direct successors of the given position, meaning purchase positions whose
            // VorgaengerPositionID points at it; the count fixes the first dimension of the result
            // array.
            int lngCountItems =
                Convert.ToInt32(dbConn.getScalar(
                    "SELECT COUNT(*) FROM einkaufartikelpositionen e JOIN einkaufbeleg b ON b.BelegID=e.BelegID WHERE VorgaengerPositionID=" +
                    EinkaufsArtikelPositionsID.ToString(), new Parameter[] { }));
            if (lngCountItems > 0)
            {
                // Each row has five columns: 0 document text, 1 position number, 2 quantity with
                // unit, 3 article text, 4 BelegID as a string.
                strInfo = new string[lngCountItems, 5];

                // ELT picks the unit text by eEinheitModus, where 1 gives the symbol, 2 the name
                // and 3 the plural name; for any other mode ELT yields NULL and IFNULL falls back
                // to the symbol.
                string strSQl =
                    "SELECT e.fpMenge,IFNULL(ELT(p.eEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aEinheit,b.BelegNummer,b.BelegTyp,b.dateErstellung,e.aBelegpositionsNummer,p.aBez1,e.BelegID FROM einkaufartikelpositionen e JOIN einkaufbeleg b ON b.BelegID=e.BelegID JOIN bestellungartikelpositionen p ON p.BestellungartikelPositionenID=e.BestellungartikelPositionenID LEFT JOIN einkauffaktor ekf ON ekf.EkFaktorID=p.EkFaktorID JOIN ppseinheit eh ON eh.EinheitID=ekf.EkEinheitID WHERE VorgaengerPositionID=" +
                    EinkaufsArtikelPositionsID.ToString();
                using (IDataReaderEx r = dbConn.getResultReaderEx(strSQl, new Parameter[] { }))
                {
                    int id = 0;
                    while (r.Read())
                    {
                        // Formats as type name, document number and creation date through the
                        // translatable pattern "{0} {1} vom {2}".
                        strInfo[id, 0] =
                            Sprachtools.Translate("{0} {1} vom {2}", new object[]
                                {
                                    ((BelegTyp) r.GetInt32("BelegTyp")).TypName(), r.GetInt64("Belegnummer").ToString(),
                                    r.GetDateTime("dateErstellung").ToShortDateString()
                                });
                        strInfo[id, 1] = r.GetNullsafeString("aBelegpositionsNummer");
                        // The unit text is passed to ZJson with the current user's ISO 639-2/B
                        // language code, and its GetString result is appended after the formatted
                        // quantity.
                        strInfo[id, 2] = r.GetNullsafeDecimal("fpMenge").ToString(strQty) + " " +
                                         new ZJson(User.Current.ISO639_2B, r.GetNullsafeString("aEinheit")).GetString();
                        strInfo[id, 3] = r.GetNullsafeString("aBez1");
                        strInfo[id, 4] = r.GetNullsafeString("BelegID");

                        // Row index into strInfo; it advances once per reader row.
                        id++;
                    }
                }
            }
            else
            {
                // With no direct successors, only EAuftrag_Service and VAuftrag look further, at
                // purchase positions that share this position's order position and have no
                // predecessor at all; every other type returns null.
                if (BTyp == BelegTyp.EAuftrag_Service || BTyp == BelegTyp.VAuftrag)
                {
                    lngCountItems =
                        Convert.ToInt32(dbConn.getScalar(
                            "SELECT COUNT(*) FROM einkaufartikelpositionen e JOIN einkaufbeleg b ON b.BelegID=e.BelegID WHERE e.VorgaengerPositionID IS NULL AND e.BestellungartikelpositionenID=" +
                            BestellungsPositionID.ToString(), new Parameter[] { }));
                    if (lngCountItems > 0)
                    {
                        strInfo = new string[lngCountItems, 5];

                        string strSQl =
                            "SELECT e.fpMenge,IFNULL(ELT(p.eEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aEinheit,b.BelegNummer,b.BelegTyp,b.dateErstellung,e.aBelegpositionsNummer,p.aBez1,e.BelegID FROM einkaufartikelpositionen e JOIN einkaufbeleg b ON b.BelegID=e.BelegID JOIN bestellungartikelpositionen p ON p.BestellungartikelPositionenID=e.BestellungartikelPositionenID LEFT JOIN einkauffaktor ekf ON ekf.EkFaktorID=p.EkFaktorID JOIN ppseinheit eh ON eh.EinheitID=ekf.EkEinheitID WHERE e.VorgaengerPositionID IS NULL AND e.BestellungartikelPositionenID=" +
                            BestellungsPositionID.ToString();
                        using (IDataReaderEx r = dbConn.getResultReaderEx(strSQl, new Parameter[] { }))
                        {
                            int id = 0;
                            while (r.Read())
                            {
                                // Unlike the first branch, the type text here comes from the
                                // enum's ToString() rather than TypName().
                                strInfo[id, 0] =
                                    Sprachtools.Translate("{0} {1} vom {2}", new object[]
                                        {
                                            ((BelegTyp) r.GetInt32("BelegTyp")).ToString(), r.GetInt64("Belegnummer").ToString(),
                                            r.GetDateTime("dateErstellung").ToShortDateString()
                                        });
                                strInfo[id, 1] = r.GetNullsafeString("aBelegpositionsNummer");
                                strInfo[id, 2] = r.GetNullsafeDecimal("fpMenge").ToString(strQty) + " " +
                                                 new ZJson(User.Current.ISO639_2B, r.GetNullsafeString("aEinheit"))
                                                     .GetString();
                                strInfo[id, 3] = r.GetNullsafeString("aBez1");
                                strInfo[id, 4] = r.GetNullsafeString("BelegID");

                                id++;
                            }
                        }
                    }
                    else
                    {
                        // Null rather than an empty array tells the caller that nothing was found.
                        strInfo = null;
                    }
                }
                else
                {
                    strInfo = null;
                }
            }
            // Callers must handle null, which comes back whenever neither query finds rows.
            return strInfo;
        }

        /// <summary>
        /// Gibt den Lagerplatz der Bestellungsposition zurück.
        /// </summary>
        /// <returns>Die LagerPlatz der Bestellungsposition.</returns>
        internal LagerPlatz GetBestellungsPosLager(bool Ziellager)
        {
            // Skips over every FolgeArtikelPosition in the chain and stops at the first
            // predecessor of any other type, so for A <- F1 <- F2 a call on F2 returns A's
            // location.
            IArtikelPosition artikelposition = this.VorgängerPosition;
            while (artikelposition != null)
            {
                if (artikelposition is FolgeArtikelPosition)
                {
                    artikelposition = (artikelposition as FolgeArtikelPosition).VorgängerPosition;
                }
                else
                {
                    // Ziellager false selects the source location and true the target location of
                    // that first position.
                    if (!Ziellager)
                    {
                        return artikelposition.Ausgangslager;
                    }
                    else
                    {
                        return artikelposition.ZielLager;
                    }
                }
            }
            // Reached only when the chain ends before it finds a position that is not a
            // FolgeArtikelPosition.
            return null;
        }

        /// <summary>
        /// Liefert das Bewegungsobjekt dieser Position.
        /// </summary>
        /// <returns>Bewegungsobjekt</returns>
        private Bewegungsobjekt GetBewegungsObjekt()
        {
            // The movement object comes from the owning document; only the deletion flag is taken
            // from this position.
            Bewegungsobjekt bewegungsobjekt = beleg.GetBewegungsObjekt(null);
            bewegungsobjekt.WirdGelöscht = wirdGelöscht;

            return bewegungsobjekt;
        }

        /// <summary>
        /// Liefert den Faktor zwischen EK und PPS zurück.
        /// </summary>
        /// <returns>Den Faktor zwischen EK und PPS.</returns>
        public virtual decimal GetFaktorEkZuPPS()
        {
            // A positive cached value skips both queries; this method only reads getFaktorEkZuPPS
            // and never stores its result there.
            if (getFaktorEkZuPPS > 0)
            {
                return getFaktorEkZuPPS;
            }
            // First try: the EK factor comes from the supplier article master linked to the order
            // position, and the VK-to-PPS factor from the base article reached through the
            // variant, which may be missing because of the LEFT JOINs.
            using (IDataReaderEx r = dbConn.getResultReaderEx(
                            "SELECT b.fpFaktorVKzuPPS,e.fpFaktorEkZuVk,e.bFaktorVkZuEk FROM einkaufartikelpositionen eap " +
                            " JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID" +
                            " JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=bap.lieferantenartikelstammid " +
                            " LEFT JOIN varianten v ON l.variantenid=v.variantenid " +
                            " LEFT JOIN basisartikel b ON b.basisartikelid=v.basisartikelid " +
                            " JOIN einkauffaktor e ON e.EKFaktorID=l.EKFaktorID" +
                            " WHERE eap.EinkaufArtikelPositionenID=" + id.ToString(), new Parameter[] { }))
            {
                if (r.Read())
                {
                    // A NULL bFaktorVkZuEk counts as not inverted.
                    bool blnFaktorInvertiert = false;
                    if (!r.IsDBNull("bFaktorVkZuEk"))
                    {
                        blnFaktorInvertiert = r.GetBoolean("bFaktorVkZuEk");
                    }
                    decimal fpFaktorEkZuVk = r.GetNullsafeDecimal("fpFaktorEkZuVk");
                    // A missing or zero EK-to-VK factor becomes 1; otherwise an inverted factor is
                    // replaced by its reciprocal, so 4 becomes 0.25.
                    if (fpFaktorEkZuVk == 0)
                    {
                        fpFaktorEkZuVk = 1;
                    }
                    else if (blnFaktorInvertiert)
                    {
                        fpFaktorEkZuVk = 1 / fpFaktorEkZuVk;
                    }
                    decimal fpFaktorVKzuPPS = r.GetNullsafeDecimal("fpFaktorVKzuPPS");
                    // A zero VK-to-PPS factor means only the EK-to-VK factor applies; otherwise
                    // the two multiply, so 0.25 times 10 gives 2.5.
                    if (fpFaktorVKzuPPS == 0)
                    {
                        return fpFaktorEkZuVk;
                    }
                    return fpFaktorEkZuVk * fpFaktorVKzuPPS;
                }
            }
            // Second try, used only when the first query returns no row: the factor comes from the
            // base article of the order position's variant, and only for variant IDs above 1.
            using (IDataReaderEx r = dbConn.getResultReaderEx(
                            "SELECT b.fpFaktorVKzuPPS,e.fpFaktorEkZuVk,e.bFaktorVkZuEk FROM einkaufartikelpositionen eap " +
                            " JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID" +
                            " JOIN varianten v ON bap.artikelid=v.variantenid AND v.variantenid>1 " +
                            " JOIN basisartikel b ON b.basisartikelid=v.basisartikelid " +
                            " JOIN einkauffaktor e ON e.EKFaktorID=b.EKFaktorID" +
                            " WHERE eap.EinkaufArtikelPositionenID=" + id.ToString(), new Parameter[] { }))
            {
                if (r.Read())
                {
                    bool blnFaktorInvertiert = false;
                    if (!r.IsDBNull("bFaktorVkZuEk"))
                    {
                        blnFaktorInvertiert = r.GetBoolean("bFaktorVkZuEk");
                    }
                    decimal fpFaktorEkZuVk = r.GetNullsafeDecimal("fpFaktorEkZuVk");
                    if (fpFaktorEkZuVk == 0)
                    {
                        fpFaktorEkZuVk = 1;
                    }
                    else if (blnFaktorInvertiert)
                    {
                        fpFaktorEkZuVk = 1 / fpFaktorEkZuVk;
                    }
                    decimal fpFaktorVKzuPPS = r.GetNullsafeDecimal("fpFaktorVKzuPPS");
                    if (fpFaktorVKzuPPS == 0)
                    {
                        return fpFaktorEkZuVk;
                    }
                    return fpFaktorEkZuVk * fpFaktorVKzuPPS;
                }
            }
            // With no row from either query the factor defaults to 1, so quantities are left
            // unchanged.
            return 1;
        }

        /// <summary>
        /// Durchsucht alle anderen ArtikelPositionen nach deren ID.
        /// </summary>
        /// <param name="Referenz">Die Position um deren FolgeverarbeitungsPositionen es geht</param>
        /// <returns>Liste mit den BasisArtikelPositionen</returns>
        public virtual List<BasisArtikelPosition> GetFolgeverarbeitungsPositionen(IArtikelPosition Referenz)
        {
            // A BasisArtikelPosition supplies its own list; the scan below is only for other
            // IArtikelPosition types.
            if (Referenz is BasisArtikelPosition)
            {
                return (Referenz as BasisArtikelPosition).GetFolgeverarbeitungsPositionen();
            }
            else
            {
                List<BasisArtikelPosition> intElemente = new List<BasisArtikelPosition>();
                // If the reference's order position is itself a raw-material surcharge, there are
                // no children to find and the list stays empty.
                if (Referenz.BestellungsPosition.FolgeverarbeitungsTyp != FolgeverarbeitungsTyp.Rohstoffaufpreis)
                {
                    foreach (IArtikelPosition artpos in Referenz.Beleg.ArtikelPositionen)
                    {
                        BasisArtikelPosition ap = artpos as BasisArtikelPosition;
                        if (ap != null)
                        {
                            // Matches children by parent ID against this position's id, not the
                            // reference's, and keeps only raw-material surcharge positions.
                            if (ap.FolgeverarbeitungsParentID == this.id && ap.FolgeverarbeitungsTyp == FolgeverarbeitungsTyp.Rohstoffaufpreis)
                            {
                                intElemente.Add(ap);
                            }
                        }
                    }
                }
                return intElemente;
            }
        }

        /// <summary>
        /// Liefert die maximale Objektmenge für das Umbuchen zurück.
        /// </summary>
        /// <returns>Die Menge, die für das Umbuchen mehrerer Lieferungsobjekte von einem Lager in ein anderes maximal möglich ist.</returns>
        public virtual decimal GetMaximaleObjektMengeUmrechnung()
        {
            decimal interim = 0;
            // A quantity entered in the sales unit is taken as it is; otherwise it is converted
            // with the EK-to-stock factor, so 3 times 2.5 gives 7.5.
            if (bVerkaufseinheitAusgewählt)
            {
                interim = this.menge;
            }
            else
            {
                interim = this.menge * this.FaktorEkZuLagerZurBerechnung;
            }
            // The toolkit then adjusts the converted quantity for rounding between EK and stock
            // units before the final rounding.
            interim = PositionsToolkit.RundungsMengeEkZuLagerKorrigiert(this, interim);
            if (this.SerialBehandlung != SerialBehandlung.Manuell)
            {
                // Whole objects are needed here; Math.Round uses banker's rounding, so 7.5 becomes
                // 8 but 6.5 becomes 6.
                return Math.Round(interim);
            }
            else
            {
                //ein manueller Serialartikel wird allerdings normal gerundet
                return Math.Round(interim, einr.MengenangabenNKS);
            }
        }

        /// <summary>
        /// Ermittelt die maximal lieferbare Menge einer Lieferung anhand der BestellungsPosition.
        /// </summary>
        /// <param name="Typ">Der LieferbarkeitsTyp der Methode.</param>
        /// <returns>Die maximal lieferbare Menge.</returns>
        public virtual decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ)
        {
            // Calls the three-argument overload with warnings off and negatively allowed articles
            // counted as deliverable, so an override of that overload also changes this one.
            return GetMaxLieferMenge(Typ, false, true);
        }

        /// <summary>
        /// Ermittelt die maximal lieferbare Menge einer Lieferung anhand der BestellungsPosition.
        /// Es wird der Restbedarf des Beleges mehrmals durchlaufen, bis dieser null erreicht hat.
        /// </summary>
        /// <param name="Typ">Der LieferbarkeitsTyp der Methode.</param>
        /// <param name="Benötigt">Die Restmenge des derzeitigen Beleges.</param>
        /// <returns>Die maximal lieferbare Menge.</returns>
        public virtual decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, decimal Benötigt)
        {
            // Goes straight to the order position and does not pass through this class's
            // four-argument overload.
            return BestellungsPosition.GetMaxLieferMenge(Typ, false, true, Benötigt);
        }

        /// <summary>
        /// Ermittelt die maximal lieferbare Menge einer Lieferung anhand der BestellungsPosition.
        /// </summary>
        /// <param name="Typ">Der LieferbarkeitsTyp der Methode.</param>
        /// <param name="WarnungenAnzeigen">Gibt an, ob eine Warnungen angezeigt werden.</param>
        /// <param name="NegativZulässigeAlsLieferbarAnzeigen">Gibt an, ob ein als negativ zulässig angezeigter Artikel als lieferbar gilt.</param>
        /// <returns>Die maximal lieferbare Menge.</returns>
        public virtual decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, bool WarnungenAnzeigen, bool NegativZulässigeAlsLieferbarAnzeigen)
        {
            // A set-up document (Rüstbeleg) uses this position as the reference; any other type
            // uses the reference position found for it. Stock keeping and the stock record always
            // come from the order position.
            return BasisArtikelPosition
                        .GetMaxLieferMenge(
                            Typ,
                            WarnungenAnzeigen,
                            NegativZulässigeAlsLieferbarAnzeigen,
                            BelegTypen.IstRüstbeleg(beleg.BelegTyp)
                                ? this
                                : BasisArtikelPosition.GetReferenzArtikelPosition(this),
                            BestellungsPosition.Bestandsführung,
                            BestellungsPosition.LagerführungsDatensatz);
        }

        /// <summary>
        /// Ermittelt die maximal lieferbare Menge einer Lieferung anhand der BestellungsPosition.
        /// Es wird der Restbedarf des Beleges mehrmals durchlaufen, bis dieser null erreicht hat.
        /// </summary>
        /// <param name="Typ">Der LieferbarkeitsTyp der Methode.</param>
        /// <param name="WarnungenAnzeigen">Gibt an, ob eine Warnungen angezeigt werden.</param>
        /// <param name="NegativZulässigeAlsLieferbarAnzeigen">Gibt an, ob ein als negativ zulässig angezeigter Artikel als lieferbar gilt.</param>
        /// <param name="Benötigt">Die Restmenge des derzeitigen Beleges.</param>
        /// <returns>Die maximal lieferbare Menge.</returns>
        public virtual decimal GetMaxLieferMenge(LieferbarkeitsTyp Typ, bool WarnungenAnzeigen, bool NegativZulässigeAlsLieferbarAnzeigen, decimal Benötigt)
        {
            return BestellungsPosition.GetMaxLieferMenge(Typ, WarnungenAnzeigen, NegativZulässigeAlsLieferbarAnzeigen, Benötigt);
        }

        /// <summary>
        /// Returns the stored order position ID as the main document's position and the predecessor
        /// position ID as the follow-up's position; nothing is read from the database.
        /// </summary>
        public virtual void GetVorgängerPositionID(out int HauptBelegPositionID, out int FolgeBelegPositionID)
        {
            HauptBelegPositionID = this.bestellungsPositionID;
            FolgeBelegPositionID = this.vorgängerPositionID;
        }

        /// <summary>
        /// Speichert die FolgeArtikelPosition.
        /// </summary>
        private void Insert()
        {
            // The document is flagged as modified before the row is written, so the flag stays set
            // even if the insert throws.
            beleg.SetModified();

            // The source and the target location go to their own columns. The assigned key is
            // stored in id, so later queries that use id depend on this insert.
            this.id = dbConn.InsertValues_ID("einkaufartikelpositionen", new Parameter[]{
                new Parameter("BelegID", beleg.ID),
                new Parameter("BestellungArtikelPositionenID", DB_Connection.NullsafeInt(bestellungsPositionID)),
                new Parameter("VorgaengerPositionID", DB_Connection.NullsafeInt(vorgängerPositionID)),
                new Parameter("AusgangslagerplatzID", ausgangslager),
                new Parameter("LagerPlatzID", zielLager)});
        }

        /// <summary>
        /// Plant Lagerbewegungen.
        /// </summary>
        /// <param name="Typ">Die Art und Weise, wie die Lagerbewegung geplant werden soll.</param>
        /// <param name="Menge">Die Menge der zu bewegenden Artikel.</param>
        /// <param name="Datum">Das Datum, mit dem die Planung verknüpft wird. Beispiel: Liefertermin.</param>
        /// <param name="Beleg">Der Beleg, in dem die Planung vorgenommen wird.</param>
        /// <param name="PosID">Die ID der Position, in der die Planung vorgenommen wird.</param>
        /// <param name="ArtikelObjekt">Das ArtikelObjekt, auf welches sich die Planung beziehen soll.</param>
        /// <param name="Lager">Das Lager, auf welches sich die Planung beziehen soll.</param>
        /// <param name="Reservieren">Das Reservieren.</param>
        /// <param name="Option">Die Option.</param>
        public virtual void Lagerplanen(LagerplanungsTyp Typ, decimal Menge, DateTime Datum, IBeleg Beleg, int PosID, ArtikelObjekt ArtikelObjekt, LagerPlatz Lager, Option Option, bool Reservieren)
        {
            // Return orders keep their plans in this position's own LagerplanungsListe; every
            // other type hands the plan to the order position, where it is stored.
            if (BelegTypen.IstRetoureauftrag(Beleg.BelegTyp))
            {
                LagerplanungHelper.Lagerplanen(LagerplanungsListe, Typ, Menge, Datum, Beleg, PosID, ArtikelObjekt, Lager, Option, Reservieren);
            }
            else
            {
                BestellungsPosition.Lagerplanen(Typ, Menge, Datum, Beleg, PosID, ArtikelObjekt, Lager, Option, Reservieren);
            }
        }

        /// <summary>
        /// Bucht diese FolgeArtikelPosition in das/die LagerObjekt(e) um bzw. aus.
        /// </summary>
        /// <param name="Planung">Wenn true wird noch nicht gelagert, sondern nur nach Möglichkeit eine Planung erzeugt.</param>
        public virtual void Lagerplanung_buchen(bool Planung)
        {
            // The serial check always runs first, even when the booking is then refused.
            Belege.SerialTest(this);

            // Booking is refused only while stock is kept, the predecessor is not yet booked and
            // it has a target location; a predecessor without a target location does not block.
            if (BestellungsPosition.Bestandsführung && !this.VorgängerPosition.Lagerbebucht
                && this.VorgängerPosition.ZielLager != null)
            {
                //die Lagerbebuchung des Vorgängers muss erst vorgenommen werden!
                ZephirEvents.Notification(Sprachtools.Translate("Sie müssen erst die Lagerbebuchung im Vorgängerbeleg vornehmen, bevor Sie in diesen Beleg eine Lagerbebuchung vornehmen können."));
                return;
            }
            // Planung is passed on unchanged, so true only creates plans and false books stock.
            LagerUpdaten(Planung);
        }

        /// <summary>
        /// Erstellt eine Lagerplanung für das Lagerobjekt in der Methode.
        /// </summary>
        /// <param name="AO">Artikelobjekt für welches Lagerbewegungen geplant werden sollen.</param>
        /// <param name="Typ">Typ der Planung - wird für Reservierungen verwendet, andernfalls ist die Option Normal.</param>
        public virtual void Lagerplanung_Erstellen_2T_rdy(ArtikelObjekt AO, LagerplanungsTyp Typ)
        {
            IBeleg apBeleg;
            int apID;
            IArtikelPosition VP = VorgängerPosition;
            BasisArtikelPosition BP = BestellungsPosition;
            // Three paths: return orders plan into the local list, production supplier orders and
            // VReturn plan against the predecessor's document, and all other types plan against
            // the order position's or the predecessor's document.
            if (BelegTypen.IstRetoureauftrag(beleg.BelegTyp))
            {
                // An order-type position whose article object has a planning object plans there
                // directly, under this document and this position's ID.
                if (PositionsTyp == PositionsTyp.Bestellung && AO.LagerplanungsObjekt != null) //[REF-ZID: 4999]
                {
                    AO.LagerplanungsObjekt.Lagerplanen(Typ, AO.Menge, MappedLieferfrist.Date, beleg, ID, AO, AO.LagerPlatz, WaWi.Artikel.Lagerverwaltung.Option.Normal, PositionReservieren);
                }
                else
                {
                    // The consignment flag must match the document's side, purchase consignment on
                    // a purchase document or sales consignment on a sales document.
                    if ((EinkaufKonsignation && BelegTypen.IsEinkaufbeleg(beleg.BelegTyp)) || (VerkaufKonsignation && BelegTypen.IsVerkaufbeleg(beleg.BelegTyp)))
                    {
                        // While the document is being deleted, the plan goes to the predecessor's
                        // document; in both cases it is keyed by the order position's ID.
                        if (beleglöschen)
                        {
                            apBeleg = VP.Beleg;
                            apID = apID = BP.ID;
                        }
                        else
                        {
                            apBeleg = beleg;
                            apID = BP.ID;
                        }
                    }
                    else
                    {
                        apBeleg = beleg;
                        // Outside the matching-side case, any consignment flag still keys the plan
                        // by the order position's ID; without consignment, this position's own ID
                        // is used.
                        if (EinkaufKonsignation || VerkaufKonsignation)
                        {
                            apID = BP.ID;
                        }
                        else
                        {
                            apID = ID;
                        }
                    }
                    LagerplanungHelper.Lagerplanen(LagerplanungsListe, Typ, AO.Menge, MappedLieferfrist.Date, apBeleg, apID, AO, AO.LagerPlatz, Option.Normal, PositionReservieren);
                }
            }
            else if (beleg.BelegTyp == BelegTyp.Produktionslieferantenauftrag || beleg.BelegTyp == BelegTyp.VReturn)
            {
                if (PositionsTyp == PositionsTyp.Bestellung && AO.LagerplanungsObjekt != null) //[REF-ZID: 4999]
                {
                    AO.LagerplanungsObjekt.Lagerplanen(Typ, AO.Menge, this.MappedLieferfrist.Date, VP.Beleg, vorgängerPositionID, AO, AO.LagerPlatz, Option.Normal, PositionReservieren);
                }
                else
                {
                    // Uses the predecessor ID unless a consignment flag is set or that ID is
                    // invalid, in which case the order position ID is used. The source location is
                    // used only when it is the default supplier-consignment location, otherwise
                    // the article object's location.
                    LagerplanungHelper.Lagerplanen(LagerplanungsListe, Typ, AO.Menge, this.MappedLieferfrist.Date, VP.Beleg, VerkaufKonsignation || EinkaufKonsignation || !DatensatzToolkit.IsValidID(vorgängerPositionID) ? (this.bestellungsPositionID) : vorgängerPositionID, AO, AO.UrsprungsLagerPlatz == LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager) ? AO.UrsprungsLagerPlatz : AO.LagerPlatz, Option.Normal, PositionReservieren);
                }
            }
            else
            {
                // Location order: the source location first; if it is null, the
                // predecessor-position location of a single-object stock item, else the article
                // object's location.
                LagerPlatz L = AO.UrsprungsLagerPlatz;
                if (L == null)
                {
                    L = AO.LagerObjekt is IPositionsEinzelObjekt_Ex ? (AO.LagerObjekt as IPositionsEinzelObjekt_Ex).LagerplatzVgPos : AO.LagerPlatz;
                }
                if (EinkaufKonsignation || VerkaufKonsignation)
                {
                    // With consignment, a source equal to the default goods-out location replaces
                    // the choice made so far.
                    if (AO.UrsprungsLagerPlatz == LagerManager.GetWarenausgangsLagerDefaultPlatz())
                    {
                        L = AO.UrsprungsLagerPlatz;
                    }
                }

                // A source at either default consignment location wins over everything before it,
                // since this check comes last.
                if (AO.UrsprungsLagerPlatz == LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager) ||
                    AO.UrsprungsLagerPlatz ==
                    LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager))
                {
                    L = AO.UrsprungsLagerPlatz;
                }
                // Without an order position nothing is planned on this path.
                if (BP != null)
                {
                    if (BelegTypen.IstRüstbeleg(beleg.BelegTyp))
                    {
                        if (EinkaufKonsignation || VerkaufKonsignation)
                        {
                            apBeleg = BP.Beleg;
                            apID = bestellungsPositionID;
                        }
                        else
                        {
                            apBeleg = VP.Beleg;
                            // Outside consignment, a set-up document plans against the
                            // predecessor's document, keyed by the order position ID when that
                            // document is a main document and by the predecessor position ID
                            // otherwise.
                            apID = (apBeleg != null && BelegTypen.IsHauptbeleg(apBeleg.BelegTyp)) ? bestellungsPositionID : vorgängerPositionID;
                        }
                    }
                    else
                    {
                        apBeleg = BP.Beleg;
                        apID = bestellungsPositionID;
                    }
                    if (AO.LagerplanungsObjekt != null)
                    {
                        // The due date of the order position is used when set; an unset (default)
                        // date falls back to today.
                        AO.LagerplanungsObjekt.Lagerplanen(Typ, AO.Menge, (BP.FälligkeitsDatum != null && BP.FälligkeitsDatum.Date != default(DateTime)) ? BP.FälligkeitsDatum.Date : DateTime.Today, apBeleg, apID, AO, L, Option.Normal, PositionReservieren);
                    }
                    else
                    {
                        BP.Lagerplanen(Typ, AO.Menge, (BP.FälligkeitsDatum != null && BP.FälligkeitsDatum.Date != default(DateTime)) ? BP.FälligkeitsDatum.Date : DateTime.Today, apBeleg, apID, AO, L, Option.Normal, PositionReservieren);
                    }
                }
            }
        }

        /// <summary>
        /// Erstellt eine Lagerplanung für das Lagerobjekt in der Methode.
        /// </summary>
        /// <param name="AO">Artikelobjekt für welches Lagerbewegungen geplant werden sollen.</param>
        public virtual void Lagerplanung_Rückgängig_2T_rdy(ArtikelObjekt AO, LagerplanungsTyp Typ)
        {
            // These four return types undo the plan under this document and this position's ID,
            // either through the article object's planning object or through Lagerplanen, which
            // routes it by document type in turn.
            if (beleg.BelegTyp == BelegTyp.Warenrücknahme || beleg.BelegTyp == BelegTyp.Rechnungsrücksendeauftrag || beleg.BelegTyp == BelegTyp.Retoureneingang || beleg.BelegTyp == BelegTyp.Retourenausgang)
            {
                if (AO.LagerplanungsObjekt != null && PositionsTyp == PositionsTyp.Bestellung)//[REF-ZID: 4999]
                {
                    AO.LagerplanungsObjekt.Lagerplanen(Typ, AO.Menge, this.MappedLieferfrist.Date, beleg, ID, AO, AO.LagerPlatz, Option.Rückgängig, PositionReservieren);
                }
                else
                {
                    Lagerplanen(Typ, AO.Menge, this.MappedLieferfrist.Date, beleg, ID, AO, AO.LagerPlatz, Option.Rückgängig, PositionReservieren);
                }
            }
            else
            {
                // The order is reversed here compared with the creation method: the
                // predecessor-position location of a single-object item comes first, then the
                // source location, and the article object's location is used only when the chosen
                // value is null.
                LagerPlatz L = AO.LagerObjekt is IPositionsEinzelObjekt_Ex ? (AO.LagerObjekt as IPositionsEinzelObjekt_Ex).LagerplatzVgPos : AO.UrsprungsLagerPlatz;
                if (L == null)
                {
                    L = AO.LagerPlatz;
                }
                // The same consignment overrides as when creating, so an undo hits the same
                // location the plan was made on.
                if (EinkaufKonsignation || VerkaufKonsignation)
                {
                    if (AO.UrsprungsLagerPlatz == LagerManager.GetWarenausgangsLagerDefaultPlatz())
                    {
                        L = AO.UrsprungsLagerPlatz;
                    }
                }

                if (AO.UrsprungsLagerPlatz == LagerManager.Get_LagerDefaultPlatz(LagerTyp.Kundenkonsignationslager) ||
                    AO.UrsprungsLagerPlatz ==
                    LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager))
                {
                    L = AO.UrsprungsLagerPlatz;
                }

                if (AO.LagerplanungsObjekt != null)
                {
                    // Undo uses DateTime.MinValue as the date and the predecessor's document,
                    // keyed by this position's own ID.
                    AO.LagerplanungsObjekt.Lagerplanen(Typ, AO.Menge, DateTime.MinValue, VorgängerPosition.Beleg, ID, AO, L, Option.Rückgängig, PositionReservieren);
                }
                else
                {
                    BestellungsPosition.Lagerplanen(Typ, AO.Menge, DateTime.MinValue, VorgängerPosition.Beleg, ID, AO, L, Option.Rückgängig, PositionReservieren);
                }
            }
        }
        /// <summary>
        /// Aktualisiert alle Lagerplanungen in diesem Beleg.
        /// </summary>
        /// <param name="FälligkeitsDatum">Das neue FälligkeitsDatum.</param>
        public virtual void LagerplanungAktualisieren(DateTime FälligkeitsDatum)
        {
            // Collects the article objects for this position's quantity and stock record; only
            // objects that have a planning object with a non-null plan list are touched.
            List<ArtikelObjekt> IDliste = Belege.BasisPositionsArtikelIDListe(this, LagerführungsDatensatz, menge, true);
            // Walks the list from the end; no items are removed, so only the order of the saves
            // changes.
            for (int i = IDliste.Count - 1; i >= 0; i--)
            {
                ArtikelObjekt AO = IDliste[i];
                if (AO.LagerplanungsObjekt != null && AO.LagerplanungsObjekt.Lagerplanungen != null)
                {
                    foreach (Lagerplanung Lagerplanung in AO.LagerplanungsObjekt.Lagerplanungen)
                    {
                        // Each plan gets the new due date and is saved on its own, one write per
                        // plan.
                        Lagerplanung.Termin = FälligkeitsDatum;
                        Lagerplanung.Save();
                    }
                }
            }
        }
    }
}
