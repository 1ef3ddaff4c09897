/*
 * Writes one article line item of a document to the table bestellungartikelpositionen and keeps
 * the quantities of linked positions in step. Save is the full path: it derives some quantities
 * from the document type, opens a transaction, moves quantity from the predecessor and calls
 * Insert for new rows, then writes every column, the texts and the follow-up flag, registers the
 * position with its document and commits. QuickSave writes only the chosen quantity columns, and
 * opens edit mode on the document for that call if it is not already open. The text savers share
 * one pattern: they turn RTF with no visible text into an empty string, check the length, and
 * either return a Parameter for the batched update in SaveTexte or write the column at once. The
 * Only4Import helpers change flags and quantities directly for imports.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using FMath = WindowsControlLibrary.FMath;

namespace WaWi.Belege.Base;

public partial class BasisArtikelPosition : IArtikelPosition, IPosition, IDatabaseRow, ILagerplanung, IDisposable
{
    /// <summary>
    /// Takes this position's quantity off the predecessor's open quantity, or puts it back. It
    /// returns without doing anything when the quantity is zero, the predecessor ID is not valid,
    /// the predecessor is not a BasisArtikelPosition, or the predecessor's document is a purchase
    /// invoice or an incoming invoice.
    /// </summary>
    private void Mengenüberführung_Rohstoff(Option Option)
    {
        if (menge == 0m || !DatensatzToolkit.IsValidID(vorgängerPositionID)) return;

        if (VorgängerPosition is not BasisArtikelPosition basisArtikelPosition)
            return;
        IBeleg beleg2 = basisArtikelPosition.Beleg;

        BelegTyp belegTyp = beleg2.BelegTyp;
        if (belegTyp == BelegTyp.Einkaufs_Eingangsrechnung || belegTyp == BelegTyp.Einkaufsrechnung) return;

        // Option.Normal books the quantity forward and any other option books it back. The sign of
        // menge6 carries that direction into ResteVerwerter.
        bool flag = Option == Option.Normal;
        decimal menge6 = Option == Option.Normal ? menge : -menge;
        // Only forward bookings are checked against the predecessor's quantity, compared by
        // absolute value. Example: predecessor Menge 10 and AbgerufeneMenge 8, with this menge 3,
        // gives |8 + 3| = 11 > 10, so it throws; with menge 2 the sum is 10 and the booking
        // passes.
        if (flag && Math.Abs(basisArtikelPosition.AbgerufeneMenge + menge6) > Math.Abs(basisArtikelPosition.Menge))
            throw new ApplicationException(Sprachtools.Translate("Achtung die abgerufene Menge ist zu groß"));
        // Call-off documents skip the predecessor update entirely.
        if (!BelegTypen.IsAbrufbeleg(beleg.BelegTyp))
        {
            // A predecessor document that is not a main document is put into edit mode with this
            // document's lock token and list of locked main documents. Its ID is then recorded on
            // this document as locked.
            if (!BelegTypen.IsHauptbeleg(belegTyp))
            {
                beleg2.QueryEditmode(false, beleg.RowLockerToken, beleg.GesperrteHauptBelegeIDs_List);
                (beleg as BelegBase).AddGesperrtenBeleg(beleg2.ID);
            }

            // The remaining quantity is booked on the predecessor using both document types and
            // the signed quantity; the second amount passed is zero.
            PositionsToolkit.ResteVerwerter(dbConn, basisArtikelPosition.Beleg.BelegTyp, beleg.BelegTyp, basisArtikelPosition, menge6, 0m,
                Option.Rückgängig);
        }
    }

    /// <summary>
    /// Import hook. Each argument that has a value is applied on its own and written to the
    /// database at once. SetModifiedExt is called only when the UPDATE changed a row.
    /// </summary>
    public void Only4Import_SetData(bool? Lagerbebucht, decimal? AbgerufeneMenge, decimal? InRechnung,
        decimal? Routoure, decimal? Auxilary)
    {
        if (Lagerbebucht.HasValue)
        {
            lagerbebucht = Lagerbebucht.Value;
            var anz = dbConn.UpdateValues("bestellungartikelpositionen",
                "BestellungartikelpositionenID=" + ID,
                new Parameter("bLagerBebucht", lagerbebucht));
            if (anz > 0) beleg.SetModifiedExt();
        }

        // AbgerufeneMenge is a change added to the current value, and the result is kept in the
        // range 0 to menge. Example: current 4, menge 10, argument -6 gives -2, which is stored as
        // 0; argument +9 gives 13, which is stored as 10.
        if (AbgerufeneMenge.HasValue)
        {
            var tempabgerufeneMenge = AbgerufeneMenge.Value + this.abgerufeneMenge;
            this.abgerufeneMenge = tempabgerufeneMenge.Clamp(0, menge);
            var anz = dbConn.UpdateValues("bestellungartikelpositionen",
                "BestellungartikelpositionenID=" + ID,
                new Parameter("fpAbgerufeneMenge", abgerufeneMenge));
            if (anz > 0) beleg.SetModifiedExt();
        }

        // Same rule as for AbgerufeneMenge: the value is added to inRechnung and kept between 0
        // and menge before it is written.
        if (InRechnung.HasValue)
        {
            var tempInRechnung = InRechnung.Value + this.inRechnung;
            this.inRechnung = tempInRechnung.Clamp(0, menge);
            var anz = dbConn.UpdateValues("bestellungartikelpositionen",
                "BestellungartikelpositionenID=" + ID,
                new Parameter("fpInRechnung", inRechnung));
            if (anz > 0) beleg.SetModifiedExt();
        }
    }

    /// <summary>
    /// Marks this position in memory only as a raw-material surcharge follow-up of the given
    /// position and clears its unit. Nothing is written until the next Save.
    /// </summary>
    public void Only4Import_SetzeParameterFürRohstoffPosition(int VorgängerPositionID)
    {
        folgeverarbeitungsParentID = VorgängerPositionID;
        folgeverarbeitungsTyp = FolgeverarbeitungsTyp.Rohstoffaufpreis;
        WaWiEinheit = WaWiEinheit.LeereEinheit;
    }

    /// <summary>
    /// Convenience overload that writes a single quick-save column.
    /// </summary>
    public void QuickSave(QuickSaveEnumPos Param, Token Token)
    {
        QuickSave([Param], Token);
    }

    /// <summary>
    /// Writes only the quantity columns named in Params. A position that has no row yet goes
    /// through the full Save instead, because there is nothing to update.
    /// </summary>
    public void QuickSave(QuickSaveEnumPos[] Params, Token Token)
    {
        if (isnew)
        {
            Save();
            return;
        }

        // Records whether this call opened edit mode on the document, so that only this call
        // leaves it again.
        var neuesEditTokenErstellt = false;
        if (!beleg.Editiermodus)
        {
            beleg.QueryEditmode(false, Token);
            if (!beleg.Editiermodus)
                throw new ApplicationException(Sprachtools.Translate(
                    "Der Beleg kann nicht gespeichert werden, da er sich nicht im Bearbeitungsmodus befindet."));
            neuesEditTokenErstellt = true;
        }

        // Needs write permission on role "0B" for purchase documents and "11" for all others.
        // Without it the method returns silently. Edit mode is left here by hand, because the
        // finally block below is not reached from this early return.
        if (!User.Current.RolePermission(BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) ? "0B" : "11", RoleAccess.Write))
        {
            if (neuesEditTokenErstellt)
                beleg.LeaveEditmode(false, beleg);
            return;
        }

        // Starts with the dummy transaction so that the catch block can call Rollback even if
        // BeginTransaction itself throws.
        IDbTransaction dbtrans = DummyTransaction.Instance;
        try
        {
            dbtrans = dbConn.BeginTransaction();

            var upd = new ParameterArray();
            // Values of the enum without a case are ignored. Duplicate entries add the same column
            // again.
            foreach (var qsPar in Params)
                switch (qsPar)
                {
                    case QuickSaveEnumPos.fpAbgerufeneMenge:
                        upd.Add(new Parameter("fpAbgerufeneMenge", AbgerufeneMenge));
                        break;

                    case QuickSaveEnumPos.fpInRechnung:
                        upd.Add(new Parameter("fpInRechnung", InRechnung));
                        break;

                    case QuickSaveEnumPos.fpRetoureMenge:
                        upd.Add(new Parameter("fpRetoureMenge", retoureMenge));
                        break;

                    // The column name is fpAbschlagMenge, and a missing abschlagsMenge goes
                    // through NullSafeDecimal before it is written.
                    case QuickSaveEnumPos.fpAbschlagsMenge:
                        upd.Add(new Parameter("fpAbschlagMenge", DbTools.NullSafeDecimal(abschlagsMenge)));
                        break;
                }

            // With no columns collected, no UPDATE runs, but the document is still marked modified
            // and the transaction is still committed.
            if (upd.Count > 0)
                dbConn.UpdateValues("bestellungartikelpositionen",
                    "BestellungArtikelPositionenID=" + id, upd.ToArray());

            // The modified flag is set inside the transaction and cleared only after Commit
            // succeeds. If Commit throws, the flag stays set and the exception is rethrown after
            // Rollback.
            beleg.SetModified();
            dbtrans.Commit();
            beleg.ResetModified();
        }
        catch
        {
            dbtrans.Rollback();
            throw;
        }
        finally
        {
            // Errors while leaving edit mode are swallowed so that they cannot hide the result or
            // the exception of the write itself.
            if (neuesEditTokenErstellt)
                try
                {
                    beleg.LeaveEditmode(false, beleg);
                }
                catch
                {
                    // ignored
                }
        }
    }

    #region ILagerplanung-Member

    public void RefreshLagerplanungen()
    {
        // Replaces the cached stock plans with a fresh read for this position ID; the second
        // argument is passed as false.
        lagerPlanungen = WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung.GetLagerplanungen2(id, false);
    }

    #endregion

    /// <summary>
    /// Reloads every column of this position from the database. The left joins also fetch the
    /// document ID of the predecessor position as VgBelegID and the place name aOrt, and they still
    /// return the row when either link is missing.
    /// </summary>
    public void Reload()
    {
        var dbResult = dbConn.getResultReaderEx("SELECT bap.*,bapv.BestellungID AS VgBelegID, o.aOrt" +
                                                " FROM bestellungartikelpositionen bap" +
                                                " LEFT JOIN bestellungartikelpositionen bapv ON bap.VorgaengerArtikelPositionenID=bapv.BestellungArtikelPositionenID" +
                                                " LEFT JOIN ort o ON o.OrtID = bap.OrtID " +
                                                " WHERE bap.BestellungArtikelPositionenID=" + ID
                                                );
        try
        {
            // An ID with no row throws instead of leaving the object half loaded. The reader is
            // disposed in every case.
            if (!dbResult.Read()) throw new ApplicationException(Sprachtools.Translate("Position nicht in Datenbank vorhanden"));
            Load(dbResult);
        }
        finally
        {
            dbResult?.Dispose();
        }
    }

    /// <summary>
    /// Clears the cached batch-number handling. Save reads ChargenNrVerwOhneArtikelLaden again when
    /// it builds its parameters.
    /// </summary>
    internal void Reset_ChargenNrVerw()
    {
        chargenNrVerwOhneArtikelLaden = null;
    }

    /// <summary>
    /// Clears the cached serial-number handling that Save reads through
    /// SerienNrVerwOhneArtikelLaden.
    /// </summary>
    internal void Reset_SerienNrVerw()
    {
        serienNrVerwOhneArtikelLaden = null;
    }

    /// <summary>
    /// Full write of the position in one transaction. Any failure rolls it back and is rethrown as
    /// an ApplicationException, and isnew stays true, so a later Save tries the insert again.
    /// </summary>
    public void Save()
    {
        // Articles with stock keeping must have a target store. For all other positions the target
        // store is cleared, so LagerPlatzID is written as null.
        if (Artikel != null && artikel.BasisArtikel.Bestandführung)
        {
            if (zielLager == null && zielLager == null)
                throw new ZephirIllegalOperationException(Sprachtools.Translate(
                    "Das Lager darf nicht leer sein. Aktualisieren Sie die Position {0} im Beleg {1}.",
                    belegPositionsNummer, beleg.VolleNummer));
        }
        else
        {
            zielLager = null;
        }

        IDbTransaction dbtrans = DummyTransaction.Instance;
        try
        {
            var belegTyp = beleg.BelegTyp;
            // In delivery-type article documents, and for gross-profit and automatic
            // sales-surcharge positions, the invoiced quantity is always set to the full quantity
            // before it is written.
            if (beleg is IArtikelBeleg && (belegTyp == BelegTyp.Lieferschein || belegTyp == BelegTyp.Kommissionsschein ||
                                           belegTyp == BelegTyp.Anforderungsbeleg || belegTyp == BelegTyp.Produktionsschein ||
                                           belegTyp == BelegTyp.Rücklieferung || belegTyp == BelegTyp.Fertigungsschein) ||
                positionsTyp == PositionsTyp.Rohertrag                                                    ||
                positionsTyp == PositionsTyp.AutomatischerVKAufpreis)
                //inRechnung ist bei Positionen in Lieferscheen bzw. Aufpreisen nun mal immer bereits in Rechnungsstellung.
                inRechnung = menge;

            // In invoice documents of article documents, the return quantity is set to the full
            // quantity.
            if (beleg is IArtikelBeleg && BelegTypen.IsRechnungsbeleg(beleg.BelegTyp)) retoureMenge = menge;

            dbtrans = dbConn.BeginTransaction();

            // For a new position the quantity is moved from the predecessor before Insert, so an
            // over-booking throws before any row is created. The serial single objects are copied
            // after the insert.
            if (isnew)
            {
                Mengenüberführung(Option.Normal);
                Insert();
                SerialÜbernahme();
                BelegHistoryHelper.ItemHinzugefügt(beleg, this);
            }
            else
            {
                BelegHistoryHelper.ItemGeändert(beleg, this);
            }
            // EinzelObjekte are saved on both paths, inside the same transaction.
            EinzelObjekte.Save();
            beleg.SetModified();

            // A due date is written only for purchase invoices, which use FälligkeitsDatum2, and
            // for purchase credit notes, which use bestFälligkeitsDatum. Every other document type
            // writes null to datefaellig2.
            ZephirDate fälligkeitsDatum = null;
            if (beleg.BelegTyp == BelegTyp.Einkaufsrechnung || beleg.BelegTyp == BelegTyp.Einkaufs_Eingangsrechnung)
                fälligkeitsDatum = FälligkeitsDatum2;
            else if (beleg.BelegTyp == BelegTyp.Einkaufsgutschrift || beleg.BelegTyp == BelegTyp.Einkaufs_Gutschrift)
                fälligkeitsDatum = bestFälligkeitsDatum;

            // When the supplier catalog row referenced by katalogartikelID no longer exists, the
            // Lieferantenartikel property is cleared before the row is written.
            if (katalogartikelID > 0 &&
                dbConn.getScalar(
                    $"SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID={katalogartikelID} LIMIT 1") ==
                null)
                Lieferantenartikel = null;

            // The gross profit is taken from Rohertrag_BW right before writing, so the stored
            // value matches the current prices.
            rohertrag = Rohertrag_BW;
            // One parameter for each column. Optional IDs go through NullsafeInt, and stores that
            // are missing become null IDs. aKundenPositionsNummer packs five values separated by
            // newlines: KundenPositionsNummer, ZeichenKunde, LagerKunde, vdaVerwSchl as an integer
            // and quellBelegIdOhneQuellbeleg. Code that reads the column must split it in that
            // order.
            var param = new ParameterArray(
                new Parameter("aArtikelNummer", artikelNummer),
                new Parameter("aArtikelNummer2", artikelNummer2),
                new Parameter("aKundenartikelnummer", kundenartikelnummer),
                new Parameter("KundenArtikelstammID", DB_Connection.NullsafeInt(kundenArtikelstammID)),
                new Parameter("bVerkaufKonsignation", verkaufkonsignation),
                new Parameter("bEinkaufKonsignation", einkaufkonsignation),
                new Parameter("aBez1", bezeichnung1),
                new Parameter("aBez2", bezeichnung2),
                new Parameter("aNotizen", notizen),
                new Parameter("aZeichnungsnummer", zeichnungsnummer),
                new Parameter("aVersion", version),
                new Parameter("fpGesamtPreis", GesamtPreis),
                new Parameter("fpEinzelPreis", einzelPreis),
                new Parameter("fpMenge", menge),
                new Parameter("fpInRechnung", InRechnung),
                new Parameter("fpRetoureMenge", retoureMenge),
                new Parameter("fpAbgerufeneMenge", AbgerufeneMenge),
                new Parameter("fpAbschlagmenge", DbTools.NullSafeDecimal(abschlagsMenge)),
                new Parameter("fpRabatt", rabatt),
                new Parameter("fpEKRabatt", lieferantenrabatt),
                new Parameter("fpVKPreis", VKpreis),
                new Parameter("bKonditionsartikel", konditionsArtikel),
                new Parameter("BelegPosition", belegPosition),
                new Parameter("steuerschluesselID", stSchlID),
                new Parameter("kostenkontoID", DB_Connection.NullsafeInt(kostenkontoID)),
                new Parameter("SammelkontoEK", DbTools.NullSafeID(DatensatzToolkit.GetNullSafeID(SammelkontoEK))),
                new Parameter("SammelkontoVK", DbTools.NullSafeID(DatensatzToolkit.GetNullSafeID(SammelkontoVK))),
                new Parameter("QStGewinnStID", DB_Connection.NullsafeInt(qStSchlüsselGewinnID)),
                new Parameter("QStMwStID", DB_Connection.NullsafeInt(qStSchlüsselMwStID)),
                new Parameter("QStGwStID", DB_Connection.NullsafeInt(qStSchlüsselGwStID)),
                new Parameter("OrtID", DB_Connection.NullsafeInt(ortID)),
                new Parameter("kostenstelleID", DB_Connection.NullsafeInt(kostenstelleID)),
                new Parameter("kostentraegerID", DB_Connection.NullsafeInt(kostenträgerID)),
                new Parameter("VertreterID1", DB_Connection.NullsafeInt(vertreterID1)),
                new Parameter("VertreterID2", DB_Connection.NullsafeInt(vertreterID2)),
                new Parameter("ProzentFuerVertreter2", prozentFürVertreter2),
                new Parameter("AusgangslagerplatzID", ausgangslager == null ? null : ausgangslager.ID),
                new Parameter("LagerPlatzID", zielLager == null ? null : zielLager.ID),
                new Parameter("dateLieferfrist", lieferfrist),
                new Parameter("datefaellig2", fälligkeitsDatum),
                new Parameter("LieferanschriftID", DB_Connection.NullsafeInt(lieferanschriftID)),
                new Parameter("fpEKP", ekp),
                new Parameter("EKFaktorID", ekf.ID),
                new Parameter("eEinheitModus", einheit.Modus),
                new Parameter("ePositionsTyp", positionsTyp),
                new Parameter("xArtikelDruckAnsicht", artikelDruckAnsicht),
                new Parameter("xStuecklistenImportType", stücklistenImportType),
                new Parameter("xStuecklistenImportObjekte", stücklistenImportObjekte),
                new Parameter("xTeilsumme", teilsummenZugehörigkeit),
                new Parameter("ArtikelID", DB_Connection.NullsafeInt(artikelID)),
                new Parameter("StuecklisteID", DB_Connection.NullsafeInt(stücklisteID)),
                new Parameter("LieferantenArtikelstammID", DB_Connection.NullsafeInt(katalogartikelID)),
                new Parameter("FolgeverarbeitungsParentID",
                    DB_Connection.NullsafeInt(folgeverarbeitungsParentID)),
                new Parameter("projektID", DB_Connection.NullsafeInt(projektID)),
                new Parameter("bSkonto", skontierbar),
                new Parameter("bProvision", provisionierbar),
                new Parameter("bDirektlieferung", direktlieferung),
                new Parameter("bPositionReservieren", positionReservieren),
                new Parameter("aBelegPositionsNummer", belegPositionsNummer),
                new Parameter("aBelegPositionsNummerAlternativ", belegPositionsNummerAlternativ),
                new Parameter("aKundenPositionsNummer", KundenPositionsNummer + "\n" +
                                                        ZeichenKunde + '\n' + LagerKunde + '\n' +
                                                        (int)vdaVerwSchl + '\n' +
                                                        quellBelegIdOhneQuellbeleg),
                new Parameter("aLieferantenNummer", bestellnummer),
                new Parameter("fpRohertrag", rohertrag),
                new Parameter("VorgaengerArtikelPositionenID",
                    DB_Connection.NullsafeInt(vorgängerPositionID)),
                // pos, das diese pos produziert hat. Für mehr-level-Produktion
                new Parameter("eAlternativPosition", AlternativPosition),
                new Parameter("ZugeordneterGeschaeftspartnerID",
                    DB_Connection.NullsafeInt(zugeordneterGeschäftspartnerID)),
                new Parameter("eSerienNrVerw",
                    SerienNrVerwOhneArtikelLaden.ID),
                new Parameter("eChargenNrVerw",
                    ChargenNrVerwOhneArtikelLaden.ID),
                new Parameter("bFix", istFix),
                new Parameter("bRetourePos", istRetourePos),
                new Parameter("VorgaengerFolgeVerarbeitungsID",
                    DB_Connection.NullsafeInt(vorgaengerFolgeVerarbeitungsID)),
                new Parameter("eFolgeverarbeitungsTyp",
                    DB_Connection.NullsafeInt((int)FolgeverarbeitungsTyp)),
                new Parameter("bEinkauf", einkaufbedarfsliste),
                new Parameter("VerknuepfteBestellungArtikelPositionID",
                    DB_Connection.NullsafeInt(verknuepfteBasisArtikelPositionID))
            );
            // The unit weight adds its own group of columns under the prefix fpEinzelGewicht.
            param.AddRange(WertEinheitParameter.ParameterArray("fpEinzelGewicht", gewicht));
            // New positions also pass through this UPDATE, so every column is written after Insert
            // on both paths.
            dbConn.UpdateValues("bestellungartikelpositionen",
                "BestellungArtikelPositionenID=" + ID,
                (Parameter[])param);
            // Writes the texts without SetModifiedExt, because the document was already marked
            // modified above.
            SaveTexte(false, false);

            // Only follow-up positions have a row in folgeartikelbelegzuordnung whose active flag
            // has to be written.
            if (isFolgeArtikelPosition)
                SaveFolgeartikelpositionAktiv();

            // The position is registered with its document before the commit. isnew changes only
            // after the commit succeeds.
            beleg.RegisterArtikelPosition(this);
            dbtrans.Commit();
            isnew = false;
        }
        catch (ZephirDuplicateEntryException ex)
        {
            // A duplicate key is reported with a translated message, and the original exception is
            // kept as the inner exception.
            dbtrans.Rollback();
            throw new ApplicationException(Sprachtools.Translate("Für diese Position existiert bereits ein Eintrag."),
                ex);
        }
        catch (Exception ex)
        {
            // Every other failure is rethrown with the same message, wrapped as an
            // ApplicationException.
            dbtrans.Rollback();
            throw new ApplicationException(ex.Message, ex);
        }
    }

    /// <summary>
    /// Achtung!!! diese Funktion arbeitet ohne Datenbankverbindung!
    /// Setzt die Verbindung zur verknüpften Position zurück.
    /// Diese Funktion ist für das Kopieren von ArtikelPositionen gedacht.
    /// </summary>
    public void ResetVerknüpftePosition()
    {
        // Only the in-memory link is cleared; the database is not touched.
        VerknuepfteBasisArtikelPosition = null;
    }

    /// <summary>
    /// Speichert nur die Artikelbezeichnung der Sprachvariante
    /// und setzt den Belegstatus nicht auf modified.
    /// </summary>
    public void SaveArtikelbezeichnung2Sprachvariante()
    {
        // Writes the second article description of the language variant directly.
        SaveArtikelbezeichnung2Sprachvariante(false);
    }

    /// <summary>
    /// Speichert nur die Artikelbezeichnung der Sprachvariante
    /// und setzt den Belegstatus nicht auf modified.
    /// </summary>
    public Parameter SaveArtikelbezeichnung2Sprachvariante(bool NurParameter)
    {
        // RTF with no visible text is stored as an empty string rather than as bare markup. A text
        // that the converter rejects with an ArgumentException is also stored as empty.
        string txtToSave;
        try
        {
            txtToSave = Converter.ConvertRtfToText(artikelbezeichnung2Sprachvariante) == ""
                ? ""
                : artikelbezeichnung2Sprachvariante;
        }
        catch (ArgumentException)
        {
            txtToSave = "";
        }

        // The text must fit into one database packet, with 64 characters kept free for the rest of
        // the statement.
        if (txtToSave.Length > dbConn.MaxPacketSize - 64)
            throw new ApplicationException(Sprachtools.Translate(
                "Der Kurztext kann auf Grund seiner Länge nicht gespeichert werden."));

        var param = new Parameter("aArtikelbezeichnung2Sprache", txtToSave);
        // With NurParameter the column is only prepared for a batched update, and nothing is
        // written. Otherwise the column is written and null is returned.
        if (NurParameter) return param;

        var anz = dbConn.UpdateValues("bestellungartikelpositionen",
            "BestellungArtikelPositionenID=" + ID, param);
        // This path calls SetModifiedExt, not SetModified, and only when a row was actually
        // changed.
        if (anz > 0) beleg.SetModifiedExt();
        return null;
    }

    /// <summary>
    /// Speichert nur die Artikelbezeichnung der Sprachvariante
    /// und setzt den Belegstatus nicht auf modified.
    /// </summary>
    public void SaveArtikelbezeichnungSprachvariante()
    {
        // Writes the first article description of the language variant directly.
        SaveArtikelbezeichnungSprachvariante(false);
    }

    /// <summary>
    /// Speichert nur die Artikelbezeichnung der Sprachvariante
    /// und setzt den Belegstatus nicht auf modified.
    /// </summary>
    public Parameter SaveArtikelbezeichnungSprachvariante(bool NurParameter)
    {
        // Same conversion as for the second description: empty visible text and unreadable RTF are
        // both stored as an empty string.
        string txtToSave;
        try
        {
            txtToSave = Converter.ConvertRtfToText(artikelbezeichnungSprachvariante) == ""
                ? ""
                : artikelbezeichnungSprachvariante;
        }
        catch (ArgumentException)
        {
            txtToSave = "";
        }

        // Same length limit: the packet size less 64 characters.
        if (txtToSave.Length > dbConn.MaxPacketSize - 64)
            throw new ApplicationException(Sprachtools.Translate(
                "Der Kurztext kann auf Grund seiner Länge nicht gespeichert werden."));

        var param = new Parameter("aArtikelbezeichnungSprache", txtToSave);
        // Returns the parameter unwritten for SaveTexte, or writes it and returns null.
        if (NurParameter) return param;

        var anz = dbConn.UpdateValues("bestellungartikelpositionen",
            "BestellungArtikelPositionenID=" + ID, param);
        if (anz > 0) beleg.SetModifiedExt();
        return null;
    }

    /// <summary>
    /// Speichert nur die Datumswerte d. Position und setzt den status nicht auf modifiziert.
    /// </summary>
    public void SaveDatumsWerte()
    {
        // The due date follows the same document-type rules as in Save, so both paths write the
        // same value to datefaellig2.
        ZephirDate fälligkeitsDatum = null;
        if (beleg.BelegTyp == BelegTyp.Einkaufsrechnung || beleg.BelegTyp == BelegTyp.Einkaufs_Eingangsrechnung)
            fälligkeitsDatum = FälligkeitsDatum2;
        else if (beleg.BelegTyp == BelegTyp.Einkaufsgutschrift || beleg.BelegTyp == BelegTyp.Einkaufs_Gutschrift)
            fälligkeitsDatum = bestFälligkeitsDatum;

        // Both date columns are always written together, and datefaellig2 may be null.
        var anz = dbConn.UpdateValues("bestellungartikelpositionen",
            "BestellungArtikelPositionenID=" + ID,
            new Parameter("dateLieferfrist", lieferfrist),
            new Parameter("datefaellig2", fälligkeitsDatum));
        if (anz > 0) beleg.SetModifiedExt();
    }

    /// <summary>
    /// Speichert nur die Notiz d. Position und setzt den Belegstatus nicht auf modifiziert.
    /// </summary>
    public void SaveFLNotiz()
    {
        // Writes the note directly.
        SaveFLNotiz(false);
    }

    /// <summary>
    /// Speichert nur die Notiz d. Position und setzt den Belegstatus nicht auf modifiziert.
    /// </summary>
    public Parameter SaveFLNotiz(bool NurParameter)
    {
        // Same empty-text rule as the other text savers, applied to the note.
        string txtToSave;
        try
        {
            txtToSave = Converter.ConvertRtfToText(flnotiz) == "" ? "" : flnotiz;
        }
        catch (ArgumentException)
        {
            txtToSave = "";
        }

        // Notes use the same packet-size limit, with their own error message.
        if (txtToSave.Length > dbConn.MaxPacketSize - 64)
            throw new ApplicationException(Sprachtools.Translate(
                "Die Notiz kann auf Grund ihrer Länge nicht gespeichert werden."));

        // Only the column aFlNotiz is set; NurParameter decides between returning the parameter
        // and writing it.
        var param = new Parameter("aFlNotiz", txtToSave);
        if (NurParameter) return param;

        var anz = dbConn.UpdateValues("bestellungartikelpositionen",
            "BestellungArtikelPositionenID=" + ID, param);

        if (anz > 0) beleg.SetModifiedExt();
        return null;
    }

    /// <summary>
    /// Speichert nur die Eigenschaft - Folgeverarbeitung dieser Position aktiv geschaltet ja/nein.
    /// Achtung: Diese Eigenschaft gilt nicht für alle Hauptbelege/ über alle Belege hinweg!!! 
    /// </summary>
    public void SaveFolgeartikelpositionAktiv()
    {
        // Sets eParam to 1 or 0 on every follow-up mapping row whose FolgeartikelPosID is this
        // position, whatever main position it belongs to.
        dbConn.nonquery("UPDATE folgeartikelbelegzuordnung" +
                        " SET eParam=" + (IsFolgeArtikelPositionAktiv ? "1" : "0")
                        + " WHERE FolgeartikelPosID=" + ID);
    }

    /// <summary>
    /// Speichert nur den Kurztext d. Position und setzt den Belegstatus nicht auf modified.
    /// </summary>
    public void SaveKurzText()
    {
        // Writes the short text directly.
        SaveKurzText(false);
    }

    /// <summary>
    /// Speichert nur den Kurztext d. Position und setzt den Belegstatus nicht auf modified.
    /// </summary>
    public Parameter SaveKurzText(bool NurParameter)
    {
        string txtToSave;
        try
        {
            // Short text with no visible characters after the RTF conversion is stored as an empty
            // string.
            txtToSave = Converter.ConvertRtfToText(kurzText) == "" ? "" : kurzText;
        }
        catch (ArgumentException)
        {
            txtToSave = "";
        }

        // A text longer than the packet size less 64 characters is refused with an exception.
        if (txtToSave.Length > dbConn.MaxPacketSize - 64)
            throw new ApplicationException(Sprachtools.Translate(
                "Der Kurztext kann auf Grund seiner Länge nicht gespeichert werden."));

        var param = new Parameter("aKurzText", txtToSave);
        if (NurParameter) return param;

        // The direct path writes only aKurzText and then calls SetModifiedExt if a row changed.
        var anz = dbConn.UpdateValues("bestellungartikelpositionen",
            "BestellungArtikelPositionenID=" + ID, param);
        if (anz > 0) beleg.SetModifiedExt();
        return null;
    }

    /// <summary>
    /// Speichert nur den Langtext d. Position und setzt den Belegstatus nicht auf modified.
    /// </summary>
    public void SaveLangText()
    {
        // Writes the long text directly.
        SaveLangText(false);
    }

    /// <summary>
    /// Speichert nur den Langtext d. Position und setzt den Belegstatus nicht auf modified.
    /// </summary>
    public Parameter SaveLangText(bool NurParameter)
    {
        string txtToSave;
        try
        {
            // Same empty-text handling for the long text.
            txtToSave = Converter.ConvertRtfToText(langText) == "" ? "" : langText;
        }
        catch (ArgumentException)
        {
            txtToSave = "";
        }

        // Long text has the same packet-size limit as the other texts.
        if (txtToSave.Length > dbConn.MaxPacketSize - 64)
            throw new ApplicationException(Sprachtools.Translate(
                "Der Langtext kann auf Grund seiner Länge nicht gespeichert werden."));

        var param = new Parameter("aLangText", txtToSave);
        if (NurParameter) return param;

        // The direct path writes only aLangText.
        var anz = dbConn.UpdateValues("bestellungartikelpositionen",
            "BestellungArtikelPositionenID=" + ID, param);
        if (anz > 0) beleg.SetModifiedExt();
        return null;
    }

    /// <summary>
    /// Speichert nur die Texte d. Position, Achtung die wichtigen() Methoden werden nicht aufgerufen!!!!!!
    /// </summary> 
    public void SaveTexte(bool NurSprachVarianten, bool BelegVersionErhöhen)
    {
        // Collects the parameters of all text columns and writes them in one UPDATE. Each part is
        // tried on its own, so a text that is too long does not stop the others. Example: a short
        // text that is too long and a valid long text means the long text, note and descriptions
        // are written, the short text column keeps its old value, and the short text's exception
        // is thrown at the end.
        Exception ex = null;
        var upd = new ParameterArray();
        // NurSprachVarianten limits the write to the two language-variant descriptions.
        if (!NurSprachVarianten)
        {
            try
            {
                upd.Add(SaveKurzText(true));
            }
            catch (Exception e)
            {
                // Only the last failure is kept; earlier ones are overwritten.
                ex = e;
            }

            try
            {
                upd.Add(SaveLangText(true));
            }
            catch (Exception e)
            {
                ex = e;
            }

            try
            {
                upd.Add(SaveFLNotiz(true));
            }
            catch (Exception e)
            {
                ex = e;
            }
        }

        try
        {
            upd.Add(SaveArtikelbezeichnungSprachvariante(true));
        }
        catch (Exception e)
        {
            ex = e;
        }

        try
        {
            upd.Add(SaveArtikelbezeichnung2Sprachvariante(true));
        }
        catch (Exception e)
        {
            ex = e;
        }

        if (upd.Count > 0)
        {
            var anz = dbConn.UpdateValues("bestellungartikelpositionen",
                "BestellungArtikelPositionenID=" + ID, upd.ToArray());
            // SetModifiedExt is called only when a row changed and BelegVersionErhöhen is true.
            if ((anz > 0) & BelegVersionErhöhen)
                beleg.SetModifiedExt();
        }

        // The exception is thrown only after all valid texts have been written.
        if (ex != null) throw ex;
    }

    /// <summary>
    ///   Mengenübernahme aus einer Serial, sofern diese Positionsart vorhanden ist.
    /// </summary>
    private void SerialÜbernahme()
    {
        // Copies the serial single objects from the predecessor position. Without a predecessor
        // nothing is copied.
        var von = VorgängerPosition;
        if (von == null)
            return;

        // Only objects with a non-zero transfer quantity are copied; each one becomes a new
        // PositionsEinzelObjekt built from this position and the source object.
        foreach (PositionsEinzelObjekt pos in von.EinzelObjekte)
            if (pos.ÜberführungsMenge != 0m)
                new PositionsEinzelObjekt(this, pos);
    }

    /// <summary>
    /// Setzt einen Bezug auf eine Hauptartikelposition
    /// </summary>
    public void SetHauptartikelPosition(int HauptartikelPositionID, int Folgeartikelid, bool Aktiv)
    {
        // LöscheFolgeartikelBezug runs before the insert. The new mapping row links the main
        // position, this position and the follow-up article, and stores the active flag as 1 or 0
        // in eParam, the column that SaveFolgeartikelpositionAktiv later updates.
        LöscheFolgeartikelBezug();
        // The IDs are formatted with the invariant culture so that they appear as plain digits in
        // the SQL text.
        dbConn.nonquery("INSERT INTO folgeartikelbelegzuordnung" +
                        " (" +
                        //Spaltenangabe
                        "BestellPosID" +
                        ",FolgeartikelPosID" +
                        ",FolgeartikelID" +
                        ",eParam" +
                        @") VALUES (" +
                        HauptartikelPositionID.ToString(CultureInfo.InvariantCulture) +
                        "," + id.ToString(CultureInfo.InvariantCulture) +
                        ',' + Folgeartikelid.ToString() +
                        (Aktiv ? ",1)" : ",0)"));
    }
}
