using System;
using System.Data;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BugReporterDialoge;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Konstanten;
using PPS.Enumerations;
using PPS.Ressourcen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Pool;
using PPS.Organisationseinheiten;
using PPS.Einrichtung;
using PPS.Planung.Technologien.Verantwortungsbereich;
using WaWi.Artikel.Artikelstamm;
using WaWi.Geschäftspartner;
using PPS.Planung.Technologien.Logging;
using History = PPS.Planung.Technologien.Logging.History;
using PPS.Planung.Technologien.Druckoptionen;

namespace PPS.Planung.Technologien
{
    /// <summary>
    /// Summary description for Technologie.
    /// </summary>
    public class Technologie : ILockableDatensatz, ITechnologiePositionInterface, ITechnologie
    {
        /// <summary>
        /// Each entry holds a property's value at the last load or save under a fixed property
        /// name, and SystemHistoryString lists those whose HasMessage is true. The entries stay
        /// null for instances built from an ID until the first Save, which is why
        /// SystemHistoryString checks each one for null.
        /// </summary>
        private PropertyHistoryEntry technologienummerHistory;
        private PropertyHistoryEntry bezeichnungHistory;
        private PropertyHistoryEntry suchbegriffHistory;
        private PropertyHistoryEntry beschreibungHistory;
        private PropertyHistoryEntry endproduktHistory;
        private PropertyHistoryEntry statusHistory;
        private PropertyHistoryEntry losgrößeHistory;

        /// <summary>
        /// True from creation until the first successful Save. While it is set, Editiermodus
        /// reports true without a lock, Reject deletes the inserted row instead of unlocking, and
        /// SystemHistoryString reports a creation.
        /// </summary>
        private bool isNew;
        private bool isDeleted; //needed for system history check wich Operation has taken place!
        private bool modified; //is set to true if at least one value has changed to distinct old from new record -> used to update system history!
        /// <summary>
        /// Mirrors the bGehoertZuFA column. SaveGehörtZuFertigungsauftrag writes it and pushes the
        /// same value down to the embedded sub-assembly technologies.
        /// </summary>
        private bool bGehörtZuFa;
        /// <summary>
        /// Archive flag as edited in memory. bArchivVorSpeichern keeps the value last read or
        /// written, so SaveArchiviertFlag can skip the UPDATE when nothing changed.
        /// </summary>
        private bool bArchiv;
        private bool bArchivVorSpeichern;

        private int technologieid;
        /// <summary>
        /// 0 marks the master of a technology number. Copies carry the same number and a higher
        /// value, allocated by GetNextKopieNummer as the current maximum plus one.
        /// </summary>
        private int kopienummer;
        private string technologienummer = string.Empty; //stammNummer//Varianten.ArtikelNummer
        private string bezeichnung = string.Empty; //varianten.bezeichnung
        private string suchbegriff = string.Empty; //artikelstamm.matchcode
        /// <summary>
        /// Default description: an RTF document with only an empty paragraph, so BeschreibungRTF
        /// returns RTF even before anything is loaded.
        /// </summary>
        private string beschreibungRTF = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil\fcharset0 Microsoft Sans Serif;}} \viewkind4\uc1\pard\tx720\tx1440\tx2160\tx2880\tx3600\tx4320\tx5040\tx5760\tx6480\tx7200\tx7920\tx8640\tx9360\tx10080\tx10800\tx11520\tx12240\tx12960\tx13680\tx14400\tx15120\f0\fs17\par }";
        private DateTime angelegtAm;
        private DateTime geändertAm;
        private ZephirDate gültigBis;
        private ZephirDate gültigVon;
        /// <summary>
        /// One of four strategies, each pairing a direction (TopDown or BottomUp) with a mode
        /// (Simple or Absolute). TopDown, BottomUp and AusschussNachProduktionsmenge each switch
        /// one half and keep the other.
        /// </summary>
        private AusschussStrategie ausschuss_strategie = Planung.AusschussStrategie.SimpleBottomUp;

        private TechnologieStatus techStatus;
        /// <summary>
        /// When set on a copy, LoadStatus reads the master's status, and Save writes a changed
        /// status back to the master row through SaveStatus. It is changed only through
        /// SetStatusVonStammtechnologieÜbernehmen.
        /// </summary>
        private bool statusVonStammtechnologieÜbernehmen = false;

        private User bearbeiter;
        public DateTime aktDatum;
        public DateTime AktDatum
        {
            // Every read asks the database for its current date and also stores it in the public
            // field aktDatum. The field therefore holds the value of the last read, not of
            // construction.
            get { return aktDatum = User.Current.Datenbankverbindung.GetDate(); }
        }
        /// <summary>
        /// Cached base article. The BasisArtikel property fills it on demand, and the constructor
        /// taking a BasisArtikel sets it directly.
        /// </summary>
        private BasisArtikel ba; //stamm_id

        private int version;
        private TechnologiepositionCollection techposCollection;

        /// <summary>
        /// While true, Save creates or aligns the base article of a master, and Delete deletes it.
        /// UpdateTechnologieFromBasisArtikel, DeleteTechnologieFromBasisArtikel and the copy paths
        /// set it to false, so their change is not pushed back into the article.
        /// </summary>
        private bool updateBasisartikel = true;
        /// <summary>
        /// Remembered from InitBase. Save also creates or aligns the base article when this is
        /// true, even after updateBasisartikel was cleared.
        /// </summary>
        private bool createBasisArtikel;
        /// <summary>
        /// Cache for GetStammtechnologieID. 0 means not looked up yet or no master found; a 0
        /// result is not cached, so the lookup query repeats.
        /// </summary>
        private int stammtechnologieID;
        #region kalkulationsvariablen
        /// <summary>
        /// Built lazily by AktKalkulation for loaded records; the creating constructors build it
        /// right away.
        /// </summary>
        private Kalkulation.Kalkulation aktKalk;
        #endregion kalkulationsvariablen
        private WertEinheit losgröße;
        /// <summary>
        /// Falls back to the Losgröße object on first read and keeps that object until a value is
        /// set explicitly.
        /// </summary>
        private WertEinheit bearbeitungsmenge;

        /// <summary>
        /// Created lazily by RowLocker, or in InitBase once the new ID is known. Editiermodus
        /// checks this field directly, so asking for the mode does not create a locker.
        /// </summary>
        private DataRowLocker rowLocker;
        /// <summary>
        /// 0 means no long text; LangBeschreibung then writes NULL into LangtextID.
        /// </summary>
        private int langtextID;
        private MehrsprachenText langBeschr;
        /// <summary>
        /// 0 means no short text. The KurzBeschreibung getter then builds one from the current
        /// description and stores its ID, so reading that property can write to the database.
        /// </summary>
        private int kurztextID;
        private MehrsprachenText kurzBeschr;
        private bool mengeTeilbar = true;
        public bool MengeTeilbar
        {
            get { return mengeTeilbar; }
            set { mengeTeilbar = value; }
        }

        /// <summary>
        /// Set from the PPS settings by the creating constructors and from xDruckOption by the Load
        /// methods; Save writes it back.
        /// </summary>
        private int druckoption = 0;
        public int Druckoptionen
        {
            get { return druckoption; }
            set { druckoption = value; }
        }

        /// <summary>
        /// Bit mask that Überführen tests against TechÜberführungsOptionen to choose which texts go
        /// into the transfer string. SaveÜberführungsFlag writes only this column.
        /// </summary>
        private int überführungsFlag = 0;
        public int ÜberführungsFlag
        {
            get { return überführungsFlag; }
            set { überführungsFlag = value; }
        }

        private int werkbereichID;
        /// <summary>
        /// ID des Werkbereichs
        /// </summary>
        public int WerkbereichID
        {
            get { return werkbereichID; }
            set { werkbereichID = value; }
        }

        /// <summary>
        /// Loaded lazily from werkbereichID; the setter keeps both fields in step.
        /// </summary>
        private Werkbereich werkbereich;
        /// <summary>
        /// Welcher Werkbereich in der Fertigung führt die Technologie hauptsächlich aus
        /// </summary>
        public Werkbereich Werkbereich
        {
            get
            {
                // An ID of 0 means no plant area, and null is returned even if an object is still
                // cached in the field.
                if (werkbereichID == 0)
                    return null;
                else
                {
                    if (werkbereich == null)
                        werkbereich = new Werkbereich(werkbereichID);
                    return werkbereich;
                }
            }
            // Assigning null resets the ID to 0; otherwise the ID is taken from the assigned
            // object.
            set { werkbereich = value; werkbereichID = value == null ? 0 : value.ID; }
        }

        private bool restriktiveBDE;
        /// <summary>
        /// Legt fest, ob Buchungen auf Technologien erlaubt sind oder nicht.
        /// </summary>
        public bool RestriktiveBDE
        {
            get { return restriktiveBDE; }
            set { restriktiveBDE = value; }
        }

        private VerantwortungsBereichCollection verantwortBereiche;

        /// <summary>
        /// Shared by all instances. TechnologieKopierenNach appends one line per removed resource
        /// when copying for an order; callers read it through MessagesFürAuftragKopieren and clear
        /// it with MessagesFürAuftragKopierenReset.
        /// </summary>
        private static string messagesFürAuftragKopieren = string.Empty;

        public int ID
        {
            get { return technologieid; }
        }

        public HistoryObjekt HistoryObjekt
        {
            get
            {
                // Null while ID is 0, i.e. for objects that were never stored. Each read creates a
                // new HistoryObjekt.
                if (ID != 0)
                    return new HistoryObjekt(this, HistoryTables.Technologie);
                return null;
            }
        }

        #region static methods

        /// <summary>
        /// Tests, after upper-casing, for the 8-4-4-4-12 shape that Guid.ToString produces. The
        /// regex is not anchored, so a GUID inside a longer text also matches, and any letter A–Z
        /// is accepted, not only hex digits. A null argument makes ToUpper throw, which the catch
        /// turns into false. InitBase and the copy methods store GUIDs as temporary technology
        /// numbers, and the path walkers use this test to throw when a parent still carries one.
        /// </summary>
        public static bool IsGUID(string strGUID)
        {
            try
            {
                Regex Reg = new Regex(@"[A-Z0-9]{8}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{12}");
                return Reg.IsMatch(strGUID.ToUpper());
            }
            catch
            {
                return false;
            }
        }

        public void UpdatePositionen()
        {
            // Removes from every position the conditions that refer to a position with a higher
            // position number, then saves the whole collection once at the end.
            foreach (TechnologiePosition tp in Positioncollection)
            {
                UpdateBedingungen(tp);
            }
            Positioncollection.Update();
        }

        private void UpdateBedingungen(TechnologiePosition tp)
        {
            List<BedingungPosition> delete = new List<BedingungPosition>();
            foreach (BedingungPosition item in tp.BedingungCollection)
            {
                // Example: position 20 holding a condition on position 30 loses it, while a
                // condition on position 10 stays. The items are only collected here, because
                // removing from BedingungCollection during the foreach would break the
                // enumeration.
                if (Positioncollection.PositionByID(item.PositionID).PositionsNummer > tp.PositionsNummer)
                {
                    delete.Add(item);
                }
            }
            foreach (var item in delete)
            {
                // Each removal is persisted at once with SaveVirtual.
                tp.BedingungCollection.RemoveVirtual(item);
                tp.BedingungCollection.SaveVirtual(null, false);
            }
        }

        public void ÜbernehmeBedingungen()
        {
            // Rebinds the conditions created while positions were copied into this collection.
            // BedingungIDsTable maps each source condition to its copy, and TechPosIDCopyTable
            // maps a source position ID to the ID of its copy. Copies whose position can be
            // resolved get the new position ID and their assignment saved; copies whose position
            // cannot be resolved are removed from the position holding them. Both maps are cleared
            // at the end, so the next copy starts empty.
            List<BedingungPosition> keys = new List<BedingungPosition>();
            List<BedingungPosition> falseKeys = new List<BedingungPosition>();
            foreach (BedingungPosition item in Positioncollection.BedingungIDsTable.Keys)
            {
                BedingungPosition bp = Positioncollection.BedingungIDsTable[item];
                int positionsID = item.PositionID;
                // The source condition's position ID is kept when that position exists in this
                // collection; otherwise it is translated through TechPosIDCopyTable, and null
                // means neither applies. Example: source position 812 copied as 905 gives the copy
                // PositionID 905.
                object posid = Positioncollection.PositionByID(positionsID) != null ? positionsID : (Positioncollection.TechPosIDCopyTable.ContainsKey(item.PositionID) ? Positioncollection.TechPosIDCopyTable[item.PositionID] : null);
                if (posid == null)
                    falseKeys.Add(bp);
                else
                {
                    bp.PositionID = (int)posid;
                    keys.Add(bp);
                }
            }
            // SaveUpdateZuordnung runs only for copies that are present in some position's
            // BedingungCollection; a copy held by no position is skipped.
            foreach (var item in keys)
            {
                foreach (TechnologiePosition tp in Positioncollection)
                {
                    foreach (BedingungPosition bp in tp.BedingungCollection)
                    {
                        if (bp.ID == item.ID)
                            item.SaveUpdateZuordnung();
                    }
                }
            }
            foreach (var item in falseKeys)
            {
                foreach (TechnologiePosition tp in Positioncollection)
                {
                    foreach (BedingungPosition bp in tp.BedingungCollection)
                    {
                        if (bp.ID == item.ID)
                        {
                            tp.BedingungCollection.RemoveVirtual(bp);
                            tp.BedingungCollection.SaveVirtual(null, false);
                            // The inner loop must be left right after the removal, because the
                            // collection being enumerated has just changed.
                            break;
                        }
                    }
                }
            }
            // Clearing here keeps entries of this copy run from being remapped again by the next
            // one.
            Positioncollection.BedingungIDsTable.Clear();
            Positioncollection.TechPosIDCopyTable.Clear();
        }

        public static bool GetPfad(int techid, ref List<TechnologiePfadEntry> TechnologiePfadEntries)
        {
            // Walks upward from techid. Each query finds the technology embedding the current one
            // and the position it sits in, and each entry is inserted at index 0, so the list ends
            // up ordered from the top down. The result is false once a parent with kopienummer 0
            // is reached or obertechnologieid becomes 0. It is true when the chain ends at a copy
            // after at least one step, or when techid itself has no parent and is a copy. A
            // missing technology, a GUID number on a parent or more than 100 steps throw an
            // ApplicationException, and the list passed in is replaced by a new one.
            TechnologiePfadEntries = new List<TechnologiePfadEntry>();
            int ebene = 0;
            while (techid != 0)
            {
                // Only the first row is read, so if the technology is embedded in several places
                // the path follows whichever row the database returns first. The inner joins on
                // varianten and arbeitsgang require both partners to exist for a row to come back.
                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.abezeichnung AS tbezeichnung, t.kopienummer, v.aartikelnummer2, a.abeschreibung, a.abezeichnung, a.aarbeitsgangnummer FROM techposmatzuordnung tpmz LEFT JOIN techposition tp ON tpmz.techposid = tp.positionId LEFT JOIN technologie t ON t.technologieid = tpmz.obertechnologieid JOIN varianten v ON v.aartikelnummer = t.atechnologienummer JOIN arbeitsgang a ON a.arbeitsgangid = tp.komponentid WHERE tpmz.technologieid = " + techid.ToString()))
                {
                    if (dr.Read())
                    {
                        if (IsGUID(dr.GetString("aTechnologienummer")))
                        {
                            throw new ApplicationException("Ungültiger Technologiename (GUID)");
                        }
                        TechnologiePfadEntry tpe = new TechnologiePfadEntry();
                        // Example: technology 7 inside copy 5 inside master 3 gives [entry for 3,
                        // entry for 5] and returns false.
                        TechnologiePfadEntries.Insert(0, tpe);
                        tpe.AGNummer = dr.GetString("aarbeitsgangnummer");
                        tpe.AGBezeichnung1 = dr.GetString("abezeichnung");
                        tpe.AGBezeichnung2 = dr.GetString("abeschreibung");
                        tpe.Position = dr.GetString("posnummer");
                        tpe.TechnologieBezeichnung1 = dr.GetString("tbezeichnung");
                        tpe.TechnologieBezeichnung2 = dr.GetString("aartikelnummer2");
                        tpe.TechnologieID = dr.GetInt32("obertechnologieid");
                        tpe.TechnologieNummer = dr.GetString("aTechnologienummer");
                        // The parent becomes the next level to look up.
                        techid = dr.GetInt32("obertechnologieid");

                        // The kopienummer read here is the parent's, so reaching a master ends the
                        // walk with false; the master's entry is already in the list.
                        if (dr.GetInt32("kopienummer") == 0)
                            return false;
                    }
                    else
                    {
                        // ebene > 0 means at least one level was climbed before the chain ended
                        // without a master.
                        if (ebene > 0)
                            return true;
                        // check if param is stammtech
                        using (IDataReaderEx dr2 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT kopienummer FROM technologie WHERE technologieid = " + techid.ToString()))
                        {
                            // Reached only on the first level when no embedding row exists: the
                            // answer is whether techid itself is a copy, and an ID without a
                            // technology row throws.
                            if (dr2.Read())
                            {
                                return dr2.GetInt32("kopienummer") != 0;
                            }
                            else
                            {
                                throw new ApplicationException("Technologie existiert nicht");
                            }
                        }
                    }
                }
                // The counter guards against embedding cycles; 100 levels is the limit.
                ebene++;
                if (ebene > 100)
                    throw new ApplicationException("Zirkuläre Abhängigkeit");
            }
            // Reached when a parent row carries obertechnologieid 0.
            return false;
        }

        /// <summary>
        /// Liefert die TechnologieID's der Baugruppen  im Technologiebaum an, in dem die angegebene Variante als Material verwendet wird.
        /// Je nachdem, ob die Technologien offene Fertigungsaufträge zugeordnet bzw. im Bearbeitungsmodus sind, wird die Hierarchie immer weiter bis zum Endprodukt verfolgt.
        /// </summary>
        /// <param name="variantenID">Artikelnummer der zu untersuchenden Variante</param>
        /// <returns>Array von BaugruppenTechnologieEntry-Objekten</returns>
        public static int[] GetStammtechnologieIDsRekursivMaterial(int variantenID)
        {
            // Finds the top-level masters that use a variant as material. The search starts from
            // the technologies that name the variant in a material assignment and have no
            // production order. Masters found directly are results; copies are climbed level by
            // level with one query per level and a merge over two lists sorted by technology ID,
            // for at most 500 levels. Each entry's LetzteEinbettendeTechnologie is read as the
            // current top of its chain and becomes the returned ID once a master is reached.
            List<int> ausgeschlossen = new List<int>();   //enthält die TechPosMatZuordnungIDs, die nicht mehr in obertechnologieid nachgesucht werden müssen, da der Knoten mit der id bereits in technologieid versehen wurde
            List<BaugruppenTechnologieEntry> hinzuzufuegende = new List<BaugruppenTechnologieEntry>();
            List<BaugruppenTechnologieEntry> abzuarbeitende = new List<BaugruppenTechnologieEntry>();
            //Suche mit der Variantennummer direkt die ObertechonologieIDs
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT t.technologieid,t.dateVeraendertAm,t.kopienummer,f.estatus,tpmz.techposmatzuordnungid FROM techposmatzuordnung tpmz JOIN technologie t ON tpmz.obertechnologieid = t.technologieid LEFT JOIN fertigungsauftrag f ON f.technologieid = t.technologieid WHERE tpmz.variantenid = " + variantenID.ToString() + " ORDER BY tpmz.obertechnologieid"))
            {
                while (dr.Read())
                {
                    // The LEFT JOIN yields one row per production order, so a technology passes
                    // only through a row without any order; technologies with orders are not
                    // followed.
                    if (dr.IsDBNull("estatus"))	// keine Fertigungsaufträge
                    {
                        if (!ausgeschlossen.Contains(dr.GetInt32("techposmatzuordnungid")))
                            ausgeschlossen.Add(dr.GetInt32("techposmatzuordnungid"));
                        // kopienummer 0 means the embedding technology is already a master and
                        // goes straight to the results; any other value needs further climbing.
                        if (dr.GetInt32("kopienummer") == 0)
                            hinzuzufuegende.Add(new BaugruppenTechnologieEntry(dr.GetInt32("technologieid"), dr.GetDateTime("dateVeraendertAm")));
                        else
                            abzuarbeitende.Add(new BaugruppenTechnologieEntry(dr.GetInt32("technologieid"), dr.GetDateTime("dateVeraendertAm")));
                    }
                }
            }
            // Nothing found and nothing to climb gives an empty array without further queries.
            if (abzuarbeitende.Count == 0 && hinzuzufuegende.Count == 0)
                return new int[0];

            //Hierarchisch nach oben Fortsetzen mit den Baugruppen
            bool werteGeändert = true;
            // {0} is filled with the IN list of current chain tops. Archived parents are excluded,
            // and ordering by tpmz.technologieid lets the reader be merged with the pending list,
            // which is sorted the same way.
            string sqlstr = new System.Text.StringBuilder()	// sucht nach dem Technologiebaum nach oben
                .Append("SELECT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer, tpmz.technologieid ")
                .Append("FROM techposmatzuordnung tpmz ")
                .Append("JOIN technologie t on t.technologieid = tpmz.obertechnologieid AND t.barchiv = 0 ")
                .Append("AND tpmz.technologieid IN {0}")
                .Append(" JOIN techposition tp on tpmz.techposid = tp.positionId ORDER BY tpmz.technologieid")
                .ToString();

            /* hierarchisch nach oben fortsetzen mit den Baugruppen. diese Zählschleife verhindert unendliche, wenn es zulässig ist haben die Technologien 
            * höchstens 500 Ebenen zwischen sich */
            for (int i = 0; i < 500; i++)
            {
                // Stays false when no row advanced any entry, which ends the climb.
                werteGeändert = false;
                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(string.Format(sqlstr, LetzteEinbettendeTechnologien(abzuarbeitende))))
                {
                    int i_ändereTechnologien_drIndex = 0;
                    // Merge step: the reader rows and abzuarbeitende are both ascending by child
                    // ID, and the index only moves forward, so each level costs one pass over
                    // both.
                    while (dr.Read() && i_ändereTechnologien_drIndex < abzuarbeitende.Count)
                    {
                        int technologieid = dr.GetInt32("technologieid");
                        // Entries whose current top is smaller than the row's child ID got no
                        // parent row at this level; their chain ended without a master and they
                        // are dropped. Example: tops [4, 9] with a first row for child 9 remove
                        // the entry with top 4.
                        while (technologieid > abzuarbeitende[i_ändereTechnologien_drIndex].LetzteEinbettendeTechnologie)
                        {
                            abzuarbeitende.RemoveAt(i_ändereTechnologien_drIndex);
                            if (i_ändereTechnologien_drIndex >= abzuarbeitende.Count)
                                break;
                        }
                        if (i_ändereTechnologien_drIndex >= abzuarbeitende.Count)
                            break;
                        BaugruppenTechnologieEntry bgte = abzuarbeitende[i_ändereTechnologien_drIndex];
                        // After the loop above, the row's child ID is at most the entry's top, so
                        // this holds only when both are equal. A row with a smaller child ID
                        // belongs to no pending entry and is skipped.
                        if (technologieid >= bgte.LetzteEinbettendeTechnologie)
                        {
                            string strPfad = new System.Text.StringBuilder()
                                .Append("Tech. ")
                                .Append(dr.GetString("aTechnologienummer"))
                                .Append(", Pos. ")
                                .Append(dr.GetString("posnummer")).ToString();
                            // Segments are prefixed, so the path reads from the outermost
                            // technology down to the material's direct user, e.g. "Tech. A, Pos.
                            // 10 / Tech. B, Pos. 20".
                            if (bgte.Pfad == string.Empty)
                                bgte.Pfad = strPfad;
                            else
                                bgte.Pfad = strPfad + " / " + bgte.Pfad;
                            // The entry climbs one level: its top is now the parent.
                            bgte.LetzteEinbettendeTechnologie = dr.GetInt32("obertechnologieid");

                            // A master parent finishes the entry. RemoveAt shifts the next entry
                            // into the current index, so the index is not advanced in this branch.
                            if (dr.GetInt32("kopienummer") == 0)
                            {
                                //Technologien auf höchster Ebene hinzufügen und Baum-Pfad abschneiden
                                hinzuzufuegende.Add(bgte);
                                abzuarbeitende.RemoveAt(i_ändereTechnologien_drIndex);
                            }
                            else
                            {
                                i_ändereTechnologien_drIndex++;
                            }
                            //wenigstens ein Wert wurde verändert (können die Baugruppe von höherer Ebene weitergegeben werden?)
                            werteGeändert = true;
                        }
                    }
                }
                // Ends the level loop when a pass changed nothing or every entry has been resolved
                // or dropped.
                if (!werteGeändert || abzuarbeitende.Count == 0)
                    break;	// for-schleife der Stufen beenden
                // Tops changed during this pass, so the list is re-sorted to restore the ascending
                // order the next merge needs.
                abzuarbeitende.Sort(BaugruppenTechnologieEntry.ComparerEinbettendeTechnologie);
            }	// alle baumstufen von der Baugruppe aus nach oben abgearbeitet und somit die Stammtechonologien zusammengetragen. falls eine Endlosschleife da ist kommt hierraus

            //Fertige Einträge zurückgeben
            int[] ids = new int[hinzuzufuegende.Count];
            // The results are the tops of the finished entries, i.e. master IDs, in the order they
            // were found.
            for (int i = 0; i < hinzuzufuegende.Count; i++)
            {
                ids[i] = hinzuzufuegende[i].LetzteEinbettendeTechnologie;
            }
            return ids;
        }

        public static bool GetPfad(int techid, ref string Pfad)
        {
            // Same upward walk as the list overload, but it prefixes "Tech. number, Pos. position"
            // segments to Pfad, separated by " / ". The first query starts from the technology
            // itself with LEFT JOINs, so an existing technology always yields a row, and a missing
            // parent shows as a null technology number. Return values and limits match the other
            // overload. BaugruppenInEditMode passes an empty string; any text already in Pfad
            // stays at the end of the result.
            int ebene = 0;
            string SqlString1 = "SELECT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer, t1.kopienummer AS thiskopienummer FROM technologie t1 LEFT JOIN techposmatzuordnung tpmz ON tpmz.technologieid = t1.technologieid LEFT JOIN techposition tp on tpmz.techposid = tp.positionId LEFT JOIN technologie t on t.technologieid = tpmz.obertechnologieid WHERE t1.technologieid = ";
            string SqlString2 = "SELECT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer FROM techposmatzuordnung tpmz LEFT JOIN techposition tp on tpmz.techposid = tp.positionId LEFT JOIN technologie t on t.technologieid = tpmz.obertechnologieid WHERE tpmz.technologieid = ";
            while (techid != 0)
            {
                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx((ebene == 0 ? SqlString1 : SqlString2) + techid.ToString()))
                {
                    if (dr.Read())
                    {
                        // First level with no embedding row: the answer is whether the technology
                        // itself is a copy, i.e. thiskopienummer is not 0.
                        if (ebene == 0 && dr.IsDBNull("aTechnologienummer"))
                        {
                            return dr.GetInt32("thiskopienummer") != 0;
                        }
                        else
                        {
                            if (IsGUID(dr.GetString("aTechnologienummer")))
                            {
                                throw new ApplicationException("Ungültiger Technologiename (GUID)");
                            }
                            // Example: parent "A100" with position "20" on an empty Pfad gives
                            // "Tech. A100, Pos. 20"; the next level up turns it into "Tech. B7,
                            // Pos. 10 / Tech. A100, Pos. 20".
                            string NeuerEintrag = "Tech. " + dr.GetString("aTechnologienummer") + ", Pos. " + dr.GetString("posnummer");
                            if (Pfad == string.Empty)
                                Pfad = NeuerEintrag;
                            else
                                Pfad = NeuerEintrag + " / " + Pfad;
                            techid = dr.GetInt32("obertechnologieid");

                            // A master parent ends the walk with false, after its segment has been
                            // added.
                            if (dr.GetInt32("kopienummer") == 0)
                                return false;
                        }
                    }
                    else
                    {
                        // From the second level on, a missing row means the chain ended at a copy.
                        // On the first level the LEFT JOINs return a row for every existing ID, so
                        // a missing row means the technology does not exist.
                        if (ebene > 0)
                            return true;
                        else
                            throw new ApplicationException("Technologie existiert nicht");
                    }
                }
                // More than 100 levels are treated as an embedding cycle.
                ebene++;
                if (ebene > 100)
                    throw new ApplicationException("Zirkuläre Abhängigkeit");
            }
            return false;
        }
        #endregion static

        internal bool FertigungsaufträgeOffen
        {
            get
            {
                // Counts production orders whose originaltechnologieid is this technology's master
                // and whose status is below 6. GetStammtechnologieID may run a query of its own
                // first.
                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT count(auftragid) AS cnt FROM fertigungsauftrag WHERE originaltechnologieid = " + GetStammtechnologieID() + " AND eStatus < 6"))
                {
                    dr.Read();
                    return dr.GetInt32("cnt") > 0;
                }
            }
        }

        /// <summary>
        /// Prüfen, ob Technologievariante in einem Arbeitsgang verwendet ist
        /// </summary>
        /// <returns></returns>
        public bool TechnologieInAGVerwendet()
        {
            // An unsaved technology cannot be referenced yet, so no query is run.
            if (IsNew)
                return false;
            // Covers every non-archived technology with this number that no production order
            // references, i.e. the master and its free copies, and counts their rows in
            // eigenleistungbgzuo.
            string statement =
                "SELECT COUNT(*) FROM eigenleistungbgzuo WHERE technologieID IN " +
                "(SELECT technologieid FROM technologie WHERE atechnologienummer = '" + DbTools.Escape(TechnologieNummer) + 
                "' AND technologieid NOT IN (SELECT technologieid FROM fertigungsauftrag) AND barchiv = 0 ORDER BY technologieid)";
            return int.Parse(User.Current.Datenbankverbindung.gettext(statement)) != 0;
        }

        /// <summary>
        /// Gibt alle Baugruppen-Technologien zurück, die diese Technologie als Baugruppe verwenden. (Offene Fertigungsaufträge werden dabei ignoriert)
        /// </summary>
        public List<BaugruppenTechnologieEntry> GetVerwandeBaugruppen()
        {
            // Climbs from every non-archived copy of this number that no production order uses and
            // collects, for each, the master at the top of its embedding chain together with the
            // path. It is the same merge-based walk as GetStammtechnologieIDsRekursivMaterial,
            // capped at 50 levels, and the finished entries are returned sorted with
            // BaugruppenTechnologieEntry.Comparer. A new technology returns an empty list without
            // any query.
            List<BaugruppenTechnologieEntry> baugruppen = new List<BaugruppenTechnologieEntry>();
            if (IsNew)
                return baugruppen;

            List<BaugruppenTechnologieEntry> noch_abzuarbeiten = new List<BaugruppenTechnologieEntry>();
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT technologieid,dateVeraendertAm FROM technologie WHERE atechnologienummer = '" + DbTools.Escape(TechnologieNummer) + "' AND technologieid NOT IN (SELECT technologieid FROM fertigungsauftrag) AND kopienummer > 0 AND barchiv = 0 ORDER BY technologieid"))
            {
                while (dr.Read())
                {
                    noch_abzuarbeiten.Add(new BaugruppenTechnologieEntry(dr.GetInt32("technologieid"), dr.GetDateTime("dateVeraendertAm")));
                }
            }
            // No free copies: the pending list returned here is empty.
            if (noch_abzuarbeiten.Count == 0)
                return noch_abzuarbeiten;

            bool werteGeändert = true;
            // At most 50 levels; each pass issues one query for all pending chain tops.
            for (int i = 0; i < 50; i++)
            {
                werteGeändert = false;
                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer, tpmz.technologieid FROM techposmatzuordnung tpmz JOIN technologie t on t.technologieid = tpmz.obertechnologieid AND t.barchiv = 0 AND tpmz.technologieid IN " + LetzteEinbettendeTechnologien(noch_abzuarbeiten) + " JOIN techposition tp on tpmz.techposid = tp.positionId ORDER BY tpmz.technologieid"))
                {
                    int i_ändereTechnologien_drIndex = 0;
                    while (dr.Read() && i_ändereTechnologien_drIndex < noch_abzuarbeiten.Count)
                    {
                        int technologieid = dr.GetInt32("technologieid");
                        // Pending entries whose top got no parent row at this level ended at a
                        // copy and are dropped without a result.
                        while (technologieid > noch_abzuarbeiten[i_ändereTechnologien_drIndex].LetzteEinbettendeTechnologie)
                        {
                            noch_abzuarbeiten.RemoveAt(i_ändereTechnologien_drIndex);
                            if (i_ändereTechnologien_drIndex >= noch_abzuarbeiten.Count)
                                break;
                        }
                        if (i_ändereTechnologien_drIndex >= noch_abzuarbeiten.Count)
                            break;
                        BaugruppenTechnologieEntry bgte = noch_abzuarbeiten[i_ändereTechnologien_drIndex];
                        // True only when the row's child equals the entry's top; rows for other
                        // children are skipped.
                        if (technologieid >= bgte.LetzteEinbettendeTechnologie)
                        {
                            string strPfad = "Tech. " + dr.GetString("aTechnologienummer") + ", Pos. " + dr.GetString("posnummer");
                            if (bgte.Pfad == string.Empty)
                                bgte.Pfad = strPfad;
                            else
                                bgte.Pfad = strPfad + " / " + bgte.Pfad;
                            bgte.LetzteEinbettendeTechnologie = dr.GetInt32("obertechnologieid");

                            // A master parent finishes the entry. RemoveAt moves the next entry
                            // into the same index, so the index stays put.
                            if (dr.GetInt32("kopienummer") == 0)
                            {
                                //Technologien auf höchster Ebene hinzufügen und Baum-Pfad abschneiden
                                baugruppen.Add(bgte);
                                noch_abzuarbeiten.RemoveAt(i_ändereTechnologien_drIndex);
                            }
                            else
                                i_ändereTechnologien_drIndex++;
                            werteGeändert = true;
                        }
                    }
                }
                if (!werteGeändert || noch_abzuarbeiten.Count == 0)
                    break;
                // Re-sorting restores the ascending order of tops that the next merge relies on.
                noch_abzuarbeiten.Sort(BaugruppenTechnologieEntry.ComparerEinbettendeTechnologie);
            }

            baugruppen.Sort(BaugruppenTechnologieEntry.Comparer);
            return baugruppen;
        }

        /// <summary>
        /// returns an SQLstring conform e.g. '(1231,32145,93848732)'
        /// </summary>
        /// <param name="bgtes"></param>
        /// <returns>vergleichbar '(1231,32145,93848732)'</returns>
        private static string LetzteEinbettendeTechnologien(List<BaugruppenTechnologieEntry> bgtes)
        {
            // Null or empty input still yields a syntactically valid IN list. Example: tops 12 and
            // 40 give "(12,40)".
            if (bgtes == null || bgtes.Count == 0)
                return "(0)";
            string inListe = "(" + bgtes[0].LetzteEinbettendeTechnologie.ToString();
            for (int i = 1; i < bgtes.Count; i++)
            {
                inListe += "," + bgtes[i].LetzteEinbettendeTechnologie.ToString();
            }
            return inListe + ")";
        }

        /// <summary>
        /// Erstellt die technologie, welche diese enthält. Auf Exception wird geprüft
        /// </summary>
        /// <param name="Pfad"></param>
        /// <returns></returns>
        public Technologie GetParentTech(out string Pfad)
        {
            // Climbs from this technology through techposmatzuordnung until no embedding row is
            // left and builds a path of "/Tech:number/AG:work-step number" segments, outermost
            // first, with the leading slash removed at the end. The topmost technology found is
            // returned as a new instance, or this instance when there is no parent. The catch
            // handles only exceptions whose message starts with "Es wurde mehr als ein": it shows
            // the failing query and a warning naming the sub-assembly, then returns null. Any
            // other exception is rethrown.
            DB_Connection conn = User.Current.Datenbankverbindung;
            string actTechID = ID.ToString();
            Pfad = string.Empty;
            try
            { //auf exception wird geprüft!
                while (actTechID != null)
                {
                    conn.EnableExceptions();
                    IList current = conn.getSingleRow("select tpmz.obertechnologieid, a.aarbeitsgangnummer, t.aTechnologienummer from techposmatzuordnung tpmz left join techposition tp on tpmz.techposid = tp.positionId left join arbeitsgang a on a.arbeitsgangid = tp.komponentid left join technologie t on t.technologieid = tp.technologieid where tpmz.technologieid = " + actTechID);
                    if (current == null)
                        break;
                    // The parent's ID becomes the key of the next lookup. Pfad grows at the front,
                    // so the outermost technology ends up first.
                    actTechID = ((string)current[0]);
                    Pfad = "/Tech:" + ((string)current[2]) + "/AG:" + ((string)current[1]) + Pfad;
                }
                // Removes the leading "/" of the first segment.
                if (Pfad.Length > 0)
                    Pfad = Pfad.Remove(0, 1);
                // actTechID still equals the own ID only when no embedding row existed.
                return actTechID != ID.ToString() ? new Technologie(int.Parse(actTechID)) : this;
            }
            catch (Exception e)
            {
                if (e.Message.StartsWith("Es wurde mehr als ein"))
                {
                    using (ErrorDialog ed = new ErrorDialog(e, "SELECT tpmz.ObertechnologieID,a.aArbeitsgangNummer,t.aTechnologienummer FROM techposmatzuordnung tpmz LEFT JOIN techposition tp ON tpmz.TechposID=tp.PositionID LEFT JOIN arbeitsgang a ON a.ArbeitsgangID=tp.KomponentID LEFT JOIN technologie t ON t.TechnologieID=tp.TechnologieID WHERE tpmz.technologieid=" + actTechID))
                    {
                        ed.ExitOnButtonClick = false;
                        ed.ShowDialog(ZephirBaseForm4.MainWindow);
                        // Reads number and name of the sub-assembly for the warning text.
                        IList current = conn.getSingleRow("SELECT aTechnologieNummer,aBezeichnung FROM technologie WHERE TechnologieID=" + actTechID);
                        MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Es wurde eine Inkonsistenz in der Datenbank festgestellt. Es wird empfohlen die Unterbaugruppe\n'{0} - {1}'\naus der aktuell bearbeiteten Technologie zu löschen und neu einzufügen, um den Konflikt aufzulösen.", current[0], current[1]), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }
                }
                else
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Wenn Aufruf von einer Kopie, generiert ein Technologie-Objekt von Stammtechnologie. Ansonsten gibt sich selbst zurück.
        /// </summary>
        /// <returns>Ein Technologie-Objekt für die Stammtechnologie</returns>
        public Technologie GetStammtechnologie()
        {
            // A master is its own master. For a copy, a new instance of the master is loaded, and
            // null comes back when no master exists.
            if (kopienummer == 0)
                return this;
            // GetStammtechnologieID is called twice; the second call is served from the
            // stammtechnologieID cache when the first one found a master.
            if (GetStammtechnologieID() > 0)
                return new Technologie(GetStammtechnologieID());

            return null;
        }

        /// <summary>
        /// Liefert die StammtechnologieID ohne Technologie-Objekt-Instanzierung.
        /// </summary>
        /// <returns>Die technologieID der Stammtechnologie</returns>
        public int GetStammtechnologieID()
        {
            // Checks run in this order: cached value, unsaved record (0), master (own ID), then a
            // lookup of the row with kopienummer 0 and the same number. Only a found ID is cached.
            if (stammtechnologieID > 0)
                return stammtechnologieID;

            if (isNew)
                return 0; // diese Technologie existiert noch nicht in der Datenbank und hat somit auch keine Stamm-Technologie

            if (kopienummer == 0)
                return ID; // diese Technologie ist wohl schon die Stammtechnologie und wird schlicht wieder zurück gegeben

            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT TechnologieID FROM technologie WHERE kopienummer = 0 AND aTechnologienummer = '" + DbTools.Escape(TechnologieNummer) + "'"))
            {
                //Suche die technolgie, die unsere technologievariante als Kopie hat
                if (dr.Read())
                    return stammtechnologieID = dr.GetInt32("TechnologieID");	// dann ist der wohl die stammtechnologie
                else
                    return 0;
            }
        }

        /// <summary>
        /// Liefert das Datum der letzten Änderung der zugehörigen Stammtechnologie ohne Technologie-Objekt-Instanzierung.
        /// </summary>
        /// <returns></returns>
        public DateTime GetStammtechnologieGeändertAm()
        {
            // The default DateTime stands for "no date", both for unsaved records and when no
            // master row exists. A master returns its own geändertAm without a query.
            if (isNew)
                return new DateTime();

            if (kopienummer == 0)
                return geändertAm;

            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT dateVeraendertAm FROM technologie WHERE kopienummer = 0 AND aTechnologienummer = '" + DbTools.Escape(TechnologieNummer) + "'"))
            {
                if (dr.Read())
                    return dr.GetDateTime("dateVeraendertAm");
                else
                    return new DateTime();
            }
        }

        /// <summary>
        /// Prüft, ob eine der Positionen dieser Technologie (auch mehrfach ineinander verschachtelt durch enthaltene Technologien) ein KBS-Material enthält
        /// </summary>
        /// <returns>true, wenn ein KBS-Material (anteilig) enthalten ist</returns>
        public bool CheckTechaufKBS()
        {
            // Depth-first search: each position's own materials are checked before its
            // sub-assembly technologies are searched recursively, and the first customer-supplied
            // material ends the search with true.
            foreach (TechnologiePosition pos in Positioncollection)
            {
                foreach (MaterialPosition mp in new TechPosMaterialCollection(pos))
                {
                    if (mp.IsKundenbeistellung)
                        return true;
                }
                if (pos.BaugruppenCollection.Count > 0)
                {
                    foreach (BaugruppenPosition bgp in pos.BaugruppenCollection)
                    {
                        if (bgp.Technologie.CheckTechaufKBS())
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Null means caching is off. While it is on, StammtechnologieID_DBCached remembers every
        /// looked-up ID, including results of 0. Switching off discards the cache, switching on
        /// starts it empty, and setting the current state again changes nothing.
        /// </summary>
        private static Dictionary<int, int> ht_cacheStammtechnologieID = null;
        public static bool CacheDataFromDB_StammtechnologieID
        {
            get { return ht_cacheStammtechnologieID != null; }
            set
            {
                if (!value && ht_cacheStammtechnologieID != null)
                    ht_cacheStammtechnologieID = null;
                else if (value && ht_cacheStammtechnologieID == null)
                    ht_cacheStammtechnologieID = new Dictionary<int, int>();
            }
        }

        public static int StammtechnologieID_DBCached(int technologieID)
        {
            if (ht_cacheStammtechnologieID != null && ht_cacheStammtechnologieID.ContainsKey(technologieID))
            {
                return ht_cacheStammtechnologieID[technologieID];
            }
            else
            {
                // Self-join on the technology number: the row with kopienummer 0 and the same
                // number as technologieID is its master, and 0 is returned when there is none.
                string strSQL = "SELECT s.technologieID FROM technologie s JOIN technologie t WHERE s.aTechnologienummer = t.aTechnologienummer AND s.kopienummer = 0 AND t.technologieID = " + technologieID.ToString();
                int stammtechnologieID = 0;
                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
                {
                    if (dr.Read()) stammtechnologieID = dr.GetInt32("technologieID");
                }
                // Results are cached only while caching is on, and an existing key is never
                // overwritten.
                if (ht_cacheStammtechnologieID != null && !ht_cacheStammtechnologieID.ContainsKey(technologieID))
                {
                    ht_cacheStammtechnologieID.Add(technologieID, stammtechnologieID);
                }
                return stammtechnologieID;
            }
        }

        #region Init

        /// <summary>
        /// Creates and stores a new, empty technology; the base article is created when the flag is
        /// true.
        /// </summary>
        public Technologie(bool createBasisArtikel)
            : this(createBasisArtikel, string.Empty)
        {
        }

        public Technologie(bool createBasisArtikel, string quellTechNummer)
        {
            // In demo mode with the limit reached, the constructor returns right after the
            // message. No row is inserted, and the object keeps its default field values with ID
            // 0. The demo check applies only when a base article is to be created.
            if (createBasisArtikel && CheckDemoConstraints(null))
                return;
            // InitBase inserts the row and leaves the record new and unmodified. The defaults set
            // below are not written yet; they reach the database with the next Save.
            InitBase(createBasisArtikel, quellTechNummer);
            werkbereichID = Werkbereich.GetStandardwerkbereichID();
            werkbereich = Werkbereich.GetStandardwerkbereich();
            langBeschr = new MehrsprachenText();
            kurzBeschr = new MehrsprachenText();
            Druckoptionen = (int)PPSEinrichtung.GetEinrichtung().TechPrintOptions;
            // With the default strategy SimpleBottomUp, a setting of true turns it into
            // AbsoluteBottomUp.
            AusschussNachProduktionsmenge = PPSEinrichtung.GetEinrichtung().AusschussNachProduktionsmenge;
            isNew = true;
            modified = false;
            isDeleted = false;
            mengeTeilbar = true;
            bArchiv = false;
            // The history entries start without values here, unlike the constructors that load by
            // number, which fill them from the loaded row.
            InitializeEmptyPropertyHistory();
        }

        public Technologie(Artikel artikel)
        {
            // Creates and saves a technology for an existing article. The row is inserted without
            // a transaction begun here, filled from the article, logged as created, saved, and
            // finally linked to the article. The demo limit is skipped for a null article and for
            // the article with ID 1.
            if (artikel != null && artikel.ID != 1 && CheckDemoConstraints(null))
                return;
            // The article already exists, so Save must neither create nor align a base article for
            // this record.
            updateBasisartikel = false;
            angelegtAm = User.Current.Datenbankverbindung.GetDateTime();
            geändertAm = angelegtAm;
            Druckoptionen = (int)PPSEinrichtung.GetEinrichtung().TechPrintOptions;
            AusschussNachProduktionsmenge = PPSEinrichtung.GetEinrichtung().AusschussNachProduktionsmenge;
            technologieid = User.Current.Datenbankverbindung.InsertValues_ID("Technologie",
                new Parameter("aTechnologienummer", Guid.NewGuid()),
                new Parameter("dateVeraendertAm", geändertAm),
                new Parameter("dateAngelegtAm", angelegtAm));
            ba = artikel.BasisArtikel;
            addon = artikel.Addon;
            bezeichnung = artikel.Bezeichnung;
            Nummer = artikel.Artikelnummer;
            gültigVon = artikel.GültigAb;
            gültigBis = artikel.GültigBis;
            // The article's short text is taken over only when the setting
            // KurztextAutomatischÜbernehmen is on; otherwise description and short text keep their
            // defaults.
            if (artikel.BasisArtikel.KurzBeschreibung != null && PPSEinrichtung.GetEinrichtung().KurztextAutomatischÜbernehmen)
            {
                BeschreibungRTF = artikel.BasisArtikel.KurzBeschreibung[User.Current.Mandant.SprachID];
                kurzBeschr = new MehrsprachenText(artikel.BasisArtikel.KurzBeschreibung);
                kurztextID = kurzBeschr.ID;
            }
            technologienummer = artikel.Artikelnummer;
            suchbegriff = artikel.BasisArtikel.Matchcode;
            Bearbeiter = User.Current;
            // Status and lot size come from the settings and from the article's PPS unit, so the
            // Save below has the lot size it requires (value 1).
            Status = PPSEinrichtung.GetEinrichtung().TechnologieStartStatus;
            Losgröße = new WertEinheit(1, artikel.BasisArtikel.PPSEinheit);
            // isNew is set before Save, because Save requires edit mode and Editiermodus reports
            // true for new records without a lock.
            isNew = true;
            modified = true;
            isDeleted = false;
            bArchiv = false;
            werkbereichID = Werkbereich.GetStandardwerkbereichID();
            werkbereich = Werkbereich.GetStandardwerkbereich();
            restriktiveBDE = false;
            new HistoryObjekt(this, HistoryTables.Technologie)
            {
                LogReason = LogReason.wurdeAngelegt,
                SaveNrBez = false
            }.Save();
            aktKalk = new Kalkulation.Kalkulation(this, User.Current);
            aktKalk.AusschussNachProduktionsmenge = AusschussNachProduktionsmenge;
            // Save writes the row and clears isNew; only after that is the ID stored on the
            // article.
            Save();
            artikel.SaveTechnologieID(ID);
        }

        public Technologie(int id)
        {
            // ID 0 leaves a blank, non-new object without any query. Unlike the constructors that
            // load by number, this one does not fill the property history, so those entries stay
            // null until the first Save.
            if (id == 0)
                return;
            Load(id);
            isNew = false;
            modified = false;
            isDeleted = false;
        }

        public Technologie(int id, BasisArtikel basisartikel)
        {
            // Presetting ba and variante spares the lookups that the BasisArtikel and Variante
            // properties would otherwise run.
            ba = basisartikel;
            variante = ba.DefaultVariante;
            Load(id);
            isNew = false;
            modified = false;
            isDeleted = false;
        }

        public Technologie(string nummer)
        {
            // Copy number 0 selects the master for this number.
            Load(nummer, 0);
            isNew = false;
            modified = false;
            isDeleted = false;
            InitializeFilledPropertyHistory();
        }

        public Technologie(string nummer, int kopienummer)
        {
            Load(nummer, kopienummer);
            isNew = false;
            modified = false;
            isDeleted = false;
            InitializeFilledPropertyHistory();
        }

        public Technologie(string nummer, string addon)
        {
            // Selects by number and addon (Kürzel) regardless of kopienummer; if several rows
            // match, the first one the database returns is loaded.
            Load(nummer, addon);
            isNew = false;
            modified = false;
            isDeleted = false;
            InitializeFilledPropertyHistory();
        }

        public static bool CheckDemoConstraints(string ZusatzKommantar)
        {
            // Only demo users are limited. When the number of masters (kopienummer 0) reaches 100,
            // a message is shown and true tells the caller to stop. ZusatzKommantar is appended to
            // the message, and null appends nothing.
            if (User.Current.Demo)
            {
                int maxAnzahl = 100;
                string objektName = "Technologien";
                string bedingung = "Kopienummer = 0";
                object anzahl = User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM technologie WHERE " + bedingung);
                Trace.WriteLine(anzahl, "Neue Technologie");
                if (Convert.ToInt32(anzahl) >= maxAnzahl)
                {
                    MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Sie können in der Demo-Version nur {0} {1} verwalten.", maxAnzahl, objektName) + ZusatzKommantar, Sprachtools.Translate("ZEPHIR Avenue Demo"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return true;
                }
            }
            return false;
        }

        //Init Method for new Entry..
        private void InitBase(
            bool createBasisArtikel, 
            string quellTechNummer)
        {
            // Runs in one transaction. It inserts the row with a fresh GUID as temporary number
            // and the server time as both dates, optionally creates the base article, resets the
            // fields, creates the lock and the calculation, and logs the creation together with
            // the source number. Any failure rolls back and is rethrown as an ApplicationException
            // that carries only the message.
            isNew = true;
            modified = true;
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                angelegtAm = User.Current.Datenbankverbindung.GetDateTime();
                geändertAm = angelegtAm;
                // The GUID keeps the number unique until a real one is assigned; IsGUID is how the
                // path walkers recognise such a placeholder.
                technologieid = User.Current.Datenbankverbindung.InsertValues_ID("Technologie",
                    new Parameter("aTechnologienummer", Guid.NewGuid()),
                    new Parameter("dateVeraendertAm", geändertAm),
                    new Parameter("dateAngelegtAm", angelegtAm));
                // Save reads this flag later to decide whether to create or align the base
                // article.
                this.createBasisArtikel = createBasisArtikel;
                if (createBasisArtikel)
                {
                    ba = Produktionsartikel.Produktionsartikel.BasisArtikelAnlegen(this);
                    variante = ba.DefaultVariante;
                }
                bezeichnung = string.Empty;
                suchbegriff = string.Empty;
                beschreibungRTF = Converter.ConvertTextToRtf(string.Empty);
                Status = PPSEinrichtung.GetEinrichtung().TechnologieStartStatus;
                // With no lot size, Save refuses until one is set through Losgröße.
                losgröße = null;
                isDeleted = false;
                // modified and isNew are set again after the field resets, so the record leaves
                // InitBase new and unmodified.
                modified = false;
                isNew = true;
                // The locker must be created after the insert, because CreateDataRowLocker binds
                // the value technologieid has at that moment.
                rowLocker = CreateDataRowLocker();
                aktKalk = new Kalkulation.Kalkulation(this, User.Current);
                new HistoryObjekt(this, HistoryTables.Technologie)
                {
                    LogReason = LogReason.wurdeAngelegt,
                    SaveNrBez = false,
                    CopyFrom = quellTechNummer // dem Logging muss verraten werden, dass diese Technologie aus einer anderen heraus kopiert wurde!
                }.Save();
                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Kopiert die Technologie samt Positionen in eine neue Technologie.
        /// </summary>
        /// <returns></returns>
        private Technologie Copy(bool createNewBasisArtikel)
        {
            // Inside one transaction, copies header fields into a newly created technology, saves
            // it, copies every position, rebinds copied conditions to the copied positions and
            // copies alternative calculation settings. Any failure rolls back and is rethrown with
            // a translated prefix.
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                // The constructor runs InitBase, which inserts the target row and opens its own
                // transaction within this one.
                Technologie neue = new Technologie(createNewBasisArtikel);
                neue.gültigVon = this.gültigVon;
                neue.gültigBis = this.gültigBis;
                // losgröße is assigned directly and then again through Losgröße, whose setter
                // stores its own copy and rejects a null lot size.
                neue.losgröße = this.losgröße;
                neue.suchbegriff = this.suchbegriff;
                neue.Status = PPSEinrichtung.GetEinrichtung().TechnologieStartStatus;
                neue.beschreibungRTF = this.beschreibungRTF;
                neue.Losgröße = this.Losgröße;
                neue.MengeTeilbar = this.mengeTeilbar;
                neue.ÜberführungsFlag = this.ÜberführungsFlag;
                // Reset empties the target's long text; the loop then adds one SprachText per
                // source language text.
                neue.LangBeschreibung.Reset();
                neue.AusschussStrategie = this.AusschussStrategie;
                for (int i = 0; i < LangBeschreibung.Texte.Count; i++)
                {
                    new SprachText(neue.LangBeschreibung, LangBeschreibung.Texte[i]);
                }
                neue.Bezeichnung = Sprachtools.Translate("Kopie von ") + this.bezeichnung;
                neue.angelegtAm = User.Current.Datenbankverbindung.GetDateTime();
                neue.bearbeiter = User.Current;
                neue.TechnologieNummer = Guid.NewGuid().ToString(); //temporäre nummer, damit diese Technologieinstanz aufjedenfall was bestimmtes enthält. isnew ist noch true!
                neue.werkbereichID = this.werkbereichID;
                neue.werkbereich = this.werkbereich;
                neue.restriktiveBDE = this.restriktiveBDE;
                // A new, empty collection bound to neue, so the position copies below land in it
                // and its ID maps start empty.
                neue.Positioncollection = new TechnologiepositionCollection(neue);
                // The copy has no base article of its own to align, so Save must leave base
                // articles alone.
                neue.updateBasisartikel = false;
                neue.Save(); //Artikelnummer wird aus technologienummer abgeleitet, wird auf jeden Fall frisch vergeben!
                foreach (TechnologiePosition tp in this.Positioncollection)
                {
                    // Copying the positions fills the two ID maps on neue.Positioncollection that
                    // the next loop reads.
                    tp.Copy(tp, neue.Positioncollection, neue, false, Variante);
                }
                List<BedingungPosition> bps = new List<BedingungPosition>();
                foreach (BedingungPosition bp in neue.Positioncollection.BedingungIDsTable.Keys)
                {
                    BedingungPosition kopie = neue.Positioncollection.BedingungIDsTable[bp];
                    // The indexer requires that the position of every copied condition was copied
                    // as well; a missing key throws and rolls back the whole copy.
                    kopie.PositionID = neue.Positioncollection.TechPosIDCopyTable[bp.PositionID];
                    bps.Add(kopie);
                }
                // Only copies present in a position's BedingungCollection get their new assignment
                // saved.
                foreach (BedingungPosition bp in bps)
                {
                    foreach (TechnologiePosition tp in neue.Positioncollection)
                    {
                        foreach (BedingungPosition bedP in tp.BedingungCollection)
                        {
                            if (bedP.ID == bp.ID)
                                bp.SaveUpdateZuordnung();
                        }
                    }
                }
                // Alternative calculation settings are copied only when they exist with an ID
                // above 1.
                if (this.KalkulationsEinstellungen != null && this.KalkulationsEinstellungen.ID > 1)
                {
                    this.KalkulationsEinstellungen.Copy(neue);
                }
                // The copy stays flagged new and modified, so Editiermodus reports true for it and
                // a later Save skips RowLocker.Modify.
                neue.modified = true;
                neue.isNew = true;
                User.Current.Datenbankverbindung.Commit();
                return neue;
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Kopieren der Technologie fehlgeschlagen! {0}", ex.Message));
            }
        }

        /// <summary>
        /// copies a technolgie and returns the new one.
        /// </summary>
        /// <param name="fürAuftrag">set to true, if copying a technologie for an Fertigungsauftrag. some things need to be set if it constitutes an order other wise keep false</param>
        /// <returns></returns>
        public Technologie Copy(bool stammArtikelNichtAnlegen, bool fürAuftrag, ProgressDialog3 pd, string neueNummer, Artikel variante)
        {
            // The supplier and article caches are forced on for the whole copy and restored in
            // finally to their earlier values, also when the copy fails.
            bool lieferantenCache = Lieferant.CacheDataFromDB_Lieferanten;
            bool artikelCache = Artikel.CacheDataFromDB;
            Lieferant.CacheDataFromDB_Lieferanten = true;
            Artikel.CacheDataFromDB = true;
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                // stammArtikelNichtAnlegen is negated here. True keeps the source's identity and
                // creates no base article; false creates one together with a new identity.
                Technologie neue = new Technologie(!stammArtikelNichtAnlegen);
                TechnologieKopierenNach(neue, stammArtikelNichtAnlegen, pd, neueNummer, fürAuftrag, variante);
                User.Current.Datenbankverbindung.Commit();
                return neue;
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Kopieren der Technologie fehlgeschlagen! {0}", ex.Message));
            }
            finally
            {
                Lieferant.CacheDataFromDB_Lieferanten = lieferantenCache;
                Artikel.CacheDataFromDB = artikelCache;
            }
        }

        public void CopyFrom(Technologie tech)
        {
            // Positions are removed from the end so the indices of the remaining ones stay valid;
            // Update then writes the removals before the copy begins.
            for (int i = Positioncollection.Count - 1; i >= 0; i--)
            {
                Positioncollection.Remove(Positioncollection[i]);
            }
            Positioncollection.Update();
            // With true as second argument, this technology takes over number, name, creation
            // date, editor and the next copy number of tech, and its own Variante supplies the
            // addon.
            tech.TechnologieKopierenNach(this, true, null, this.Nummer, false, Variante);
        }

        public void TechnologieKopierenNach(Technologie technologieKopie)
        {
            // Copies with the source's identity first, then rebuilds the target's short text from
            // this technology's short texts.
            TechnologieKopierenNach(technologieKopie, true, null, technologieKopie.technologienummer, false, Variante);
            technologieKopie.KurzBeschreibung.Reset(); //ansonsten gibt's nach dieser methode zwei kurztexte, von denen einer falsch zugewiesen wird ;-)
            for (int i = 0; i < KurzBeschreibung.Texte.Count; i++)
            {
                new SprachText(technologieKopie.KurzBeschreibung, KurzBeschreibung.Texte[i]);
            }
        }

        public static string MessagesFürAuftragKopieren { get { return messagesFürAuftragKopieren; } }

        public static void MessagesFürAuftragKopierenReset()
        {
            messagesFürAuftragKopieren = string.Empty;
        }

        private void TechnologieKopierenNach(Technologie technologieKopie, bool stammArtikelNichtAnlegen, ProgressDialog3 pd, string neueNummer, bool fürAuftrag, Artikel variante)
        {
            // Copies header data, status, long texts, plant area and positions of this technology
            // into technologieKopie. The target is saved before its positions are copied, and the
            // conditions are rebound afterwards. stammArtikelNichtAnlegen chooses between keeping
            // this technology's identity with the next copy number and giving the target a new
            // identity with "Kopie von" in its name. fürAuftrag also removes employees who have
            // left, and machine pools for which EsM() is true, from the copied resource lists and
            // records a message for each.
            technologieKopie.gültigVon = this.gültigVon;
            technologieKopie.gültigBis = this.gültigBis;
            technologieKopie.gültigVon = this.gültigVon;
            technologieKopie.losgröße = this.losgröße;
            technologieKopie.suchbegriff = this.suchbegriff;
            technologieKopie.beschreibungRTF = this.beschreibungRTF;
            technologieKopie.Losgröße = this.Losgröße;
            technologieKopie.MengeTeilbar = this.mengeTeilbar;
            technologieKopie.ÜberführungsFlag = this.ÜberführungsFlag;
            technologieKopie.AusschussStrategie = this.AusschussStrategie;
            // A master passes on its own status. A copy passes on the status of its master row and
            // falls back to its own when no master row is found.
            if (kopienummer == 0)
            {
                technologieKopie.Status = this.Status;
            }
            else
            {
                string sqlStatuts = "SELECT t2.eStatus FROM technologie t JOIN technologie t2 ON t2.aTechnologienummer = t.aTechnologienummer AND t2.kopienummer = 0 WHERE t.technologieID = " + technologieid;
                using (var dr = User.Current.Datenbankverbindung.getResultReaderEx(sqlStatuts))
                    if (dr.Read())
                        technologieKopie.Status = PPS.Enumerations.TechnologieStatus.GetByID(dr.GetInt32("eStatus"));
                    else
                        technologieKopie.Status = this.Status;
            }
            technologieKopie.LangBeschreibung.Reset();
            for (int i = 0; i < LangBeschreibung.Texte.Count; i++)
            {
                new SprachText(technologieKopie.LangBeschreibung, LangBeschreibung.Texte[i]);
            }
            technologieKopie.werkbereichID = this.werkbereichID;
            technologieKopie.werkbereich = this.werkbereich;
            technologieKopie.restriktiveBDE = this.restriktiveBDE;
            if (stammArtikelNichtAnlegen)
            {
                // Example: copying "A100" while copies 0 to 2 exist gives the target number "A100"
                // with KopieNummer 3 and the same name, creation date and editor.
                technologieKopie.Bezeichnung = this.bezeichnung;
                technologieKopie.angelegtAm = this.angelegtAm;
                technologieKopie.Nummer = this.Nummer;
                technologieKopie.TechnologieNummer = this.TechnologieNummer;
                technologieKopie.KopieNummer = GetNextKopieNummer();
                technologieKopie.bearbeiter = this.bearbeiter;
                technologieKopie.addon = variante.Addon;
            }
            else
            {
                // New identity: current time and user, start status from the settings, and either
                // neueNummer or, when that is empty and the target has no number yet, a GUID
                // placeholder so the save below works.
                technologieKopie.Bezeichnung = Sprachtools.Translate("Kopie von ") + this.bezeichnung;
                technologieKopie.angelegtAm = User.Current.Datenbankverbindung.GetDateTime();
                technologieKopie.bearbeiter = User.Current;
                technologieKopie.Status = PPSEinrichtung.GetEinrichtung().TechnologieStartStatus;
                if (neueNummer == string.Empty)
                {
                    if (technologieKopie.Nummer == string.Empty)
                        technologieKopie.Nummer = Guid.NewGuid().ToString(); //temporär, damit saveVirtual funktioniert und neuer Basisartikel
                }   
                else
                {
                    technologieKopie.Nummer = neueNummer;
                }
            }
            // The target row is saved with its final header data before any position is copied
            // into the new collection.
            technologieKopie.Positioncollection = new TechnologiepositionCollection(technologieKopie);
            technologieKopie.Save();
            // One progress step per source position.
            if (pd != null)
            {
                pd.SetMinimum(0);
                pd.SetMaximum(Positioncollection.Count);
                pd.SetStep(1);
            }
            foreach (TechnologiePosition tp in Positioncollection)
            {
                tp.Copy(tp, technologieKopie.Positioncollection, technologieKopie, fürAuftrag, variante);
                if (pd != null)
                    pd.PerformStep();
            }
            List<BedingungPosition> bps = new List<BedingungPosition>();
            foreach (BedingungPosition bp in technologieKopie.Positioncollection.BedingungIDsTable.Keys)
            {
                BedingungPosition kopie = technologieKopie.Positioncollection.BedingungIDsTable[bp];
                // Source position IDs of the conditions are translated to the IDs of the copied
                // positions; a missing key throws.
                kopie.PositionID = technologieKopie.Positioncollection.TechPosIDCopyTable[bp.PositionID];
                bps.Add(kopie);
            }
            if (fürAuftrag)
            {
                // The IDs must be sorted ascending, because BinSearchContains is a binary search.
                int[] ausgeschiedeneMitarbeiterIDsSortiert = Arbeitskraft.GetAusgeschiedeneArbeitskräfteIDsSortiert();
                if (ausgeschiedeneMitarbeiterIDsSortiert != null)
                {
                    foreach (TechnologiePosition tp in technologieKopie.Positioncollection)
                    {
                        if (tp.CanEigenleistung)
                        {
                            for (int i = 0; i < tp.Arbeitsgang.Eigenleistung.Ressourcen.Count; i++)
                            {
                                EigenleistungRessourcen er = tp.Arbeitsgang.Eigenleistung.Ressourcen[i];
                                if (er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft && BinSearchContains(ausgeschiedeneMitarbeiterIDsSortiert, er.Ressource.ID))
                                {
                                    messagesFürAuftragKopieren += Sprachtools.Translate("Ausgeschiedener Mitarbeiter {0} kann nicht in Arbeitsgang '{1}' (Tech. {2}, Pos. {3}) verplant werden.\r\n", er.Ressource.Bezeichnung, tp.Arbeitsgang.Bezeichnung, Nummer, tp.PositionsNummer);
                                    tp.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(er);
                                    // Decrementing i keeps the loop on the entry that moved into
                                    // index i after the removal.
                                    i--;
                                }

                                // EsM() on the pool decides the removal; the message names the
                                // pool, the work step, this technology's number and the position.
                                if (er.Ressource.StrukturTyp == StrukturTyp.Maschinenpool && ((Maschinenpool)er.Ressource).EsM())
                                {
                                    messagesFürAuftragKopieren += Sprachtools.Translate("Maschinenpool {0} kann nicht in Arbeitsgang '{1}' (Tech. {2}, Pos. {3}) verplant werden, da er stillgelegte Maschinen enthält.\r\n", er.Ressource.Bezeichnung, tp.Arbeitsgang.Bezeichnung, Nummer, tp.PositionsNummer);
                                    tp.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(er);
                                    i--;
                                }
                            }
                        }
                    }
                }
            }
            // The rebinding runs after the resource clean-up and only touches condition
            // assignments.
            foreach (BedingungPosition bp in bps)
            {
                foreach (TechnologiePosition tp in technologieKopie.Positioncollection)
                {
                    foreach (BedingungPosition bedP in tp.BedingungCollection)
                    {
                        if (bedP.ID == bp.ID)
                            bp.SaveUpdateZuordnung();
                    }
                }
            }
            // Only a target with a new identity stays flagged new and modified; a copy that kept
            // the source's identity keeps the flags left by Save.
            if (!stammArtikelNichtAnlegen)
            {
                //trigger for saving to db after an editchange..see below
                technologieKopie.modified = true;
                technologieKopie.isNew = true;
            }
        }

        private bool BinSearchContains(int[] array, int search)
        {
            // Binary search over an ascending array: the loop narrows [first, last] and the final
            // check covers the single element left. Examples: [3,5,9] and 9 narrows to index 2 and
            // returns true; [3,5,9] and 4 ends with first = last = 0 and 3 ≠ 4, so false. An empty
            // array gives last = -1, skips the loop and returns false without indexing.
            if (array == null)
                return false;
            int first = 0, last = array.Length - 1;
            //von 0 - muitelwert - last (je nach erfolgtem Test neuer Bereich)
            while (first < last)
            {
                int m = (first + last) / 2;
                int at = array[m];
                if (at == search)
                    return true;
                else if (at < search)
                    first = m+1;
                else   //at>search
                    last = m-1;
            }
            // Also false when last dropped below first, e.g. [3,5] and 2 ends with last = -1.
            return (first == last && array[first] == search);
        }

        public Technologie Copy(string neueNummer)
        {
            // Copies the base article, gives all of its variants neueNummer, saves it in edit mode
            // and returns the technology whose ID the copied default variant carries. Any
            // exception rolls back and yields null.
            User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
                BasisArtikel newStamm = new BasisArtikel(this.BasisArtikel, false, false);
                foreach (Artikel art in newStamm.Varianten)
                {
                    art.Artikelnummer = neueNummer;
                }
                newStamm.QueryEditmode();
                newStamm.Save();
                newStamm.LeaveEditmode();
                User.Current.Datenbankverbindung.Commit();
                return new Technologie(newStamm.DefaultVariante.TechnologieID);
            }
            catch
            {
                User.Current.Datenbankverbindung.Rollback();
                return null;
            }
        }

        public Technologie CopyForAuftrag(Artikel variante)
        {
            // Copies for a production order with the source's identity, keeps this technology's
            // number, releases the copy's locks and commits. Errors roll back and are rethrown
            // with their details.
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                Technologie kopie = this.Copy(true, true, null, string.Empty, variante);
                kopie.TechnologieNummer = TechnologieNummer;
                kopie.LeaveEditmode();
                User.Current.Datenbankverbindung.Commit();

                return kopie;
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Kopieren der Technologie!\nDetails: {0}", ex.Message));
            }
        }

        public Technologie CopyForTechnologie(bool fürAuftrag)
        {
            // Like CopyForAuftrag, but opens no transaction of its own and takes the variant from
            // this technology; the original error text is not passed on.
            try
            {
                Technologie kopie = this.Copy(true, fürAuftrag, null, string.Empty, this.Variante);
                kopie.TechnologieNummer = TechnologieNummer;
                return kopie;
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Kopieren der Technologie."));
            }
        }

        /// <summary>
        /// Über eine Technologie mit der Variante verbunden
        /// </summary>
        /// <returns></returns>
        public Technologie CopyForVariante(Artikel variante)
        {
            try
            {
                // Creates a new, empty technology without base article, locks it, sets lot size 1
                // in the variant's PPS unit, saves it, and links it to the variant only when the
                // variant has no technology yet. Nothing is taken over from this instance.
                User.Current.Datenbankverbindung.BeginTransaction();
                Technologie neue = new Technologie(false);
                neue.QueryEditmode();
                neue.Losgröße = new WertEinheit(1, variante.BasisArtikel.PPSEinheit);
                neue.Save();
                if (variante.TechnologieID == 0)
                {
                    variante.SaveTechnologieID(neue.ID);
                }
                User.Current.Datenbankverbindung.Commit();
                return neue;
            }
            catch (Exception )
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Kopieren der Technologie."));
            }
        }

        public static int Copy(Artikel source, Artikel destination)
        {
            Technologie kopie;
            // Copies the source article's technology without a new base article. The copy then
            // gets the destination's name, validity, matchcode, base article and lot size 1 in its
            // PPS unit, is saved and its locks released. Returns the copy's ID, or 0 when Copy
            // returns null; any error is shown and then rethrown.
            try
            {
                Technologie quellTechnologie = new Technologie(source.TechnologieID);
                if ((kopie = quellTechnologie.Copy(false)) == null)
                    return 0;
                else
                {
                    kopie.Bezeichnung = destination.Bezeichnung;
                    kopie.GültigAb = destination.GültigAb;
                    // The GültigBis setter keeps the copied end date when the destination's date
                    // is not after GültigAb.
                    kopie.GültigBis = destination.GültigBis;
                    kopie.Suchbegriff = destination.BasisArtikel.Matchcode;
                    kopie.ba = destination.BasisArtikel;
                    kopie.Losgröße = new WertEinheit(1, destination.BasisArtikel.PPSEinheit);
                    kopie.updateBasisartikel = false;
                    kopie.Save();
                    kopie.LeaveEditmode();
                    return kopie.ID;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Fehler beim Kopieren der zugehörigen Technologie! {0}", ex.Message));
                throw ex;
            }
        }

        public static bool ExistsTechNummer(string techNummer)
        {
            // Counts master and copies alike, so any row with this number counts.
            return User.Current.Datenbankverbindung.getSingleColumn("SELECT COUNT(technologieid) FROM technologie WHERE atechnologienummer = '" + DbTools.Escape(techNummer) + "'")[0] != "0";
        }
        
        public static bool ExistsBasisAertikelNummer(string techNummer)
        {
            // Checks the varianten table, not the technologies.
            return User.Current.Datenbankverbindung.getSingleColumn("SELECT COUNT(variantenid) FROM varianten WHERE aartikelnummer = '" + DbTools.Escape(techNummer) + "'")[0] != "0";
        }

        #endregion

        public static void UpdateTechnologieFromBasisArtikel(int technologieID, BasisArtikel ba)
        {
            // Keeps a base article's technology in step with it. When the default variant's number
            // changed, every technology row with the old number is renamed; then name, number,
            // matchcode and lot-size unit are written directly with one UPDATE. Existing rows with
            // the new number trigger a question, and "No" aborts with an exception. On any error
            // the lock is released, a message shown and the exception rethrown; ID 0 does nothing.
            Technologie t = null;
            try
            {
                if (technologieID == 0)
                    return;
                t = new Technologie(technologieID);
                // Only the row lock is requested here; the technology's QueryEditmode, which also
                // locks the base article, is not used.
                t.RowLocker.QueryEditmode();
                string oldNummer = t.technologienummer;
                if (ba.DefaultVariante.Artikelnummer != oldNummer)
                {
                    using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aTechnologieNummer FROM technologie WHERE aTechnologieNummer = '" + DbTools.Escape(ba.DefaultVariante.Artikelnummer) + "'"))
                    {
                        if (dr.Read() && MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Es existieren bereits Kopien von Technologien mit der Artikelnummer {0}\n.Möchten Sie die Umbenennung dennoch durchführen?", ba.DefaultVariante.Artikelnummer), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                            throw new Exception(Sprachtools.Translate("Es existieren bereits Kopien von Technologien mit der Artikelnummer {0}.", ba.DefaultVariante.Artikelnummer));
                        // The UPDATE covers the master and all copies, since they share the
                        // number.
                        User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET aTechnologieNummer = '" + DbTools.Escape(ba.DefaultVariante.Artikelnummer) + "' WHERE aTechnologieNummer = '" + DbTools.Escape(oldNummer) + "'");
                    }
                }
                t.Bezeichnung = ba.DefaultVariante.Bezeichnung;
                t.technologienummer = ba.DefaultVariante.Artikelnummer;
                t.Suchbegriff = ba.Matchcode;
                t.Losgröße.AktEinheit = ba.PPSEinheit;
                t.updateBasisartikel = false;
                //masseupdate
                string Statement = "UPDATE technologie " +
                    "SET abezeichnung = '" + DbTools.Escape(t.Bezeichnung) + "', " +
                    "atechnologienummer = '" + DbTools.Escape(t.technologienummer) + "', " +
                    "asuchbegriff = '" + DbTools.Escape(t.Suchbegriff) + "', " +
                    "fplosgroessewe = " + t.Losgröße.AktEinheit.ID + " " +
                    "WHERE technologieid = " + t.ID;
                // The UPDATE bypasses Save, so version, dateVeraendertAm and the history are left
                // unchanged.
                User.Current.Datenbankverbindung.nonquery(Statement);
                t.RowLocker.LeaveEditmode();
            }
            catch (Exception ex)
            {
                if (t != null)
                    t.RowLocker.LeaveEditmode();
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Fehler beim Aktualisieren der zum Basisartikel gehörigen Technologie! {0}", ex.Message));
                throw ex;
            }
        }

        public static void DeleteTechnologieFromBasisArtikel(int technologieID)
        {
            // updateBasisartikel false makes Delete skip DeleteBasisArtikel, so the base article
            // is not deleted from here.
            Technologie t = new Technologie(technologieID);
            t.QueryEditmode();
            t.updateBasisartikel = false;
            t.Delete();
        }
        private void Load(int id)
        {
            // Loads every column of the row into the fields and drops the cached collections; an
            // unknown ID throws. A description stored as plain text is converted to RTF; when a
            // short text exists, its text in the client's language is used instead and written
            // back to ABESCHREIBUNG.
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT  t.ATECHNOLOGIENUMMER, t.ASUCHBEGRIFF, t.FPLOSGROESSE, t.FPLOSGROESSEWE, t.ABESCHREIBUNG, t.ABEZEICHNUNG, t.eSTATUS, t.LangtextID, t.xDruckOption, t.xUeberfuehrungsFlag, t.Version, t.kurztextID, t.Bearbeiter, t.WerkbereichID, t.dateGueltigAb,t.dateGueltigBis,t.dateAngelegtAm,t.KopieNummer, t.bMengeTeilbar,t.eAusschussStrategie, t.dateVeraendertAm, t.bRestriktiveBDE, t.aAddon, t.bArchiv, t.bGehoertZuFA " +
                "FROM technologie AS t WHERE t.TECHNOLOGIEID=" + id.ToString()))
            {
                if (dr.Read())
                {
                    technologieid = id;
                    technologienummer = dr.GetString("ATECHNOLOGIENUMMER");
                    suchbegriff = dr.GetString("ASUCHBEGRIFF");
                    losgröße = WE.GetWertEinheit(dr, "FPLOSGROESSE");
                    beschreibungRTF = dr.GetString("ABESCHREIBUNG");
                    kurztextID = dr.GetNullsafeInt("KurztextID");
                    werkbereichID = dr.GetNullsafeInt("WerkbereichID");
                    restriktiveBDE = dr.GetBoolean("bRestriktiveBDE");
                    // Example: a plain description "Fräsen" with kurztextID 0 becomes its RTF form
                    // in memory only; with a short text in the client's language, that text as RTF
                    // replaces it and is stored.
                    if (!Converter.IsRichText(beschreibungRTF))
                    {
                        if (kurztextID == 0)
                        {
                            beschreibungRTF = Converter.ConvertTextToRtf(beschreibungRTF);
                        }
                        else
                        {
                            using (IDataReaderEx dr2 = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aText FROM sprachtext WHERE texteid = " + kurztextID.ToString() + " AND sprachid = " + User.Current.Mandant.SprachID.ToString()))
                            {
                                if (dr2.Read())
                                {
                                    beschreibungRTF = Converter.ConvertToRtfIfNot(dr2.GetNullsafeString("aText"));
                                    User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET ABESCHREIBUNG = '" + DbTools.Escape(beschreibungRTF) + "' WHERE TECHNOLOGIEID=" + id.ToString());
                                }
                                else
                                {
                                    beschreibungRTF = Converter.ConvertTextToRtf(beschreibungRTF);
                                }
                            }
                        }
                    }
                    bezeichnung = dr.GetString("ABEZEICHNUNG");
                    version = dr.GetInt32("Version");
                    angelegtAm = dr.GetDateTime("dateAngelegtAm");
                    geändertAm = dr.GetDateTime("dateVeraendertAm");
                    gültigVon = dr.GetZephirDate("dateGueltigAb");
                    gültigBis = dr.GetZephirDate("dateGueltigBis");
                    Status = TechnologieStatus.GetByID(dr.GetInt32("eStatus"));
                    // A new User object for the stored editor ID, built relative to the current
                    // user.
                    bearbeiter = new User(User.Current, dr.GetInt32("Bearbeiter"));
                    kopienummer = dr.GetInt32("KopieNummer");
                    langtextID = dr.GetNullsafeInt("LangtextID");
                    mengeTeilbar = dr.GetBoolean("bMengeTeilbar");
                    Druckoptionen = dr.GetInt32("xDruckOption");
                    überführungsFlag = dr.GetInt32("xUeberfuehrungsFlag");
                    ausschuss_strategie = Planung.AusschussStrategie.GetByID(dr.GetInt32("eAusschussStrategie"));
                    addon = dr.GetString("aAddon");
                    bArchiv = dr.GetInt16("bArchiv") == 1;
                    // Baseline for SaveArchiviertFlag.
                    bArchivVorSpeichern = bArchiv;
                    bGehörtZuFa = dr.GetInt16("bGehoertZuFA") == 1;
                }
                else
                    throw new ApplicationException(Sprachtools.Translate("Die angegebene Technologie konnte nicht gefunden werden."));
            }
            // The long text is loaded here; the short text is loaded on first access to
            // KurzBeschreibung.
            langBeschr = new MehrsprachenText(langtextID);
            modified = false;
            isNew = false;
            isDeleted = false;
            // The cached collections belong to whatever was loaded before, so they are dropped and
            // reloaded on demand.
            verantwortBereiche = null;
            techposCollection = null;
            if (statusVonStammtechnologieÜbernehmen)
                LoadStatus();
        }

        private void Load(string nummer, int kopienummer)
        {
            // Loads by number and copy number with the same columns as Load(int). When a short
            // text exists, its text in the client's language replaces the description.
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT  t.TECHNOLOGIEID, t.ASUCHBEGRIFF, t.FPLOSGROESSE, t.FPLOSGROESSEWE, t.ABESCHREIBUNG, t.ABEZEICHNUNG, t.eSTATUS, t.xDruckOption, t.xUeberfuehrungsFlag, t.Version, t.WerkbereichID, t.bRestriktiveBDE, t.bArchiv, t.LangtextID, t.Bearbeiter, t.kurztextID, t.dateGueltigAb,t.dateGueltigBis,t.dateAngelegtAm,t.KopieNummer, t.bMengeTeilbar,t.eAusschussStrategie, t.dateVeraendertAm, t.aAddon, t.bGehoertZuFA " +
                "FROM technologie AS t WHERE t.ATECHNOLOGIENUMMER='" + DbTools.Escape(nummer) + "' AND t.KopieNummer=" + kopienummer.ToString()))
            {
                if (dr.Read())
                {
                    werkbereichID = dr.GetNullsafeInt("WerkbereichID");
                    technologieid = dr.GetInt32("TECHNOLOGIEID");
                    technologienummer = nummer;
                    suchbegriff = dr.GetString("ASUCHBEGRIFF");
                    losgröße = WE.GetWertEinheit(dr, "FPLOSGROESSE");
                    beschreibungRTF = dr.GetString("ABESCHREIBUNG");
                    bezeichnung = dr.GetString("ABEZEICHNUNG");
                    version = dr.GetInt32("Version");
                    angelegtAm = dr.GetDateTime("dateAngelegtAm");
                    geändertAm = dr.GetDateTime("dateVeraendertAm");
                    gültigVon = dr.GetZephirDate("dateGueltigAb");
                    gültigBis = dr.GetZephirDate("dateGueltigBis");
                    Status = TechnologieStatus.GetByID(dr.GetInt32("eStatus"));
                    bearbeiter = new User(User.Current, dr.GetInt32("Bearbeiter"));
                    this.kopienummer = dr.GetInt32("KopieNummer");
                    kurztextID = dr.GetNullsafeInt("KurztextID");
                    langtextID = dr.GetNullsafeInt("LangtextID");
                    mengeTeilbar = dr.GetBoolean("bMengeTeilbar");
                    Druckoptionen = dr.GetInt32("xDruckOption");
                    überführungsFlag = dr.GetInt32("xUeberfuehrungsFlag");
                    ausschuss_strategie = Planung.AusschussStrategie.GetByID(dr.GetInt32("eAusschussStrategie"));
                    bArchiv = dr.GetInt16("bArchiv") == 1;
                    bArchivVorSpeichern = bArchiv;
                    bGehörtZuFa = dr.GetInt16("bGehoertZuFA") == 1;
                    restriktiveBDE = dr.GetBoolean("bRestriktiveBDE");
                    addon = dr.GetString("aAddon");
                }
                else
                    throw new ApplicationException(Sprachtools.Translate("Die angegebene Technologie konnte nicht gefunden werden."));
            }

            if (kurztextID != 0)
            {
                try
                {
                    // The setter marks the record modified, which the reset of modified below
                    // undoes. Errors while reading the short text are ignored, and the stored
                    // description stays.
                    BeschreibungRTF = KurzBeschreibung[User.Current.Mandant.SprachID];
                }
                catch
                {
                }
            }

            langBeschr = new MehrsprachenText(langtextID);
            modified = false;
            isNew = false;
            isDeleted = false;
            verantwortBereiche = null;
            techposCollection = null;
            if (statusVonStammtechnologieÜbernehmen)
                LoadStatus();
        }

        #region Nummer, Addon

        private void Load(string nummer, string addon)
        {
            // Same load as Load(string, int), but selects by number and addon; with several
            // matching rows the first one returned is used.
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT  t.TECHNOLOGIEID, t.ASUCHBEGRIFF, t.FPLOSGROESSE, t.FPLOSGROESSEWE, t.ABESCHREIBUNG, t.ABEZEICHNUNG, t.eSTATUS, t.xDruckOption, t.xUeberfuehrungsFlag, t.Version, t.WerkbereichID, t.bRestriktiveBDE, t.bArchiv, t.LangtextID, t.Bearbeiter, t.kurztextID, t.dateGueltigAb,t.dateGueltigBis,t.dateAngelegtAm,t.KopieNummer, t.bMengeTeilbar,t.eAusschussStrategie, t.dateVeraendertAm, t.aAddon, t.bGehoertZuFA " +
                "FROM technologie AS t WHERE t.ATECHNOLOGIENUMMER='" + DbTools.Escape(nummer) + "' AND t.aaddon='" + DbTools.Escape(addon) + "'"))
            {
                if (dr.Read())
                {
                    werkbereichID = dr.GetNullsafeInt("WerkbereichID");
                    technologieid = dr.GetInt32("TECHNOLOGIEID");
                    technologienummer = nummer;
                    suchbegriff = dr.GetString("ASUCHBEGRIFF");
                    losgröße = WE.GetWertEinheit(dr, "FPLOSGROESSE");
                    beschreibungRTF = dr.GetString("ABESCHREIBUNG");
                    bezeichnung = dr.GetString("ABEZEICHNUNG");
                    version = dr.GetInt32("Version");
                    angelegtAm = dr.GetDateTime("dateAngelegtAm");
                    geändertAm = dr.GetDateTime("dateVeraendertAm");
                    gültigVon = dr.GetZephirDate("dateGueltigAb");
                    gültigBis = dr.GetZephirDate("dateGueltigBis");
                    Status = TechnologieStatus.GetByID(dr.GetInt32("eStatus"));
                    bearbeiter = new User(User.Current, dr.GetInt32("Bearbeiter"));
                    kopienummer = dr.GetInt32("KopieNummer");
                    kurztextID = dr.GetNullsafeInt("KurztextID");
                    langtextID = dr.GetNullsafeInt("LangtextID");
                    mengeTeilbar = dr.GetBoolean("bMengeTeilbar");
                    Druckoptionen = dr.GetInt32("xDruckOption");
                    überführungsFlag = dr.GetInt32("xUeberfuehrungsFlag");
                    ausschuss_strategie = Planung.AusschussStrategie.GetByID(dr.GetInt32("eAusschussStrategie"));
                    bArchiv = dr.GetInt16("bArchiv") == 1;
                    bArchivVorSpeichern = bArchiv;
                    bGehörtZuFa = dr.GetInt16("bGehoertZuFA") == 1;
                    restriktiveBDE = dr.GetBoolean("bRestriktiveBDE");
                    this.addon = dr.GetString("aAddon");
                }
                else
                    throw new ApplicationException(Sprachtools.Translate("Die angegebene Technologie konnte nicht gefunden werden."));
            }

            if (kurztextID != 0)
            {
                try
                {
                    BeschreibungRTF = KurzBeschreibung[User.Current.Mandant.SprachID];
                }
                catch
                {
                }
            }

            langBeschr = new MehrsprachenText(langtextID);
            modified = false;
            isNew = false;
            isDeleted = false;
            verantwortBereiche = null;
            techposCollection = null;
            if (statusVonStammtechnologieÜbernehmen)
                LoadStatus();
        }
        #endregion

        private void LoadStatus()
        {
            // Masters keep their own status. With the flag set, a copy gets the status of its
            // master row; without it, its own stored status is read again. No row leaves Status
            // unchanged.
            if (kopienummer == 0)
                return; //kein status laden. das wäre ja die ursprüngliche Datenbank
            string statement = statusVonStammtechnologieÜbernehmen ?
                "SELECT t2.eStatus FROM technologie t JOIN technologie t2 ON t2.aTechnologienummer = t.aTechnologienummer AND t2.kopienummer = 0 WHERE t.technologieID = " + technologieid.ToString()
                : "SELECT eStatus FROM technologie t WHERE technologieID = " + technologieid.ToString();
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(statement))
            {
                if (dr.Read())
                    Status = TechnologieStatus.GetByID(dr.GetInt32("eStatus"));
            }
        }

        /// <summary>
        /// sets the property history with the current data.. used to discribe changes in system history
        /// </summary>
        private void InitializeFilledPropertyHistory()
        {
            // Records the current values as the baseline for the history; a null value gives an
            // entry without an old value.
            if (technologienummer == null)
                technologienummerHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_NUMMER);
            else
                technologienummerHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_NUMMER, technologienummer);

            if (bezeichnung == null)
                bezeichnungHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_BEZEICHNUNG);
            else
                bezeichnungHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_BEZEICHNUNG, bezeichnung);

            if (suchbegriff == null)
                suchbegriffHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_SUCHBEGRIFF);
            else
                suchbegriffHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_SUCHBEGRIFF, suchbegriff);

            if (beschreibungRTF == null)
                beschreibungHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_BESCHREIBUNG);
            else
                beschreibungHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_BESCHREIBUNG, beschreibungRTF);

            statusHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_STATUS, Status.ToString());

            if (losgröße == null)
                losgrößeHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_LOSGRÖßE);
            else
                losgrößeHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_LOSGRÖßE, losgröße.ToString());
        }

        /// <summary>
        /// Inits an empty property history. Used when a Technologie is created or copied..
        /// </summary>
        private void InitializeEmptyPropertyHistory()
        {
            // All entries start without a value, so there is no baseline to compare against yet.
            technologienummerHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_NUMMER);
            bezeichnungHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_BEZEICHNUNG);
            suchbegriffHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_SUCHBEGRIFF);
            beschreibungHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_BESCHREIBUNG);
            endproduktHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_ENDPRODUKT);
            statusHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_STATUS);
            losgrößeHistory = new PropertyHistoryEntry(TechnologieKonstanten.PROPERTYNAME_LOSGRÖßE);
        }

        /// <summary>
        /// System-History valid for all cases:
        /// Angelegte, geänderte, gelöschte Technologie
        /// </summary>
        public string SystemHistoryString
        {
            get
            {
                // Precedence: a new record reports creation, a modified one lists its changed
                // properties one per line, a deleted one reports deletion, and otherwise the text
                // is empty. Save clears isNew and modified, and Delete sets isDeleted with
                // modified false, so the result depends on when it is read.
                if (isNew) //check whether new entry was created
                {
                    return "Technologie angelegt";
                }
                else //or old entry was saved
                {
                    if (Modified)
                    {
                        List<string> inThisFunctionModified = new List<string>();
                        if (technologienummerHistory != null)
                        {
                            if (technologienummerHistory.HasMessage)
                                inThisFunctionModified.Add(technologienummerHistory.ToString());
                        }
                        if (bezeichnungHistory != null)
                        {
                            if (bezeichnungHistory.HasMessage)
                                inThisFunctionModified.Add(bezeichnungHistory.ToString());
                        }
                        if (suchbegriffHistory != null)
                        {
                            if (suchbegriffHistory.HasMessage)
                                inThisFunctionModified.Add(suchbegriffHistory.ToString());
                        }
                        if (beschreibungHistory != null)
                        {
                            if (beschreibungHistory.HasMessage)
                                inThisFunctionModified.Add(beschreibungHistory.ToString());
                        }
                        if (endproduktHistory != null)
                        {
                            if (endproduktHistory.HasMessage)
                                inThisFunctionModified.Add(endproduktHistory.ToString());
                        }
                        if (statusHistory != null)
                        {
                            if (statusHistory.HasMessage)
                                inThisFunctionModified.Add(statusHistory.ToString());
                        }
                        if (losgrößeHistory != null)
                        {
                            if (losgrößeHistory.HasMessage)
                                inThisFunctionModified.Add(losgrößeHistory.ToString());
                        }
                        // Only entries whose HasMessage is true contribute; with none, the string
                        // is empty.
                        return string.Join("\n", inThisFunctionModified.ToArray());
                    }
                    else if (IsDeleted)
                        return "Technologie gelöscht";
                    else
                        return string.Empty;
                }
            }
        }

        private int GetNextKopieNummer()
        {
            // COALESCE turns "no rows" into 0. Example: rows with copy numbers 0, 1 and 2 give 3;
            // a number without any row gives 0.
            string SqlString = "SELECT COALESCE(MAX(KopieNummer)+1, 0) FROM Technologie WHERE aTechnologienummer='" + DbTools.Escape(this.TechnologieNummer) + "'";
            return Int32.Parse(User.Current.Datenbankverbindung.getSingleColumn(SqlString, false)[0]);
        }

        #region properties

        public DataRowLocker RowLocker
        {
            get
            {
                // Created on first use with the current ID.
                if (null == rowLocker)
                    rowLocker = CreateDataRowLocker();
                return rowLocker;
            }
        }

        public DataRowLocker CreateDataRowLocker()
        {
            // The locker addresses the technologie row by TECHNOLOGIEID on behalf of the current
            // user.
            return new DataRowLocker(User.Current, "technologie", "TECHNOLOGIEID", technologieid);
        }

        #region Aktualität
        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        public bool IsDeleted
        {
            get { return isDeleted; }
        }
        #endregion Aktualität
        public string TechnologieNummer
        {
            get { return technologienummer; }
            set
            {
                // Numbers longer than 100 characters are rejected, and modified is set only when
                // the value really changes. The Nummer property writes the same field without
                // either rule.
                if (value.Length > 100)
                    throw new ApplicationException(Sprachtools.Translate("Die Technologienummer ist zu lang. Sie darf maximal 100 Zeichen beinhalten."));
                else if (!value.Equals(technologienummer))
                {
                    technologienummer = value;
                    modified = true;
                }
            }
        }

        public int KopieNummer
        {
            get { return kopienummer; }
            set { kopienummer = value; }
        }

        public string VolleNummer
        {
            // Example: number "A100" with copy number 2 gives "A100-2"; its master gives "A100-0".
            get { return TechnologieNummer + "-" + KopieNummer.ToString(); }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set
            {
                if (value.Length > 100)
                    throw new ApplicationException(Sprachtools.Translate("Die Bezeichnung ist zu lang. Sie darf maximal 100 Zeichen beinhalten."));
                else if (!value.Equals(bezeichnung))
                {
                    bezeichnung = value;
                    modified = true;
                }
            }
        }

        public string BeschreibungRTF
        {
            // Reading converts plain text to RTF on the fly without changing the field.
            get { return Converter.ConvertToRtfIfNot(beschreibungRTF); }
            set
            {
                // At most 65535 characters; modified is set only on a real change.
                if (value.Length > 65535)
                    throw new ApplicationException(Sprachtools.Translate("Die Beschreibung ist zu lang. Sie darf maximal 65535 Zeichen enthalten."));
                else if (!value.Equals(beschreibungRTF))
                {
                    beschreibungRTF = value;
                    modified = true;
                }
            }
        }

        public string Suchbegriff
        {
            get { return suchbegriff; }
            set
            {
                if (value.Length > 100)
                    throw new ApplicationException(Sprachtools.Translate("Der Suchbegriff ist zu lang. Er darf maximal 100 Zeichen enthalten."));
                else if (!value.Equals(suchbegriff))
                {
                    suchbegriff = value;
                    modified = true;
                }
            }
        }

        public BasisArtikel BasisArtikel
        {
            get
            {
                // A found base article is cached. Without a technology–variant link, null is
                // returned, and the check runs again on the next read.
                if(ba != null)
                {
                    return ba;
                }
                else
                {
                    return Produktionsartikel.Produktionsartikel.HasTechVariantenZuO(this) ? (ba = Produktionsartikel.Produktionsartikel.LoadBasisArtikelByTech(this)) : null;
                }
            }
        }

        private Artikel variante;
        public Artikel Variante
        {
            get
            {
                // Loaded on first read; a null result is not cached, so each read tries again.
                return variante ?? (variante = Produktionsartikel.Produktionsartikel.LoadVarianteByTech(this));
            }
        }

        /// <summary>
        /// Interner Kommentar als Addon zur Artikel-Nummer
        /// </summary>
        private string addon = string.Empty;
        public string Kürzel
        {
            // Same field as addon, which Save writes as aAddon.
            get { return addon; }
            set { addon = value; }
        }

        /// <summary>
        /// Liefert oder setzt die Losgröße der Technologie.
        /// </summary>
        /// <exception cref="ApplicationException">Wirft eine ApplicationException, falls als Wert null übergeben wird.</exception>
        public WertEinheit Losgröße
        {
            get { return losgröße; }
            set
            {
                // Null, a missing unit and negative values are rejected; zero passes here, but
                // Save rejects it.
                if (value == null || value.AktEinheit == null)
                    throw new ApplicationException(Sprachtools.Translate("Geben Sie bitte eine Losgröße ein."));
                else if (value.Wert < 0)
                    throw new ApplicationException(Sprachtools.Translate("Es sind keine negativen Mengen erlaubt."));
                else if (losgröße == null || value != losgröße)
                {
                    // A new WertEinheit is stored, so later changes to the caller's object do not
                    // reach this record; modified is set only when the value differs.
                    losgröße = new WertEinheit(value.Wert, value.AktEinheit);
                    modified = true;
                }
            }
        }

        public AusschussStrategie AusschussStrategie
        {
            get { return ausschuss_strategie; }
            set { ausschuss_strategie = value; }
        }
        public bool AusschussNachProduktionsmenge
        {
            // True for the two Absolute strategies.
            get { return AusschussStrategie == Planung.AusschussStrategie.AbsoluteTopDown || AusschussStrategie == Planung.AusschussStrategie.AbsoluteBottomUp; }
            set
            {
                // Only the mode changes, the direction stays. Example: SimpleTopDown with true
                // becomes AbsoluteTopDown, and AbsoluteBottomUp with false becomes SimpleBottomUp.
                if (value)	//ist true
                {
                    if (AusschussStrategie == Planung.AusschussStrategie.SimpleTopDown)
                        AusschussStrategie = Planung.AusschussStrategie.AbsoluteTopDown;
                    else if (AusschussStrategie == Planung.AusschussStrategie.SimpleBottomUp)
                        AusschussStrategie = Planung.AusschussStrategie.AbsoluteBottomUp;
                }
                else
                {
                    if (AusschussStrategie == Planung.AusschussStrategie.AbsoluteTopDown)
                        AusschussStrategie = Planung.AusschussStrategie.SimpleTopDown;
                    else if (AusschussStrategie == Planung.AusschussStrategie.AbsoluteBottomUp)
                        AusschussStrategie = Planung.AusschussStrategie.SimpleBottomUp;
                }
            }
        }

        public bool TopDown
        {
            // Only the direction changes, the mode stays. Example: AbsoluteBottomUp with true
            // becomes AbsoluteTopDown; a value that already holds changes nothing.
            get { return AusschussStrategie == AusschussStrategie.SimpleTopDown || AusschussStrategie == Planung.AusschussStrategie.AbsoluteTopDown; }
            set
            {
                if (value)
                {
                    if (AusschussStrategie == AusschussStrategie.SimpleBottomUp)
                        AusschussStrategie = AusschussStrategie.SimpleTopDown;
                    else if (AusschussStrategie == Planung.AusschussStrategie.AbsoluteBottomUp)
                        AusschussStrategie = Planung.AusschussStrategie.AbsoluteTopDown;
                }
                else
                {
                    if (AusschussStrategie == AusschussStrategie.SimpleTopDown)
                        AusschussStrategie = AusschussStrategie.SimpleBottomUp;
                    else if (AusschussStrategie == Planung.AusschussStrategie.AbsoluteTopDown)
                        AusschussStrategie = Planung.AusschussStrategie.AbsoluteBottomUp;
                }
            }
        }

        public bool BottomUp
        {
            // Mirror of TopDown: true moves to the BottomUp variant of the current mode, false to
            // the TopDown variant.
            get { return AusschussStrategie == AusschussStrategie.SimpleBottomUp || AusschussStrategie == Planung.AusschussStrategie.AbsoluteBottomUp; }
            set
            {
                if (value)
                {
                    if (AusschussStrategie == AusschussStrategie.SimpleTopDown)
                        AusschussStrategie = AusschussStrategie.SimpleBottomUp;
                    else if (AusschussStrategie == Planung.AusschussStrategie.AbsoluteTopDown)
                        AusschussStrategie = Planung.AusschussStrategie.AbsoluteBottomUp;
                }
                else
                {
                    if (AusschussStrategie == AusschussStrategie.SimpleBottomUp)
                        AusschussStrategie = AusschussStrategie.SimpleTopDown;
                    else if (AusschussStrategie == Planung.AusschussStrategie.AbsoluteBottomUp)
                        AusschussStrategie = Planung.AusschussStrategie.AbsoluteTopDown;
                }
            }
        }

        public ZephirDate GültigAb
        {
            get { return gültigVon; }
            set { gültigVon = value; }
        }


        public ZephirDate GültigBis
        {
            get { return gültigBis; }
            set
            {
                // Null clears the end date. A non-null value is stored only when GültigAb is set
                // and lies before it. When GültigAb is set but not earlier, a notification is
                // raised and the old value stays; when GültigAb is null, the value is not stored.
                if (value != null)
                {
                    if (this.GültigAb != null)
                    {
                        if (this.GültigAb.Date < value)
                        {
                            gültigBis = value;
                        }
                        else
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Das Datum liegt vor dem Anfangsdatum bitte prüfen Sie Ihre Eingabe!"));
                        }
                    }
                }
                else
                {
                    gültigBis = value;
                }
            }
        }

        public WertEinheit Bearbeitungsmenge
        {
            get
            {
                // The lot size object itself is returned, not a copy, until a value is set
                // explicitly.
                if (bearbeitungsmenge == null)
                    bearbeitungsmenge = Losgröße;	//Preis ist immer für eine Einheit
                return bearbeitungsmenge;
            }
            set { bearbeitungsmenge = value; }
        }

        public DateTime AngelegtAm { get { return angelegtAm; } }

        public DateTime GeändertAm { get { return geändertAm; } }

        public TechnologieStatus Status
        {
            get { return techStatus; }
            set { techStatus = value; }
        }

        public bool StatusVonStammtechnologieÜbernehmen { get { return statusVonStammtechnologieÜbernehmen; } }
        public void SetStatusVonStammtechnologieÜbernehmen(bool übernehmen)
        {
            // ID 0 or an unchanged flag does nothing; a master only stores the flag, and a copy
            // reloads its status accordingly.
            if (technologieid == 0 || übernehmen == statusVonStammtechnologieÜbernehmen)
                return;
            statusVonStammtechnologieÜbernehmen = übernehmen;
            if (kopienummer == 0)
                return;
            LoadStatus();	// lade den original status dieser Version
        }

        #region KalkulationsVariablen

        private KalkulationsEinstellungen mKalkulationsEinstellungen;

        public Kalkulation.Kalkulation AktKalkulation
        {
            get
            {
                // Cached once built; an unsaved record without a calculation yields null.
                if (aktKalk != null)
                    return aktKalk;

                if (!isNew)
                {
                    try
                    {
                        aktKalk = new Kalkulation.Kalkulation(this);
                        return aktKalk;
                    }
                    catch (ApplicationException)	//Keine Kalkulation bezüglich des KalkulationsTypes gefunden!
                    {
                        return (aktKalk = new Kalkulation.Kalkulation(this, true));
                    }
                }
                else
                    return null;
            }
            set { aktKalk = value; }
        }

        public KalkulationsEinstellungen KalkulationsEinstellungen
        {
            get
            {
                // Loaded for the technology's ID on first read; LadeKalkulationsEinstellungen
                // creates a new object each time it runs.
                if (mKalkulationsEinstellungen == null)
                    LadeKalkulationsEinstellungen();
                return mKalkulationsEinstellungen;
            }
            set { mKalkulationsEinstellungen = value; }
        }

        private void LadeKalkulationsEinstellungen()
        {
            mKalkulationsEinstellungen = new KalkulationsEinstellungen(technologieid);
        }

        /// <summary>
        /// Setzt die Kalkulationseinstellungen der Technologie. Wenn der Parameter <c>null</c> ist und die Technologie bereits alternative Kalkulationseinstellungen hat, so werden diese gelöscht.
        /// </summary>
        /// <param name="kalkEinstellungen">Die neuen Kalkulationseinstellungen</param>
        public void SetKalkulationsEinstellungen(KalkulationsEinstellungen kalkEinstellungen)
        {
            // Null deletes existing alternative settings from the database before the field is
            // cleared; a non-null value is saved at once, independent of Save.
            if (kalkEinstellungen == null && mKalkulationsEinstellungen != null)
                mKalkulationsEinstellungen.Löschen();

            mKalkulationsEinstellungen = kalkEinstellungen;
            if (mKalkulationsEinstellungen != null)
            {
                mKalkulationsEinstellungen.Speichern();
            }
        }
        #endregion KalkulationsVariablen

        #endregion properties

        #region Positioncollation
        public TechnologiepositionCollection Positioncollection
        {
            get
            {
                // Loaded on first access; KomplettSynchronisation assigns null to force a fresh
                // load.
                return techposCollection ?? (techposCollection = new TechnologiepositionCollection(this));
            }
            set { techposCollection = value; }
        }

        public List<BaugruppenPosition> UnterBaugruppenDirekt
        {
            get
            {
                // Only the first level: sub-assemblies of sub-assemblies are not included, and
                // each read builds a new list.
                List<BaugruppenPosition> result = new List<BaugruppenPosition>();
                foreach (TechnologiePosition tp in Positioncollection)
                {
                    foreach (BaugruppenPosition bgp in tp.BaugruppenCollection)
                    {
                        result.Add(bgp);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Prüft, ob ein Artikel gesperrt ist und ob mit dem Arbeitsgang abgebrochen werden soll
        /// </summary>
        /// <returns>true wenn Abgebrochen werden soll</returns>
        public bool AbbruchBeiArtikelSperre(out TechnologiePosition techpos)
        {
            // Goes through the materials of every position and asks about each blocked article.
            // With alternatives, Yes lets the user pick one and adds it as a new material
            // position, Cancel sets the abort flag, and No keeps the article. Without
            // alternatives, declining to use the article sets the abort flag. techpos returns the
            // last position where an article was replaced or the user chose to abort. Replaced
            // materials are removed after each position's loop.
            bool abbrechen = false;
            techpos = null;
            foreach (TechnologiePosition tp in Positioncollection)
            {
                // Replaced materials are collected per position, keyed by assignment ID, and
                // removed only after the material loop, because removing during the foreach would
                // break it.
                Dictionary<int, MatZuordnungBaseDaten> ersetzteMaterialien = new Dictionary<int, MatZuordnungBaseDaten>();

                foreach (MaterialPosition mp in tp.MaterialCollection)
                {
                    if (mp.Artikel.BasisArtikel.ArtikelSperre)
                    {
                        if (mp.Artikel.GetAlternativArtikel().Length != 0)
                        {
                            DialogResult antwort = MessageBox.Show(ZephirBaseForm4.MainWindow,
                                Sprachtools.Translate("Der Artikel '{0}-{1}' ist gesperrt.\nMöchten Sie stattdessen einen Alternativartikel verwenden.",
                                    mp.Artikel.Nummer, mp.Artikel.Bezeichnung),
                                Sprachtools.Translate("Artikelsperre"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            if (antwort == DialogResult.Yes)
                            {
                                using (PPSAlternativArtikelDlg dlg = new PPSAlternativArtikelDlg(mp.Artikel))
                                {
                                    dlg.ShowDialog(ZephirBaseForm4.MainWindow);

                                    // No choice ends the material loop of this position without
                                    // replacing anything, and techpos is not set in that case.
                                    if (dlg.ausgewählerArtikel == null)
                                    {
                                        break;
                                    }
                                    int aktArtikelID = mp.VariantenID;
                                    // Choosing the same variant keeps the existing material and
                                    // adds nothing.
                                    if (aktArtikelID != dlg.ausgewählerArtikel.FolgeArtikel.VariantenID)
                                    {
									//
									// Artikel ist anders, also neu in der Materiallist anlegen
									//
                                        MaterialPosition newEntry = new MaterialPosition(tp, dlg.ausgewählerArtikel.FolgeArtikel.VariantenID);
                                        newEntry.PosNum = mp.PosNum;
                                        newEntry.DirektArtikelBezeichnung = dlg.ausgewählerArtikel.FolgeArtikel.Bezeichnung;
                                        newEntry.EKP = dlg.ausgewählerArtikel.FolgeArtikel.EKP;
                                        newEntry.LagerplatzID = dlg.ausgewählerArtikel.FolgeArtikel.TempDefaultLager.ID;
                                        newEntry.Lieferant = dlg.ausgewählerArtikel.FolgeArtikel.BasisArtikel.Lieferant;
                                        newEntry.Lieferzeit = dlg.ausgewählerArtikel.FolgeArtikel.VorlaufBestellung;
                                        // Quantities keep their value, take the follower article's
                                        // PPS unit and are multiplied by the quantity from the
                                        // dialog. Example: fixed quantity 2 and dialog quantity 3
                                        // give 6.
                                        newEntry.MengeFix = new WertEinheit(mp.MengeFix.Wert, dlg.ausgewählerArtikel.FolgeArtikel.BasisArtikel.PPSEinheit) * dlg.ausgewählerArtikel.Menge;
                                        newEntry.MengeVar = new WertEinheit(mp.MengeVar.Wert, dlg.ausgewählerArtikel.FolgeArtikel.BasisArtikel.PPSEinheit) * dlg.ausgewählerArtikel.Menge;
                                        newEntry.IsDirektArtikel = false;
                                        newEntry.MaterialFaktor = 0;
                                        newEntry.IsKundenbeistellung = mp.IsKundenbeistellung;
                                        newEntry.OptionalSelected = mp.OptionalSelected;
                                        newEntry.Bemerkung = mp.Bemerkung;
                                        ersetzteMaterialien.Add(mp.MatZuOrdnungID, mp.GetMatZuordnungBaseDaten());	//alt ist nun nicht mehr in der Tabelle (siehe code unten)

                                        newEntry.Update();
                                    }
                                }
                                techpos = tp;
                                // After Yes, no further material of this position is examined; the
                                // next position is checked as usual.
                                break; //es wird kein weiteres material mehr untersucht und abbruch ist false, da behandelt
                            }
                            else if (antwort == DialogResult.Cancel)
                            {
                                // Cancel does not leave the loops, so later blocked articles are
                                // still asked about.
                                abbrechen = true; //es wird abgebrochen, da der artikel gesperrt ist und nicht ersetzt werden soll
                                techpos = tp;
                            }

                        }
                        else if (MessageBox.Show(ZephirBaseForm4.MainWindow,
                            Sprachtools.Translate("Der Artikel '{0}-{1}' ist gesperrt.\nMöchten Sie ihn trotzdem verwenden.",
                                mp.Nummer, mp.Artikel.Bezeichnung),
                            Sprachtools.Translate("Artikelsperre"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            abbrechen = true; //wird ausgeführt, wenn kein alternativartikel vorhanden ist und er nicht verwendet werden soll
                            techpos = tp;
                        }
                    }
                }
                // Entries are added only in the Yes branch, which also sets techpos to the current
                // position, so techpos is the position processed here. Removal runs backwards so
                // indices stay valid, and TableNeuSortieren reorders the remaining rows.
                if (ersetzteMaterialien.Keys.Count > 0)
                {
                    // datenbank-tabelle hat veränderungen
                    for (int i = techpos.MaterialCollection.Count - 1; i >= 0; i--)
                    {
                        MaterialPosition matp = techpos.MaterialCollection[i];
                        if (ersetzteMaterialien.ContainsKey(matp.MatZuOrdnungID))
                        {
                            techpos.MaterialCollection.Remove(matp, true);
                        }
                    }
                    techpos.MaterialCollection.TableNeuSortieren();
                }
            }
            return abbrechen;
        }

        public bool EinheitenkonfliktLosgrößeLetzterAG()
        {
            // Compares the unit category of the last work step's processing quantity with that of
            // the lot size. For example, a lot size in a unit of one category and a last step
            // measured in a unit of another category gives true. No positions or missing data give
            // false.
            TechnologiepositionCollection techCollection = Positioncollection;
            if (techCollection.Count == 0)
                return false;
            // The last position is the one with the highest position number, not the last entry in
            // the collection.
            TechnologiePosition allerletzteTechpos = techCollection[0];

            for (int i = 1; i < techCollection.Count; i++)
            {
                if (techCollection[i].PositionsNummer > allerletzteTechpos.PositionsNummer)
                    allerletzteTechpos = techCollection[i];
            }

            if (techCollection.Count - 1 == -1 || Losgröße == null || allerletzteTechpos.Arbeitsgang == null || allerletzteTechpos.Arbeitsgang.Bearbeitungsmenge == null)
                return false;

            return !(allerletzteTechpos.Arbeitsgang.Bearbeitungsmenge.AktEinheit.Kategorie == Losgröße.AktEinheit.Kategorie);
        }
        #endregion Positioncollation

        #region Verantwortung
        public User Bearbeiter
        {
            get { return bearbeiter; }
            set
            {
                // Null is rejected with a message.
                if (value == null)
                    throw new ApplicationException(Sprachtools.Translate("Geben Sie bitte einen Bearbeiter ein."));
                bearbeiter = value;
            }
        }

        public VerantwortungsBereichCollection VerantwortBereiche
        {
            get
            {
                // Loaded for the current ID on first read; Load and Reject drop it.
                if (verantwortBereiche == null)
                    verantwortBereiche = VerantwortungsBereichCollection.getVerantwortungsbereiche(ID);
                return verantwortBereiche;
            }
            set { verantwortBereiche = value; }
        }

        public bool IstArchiviert
        {
            get { return bArchiv; }
            set
            {
                // Unstored records and unchanged values do nothing; otherwise the value is pushed
                // recursively into every sub-assembly technology. Only the in-memory flag changes;
                // SaveArchiviertFlag or Save writes it.
                if (ID == 0)
                    return;
                if (bArchiv == value)
                    return;
                bArchiv = value;
                foreach (TechnologiePosition tp in Positioncollection)
                {
                    foreach (BaugruppenPosition bgp in tp.BaugruppenCollection)
                    {
                        bgp.Technologie.IstArchiviert = bArchiv;
                    }
                }
            }
        }
        #endregion Verantwortung

        #region SprachunterstützungTech
        /// <summary>
        /// Langtext der Technologie
        /// </summary>
        public MehrsprachenText LangBeschreibung
        {
            get
            {
                // Loaded lazily from langtextID when not yet present.
                if (langBeschr == null && langtextID != 0)
                    langBeschr = new MehrsprachenText(langtextID);
                return langBeschr;
            }
            set
            {
                // A long text replaced by one with another ID, or by null, is deleted; LangtextID
                // is cleared first, so the row never points at a deleted text.
                if (LangBeschreibung != null)	//lösche alten langbeschr., falls dieser ersetzt wird!
                {
                    if ((value != null && value.ID != langBeschr.ID) || value == null)
                    {
                        User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET LangtextID=NULL WHERE TechnologieID=" + technologieid.ToString());
                        langBeschr.Delete();
                    }
                }
                langBeschr = value;
                if (langBeschr == null)
                    langtextID = 0;
                else
                {
                    // A text without ID is saved first so its ID can be stored; the column is then
                    // written at once, outside Save.
                    if (langBeschr.ID == 0)
                    {
                        langBeschr.Save();
                    }
                    langtextID = langBeschr.ID;
                }
                User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET LangtextID=" + (langtextID == 0 ? "NULL" : langtextID.ToString()) + " WHERE TechnologieID=" + technologieid.ToString());
            }
        }

        /// <summary>
        /// Kurztext der Technologie
        /// </summary>
        public MehrsprachenText KurzBeschreibung
        {
            get
            {
                // Reading has side effects: with kurztextID 0, a new multi-language text is built
                // from the current description, saved, and its ID stored on the technologie row.
                // After that kurztextID is set, so later reads return the cached object.
                if (kurzBeschr == null && kurztextID != 0)
                    kurzBeschr = new MehrsprachenText(kurztextID);
                else if (kurztextID == 0)
                {	// rtf in mehrsprachentext überführen!
                    kurzBeschr = new MehrsprachenText();
                    // The new text gets an entry for the client's language if it has none, so the
                    // assignment below has a target.
                    bool eintragVorhanden = false;
                    foreach (SprachText st in kurzBeschr.Texte)
                    {
                        if (st.SprachID == User.Current.Mandant.SprachID)
                        {
                            eintragVorhanden = true;
                            break;
                        }
                    }
                    if (!eintragVorhanden)
                        new SprachText(kurzBeschr, User.Current.Mandant.SprachID);
                    // Plain text is converted to RTF first, so the short text holds RTF.
                    if (!beschreibungRTF.StartsWith(@"{\rtf"))
                        beschreibungRTF = Converter.ConvertTextToRtf(beschreibungRTF);
                    kurzBeschr[User.Current.Mandant.SprachID] = beschreibungRTF;
                    kurzBeschr.Save();
                    kurztextID = kurzBeschr.ID;
                    User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET KurztextID=" + (kurztextID == 0 ? "NULL" : kurztextID.ToString()) + " WHERE TechnologieID=" + technologieid.ToString());
                }
                return kurzBeschr;
            }
            set
            {
                // The old short text is deleted when replaced by one with another ID or by null;
                // the KurztextID column is then rewritten at once.
                if (KurzBeschreibung != null)	//lösche alten kurzbeschr., falls dieser ersetzt wird!
                {
                    if ((value != null && value.ID != kurzBeschr.ID) || value == null)
                    {
                        kurzBeschr.Delete();
                    }
                }
                kurzBeschr = value;
                kurztextID = (kurzBeschr == null) ? 0 : kurzBeschr.ID;
                User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET KurztextID=" + (kurztextID == 0 ? "NULL" : kurztextID.ToString()) + " WHERE TechnologieID=" + technologieid.ToString());
            }
        }
        #endregion

        #region Speichern, Löschen, Eigenschaften, EditiermodusHandling, Pinndokument

        public void UpdateKostenEigenleistungRessourcen(bool mitUnterBaugruppen)
        {
            // Refreshes the resource costs of every position whose work step takes its values from
            // the master data, optionally for all sub-assemblies too, inside one wrapped
            // transaction. Several caches are forced on for this technology's positions and
            // restored in finally. A sub-assembly without technology throws and rolls everything
            // back.
            using (TransactionWrapper tw = TransactionWrapper.Wrap(User.Current.Datenbankverbindung))
            {
                try
                {
                    bool cache_Res = RessourcenFactory.CacheDataFromDB;
                    bool cache_LIEF = Lieferant.CacheDataFromDB_Lieferanten;
                    bool cache_AK = Arbeitskraft.CacheDataFromDB;
                    bool cache_MA = Maschine.CacheDataFromDB;
                    bool cache_WB = Werkbereich.CacheDataFromDB;
                    RessourcenFactory.CacheDataFromDB = true;
                    Arbeitskraft.CacheDataFromDB = true;
                    Maschine.CacheDataFromDB = true;
                    Werkbereich.CacheDataFromDB = true;
                    Lieferant.CacheDataFromDB_Lieferanten = true;
                    try
                    {
                        foreach (TechnologiePosition tp in Positioncollection)
                        {
                            if (tp.Arbeitsgang != null)
                                if (tp.Arbeitsgang.WerteAusStamm)
                                    tp.Arbeitsgang.UpdateKostenEigenleistungRessourcen();
                        }
                    }
                    finally
                    {
                        RessourcenFactory.CacheDataFromDB = cache_Res;
                        Arbeitskraft.CacheDataFromDB = cache_AK;
                        Maschine.CacheDataFromDB = cache_MA;
                        Werkbereich.CacheDataFromDB = cache_WB;
                        Lieferant.CacheDataFromDB_Lieferanten = cache_LIEF;
                    }

                    // The recursion passes mitUnterBaugruppen on, so the whole tree below is
                    // updated.
                    if (mitUnterBaugruppen)
                        foreach (BaugruppenPosition bgp in UnterBaugruppenDirekt)
                        {
                            if (bgp.Technologie == null)
                                throw new ApplicationException(Sprachtools.Translate("Fehler beim Aktualisieren der Ressourcenkosten aus dem Stamm:\r\nBaugruppenposition {0} ist mit keiner Technologie verknüpft.", bgp.Nummer));
                            bgp.Technologie.UpdateKostenEigenleistungRessourcen(mitUnterBaugruppen);
                        }
                }
                catch
                {
                    tw.Rollback();
                    throw;
                }
            }
        }

        public bool Editiermodus
        {
            get
            {
                // New records count as being edited without a lock. Without a locker no lock can
                // be held, so no locker is created just to ask.
                if (IsNew) return true;
                if (rowLocker == null) return false;
                return RowLocker.Editiermodus;
            }
        }

        /// <summary>
        /// Kontrolliert, ob diese Technologie zum editieren verfügbar ist und legt fest, das diese nicht von anderen editiert wird. Am Ende immer <see cref="LeaveEditmode()"/> aufrufen!
        /// </summary>
        /// <exception cref="ApplicationException">Wirft eine ApplicationException, wenn die Technologie gerade von einem anderen Bearbeiter editiert wird.</exception>
        public bool QueryEditmode()
        {
            try
            {
                // Locks the row and, for a master with base article, the base article too; the
                // result is true when either call returns true.
                bool result = RowLocker.QueryEditmode();
                if (kopienummer == 0 && BasisArtikel != null)
                    result |= BasisArtikel.QueryEditmode();

                return result;
            }
            catch (EditmodeFailedException ex)
            {
                // A lock held by another user is reported with that user's full name.
                throw new ApplicationException(Sprachtools.Translate("Die Technologie '{0}' kann nicht bearbeitet werden da sie bereits von {1} bearbeitet wird.", technologienummer + " - " + bezeichnung, ex.User.VollName));
            }
            catch (ApplicationException)
            {
                // Other ApplicationExceptions release the row lock before they are rethrown.
                RowLocker.LeaveEditmode();
                throw;
            }
        }

        public string[] BaugruppenInEditMode(bool checkSelf, int[] techPosIDs)
        {
            // Probes locks without keeping them: each lock is requested and released right away,
            // and every conflict adds a message with the technology's path and the holder's name.
            // With checkSelf, this technology is probed first. An empty techPosIDs checks the
            // sub-assemblies of every position; otherwise only those of the listed positions are
            // checked.
            List<string> bearbeitet = new List<string>();
            if (checkSelf)
            {
                try
                {
                    RowLocker.QueryEditmode();
                }
                catch (EditmodeFailedException ex)
                {
                    string pfad = string.Empty;
                    GetPfad(ID, ref pfad);
                    bearbeitet.Add(Sprachtools.Translate("Technologie '{0}': ({1}) wird bereits von {2} bearbeitet.", technologienummer + " - " + bezeichnung, pfad, ex.User.VollName));
                }
                // Runs whether or not the request succeeded, so the probe leaves no lock behind.
                RowLocker.LeaveEditmode();
            }
            foreach (TechnologiePosition tp in Positioncollection)
            {
                if (techPosIDs.Length != 0)
                {
                    bool enthalten = false;
                    foreach (int techPosID in techPosIDs)
                    {
                        if (techPosID == tp.ID)
                        {
                            enthalten = true;
                            break;
                        }
                    }
                    if (!enthalten)
                        continue;
                }


                foreach (BaugruppenPosition bgp in tp.BaugruppenCollection)
                {
                    Technologie bgTech = bgp.Technologie;

                    try
                    {
                        bgTech.RowLocker.QueryEditmode();
                    }
                    catch (EditmodeFailedException ex)
                    {
                        string pfad = string.Empty;
                        GetPfad(bgTech.ID, ref pfad);
                        bearbeitet.Add(Sprachtools.Translate("Technologie '{0}': ({1}) wird bereits von {2} bearbeitet.", bgTech.technologienummer + " - " + bgTech.bezeichnung, pfad, ex.User.VollName));
                    }
                    bgTech.RowLocker.LeaveEditmode();
                }
            }
            return bearbeitet.ToArray();
        }
        /// <summary>
        /// Verlässt den Bearbeitungsmodus der Technologie. Diese Methode und <see cref="QueryEditmode()"/> sollten immer in <code>try-catch(...){...} finally{LeaveEditmode();}</code> verwendet werden.
        /// </summary>
        public void LeaveEditmode()
        {
            LeaveEditmode(true);
        }

        /// <summary>
        /// Verlässt den Bearbeitungsmodus der Technologie und optional des Basisartikels. Diese Methode und <see cref="QueryEditmode()"/> sollten immer in <code>try-catch(...){...} finally{LeaveEditmode();}</code> verwendet werden.
        /// </summary>
        public void LeaveEditmode(bool basisartikelLeaveEditmode)
        {
            // Only an existing locker is released; the base article is released as well unless the
            // caller asks to keep its lock.
            if (rowLocker != null)
                RowLocker.LeaveEditmode();

            if (basisartikelLeaveEditmode && BasisArtikel != null)
                BasisArtikel.LeaveEditmode();
        }

        /// <summary>
        /// Writes the same field as TechnologieNummer, but without the length check and without
        /// setting modified.
        /// </summary>
        public string Nummer
        {
            get { return technologienummer; }
            set { technologienummer = value; }
        }

        /// <summary>
        /// Synchronisiert die kompletten Positionsdaten (Material etc.). Speichert nur bei Erfolg!
        /// </summary>
        /// <param name="techPosIDs">Die IDs der zu synchronisierenden Technologiepositionen</param>
        public void KomplettSynchronisation(int[] techPosIDs)
        {
            // Runs in one transaction over the positions listed in techPosIDs. For each one with a
            // master work step of the same number, it deletes materials, sub-assemblies and
            // own-service entries, replaces the work step with a fresh copy of the master, and
            // rebuilds material and sub-assembly positions from the new own-service lists. Errors
            // roll back, close the progress display and show a message; success commits and logs
            // once when anything changed.
            User.Current.Datenbankverbindung.BeginTransaction();

            bool reload = false;
            int tick = 0;
            bool geändert = false;

            try
            {
                foreach (TechnologiePosition tp in Positioncollection)
                {
                    bool enthalten = false;
                    foreach (int techPosID in techPosIDs)
                    {
                        if (techPosID == tp.ID)
                        {
                            enthalten = true;
                            break;
                        }
                    }
                    if (!enthalten)
                        continue;

                    // reload is true only for the last listed position found, so the position
                    // collection is reloaded once at the end. Example: with three listed IDs, only
                    // the third matching position passes true.
                    reload = (++tick == techPosIDs.Length);
                    Arbeitsgang ag = tp.Arbeitsgang;
                    // Only whether a master row (KopieNummer 0) with this work step number comes
                    // back is checked.
                    string strCheck = "SELECT agHash FROM arbeitsgang WHERE KopieNummer=0 AND aArbeitsgangnummer='" + DbTools.Escape(ag.Nummer) + "'";
                    if (User.Current.Datenbankverbindung.gettext(strCheck) == null)
                    {
                        MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Zur Technologieposition {0} konnte der zugehörige Stammarbeitsgang nicht gefunden werden. Somit besteht keine Möglichkeit eine Synchronisation durchzuführen.", tp.PositionsNummer), Sprachtools.Translate("Synchronisieren"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        continue;
                    }
                    #region Löschen
                    // All deletions run backwards, so removing an entry does not shift those still
                    // to be visited.
                    for (int i = tp.MaterialCollection.Count - 1; i >= 0; i--)
                    {
                        tp.MaterialCollection.Remove(tp.MaterialCollection[i], true);
                    }
                    for (int i = tp.BaugruppenCollection.Count - 1; i >= 0; i--)
                    {
                        tp.BaugruppenCollection.Remove(tp.BaugruppenCollection[i], true);
                    }
                    for (int i = tp.Arbeitsgang.Eigenleistung.Materialien.Count - 1; i >= 0; i--)
                    {
                        EigenleistungMaterial em = tp.Arbeitsgang.Eigenleistung.Materialien[i];
                        tp.Arbeitsgang.Eigenleistung.RemoveEigenleistungMaterial(em);
                        em.Delete();
                    }
                    for (int i = tp.Arbeitsgang.Eigenleistung.Baugruppen.Count - 1; i >= 0; i--)
                    {
                        EigenleistungBaugruppe eb = tp.Arbeitsgang.Eigenleistung.Baugruppen[i];
                        tp.Arbeitsgang.Eigenleistung.RemoveEigenleistungBaugruppe(eb);
                        eb.Delete();
                    }
                    #endregion

                    #region Synchronisieren
                    {
                        if (User.Current.Datenbankverbindung.gettext(strCheck) == null)
                        {
                            MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Zur Technologieposition {0} konnte der zugehörige Stammarbeitsgang nicht gefunden werden. Somit besteht keine Möglichkeit eine Synchronisation durchzuführen.", tp.PositionsNummer), Sprachtools.Translate("Synchronisieren"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            continue;
                        }
                        else
                        {
                            // Replaces the work step; the own-service lists read below belong to
                            // the new copy.
                            TechPosKomplettSynchronisieren(tp, reload);

                            // alle EigenleistungeMaterialien unter TechPos anlegen!
                            for (int i = 0; i < tp.Arbeitsgang.Eigenleistung.Materialien.Count; i++)
                            {
                                EigenleistungMaterial em = tp.Arbeitsgang.Eigenleistung.Materialien[i];
                                new MaterialPosition(tp, em).Update();
                            }

                            // alle EigenleistungeBaugruppen unter TechPos anlegen!
                            for (int i = tp.Arbeitsgang.Eigenleistung.Baugruppen.Count - 1; i >= 0; i--)
                            {
                                EigenleistungBaugruppe eb = tp.Arbeitsgang.Eigenleistung.Baugruppen[i];
                                new BaugruppenPosition(tp, eb);
                            }
                            // The new sub-assembly positions are written with one Update for the
                            // position.
                            tp.BaugruppenCollection.Update(tp.ID, false);
                            geändert = true;
                        }
                    }
                    #endregion
                }
                Positioncollection = null;			// damit alle daten geladen werden
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                ProgressDialogAsync.DisposeProgressbar();
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Es ist ein Fehler bei der Synchronisation aufgetreten!\r\n{0}", ex.Message), Sprachtools.Translate("Fehler!"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The commit happens only after every listed position has been processed; the history
            // entry is written after it.
            User.Current.Datenbankverbindung.Commit();
            if (geändert)
                History.SaveLogInfo(Sprachtools.Translate("Synchronisation der Ressourcen wurde ausgeführt."), this, HistoryTables.Technologie);
        }

        /// <summary>
        /// Fürt die eigentliche Ausführung der aufgerufenen Synchronisation durch
        /// </summary>
        /// <param name="tp"></param>
        /// <param name="reload"></param>
        private void TechPosKomplettSynchronisieren(TechnologiePosition tp, bool reload)
        {
            // The old work step ID is kept first because KomponentID is overwritten with the
            // copy's ID; once the position is saved, the old work step row is deleted.
            int currentArbeitsgangID = tp.KomponentID;
            // CopyForAuftrag gives the position its own copy of the master work step found by
            // number.
            Arbeitsgang ag = new Arbeitsgang(tp.Arbeitsgang.Nummer).CopyForAuftrag();
            tp.KomponentID = ag.ID;
            tp.Arbeitsgang = ag;
            tp.CanEigenleistung = ag.CanEigen;
            tp.CanFremdleistung = ag.CanFremd;
            // An external-service part is created only when the new work step allows external
            // service and none exists yet; article data are copied when the work step has an
            // external-service article.
            if (tp.CanFremdleistung && tp.FLTechPos == null)
            {
                tp.FLTechPos = new FremdleistungTechPos(this);
                if (tp.Arbeitsgang.FremdleistungArtikel != null)
                {
                    tp.FLTechPos.ArtikelNummer = tp.Arbeitsgang.FremdleistungArtikel.Artikelnummer;
                    tp.FLTechPos.ArtikelBezeichnung = tp.Arbeitsgang.FremdleistungArtikel.Bezeichnung;
                }
            }
            tp.BeschreibungRTF = Converter.ConvertToRtfIfNot(ag.BeschreibungRTF);
            // The long text is taken in the user's base language.
            if (ag.Langtext != null)
                tp.Langtext = ag.Langtext[User.Current.Sprache.BasisSprachID];

            // The position is stored with the new KomponentID before the old work step is deleted,
            // so it never points at a deleted row.
            Positioncollection.UpdateSinglePosition(tp, reload);

            new Arbeitsgang(currentArbeitsgangID).Delete();
        }

        /// <summary>
        /// Gibt alle Langtexte als String zurück.
        /// </summary>
        /// <returns>alle Langtext</returns>
        public string Überführen()
        {
            string überführen = string.Empty;
            // With the extended-feature licence, the technology's flag word selects its short and
            // long text, and each position's flag word selects its name, texts and materials.
            // Without the licence, only the work step names are listed, one per line.
            if (CallaTia.Lizenzen.CheckExtendedFeature(2) == true)
            {
                string kurzText = Sprachtools.Translate("Kurztext");
                string langText = Sprachtools.Translate("Langtext");
                string strPos = Sprachtools.Translate("Positionen");
                string strMat = Sprachtools.Translate("Materialien");

                // Example: a flag value containing the TechKurzText bit adds the translated
                // "Kurztext" label followed by the description as plain text.
                if ((überführungsFlag & (int)TechÜberführungsOptionen.TechKurzText) != 0)
                {
                    überführen += kurzText + ":\n" + Converter.ConvertToTextIfNot(beschreibungRTF) + "\n";
                }
                if ((überführungsFlag & (int)TechÜberführungsOptionen.TechLangText) != 0)
                {
                    überführen += langText + ":\n" + Converter.ConvertRtfToText(this.LangBeschreibung[User.Current.Mandant.SprachID]) + "\n";
                }
                // The positions heading is added even when no position flag is set.
                überführen += strPos + ":\n";
                foreach (TechnologiePosition pos in Positioncollection)
                {
                    if ((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosBez) != 0)
                    {
                        überführen += pos.Arbeitsgang.Bezeichnung + "\n";
                    }
                    if ((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosKurzText) != 0)
                    {
                        überführen += kurzText + ":\n" + Converter.ConvertToTextIfNot(pos.BeschreibungRTF) + "\n";
                    }
                    if ((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosLangText) != 0)
                    {
                        überführen += langText + ":\n" + Converter.ConvertRtfToText(pos.Langtext) + "\n";
                    }
                    if ((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPosition) != 0)
                    {
                        überführen += strMat + ":\n";
                        foreach (MaterialPosition mat in pos.MaterialCollection)
                        {
                            überführen += mat.Bezeichnung + "\n";
                            if ((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPositionKurzText) != 0)
                            {
                                überführen += " " + kurzText + ":\n" + mat.Bemerkung + "\n";
                            }
                        }
                    }
                }
            }
            else	// standard
            {
                foreach (TechnologiePosition pos in Positioncollection)
                {
                    überführen += pos.Arbeitsgang.Bezeichnung + "\n";
                }
            }
            return überführen;
        }

        /// <summary>
        /// Gibt alle Arbeitsgangbezeichnungen zurück.
        /// </summary>
        /// <returns>nur alle Arbeitsganggbezeichnungen</returns>
        public string AGNamen()
        {
            // Lists the work step name of every position, one per line, in collection order.
            string agNamen = string.Empty;
            foreach (TechnologiePosition pos in Positioncollection)
            {
                agNamen += pos.Arbeitsgang.Bezeichnung + "\n";
            }
            return agNamen;
        }

        public bool IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public void SetModified()
        {
            modified = true;
        }

        public void SetModifiedFalse()
        {
            modified = false;
        }

        public void Reject()
        {
            // A deleted record cannot be restored. A new one is deleted again, since the creating
            // constructors already inserted its row. An existing one releases its locks and resets
            // the modified flag and the cached responsibility areas.
            if (IsDeleted)
                throw new InvalidOperationException(Sprachtools.Translate("Ein bereits gelöschter Datensatz kann nicht wieder hergestellt werden."));
            else if (isNew)
            {
                Delete();
                // The locker belonged to the deleted row.
                rowLocker = null;
            }
            else
            {
                LeaveEditmode();
                modified = false;
                verantwortBereiche = null;
            }
        }

        /// <summary>
        /// Löscht eine Technologie aus der Datenbank, sofern sie nicht als Baugruppe zugeordnet ist
        /// </summary>
        /// <returns>Array der TechPosMatZuordnungIDs</returns>
        public int[] DeleteFromFertigungsauftrag()
        {
            List<int> obergruppenIDs = new List<int>();
            // When any assignment still uses this technology as a sub-assembly, nothing is deleted
            // and those assignment IDs are returned; otherwise the technology is deleted and the
            // array is empty.
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT techposmatzuordnungid FROM techposmatzuordnung WHERE technologieid = " + ID.ToString()))
            {
                bool nichtleer = false;
                while (dr.Read())
                {
                    obergruppenIDs.Add(dr.GetInt32("techposmatzuordnungid"));
                    nichtleer = true;
                }
                if (!nichtleer)
                    Delete();
            }
            return obergruppenIDs.ToArray();
        }

        public static void DeleteFromTechnologiebaum(List<int> ids)
        {
            // Null or empty input does nothing.
            if (ids == null || ids.Count == 0)
                return;
            // Example: IDs 4, 9 and 12 give "4,9,12" for both IN lists.
            string inRows = ids[0].ToString();
            for (int i = 1; i < ids.Count; i++)
            {
                inRows += "," + ids[i].ToString();
            }
            // Only copies (KopieNummer above 0) that no production order references are deleted;
            // masters in the list are left alone.
            string strSQL = "SELECT DISTINCT t.technologieid FROM technologie t LEFT JOIN techposition p ON p.technologieid = t.technologieid WHERE t.technologieid IN (" + inRows + ") AND t.KopieNummer > 0 AND t.technologieid NOT IN (SELECT technologieid FROM fertigungsauftrag WHERE technologieid IN (" + inRows + "))";
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
            {
                while (dr.Read())
                {
                    Technologie t = new Technologie(dr.GetInt32("technologieid"));
                    t.Delete();
                }
            }
        }


        /// <summary>
        /// Löscht eine Technologie aus der Datenbank
        /// </summary>
        public void Delete()
        {
            DB_Connection conn = User.Current.Datenbankverbindung;
            try
            {
                // A master with copies is not deleted. Example: a master with copy 1 gives
                // GetNextKopieNummer 2 and is refused, while a lone master gives 1 and proceeds.
                if (GetNextKopieNummer() > 1 && this.kopienummer == 0)
                    throw new ApplicationException(Sprachtools.Translate("Die Technologie kann nicht gelöscht werden da sie noch als Baugruppe oder in einem Fertigungsauftrag verwendet wird!"));

                // Work step IDs and sub-assembly technologies are gathered before the transaction
                // begins, so those queries run outside it.
                List<int> arbeitsgangIDs = new List<int>();
                List<Technologie> baugruppenTechnologiens = new List<Technologie>();

                foreach (TechnologiePosition tp in Positioncollection)
                {
                    arbeitsgangIDs.Add(tp.KomponentID);
                    foreach (BaugruppenPosition bgp in tp.BaugruppenCollection)
                    {
                        // Only sub-assembly technologies without a production order are deleted
                        // along with this one.
                        if (System.Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(t.technologieid) FROM technologie t JOIN fertigungsauftrag f ON f.TechnologieID=t.TechnologieID WHERE t.TechnologieID=" + bgp.Technologie.ID)) == 0)
                            baugruppenTechnologiens.Add(bgp.Technologie);
                    }
                }

                conn.BeginTransaction();

                // The base article is deleted only for a master and only while updateBasisartikel
                // allows it.
                if (kopienummer == 0 && updateBasisartikel)
                    DeleteBasisArtikel();

                // The technologie row is deleted before its work steps and sub-assemblies.
                conn.DeleteRow("technologie", "TECHNOLOGIEID=" + technologieid.ToString());
                #region da Löschen-Kaskade nicht von der Datenbank unterstützt wird, muss hier ein Löschen auf zugehörige Arbeitsgange stattfinden
                if (arbeitsgangIDs.Count > 0)
                {
                    // Work step IDs are deleted in chunks of at most 200 per statement. Example:
                    // 450 IDs give three statements for sections starting at 0, 200 and 400, the
                    // last one with 50 IDs.
                    int NbMaxList = 200;//repect the rules of nb params in SQL IN
                    int Section = 0;
                    do
                    {
                        string arbeitsgangIDsWhere = "DELETE FROM arbeitsgang WHERE ArbeitsgangID IN(" + arbeitsgangIDs[Section];
                        for (int i = Section + 1; i <= arbeitsgangIDs.Count - 1 && i <= Section + NbMaxList - 1; i++)
                        {
                            arbeitsgangIDsWhere += "," + arbeitsgangIDs[i];
                        }
                        string statement = arbeitsgangIDsWhere + ")";
                        conn.nonquery(statement);
                        Section += NbMaxList;
                    } while (Section < arbeitsgangIDs.Count);

                    // Each sub-assembly runs its own Delete, with its own transaction calls,
                    // inside this one. This is reached only when at least one position existed,
                    // which any sub-assembly requires.
                    foreach (Technologie t in baugruppenTechnologiens)
                    {
                        t.Delete();
                    }
                }
                #endregion
                // Only texts already loaded into this instance are deleted.
                if (langBeschr != null)
                    langBeschr.Delete();
                if (kurzBeschr != null)
                    kurzBeschr.Delete();
                conn.Commit();
                // After the commit the record is flagged deleted, so Save and Reject refuse it
                // from then on.
                isNew = false;
                isDeleted = true;
                modified = false;
            }
            catch (ZephirConstraintException)
            {
                // A constraint violation means the row is still referenced; it is turned into a
                // readable message.
                conn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Technologie kann nicht gelöscht werden da sie noch verwendet wird!"));
            }
            catch (Exception ex)
            {
                conn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Löscht einen zu dieser Technologie gehörigen Basisartikel
        /// <para>Der BA wird nur gelöscht, wenn er tatsächlich mit dieser Technnologie verknüpft ist</para>
        /// </summary>
        private void DeleteBasisArtikel()
        {
            // Runs only when a base article is linked. Edit mode is requested when it was not
            // already held, and on failure it is released again only in that case.
            if (BasisArtikel != null)
            {
                bool warImEditiermodus = ba.Editiermodus;
                if (!warImEditiermodus)
                    ba.QueryEditmode();
                try
                {
                    BasisArtikel.QueryEditmode();
                    ba.UpdateTechnologie = false; //der Basisartikel darf beim Löschen der Technologie nicht die Technologie ändern, da diese no nicht gelöscht ist.
                    BasisArtikel.Delete();
                }
                catch (Exception)
                {
                    if (!warImEditiermodus)
                        ba.LeaveEditmode();
                    throw;
                }
            }
        }

        private void PositionNummerGeändert(object sender, TechnologiePosition pos)
        {
            // Event handler: the previously selected position is stored again with reload; null is
            // ignored.
            if (pos != null)//die vorher selektierte Position
                Positioncollection.UpdateSinglePosition(pos, true);
        }

        /// <summary>
        /// Speichert den Kurztext
        /// </summary>
        public void SaveKurztext()
        {
            // Writes only number, name, an incremented version and kurztextid. The short text in
            // the client's language replaces the description in memory, where the next Save writes
            // it.
            if (KurzBeschreibung != null)
            {
                foreach (SprachText st in kurzBeschr.Texte)
                {
                    if (st.SprachID == User.Current.Mandant.SprachID)
                    {
                        beschreibungRTF = st.Rtf;
                        break;
                    }
                }
            }
            ParameterArray pa = new ParameterArray(
                new Parameter("ATECHNOLOGIENUMMER", technologienummer),
                new Parameter("ABEZEICHNUNG", bezeichnung),
                new Parameter("Version", version = version + 1),
                new Parameter("kurztextid", DB_Connection.NullsafeInt(kurztextID))
            );
            User.Current.Datenbankverbindung.UpdateValues("technologie", "TECHNOLOGIEID = " + technologieid.ToString(), pa);
        }

        /// <summary>
        /// Speichert den Langtext
        /// </summary>
        public void SaveLangtext()
        {
            // Same as SaveKurztext for the long text: the client's long text replaces the
            // description in memory, and number, name, an incremented version and LangtextID are
            // written.
            if (LangBeschreibung != null)
            {
                foreach (SprachText st in langBeschr.Texte)
                {
                    if (st.SprachID == User.Current.Mandant.SprachID)
                    {
                        beschreibungRTF = st.Rtf;
                        break;
                    }
                }
            }
            ParameterArray pa = new ParameterArray(

                new Parameter("ATECHNOLOGIENUMMER", technologienummer),
                new Parameter("ABEZEICHNUNG", bezeichnung),
                new Parameter("Version", version = version + 1),
                new Parameter("LangtextID", langtextID)
            );
            User.Current.Datenbankverbindung.UpdateValues("technologie", "TECHNOLOGIEID=" + technologieid.ToString(), pa);
        }

        public void Save()
        {
            Save(null, false);
        }

        public void SaveÜberführungsFlag()
        {
            // Writes only the flag column, and only for stored records that are not deleted.
            if (!isNew && !isDeleted)
            {
                User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET xUeberfuehrungsFlag=" + überführungsFlag.ToString() + " WHERE technologieid=" + ID.ToString());
            }
        }

        /// <summary>
        /// Speichert die ganze Technologie
        /// </summary>
        public void Save(string message, bool schnellSpeichern)
        {
            if (string.IsNullOrEmpty(message))
                message = IsNew ? TechnologieKonstanten.ANGELEGT_MESSAGE : TechnologieKonstanten.GEÄNDERT_MESSAGE;

            // Deleted records, missing edit mode and a lot size that is missing or not above 0 are
            // rejected before any transaction starts.
            if (this.IsDeleted)
                throw new ApplicationException(Sprachtools.Translate("Schwerer Fehler: Diese Technologie wurde bereits gelöscht. Diese Aktion ist demzufolge nicht möglich"));
            if (!Editiermodus)
                throw new InvalidOperationException(Sprachtools.Translate("Sie können die Technologie nicht speichern da sie sich nicht im Editiermodus befinden."));
            if (losgröße == null)
                throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Losgröße festlegen bevor sie die Technologie speichern können."));
            if (losgröße.Wert <= 0)
                throw new ApplicationException(Sprachtools.Translate("Die Losgröße muss größer als '0' sein!"));
            

            DB_Connection conn = User.Current.Datenbankverbindung;
            try
            {
                conn.BeginTransaction();

                // One server timestamp is used for dateVeraendertAm and, after the commit, for
                // geändertAm.
                DateTime timeStamp = conn.GetDateTime();
                // The long text is saved first, so its ID exists when langTextID is added below.
                if (langBeschr != null)
                    langBeschr.Save();
                // Reading KurzBeschreibung creates and stores a short text when there is none yet;
                // its text in the client's language then becomes the description written below.
                if (this.KurzBeschreibung != null)
                {
                    foreach (SprachText st in kurzBeschr.Texte)
                    {
                        if (st.SprachID == User.Current.Mandant.SprachID)
                        {
                            beschreibungRTF = st.Rtf;
                            break;
                        }
                    }
                }
                // Every column of the row is written. The version is incremented while the list is
                // built, bArchiv is written as "1" or "0", and WerkbereichID goes through
                // DbTools.NullSafeID.
                ParameterArray pa = new ParameterArray(
                    new Parameter("ATECHNOLOGIENUMMER", technologienummer),	// technologienummer
                    new Parameter("ASUCHBEGRIFF", suchbegriff),
                    new Parameter("ABESCHREIBUNG", beschreibungRTF),
                    new Parameter("ABEZEICHNUNG", bezeichnung),
                    new Parameter("FPLOSGROESSE", losgröße.Wert),
                    new Parameter("WerkbereichID", DbTools.NullSafeID(werkbereichID)),
                    new Parameter("bRestriktiveBDE", restriktiveBDE),
                    new Parameter("fpLosgroesseWE", losgröße.AktEinheit),
                    new Parameter("Version", version = version + 1),
                    new Parameter("dateGueltigAb", gültigVon),
                    new Parameter("dateGueltigBis", gültigBis),
                    new Parameter("eStatus", Status.ID),
                    new Parameter("bMengeTeilbar", mengeTeilbar),
                    new Parameter("bearbeiter", bearbeiter.ID),
                    new Parameter("kurztextid", DB_Connection.NullsafeInt(kurztextID)),
                    new Parameter("kopienummer", kopienummer),
                    new Parameter("xDruckOption", Druckoptionen),
                    new Parameter("dateAngelegtAm", angelegtAm),
                    new Parameter("dateVeraendertAm", timeStamp),
                    new Parameter("bArchiv", bArchiv ? "1" : "0"),
                    new Parameter("xUeberfuehrungsFlag", überführungsFlag),
                    new Parameter("eAusschussStrategie", ausschuss_strategie.ID),
                    new Parameter("aAddon", addon));
                if (langBeschr != null)
                    pa.Add(new Parameter("langTextID", langBeschr.ID));

                conn.UpdateValues("technologie", "TECHNOLOGIEID=" + technologieid.ToString(), pa);

                // With the flag set, a changed status of a copy is written into its master row.
                if (statusVonStammtechnologieÜbernehmen)
                    SaveStatus();

                // Quick saves skip the base article and the responsibility areas.
                if (!schnellSpeichern)
                {
                    if (createBasisArtikel || updateBasisartikel)
                    {
                        // A master without base article gets one, and a master with one and a
                        // non-empty number is aligned with this technology; copies leave the base
                        // article alone here.
                        if (kopienummer == 0 && BasisArtikel == null)
                            ba = Produktionsartikel.Produktionsartikel.BasisArtikelAnlegen(this);
                        else if (kopienummer == 0 && TechnologieNummer != string.Empty)
                            Produktionsartikel.Produktionsartikel.BasisArtikelMitTechAbgleichen(BasisArtikel, this);
                    }
                    // Responsibility areas are stored for masters only; reading VerantwortBereiche
                    // loads them first if needed.
                    if (kopienummer == 0)
                        VerantwortBereiche.UpdateDB(ID);
                }
                // Existing records mark their lock row as modified; new ones skip this step.
                if (!IsNew)
                    RowLocker.Modify();

                conn.Commit();

                // After the commit the record is no longer new and no longer modified, and the
                // history baseline holds the saved values.
                isNew = false;
                modified = false;
                InitializeFilledPropertyHistory();
                geändertAm = timeStamp;
            }
            catch (ZephirDuplicateEntryException)
            {
                conn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Es existiert bereits eine Technologie bzw. ein Warenartikel mit der Nummer '{0}'.", Nummer));
            }
            catch (Exception ex)
            {
                // Every other error rolls back and is rethrown with its message.
                conn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gespeichert werden ({0})", ex.Message));
            }

        }

        private void SaveStatus()
        {
            // Only for copies with the flag set: the master row's status is compared with this
            // status and, when they differ, overwritten and logged in the master's history.
            if (statusVonStammtechnologieÜbernehmen && kopienummer != 0)
            {
                DB_Connection conn = User.Current.Datenbankverbindung;
                string statement = "SELECT t2.eStatus, t2.technologieID FROM technologie t JOIN technologie t2 ON t2.aTechnologienummer=t.aTechnologienummer AND t2.Kopienummer=0 WHERE t.TechnologieID=" + technologieid.ToString();

                using (IDataReaderEx dr = conn.getResultReaderEx(statement))
                {
                    if (dr.Read())
                    {
                        int old_status_id = dr.GetInt32("eStatus");
                        int stammTechID = dr.GetInt32("TechnologieID");
                        if (old_status_id != Status.ID)
                        {
                            // dann ist der Status unterschiedlich
                            TechnologieStatus old_status = TechnologieStatus.GetByID(old_status_id);
                            conn.nonquery("UPDATE technologie SET eStatus = " + Status.ID.ToString() + " WHERE TechnologieID = " + stammTechID.ToString());
                            History.SaveLogInfo(Sprachtools.Translate("Technologiestatus von \"{0}\" in \"{1}\" geändert", old_status.Bezeichnung, this.Status.Bezeichnung), stammTechID, HistoryTables.Technologie);
                        }
                    }
                }
            }
        }

        public void SaveArchiviertFlag()
        {
            // Writes bArchiv only when it differs from the value last loaded or written and the
            // record is stored; the baseline is updated in every case.
            if (bArchiv != bArchivVorSpeichern && !isNew && technologieid > 0)
            {
                User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET bArchiv=" + (bArchiv ? "1" : "0") + " WHERE TechnologieID=" + technologieid.ToString());
            }
            bArchivVorSpeichern = bArchiv;
        }

        /// <summary>
        /// Speichert die Losgroesse (fp) und die Losgroesse Wermeinheit(we)
        /// </summary>
        public void SaveLosgroesseUndBezeichnung()
        {
            // Writes lot size, its unit and the name directly, without an edit mode check, version
            // change or transaction; unstored records are skipped.
            if (technologieid > 0)
            {
                ParameterArray pa = new ParameterArray(
                    new Parameter("FPLOSGROESSE", Losgröße.Wert),
                    new Parameter("FPLOSGROESSEWE", Losgröße.AktEinheit),
                    new Parameter("ABEZEICHNUNG", Bezeichnung)
                );
                User.Current.Datenbankverbindung.UpdateValues("technologie", "TECHNOLOGIEID = " + technologieid.ToString(), pa);
            }
        }

        public bool GehörtZuFertigungsauftrag()
        {
            return bGehörtZuFa;
        }

        public void SaveGehörtZuFertigungsauftrag(bool gehörtZuFertigungsauftrag)
        {
            // Unstored IDs and unchanged values do nothing, so the recursion stops at technologies
            // that already carry the value. Otherwise the column is written for stored records and
            // the value is passed down to every sub-assembly technology.
            if (technologieid == 0)
                return;

            if (bGehörtZuFa == gehörtZuFertigungsauftrag)
                return;
            if (!isNew && technologieid > 0)
            {
                User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET bGehoertZuFA = " + (gehörtZuFertigungsauftrag ? "1" : "0") + " WHERE TechnologieID = " + technologieid.ToString());
            }
            bGehörtZuFa = gehörtZuFertigungsauftrag;
            foreach (TechnologiePosition tp in Positioncollection)
            {
                foreach (BaugruppenPosition bgp in tp.BaugruppenCollection)
                {
                    bgp.Technologie.SaveGehörtZuFertigungsauftrag(bGehörtZuFa);
                }
            }
        }
        #endregion
    }
}
