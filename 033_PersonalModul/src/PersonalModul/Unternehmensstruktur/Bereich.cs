using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.AnschriftControls;
using DatabaseLibrary.JSON;
using PersonalModul.Arbeitsplatz;

namespace PersonalModul.Unternehmensstruktur
{
    /// <summary>
    /// Implentiert einen Bereich aus der Zephir-Unternehmensstruktur
    /// </summary>
    public class Bereich : IBereich, ILockableDatensatz, IDatabaseRow
    {
        private IWerkbereich werkbereich;
        private readonly DB_Connection dbConn;
        private DataRowLocker rowlocker;
        private NiederlassungsTyp niederlassungstyp;
        private Anschrift anschrift;
        private Bereich niederlassung;
        private Bereich hauptniederlassung;
        public int typID;
        private bool isNew;
        private bool isDeleted;
        private bool isModified;
        private bool gesperrt;
        private int bereichID;
        private int werkbereichID;
        private string vaterknotenname;
        public int leiterID;
        private int anschriftID;
        private int währungID;
        private decimal energieTarif;
        private string email;
        private string web;
        private bool eigeneAnschrift;
        private ZJson jsonBezeichnung;
        private ZJson jsonBemerkung;

        private int left;
        private int right;
        private int level;
        /// <summary>
        /// Dieser Char wird zur Trennung der Bereiche verwendet
        /// </summary>
        public static readonly char[] Separators = new char[] { '\\' };
                
        private Bereich()
        {
            ISOcode lang = User.Current.ISO639_2B;
            jsonBezeichnung = new ZJson(lang);
            jsonBemerkung = new ZJson(lang);
        }

        /// <summary>
        /// Bereich wird basierend auf einer ID erstellt
        /// </summary>
        public Bereich(int BereichID)
            : this()
        {
            dbConn = User.Current.Datenbankverbindung;
            bereichID = BereichID;
            Load();
        }

        /// <summary>
        /// Bereich wird basierend auf einer ID und Bezeichnung erstellt 
        /// </summary>
        public Bereich(int id, string bezeichnung)
            : this()
        {
            bereichID = id;
            Bezeichnung = bezeichnung;
            isModified = true;
        }
        #region IBereich Member

        /// <summary>
        /// Gibt die Bezeichnung zurück oder setzt sie
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                return jsonBezeichnung.ToString();
            }
            set
            {
                jsonBezeichnung.SetString(value);
            }

        }

        /// <summary>
        /// Gibt die Bemerkung zurück oder setzt sie
        /// </summary>
        public string Bemerkung
        {
            get
            {
                return jsonBemerkung.ToString();
            }
            set
            {
                jsonBemerkung.SetString(value);
            }
        }

        /// <summary>
        /// Gibt die BereichsID zurück oder setzt sie
        /// </summary>
        public int BereichID
        {
            get { return bereichID; }
            set { bereichID = value; }
        }

        /// <summary>
        /// Gibt die Anschrift des Bereichs zurück, oder setzt sie
        /// </summary>
        public Anschrift Anschrift
        {
            get
            {
                // The address is loaded lazily and only for a valid ID. Assigning null or an
                // address without a valid ID clears the ID to 0.
                if (anschrift is null && DatensatzToolkit.IsValidID(anschriftID))
                {
                    anschrift = new Anschrift(anschriftID);
                }
                return anschrift;
            }
            set
            {
                anschrift = value;
                if (value is null || !DatensatzToolkit.IsValidID(value.ID))
                {
                    anschriftID = 0;
                }
                else
                {
                    anschriftID = value.ID;
                }
            }
        }

        /// <summary>
        /// A unit that is itself the main branch returns itself. Otherwise the first row whose type
        /// is main branch is loaded once and cached; the result is null when there is none.
        /// </summary>
        public Bereich Hauptniederlassung
        {
            get
            {
                if (Niederlassungstyp == NiederlassungsTyp.Hauptniederlassung)
                    return this;

                if (hauptniederlassung is null)
                {
                    var l = dbConn.getSingleColumn(@"SELECT BereicheID FROM bereiche WHERE eNiederlassungstyp=" + NiederlassungsTyp.Hauptniederlassung.ID);
                    if (l != null && l.Count > 0)
                    {
                        int n = Convert.ToInt32(l[0]);
                        if (DatensatzToolkit.IsValidID(n))
                            hauptniederlassung = new Bereich(n);
                    }
                }
                return hauptniederlassung;
            }
        }

        /// <summary>
        /// Any branch-office type returns itself. Otherwise the nearest enclosing ancestor that is
        /// a main or sub-branch is found through the nested-set bounds (deepest first by lft DESC)
        /// and cached.
        /// </summary>
        public Bereich Niederlassung
        {
            get
            {
                if (Niederlassungstyp != NiederlassungsTyp.KeineNiederlassung)
                    return this;

                if (niederlassung is null)
                {
                    // The join condition restricts node2 to this unit. It is placed in the ON
                    // clause, so the WHERE clause only filters the ancestors' type.
                    var o = dbConn.getScalar(@"SELECT node1.BereicheID FROM bereiche node1 JOIN bereiche node2 ON node1.lft<node2.lft AND node1.rgt>node2.rgt AND node2.BereicheID= " + bereichID + " WHERE node1.eNiederlassungstyp=" + NiederlassungsTyp.Unterniederlassung.ID + " OR node1.eNiederlassungstyp=" + NiederlassungsTyp.Hauptniederlassung.ID + " ORDER BY node1.lft DESC LIMIT 1");
                    if (o != null)
                    {
                        int n = Convert.ToInt32(o);
                        if (DatensatzToolkit.IsValidID(n))
                            niederlassung = new Bereich(n);
                    }
                }
                return niederlassung;
            }
        }

        public bool IstNiederlassung
        {
            get
            {
                return Niederlassungstyp != NiederlassungsTyp.KeineNiederlassung;
            }
        }

        /// <summary>
        /// Gibt an ob das Objekt gerade in Bearbeitung ist.
        /// </summary>
        public bool Editiermodus
        {
            get
            {
                return rowlocker.Editiermodus;
            }
        }

        /// <summary>
        /// Gibt die BereichID zurück
        /// </summary>
        public int ID
        {
            get { return bereichID; }
        }

        /// <summary>
        /// Gibt den zugehörigen WerkbereichID zurück Oder setzt diesen
        /// </summary>
        public int WerkbereichID
        {
            get { return werkbereichID; }
            set { werkbereichID = value; }
        }        
        
        /// <summary>
        /// Gibt die Währungsid des Bereichs zurück oder setzt sie
        /// </summary>
        public int WährungID
        {
            get { return währungID; }
            set { währungID = value; }
        }
        
        /// <summary>
        /// Gibt Anschrifts- zurück oder setzt sie.
        /// </summary>
        public int AnschriftID
        {
            get { return anschriftID; }
            set { anschriftID = value; }
        }

        /// <summary>
        /// Gibt den Energietarif zurück, oder setzt ihn
        /// </summary>
        public decimal EnergieTarif
        {
            get { return energieTarif; }
            set { energieTarif = value; }
        }

        /// <summary>
        /// Gibt die EmailAdresse zurück, oder setzt sie
        /// </summary>
        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        /// <summary>
        /// GIbt die WebAdresse zurück, oder setzt sie
        /// </summary>
        public string Web
        {
            get { return web; }
            set { web = value; }
        }

        /// <summary>
        /// Gibt den Niederlassungstyp des Bereichs zurück, oder setzt ihn
        /// </summary>
        public WindowsControlLibrary.Belege.NiederlassungsTyp Niederlassungstyp
        {
            get { return niederlassungstyp; }
            set { niederlassungstyp = value; }
        }

        /// <summary>
        /// Gibt es eine eigene Adresse für diesen Bereich
        /// </summary>
        public bool EigeneAnschrift
        {
            get { return eigeneAnschrift; }
            set { eigeneAnschrift = value; }
        }

        /// <summary>
        /// Ist dieser Bereich gesperrt
        /// </summary>
        public bool Gesperrt
        {
            get { return this.gesperrt; }
            set { gesperrt = value; }
        }

        public IWerkbereich Werkbereich
        {
            get
            {
                if (werkbereichID == 0)
                    return null;

                // The work area is created by reflection from another module and only when an ID
                // is set; ID 0 always yields null.
                if (werkbereich is null)
                    werkbereich = (IWerkbereich)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Organisationseinheiten.Werkbereich", new object[] { this.werkbereichID });
                return werkbereich;
            }
            set
            {
                werkbereich = value;
            }
        }

        public string Vaterknotenname
        {
            get
            {
                // This is queried on every access and not cached, because the parent changes when
                // the unit is moved.
                var o = dbConn.getScalar(@"SELECT aBez FROM bereiche WHERE lft<(SELECT lft FROM bereiche WHERE BereicheID=" + bereichID + ") AND rgt>(SELECT rgt FROM bereiche WHERE BereicheID=" + bereichID + ") ORDER BY lft DESC LIMIT 1");
                vaterknotenname = o == null ? "" : o.ToString();
                return vaterknotenname;
            }
        }

        public IList BereichTypen => GetBereichTypen();

        #endregion

        /// <summary>
        /// Gibt an ob dieser DB_Objekt neu ist, und gespeichert werden muss.
        /// </summary>
        public bool IsNew
        {
            get { return isNew; }
        }

        /// <summary>
        /// Gibt an ob dieses DB_Objekt noch nicht abgespeichert wurde
        /// </summary>
        public bool Modified
        {
            get { return isModified; }
        }

        /// <summary>
        /// Gibt an ob dieses DB_Objekt wurde von der Datenbank gelöscht wurde.
        /// </summary>
        public bool IsDeleted
        {
            get { return isDeleted; }
        }

        /// <summary>
        /// Gibt die Ebene zurück in der dieser Bereich vorhanden ist
        /// </summary>
        public int Level
        {
            get { return level; }
        }
        /// <summary>
        /// Gibt den rechten Zweig des Bereichs zurück
        /// </summary>
        public int Right
        {
            get { return right; }
        }
        /// <summary>
        /// Gibt den linken Zweig des Bereichs zurück
        /// </summary>
        public int Left
        {
            get { return left; }
        }

        #region private Methoden

        /// <summary>
        /// Lädt die Daten der ID aus der Datenbank
        /// </summary>
        private void Load()
        {            
            // Loads every field by ID and throws when no row exists. The level and the row locker
            // are rebuilt on each load, and QueryEditmode also calls this method.
            IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * FROM bereiche WHERE BereicheID=" + ID.ToString());
            try
            {                
                if (!dr.Read())
                    throw new ApplicationException("Der Bereich konnte nicht gefunden werden".Translate());
                ISOcode language = User.Current.ISO639_2B;
                right = dr.GetInt32("rgt");
                left = dr.GetInt32("lft");
                typID = dr.GetInt32("typID");
                jsonBezeichnung = new ZJson(language, dr.GetString("aBez"));
                jsonBemerkung = new ZJson(language, dr.GetString("aBemerkung"));
                WerkbereichID = dr.GetNullsafeInt("WerkbereichID");
                leiterID = dr.GetNullsafeInt("LeiterID");
                gesperrt = dr.GetBoolean("bDefault");
                WährungID = dr.GetInt32("WaehrungID");
                AnschriftID = dr.GetNullsafeInt("AnschriftID");
                EnergieTarif = dr.GetDecimal("fpEnergietarif");
                Email = dr.GetString("aEmail");
                Web = dr.GetString("aWeb");
                EigeneAnschrift = dr.GetBoolean("bEigeneAnschrift");
                Niederlassungstyp = NiederlassungsTyp.GetByID(dr.GetInt32("eNiederlassungstyp"));
            }
            finally
            {
                dr?.Dispose();
            }

            if (ID == 0)
            {
                level = 0;
            }
            else
            {
                // Level is the number of non-root ancestors including the unit itself, minus one,
                // so a top-level unit gets 0. If nothing matches, the level is 0.
                string strSQL = "SELECT COUNT(*) AS level " +
                    "FROM bereiche AS node1, bereiche AS node2 " +
                    "WHERE node1.root=0 AND node2.root=0 AND node1.lft BETWEEN node2.lft AND node2.rgt AND node1.bereicheID=" + ID.ToString() + " " +
                    "GROUP BY node1.lft";
                var o = dbConn.getScalar(strSQL);
                level = o == null ? 0 : Convert.ToInt32(o) - 1;
            }
            rowlocker = CreateDataRowLocker();
        }


        /// <summary>
        /// Aktualisiert den Bereich
        /// Momentan wird nur der Werkbereich geändert
        /// </summary>
        public void update()
        {
            try
            {
                dbConn.BeginTransaction();
                Parameter[] p = new Parameter[] {
                    new Parameter("WerkbereichID", DB_Connection.NullsafeInt(werkbereichID))
                };
                dbConn.UpdateValues("bereiche", "bereicheID=" + bereichID.ToString(), p);
                dbConn.Commit();
            }
            catch (Exception)
            {
                dbConn.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Speichert diesen Bereich auf die Datenbank
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                if (ID == 0)
                    ZephirEvents.Notification("Standardbereich".Translate());    //Der Basisbereich darf nicht verändert werden

                // Save also writes lft and rgt from memory; Verschieben relies on this to
                // reposition a row.
                dbConn.UpdateValues("bereiche", "bereicheID=" + bereichID.ToString(), new Parameter("aBez", jsonBezeichnung.JSON),
                                                                                      new Parameter("aBemerkung", jsonBemerkung.JSON),
                                                                                      new Parameter("typID", typID > 0 ? typID : 0),
                                                                                      new Parameter("leiterID", DB_Connection.NullsafeInt(leiterID)),
                                                                                      new Parameter("WaehrungID", this.WährungID),
                                                                                      new Parameter("AnschriftID", DB_Connection.NullsafeInt(this.AnschriftID)),
                                                                                      new Parameter("bEigeneAnschrift", EigeneAnschrift),
                                                                                      new Parameter("eNiederlassungstyp", Niederlassungstyp.ID),
                                                                                      new Parameter("fpEnergietarif", this.EnergieTarif),
                                                                                      new Parameter("aEmail", email),
                                                                                      new Parameter("aWeb", web),
                                                                                      new Parameter("WerkbereichID", DB_Connection.NullsafeInt(werkbereichID)),
                                                                                      new Parameter("lft", left),
                                                                                      new Parameter("rgt", right),
                                                                                      new Parameter("bDefault", gesperrt));

                // The Anschrift getter returns null when no valid AnschriftID is set; in that case
                // there is no address to save.
                Anschrift?.Save();

                
                dbConn.Commit();
                isModified = false;
                isNew = false;
            }
            catch (Exception)
            {
                dbConn.Rollback();
                throw;
            }
        }



        /// <summary>
        /// Löscht diesen Bereich aus der Datenbank, falls das nicht möglich sein sollte, wird eine ApplicationException geworfen.
        /// </summary>
        public void Delete()
        {
            if (Gesperrt)
                throw new ApplicationException("Der Bereich kann nicht gelöscht werden, da er geschützt ist.".Translate());


            try
            {
                dbConn.BeginTransaction();

                dbConn.nonquery("DELETE FROM Bereiche WHERE BereicheID=" + bereichID);

                // Only a still-new sub-branch that has its own address deletes that address with
                // it, and only when no other unit still references it. This runs before the
                // commit, so a failure here rolls back the row delete as well.
                if (Niederlassungstyp == NiederlassungsTyp.Unterniederlassung && IsNew && EigeneAnschrift
                    && Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM bereiche WHERE AnschriftID=?", new Parameter("AnschriftID", AnschriftID))) == 0)
                {
                    Anschrift.AnschriftLöschen(AnschriftID);
                }
                dbConn.Commit();
                isDeleted = true;
            }
            catch (Exception)
            {
                // Every failure, including a foreign-key conflict, is reported as "already in
                // use".
                dbConn.Rollback();
                throw new ApplicationException("Der Bereich kann nicht gelöscht werden, da er bereits verwendet wird.".Translate());
            }
        }

        /// <summary>
        /// Alle Verändrungen werden rückgängig gemacht
        /// </summary>
        public void Reject()
        {
            // An unsaved new unit has already been inserted by AddChild, so rejecting it means
            // deleting that row.
            if (isNew) // wenn der Datensatz neu erstellt wurde und noch nicht gespeichert wurde
            {
                Delete();
                return;
            }
            LeaveEditmode();
            isModified = false;
        }

        /// <summary>
        /// Benennt den Bereich um
        /// </summary>
        /// <param name="newlabel">Der neue Name des Bereichs</param>
        public void Rename(string newlabel)
        {
            if (bereichID == 0)
                ZephirEvents.Notification("Standardbereich".Translate());    //Der Basisbereich darf nicht verändert werden


            // The rename is written immediately as a raw string, not as the JSON form used by
            // Save, and without a transaction. The in-memory name is updated afterwards.
            dbConn.UpdateValues("bereiche", "BereicheID=" + bereichID, new Parameter("aBez", newlabel));
            this.Bezeichnung = newlabel;
            isModified = true;
        }

        /// <summary>
        /// Gibt alle relevanten Felder des Bereichs als
        /// String zurück
        /// </summary>
        public override string ToString()
        {
            return "Bezeichnung: " + Bezeichnung + "\n"
              + "Bemerkung: " + Bemerkung + "\n"
              + "ID: " + this.bereichID + "\n"
              + "Typ: " + this.typID + "\n"
              + "Leiter: " + this.leiterID + "\n"
              + "Modified: " + Modified;
        }

        #endregion

        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(User.Current, "Bereiche", "BereicheID", ID);
        }

        /// <summary>
        /// Checkt den Editiermodus für den Datensatz.
        /// Gibt TRUE zurück, wenn dieser Client den Editiermodus nun sperren konnte.
        /// Gibt FALSE zurück, wenn der Editiermodus bereits von diesem Client gesperrt ist.
        /// Wird der Datensatz von einem anderen Benutzer bearbeitet, wird eine ApplicationException geworfen.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowlocker.QueryEditmode())
                {

                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException e)
            {
                throw new ApplicationException("Der Bereich kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird".Translate(e.User.VollName));
            }
        }

        /// <summary>
        /// Verlässt den Editiermodus für den Datensatz.
        /// </summary>
        public void LeaveEditmode()
        {
            rowlocker.LeaveEditmode();
        }

        /// <summary>
        /// macht den Bereich als verändert aus, sodasss er wieder neu abgespeichert werden muss
        /// </summary>
        public void SetModified()
        {
            isModified = true;
        }

        /// <summary>
        /// Gibt zu einer BereichstypID die aBez zurück
        /// </summary>
        public string GetBereichTypByID(int typID)
        {
                using (var dr = dbConn.getResultReaderEx("SELECT aBezeichnung FROM bereicheTyp WHERE bereicheTypID = " + typID))
                {
                    if (!dr.Read())
                        throw new ApplicationException("Der BereichTyp konnte nicht gefunden werden".Translate());
                    return new ZJson(User.Current.ISO639_2B, dr.GetString("aBezeichnung")).GetString();
                }
        }

        /// <summary>
        /// Inserts a new leaf as the last child of this unit in the nested-set tree and then turns
        /// this object into that child: afterwards ID, left, right, level and the row locker all
        /// describe the new row, not the parent. The caller's object is therefore consumed; create
        /// a fresh Bereich for the parent if it is still needed.
        /// </summary>
        public void AddChild(string name, int typ, int WährungID, decimal Energtarif, bool EigeneAnschrift, NiederlassungsTyp NiederTyp, Anschrift Anschrift, bool Verschiebung, string Email, string Web)
        {
            try
            {
                dbConn.BeginTransaction();
                // Opens a gap of two at the parent's right edge. Rows strictly right of it shift
                // their lft by 2; the next statement shifts every rgt at or beyond it, including
                // the parent's own, so the parent widens to enclose the new pair. Example: parent
                // lft=4, rgt=9 becomes rgt=11 and the child takes lft=9, rgt=10. The two updates
                // and the insert must stay in one transaction or the tree is left with a hole.
                dbConn.nonquery("UPDATE bereiche SET lft=lft+2 WHERE lft>?", new Parameter("rgt", right));
                dbConn.nonquery("UPDATE bereiche SET rgt=rgt+2 WHERE rgt>=?", new Parameter("rgt", right));

                WerkbereichID = 0;
                Gesperrt = false;
                this.WährungID = WährungID;
                EnergieTarif = Energtarif;
                this.EigeneAnschrift = EigeneAnschrift;
                this.Email = Email;
                this.Web = Web;
                this.Niederlassungstyp = NiederTyp;

                // When moving between branch offices the address follows either the unit's own
                // address or the target's branch office. Otherwise a sub-branch gets a copied
                // address object, while any other type shares the passed address by ID.
                if (Verschiebung)
                {
                    if (EigeneAnschrift)
                        AnschriftID = Anschrift.AnschriftID;
                    else
                        AnschriftID = Niederlassung.Anschrift.ID;
                }
                else
                {
                    if (Niederlassungstyp == NiederlassungsTyp.Unterniederlassung)
                        this.Anschrift = Anschrift.Clone();
                    else
                        AnschriftID = Anschrift.AnschriftID;
                }
                Bezeichnung = name;
                Bemerkung = "";

                // right still holds the parent's old rgt value, which is exactly the gap opened
                // above, so the child is placed at (right, right + 1).
                int bereichID = dbConn.InsertValues_ID("bereiche",
                    new Parameter("aBez", jsonBezeichnung.JSON),
                    new Parameter("aBemerkung", jsonBemerkung.JSON),
                    new Parameter("lft", this.right),
                    new Parameter("rgt", this.right + 1),
                    new Parameter("WerkbereichID", DB_Connection.NullsafeInt(WerkbereichID)),
                    new Parameter("TypID", typ),
                    new Parameter("bDefault", gesperrt),
                    new Parameter("WaehrungID", this.WährungID),
                    new Parameter("AnschriftID", DB_Connection.NullsafeInt(this.AnschriftID)),
                    new Parameter("bEigeneAnschrift", this.EigeneAnschrift),
                    new Parameter("eNiederlassungstyp", this.Niederlassungstyp.ID),
                    new Parameter("fpEnergietarif", this.EnergieTarif),
                    new Parameter("aEmail", this.Email),
                    new Parameter("aWeb", this.Web)
                    );
                if (bereichID == 0)
                    ZephirEvents.Notification("Standard".Translate());    //Der Basisbereich darf nicht verändert werden

                this.bereichID = bereichID;
                leiterID = 0;
                // The in-memory fields are switched to the new child only after the insert,
                // because the insert reads the parent's right.
                left = right;
                right = right + 1;
                typID = typ;
                // The child sits one level below the parent whose level was loaded.
                level = level + 1;
                this.rowlocker = CreateDataRowLocker();

                dbConn.Commit();


                isModified = true;
                // Marking the row as new makes Reject delete it instead of only leaving edit mode.
                isNew = true;
            }
            catch (Exception)
            {
                dbConn.Rollback();
                throw;
            }
        }
        /// <summary>
        /// prüft ob der Bereich ein Kind von einem anderen Bereich ist
        /// </summary>
        /// <param name="b">Der Bereich dessen Kind geprüft werden soll</param>
        /// <returns>Gibt true wenn der Bereich ein Kind vom Parameter ist</returns>
        public bool IsChildVon(Bereich b)
        {
            // The child check includes b itself, since the range is inclusive of b.left.
            List<int> childs = User.Current.Datenbankverbindung.getSingleColumn_Int32("SELECT BereicheID FROM bereiche WHERE lft BETWEEN " + b.left + " AND " + b.right);
            return childs != null && childs.Contains(bereichID);
        }
        /// <summary>
        /// Gibt den Elternknoten rekursive Bereiche zurück
        /// </summary>
        /// <returns></returns>
        public Bereich GetParent()
        {
            // Unit 0 and any unit without an enclosing node return themselves as their own parent.
            if (bereichID == 0)
                return this;

            string strSQL = "SELECT node1.bereicheID FROM bereiche node1, bereiche node2 " +
                            "WHERE node1.lft<node2.lft AND node1.rgt>node2.rgt and node2.bereicheID=" + bereichID + " " +
                            "ORDER BY node1.lft DESC LIMIT 1";
            var o = dbConn.getScalar(strSQL);
            if (o is not null)
                return new Bereich(Convert.ToInt32(o));
            return this;
        }

        #region Statische Methoden
        public static List<Bereich> GetListe()
        {
            var bereichListe = new List<Bereich>();
            // Unit 0 is excluded here. This level counts the unit itself, so it is one higher than
            // the level computed in Load. Each unit is fully loaded, costing one query per row.
            string strSQL = @"SELECT node1.BereicheID AS ID, node1.aBez AS Bez, COUNT(*) AS level FROM bereiche AS node1, bereiche AS node2 WHERE node1.lft BETWEEN node2.lft AND node2.rgt AND node1.BereicheID>0 GROUP BY node1.lft";
            using IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(strSQL);
            while (dr.Read())
            {
                var l = new Bereich(dr.GetInt32("ID"));
                l.level = dr.GetInt32("level");
                bereichListe.Add(l);
            }
            return bereichListe;
        }

        /// <summary>
        /// Gibt alle Personalnummern zurück die zu diesem Bereich gehören
        /// </summary>
        /// <param name="bereichID">Der relevante Bereich</param>
        /// <returns>Alle Personalnummer im Bereich</returns>
        public static IList GetPersonalListe(int bereichID)
        {
            IList persListe = new ArrayList();
            string strSQL = "SELECT PersID FROM personal WHERE BereichID=" + bereichID + " " +
                            "AND bMitarbeiterNochAktiv=1";

            using var dr = User.Current.Datenbankverbindung.getResultReaderEx(strSQL);
            while (dr.Read())
            {
                var p = new Personal(dr.GetInt32("PersID"));
                persListe.Add(p);
            }
            return persListe;
        }

        /// <summary>
        /// Gibt alle Personalobjekte für alle Unterknoten dieser Bereiche zurück
        /// </summary>
        /// <param name="bereichID">Bereich dessen alle Unterknoten, und ihre Personalobjkete gesucht werden sollen</param>
        /// <returns>Liste von Personalobjekten von allen Unterknoten dieses Bereichs</returns>
        public static IList GetPersonalListeAll(int bereichID)
        {
            var dieserBereich = new Bereich(bereichID);
            var liste = new ArrayList();
            foreach (Bereich b in GetListe())
            {
                // Inclusive bounds count the unit itself together with all of its descendants.
                if (b.left >= dieserBereich.left && b.right <= dieserBereich.right)
                    foreach (Personal p in GetPersonalListe(b.BereichID))
                        liste.Add(p);
            }
            return liste;
        }

        /// <summary>
        /// Gibt alle Arbeitsplätzeobjekte für diesen Bereich zurück
        /// </summary>
        /// <param name="bereichID"></param>
        /// <returns>Liste von Arbeitsplatzobjekte dieses Bereichs</returns>
        public static IList GetArbeitsplätzeListe(int bereichID)
        {
            IList arbeitplatzListe = new ArrayList();
            string strSQL = "SELECT ArbeitsplatzID FROM arbeitsplaetze WHERE BereicheID = " + bereichID;

            using var dr = User.Current.Datenbankverbindung.getResultReaderEx(strSQL);
            while (dr.Read())
            {
                var a = new Arbeitsplatz.Arbeitsplatz(dr.GetInt32("ArbeitsplatzID"));
                arbeitplatzListe.Add(a);
            }
            return arbeitplatzListe;
        }

        /// <summary>
        /// Gibt alle Arbeitsplätze für alle Unterknoten dieser Bereiche zurück
        /// </summary>
        /// <param name="bereichID">Bereich dessen alle Unterknoten, und ihre Arbeitsplätze gesucht werden sollen</param>
        /// <returns>Liste von Arbeitsplätzen von allen Unterknoten dieses Bereichs</returns>
        public static IList GetArbeitsplätzeListeAll(int bereichID)
        {
            var dieserBereich = new Bereich(bereichID);
            IList liste = new ArrayList();
            foreach (Bereich b in GetListe())
            {
                if (b.left >= dieserBereich.left && b.right <= dieserBereich.right)
                    foreach (Arbeitsplatz.Arbeitsplatz a in GetArbeitsplätzeListe(b.BereichID))
                        liste.Add(a);
            }
            return liste;
        }

        /// <summary>
        /// Verschiebt ein Bereichkonstrukt an einen anderen Bereich unter Berückischtigung der
        /// Niederlassungstyp 
        /// </summary>
        public static bool Verschieben(Bereich old, Bereich ziel)
        {
            try
            {
                // A unit cannot be moved beneath itself or one of its own descendants.
                if (ziel.IsChildVon(old))
                    return false;

                // Collects every descendant of old (lft between old.left + 1 and old.right) in lft
                // order, so each parent is re-placed before its children.
                string strSQL = @"SELECT node2.bereicheID AS child FROM Bereiche AS node1, Bereiche AS node2 WHERE node1.lft<node2.lft AND node1.rgt>node2.rgt AND node2.bereicheID IN (SELECT bereicheID from bereiche WHERE lft BETWEEN " + (old.left + 1) + " AND " + old.right + ") GROUP BY node2.bereicheID ORDER BY node2.lft";
                IList childs = User.Current.Datenbankverbindung.getSingleColumn(strSQL);
                IList parents = new ArrayList();
                // The parent of each descendant is captured before anything moves, because the
                // nested-set bounds used by GetParent change with each re-insert. The two lists
                // are matched by index below.
                foreach (string s in childs)
                {
                    parents.Add(new Bereich(int.Parse(s)).GetParent().BereichID);
                }

                // A fresh object for the target is required because AddChild turns the object it
                // is called on into the new child.
                var verschieben = new Bereich(ziel.BereichID); //Der neue Elternknoten wird erstellt

                // The last argument is true when the unit changes branch office, which makes
                // AddChild take its address from the unit itself or from the target's branch
                // office; a unit with no branch office above it (null) stays without one.
                verschieben.AddChild(old.Bezeichnung, old.typID, old.WährungID, old.EnergieTarif, old.EigeneAnschrift, old.Niederlassungstyp, old.Anschrift, old.Niederlassung?.ID != ziel.Niederlassung?.ID, old.Email, old.Web); // der elternknoten wird angelegt

                old.left = verschieben.left;    // Die Left- und RightID wird dem alten Bereich dem des Elternknoten zugewiesen
                old.right = verschieben.right;
                if (old.Niederlassung?.ID != ziel.Niederlassung?.ID)      // Wenn der Bereich in eine neue Niederlassung verschoben wird, wird ihm die Adresse des Elternknotens übertragen
                {
                    old.AnschriftID = verschieben.AnschriftID;
                }
                // Saving writes the temporary leaf's lft/rgt onto the existing row, so the row now
                // occupies that slot; Save writes all fields, not only the bounds.
                old.Save();  // Das alte Objekt wird auf der Datenbank updated


                // Removing the placeholder row leaves only the real unit at the new position.
                // Delete does not close the lft/rgt gap, so the numbering can keep holes.
                verschieben.Delete();  // Das temporäre Objekt wird gelöscht   

                for (int i = 0; i < childs.Count; i++)
                {
                    // Each child is reloaded from the database so it picks up the bounds shifted
                    // by the earlier inserts.
                    old = new Bereich(int.Parse((string)childs[i]));
                    // Reloading the recorded parent by ID gives its new position, since that
                    // parent was already moved in an earlier pass.
                    verschieben = new Bereich((int)parents[i]);
                    verschieben.AddChild(old.Bezeichnung, old.typID, old.WährungID, old.EnergieTarif, old.EigeneAnschrift, old.Niederlassungstyp, old.Anschrift, old.Niederlassung?.ID != ziel.Niederlassung?.ID, old.Email, old.Web);
                    old.left = verschieben.left;    // Die Left- und RightID wird dem alten Bereich dem des Elternknoten zugewiesen
                    old.right = verschieben.right;
                    if (old.Niederlassung?.ID != ziel.Niederlassung?.ID)      // Wenn der Bereich in eine neue Niederlassung verschoben wird, wird ihm die Adresse des Elternknotens übertragen
                    {
                        old.AnschriftID = verschieben.AnschriftID;
                    }

                    old.Save();  // Das alte Objekt wird auf der Datenbank updated
                    verschieben.Delete();  // Das temporäre Objekt wird gelöscht    
                }
                return true;
            }
            catch (Exception e)
            {
                ZephirEvents.Notification(e, Sprachtools.S_Achtung);
                return false;

            }
        }

        /// <summary>
        /// Gibt eine Liste aller Bereichstypen zurück
        /// </summary>
        /// <returns></returns>
        private static IList GetBereichTypen()
        {
            var bereichTypListe = new ArrayList();
            using (var dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT aBezeichnung FROM bereichetyp WHERE BereicheTypID>0"))
            {
                while (dr.Read())
                    bereichTypListe.Add(dr.GetString("aBezeichnung"));
            }
            return bereichTypListe;
        }
        /// <summary>
        /// Gibt den kompletten Pfad zum zugehörigen Bereich zurück 
        /// </summary>
        /// <param name="pk">ID des Bereichs dessen Pfad zurückgegeben werden soll</param>
        /// <returns>der gesamte Pfad zum Bereich</returns>
        public static string FullPath(int pk)
        {
            // Unit 0 has an empty path.
            if (pk == 0)
                return "";

            var dr = User.Current.Datenbankverbindung;
            var bereich = new Bereich(pk);
            string path = bereich.Bezeichnung;
            // Every enclosing unit is prepended, nearest first, joined by the separator.
            IList il = dr.getSingleColumn("SELECT aBez FROM bereiche WHERE lft<" + bereich.left + " AND rgt>" + bereich.right + " ORDER BY lft DESC");
            if (il is not null)
                foreach (object o in il)
                    path = new ZJson(User.Current.ISO639_2B, o.ToString()).GetString() + Separators[0] + path;

            return path;
        }
        #endregion
    }
}
