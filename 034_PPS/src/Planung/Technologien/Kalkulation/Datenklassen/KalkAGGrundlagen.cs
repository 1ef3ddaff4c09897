/*
 * Holds the stored calculation basis of one work operation inside a cost calculation and maps it
 * to and from a database row through LoadFields and GetSaveFields. Time values are WertEinheit
 * objects whose setters accept only units of the Zeit category, and each one is stored as a value
 * column plus a unit column. Child resources, materials, subassemblies and the outsourced-service
 * entry are read by this record's ID on first access and then cached. Ausbringmenge and
 * FLartikelLaden look up the operation master row through the technology position ID. The static
 * GetKalkAGGrundlagenID finds the stored operation basis for a technology position by climbing
 * subassembly parents, and it caches its answers in a dictionary the caller passes in.
 */
namespace PPS.Planung.Technologien.Kalkulation.Datenklassen
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using WindowsControlLibrary.Interfaces;
    using WindowsControlLibrary.SpecialControls.Einheiten;
    using WindowsControlLibrary.Base.Helper;
    using WindowsControlLibrary.Globalization;
    using Fenvito.Dal;
    using Schema = Fenvito.Dal.Schema;
    using WindowsControlLibrary.Misc;
    using DatabaseLibrary;
    using PPS.Planung.Technologien.PositionenUndCollections;
    using global::WindowsControlLibrary.Benutzerverwaltung;

    /// <summary>
    /// Each instance mirrors one row of the Kalkaggrundlagen table. Property values reach the
    /// database only through GetSaveFields, and LoadFields fills them back through the same
    /// property setters.
    /// </summary>
    public class KalkAGGrundlagen : global::WindowsControlLibrary.Base.ZephirDatenklasse, IKalkAGGrundlagen
    {
        private string bezeichnung = "";
        private string nummer = "";
        /// <summary>
        /// Technology position this operation basis belongs to, stored as TechPosID. Ausbringmenge
        /// and FLartikelLaden use it to find the matching arbeitsgang master row.
        /// </summary>
        private int techPosID;
        /// <summary>
        /// The time fields stay null until they are set or loaded. Their setters reject any unit
        /// outside the Zeit category, while ausschuss has no such check.
        /// </summary>
        private WertEinheit ta;
        private WertEinheit tsLohn;
        private WertEinheit tsMaschine;
        private WertEinheit wartezeit;
        private WertEinheit transportzeit;
        private WertEinheit ausschuss;

        private decimal ausschussquote;
        private decimal mengeVar;
        private decimal mengeFix;
        private int kalkulationID;
        private int kalkulationBgGrundlagenID;
        private bool kalkulationssperre;

        private List<KalkResGrundlagen> kalkRessourcen;
        private List<KalkBgGrundlagen> kalkBaugruppen;
        private List<KalkMatGrundlagen> kalkMaterialien;
        private KalkFLGrundlagen kalkFremdleistung;
        /// <summary>
        /// Neither kosten nor mengeAGSoll is among the fields GetSaveFields writes, and LoadFields
        /// does not set them either, so both hold only in-memory values.
        /// </summary>
        private decimal kosten;
        private decimal mengeAGSoll;
        private decimal fixeKosten;
        /// <summary>
        /// Public field persisted as aPositionsnummer. When it is empty, Position returns an empty
        /// string instead of a label.
        /// </summary>
        public string AGPositionsnummer = "";

        /// <summary>
        /// The parent is either a Kalkulation or a KalkBgGrundlagen, matching the two keys
        /// kalkulationID and kalkBgGrundlagenID. The ID overloads hand an existing record's key to
        /// the base class.
        /// </summary>
        public KalkAGGrundlagen(Kalkulation parent)
            : base(parent)
        {
        }

        public KalkAGGrundlagen(Kalkulation parent, int ID)
            : base(parent, ID)
        {

        }

        public KalkAGGrundlagen(KalkBgGrundlagen parent)
            : base(parent)
        {
        }

        public KalkAGGrundlagen(KalkBgGrundlagen parent, int ID)
            : base(parent, ID)
        {
        }

        /// <summary>
        /// Output quantity: the per-run processing quantity from the operation master times the
        /// number of variable runs. Example: MengeAGSoll 110, MengeFix 10, MengeVar 2 and
        /// fpBearbeitungmenge 4 give (110 - 10) / 2 = 50 runs, and 50 × 4 = 200.
        /// </summary>
        public decimal Ausbringmenge
        {
            get
            {
                string cmdstr1 = "";
                cmdstr1 += "SELECT fpBearbeitungmenge ";
                cmdstr1 += "FROM arbeitsgang a JOIN techposition t ON a.arbeitsgangid=t.komponentid WHERE t.positionid=" + techPosID.ToString();

                decimal BearbeitungsMenge;
                // Any exception from the lookup or from the decimal conversion falls back to a
                // processing quantity of 1, so the result then equals Teilmenge alone.
                try
                {
                    BearbeitungsMenge = Convert.ToDecimal(User.Current.Datenbankverbindung.gettext(cmdstr1));
                }
                catch
                {
                    BearbeitungsMenge = 1;
                }
                decimal Teilmenge = 0;
                // With MengeVar at zero the division is skipped and Teilmenge stays 0, so the
                // whole output is 0 whatever the processing quantity is.
                if (mengeVar != 0)
                {
                    // hier ist MengeAGSoll == aktuelleAusbringmenge
                    Teilmenge = (mengeAGSoll - mengeFix) / mengeVar;
                }


                return BearbeitungsMenge * Teilmenge;
            }
        }
        /// <summary>
        /// Laden des Arbeitsgang-Fremdleistungsartikels
        /// </summary>
        /// <returns></returns>
        public WaWi.Artikel.Artikelstamm.Artikel FLartikelLaden()
        {
            // Reads the outsourced-service article ID from the operation master of this technology
            // position. Only the first row counts, and when no row is read artikelID stays 0.
            string cmdstr1 = "";
            cmdstr1 += "SELECT a.fremdleistungArtikelID FROM arbeitsgang a JOIN techposition t ON a.arbeitsgangid=t.komponentid WHERE t.positionid=" + techPosID.ToString();
            int artikelID = 0;
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(cmdstr1))
            {
                if (rd.Read())
                    artikelID = rd.GetNullsafeInt("fremdleistungArtikelID");
            }

            // IDs below 2, including the 0 left when no row was read, return null instead of
            // loading an article.
            if (artikelID < 2)
                return null;

            return WaWi.Artikel.Artikelstamm.Artikel.Load(artikelID);
        }

        #region Properties

        public decimal FixeKosten
        {
            get { return this.fixeKosten; }
            set { this.fixeKosten = value; }
        }

        public decimal MengeAGSoll
        {
            get { return this.mengeAGSoll; }
            set { this.mengeAGSoll = value; }
        }

        public decimal Kosten
        {
            get { return this.kosten; }
            set { this.kosten = value; }
        }

        public string Position
        {
            get
            {
                // Without a position number no label is built. Otherwise the translated template
                // combines position number, Nummer and Bezeichnung and ends in CR LF.
                if (this.AGPositionsnummer == "")
                    return "";

                return Sprachtools.Translate("Position {0}: Arbeitsgang '{1} - {2}'\r\n", this.AGPositionsnummer, this.Nummer, this.Bezeichnung);
            }
        }

        /// <summary>
        /// return a list of all KalkResGrundlagen
        /// </summary>
        public List<KalkResGrundlagen> KalkRessourcen
        {
            get
            {
                // Loaded once on first access and cached in the field, so later calls return the
                // same list instance. Changes made to that list are seen by every caller, but rows
                // added to the database afterwards are not picked up. When there are no rows the
                // result is an empty list, not null.
                if (this.kalkRessourcen == null)
                {
                    this.kalkRessourcen = new List<KalkResGrundlagen>();
                    string sqlStr = "SELECT * FROM kalkResGrundlagen WHERE kalkAGGrundlagenID = " + this.ID.ToString() + " ORDER BY kalkResGrundlagenID ASC";
                    using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sqlStr))
                    {
                        while (rd.Read())
                        {
                            // Each child receives this object as its parent and the open reader
                            // positioned on its row. Rows arrive in ascending ID order.
                            this.kalkRessourcen.Add(new KalkResGrundlagen(this, rd.GetInt32("kalkResGrundlagenID"), rd));
                        }
                    }
                }
                return this.kalkRessourcen;
            }
        }

        /// <summary>
        /// return a list of all KalkMatGrundlagen
        /// </summary>
        public List<KalkMatGrundlagen> KalkMaterialien
        {
            get
            {
                // Same load-once caching as KalkRessourcen, here for materials ordered by
                // kalkMatGrundlagenID.
                if (this.kalkMaterialien == null)
                {
                    this.kalkMaterialien = new List<KalkMatGrundlagen>();
                    string sqlStr = "SELECT * FROM kalkMatGrundlagen WHERE kalkAGGrundlagenID = " + this.ID.ToString() + " ORDER BY kalkMatGrundlagenID ASC";
                    using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sqlStr))
                    {
                        while (rd.Read())
                        {
                            this.kalkMaterialien.Add(new KalkMatGrundlagen(this, rd.GetInt32("kalkMatGrundlagenID"), rd));
                        }
                    }
                }
                return this.kalkMaterialien;
            }
        }

        /// <summary>
        /// return a list of all KalkBgGrundlagen
        /// </summary>
        public List<KalkBgGrundlagen> KalkBaugruppen
        {
            get
            {
                // Same load-once caching as KalkRessourcen, here for subassembly bases ordered by
                // kalkBGGrundlagenID.
                if (this.kalkBaugruppen == null)
                {
                    this.kalkBaugruppen = new List<KalkBgGrundlagen>();
                    string sqlStr = "SELECT * FROM kalkBGGrundlagen WHERE kalkAGGrundlagenID = " + this.ID.ToString() + " ORDER BY kalkBGGrundlagenID ASC";
                    using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sqlStr))
                    {
                        while (rd.Read())
                        {
                            this.kalkBaugruppen.Add(new KalkBgGrundlagen(this, rd.GetInt32("kalkBGGrundlagenID"), rd));
                        }
                    }
                }
                return this.kalkBaugruppen;
            }
        }

        /// <summary>
        /// return the KalkFL
        /// </summary>
        public KalkFLGrundlagen KalkFremdleistung
        {
            get
            {
                // Unlike the lists, a missing row leaves the field null, so each access without a
                // stored outsourced service queries again and returns null. With several rows only
                // the first one is used.
                if (this.kalkFremdleistung == null)
                {
                    string sqlStr = "SELECT * FROM kalkFLGrundlagen WHERE kalkAGGrundlagenID = " + this.ID.ToString();
                    using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sqlStr))
                    {
                        if (rd.Read())
                        {
                            this.kalkFremdleistung = new KalkFLGrundlagen(this, rd.GetInt32("kalkFLGrundlagenID"), rd);
                        }
                    }
                }
                return this.kalkFremdleistung;
            }
        }

        public int TechnologiePositionID
        {
            get { return this.techPosID; }
            set { this.techPosID = value; }
        }

        public string Bezeichnung
        {
            get { return this.bezeichnung; }
            set { this.bezeichnung = value; }
        }

        public string Nummer
        {
            get { return this.nummer; }
            set { this.nummer = value; }
        }

        /// <summary>
        /// Einheit muss vom Typ Zeit sein.
        /// </summary>
        public WertEinheit TA
        {
            get { return this.ta; }
            set
            {
                // A null value is accepted and clears the time, while a unit outside the Zeit
                // category throws before the field changes. The same check guards TSLohn,
                // TSMaschine, Wartezeit and Transportzeit. Because LoadFields assigns through
                // these setters, a stored non-time unit also makes loading throw.
                if (value != null)
                    if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                        throw new ApplicationException(Sprachtools.Translate("Für Rüstzeiten können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));

                this.ta = value;
            }
        }
        /// <summary>
        /// Einheit muss vom Typ Zeit sein.
        /// </summary>
        public WertEinheit TSLohn
        {
            get { return this.tsLohn; }
            set
            {
                if (value != null)
                    if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                        throw new ApplicationException(Sprachtools.Translate("Für Bearbeitungzeiten(Lohn) können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));

                this.tsLohn = value;
            }
        }
        /// <summary>
        /// Einheit muss vom Typ Zeit sein.
        /// </summary>
        public WertEinheit TSMaschine
        {
            get { return this.tsMaschine; }
            set
            {
                if (value != null)
                    if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                        throw new ApplicationException(Sprachtools.Translate("Für Bearbeitungzeiten(Maschine) können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));

                this.tsMaschine = value;
            }
        }
        /// <summary>
        /// Einheit muss vom Typ Zeit sein.
        /// </summary>
        public WertEinheit Wartezeit
        {
            get { return this.wartezeit; }
            set
            {
                if (value != null)
                    if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                        throw new ApplicationException(Sprachtools.Translate("Für Wartezeiten können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));

                this.wartezeit = value;
            }
        }
        /// <summary>
        /// Einheit muss vom Typ Zeit sein.
        /// </summary>
        public WertEinheit Transportzeit
        {
            get { return this.transportzeit; }
            set
            {
                if (value != null)
                    if (value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
                        throw new ApplicationException(Sprachtools.Translate("Für Übergangszeiten können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));

                this.transportzeit = value;
            }
        }

        /// <summary>
        /// Ausschuss takes any unit, unlike the time properties above.
        /// </summary>
        public WertEinheit Ausschuss
        {
            get { return this.ausschuss; }
            set { this.ausschuss = value; }
        }
        public decimal AusschussQuote
        {
            get { return this.ausschussquote; }
            set { this.ausschussquote = value; }
        }

        public bool Kalkulationssperre
        {
            get { return this.kalkulationssperre; }
            set { this.kalkulationssperre = value; }
        }

        public decimal MengeVar
        {
            get { return this.mengeVar; }
            set { this.mengeVar = value; }
        }
        public decimal MengeFix
        {
            get { return this.mengeFix; }
            set { this.mengeFix = value; }
        }
        public int KalkulationID
        {
            get { return this.kalkulationID; }
            set { this.kalkulationID = value; }
        }
        public int KalkulationBgGrundlagenID
        {
            get { return this.kalkulationBgGrundlagenID; }
            set { this.kalkulationBgGrundlagenID = value; }
        }

        #endregion

        #region Private & Protected
        /// <summary>
        /// Binds the entity to the Kalkaggrundlagen table and gives the base class its display name
        /// and grammatical gender.
        /// </summary>
        protected override void CreateEntityParameter(EntityParams parms)
        {
            parms.Tabelle = Schema.Tables.Kalkaggrundlagen;
            parms.EntityBezeichnung = "Arbeitsgangkalkulationgrundlage";
            parms.EntityGeschlecht = Geschlecht.DasEntity;
        }

        /// <summary>
        /// Every WertEinheit is written as two parameters: the value through WertParameter and the
        /// unit through EinheitParameter, for example ta and taWE. Column names here must match
        /// those read in LoadFields; a field added here without a matching read there is saved but
        /// never restored.
        /// </summary>
        protected override DatabaseLibrary.Parameter[] GetSaveFields()
        {
            return new DatabaseLibrary.Parameter[]
            {
                new DatabaseLibrary.Parameter("TechPosID", this.techPosID),
                new DatabaseLibrary.Parameter("aBezeichnung", this.bezeichnung),
                new DatabaseLibrary.Parameter("aNummer", this.nummer),
                new WertParameter("ta", this.ta),
                new EinheitParameter("taWE", this.ta),
                new WertParameter("tsLohn", this.tsLohn),
                new EinheitParameter("tsLohnWE", this.tsLohn),
                new WertParameter("tsMasch", this.tsMaschine),
                new EinheitParameter("tsMaschWE", this.tsMaschine),
                new WertParameter("wartezeit", this.wartezeit),
                new EinheitParameter("wartezeitWE", this.wartezeit),
                new WertParameter("transportzeit", this.transportzeit),
                new EinheitParameter("transportzeitWE", this.transportzeit),
                new DatabaseLibrary.Parameter("mengeVar",this.mengeVar),
                new DatabaseLibrary.Parameter("mengeFix", this.mengeFix),
                new WertParameter("ausschuss", this.ausschuss),
                new EinheitParameter("ausschussWE", this.ausschuss),
                new DatabaseLibrary.Parameter("ausschussquote", this.ausschussquote),
                new DatabaseLibrary.Parameter("kalkulationID", DB_Connection.NullsafeInt(this.kalkulationID)),
                new DatabaseLibrary.Parameter("kalkBgGrundlagenID", DB_Connection.NullsafeInt(this.kalkulationBgGrundlagenID)),
                new DatabaseLibrary.Parameter("fpFixeKosten", this.fixeKosten),
                new DatabaseLibrary.Parameter("Kalkulationssperre", this.kalkulationssperre),
                new DatabaseLibrary.Parameter("aPositionsnummer", this.AGPositionsnummer)
            };
        }

        /// <summary>
        /// Reads the same columns GetSaveFields writes, assigning through the properties so the
        /// time-unit checks run. The two parent keys are read with GetNullsafeInt.
        /// </summary>
        protected override void LoadFields(IDataReaderEx rd)
        {
            this.TechnologiePositionID = rd.GetInt32("TechPosID");
            this.Bezeichnung = rd.GetString("aBezeichnung");
            this.Nummer = rd.GetString("aNummer");
            this.TA = WE.GetWertEinheit(rd, "ta");
            this.TSLohn = WE.GetWertEinheit(rd, "tsLohn");
            this.TSMaschine = WE.GetWertEinheit(rd, "tsMasch");
            this.Wartezeit = WE.GetWertEinheit(rd, "wartezeit");
            this.Transportzeit = WE.GetWertEinheit(rd, "transportzeit");
            this.MengeVar = rd.GetDecimal("mengeVar");
            this.MengeFix = rd.GetDecimal("mengeFix");
            this.Ausschuss = WE.GetWertEinheit(rd, "ausschuss");
            this.AusschussQuote = rd.GetDecimal("ausschussquote");
            this.KalkulationID = rd.GetNullsafeInt("kalkulationID");
            this.KalkulationBgGrundlagenID = rd.GetNullsafeInt("kalkBgGrundlagenID");
            this.FixeKosten = rd.GetDecimal("fpFixeKosten");
            this.Kalkulationssperre = rd.GetBoolean("Kalkulationssperre");
            this.AGPositionsnummer = rd.GetString("aPositionsnummer");
        }

        /// <summary>
        /// Adds no checks of its own; the unit rules are already enforced when the time properties
        /// are set.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();
        }
        #endregion

        /// <summary>
        /// Example: MengeAGSoll 12.5 with two quantity decimals configured yields 12.50 followed by
        /// the translated word for runs. The number format follows the current culture.
        /// </summary>
        public override string ToString()
        {
            // PrintActivityReport macht sich die ToString Informationen zunutze um die Mengenbzeichnungen anzuzeigen, bitte nicht löschen!
            decimal d = this.MengeAGSoll;
            return d.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " " + Sprachtools.Translate("Durchläufe");
        }
        public bool Nachkalkuliert = false;

        #region ArbeitsGangGrundlagenID herausfinden

        /// <summary>
        /// Ermittelt zu einer TechPos die AGGrundlagen welche für die Kalkulation verwendet wurde. 
        /// </summary>
        /// <param name="hauptAuftragZuerst">Wenn die Kalkulationsgrundlage für einen AG mehrfach verwendet wird, wird bevorzugt nach den Kalkulationsgrundlagen eines (Sub-)AG des Hauptauftrages gesucht.</param>
        /// <returns>Gibt -1 wenn keine AGGrundlagen für die TechPos gefunden werden</returns>
        public static int GetKalkAGGrundlagenID(TechnologiePosition techPos, bool hauptAuftragZuerst, Dictionary<int, int> ht_AGGrundlagenIDs, Dictionary<int, int> ht_BGGrundlagenIDs)
        {
            // Results are memoized per technology position in ht_AGGrundlagenIDs, including -1 for
            // no match. Every path below adds the key only after this check found it absent and
            // returns right after, so Add never meets a duplicate key.
            if (ht_AGGrundlagenIDs.ContainsKey(techPos.ID))
                return ht_AGGrundlagenIDs[techPos.ID];

            // al collects every candidate ID in the order found. When hauptAuftragZuerst is true,
            // the search keeps going and the last entry wins.
            ArrayList al = new ArrayList();

            // Shortcut: if the caller already knows the subassembly basis of this position's
            // technology, the answer is the row with that parent and this techposid. Only the
            // first such row is taken.
            if (ht_BGGrundlagenIDs.ContainsKey(techPos.Technologie.ID))//Baugruppe muss kalkuliert worden sein
            {
                using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT kalkaggrundlagenid FROM kalkaggrundlagen WHERE kalkbggrundlagenid = " + ht_BGGrundlagenIDs[techPos.Technologie.ID] + " AND techposid = " + techPos.ID))
                {
                    if (rd.Read())
                    {
                        int resultid = rd.GetInt32("kalkaggrundlagenid");
                        ht_AGGrundlagenIDs.Add(techPos.ID, resultid);
                        return resultid;
                    }
                }
            }

            // Each entry is an ArrayList chain. Element 0 is the ancestor operation basis still to
            // be checked, and the last element is the operation basis stored for techPos itself; a
            // new chain starts as [parentid, own id].
            ArrayList arrLst_Sub = new ArrayList(); //Enthält die AGGrundlagen welche noch nicht auf evtl. Subs geprüft wurden


            /////////////////Suche den(die) direkten Results des Ressourcenschritts////////////////
            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT a.kalkaggrundlagenid, k.kalkulationsid, ap.kalkaggrundlagenid AS parentid " +
                                                           "FROM kalkaggrundlagen a " +
                                                           "LEFT JOIN kalkulation k ON k.kalkulationsid = a.kalkulationid AND k.baktuell = 1 " +
                                                           "LEFT JOIN kalkbggrundlagen b ON b.kalkbggrundlagenid = a.kalkbggrundlagenid " +
                                                           "LEFT JOIN kalkaggrundlagen ap ON b.kalkaggrundlagenid = ap.kalkaggrundlagenid " +
                                                           "WHERE a.techposid = " + techPos.ID))
            {
                // A row counts as a direct hit only when the LEFT JOIN found its kalkulation with
                // baktuell = 1. parentid is the operation basis that owns the subassembly basis
                // this row belongs to. One row can be a hit and also start a chain.
                while (rd.Read())
                {
                    if (!rd.IsDBNull("kalkulationsid"))//timeun/Einzelzeit, haupt ressource, oder mat
                    {
                        int tempaggrndlid = rd.GetInt32("kalkaggrundlagenid");
                        al.Add(tempaggrndlid);

                        // Without the main-order preference, the first hit is cached and returned
                        // at once.
                        if (!hauptAuftragZuerst)
                        {
                            ht_AGGrundlagenIDs.Add(techPos.ID, tempaggrndlid);
                            return tempaggrndlid;
                        }
                    }

                    if (!rd.IsDBNull("parentid"))//AGNamespace oder BgSlot
                    {
                        ArrayList arrayelement = new ArrayList();
                        arrayelement.Add(rd.GetInt32("parentid"));
                        arrayelement.Add(rd.GetInt32("kalkaggrundlagenid"));
                        arrLst_Sub.Add(arrayelement);
                    }
                }
                // Sorting ascending by chain head is also required by the merge walk in the loop
                // below, which expects both the chains and the query rows to be ordered by ID.
                arrLst_Sub.Sort(new ArrayListComparerFirstElementAsc());// Wurde evt. irgendwo doppelt kalkuliert, testet er zuerst den letzten Content. Vor allem Baugruppen laufen so meistens ohne zweite Überprüfung
            }
            /////////////////-Ende-////////////////

            /////////////////Hangle mich für max 50 Child-AG's nach hinten/////////////////
            for (int runs = 0; runs < 50 && arrLst_Sub.Count > 0; runs++)// wenn bei einem neuen AG zwei weitere AGs verlinkt sind bleiben hier 2 TechPos offen 
            {
                // Each pass queries all current chain heads in one IN list and climbs one level,
                // for at most 50 levels. For example, chains [7,3] and [9,4] make the query for
                // IDs 7,9.
                ArrayList arrayelement = (ArrayList)arrLst_Sub[0];
                string ids = ((int)arrayelement[0]).ToString();
                for (int i = 1; i < arrLst_Sub.Count; i++)
                {
                    arrayelement = (ArrayList)arrLst_Sub[i];
                    ids += "," + ((int)arrayelement[0]).ToString();
                }
                // Sub_RowCount walks the sorted chains in step with the ID-ordered rows. It skips
                // heads smaller than the row ID but never moves past the last chain.
                int Sub_RowCount = 0;
                using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT a.kalkaggrundlagenid, k.kalkulationsid, ap.kalkaggrundlagenid AS parentid " +//ap ist der parent
                                                       "FROM kalkaggrundlagen a " +
                                                       "LEFT JOIN kalkulation k ON k.kalkulationsid = a.kalkulationid AND k.baktuell = 1 " +
                                                       "LEFT JOIN kalkbggrundlagen b ON b.kalkbggrundlagenid = a.kalkbggrundlagenid " +
                                                       "LEFT JOIN kalkaggrundlagen ap ON b.kalkaggrundlagenid = ap.kalkaggrundlagenid " +
                                                       "WHERE a.kalkaggrundlagenid IN (" + ids + ") " +
                                                       "ORDER BY a.kalkaggrundlagenid"))
                {

                    while (rd.Read())
                    {
                        int tempaggrndlid = rd.GetInt32("kalkaggrundlagenid");
                        arrayelement = (ArrayList)arrLst_Sub[Sub_RowCount];
                        while ((int)arrayelement[0] < tempaggrndlid && Sub_RowCount < arrLst_Sub.Count - 1)
                            arrayelement = (ArrayList)arrLst_Sub[++Sub_RowCount];

                        // A chain is touched only when its head equals the row ID; rows without a
                        // matching head are ignored.
                        if ((int)arrayelement[0] == tempaggrndlid)
                        {
                            if (!rd.IsDBNull("kalkulationsid"))//timeun or matkalk
                            {
                                // The ancestor belongs to a current calculation, so the candidate
                                // is the position's own basis at the chain's end, not the
                                // ancestor. For example, chain [7,3] with row 7 current adds 3 to
                                // al.
                                tempaggrndlid = (int)arrayelement[arrayelement.Count - 1];
                                al.Add(tempaggrndlid);
                                if (!hauptAuftragZuerst)
                                {
                                    ht_AGGrundlagenIDs.Add(techPos.ID, tempaggrndlid);
                                    return tempaggrndlid;
                                }
                            }
                            // Prepending the next parent lengthens the chain by one, which marks
                            // it as still climbing for the pruning below.
                            if (!rd.IsDBNull("parentid"))
                                arrayelement.Insert(0, rd.GetInt32("parentid"));

                        }
                    }
                }

                // A chain starts with 2 elements and gains one in each pass where a parent was
                // found, so it needs runs + 3 elements to survive. After pass 0, [p,7,3] with 3
                // elements stays, while [9,4] with no parent drops out.
                for (int i = arrLst_Sub.Count - 1; i >= 0; i--)
                {
                    if (((ArrayList)arrLst_Sub[i]).Count < runs + 3)
                        arrLst_Sub.RemoveAt(i);
                }
                // Prepending changed the heads, so the chains are sorted again for the next pass's
                // merge walk.
                arrLst_Sub.Sort(new ArrayListComparerFirstElementAsc());
            }

            // With no candidate the result is -1. Otherwise it is the last entry in al, which with
            // hauptAuftragZuerst is one found in the latest pass, that is, highest up the parent
            // chains.
            int newTechAgGrundlagenId = -1;

            if (al.Count > 0)
            {
                newTechAgGrundlagenId = (int)al[al.Count - 1];
            }

            // The result, -1 included, is cached so that the next call for this position returns
            // without a query.
            ht_AGGrundlagenIDs.Add(techPos.ID, newTechAgGrundlagenId);

            return newTechAgGrundlagenId;
        }
        #endregion
        /// <summary>
        /// Orders chain ArrayLists ascending by their first element, the int ID of the ancestor
        /// still to be checked. Equal heads compare as 0.
        /// </summary>
        private class ArrayListComparerFirstElementAsc : IComparer
        {
            public int Compare(object x, object y)
            {
                ArrayList ax = x as ArrayList;
                ArrayList ay = y as ArrayList;

                if ((int)ax[0] < (int)ay[0])
                    return -1;

                if ((int)ax[0] > (int)ay[0])
                    return 1;


                return 0;
            }
        }
    }
}
