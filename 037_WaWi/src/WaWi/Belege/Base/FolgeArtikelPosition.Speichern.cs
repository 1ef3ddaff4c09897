/*
 * Saves a purchase follow-up article position as a row of einkaufartikelpositionen and answers
 * lookups about its predecessor document, its shipments and its quantities. Save runs inside one
 * database transaction. A new position first takes over quantities, is inserted and takes over
 * serial objects; then every column is written by ID, texts are batched through SaveTexte, queued
 * changes to the linked order position are flushed, and the position is registered with its
 * document. The text helpers work in two modes: with NurParameter they only build a Parameter,
 * otherwise they update their column at once. Static helpers read data by position ID through the
 * current user's connection, and link package objects to article objects by way of the predecessor
 * positions.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using FiBuModul.Base;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using DatabaseLibrary.JSON;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Gebindeverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using Fenvito.Dal.Schema;
using WaWi.Belege.Allgemein;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;


namespace WaWi.Belege.Base
{
    public partial class FolgeArtikelPosition : IArtikelPosition
    {
        #region IArtikelPosition Members

        public virtual void Save()
        {
            // For an article whose base article has no stock keeping, the target storage place is
            // dropped, so the update below writes LagerPlatzID as null even if one was set
            // earlier.
            if (Artikel != null)
            {
                BasisArtikel ba = BasisArtikel;
                if (!ba.Bestandführung)
                {
                    zielLager = null;
                }
            }
            // The transaction is declared outside the try so the catch can roll it back; if
            // BeginTransaction itself throws, t stays null and nothing is rolled back.
            IDbTransaction t = null;
            try
            {
                t = dbConn.BeginTransaction();
                // Only new positions take over quantities, are inserted and take over serial
                // objects, in that order. Insert must run before the column update below, because
                // that update finds the row by ID. SerialÜbernahme can throw; the catch then rolls
                // back everything done so far.
                if (isnew)
                {
                    Mengenüberführung(true, true);
                    Insert();
                    SerialÜbernahme();
                    BelegHistoryHelper.ItemHinzugefügt(beleg, this);
                }
                else
                {
                    BelegHistoryHelper.ItemGeändert(beleg, this);
                }
                // The single objects (serials and the like) are saved before the main row, still
                // inside the same transaction.
                EinzelObjekte.Save();
                if (beleg != null) beleg.SetModified();
                // Writes every persistent field of the position in one update keyed by ID.
                // Nullable keys go through the NullSafe helpers, and storage places are written as
                // null when their object is absent. Weight is written twice, as a value and as its
                // unit.
                dbConn.UpdateValues("einkaufartikelpositionen", "EinkaufArtikelPositionenID=" + ID.ToString(),
                    new Parameter("BelegPosition", belegPosition),
                    new Parameter("fpMenge", menge),
                    new Parameter("fpMaxMenge", maxMenge),
                    new Parameter("fpInRechnung", InRechnung),
                    new Parameter("fpRetoureMenge", retoureMenge),
                    new Parameter("fpAbgerufeneMenge", AbgerufeneMenge),
                    new Parameter("fpAbschlagMenge", DbTools.NullSafeDecimal(abschlagMenge)),
                    new Parameter("fpAb2ReMenge", DbTools.NullSafeDecimal(ab2reMenge)),
                    new Parameter("steuerschluesselID", DB_Connection.NullsafeInt(stSchlID)),
                    new Parameter("kostenkontoID", DB_Connection.NullsafeInt(kostenkontoID)),
                    new Parameter("SammelkontoEK", DbTools.NullSafeID(SammelkontoEK.ID)),
                    new Parameter("SammelkontoVK", DbTools.NullSafeID(SammelkontoVK.ID)),
                    new Parameter("AusgangslagerplatzID", ausgangslager == null ? null : ausgangslager.ID),
                    new Parameter("LagerPlatzID", zielLager == null ? null : zielLager.ID),
                    new Parameter("fpEKRabatt", lieferantenrabatt),
                    new Parameter("fpVKPreis", VKpreis),
                    new Parameter("fpEkp", ekp),
                    new Parameter("fpRabatt", rabatt),
                    new Parameter("fpEinzelpreis", einzelpreis),
                    new Parameter("fpGesamtpreis", GesamtPreis),
                    new Parameter("fpRohertrag", Rohertrag_MW),
                    new Parameter("VertreterID1", DB_Connection.NullsafeInt(vertreterID1)),
                    new Parameter("VertreterID2", DB_Connection.NullsafeInt(vertreterID2)),
                    new Parameter("ProzentfuerVertreter2", VertreterAnteil2),
                    new Parameter("xArtikelDruckAnsicht", artikelDruckAnsicht),
                    new Parameter("aBelegPositionsNummer", belegPositionsNummer),
                    new Parameter("bRetourePos", istRetourePos),
                    new WertParameter("fpEinzelGewicht", gewicht),
                    new EinheitParameter("fpEinzelGewichtWE", gewicht),
                    new Parameter("dateFaellig1", fällig1),
                    new Parameter("dateFaellig2", fällig2),
                    new Parameter("VerknuepfteEinkaufArtikelPositionID", DB_Connection.NullsafeInt(VerknuepfteFolgeArtikelPositionID))
                    );
                // Kurztext, Langtext and both language variants are written in one batched update;
                // passing false means the document's SetModifiedExt is not called for it here.
                SaveTexte(false, false);
                // Changes queued through Setze_BestellungsPosition for the linked order position
                // go out as one update on the main document table, keyed by bestellungsPositionID.
                // Each dictionary key supplies the column name and its value supplies the new
                // value.
                if (dictBestellungsPosition.Count > 0)
                {
                    ParameterArray param = new ParameterArray();
                    foreach (TableColumn item in dictBestellungsPosition.Keys)
                    {
                        param.Add(new Parameter(item.ColumnName, dictBestellungsPosition[item]));
                    }
                    // SetModifiedExt is called on the order position's document only when the
                    // update touched at least one row.
                    if (dbConn.UpdateValues(hauptBelegTable.TableName,
                        string.Format("{0}={1}", hauptBelegTable.BestellungArtikelPositionenID.ColumnName, bestellungsPositionID),
                        (Parameter[])param) > 0)
                    {
                        BestellungsPosition.Beleg.SetModifiedExt();
                    }
                    // Clearing the queue after the write keeps the next Save from sending the same
                    // changes again. If an exception comes first, the entries stay queued.
                    dictBestellungsPosition.Clear();
                }
                beleg.RegisterArtikelPosition(this);
                // isnew is set to false only after a successful commit. After a rollback the
                // position still counts as new, so the next Save takes the insert path again.
                t.Commit();
                isnew = false;
            }
            catch (Exception)
            {
                // Undoes all writes made in this Save and rethrows the original exception
                // unchanged.
                if (t != null) t.Rollback();
                throw;
            }
        }

        //Bei der Einheitenvergleichsberechnung ist die Verknüpfung schon nötig noch bevor die Position gespeichert wird
        //Präventiv hier nur den Pointer auf NULL setzen
        public virtual void ResetVerknüpftePosition()
        {
            VerknuepfteFolgeArtikelPosition = null;
        }

        public virtual void SaveArtikelbezeichnung2Sprachvariante()
        {
            SaveArtikelbezeichnung2Sprachvariante(false);
        }

        /// <summary>
        /// With NurParameter true, only the parameter for aArtikelbezeichnung2Sprache is returned
        /// and nothing is written; SaveTexte uses this to batch. Otherwise the column is updated at
        /// once and null is returned. Null is also returned when the text itself is null, in which
        /// case nothing is written.
        /// </summary>
        public virtual Parameter SaveArtikelbezeichnung2Sprachvariante(bool NurParameter)
        {
            if (artikelbezeichnung2Sprachvariante != null)
            {
                // The limit is the connection's MaxPacketSize minus 64. For example, with a
                // MaxPacketSize of 1000, a text of 937 characters is refused and one of 936 is
                // accepted.
                if (artikelbezeichnung2Sprachvariante.Length > dbConn.MaxPacketSize - 64)
                {
                    throw new ApplicationException(Sprachtools.Translate("Der Kurztext kann auf Grund seiner Länge nicht gespeichert werden."));
                }
                Parameter p = new Parameter("aArtikelbezeichnung2Sprache", artikelbezeichnung2Sprachvariante);
                if (NurParameter) return p;
                // In direct mode the document's SetModifiedExt is called only when the update
                // changed a row.
                if (dbConn.UpdateValues("einkaufartikelpositionen", string.Format("EinkaufArtikelPositionenID={0}", ID), p) > 0)
                {
                    beleg.SetModifiedExt();
                }
            }
            return null;
        }

        public virtual void SaveArtikelbezeichnungSprachvariante()
        {
            SaveArtikelbezeichnungSprachvariante(false);
        }

        /// <summary>
        /// Same two modes as the second-language variant, for the column
        /// aArtikelbezeichnungSprache.
        /// </summary>
        public virtual Parameter SaveArtikelbezeichnungSprachvariante(bool NurParameter)
        {
            if (artikelbezeichnungSprachvariante != null)
            {
                if (artikelbezeichnungSprachvariante.Length > dbConn.MaxPacketSize - 64)
                {
                    throw new ApplicationException(Sprachtools.Translate("Der Kurztext kann auf Grund seiner Länge nicht gespeichert werden."));
                }
                Parameter p = new Parameter("aArtikelbezeichnungSprache", artikelbezeichnungSprachvariante);
                if (NurParameter) return p;
                if (dbConn.UpdateValues("einkaufartikelpositionen", string.Format("EinkaufArtikelPositionenID={0}", ID), p) > 0)
                {
                    beleg.SetModifiedExt();
                }
            }
            return null;
        }

        public virtual void SaveDatumsWerte()
        {
        }

        public virtual void SaveFLNotiz()
        {
        }

        public virtual void SaveKurzText()
        {
            SaveKurzText(false);
        }

        /// <summary>
        /// Same two modes for aKurzText: in parameter mode it returns the parameter, and in direct
        /// mode it writes and marks the document only when a row changed.
        /// </summary>
        public virtual Parameter SaveKurzText(bool NurParameter)
        {
            if (kurzText != null)
            {
                if (kurzText.Length > dbConn.MaxPacketSize - 64)
                {
                    throw new ApplicationException(Sprachtools.Translate("Der Kurztext kann auf Grund seiner Länge nicht gespeichert werden."));
                }
                Parameter p = new Parameter("aKurzText", kurzText);
                if (NurParameter) return p;
                if (dbConn.UpdateValues("einkaufartikelpositionen", string.Format("EinkaufArtikelPositionenID={0}", ID), p) > 0)
                {
                    beleg.SetModifiedExt();
                }
            }
            return null;
        }

        public virtual void SaveLangText()
        {
            SaveLangText(false);
        }

        /// <summary>
        /// Same two modes for aLangText, with the same length limit taken from MaxPacketSize.
        /// </summary>
        public virtual Parameter SaveLangText(bool NurParameter)
        {
            if (langText != null)
            {
                if (langText.Length > dbConn.MaxPacketSize - 64)
                {
                    throw new ApplicationException(Sprachtools.Translate("Der Kurztext kann auf Grund seiner Länge nicht gespeichert werden."));
                }
                Parameter p = new Parameter("aLangText", langText);
                if (NurParameter) return p;
                if (dbConn.UpdateValues("einkaufartikelpositionen", string.Format("EinkaufArtikelPositionenID={0}", ID), p) > 0)
                {
                    beleg.SetModifiedExt();
                }
            }
            return null;
        }

        /// <summary>
        /// Collects the text parameters in parameter mode and writes them in a single update. Each
        /// helper call has its own try, so one text that is too long does not stop the others from
        /// being saved. With NurSprachVarianten true, only the two language variants are written.
        /// </summary>
        public virtual void SaveTexte(bool NurSprachVarianten, bool BelegVersionErhöhen)
        {
            // Holds the last exception caught. If both Kurztext and Langtext are too long, only
            // the Langtext exception reaches the caller.
            Exception ex = null;
            ParameterArray pars = new ParameterArray();
            if (!NurSprachVarianten)
            {
                try
                {
                    pars.Add(SaveKurzText(true));
                }
                catch (Exception e) { ex = e; }
                try
                {
                    pars.Add(SaveLangText(true));
                }
                catch (Exception e) { ex = e; }
            }
            try
            {
                pars.Add(SaveArtikelbezeichnungSprachvariante(true));
            }
            catch (Exception e) { ex = e; }
            try
            {
                pars.Add(SaveArtikelbezeichnung2Sprachvariante(true));
            }
            catch (Exception e) { ex = e; }
            if (pars.Count > 0)
            {
                // The non-short-circuit & means the update always runs when parameters exist.
                // BelegVersionErhöhen only decides whether SetModifiedExt follows a changed row.
                if (dbConn.UpdateValues("einkaufartikelpositionen", string.Format("EinkaufArtikelPositionenID={0}", ID), (Parameter[])pars) > 0 & BelegVersionErhöhen)
                {
                    beleg.SetModifiedExt();
                }
            }
            // The exception is rethrown only after the other texts have been written, so a caller
            // inside Save's transaction still rolls all of it back.
            if (ex != null) throw ex;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Walks the single objects of the predecessor position and creates one follow-up object
        /// for each one that has a transfer quantity. Objects with a zero quantity are skipped.
        /// </summary>
        private void SerialÜbernahme()
        {
            foreach (IPositionsEinzelObjekt PEO in VorgängerPosition.EinzelObjekte)
            {
                if (PEO.ÜberführungsMenge == 0m)
                {
                    continue;
                }
                // Absolute values are compared so that negative quantities are checked the same
                // way. For example, a transfer quantity of -3 against a maximum of 2 throws, and
                // -2 passes.
                if (Math.Abs(PEO.ÜberführungsMenge) > Math.Abs(PositionsEinzelObjekt.MaxÜberführungsmenge(PEO, beleg.BelegTyp)))
                {
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Diese Seriennummer wurde bereits überführt."));
                }
                // Wenn noch alle passen Wird ein Objekt erzeugt
                new FolgePositionsObjekt(this, PEO);
            }
        }

        /// <summary>
        /// Sets the in-memory flag before writing, so the field changes even if the update fails.
        /// This write goes through the user's connection rather than dbConn.
        /// </summary>
        private void SetLagerBebucht_(bool Lagerbebucht)
        {
            lagerbebucht = Lagerbebucht;
            if (user.Datenbankverbindung.UpdateValues("einkaufartikelpositionen",
                string.Format("EinkaufartikelPositionenID={0}", ID),
                new Parameter("bLagerbebucht", lagerbebucht)
                ) > 0)
            {
                beleg.SetModifiedExt();
            }
        }

        public void SetPosition()
        {
            SetPosition(true);
        }

        /// <summary>
        /// Writes only the position index and the position number. Because &amp; is
        /// non-short-circuit, the update always runs, and the flag only controls whether
        /// SetModifiedExt is called after a changed row.
        /// </summary>
        public virtual void SetPosition(bool BelegversionErhöhen)
        {
            if (dbConn.UpdateValues("einkaufartikelpositionen", string.Format("EinkaufartikelpositionenID={0}", ID),
                new Parameter("BelegPosition", belegPosition),
                new Parameter("aBelegPositionsNummer", belegPositionsNummer)) > 0 & BelegversionErhöhen)
            {
                beleg.SetModifiedExt();
            }
        }

        /// <summary>
        /// Queues a value for a column of the linked order position. A repeated column overwrites
        /// the earlier value, so the last value wins when Save flushes the queue.
        /// </summary>
        private void Setze_BestellungsPosition(TableColumn Column, object Value)
        {
            if (dictBestellungsPosition.ContainsKey(Column))
            {
                dictBestellungsPosition[Column] = Value;
            }
            else
            {
                dictBestellungsPosition.Add(Column, Value);
            }
        }

        /// <summary>
        /// Takes the predecessor's position ID and its document ID. A null argument leaves both
        /// fields untouched and returns false.
        /// </summary>
        internal bool SetzeVorgängerPosition(FolgeArtikelPosition APos)
        {
            if (APos != null)
            {
                vorgängerPositionID = APos.id;
                vorgängerBelegID = APos.Beleg.ID;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reloads the fields from the reader and then drops the cached position list, so it is
        /// built again from the fresh data.
        /// </summary>
        public virtual void Sync_mit_BelegController(IDataReaderEx RD)
        {
            this.Load(RD);
            positionsCache = false;
            list_PositionsCache.Clear();
        }

        #endregion private methods

        /// <summary>
        /// Returns the distinct shipment numbers linked to this position through sendung3position
        /// and sendung3, joined by commas. For example, numbers 12 and 15 give "12,15", a single
        /// match gives "12", and no match gives an empty string.
        /// </summary>
        public virtual string VerladungsAbfrage()
        {
            string verl = "";
            int cnt = 0;

            using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT DISTINCT v.nummer " +
                "FROM sendung3position p " +
                "JOIN sendung3 s " +
                "ON s.Sendung3ID=p.Sendung3ID " +
                "JOIN verladung v " +
                "ON v.VerladungID=s.VerladungID " +
                "WHERE p.EinkaufArtikelPositionenID=" + ID.ToString()))
            {
                while (dr.Read())
                {
                    // The counter puts a comma only before the second and later numbers.
                    if (++cnt > 1)
                    {
                        verl = verl + "," + dr.GetString("Nummer");
                    }
                    else
                    {
                        verl = verl + dr.GetString("Nummer");
                    }
                }
            }
            return verl;
        }

        /// <summary>
        /// liest Info zum Vorgängerbeleg
        /// </summary>
        /// <returns>{BelegBeschreibung mit BelegNummer und BelegDatum},BelegPositionsNummer,BelegMenge mit Einheit,ArtBezeichnung,BelegID</returns>
        public virtual string[] VorgängerBelegPosInfo()
        {
            // Five empty strings are the result when no row matches. Indexes: 0 holds the document
            // description, 1 the position number, 2 the quantity with its unit, 3 the article text
            // and 4 the document ID.
            string[] reserved = new string[] { "", "", "", "", "" };
            // Builds a numeric format string from the configured number of decimal places for
            // quantities. For example, 2 gives "n2", so 12.5 is shown as 12.50 with the current
            // culture's separators.
            string numberformat = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString();

            // With a predecessor position, its own quantity and document are read and the order
            // position is reached through it. Without one, the order position and its order
            // document are read directly. In both branches, ELT picks the unit symbol, name or
            // plural name for mode 1, 2 or 3, and IFNULL falls back to the symbol for any other
            // mode.
            string sql = vorgängerPositionID > 0 ?
                "SELECT e.fpMenge,IFNULL(ELT(p.eEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aEinheit,b.BelegNummer,b.BelegTyp,b.dateErstellung,p.aBelegpositionsNummer,p.aBez1,e.BelegID FROM einkaufartikelpositionen e " +
                "JOIN einkaufbeleg b " +
                "ON b.BelegID=e.BelegID " +
                "AND e.einkaufartikelpositionenid=" + vorgängerPositionID.ToString() + " " +
                "JOIN bestellungartikelpositionen p " +
                "ON p.BestellungartikelPositionenID=e.BestellungartikelPositionenID " +
                "JOIN einkauffaktor ekf " +
                "ON ekf.EkFaktorID=p.EkFaktorID " +
                "JOIN ppseinheit eh " +
                "ON eh.EinheitID=ekf.EkEinheitID"
                :
                "SELECT p.fpMenge,IFNULL(ELT(p.eEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aEinheit,b.BelegNummer,b.BelegTyp,b.dateErstellung,p.aBelegpositionsNummer,p.aBez1,p.BestellungID AS BelegID FROM einkaufbeleg b " +
                "JOIN bestellungartikelpositionen p " +
                "ON b.BelegID=p.BestellungID " +
                "AND p.BestellungartikelPositionenID=" + bestellungsPositionID.ToString() + " " +
                "JOIN einkauffaktor ekf " +
                "ON ekf.EkFaktorID=p.EkFaktorID " +
                "JOIN ppseinheit eh " +
                "ON eh.EinheitID=ekf.EkEinheitID";

            using (IDataReaderEx rd = dbConn.getResultReaderEx(sql))
            {
                if (rd.Read())
                {
                    reserved[0] = Sprachtools.Translate("{0} {1} vom {2}",
                         BelegTypenEnum.GetByID(rd.GetInt32("Belegtyp")).Bezeichnung,
                         rd.GetString("BelegNummer"),
                         rd.GetDateTime("dateErstellung").ToShortDateString());
                    reserved[1] = rd.GetString("aBelegpositionsNummer");
                    // The unit text is read in the current user's ISO 639-2B language through
                    // ZJson and follows the formatted quantity after one space.
                    reserved[2] = rd.GetDecimal("fpMenge").ToString(numberformat) + " " +
                        new ZJson(User.Current.ISO639_2B, rd.GetNullsafeString("aEinheit")).GetString();
                    reserved[3] = rd.GetString("aBez1");
                    reserved[4] = rd.GetString("BelegID");
                }
            }
            return reserved;
        }

        public virtual bool Vorgangabgeschlossen()
        {
            return BestellungsPosition.Vorgangabgeschlossen();
        }

        public virtual void SetzeParameterFürGebindePosition(IArtikelPosition GebindeträgerPosition, WaWi.Artikel.Gebindeverwaltung.Gebindedefinition gebdef)
        {
            // Links this position to the carrier only when the carrier is a follow-up position
            // whose order position has the package-carrier processing type; otherwise the link is
            // left as it was.
            if (GebindeträgerPosition is FolgeArtikelPosition)
            {
                FolgeArtikelPosition GProsEA = (FolgeArtikelPosition)GebindeträgerPosition;
                FolgeverarbeitungsTyp fvt = GProsEA.BestellungsPosition.FolgeverarbeitungsTyp;
                if (fvt == FolgeverarbeitungsTyp.Gebindeträger)
                {
                    VerknuepfteFolgeArtikelPosition = GProsEA;
                }
            }
        }

        /// <summary>
        /// Creates assignment rows between the package objects of a package position and the
        /// article objects of an article position. It returns without doing anything when either
        /// argument is missing or not a follow-up position, when the article position is itself a
        /// package, when the second position is not a package, or when gebdef is null.
        /// </summary>
        public static void ÜberführeGebindePositionsObjekte(IArtikelPosition artikelposition, IArtikelPosition gebindeposition, WaWi.Artikel.Gebindeverwaltung.Gebindedefinition gebdef)
        {
            if (artikelposition == null || gebindeposition == null || !(gebindeposition is FolgeArtikelPosition) || !(artikelposition is FolgeArtikelPosition)) return;

            if (artikelposition.PositionsTyp == PositionsTyp.Gebinde || gebindeposition.PositionsTyp != PositionsTyp.Gebinde) return;

            if (gebdef == null) return;

            IArtikelPosition pvArtikelpos = artikelposition.VorgängerPosition;
            IArtikelPosition pvGebindepos = gebindeposition.VorgängerPosition;

            // For each pair of package object and article object, the code finds the package's
            // predecessor object, looks up the article assignments recorded for it, and checks
            // whether one of them names the article object's predecessor.
            foreach (IPositionsEinzelObjekt gebop in gebindeposition.EinzelObjekte)
            {
                foreach (IPositionsEinzelObjekt op in artikelposition.EinzelObjekte)
                {
                    bool zuordnung = false;
                    foreach (IPositionsEinzelObjekt pveo in pvGebindepos.EinzelObjekte)
                    {
                        // A predecessor object on a package position is matched by its
                        // package-object ID; any other predecessor object is matched by its
                        // article-object ID.
                        if (pveo.Position.PositionsTyp == PositionsTyp.Gebinde)
                        {
                            if (pveo.BestellungGebindeObjektID != gebop.VorgängerObjekt.BestellungGebindeObjektID) continue;
                        }
                        else if (pveo.BestellungArtikelObjektID != gebop.VorgängerObjekt.BestellungArtikelObjektID) continue;
                        foreach (GebindeBestellungArtikelObjektZuordnung zuo in GebindeBestellungArtikelObjektZuordnung.GetZugeordneteArtikelZuordnungen(pveo.BestellungGebindeObjektID))
                        {
                            foreach (IPositionsEinzelObjekt pveoz in pvArtikelpos.EinzelObjekte)
                            {
                                // The assignment must name a predecessor article object that is
                                // also the predecessor of op. Only then is the new assignment
                                // saved, with op's quantity.
                                if (zuo.BestellungArtikelObjektID == pveoz.BestellungArtikelObjektID && pveoz.BestellungArtikelObjektID == op.VorgängerObjekt.BestellungArtikelObjektID)
                                {
                                    FolgePositionsObjekt gebEIOB_folg = (FolgePositionsObjekt)gebop;
                                    FolgePositionsObjekt artEIOB_folg = (FolgePositionsObjekt)op;
                                    GebindeEinkaufArtikelObjektZuordnung zuord = new GebindeEinkaufArtikelObjektZuordnung();
                                    zuord.EinkaufGebindeObjektID = gebEIOB_folg.EinkaufGebindeObjektID;
                                    zuord.EinkaufArtikelObjektID = artEIOB_folg.EinkaufArtikelObjektID;
                                    zuord.Menge = op.Menge;
                                    zuord.Save();
                                    // The flag ends the three inner loops, so each pair of package
                                    // object and article object gets at most one assignment.
                                    zuordnung = true;
                                    break;
                                }
                            }
                            if (zuordnung) break;
                        }
                        if (zuordnung) break;
                    }
                }
            }
        }

        public static void ÜberführeGebindeLagerObjekte(IArtikelPosition artikelposition, IArtikelPosition gebindeposition, WaWi.Artikel.Gebindeverwaltung.Gebindedefinition gebdef)
        {

        }

        /// <summary>
        /// Every out value gets a default first, so callers receive defined values even when no row
        /// is found. The first group is read from the document holding the follow-up position, and
        /// the second from the order document reached through the linked order position.
        /// </summary>
        public static void LoadInfo(int FolgeArtikelPositionID, out BelegTyp FBTyp, out long FBNummer, out int FBPosNum, out int FBPosID, out BelegTyp HBTyp, out long HBNummer, out string HBNummer2, out int HBPosNum, out int HBPosID)
        {
            FBTyp = BelegTypenEnum.Einkauf;
            FBNummer = 0;
            FBPosNum = 0;
            FBPosID = 0;
            HBTyp = BelegTypenEnum.LieferantenBestellung;
            HBNummer = 0;
            HBNummer2 = "";
            HBPosNum = 0;
            HBPosID = 0;

            string SQL = "SELECT b.Belegtyp,"
                        + "fb.Belegtyp AS fbBelegtyp,"
                        + "e.Belegposition AS fbPosition,"
                        + "p.Belegposition,"
                        + "b.Belegnummer,"
                        + "fb.Belegnummer AS fbNummer,"
                        + "b.Belegnummer2,"
                        + "p.Bestellungartikelpositionenid,"
                        + "e.einkaufartikelpositionenid "
                        + "FROM einkaufartikelpositionen e "
                        + "JOIN bestellungartikelpositionen p "
                        + "ON p.BestellungartikelpositionenID=e.BestellungartikelpositionenID "
                        + "JOIN einkaufbeleg b "
                        + "ON b.BelegID=p.BestellungID "
                        + "JOIN einkaufbeleg fb "
                        + "ON fb.BelegID=e.BelegID "
                        + "WHERE e.einkaufartikelpositionenid=" + FolgeArtikelPositionID.ToString();

            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(SQL))
            {
                if (rd.Read())
                {
                    FBNummer = rd.GetInt64("fbNummer");
                    FBPosNum = rd.GetInt32("fbPosition");
                    FBPosID = rd.GetInt32("EinkaufartikelpositionenID");
                    FBTyp = (BelegTyp)rd.GetInt32("fbBelegtyp");
                    // The type of the second document is always set to LieferantenBestellung; the
                    // Belegtyp column read from it is not used.
                    HBTyp = BelegTypenEnum.LieferantenBestellung;
                    HBNummer = rd.GetInt64("Belegnummer");
                    HBNummer2 = rd.GetNullsafeString("Belegnummer2");
                    HBPosID = rd.GetInt32("BestellungartikelpositionenID");
                    HBPosNum = rd.GetInt32("Belegposition");
                }
            }
        }

        /// <summary>
        /// Converts the position's quantity into the base article's unit using the supplier
        /// article's purchase factor. ID 0 and an unmatched row both return 0.
        /// </summary>
        public static decimal LoadStammartikelMenge(int FolgeArtikelPositionID)
        {
            if (FolgeArtikelPositionID == 0)
            {
                return 0;
            }

            // The LEFT JOINs keep the position in the result even when no supplier article or
            // factor exists; in that case the factor columns come back as null.
            string SQL =
                "SELECT e.fpMenge,"
                + "ekf.fpFaktorEKzuVK,"
                + "ekf.bFaktorVkZuEk "
                + "FROM einkaufartikelpositionen e "
                + "JOIN bestellungartikelpositionen p "
                + "ON p.BestellungartikelPositionenID=e.BestellungartikelPositionenID "
                + "LEFT JOIN lieferantenartikelstamm las "
                + "ON las.LieferantenartikelstammID=p.LieferantenartikelstammID "
                + "LEFT JOIN einkauffaktor ekf "
                + "ON ekf.EKFaktorID=las.EKFaktorID "
                + "WHERE e.EinkaufartikelpositionenID=" + FolgeArtikelPositionID.ToString();

            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(SQL))
            {
                if (rd.Read())
                {
                    decimal faktor = rd.GetNullsafeDecimal("fpFaktorEKzuVK");
                    bool umschaltung = rd.IsDBNull("bFaktorVkZuEk") ? false : rd.GetBoolean("bFaktorVkZuEk");
                    // A factor of zero or below is replaced by 1. When bFaktorVkZuEk is set, the
                    // inverse is used instead. For example, a quantity of 10 with factor 4 gives
                    // 40, and with the flag set gives 10 × 0.25 = 2.5.
                    if (faktor <= 0)
                    {
                        faktor = 1;
                    }
                    else
                    {
                        if (umschaltung)
                        {
                            faktor = 1 / faktor;
                        }
                    }
                    return faktor * (rd.GetDecimal("fpMenge"));
                }
            }

            return 0;
        }

        /// <summary>
        /// Sets the static IgnoreTransferMenge only when the database name contains a fixed
        /// substring, compared in lower case; any other name throws an ArgumentException and leaves
        /// the flag unchanged.
        /// </summary>
        public static void Only4Import_SetIgnoreTransferMenge(bool Set, string Datenbank)
        {
            if (Datenbank.ToLower().Contains("hema"))
            {
                IgnoreTransferMenge = Set;
            }
            else
            {
                throw new ArgumentException(Sprachtools.Translate("Diese Methode ist nur für den Datenbankimport vorgesehen."));
            }
        }
    }
}
