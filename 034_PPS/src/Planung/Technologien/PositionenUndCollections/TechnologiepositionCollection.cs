/*
 * Loads the positions of one technology from TechPosition into a ZephirDataTable, joined with
 * quantities from Arbeitsgang and text from TechPosText and ordered by PosNummer. It hands them
 * out as TechnologiePosition objects through an indexer, an enumerator and a lookup by PosID.
 * Remove and UpdateSinglePosition each open a database transaction, delete or save the position's
 * child collections, work step and text, and write history entries to this technology or to its
 * parent. After Remove and Update, and after UpdateSinglePosition when reload is true, the table
 * field is replaced by the table of a newly built collection for the same technology instead of
 * being refreshed in place. The indexer moves the table's current row, so other readers of that
 * row see it change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.Logging;
using History = PPS.Planung.Technologien.Logging.History;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

namespace PPS.Planung.Technologien.PositionenUndCollections
{
    public class TechnologiepositionCollection
    {
        #region Felder

        /// <summary>
        /// Holds the loaded rows; the write methods swap in a freshly queried table object rather
        /// than reloading this one.
        /// </summary>
        private ZephirDataTable table;
        public int Count { get { return table.RowCount; } }
        /// <summary>
        /// user and dbConn are read from User.Current when the collection is created;
        /// UpdateSinglePosition uses dbConn, while Remove reads User.Current.Datenbankverbindung at
        /// the time of the call.
        /// </summary>
        private User user = User.Current;
        private DB_Connection dbConn = User.Current.Datenbankverbindung;
        private Technologie aktTechnologie;
        public Dictionary<BedingungPosition, BedingungPosition> BedingungIDsTable;
        public Dictionary<int, int> TechPosIDCopyTable;
        #endregion

        #region Zugriffsmethoden
        /// <summary>
        /// Returns whatever table object the collection holds now; after a reload this is the new
        /// table, not one obtained earlier.
        /// </summary>
        public ZephirDataTable Table { get { return table; } }

        #endregion

        #region Konstruktoren
        public TechnologiepositionCollection(Technologie aktTech)
        {
            aktTechnologie = aktTech;

            // Only positions of this technology with a non-null KomponentID are selected. The LEFT
            // JOINs add the work step's processing quantities and the position text and leave
            // those columns null where no matching row exists. Rows come back sorted by PosNummer,
            // which the indexer relies on for its order.
            string orderBy =
                " SELECT te.textID, te.aLangtext, te.aKurztext, tp.PositionID, tp.TechnologieID, tp.PosNummer, tp.fpMengeFix, tp.fpMengeVar, tp.fpBenoetigteMenge, tp.Bemerkung, tp.bCanEigen, tp.bCanFremd, tp.bKalkSperre, tp.KomponentID," +
                " ag.fpBearbeitungmenge AS AGBearbeitungsmenge, ag.fpBearbeitungmengeWE AS AGBearbeitungsmengeWE, tp.xUeberfuehrungsflag, tp.eOptional " +
                " FROM TechPosition tp LEFT JOIN Arbeitsgang ag ON tp.KomponentID = ag.ArbeitsgangID " +
                " LEFT JOIN TechPosText te ON tp.PositionId = te.PositionID LEFT JOIN  Eigenleistung e ON ag.ArbeitsgangID = e.ArbeitsgangID " +
                "  WHERE tp.TechnologieID = " + aktTech.ID + " AND tp.KomponentID IS NOT NULL"
                + " ORDER BY tp.PosNummer";

            ColumnDescriptor beendet = new ColumnDescriptor("object");

            // Both dictionaries are created empty here.
            TechPosIDCopyTable = new Dictionary<int, int>();
            BedingungIDsTable = new Dictionary<BedingungPosition, BedingungPosition>();

            // PositionID is passed as the key column; the columns that come from the joined tables
            // are then handed to SetHilfsfelder, and AutoInc is switched on only after the table
            // is built.
            table = new ZephirDataTable(User.Current.Datenbankverbindung, "TechPosition", orderBy, new ColumnDescriptor[] { beendet }, new string[] { "PositionID" });
            Table.SetHilfsfelder(new string[] { "AGBearbeitungsmenge", "AGBearbeitungsmengeWE", "aLangtext", "aKurztext", "TextID" });
            table.AutoInc = true;



        }

        #endregion
        #region Methoden
        /// <summary>
        /// Each enumeration goes through PositionEnumerator, which wraps every row in a new
        /// TechnologiePosition bound to this collection's technology.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new PositionEnumerator(table, aktTechnologie);
        }

        /// <summary>
        /// Valid indices run from 0 to Count - 1, so on an empty table every index throws. Reading
        /// an element calls MoveTo, which leaves table.CurrentDataRow on that row for any other
        /// code using the table.
        /// </summary>
        public TechnologiePosition this[int index]
        {
            get
            {
                if (index < 0 || index > Count - 1)
                    throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs" ));
                else
                {
                    table.MoveTo(index);
                    TechnologiePosition tPos = new TechnologiePosition(table.CurrentDataRow, aktTechnologie);
                    return tPos;
                }
            }
        }

        /// <summary>
        /// Runs a linear search by PosID over a fresh enumeration and returns the first match, or
        /// null when no position has that ID.
        /// </summary>
        public TechnologiePosition PositionByID(int id)
        {
            foreach (TechnologiePosition tPos in this)
            {
                if (tPos.PosID == id)
                    return tPos;
            }

            return null;
        }

        /// <summary>
        /// Removes a position and everything attached to it in one transaction. It deletes the
        /// child assemblies and materials, then the TechPosition row when the ID is positive, then
        /// the work step, for which it writes a history entry. Finally it reloads the table. Any
        /// exception rolls back and is rethrown as an ApplicationException that carries only the
        /// message.
        /// </summary>
        public void Remove(TechnologiePosition techPos)
        {
            try
            {
                // The null-row check comes before the transaction is opened, so that early return
                // leaves no transaction open.
                if (techPos.Row == null)
                {
                    return;
                }

                User.Current.Datenbankverbindung.BeginTransaction();

                // The increment and decrement cancel, so i stays 0 and every pass takes the
                // current first element; the loop ends once Remove has brought Count down to 0.
                for (int i = 0; i < techPos.BaugruppenCollection.Count; i++, i--)
                {
                    BaugruppenPosition pos = techPos.BaugruppenCollection[i];
                    techPos.BaugruppenCollection.Remove(pos, false);
                }

                techPos.BaugruppenCollection.Update(techPos.PosID, false);

                // Same pattern for the materials; each emptied child collection is written with
                // the position's PosID.
                for (int i = 0; i < techPos.MaterialCollection.Count; i++, i--)
                {
                    MaterialPosition pos = techPos.MaterialCollection[i];
                    techPos.MaterialCollection.Remove(pos, false);
                }
                techPos.MaterialCollection.Update(techPos.PosID);

                // For an ID of 0 or less, the row lookup and delete are skipped, and only the
                // child collections and the work step are handled.
                if (techPos.ID > 0)
                {

                    if (table.Locate("positionid", techPos.ID.ToString()))
                    {
                        table.DeleteRow();
                        table.Update(true);
                    }
                }
                if (techPos.Arbeitsgang != null)
                {
                    techPos.Arbeitsgang.LeaveEditmode();
                    techPos.Arbeitsgang.Delete();


                    string nummer;
                    // GetParentTech also returns a number through the out parameter. A technology
                    // without a parent is treated as its own parent. The entry then goes either to
                    // this technology, with the position number and work step name, or to the
                    // parent, with the out number, this technology's number and the work step
                    // number.
                    Technologie parentTech = aktTechnologie.GetParentTech(out nummer);

                    if (parentTech == null)
                        parentTech = aktTechnologie;

                    if (parentTech.ID == aktTechnologie.ID)
                    {

                        History.SaveLogInfo(Sprachtools.Translate("Technologieposition {0} , Bez.: {1} wurde entfernt.", techPos.PositionsNummer, techPos.Arbeitsgang.Bezeichnung),
                            aktTechnologie, HistoryTables.Technologie);
                    }
                    else
                    {
                        History.SaveLogInfo(Sprachtools.Translate("Technologieposition {0}/Tech:{1}/AG:{2} wurde entfernt.", nummer, aktTechnologie.Nummer, techPos.Arbeitsgang.Nummer),
                            parentTech, HistoryTables.Technologie);

                    }
                }


                // The table is reloaded by building a whole new collection for the same technology
                // and keeping only its table; this runs before Commit, while the transaction is
                // still open.
                table = new TechnologiepositionCollection(aktTechnologie).Table;

                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }
        /// <summary>
        /// Writes the pending table changes and then swaps in a freshly loaded table; it opens no
        /// transaction of its own.
        /// </summary>
        public void Update()
        {
            Table.Update(true);
            table = new TechnologiepositionCollection(aktTechnologie).Table;
        }

        /// <summary>
        /// Saves one position in a transaction. It builds change labels for the history, writes the
        /// table, logs the change, then saves the conditions, assemblies, materials, text and
        /// Fremdleistung record, keyed by tPos.PosID, and commits. reload decides whether the table
        /// is queried again afterwards. On failure it leaves any edit mode it opened itself, rolls
        /// back and rethrows as an ApplicationException.
        /// </summary>
        public void UpdateSinglePosition(TechnologiePosition tPos, bool reload)
        {
            // isTransact stays true unless this method itself switches the technology into edit
            // mode further down; false then means LeaveEditmode must be called to undo that.
            bool isTransact = true;
            try
            {
                dbConn.BeginTransaction();

                // IsNew is captured before saving, because tPos.IsNew is set to false near the end
                // and the history text depends on the value it had at the start.
                bool isNew = tPos.IsNew;

                ArrayList histPositionsWrapperList = new ArrayList();

                if (!isNew) //Log nur bei Änderung, nicht bei Neuanlage!
                {
                    // Labels of changed fields are appended, each with a trailing ", ". After each
                    // label the text is checked: once it exceeds 60 characters, it is stored in
                    // histPositionsWrapperList without the trailing comma and space, and a new
                    // chunk starts. With untranslated labels, "Anz. Arbeitsgänge, " (19) + "AG
                    // optional, " (13) + "Bemerkung, " (11) + "benötigte Menge, " (17) make
                    // exactly 60, which is not over the limit. Adding "+ EL, " gives 66, so a
                    // 64-character chunk is stored.
                    string histPositionen = string.Empty;

                    if (tPos.IsModMengeFix || tPos.IsModMengeVar)
                    {
                        histPositionen += Sprachtools.Translate("Anz. Arbeitsgänge, ");
                    }
                    // When IsModIsOptional is set, exactly one of the two optional labels is
                    // added, chosen by the new IsOptional value; the EL, FL and Kalk.-sperre pairs
                    // below work the same way.
                    if (tPos.IsModIsOptional && tPos.IsOptional)
                    {
                        histPositionen += Sprachtools.Translate("AG optional, ");
                    }
                    if (tPos.IsModIsOptional && !tPos.IsOptional)
                    {
                        histPositionen += Sprachtools.Translate("AG nicht opt., ");
                    }
                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModBeschreibungRTF)
                    {
                        histPositionen += Sprachtools.Translate("Bemerkung, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModBenötigteMenge)
                    {
                        histPositionen += Sprachtools.Translate("benötigte Menge, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }
                    if (tPos.IsModCanEigenleistung && tPos.CanEigenleistung)
                    {
                        histPositionen += Sprachtools.Translate("+ EL, ");
                    }
                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModCanEigenleistung && !tPos.CanEigenleistung)
                    {
                        histPositionen += Sprachtools.Translate("- EL, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModCanFremdleistung && tPos.CanFremdleistung)
                    {
                        histPositionen += Sprachtools.Translate("+ FL, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModCanFremdleistung && !tPos.CanFremdleistung)
                    {
                        histPositionen += Sprachtools.Translate("- FL, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModKalkulationssperre && tPos.Kalkulationssperre)
                    {
                        histPositionen += Sprachtools.Translate("+ Kalk.-sperre, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModKalkulationssperre && !tPos.Kalkulationssperre)
                    {
                        histPositionen += Sprachtools.Translate("- Kalk.-sperre, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModFremdleistung)
                    {
                        histPositionen += Sprachtools.Translate("Fremdleistung, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModArbeitsgang)
                    {
                        histPositionen += Sprachtools.Translate("Arbeitsgang, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModBearbeitungsmenge)
                    {
                        histPositionen += Sprachtools.Translate("Bearbeitungsmenge, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModZeitobjekt)
                    {
                        histPositionen += Sprachtools.Translate("Zeit, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModAusschuss)
                    {
                        histPositionen += Sprachtools.Translate("Ausschuss, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModFixeKosten)
                    {
                        histPositionen += Sprachtools.Translate("Fixe Kosten, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModRessourcen)
                    {
                        histPositionen += Sprachtools.Translate("Ressourcen, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModMaterialzuordnung)
                    {
                        histPositionen += Sprachtools.Translate("Mat.-zuord., ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }


                    if (tPos.IsModBaugruppen)
                    {
                        histPositionen += Sprachtools.Translate("Baugruppen, ");
                    }

                    if (histPositionen.Length > 60)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                        histPositionen = string.Empty;
                    }

                    if (tPos.IsModFremdleistungsartikel)
                    {
                        histPositionen += Sprachtools.Translate("FL-Artikel, ");
                    }

                    // The remainder is stored only when it is longer than two characters. An empty
                    // remainder after the last flush therefore adds nothing, and with no flagged
                    // changes the list stays empty.
                    if (histPositionen.Length > 2)
                    {
                        histPositionsWrapperList.Add(histPositionen.Substring(0, (histPositionen.Length - 2)));
                    }

                }

                // This writes the pending changes of the whole table, not only the row of tPos.
                table.Update(true);

                //History
                string bezMenge = FAPositionsTyp.Arbeitsgang.Bezeichnung;

                // History is written only for positions that have a work step. A new position gets
                // one "hinzugefügt" entry, and a changed one gets one "geändert" entry per stored
                // chunk, so a change with no flagged fields logs nothing.
                if (tPos.Arbeitsgang != null)
                {
                    string Nummer;
                    // As in Remove, a technology without a parent counts as its own parent, and
                    // both the entry text and the technology it is logged to depend on whether the
                    // parent differs.
                    Technologie parentTech = aktTechnologie.GetParentTech(out Nummer);

                    if (parentTech == null)
                        parentTech = aktTechnologie;

                    if (parentTech.ID == aktTechnologie.ID)
                    {
                        if (isNew)
                        {
                            History.SaveLogInfo(Sprachtools.Translate("Tech.-pos. {0}, Bez.: {1} hinzugefügt.", tPos.PositionsNummer, tPos.Arbeitsgang.Bezeichnung),
                                aktTechnologie, HistoryTables.Technologie);
                        }
                        else
                        {
                            for (int i = 0; i < histPositionsWrapperList.Count; i++)
                            {

                                History.SaveLogInfo(Sprachtools.Translate("Tech.-pos. {0} , Bez.: {1} geändert",
                                    tPos.PositionsNummer, tPos.Arbeitsgang.Bezeichnung) + "(" + (string)histPositionsWrapperList[i] + ")", 
                                    aktTechnologie, HistoryTables.Technologie);
                            }
                        }
                    }
                    else
                    {
                        if (isNew)
                        {
                            History.SaveLogInfo(Sprachtools.Translate("Tech.-pos. {0}/Tech: {1}/AG:{2} hinzugefügt.", Nummer, aktTechnologie.Nummer, tPos.Arbeitsgang.Nummer),
                                parentTech, HistoryTables.Technologie);
                        }
                        else
                        {
                            for (int i = 0; i < histPositionsWrapperList.Count; i++)
                            {
                                History.SaveLogInfo(
                                    Sprachtools.Translate("Tech.-pos. {0}/Tech:{1}/AG:{2} geändert", Nummer, aktTechnologie.Nummer, tPos.Arbeitsgang.Nummer)
                                    + " (" + (string)histPositionsWrapperList[i] + ")",
                                    parentTech, HistoryTables.Technologie);
                            }
                        }
                    }
                }

                if (tPos != null)
                {
                    // The dependent data is saved only after the table update and is passed
                    // tPos.PosID.
                    tPos.BedingungCollection.SaveVirtual(null, false);
                    tPos.BaugruppenCollection.Update(tPos.PosID, false);
                    tPos.MaterialCollection.Update(tPos.PosID);

                    // Text is saved when the long text has non-whitespace content or a text record
                    // already exists; SaveText receives true only when TextID is 0.
                    if ((!String.IsNullOrEmpty(tPos.Langtext) && tPos.Langtext.Trim() != "") ||
                        (tPos.TextID != 0))

                        tPos.SaveText(tPos.TextID == 0);

                    if (tPos.CanFremdleistung)
                    {
                        // A missing FremdleistungTechPos is created with the article number, names
                        // and Beistellwert copied from the work step and its FremdleistungArtikel;
                        // an existing one keeps its values.
                        if (tPos.FLTechPos == null)
                        {
                            tPos.FLTechPos = new FremdleistungTechPos(tPos.Technologie);

                            tPos.FLTechPos.ArtikelNummer = tPos.Arbeitsgang.FremdleistungArtikel.Artikelnummer;
                            tPos.FLTechPos.ArtikelBezeichnung = tPos.Arbeitsgang.FremdleistungArtikel.Bezeichnung;
                            tPos.FLTechPos.ArtikelBezeichnung2 = tPos.Arbeitsgang.FremdleistungArtikel.Beschreibung;
                            tPos.FLTechPos.Beistellwert = tPos.Arbeitsgang.Beistellwert;
                        }

                        // A TechPosID of 0 is filled from the position's PosID; a value that is
                        // already set is kept.
                        if (tPos.FLTechPos.TechPosID == 0)
                        {
                            tPos.FLTechPos.TechPosID = tPos.PosID;
                        }

                        // When the technology is not in edit mode, the method enters it for this
                        // Save and leaves it again right afterwards; an edit mode opened by the
                        // caller is left as it was.
                        if (!tPos.Technologie.Editiermodus)
                        {
                            tPos.Technologie.QueryEditmode();
                            isTransact = false;
                        }

                        tPos.FLTechPos.Save();

                        if (!isTransact)
                            tPos.Technologie.LeaveEditmode();
                    }
                    tPos.IsNew = false;
                }

                dbConn.Commit();

                // With reload false, the collection keeps the table object that was just written.
                if (reload)
                    table = new TechnologiepositionCollection(aktTechnologie).Table;
            }
            catch (Exception ex)
            {
                if(!isTransact)
                    tPos.Technologie.LeaveEditmode();
                
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }


        #endregion
        #region Sortierung

        /// <summary>
        /// Orders TechnologiePosition objects by ascending PositionsNummer. A null argument makes
        /// the pair equal, and the casts throw InvalidCastException for any other non-null type.
        /// </summary>
        public int Vergleiche(object x, object y)
        {
            TechnologiePosition techPos1 = (TechnologiePosition)x;
            TechnologiePosition techPos2 = (TechnologiePosition)y;

            if (techPos1 == null || techPos2 == null)
            {
                return 0;
            }

            if (techPos1.PositionsNummer < techPos2.PositionsNummer)
            {
                return -1;
            }


            if (techPos1.PositionsNummer > techPos2.PositionsNummer)
            {
                return 1;
            }

            return 0;
        }

        #endregion

        /// <summary>
        /// Cached result of SortIndexColumn; -1 means the column has not been found yet.
        /// </summary>
        private int sortindexCol = -1;
        /// <summary>
        /// Returns the zero-based index of the PosNummer column in table.Columns, found on first
        /// use and then cached. If the column is absent, the result is -1 and the search runs again
        /// on the next read; with no table it is -1. The cached index is kept when the table is
        /// replaced, and reloads use the same query.
        /// </summary>
        public int SortIndexColumn
        {
            get
            {
                if (sortindexCol > -1) return sortindexCol;
                else if (table != null)
                {
                    int i = 0;
                    foreach (ColumnDescriptor col in table.Columns)
                    {
                        if (col.Name == "PosNummer")
                        {
                            sortindexCol = i;
                            break;
                        }
                        i++;
                    }
                    return sortindexCol;
                }
                return -1;
            }
        }
  
    }


}
