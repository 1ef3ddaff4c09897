/*
 * Loads every position of a manufacturing order from the database, links the positions into a tree
 * under a single root, and fills in each position's number and description according to its
 * position type. GetPositionen calls GetPositionenHashtable, which reads one object per
 * PositionID, and then attaches the order's history entries and its active and archived
 * withdrawal/storage assignments to their positions by ID. After that it hangs each position under
 * its OberPositionID, keeping visible children ordered by their last position number and
 * collecting hidden ones separately, and returns the parentless position. The rest of the file
 * serves already loaded positions: it records history entries, passes scrap corrections on to the
 * order scaled by target quantity, reloads actual quantities up the parent chain, and writes
 * single columns back.
 */
using PPS.Ressourcen.Werkzeug;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Globalization;

using PPS.Ressourcen;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Planung.Arbeitsgänge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge.Lagerverwaltung;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragPosition : ILockableDatensatz, IFertigungsauftragPosition, IFertigungsauftragPositionLight, IFertigungsauftragPositionWCL
    {
        /// <summary>
        /// laden aller FAPos eines Auftrags
        /// </summary>
        /// <param name="feAuftrag"></param>
        /// <returns></returns>
        private static Hashtable GetPositionenHashtable( Fertigungsauftrag feAuftrag )
        {
            // Result table keyed by the position's ID; callers cast the values back to
            // FertigungsauftragPosition.
            Hashtable positionen = new Hashtable();

            // Deleted-position data for this order, looked up per row by fapGeloeschtID; a
            // Hashtable indexer returns null for a missing key, so positions without such data get
            // null.
            Hashtable gelöschteFAPDaten = GelöschteFAPDaten.GetGelöschteFAPDatenFürAuftrag(feAuftrag.ID);

            // All joins are LEFT JOINs, so a position row is kept even when no customer, tech
            // position, variant or external-service row matches. Several Fremdleistung rows for
            // one FAPID still give several rows per position, which is why duplicates are skipped
            // below. Because the eTyp condition sits in the ON clause, the tpmz columns are filled
            // only for material positions and are NULL for every other type.
            string sqlStatement = "SELECT DISTINCT fap.versionhash AS fapversionhash, fap.*, "
                + "f.FLID, v.aArtikelNummer AS ArtikelNummer,v.aBez AS ArtikelBez,k.aFirm1,tp.PosNummer,tp.Bemerkung,tpmz.aArtikelBezeichnung AS tpmzBez,bDirektArtikel AS tpmzbDir "
                + "FROM FertigungsauftragsPosition fap "
                + "LEFT JOIN Kunden k "
                + "ON fap.LieferantenID=k.KundenID "
                + "LEFT JOIN TechPosition tp "
                + "ON fap.TechPosID=tp.PositionID "
                + "LEFT JOIN Varianten v "
                + "ON fap.KomponentenID=v.VariantenID "
                + "LEFT JOIN Fremdleistung f "
                + "ON fap.PositionID=f.FAPID "
                + "LEFT JOIN TechPosMatZuordnung tpmz "
                + "ON tpmz.TechPosMatZuordnungID=fap.TechPosMatID "
                + "AND fap.eTyp=" + ((int)FAPositionsTyp.Material).ToString() + " "
                + "WHERE AuftragID = " + feAuftrag.ID.ToString();
            
            // The reader is disposed when the loop ends, including when a row throws while being
            // mapped.
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlStatement, null))
            {
                while (reader.Read())
                {
                    // The object is built before the duplicate check and simply dropped when its
                    // PositionID has already been loaded.
                    FertigungsauftragPosition newFAPosition = new FertigungsauftragPosition(feAuftrag);
                    newFAPosition.positionID = reader.GetInt32("PositionID");

                    // Only the first row per PositionID is mapped, so join duplicates never
                    // overwrite an already filled position.
                    if (!positionen.Contains(newFAPosition.positionID))
                    {
                        newFAPosition.AuftragID = reader.GetInt32("AuftragID");
                        newFAPosition.komponentenID = reader.GetInt32("KomponentenID");
                        newFAPosition.typ = FAPositionsTyp.GetByID(reader.GetInt32("eTyp"));
                        newFAPosition.bArchiv = reader.GetInt16("bArchiv") == 1;
                        newFAPosition.aPositionsNummer = reader.GetString("aPositionsNummer");
                        newFAPosition.eStatus = reader.GetInt32("eStatus");
                        newFAPosition.MengeAGSoll = reader.GetDecimal("fpMengeAGSoll");

                        newFAPosition.fpSollMenge = WE.GetWertEinheit(reader, "fpSollmenge");
                        newFAPosition.fpSollMengeOhneGeplantenAusschuss = WE.GetWertEinheit(reader, "fpSollmengeOhneAusschuss");
                        newFAPosition.fpIstMenge = WE.GetWertEinheit(reader, "fpIstmenge");
                        newFAPosition.fpNacharbeit = WE.GetWertEinheit(reader, "fpNacharbeit");
                        newFAPosition.fpMehrarbeit = WE.GetWertEinheit(reader, "fpMehrarbeit");
                        newFAPosition.fpAusschuss = WE.GetWertEinheit(reader, "fpAusschuss");
                        newFAPosition.ausschussgrundID = reader.GetNullsafeInt("AusschussgrundID");
                        newFAPosition.fpSollZeit = WE.GetWertEinheit(reader, "fpSollzeit");
                        newFAPosition.IstZeit = WE.GetWertEinheit(reader, "fpIstZeit");
                        newFAPosition.fpSollZeitMaschine = WE.GetWertEinheit(reader, "fpSollzeitMaschine");
                        newFAPosition.IstZeitMaschine = WE.GetWertEinheit(reader, "fpIstzeitMaschine");
                        newFAPosition.fpRüstzeitSoll = WE.GetWertEinheit(reader, "fpRuestzeitSoll");
                        newFAPosition.RüstzeitIst = WE.GetWertEinheit(reader, "fpRuestzeitIst");
                        newFAPosition.fpSollKosten = reader.GetDecimal("fpSollkosten");
                        newFAPosition.fpIstKosten = reader.GetDecimal("fpIstKosten");
                        newFAPosition.techPosID = reader.GetNullsafeInt("TechPosID");
                        newFAPosition.fpMengeEF = WE.GetWertEinheit(reader, "fpMengeEF");
                        newFAPosition.fpMengeFF = WE.GetWertEinheit(reader, "fpMengeFF");
                        newFAPosition.fpMengeLager = WE.GetWertEinheit(reader, "fpMengeLager");
                        newFAPosition.fpEingelagert = WE.GetWertEinheit(reader, "fpEingelagert");
                        newFAPosition.fpEntnahme = WE.GetWertEinheit(reader, "fpEntnahme");
                        newFAPosition.fpSeriennrMenge = WE.GetWertEinheit(reader, "fpSeriennrMenge");
                        newFAPosition.lieferantenID = reader.GetNullsafeInt("LieferantenID");
                        newFAPosition.oberPositionID = reader.GetNullsafeInt("OberPositionID");
                        newFAPosition.lagerPlatzID = reader.GetNullsafeInt("LagerplatzID");
                        newFAPosition.fremdleistungID = reader.GetNullsafeInt("FLID");
                        newFAPosition.techposmatID = reader.GetInt32("TechPosMatID");
                        newFAPosition.fixeKosten = reader.GetDecimal("fixeKosten");

                        // Linked before the type-specific lookups below, because their hidden
                        // branches read gelöschteFAPDaten; the back-reference lets the deleted
                        // data reach its position.
                        newFAPosition.gelöschteFAPDaten = (GelöschteFAPDaten)gelöschteFAPDaten[reader.GetNullsafeInt("fapGeloeschtID")];
                        if ( newFAPosition.gelöschteFAPDaten != null )
                            newFAPosition.gelöschteFAPDaten.Fap = newFAPosition;

                        // Read here and not from a joined table, so it comes from the position row
                        // itself through fap.*.
                        newFAPosition.FLAbgeschloßen = reader.GetBoolean("bFremdleistungAbgeschlossen");

                        if (!reader.IsDBNull("aFirm1"))
                        {
                            newFAPosition.Lieferant = reader.GetString("aFirm1");
                        }
                        if (!reader.IsDBNull("PosNummer"))
                        {
                            newFAPosition.TechPosNummer = reader.GetString("PosNummer");
                        }
                        if (!reader.IsDBNull("Bemerkung"))
                        {
                            newFAPosition.bemerkungenRtf = reader.GetString("Bemerkung");
                        }
                        if (!reader.IsDBNull("dateBestellung"))
                        {
                            newFAPosition.Bestelldatum = reader.GetZephirDate("dateBestellung");
                        }

                        #region KomponentenNummer und Bezeichnung

                        // Only material positions take their number and description from the
                        // joined columns. Nothing is set when techposmatID is 0 or tpmzbDir is
                        // NULL. For a direct article the number becomes "*" and the assignment's
                        // description is used. Otherwise the variant's article number is used, and
                        // its description applies only when the assignment's description is an
                        // empty string, e.g. tpmzBez "" and ArtikelBez "Welle" gives "Welle".
                        if (newFAPosition.Typ == FAPositionsTyp.Material)
                        {
                            if (newFAPosition.techposmatID > 0 && !reader.IsDBNull("tpmzbDir"))
                            {
                                if (reader.GetBoolean("tpmzbDir"))
                                {
                                    newFAPosition.komponentenNummer = "*";
                                    newFAPosition.Bezeichnung = reader.GetString("tpmzBez");
                                }
                                else
                                {
                                    newFAPosition.KomponentenNummer = reader.GetString("ArtikelNummer");
                                    newFAPosition.Bezeichnung = reader.GetString("tpmzBez") == "" ?
                                        reader.GetString("ArtikelBez") : reader.GetString("tpmzBez");
                                }
                            }
                        }
                        else if (newFAPosition.Typ == FAPositionsTyp.Arbeitsgang)
                        {
                            // Each of these type-specific methods runs while this reader is still
                            // open and may issue its own lookup for the current position.
                            newFAPosition.GetArbeitsgangPositionDaten();
                        }
                        else if (newFAPosition.Typ == FAPositionsTyp.Maschine || newFAPosition.Typ == FAPositionsTyp.MaschPool || newFAPosition.Typ == FAPositionsTyp.Werkzeuge || newFAPosition.Typ == FAPositionsTyp.Mitarbeiter || newFAPosition.Typ == FAPositionsTyp.LohnPool || newFAPosition.Typ == FAPositionsTyp.Arbeitskraftgruppe)
                        {
                            newFAPosition.GetRessourcenPositionDaten();
                        }
                        else if (newFAPosition.Typ == FAPositionsTyp.Technologie)
                        {
                            newFAPosition.GetTechnologiePositionDaten();
                        }

                        #endregion KomponentenNummer und Bezeichnung

                        // Marks the object as loaded and unchanged, so it is not treated as an
                        // insert or as dirty on the next save.
                        newFAPosition.feAuftrag = feAuftrag;
                        newFAPosition.isNew = false;
                        newFAPosition.isModified = false;
                        // The row's version hash is read as a signed 64-bit value and cast to
                        // ulong, which in the default unchecked context keeps the bit pattern. It
                        // is handed to the lock bookkeeping.
                        newFAPosition.rowVersionInfo = newFAPosition.CreateDataRowLocker((ulong)reader.GetInt64("versionhash"));

                        positionen.Add(newFAPosition.ID, newFAPosition);
                    } // soll pro PositionsID nur EINMAL in die Tabelle gelegt werden
                }
            }

            return positionen;
        }

        /// <summary>
        /// Returns the target, actual and extra-work quantities, in that order, of the first
        /// position referencing the given material assignment ID, or null when no position
        /// references it.
        /// </summary>
        public static ArrayList MengenAusDBperMatPos(int mpID)
        {
            // The unit columns are selected next to each value so the value/unit pairs can be read
            // from the same row.
            string sql = "SELECT fpSollmenge, fpSollmengeWE, fpIstmenge, fpIstmengeWE, fpMehrarbeit, fpMehrarbeitWE FROM fertigungsauftragsposition WHERE techposmatid = " + mpID.ToString();
            using (DatabaseLibrary.IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql, null))
            {
                if (reader.Read())
                {
                    ArrayList werte = new ArrayList();
                    werte.Add(WE.GetWertEinheit(reader, "fpSollmenge"));
                    werte.Add(WE.GetWertEinheit(reader, "fpIstmenge"));
                    werte.Add(WE.GetWertEinheit(reader, "fpMehrarbeit"));
                    return werte;
                }
                return null;
            }
        }

        /// <summary>
        /// Convenience overload that only wraps the ID in a new Fertigungsauftrag before loading.
        /// </summary>
        public static FertigungsauftragPosition GetPositionen(int auftragID)
        {
            return GetPositionen(new Fertigungsauftrag(auftragID));
        }

        /// <summary>
        /// Every history entry and every assignment must reference a position of this order. A
        /// missing key returns null from the table, and the following member access then throws a
        /// NullReferenceException.
        /// </summary>
        public static FertigungsauftragPosition GetPositionen(Fertigungsauftrag auftrag)
        {
            ArrayList history = FertigungsauftragHistory.GetHistory(auftrag.ID);
            Hashtable positionen = GetPositionenHashtable(auftrag);
            List<EntnahmeEinlagerungZuo> nummern = EntnahmeEinlagerungZuo.Load(auftrag.ID, 0, false);
            List<EntnahmeEinlagerungZuoArchiviert> nummernArchiv = EntnahmeEinlagerungZuoArchiviert.Load(auftrag.ID, 0, false);

            FertigungsauftragPosition hauptPosition = null;

            // Attaches history in both directions, so each entry knows its position and each
            // position lists its entries.
            foreach (FertigungsauftragHistory h in history)
            {
                FertigungsauftragPosition p = (FertigungsauftragPosition)positionen[h.FapID];
                p.History.Add(h);
                h.Fap = p;
            }

            foreach(EntnahmeEinlagerungZuo entnahmeEinlagerung in nummern)
            {
                FertigungsauftragPosition p = (FertigungsauftragPosition)positionen[entnahmeEinlagerung.PositionID];
                p.nummern.Add(entnahmeEinlagerung);
                entnahmeEinlagerung.Auftragsposition = p;
            }

            foreach(EntnahmeEinlagerungZuoArchiviert entnahmeEinlagerung in nummernArchiv)
            {
                FertigungsauftragPosition p = (FertigungsauftragPosition)positionen[entnahmeEinlagerung.PositionID];
                p.nummernArchiv.Add(entnahmeEinlagerung);
                entnahmeEinlagerung.Auftragsposition = p;
            }

            // Hashtable enumeration order is unspecified, so children arrive in arbitrary order
            // and are inserted at their sorted place instead of being appended.
            foreach (FertigungsauftragPosition p in positionen.Values)
            {
                if (p.OberPositionID != 0)
                {
                    FertigungsauftragPosition oberPos = (FertigungsauftragPosition)positionen[p.OberPositionID];
                    p.OberPosition = oberPos;

                    // Hidden children go to a separate list in arrival order and are not sorted.
                    if (p.IsHidden)
                    {
                        oberPos.VerdeckteUnterPositionen.Add(p);
                    }
                    else
                    {
                        bool eingefügt = false;
                        // Scans the existing children from the back for the last one whose final
                        // number part is smaller than the new one and inserts after it. Example:
                        // children ending 1, 3, 5 and new 4. At i=2, 4 vs 5 is not greater; at
                        // i=1, 4 vs 3 is greater, so it is inserted at index 2, giving 1, 3, 4, 5.
                        for (int i = oberPos.UnterPositionen.Count - 1; i >= 0; i--)
                        {
                            if (PositionsnummernComparer.CompareLetzteNummer(p.PositionsNummer, ((FertigungsauftragPosition)oberPos.UnterPositionen[i]).PositionsNummer) > 0)
                            {
                                oberPos.UnterPositionen.Insert(i + 1, p);
                                eingefügt = true;
                                break;
                            }
                        }
                        // No child was smaller, or the list was empty, so the position goes to the
                        // front.
                        if (!eingefügt)
                            oberPos.UnterPositionen.Insert(0, p);
                    }
                }
                else
                {
                    // A position without a parent is the root. If several have OberPositionID 0,
                    // the one enumerated last is returned; if none has, the result is null.
                    hauptPosition = p;
                }
            }

            return hauptPosition;
        }

        /// <summary>
        /// Fills number and description from the technology table, using the ID from the
        /// deleted-position data for hidden positions and komponentenID otherwise.
        /// </summary>
        public void GetTechnologiePositionDaten()
        {
            string query = "SELECT aTechnologieNummer AS Nummer, aBezeichnung as Bezeichnung FROM technologie WHERE technologieID = ";

            if ( IsHidden )
            {
                using ( IDataReaderEx reader = dbConn.getResultReaderEx(query + GelöschteFAPDaten.TechnologieID.ToString()) )
                {
                    if ( reader.Read() )
                    {
                        KomponentenNummer = reader.GetString("Nummer");
                        Bezeichnung = reader.GetString("Bezeichnung");
                    }
                    else
                    {
                        // The technology row no longer exists, so the values saved with the
                        // deleted-position data are used.
                        KomponentenNummer = gelöschteFAPDaten.Nummer;
                        Bezeichnung = gelöschteFAPDaten.Bezeichnung1;
                    }
                }
            }
            else
            {
                IList daten = dbConn.getSingleRow(query + komponentenID.ToString());
                // When no row is found for a visible position, number and description keep their
                // previous values.
                if (daten != null)
                {
                    KomponentenNummer = (string)daten[0];
                    Bezeichnung =(string)daten[1];
                }
            }
        }

        /// <summary>
        /// Hidden work-step positions use the saved deleted-position values. Visible ones take
        /// number and description from the linked tech position's work step and are left unchanged
        /// when no tech position is linked.
        /// </summary>
        public void GetArbeitsgangPositionDaten()
        {
            if ( IsHidden )
            {
                KomponentenNummer = gelöschteFAPDaten.Nummer;
                Bezeichnung = gelöschteFAPDaten.Bezeichnung1;
            }
            else
            {
                if (TechPosition != null)
                {
                    Arbeitsgang arbeitsgang = TechPosition.Arbeitsgang;
                    KomponentenNummer = arbeitsgang.Nummer;
                    Bezeichnung = arbeitsgang.Bezeichnung;
                }
            }
        }

        /// <summary>
        /// Builds one lookup per resource type. Each query returns the number first and the name
        /// second; the employee query adds the first name as a third column. Any other type returns
        /// without changing anything.
        /// </summary>
        public void GetRessourcenPositionDaten()
        {
            string query = "";

            // Both pool types read a resource header through PoolRessourcen keyed by the pool ID
            // held in KomponentenID.
            if (Typ == FAPositionsTyp.LohnPool || Typ == FAPositionsTyp.MaschPool)
            {
                query = "SELECT rh.aNummer AS Nummer, rh.aBezeichnung AS Bezeichnung "
                    + "FROM PoolRessourcen pr, RessourcenHeader rh "
                    + "WHERE pr.RessourcenHeaderID=rh.RessourcenHeaderID "
                    + "AND pr.PoolID=" + KomponentenID.ToString();
            }
            else if (Typ == FAPositionsTyp.Maschine)
            {
                query = "SELECT rh.aNummer AS Nummer, rh.aBezeichnung AS Bezeichnung "
                    + "FROM Maschine m, RessourcenHeader rh "
                    + "WHERE m.RessourcenHeaderID=rh.RessourcenHeaderID "
                    + "AND m.MaschinenID=" + KomponentenID.ToString();
            }
            else if (Typ == FAPositionsTyp.Mitarbeiter)
            {
                query = "Select p.Nummer AS Nummer, p.aName as Bezeichnung, p.aVName as Vorname "
                    + "from Arbeitskraft a, Personal p "
                    + "where a.ARBEITSKRAFTID = " + KomponentenID.ToString() + " "
                    + "and p.PersID = a.PersID";
            }
            else if (Typ == FAPositionsTyp.Werkzeuge)
            {
                query = "SELECT rh.aNummer AS Nummer, rh.aBezeichnung AS Bezeichnung "
                   + "FROM Werkzeug w, RessourcenHeader rh "
                   + "WHERE w.RessourcenHeaderID=rh.RessourcenHeaderID "
                   + "AND w.WerkzeugID=" + KomponentenID.ToString();
            }
            else if (Typ == FAPositionsTyp.Arbeitskraftgruppe)
            {
                query = "SELECT rh.aNummer AS Nummer, rh.aBezeichnung AS Bezeichnung "
                   + "FROM Arbeitskraftgruppe akg, RessourcenHeader rh "
                   + "WHERE akg.RessourcenHeaderID=rh.RessourcenHeaderID "
                   + "AND akg.ArbeitskraftgruppenID=" + KomponentenID.ToString();
            }
            else
            {
                return;
            }

            // The stored deleted-position values are used only when no row is found and the
            // position is hidden. A visible position without a row keeps its old values.
            IList daten = dbConn.getSingleRow(query);
            if (daten != null)
            {
                KomponentenNummer = (string)daten[0];
                if (Typ == FAPositionsTyp.Mitarbeiter)
                {
                    // Employees are shown as "name, first name", e.g. "Muster, Max".
                    Bezeichnung = (string)daten[1] + ", " + (string)daten[2];
                }
                else if (Typ == FAPositionsTyp.Maschine)
                {
                    // Machine descriptions are passed to ZJson together with the current user's
                    // ISO 639-2/B language code, and the text from its ToString is used as the
                    // description.
                    ZJson j = new ZJson(User.Current.ISO639_2B, (string)daten[1]);
                    Bezeichnung = j.ToString();

                }
                else
                {
                    Bezeichnung = (string)daten[1];
                }
            }
            else if ( IsHidden)
            {
                KomponentenNummer = gelöschteFAPDaten.Nummer;
                Bezeichnung = gelöschteFAPDaten.Bezeichnung1;
            }
        }

        /// <summary>
        /// Passes scrap reported on this position to the order, scaled by the ratio of a reference
        /// position's target quantity to this position's target quantity, and saves the order.
        /// </summary>
        private void SpeichereFertigungsauftragAusschuss(WertEinheit gemeldeterPosAusschuss)
        {
            FertigungsauftragPosition hauptPosition = null;
            WertEinheit tempwert = new WertEinheit(0, fpSollMenge.AktEinheit);

            // Die erste Komponente heranziehen
            // Nach Positionsnummer sortieren -> sobald ein alternativ eingetragen ist, muss der Ausschuss von diesem ausgehen
            ArrayList templiste = feAuftrag.HauptPosition.UnterPositionen;
            templiste.Sort(new FertigungsauftragPositionComparer());
            hauptPosition = (FertigungsauftragPosition)templiste[templiste.Count - 1];

            // A target quantity of 0 is replaced by 1 to avoid dividing by zero. Example:
            // reference target 200, own target 50, reported 10 gives 200 / 50 * 10 = 40 added to
            // the order's scrap.
            tempwert.Wert = fpSollMenge.Wert == 0 ? 1 :  fpSollMenge.Wert;
            
            // An order without a scrap value first gets zero in the reference position's unit, so
            // the report below has a value to add to.
            if(feAuftrag.Ausschuss == null)
            {
                feAuftrag.Ausschuss = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(hauptPosition.SollMenge.AktEinheit.ID));
            }
            feAuftrag.AusschussMelden( (hauptPosition.SollMenge.Wert / tempwert.Wert) * gemeldeterPosAusschuss );
            feAuftrag.Save();
        }

        /// <summary>
        /// Creates a history entry for this position, adds it to History and saves it at once. A
        /// null employee or machine is stored as ID 0. Target and actual quantities are copied only
        /// when given. For scrap, rework, reported-back and extra-work statuses the position's
        /// current totals are copied, and the scrap reason is reset to 0.
        /// </summary>
        private FertigungsauftragHistory HistoryeintragAnlegen(Arbeitskraft arbeitskraft, Maschine maschine, ArbeitsgangStatus status,
                                                                WertEinheit menge, WertEinheit weSollmenge, WertEinheit weIstmenge, int poolGröße, bool bdeEingabe)
        {
            int arbeitskraftID = (arbeitskraft == null) ? 0 : arbeitskraft.ID;
            int maschineID = (maschine == null) ? 0 : maschine.ID;

            FertigungsauftragHistory history = new FertigungsauftragHistory(this.ID, arbeitskraftID, maschineID, status, menge, poolGröße, bdeEingabe);
            history.Fap = this;
            if (weSollmenge != null)
            {
                history.Sollmenge = weSollmenge;
            }
            if (weIstmenge != null)
            {
                history.Istmenge = weIstmenge;
            }
            if (arbeitskraft != null)
                history.ArbeitskraftName = arbeitskraft.Bezeichnung;
            if (maschine != null)
                history.Maschinenbezeichung = maschine.Bezeichnung;

            if ((status.ID == ArbeitsgangStatus.Ausschuss.ID) || (status.ID == ArbeitsgangStatus.Nacharbeit.ID) ||
                (status.ID == ArbeitsgangStatus.Zurückgemeldet.ID) || (status.ID == ArbeitsgangStatus.Mehrarbeit.ID))
            {
                history.Nacharbeit = this.Nacharbeit;
                history.Ausschuss = this.Ausschuss;
                history.Mehrarbeit = this.Mehrarbeit;
            }
            history.AusschussgrundID = 0;

            History.Add(history);
            history.Save();

            return history;
        }

        /// <summary>
        /// Same as the overload above, except that totals are copied only into history quantities
        /// that have no unit yet and never for the reported-back status, and the scrap reason is
        /// taken from agID.
        /// </summary>
        private FertigungsauftragHistory HistoryeintragAnlegen(Arbeitskraft arbeitskraft, Maschine maschine, ArbeitsgangStatus status,
                                                                WertEinheit menge, WertEinheit weSollmenge, WertEinheit weIstmenge, int agID, int poolGröße, bool bdeEingabe)
        {
            int arbeitskraftID = (arbeitskraft == null) ? 0 : arbeitskraft.ID;
            int maschineID = (maschine == null) ? 0 : maschine.ID;

            FertigungsauftragHistory history = new FertigungsauftragHistory(this.ID, arbeitskraftID, maschineID, status, menge, poolGröße, bdeEingabe);
            history.Fap = this;
            if (weSollmenge != null)
            {
                history.Sollmenge = weSollmenge;
            }
            if (weIstmenge != null)
            {
                history.Istmenge = weIstmenge;
            }
            if (arbeitskraft != null)
                history.ArbeitskraftName = arbeitskraft.Bezeichnung;
            if (maschine != null)
                history.Maschinenbezeichung = maschine.Bezeichnung;

            if ((status.ID == ArbeitsgangStatus.Ausschuss.ID) || (status.ID == ArbeitsgangStatus.Nacharbeit.ID) ||
                 (status.ID == ArbeitsgangStatus.Zurückgemeldet.ID) || (status.ID == ArbeitsgangStatus.Mehrarbeit.ID))
            {
                // For a status other than rework, the position's rework value is assigned with its
                // value set to 0. Example: status Ausschuss with rework still lacking a unit gives
                // rework 0, while the scrap branch below takes the position's scrap.
                if (history.Nacharbeit.AktEinheit == null && status.ID != ArbeitsgangStatus.Zurückgemeldet.ID)
                {
                    // wenn keine Einheit zugeordnet ist. History wird zurück gerechnet.
                    WertEinheit wert = new WertEinheit();
                    wert = Nacharbeit;
                    if (status.ID != ArbeitsgangStatus.Nacharbeit.ID)
                    {
                        wert.Wert = 0;
                        history.Nacharbeit = wert;
                    }
                    else
                    {
                        history.Nacharbeit = Nacharbeit;
                    }
                }
                if (history.Ausschuss.AktEinheit == null && status.ID != ArbeitsgangStatus.Zurückgemeldet.ID)
                {
                    WertEinheit wert = new WertEinheit();
                    wert = Ausschuss;
                    if (status.ID != ArbeitsgangStatus.Ausschuss.ID)
                    {
                        wert.Wert = 0;
                        history.Ausschuss = wert;
                    }
                    else
                    {
                        history.Ausschuss = Ausschuss;
                    }
                }
                // This condition checks the position's own extra-work unit, not the history
                // entry's as the two branches above do.
                if (Mehrarbeit.AktEinheit == null && status.ID != ArbeitsgangStatus.Zurückgemeldet.ID)
                {
                    history.Mehrarbeit = Mehrarbeit;
                }
                // A reason ID of 0 leaves whatever reason the history constructor set.
                if (agID != 0)
                {
                    history.AusschussgrundID = agID;
                }
            }

            History.Add(history);
            history.Save();

            return history;
        }

        /// <summary>
        /// Reloads actual quantities, times, costs, status and scrap reason for this position and
        /// each of its parents up to the root from one query over the whole order. Every position
        /// on that path must have an entry in the loaded table, or mo is null.
        /// </summary>
        private void LadeMengen()
        {
            // Mengen vom FA
            Hashtable listeMengen = LoadMengen("AuftragID=" + FEAuftrag.ID.ToString());

            for (FertigungsauftragPosition pos = this; pos != null; pos = pos.OberPosition)
            {
                MengenObjekt mo = (MengenObjekt)listeMengen[pos.ID];
                pos.IstMenge = mo.IstMenge;
                pos.Nacharbeit = mo.Nacharbeit;
                pos.Ausschuss = mo.Ausschuss;
                pos.Mehrarbeit = mo.Mehrarbeit;
                pos.IstZeit = mo.IstZeit;
                pos.IstZeitMaschine = mo.IstZeitMaschine;
                pos.RüstzeitIst = mo.RüstzeitIst;
                pos.IstKosten = mo.IstKosten;
                pos.Status = mo.Status;
                pos.AusschussgrundID = mo.ausschussgrundID;
            }
        }

        /// <summary>
        /// Only the difference is passed on, so the order's scrap changes by the correction and is
        /// not counted twice. Example: old 5, new 8 reports 3, which is then scaled; a smaller new
        /// value reports a negative amount. The difference is computed before fpAusschuss is
        /// overwritten.
        /// </summary>
        public void AusschussKorrigieren(WertEinheit neuerAusschuss)
        {
            SpeichereFertigungsauftragAusschuss(neuerAusschuss - fpAusschuss);
            fpAusschuss = neuerAusschuss;
        }

        /// <summary>
        /// Writes only the order date column of this position's row, leaving every other column
        /// untouched.
        /// </summary>
        public void SaveBestelldatum()
        {
            Parameter[] param = new Parameter[] {
                                        new Parameter("dateBestellung", Bestelldatum)
                                        };

            try
            {
                dbConn.UpdateValues("fertigungsauftragsposition", "PositionID=" + ID, param);
            }
            catch (System.Exception ex)
            {
                // The new exception carries only the original message text inside the translated
                // prefix.
                throw new System.ApplicationException( Sprachtools.Translate("Fehler beim Sichern des Bestelldatums:\n{0}",ex.Message) );
            }
        }

        /// <summary>
        /// Writes actual costs and the actual, stored and withdrawn quantities, each with its unit,
        /// to this position's row and leaves every other column untouched. A failure is rethrown as
        /// an ApplicationException with a translated message.
        /// </summary>
        public void SichereLagerstand()
        {
            Parameter[] param = new Parameter[] {
                                        new Parameter("fpIstkosten", IstKosten),
                                        new Parameter("fpIstmenge", IstMenge.Wert),
                                        new Parameter("fpIstmengeWE", IstMenge.AktEinheit),
                                        new Parameter("fpEingelagert", Eingelagert.Wert),
                                        new Parameter("fpEingelagertWE", Eingelagert.AktEinheit),
                                        new Parameter("fpEntnahme", Entnahme.Wert),
                                        new Parameter("fpEntnahmeWE", Entnahme.AktEinheit)
                                        };

            try
            {
                dbConn.UpdateValues("fertigungsauftragsposition", "PositionID=" + ID, param);
            }
            catch (System.Exception ex)
            {
                throw new System.ApplicationException( Sprachtools.Translate("Fehler beim Sichern des Lagerbestandes:\n{0}", ex.Message) );
            }
        }
    }
}
