/*
 * Keeps production-order positions and their stock in step with the database.
 * KorrigiertLagerPflege runs one transaction that reads the repaired stock of a variant for one
 * order position and the free stock of that variant at the same storage place. It writes their sum
 * back as the free stock and the variant stock, then returns a short text. Save either archives or
 * deletes a position marked as deleted, cleaning up the matching entry in the technology plan, or
 * inserts or updates the position row. It then saves all sub-positions recursively, so the parent
 * row and its ID exist before its children are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Fremdleistung;
using WindowsControlLibrary.SpecialControls;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien;
using PPS.Planung.Arbeitsgänge;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragPosition
    {
        /// <summary>
        /// Adds the repaired amount of a variant to the free amount at one storage place and
        /// returns a text describing the change, or null if any database step fails. The same
        /// LagerplatzID is used for the repaired row and the free row. The two are told apart only
        /// by whether FapID matches the given position or is NULL.
        /// </summary>
        private StringBuilder KorrigiertLagerPflege(int FapID, int LagerplatzID, int VariantenID, bool returnStringBuilder)
        {
            // Keine Menge im EF bzw. FF
            decimal[] mengen= {0,0,0};
            decimal WertRepariertGesamtmenge = 0;/// => Zusammenfassung der repariertenMenge für eine Variante
            StringBuilder FaPI = new StringBuilder();
            DB_Connection con = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
            // The transaction starts before the reads, so the two reads and the two updates are
            // committed or rolled back together.
            con.BeginTransaction();
            string sql = "";

            try
            {
                // 1. Schritt: Ermittle die Menge im Repariertlager
                sql = "SELECT leo.fpMenge AS WertRepariertGesamtmenge " +
                            "FROM `lagereinzelobjekte` leo " +
                                "WHERE leo.LagerplatzID=" + LagerplatzID.ToString() + " " + // Lagerplatz ist der Lagerplatz Repariert
                                        "AND leo.VariantenID=" + VariantenID.ToString() + " " +
                                            "AND leo.FapID=" + FapID.ToString();

                // Reads the repaired amount booked to this order position (FapID set) for the
                // variant at this storage place.
                using (IDataReaderEx dr = con.getResultReaderEx(sql))
                {
                    while (dr.Read())
                    {
                        // The running total starts at zero, so the sum stays 0 when no row
                        // matches.
                        WertRepariertGesamtmenge = WertRepariertGesamtmenge + dr.GetDecimal("WertRepariertGesamtmenge");
                        dr.Close();
                    }
                }

                /// Berechne die Menge im <FF> und addiere diese Menge zu der im Repariert gefertigten Menge

                sql = "SELECT leo.fpMenge AS Gesamtmenge " +
                         "FROM `lagereinzelobjekte` leo " +
                             "WHERE leo.LagerplatzID=" + LagerplatzID.ToString() + " " + //Lagerplatz ist hier die FF ID
                                "AND leo.VariantenID=" + VariantenID.ToString() + " " +
                                    "AND leo.FapID IS NULL";

                // Reads the free amount of the same variant at the same place, that is, the row
                // not bound to any order position.
                using (IDataReaderEx dr = con.getResultReaderEx(sql))
                {
                    while (dr.Read())
                    {
                        // The value is assigned, not added, so mengen[1] holds the free amount as
                        // read and stays 0 when no row is found.
                        mengen[1] = dr.GetNullsafeDecimal("Gesamtmenge"); //EF + NF
                        dr.Close();
                    }
                }

                // Example: a repaired amount of 3 and a free amount of 5 give mengen = {3, 5, 8}.
                mengen[0] = WertRepariertGesamtmenge;
                mengen[2] = mengen[1] + mengen[0];

                ///Schritt 3: Korrigiere die Menge im Lagerplatz FF
                sql = " LagerplatzID= " + LagerplatzID.ToString() + " " +
                        "AND VariantenID=" + VariantenID.ToString() + " " +
                           "AND FapID IS NULL";

                // UpdateValues takes the condition as a WHERE fragment without the keyword. This
                // sets fpMenge of the free row (FapID IS NULL) to the total, for example 8.
                con.UpdateValues("lagereinzelobjekte", sql, new Parameter("fpMenge", DB_Connection.DecimalToDBDecimal(mengen[2])));

                ///Schritt 4: Korrigiere die Menge im lagervariante

                sql = " l.VariantenID =" + VariantenID.ToString() +
                    " AND l.LagerplatzID =" + LagerplatzID.ToString();

                // The same total becomes fpBestand of the variant at this storage place, so the
                // two tables agree. The condition uses the alias l given in the table argument.
                con.UpdateValues("lagervariante l", sql, new Parameter("fpBestand", DB_Connection.DecimalToDBDecimal(mengen[2])));

                // Commit happens only after both updates succeed. An exception in any step leaves
                // both tables unchanged.
                con.Commit();

            }
            catch (Exception ex)
            {
                // After the rollback the method returns null instead of text, so callers must
                // handle a null result.
                con.Rollback();
                return null;
            }

            // The database has already been changed by this point whatever the flag says. The flag
            // only chooses which text comes back.
            if (returnStringBuilder)
            {
                FaPI.Append(" " + Sprachtools.Translate("Lagerbestand")+": ");
                // With the example numbers the text reads "Lagerbestand: 5 \rightarrow 8", with
                // the old free amount before the marker and the new one after it.
                FaPI.AppendFormat("{0} {1} {2} ", mengen[1], "\\rightarrow", mengen[2]);
                return FaPI;
            }
            else
            {
                FaPI.Append(" " + Sprachtools.Translate("Keine Änderung") + ".");
                return FaPI;
            }
        }

        /// <summary>
        /// Public entry point. It passes RessourcenArchivieren as false and the position's current
        /// parent ID, so the parent check in the overload changes nothing here.
        /// </summary>
        public void Save(int FEAID, bool delTechMember)
        {
            Save(FEAID, delTechMember, false, oberPositionID);
        }

        /// <summary>
        /// Handles a deleted position first, by archiving it or removing its row. It then writes
        /// the row if needed and recurses into the sub-positions. Children are saved with this
        /// position's ID as their parent.
        /// </summary>
        private void Save(int FEAID, bool delTechMember, bool RessourcenArchivieren, int oberPositionID)
        {
            // A parent ID of 0 means "keep the current parent". Any other differing value
            // re-parents this position before it is written.
            if (oberPositionID != 0 && this.oberPositionID != oberPositionID)
            {
                this.oberPositionID = oberPositionID;
            }

            // Stays true when the position is removed outright or was never stored. The save block
            // at the end is then skipped, so no row is written for it.
            bool unarchivieren = false;
            // Only deleted positions that are not yet hidden take the delete or archive path.
            // Hidden ones are already archived and go straight to saving.
            if (isDeleted && !IsHidden)
            {
                unarchivieren = true;
                try
                {
                    // A new position has no row yet. It is only unlinked from its parent further
                    // down.
                    if (!isNew)
                    {
                        try
                        {
                            dbConn.BeginTransaction();

                            // && binds tighter than ||, so RessourcenArchivieren gates only the
                            // five resource types. Material, technology and operation positions
                            // are always archived. Werkzeuge positions never are.
                            if ((Typ == FAPositionsTyp.Arbeitskraftgruppe || Typ == FAPositionsTyp.LohnPool || Typ == FAPositionsTyp.Mitarbeiter ||
                                Typ == FAPositionsTyp.Maschine || Typ == FAPositionsTyp.MaschPool) && RessourcenArchivieren ||
                                Typ == FAPositionsTyp.Material || Typ == FAPositionsTyp.Technologie || Typ == FAPositionsTyp.Arbeitsgang)
                            {
                                // Setting isModified forces the save block below to write the row,
                                // including the link to the deletion snapshot. Clearing
                                // unarchivieren lets that block run.
                                isModified = true;
                                unarchivieren = false;
                                //Schritt 1 Dateninhalt generieren und abspeichern.
                                gelöschteFAPDaten = GelöschteFAPDaten.ErzeugeGFAPausFAP(this);
                                //Schritt 2 den Unterpositionscounter setzen und den Unterpositionsnummern eine 17XXXX geben, sodass in der FA-Übersicht der Ersatzteilliste die Position automatisch nach unten rutscht.
                                //Die 17XXXX markiert eine "Fertigungsauftragsposition gelöscht"-Position.
                                OberPosition.UnterpositionVerdecken(this);
                                PositionsNummerFürGelöschtePosition();
                                // The sub-rows of non-operation positions are deleted from the
                                // database directly. Those of an operation are archived one by one
                                // in the else branch.
                                if (Typ != FAPositionsTyp.Arbeitsgang)
                                {
                                    //beim Verschieben, wenn Material verändert wird, wird die Zuordnung verloren
                                    dbConn.DeleteMultipleRows("FertigungsauftragsPosition", "OberPositionID=" + ID.ToString());
                                    // Protokolleintrag bei Lager-Pflege
                                    if (typ == FAPositionsTyp.Material
                                        || typ == FAPositionsTyp.Technologie)
                                    {
                                        LagerentnahmeArchivieren();
                                    }
                                }
                                else
                                {
                                    // Iterating from the end keeps the remaining indices valid if
                                    // a child removes itself from the list while it is saved.
                                    for (int i = unterPositionen.Count - 1; i >= 0; i--)
                                    {
                                        FertigungsauftragPosition p = (FertigungsauftragPosition)unterPositionen[i];
                                        p.isDeleted = true;
                                        p.PositionsNummerSetPrefix(999999);
                                        // Each child is saved with RessourcenArchivieren set to
                                        // true, so resource children of an operation are archived
                                        // rather than deleted. This position is their parent.
                                        p.Save(FEAID, false, true, this.ID);
                                    }
                                }

                            }
                            else
                            {
                                // Other types are deleted outright. unarchivieren stays true, so
                                // the row is not written again below.
                                dbConn.DeleteRow("FertigungsauftragsPosition", "PositionID=" + ID.ToString());
                            }

                            // With delTechMember, the technology plan entry behind the position is
                            // removed as well. For an operation, that includes all of its external
                            // services.
                            if (Typ == FAPositionsTyp.Arbeitsgang && delTechMember)
                            {
                                if (fremdleistungen.Count != 0)
                                    while (fremdleistungen.Count != 0) fremdleistungen[0].Delete();
                                feAuftrag.Technologie.Positioncollection.Remove(TechPosition);
                                // Clears the link to the removed technology position before the
                                // row is written.
                                TechPosID = 0;
                            }
                            else if (delTechMember)
                            {

                                // For the other types, the entry is looked up in the parent's
                                // technology position. Nothing is removed from the plan when the
                                // parent has none.
                                TechnologiePosition op = OberPosition.TechPosition;
                                if (op != null)
                                {
                                    if (Typ == FAPositionsTyp.Technologie)
                                    {
                                        dbConn.DeleteMultipleRows("FertigungsauftragsPosition", "OberPositionID=" + ID.ToString());

                                        // The loop stops right after the removal, so only the
                                        // first matching assembly goes. The enumeration does not
                                        // continue over the changed collection.
                                        foreach (BaugruppenPosition b in op.BaugruppenCollection)
                                            if (b.TechnologieID == KomponentenID)
                                            {
                                                op.BaugruppenCollection.Remove(b, true);
                                                break;
                                            }
                                    }
                                    else
                                    {
                                        if (Typ == FAPositionsTyp.Material)
                                        {
                                            // A direct article is matched by its material
                                            // assignment ID. Any other material is matched by
                                            // comparing the variant ID with KomponentenID.
                                            if (TechPosMatzuordnung.IsDirektArtikel)
                                            {
                                                foreach (MaterialPosition p in op.MaterialCollection)
                                                    if (p.MatZuOrdnungID == TechPosMatZuordnungID)
                                                    {
                                                        op.MaterialCollection.Remove(p, true);
                                                        break;
                                                    }
                                            }
                                            else
                                            {
                                                foreach (MaterialPosition p in op.MaterialCollection)
                                                    if (p.VariantenID == KomponentenID)
                                                    {
                                                        op.MaterialCollection.Remove(p, true);
                                                        break;
                                                    }

                                            }
                                        }
                                        else
                                        {
                                            if (Typ == FAPositionsTyp.Maschine || Typ == FAPositionsTyp.MaschPool ||
                                                Typ == FAPositionsTyp.Werkzeuge || Typ == FAPositionsTyp.Mitarbeiter ||
                                                Typ == FAPositionsTyp.LohnPool || Typ == FAPositionsTyp.Arbeitskraftgruppe)
                                            {
                                                // Resource positions remove the own-work resource
                                                // whose ID equals KomponentenID from the parent
                                                // operation.
                                                foreach (EigenleistungRessourcen er in op.Arbeitsgang.Eigenleistung.Ressourcen)
                                                    if (er.Ressource.ID == KomponentenID)
                                                    {
                                                        op.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(er);
                                                        break;
                                                    }
                                            }
                                            else
                                            {
                                                // Any other type aborts. The catch below rolls back
                                                // the whole transaction, and the outer catch wraps
                                                // the message.
                                                throw new ApplicationException(Sprachtools.Translate("Unbekannter Typ in einer Unterfertigungsauftragposition."));
                                            }
                                        }
                                    }
                                }
                            }
                            // All deletes, archivings and child saves above share this one
                            // transaction on dbConn.
                            dbConn.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Rolls back and rethrows, so the outer catch can wrap the error in a
                            // translated message.
                            dbConn.Rollback();
                            throw;
                        }
                    }

                    // Runs for new and stored positions alike, including archived ones, so the
                    // parent no longer lists this position in memory.
                    if (oberPosition != null)
                        oberPosition.UnterPositionen.Remove(this);
                }
                catch (Exception ex)
                {
                    // Any failure in the delete path surfaces as an ApplicationException, with the
                    // original exception kept as the inner exception.
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der AuftragsPosition! {0}", ex.Message), ex);
                }
            }
            // Reached by positions that were not deleted, positions that were just archived, and
            // hidden positions.
            if (!unarchivieren)
            {
                // A hidden position whose deletion snapshot already has a database ID only gets
                // its quantities rewritten. Otherwise the full row is written when it is modified.
                if (IsHidden && gelöschteFAPDaten.ID > 0)
                {
                    // Soll-Werte müssen bei Änderungen korrigiert werden!
                    if (!isNew) { SaveMengen(); }
                }
                else
                {
                    try
                    {
                        if (isModified)
                        {
                            // ------ Aktuelle SQL-Anweisung aktualisieren ----------------
                            Parameter oberpos;
                            // A position without a parent is stored with a NULL OberPositionID.
                            if (oberPosition == null)
                                oberpos = new Parameter("OberPositionID", null);
                            else
                                oberpos = new Parameter("OberPositionID", oberPosition.ID);

                            Parameter fapgeloescht;
                            if (gelöschteFAPDaten == null)
                                fapgeloescht = new Parameter("fapGeloeschtID", null);
                            else
                            {
                                // The snapshot is saved first so that its ID exists before it is
                                // stored in fapGeloeschtID.
                                gelöschteFAPDaten.Save();
                                fapgeloescht = new Parameter("fapGeloeschtID", gelöschteFAPDaten.ID);
                            }

                            int archv = bArchiv ? 1 : 0; //da DB-Typ "tinyint(1)" nicht erkannt wird, Umweg über int...ideal wäre "bool"
                            // Each quantity and time is stored as a value column plus a unit
                            // column (WE). A missing plan amount without scrap is written as 0
                            // with no unit.
                            Parameter[] p = {
                                            new Parameter("AuftragID", FEAID),
                                            new Parameter("eTyp", typ),
                                            new Parameter("eStatus", eStatus),
                                            new Parameter("bArchiv",archv),
                                            new Parameter("fixeKosten", this.fixeKosten),
                                            new Parameter("fpMengeAGSoll",mengeAGSoll),
                                            new Parameter("fpIstMenge", this.IstMenge.Wert),
                                            new Parameter("fpIstMengeWE", this.IstMenge.AktEinheit),
                                            new Parameter("fpSollMenge",this.SollMenge.Wert),
                                            new Parameter("fpSollMengeWE",this.SollMenge.AktEinheit),
                                            new Parameter("fpSollMengeOhneAusschuss",this.fpSollMengeOhneGeplantenAusschuss!=null?this.fpSollMengeOhneGeplantenAusschuss.Wert:0),
                                            new Parameter("fpSollMengeOhneAusschussWE",this.fpSollMengeOhneGeplantenAusschuss!=null?this.fpSollMengeOhneGeplantenAusschuss.AktEinheit:null),
                                            new Parameter("fpNacharbeit",this.Nacharbeit.Wert),
                                            new Parameter("fpNacharbeitWE",this.Nacharbeit.AktEinheit),
                                            new Parameter("fpAusschuss",this.Ausschuss.Wert),
                                            new Parameter("fpAusschussWE",this.Ausschuss.AktEinheit),
                                            new Parameter("fpMehrarbeit",this.Mehrarbeit.Wert),
                                            new Parameter("fpMehrarbeitWE",this.Mehrarbeit.AktEinheit),
                                            new Parameter("fpSollZeit",this.SollZeit.Wert),
                                            new Parameter("fpSollzeitWE",this.SollZeit.AktEinheit ),
                                            new Parameter("fpIstZeit",this.IstZeit.Wert ),
                                            new Parameter("fpIstZeitWE",this.IstZeit.AktEinheit),
                                            new Parameter("fpSollzeitMaschine",this.SollZeitMaschine.Wert),
                                            new Parameter("fpSollzeitMaschineWE",this.SollZeitMaschine.AktEinheit),
                                            new Parameter("fpIstzeitMaschine",this.IstZeitMaschine.Wert),
                                            new Parameter("fpIstzeitMaschineWE",this.IstZeitMaschine.AktEinheit),
                                            new Parameter("fpRuestzeitIst",this.RüstzeitIst.Wert),
                                            new Parameter("fpRuestzeitIstWE",this.RüstzeitIst.AktEinheit),
                                            new Parameter("fpRuestzeitSoll",this.RüstzeitSoll.Wert),
                                            new Parameter("fpRuestzeitSollWE",this.RüstzeitSoll.AktEinheit),
                                            new Parameter("fpSollKosten",this.SollKosten),
                                            new Parameter("fpIstKosten",this.IstKosten),
                                            new Parameter("fpMengeEF",this.MengeEF.Wert),
                                            new Parameter("fpMengeEFWE",this.MengeEF.AktEinheit),
                                            new Parameter("fpMengeFF",this.MengeFF.Wert),
                                            new Parameter("fpMengeFFWE",this.MengeFF.AktEinheit),
                                            new Parameter("fpMengeLager",this.MengeLager.Wert),
                                            new Parameter("fpMengeLagerWE",this.MengeLager.AktEinheit),
                                            new Parameter("fpEingelagert",this.Eingelagert.Wert),
                                            new Parameter("fpEingelagertWE",this.Eingelagert.AktEinheit),
                                            new Parameter("fpEntnahme",this.Entnahme.Wert),
                                            new Parameter("fpEntnahmeWE",this.Entnahme.AktEinheit),
                                            new Parameter("fpSeriennrMenge",this.SeriennrMenge.Wert),
                                            new Parameter("fpSeriennrMengeWE",this.SeriennrMenge.AktEinheit),
                                            new Parameter("aPositionsNummer",this.aPositionsNummer),
                                            new Parameter("KomponentenID",this.komponentenID),
                                            new Parameter("dateBestellung",Bestelldatum),
                                            new Parameter("LagerplatzID",DB_Connection.NullsafeInt(lagerPlatzID)),
                                            new Parameter("TechPosID", DB_Connection.NullsafeInt(TechPosID)),
                                            new Parameter("LieferantenID", DB_Connection.NullsafeInt(LieferantenID)),
                                            new Parameter("TechPosMatID", techposmatID),
                                            new Parameter("bFremdleistungAbgeschlossen",fremdleistungAbgeschloßen),
                                            new Parameter("fpFortschritt",Fortschritt),
                                            oberpos,
                                            fapgeloescht
                                               };

                            if (isNew)
                            {
                                // Inserting returns the new key, which later rows use as the
                                // parent ID when the children are saved.
                                positionID = dbConn.InsertValues_ID("Fertigungsauftragsposition", p);
                            }
                            else
                            {
                                // An existing row is updated in place by its key.
                                dbConn.UpdateValues("Fertigungsauftragsposition", "PositionID = " + positionID.ToString(), p);
                            }
                            // The row lock info is refreshed after every write, so it matches the
                            // row as just stored.
                            rowVersionInfo = CreateDataRowLocker();
                            // Resetting both flags keeps a second Save from inserting the row
                            // again or rewriting it unchanged.
                            isNew = false;
                            isModified = false;
                        }

                        // Children are saved even when this row was not modified, so changes
                        // further down the tree are written as well.
                        for (int i = 0; i < UnterPositionen.Count; i++)
                        {
                            FertigungsauftragPosition p = (FertigungsauftragPosition)UnterPositionen[i];
                            // A deleted child that is not hidden removes itself from this list
                            // while saving, so the index steps back to avoid skipping the next child.
                            if (p.isDeleted && !p.IsHidden) i--;
                            // Children are saved with delTechMember set to true, so a deleted
                            // child also removes its technology plan entry.
                            p.Save(FEAID, true, false, this.ID);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from writing this row or any child surface as a ZephirException
                        // that carries only the translated message.
                        throw new ZephirException(Sprachtools.Translate("Fehler beim Speichern der Auftragsposition: {0}",ex.Message));
                    }
                }
            }
        }
    }
}
