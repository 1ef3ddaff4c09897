/*
 * Holds one inspection plan (a header row in the pruefplan table plus its ordered list of
 * inspection instructions) and handles creating, loading by ID or number, copying, saving and
 * deleting it. Every constructor calls Init first, which sets up the connection and the lists.
 * Loading reads the header and then builds each instruction in position order. Save writes the
 * header first, so a new plan has an ID before its instructions are saved, then deletes stored
 * instructions that were removed, then stores the short-text link, and it requires edit mode via
 * the row locker.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;

namespace QMModul.OBRAVO
{
    public class Prüfplan : PrüfBase
    {
        private List<Prüfanweisung> anweisungen;
        /// <summary>
        /// Instructions taken out by RemoveAnweisung stay here until Save deletes the ones already
        /// stored; Save then empties the list.
        /// </summary>
        private List<Prüfanweisung> anweisungsTrash;

        private PrüfplanStatus status;
        private int ppmRate= 0;
        /// <summary>
        /// 0 marks an original plan, as Load(string) only finds rows with kopiennummer 0; copies
        /// and order-internal plans get numbers from 1 up.
        /// </summary>
        private int kopienNummer= 0;
        private bool isAuftragsIntern= false;

        /// <summary>
        /// Highest position number handed out by AddAnweisung so far; it is only reset in Init.
        /// </summary>
        private int maxAnwPosNummer= 0;

        private MehrsprachenText kurztext;
        /// <summary>
        /// 0 means no short text is linked, and then KurztextSpeichern writes nothing.
        /// </summary>
        private int kurzTextID= 0;

        #region Constructors
        /// <summary>
        /// Erstellt einen neuen Prüfplan. 
        /// Die Nummer wird bei diesem Konstruktor automatisch bestimmt, sofern auftragsIntern == false, d.h. er für einen Artikel oder Kunden verwendbar ist.
        /// </summary>
        public Prüfplan(bool auftragsIntern)
        {
            // Init must run first because dbConn is used below for the server time.
            Init();
            this.isNew = true;
            modified = true;            

            isAuftragsIntern = auftragsIntern;
            if (auftragsIntern)
            {
                // Order-internal plans get no running number, and their copy number starts at 1
                // rather than 0.
                nummer = ""; kopienNummer = 1;
            }
            else
            {
                // Takes the next running number and saves it in the same call, so the number is
                // used up even if this plan is never saved.
                GetLaufendeNummer();         
                kopienNummer = 0;
            }

            angelegtAm = dbConn.GetDateTime();
            geändertAm = angelegtAm;
            bearbeiter = User.Current;

            status = PrüfplanStatus.Neu;
            version = 0;

            kurztext = new MehrsprachenText();
        }

        /// <summary>
        /// Copies only header values from orig; the instructions are not copied, and kurzTextID
        /// stays 0, so Save does not store the short-text link for this copy.
        /// </summary>
        public Prüfplan(Prüfplan orig, int kopienNummer)
        {
            Init();

            isNew = true;
            modified = true;

            angelegtAm = dbConn.GetDateTime();
            geändertAm = angelegtAm;
            bearbeiter = User.Current;
            bezeichnung = orig.Bezeichnung;
            zeichnungsNummer = orig.Zeichnungsnummer;
            version = 0;
            status = orig.status;
            ppmRate = orig.PpmRate;
            nummer = orig.Nummer;

            // Assigns the same MehrsprachenText object, so changes to the text through either plan
            // affect both.
            kurztext = orig.kurztext;

            this.kopienNummer = kopienNummer;
        }

        /// <summary>
        /// Lädt einen Prüfplan anhand dessen ID
        /// </summary>
        /// <param name="id"></param>
        ///
        public Prüfplan(int id)
        {
            Init();
            this.id = id;
            Load();
        }

        /// <summary>
        /// Liefert die Nummer und Bezeichnung des Prüfplans für die angegebene ID.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="nr"></param>
        /// <param name="bez"></param>
        public static void GetNrUndBezAusDB(int id, out string nr, out string bez)
        {
            nr = "";
            bez = "";
            // ID 0 returns two empty strings without querying; if no row matches, both also stay
            // empty.
            if (id == 0)
            {
                return;
            }

            string sql = "SELECT aPruefplanNummer,aBezeichnung FROM pruefplan WHERE pruefplanID=" + id.ToString();
            using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                // If several rows matched, the values of the last one read would be returned.
                while (dr.Read())
                {
                    nr = dr.GetString("aPruefplanNummer");
                    bez = dr.GetString("aBezeichnung");
                }
            }
        }

        #endregion

        #region Init & Load

        private void Init()
        {
            dbConn = User.Current.Datenbankverbindung;

            anweisungen = new List<Prüfanweisung>();
            anweisungsTrash = new List<Prüfanweisung>();

            maxAnwPosNummer = 0;
        }

        /// <summary>
        /// The query sorts by stored position, but AddAnweisung renumbers each instruction from the
        /// running counter, so stored numbers 2, 5, 9 are loaded as 1, 2, 3.
        /// </summary>
        private void LoadAnweisungen()
        {
            string sql = "SELECT pruefAnwID FROM pruefanweisung WHERE pruefplanID=" + id.ToString() + " ORDER BY posnummer";

            foreach (string idanw in dbConn.getSingleColumn(sql))
            {
                Prüfanweisung anw = new Prüfanweisung(int.Parse(idanw), this);
                AddAnweisung(anw);
            }
        }

        #endregion

        #region Create_Delete etc.

        /// <summary>
        /// Die Nummer samt Hochzählen.
        /// </summary>
        private void GetLaufendeNummer()
        {
            // Numbers may contain letters for this number type, since SetAllowAlpha is enabled.
            LaufnummerAlpha ln = new LaufnummerAlpha(NummerTyp.Pruefplan, "pruefplan", "aPruefplanNummer");
            ln.SetAllowAlpha("Pruefplan", true);
            nummer = ln.Nummer;
            ln.Save(nummer);
        }

        /// <summary>
        /// Removing does not lower maxAnwPosNummer, so with 1, 2, 3 present and 2 removed, the next
        /// added instruction gets 4.
        /// </summary>
        public void RemoveAnweisung(Prüfanweisung anw)
        {
            anweisungsTrash.Add(anw);
            anweisungen.Remove(anw);
        }

        protected override void Load()
        {
            // The row locker is created before reading, so QueryEditmode and Save can use it on a
            // loaded plan.
            rowLocker = CreateDataRowLocker();

            using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT * from Pruefplan WHERE pruefplanID=" + id.ToString()))
            {
                if (dr.Read() == false)
                {
                    throw new DatabaseLibrary.Base.ZephirRecordNotFoundException(Sprachtools.Translate("Der Prüfplan wurde nicht gefunden!"));
                }

                nummer = dr.GetString("aPruefplanNummer");
                bezeichnung = dr.GetString("aBezeichnung");
                status = (PrüfplanStatus)dr.GetInt32("eStatus");
                bearbeiter = User.UserLaden(dr.GetInt32("bearbeiter").ToString());
                angelegtAm = dr.GetDateTime("dateAngelegtAm");
                geändertAm = dr.GetDateTime("dateGeaendertAm");
                gültigVon = dr.GetZephirDate("dateGueltigVon");
                gültigBis = dr.GetZephirDate("dateGueltigBis");
                version = dr.GetInt32("vers");
                ppmRate = dr.GetInt32("fpPpmRate");
                kopienNummer = dr.GetInt32("kopienNummer");
                // A NULL link is read null-safely; the text object itself is only created when
                // KurzText is first read.
                kurzTextID = dr.GetNullsafeInt("kurzBeschrID");
            }

            // Instructions are loaded after the header because each one is built with this plan as
            // its owner.
            LoadAnweisungen();
        }

        /// <summary>
        /// Lädt einen Prüfplan anhand dessen Nummer
        /// </summary>
        public static Prüfplan Load(string nummer)
        {
            // A null or empty number is searched as "0"; single quotes are doubled to keep the
            // literal intact.
            nummer = (nummer == "" || nummer == null) ? "0" : nummer;

            string sql = "SELECT pruefplanID FROM pruefplan WHERE aPruefplanNummer='" + nummer.Replace("'", "''") + "' AND kopiennummer=0";
            int id;

            // If the result does not parse as an integer, no original plan was found and
            // ZephirRecordNotFoundException is thrown.
            if (int.TryParse(User.Current.Datenbankverbindung.gettext(sql), out id))
            {
                return new Prüfplan(id);
            }

            throw new ZephirRecordNotFoundException();
        }

        /// <summary>
        /// Kopiert die Parameter und Prüfanweisungen eines Prüfplans in den übergebenen Ziel-Prüfplan.
        /// </summary>
        private void CopyPrüfanweisungen(Prüfplan target)
        {
            foreach (Prüfanweisung act in anweisungen)
            {
                // Each copy is created for the target and then filled from the source, and
                // AddAnweisung numbers it with the target's own counter.
                Prüfanweisung newAnw = new Prüfanweisung(target);
                act.Copy(newAnw);
                target.AddAnweisung(newAnw);
            }
        }

        public void DeletePrüfanweisungen()
        {
            // Deletes all instruction rows of this plan straight in the database; the lists in
            // memory are left as they are.
            dbConn.DeleteMultipleRows("pruefanweisung", "pruefplanID=" + id.ToString());
        }

        #endregion

        #region abstract methods of PrüfBase

        public override bool QueryEditmode()
        {
            try
            {
                // A lock held by another user is turned into an ApplicationException naming the
                // plan as "number - description" and that user's full name.
                return RowLocker.QueryEditmode();
            }
            catch (EditmodeFailedException edf)
            {
                throw new ApplicationException(Sprachtools.Translate("Der Prüfplan '{0}' kann nicht bearbeitet werden da er bereits von {1} bearbeitet wird.", nummer + " - " + bezeichnung, edf.User.VollName));
            }
        }

        public override void Save()
        {
            // An unmodified plan returns at once, before the deleted and edit-mode checks are
            // made.
            if (Modified == false)
            {
                return;
            }

            if (IsDeleted)
            {
                throw new ApplicationException(Sprachtools.Translate("Schwerer Fehler: Dieser Prüfplan wurde bereits gelöscht. Diese Aktion ist demzufolge nicht möglich."));
            }

            if (Editiermodus == false)
            {
                throw new InvalidOperationException(Sprachtools.Translate("Sie können den Prüfplan nicht speichern, da Sie sich nicht im Editiermodus befinden."));
            }

            Parameter[] param = new Parameter[]{ 
                                        new Parameter("aPruefplanNummer",       nummer),
                                        new Parameter("aBezeichnung",           bezeichnung),
                                        new Parameter("dateAngelegtAm",         angelegtAm),
                                        new Parameter("dateGeaendertAm",        geändertAm),
                                        new Parameter("dateGueltigVon",         gültigVon),
                                        new Parameter("dateGueltigBis",         gültigBis),
                                        new Parameter("eStatus",                (int)status),
                                        new Parameter("vers",                   ++version),
                                        new Parameter("bearbeiter",             bearbeiter.ID),
                                        new Parameter("kopienNummer",           kopienNummer),
                                        new Parameter("fpPpmRate",              ppmRate)
                                                           };

            bool saved = false;
            try
            {
                if (isNew)
                {
                    // The insert returns the new key, which the instructions saved below need as
                    // their pruefplanID.
                    id = dbConn.InsertValues_ID("Pruefplan", param);
                    this.isNew = false;
                    // The stored plan keeps edit mode, so a retry after a failed instruction save
                    // updates it.
                    QueryEditmode();
                }
                else
                {
                    // Updates of an existing plan run in a transaction together with
                    // RowLocker.Modify.
                    dbConn.BeginTransaction();
                    dbConn.UpdateValues("Pruefplan", "pruefplanID=" + id.ToString(), param);
                    RowLocker.Modify();
                    dbConn.Commit();
                }

                // Instructions are saved only after the header, so a newly inserted plan already
                // has its ID here.
                foreach (Prüfanweisung anw in anweisungen)
                {
                    anw.Save();
                }

                
                foreach (Prüfanweisung a in anweisungsTrash)
                {
                    // Instructions that were never stored have no row, so they are only dropped
                    // from the trash list.
                    if (!a.IsNew)
                    {
                        a.Delete();
                    }//if
                }//foreach
                anweisungsTrash.Clear();

                // Already cleared right after the insert, so a later save updates the existing row.
                this.isNew = false;

                // The short-text link is written last, after the header row is sure to exist.
                KurztextSpeichern();
                QueryEditmode();
                saved = true;
            }
            catch (ZephirDuplicateEntryException)
            {
                // A duplicate key is reported with the plan number; every other failure is wrapped
                // with its message.
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Es existiert bereits ein Prüfplan mit der Nummer '{0}'.", Nummer));
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gespeichert werden ({0})", ex.Message));
            }
            finally
            {
                // Cleared only when saving succeeded, so a failed save can be tried again.
                if (saved)
                {
                    modified = false;
                }
            }//end: try ... finally
        }

        /// <summary>
        /// Speichert den Kurztext
        /// </summary>
        private void KurztextSpeichern()
        {
            // Without a linked text ID there is nothing to link, so the text object is not saved
            // either.
            if (kurzTextID == 0) //noops wenn nichts vorhanden
            {
                return;
            }

            Parameter[] param = new Parameter[]{new Parameter("kurzBeschrID", kurzTextID)};

            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("Pruefplan", "pruefplanID=" + id.ToString(), param);
                RowLocker.Modify();
                dbConn.Commit();
                // The text is saved after the commit that stores its ID in the plan row.
                kurztext.Save();
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Kurztext konnte nicht gespeichert werden ({0})", ex.Message));
            }
        }

        public override void Delete()
        {
            try
            {
                int id;
                // The local id is the short-text ID read from the row, while this.id stays the
                // plan key in both deletes.
                using (DataReaderEx drex = dbConn.getResultReaderEx("SELECT KurzBeschrID FROM pruefplan WHERE PruefplanID=" + this.id))
                {
                    if (drex.Read())
                    {
                        id = drex.GetNullsafeInt("KurzBeschrID");
                    }
                    else
                    {
                        throw new ApplicationException(Sprachtools.Translate("Der Prüfplan existiert nicht."));
                    }
                }
                //Text loeschen
                dbConn.DeleteMultipleRows("sprachtext", "TexteID=" + id);
                //Prüfplan loeschen
                dbConn.DeleteRow("pruefplan", "PruefplanID=" + this.id);
            }
            catch (Exception ex)
            {
                // Every failure, including the missing-row case, is rethrown as
                // ApplicationException carrying the full text of the original exception.
                throw new ApplicationException(ex.ToString());
            }
        }

        public override void Reject()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override DataRowLocker CreateDataRowLocker()
        {
            // Locks the plan's row by pruefplanID for the current user, using the id held at the
            // time of the call.
            return new DataRowLocker(User.Current, "Pruefplan", "pruefplanID", id);
        }

        #endregion

        /// <summary>
        /// Kopiert den aktuellen Prüfplan in den Parameter target.
        /// </summary>
        public void Copy(Prüfplan target)
        {
            target.AngelegtAm = dbConn.GetDateTime();
            target.GeändertAm = target.AngelegtAm;
            target.Bearbeiter = User.Current;
            target.Bezeichnung = bezeichnung;
            target.Zeichnungsnummer = zeichnungsNummer;
            target.Version = 0;
            target.Status = status;
            target.PpmRate = ppmRate;
            target.Nummer = nummer;
            // The copy number is taken from the copies of this plan in the database and is not
            // reserved.
            target.KopienNummer = GetNextKopieNummer();

            // Instructions are copied last, after the target's header values are set.
            CopyPrüfanweisungen(target);
        }


        /// <summary>
        /// Fragt in der DB nach der nächsten Kopienummer zu dem Prüfplan, der aktuell geladen ist.
        /// Kopien-Nummer wird nicht hochgezählt.
        /// </summary>
        public int GetNextKopieNummer()
        {
            // The first copy of a plan gets 1 when no row refers to it as original; otherwise one
            // more than the highest copy number so far. Nothing is reserved, so two callers asking
            // before either saves get the same number.
            string sql = "SELECT COALESCE(MAX(kopienNummer)+1, 1) FROM pruefplan WHERE originalPlanID=" + this.id.ToString();
            return int.Parse(dbConn.gettext(sql));
        }


        #region public properties

        public void AddAnweisung(Prüfanweisung anw)
        {
            // Positions count up from the highest number given out so far: with 3 instructions the
            // next one gets 4.
            anw.Nummer = ++maxAnwPosNummer;
            anweisungen.Add(anw);
        }

        public void AddAnweisungen(List<Prüfanweisung> anwList)
        {
            foreach(Prüfanweisung anw in anwList)
            {
                // The passed instructions are copied rather than added, so they keep their own
                // owner and this plan gets new objects.
                Prüfanweisung newAnw = new Prüfanweisung(this);
                anw.Copy(newAnw);
                AddAnweisung(newAnw);
            }
        }

        /// <summary>
        /// Informiert, ob der Prüfplan an irgendenwelcher Stelle in Verwendung ist (Prüfmittel, Artikel).
        /// </summary>
        /// <param name="treffer"></param>
        /// <returns></returns>
        public bool IsInVerwendung(ref IList treffer)
        {
            // The count before the query is kept, because the list passed in may already hold
            // hits.
            int vorher = treffer.Count;
            // Both queries name their columns the same as the first one, so the reader finds
            // aNummer and aBez for both kinds; UNION drops identical rows.
            string sql = "SELECT aNummer, aBez, 'Prüfmittel' as typ FROM pruefmittel WHERE pruefplanID=" + this.id + " UNION " +
                         "SELECT aArtikelNummer, aBez, 'Artikel' as typ FROM varianten WHERE pruefplanID=" + this.id;
            using (DataReaderEx dr = dbConn.getResultReaderEx(sql))
            {
                while (dr.Read())
                {
                    // Each hit is added as an array of kind, number and description, in that
                    // order.
                    treffer.Add(new string[]{dr.GetString("typ"), dr.GetString("aNummer"), dr.GetString("aBez")});
                }
            }
            // Hits are added to the list passed in; only hits for this plan make the result true.
            return (treffer.Count > vorher);
        }


        public PrüfplanStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        public int PpmRate
        {
            get { return ppmRate; }
            set { ppmRate = value; }
        }

        public int KopienNummer
        {
            get { return kopienNummer; }
            set { kopienNummer = value; }
        }

        public List<Prüfanweisung> Anweisungen
        {
            get
            {
                return anweisungen;
            }
        }

        /// <summary>
        /// Hinweis: Bei Load wird das nicht gesetzt; auftragsIntern, muss immer neu gesetzt werden vor dem Save.
        /// </summary>
        public bool IsAuftragsIntern
        {
            get { return isAuftragsIntern; }
            set { isAuftragsIntern = value; }
        }

        public MehrsprachenText KurzText
        {
            get
            {
                // For a loaded plan the text object is created from kurzTextID on first read; new
                // plans already have one from the constructor.
                if (kurztext == null) { kurztext = new MehrsprachenText(kurzTextID); }
                return kurztext;
            }
        }

        public int KurzTextID
        {
            get { return kurzTextID; }
            set { kurzTextID = value; }
        }

        #endregion
    }
}
