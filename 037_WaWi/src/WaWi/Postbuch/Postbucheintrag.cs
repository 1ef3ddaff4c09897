/*
 * Represents one entry of the post book, backed by a row in the posteintraege table. The
 * constructors either reserve a new row at once with InsertValues_ID or load an existing row by
 * its ID. Edits are guarded by a DataRowLocker tied to that row ID. QueryEditmode takes the lock
 * and reloads all fields from the database, Save writes every field inside a transaction and marks
 * the row version as modified, and LeaveEditmode releases the lock. Static helpers work on
 * PostbucheintragInfo lists: they load the entries of a customer, supplier or contact person by
 * matching aFirma and eAdresstyp, reset entries to the address type Sonstige, and delete entries
 * together with their letter documents and stored files.
 */
using DatabaseLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;

namespace WaWi.Postbuch
{
    /// <summary>
    /// Edit lifecycle: a constructor reserves or loads a row, QueryEditmode locks and reloads it,
    /// the properties are changed, then Save, and finally LeaveEditmode or Reject. The IsNew and
    /// Modified flags record where an instance is in that cycle.
    /// </summary>
    public class Postbucheintrag : DatabaseLibrary.Base.ILockableDatensatz, DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow, WindowsControlLibrary.Interfaces.IPostbuchEintrag
    {
        /// <summary>
        /// Owner of the entry. The second, third and fourth constructors take the database
        /// connection from this user.
        /// </summary>
        public User user;
        public DB_Connection dbConn;
        /// <summary>
        /// Row lock keyed on ID, so it can only be created once ID holds the row's key. It stays
        /// null until a constructor assigns it, which is why LeaveEditmode checks for null.
        /// </summary>
        DataRowLocker rowVersionInfo;

        #region Konstruktoren
        /// <summary>
        /// Uses the logged-in user, so a new row is reserved as soon as the object is constructed.
        /// </summary>
        public Postbucheintrag()
            : this(User.Current)
        {
        }
        /// <summary>
        /// Sets the defaults (standard post book, outgoing post, current database time, address
        /// type Sonstige, visible, confirmed, no address) and inserts them at once to obtain the
        /// row ID. The entry starts locked, with IsNew and Modified set.
        /// </summary>
        public Postbucheintrag(User User)
        {
            this.user = User;
            dbConn = user.Datenbankverbindung;
            IsNew = true;
            Modified = true;
            Sichtbar = true;
            Bestätigt = true;
            Anschrift = null;
            this.Postbuch = Postbücher.GetStandardPostbuch();
            Posttyp = Posttyp.Postausgang;
            Datum = new ZephirDate(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
            Adresstyp = PostAdresstyp.Sonstige;

            // The insert has to come first because CreateDataRowLocker below needs the generated
            // ID. No address is stored yet.
            ID = dbConn.InsertValues_ID("Posteintraege",
                new Parameter[] {
                    new Parameter("ePosttyp", Posttyp.ID),
                    new Parameter("postbuchID", this.Postbuch),
                    new Parameter("aAnsprechpartner", Ansprechpartner??""),
                    new Parameter("PostdokumenttypID", Dokumenttyp),
                    new Parameter("bBestaetigt", Bestätigt),
                    new Parameter("bSichtbar", Sichtbar),
                    new Parameter("eAdresstyp", Adresstyp.ID),
                    new Parameter("aEmail", Email??""),
                    new Parameter("dateDatum", Datum),
                    new Parameter("AnschriftID", null),
                    new Parameter("KontaktID", DB_Connection.NullsafeInt(KontaktID))
                });

            // The lock is taken through the locker itself rather than through this.QueryEditmode.
            // That skips Load, so the in-memory defaults, including the null Anschrift, are kept.
            rowVersionInfo = CreateDataRowLocker();
            rowVersionInfo.QueryEditmode();
        }
        /// <summary>
        /// Kloniert den Eintrag
        /// </summary>
        public Postbucheintrag(Postbucheintrag Eintrag)
        {
            this.user = Eintrag.user;
            this.dbConn = Eintrag.dbConn;
            this.Anschrift = Eintrag.Anschrift;
            this.Postbuch = Eintrag.Postbuch;
            this.Posttyp = Eintrag.Posttyp;
            this.Datum = Eintrag.Datum;
            this.Ansprechpartner = Eintrag.Ansprechpartner;
            this.Dokumenttyp = Eintrag.Dokumenttyp;
            this.Email = Eintrag.Email;
            this.Adresstyp = Eintrag.Adresstyp;
            this.Firma = Eintrag.Firma;
            this.IhrZeichen = Eintrag.IhrZeichen;
            this.UnserZeichen = Eintrag.UnserZeichen;
            this.Betreff = Eintrag.Betreff;
            this.Inhalt = Eintrag.Inhalt;
            this.Bestätigt = Eintrag.Bestätigt;
            this.Sichtbar = Eintrag.Sichtbar;


            //hier reservieren
            ID = dbConn.InsertValues_ID("Posteintraege",
                    new Parameter[] {
                        new Parameter("postbuchID", this.Postbuch),
                        new Parameter("ePosttyp", this.Posttyp.ID), //Posttyp
                        new Parameter("eAdresstyp",  this.Adresstyp.ID),
                        new Parameter("aEmail", this.Email??""),
                        new Parameter("dateDatum", this.Datum),
                        new Parameter("aAnsprechpartner",  this.Ansprechpartner??""),
                        new Parameter("PostdokumenttypID", this.Dokumenttyp),
                        new Parameter("bBestaetigt", this.Bestätigt)

                    });
            // KontaktID is written in a separate update after the insert. Because it is not copied
            // from the source, it still holds the int default 0 here.
            dbConn.UpdateValues("posteintraege",
                    "PosteintragID=" + ID.ToString(),
                    new Parameter[] {
                        new Parameter("KontaktID", DB_Connection.NullsafeInt(KontaktID))
                    });

            rowVersionInfo = CreateDataRowLocker();
            // The locker is called directly, as in the first constructor, so no Load replaces the
            // copied fields (Firma, Betreff, the address ...) before Save writes them.
            rowVersionInfo.QueryEditmode();

            // Save runs while the lock is held and writes every copied field into the reserved
            // row.
            Save();

            // Save has just cleared these flags. Setting them again makes Reject treat the copy as
            // new and delete its row when the user cancels.
            IsNew = true;
            Modified = true;
        }
        /// <summary>
        /// Opens an existing entry without locking it. Load throws an ApplicationException when no
        /// row has this ID, and the locker is created first so a later QueryEditmode can use it.
        /// </summary>
        public Postbucheintrag(User User, int ID)
        {
            this.user = User;
            this.dbConn = user.Datenbankverbindung;
            this.ID = ID;
            this.rowVersionInfo = CreateDataRowLocker();
            this.Load();
        }

        /// <summary>
        /// Erstellt einen neuen eintrag zu einem Brief, wenn BriefIDZuordnen true ist wird ZuzuordnendeBriefID bearbeitet
        /// </summary>
        /// <param name="User"></param>
        /// <param name="BriefIDZuordnen"></param>
        /// <param name="ZuzuordnendeBriefID"></param>
        public Postbucheintrag(User User, bool BriefIDZuordnen, int ZuzuordnendeBriefID, bool Verstecktereintrag)
        {
            this.user = User;
            this.dbConn = user.Datenbankverbindung;
            Anschrift = null;
            Bestätigt = true;
            this.Postbuch = Postbücher.GetStandardPostbuch();
            Posttyp = Posttyp.Postausgang;
            Datum = new ZephirDate(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
            Adresstyp = PostAdresstyp.Sonstige;
            IsNew = true;
            Modified = true;

            // The visibility column is written as 0 or 1 from Verstecktereintrag. Sichtbar is kept
            // in step so that the Save call below writes the same value.
            Parameter vString;
            if (Verstecktereintrag == true)
            {
                vString = new Parameter("bSichtbar", 0);
                Sichtbar = false;
            }
            else
            {
                vString = new Parameter("bSichtbar", 1);
                Sichtbar = true;
            }
            ID = dbConn.InsertValues_ID("Posteintraege",
                new Parameter[] {
                    new Parameter("postbuchID", this.Postbuch),
                    new Parameter("ePosttyp", Posttyp.ID),
                    new Parameter("eAdresstyp", Adresstyp.ID),
                    new Parameter("dateDatum", Datum),
                    new Parameter("aEmail", Email??""),
                    new Parameter("aAnsprechpartner", Ansprechpartner??""),
                    new Parameter("PostdokumenttypID", Dokumenttyp),
                    new Parameter("bBestaetigt", Bestätigt),
                    new Parameter("AnschriftID", null),
                    vString });

            // Links the letter: the briefdokumente row with this ID gets the new PosteintragID.
            // BriefID later reads this link back.
            if (BriefIDZuordnen == true)
            {
                Parameter Eintragzuordnen = new Parameter("PosteintragID", ID);
                dbConn.UpdateValues("briefdokumente",
                    "briefdokumentID=" + (ZuzuordnendeBriefID).ToString(),
                    new Parameter[] {
                        Eintragzuordnen
                   });
            }

            dbConn.UpdateValues("posteintraege",
                "PosteintragID=" + ID.ToString(),
                new Parameter[] {
                    new Parameter("KontaktID", DB_Connection.NullsafeInt(KontaktID))
                });

            rowVersionInfo = CreateDataRowLocker();
            // Unlike the other constructors, this goes through QueryEditmode, which reloads every
            // field from the row just written. The in-memory values, including Anschrift, are
            // replaced by the stored ones before Save writes them back.
            QueryEditmode();
            Save();
            LeaveEditmode();
        }

        #endregion Konstruktoren

        #region Objektvariablen

        /// <summary>
        /// Null means no address, and Save then writes AnschriftID as null. Otherwise Save stores
        /// the address first so that its current ID is written.
        /// </summary>
        public Anschrift Anschrift { get; set; }

        /// <summary>
        /// Gibt die Bezeichnung eines Dokumenttyps zurück
        /// </summary>
        /// <param name="DokumenttypID"></param>
        /// <returns></returns>
        public string GetDokumenttypByID(int DokumenttypID)
        {
            return new DatabaseLibrary.JSON.ZJson(user.ISO639_2B, dbConn.gettext("SELECT aBezeichnung FROM postdokumenttyp WHERE PostdokumenttypID=" + DokumenttypID.ToString())).ToString();
        }
        public Postbuch Postbuch { get; set; }

        /// <summary>
        /// Gibt den übereinstimmenden Posttyp zurück falls vorhanden
        /// </summary>
        public Posttyp Posttyp { get; set; }


        /// <summary>
        /// Gibt den überienstimmenden Adresstyp zurück falls vorhanden
        /// </summary>
        public PostAdresstyp Adresstyp { get; set; }
        /// <summary>
        /// Gibt das Datum des Posteintrags zurück falls vorhanden
        /// </summary>
        public ZephirDate Datum { get; set; }

        /// <summary>
        /// Gibt die ID der Anschrift zurück
        /// </summary>
        public int AnschriftID
        {
            // Only positive IDs replace the address, by loading that Anschrift. Zero or negative
            // values leave the current address as it is, including null.
            set
            {
                if (value > 0)
                    Anschrift = new Anschrift(value);
            }
            // Reading this requires a non-null Anschrift, because the getter dereferences it.
            get
            {
                return Anschrift.ID;
            }
        }

        /// <summary>
        /// Gibt die ID für den Briefeintrag zurück der zu einem Folgedokument gehört
        /// </summary>
        public int BriefID
        {
            // Queried on every access, never cached. It returns the BriefdokumentID of the
            // briefdokumente row that points to this entry, or 0 when the query yields null.
            get
            {
                object dVal = dbConn.getScalar("SELECT BriefdokumentID FROM briefdokumente WHERE PosteintragID=" + ID.ToString());
                if (dVal != null)
                    return Convert.ToInt32(dVal);
                else
                    return 0;
            }
        }

        /// <summary>
        /// Die ID des Dokumenttyp
        /// </summary>
        public int Dokumenttyp { get; set; }

        /// <summary>
        /// Delegates to the locker, so it reflects whether this instance currently holds the row
        /// lock.
        /// </summary>
        public bool Editiermodus { get { return rowVersionInfo.Editiermodus; } }

        //statusflags
        public bool IsDeleted { set; get; }
        /// <summary>
        /// IsNew means the row was reserved by a constructor but not yet confirmed by Save. Reject
        /// deletes the row in that case.
        /// </summary>
        public bool IsNew { set; get; }
        public bool Modified { set; get; }

        /// <summary>
        /// Sichtbar-Flag
        /// </summary>
        public bool Sichtbar { get; set; }

        /// <summary>
        /// Gibt zurück ob es bestätigt ist
        /// </summary>
        public bool Bestätigt { get; set; }

        /// <summary>
        /// Postbucheintrag ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gibt wenn vorhanden die verbundene KontaktID zurück
        /// </summary>
        public int KontaktID { get; set; }

        //Hier kommen grundlegende Strings 
        public string Ansprechpartner { get; set; }
        public string Betreff { get; set; }
        public string Email { get; set; }
        public string Firma { get; set; }
        public string IhrZeichen { get; set; }
        public string Inhalt { get; set; }
        public string UnserZeichen { get; set; }

        /// <summary>
        /// Copies a file into this entry's document folder and registers it in postbuchdokumente.
        /// Nothing is done for an unsaved ID of 0, or when a file of the same name already exists
        /// there, so a second call with the same file name adds nothing.
        /// </summary>
        public void AddToEmpfänger(string FileName)
        {
            DocPfad pfad = new DocPfad(user);
            int AEid = ID;
            if (AEid == 0) return;

            using (DocControl doc = new DocControl())
            {
                doc.Initialize("postbuchdokumente", AEid, pfad.Postbuch);
                doc.Dokumente = new Dokumente("postbuchdokumente", AEid);

                // The folder is pfad.Postbuch with the ID appended directly. For ID 42 and the
                // file a.pdf, the target is Postbuch + "42\a.pdf", so Postbuch has to end with a
                // separator.
                string DocVZ = pfad.Postbuch + AEid;
                string Zielpfad = DocVZ + "\\" + Path.GetFileName(FileName);

                if (!File.Exists(Zielpfad))
                {
                    File.Copy(FileName, Zielpfad);
                    doc.Dokumente.ZielVerzeichnis = AEid.ToString();
                    doc.Dokumente.Pfad = Zielpfad;
                    doc.Dokumente.SetFileInformations();
                    doc.DocDataTable = doc.Dokumente.SetDataTable(DocVZ);
                    doc.Dokumente.Add(doc.DocDataTable);
                }
            }
        }

        /// <summary>
        /// Keyed on the current ID. Every constructor calls it only after ID has been set.
        /// </summary>
        DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(user, "posteintraege", "PosteintragID", ID);
        }
        #endregion

        #region Methoden
        #region Publics
        /// <summary>
        /// Deletes only this entry's row. Linked letter documents are left in place.
        /// </summary>
        public void Delete()
        {
            Delete(false);
        }

        /// <summary>
        /// Löscht den Eintrag 
        /// </summary>
        /// <param name="AbhängigkeitenLöschen">
        /// Entscheidet ob Abhängigkeiten z.b BriefeDokumente gelöscht werden sollen
        /// </param>
        public void Delete(bool AbhängigkeitenLöschen)
        {
            try
            {
                // Taking the lock first means the delete fails while another user is editing the
                // entry. The QueryEditmode call also reloads the fields.
                QueryEditmode();
                if (AbhängigkeitenLöschen == true)
                {
                    // Each linked letter document is deleted through its own Delete method. A null
                    // list is skipped.
                    List<int> objs = dbConn.getSingleColumn_Int32("SELECT BriefdokumentID FROM briefdokumente WHERE PosteintragID=" + ID.ToString());
                    if (objs != null)
                    {
                        foreach (int o in objs)
                        {
                            Briefdokument BriefEintrag = new Briefdokument(user, o);
                            BriefEintrag.Delete();
                        }
                    }
                }
                dbConn.DeleteRow("posteintraege", "PosteintragID=" + ID.ToString());
                // Marks the object as gone. Modified is cleared so no later Save is expected.
                IsDeleted = true;
                Modified = false;
            }
            catch
            {
                throw new ApplicationException(Sprachtools.Translate("Dieser Postbucheintrag kann nicht gelöscht werden da er bereits verwendet wird."));
            }
        }

        /// <summary>
        /// Releases the lock if one exists. A locker that is still null is ignored.
        /// </summary>
        public void LeaveEditmode()
        {
            if (rowVersionInfo != null)
            {
                rowVersionInfo.LeaveEditmode();
            }
        }

        /// <summary>
        /// Replaces every field with the stored values, including a fresh Postbuch, Anschrift and
        /// type lookups. It throws a translated ApplicationException when the row is missing.
        /// </summary>
        private void Load()
        {
            string query = "SELECT * FROM posteintraege WHERE PosteintragID=" + ID.ToString();

            using (IDataReaderEx reader = dbConn.getResultReaderEx(query))
            {
                if (!reader.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate("Der gesuchte Posteintrag konnte nicht gefunden werden."));
                }
                Postbuch = new Postbuch(user, reader.GetInt32("postbuchID"));
                Posttyp = Posttyp.GetByID(reader.GetInt32("ePosttyp"));
                Datum = DB_Connection.DBStringToZephirDate(reader.GetDateTime("dateDatum"));
                Dokumenttyp = reader.GetInt32("PostdokumenttypID");
                Adresstyp = PostAdresstyp.GetByID(reader.GetInt32("eAdresstyp"));
                Anschrift = new Anschrift(reader.GetNullsafeInt("AnschriftID"));
                Ansprechpartner = reader.GetString("aAnsprechpartner");
                Firma = reader.GetString("aFirma");
                IhrZeichen = reader.GetString("aIhrZeichen");
                UnserZeichen = reader.GetString("aUnserZeichen");
                Betreff = reader.GetString("aBetreff");
                Inhalt = reader.GetString("aInhalt");
                Bestätigt = reader.GetBoolean("bBestaetigt");
                Sichtbar = reader.GetBoolean("bSichtbar");
                Email = reader.GetString("aEmail");
                KontaktID = reader.GetNullsafeInt("KontaktID");
            }
        }
        /// <summary>
        /// Returns true only when the lock was obtained, and then reloads so edits start from the
        /// stored state. Returns false when the locker refuses without throwing.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowVersionInfo.QueryEditmode())
                {
                    this.Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException e)
            {
                // Lock conflicts are turned into a message naming the user who holds the lock,
                // taken from e.User.VollName.
                throw new ApplicationException(Sprachtools.Translate("Dieser Postbucheintrag kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", new object[] { e.User.VollName }));
            }

        }
        /// <summary>
        /// For an entry still marked new, the row reserved by the constructor is deleted. In every
        /// case the entry is marked unmodified and the lock is released.
        /// </summary>
        public void Reject()
        {
            if (IsNew == true)
            {
                Delete();
            }
            Modified = false;
            LeaveEditmode();
        }
        /// <summary>
        /// Writes all fields in one transaction. It requires non-null Postbuch and Posttyp, because
        /// both are dereferenced. On any error it rolls back and throws an ApplicationException
        /// that carries only the original message, leaving IsNew and Modified unchanged.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();

                Parameter Anschrift_ID = null;
                if (Anschrift == null)
                {
                    Anschrift_ID = new Parameter("AnschriftID", null);
                }
                else
                {
                    // The address is saved before the row update so that the ID written to
                    // AnschriftID is current.
                    Anschrift.Save();
                    Anschrift_ID = new Parameter("AnschriftID", Anschrift.ID);
                }
                Parameter adresstyp;
                // A missing address type falls back to Sonstige instead of failing.
                if (Adresstyp == null)
                {
                    adresstyp = new Parameter("eAdresstyp", PostAdresstyp.Sonstige.ID);
                }
                else
                {
                    adresstyp = new Parameter("eAdresstyp", Adresstyp.ID);
                }
                // Null strings are stored as empty strings, so the columns never receive null
                // text.
                Parameter[] parameters = new Parameter[] {
                    new Parameter("postbuchID", this.Postbuch.ID),
                    new Parameter("ePosttyp", this.Posttyp.ID),
                    new Parameter("dateDatum", this.Datum),
                    new Parameter("aAnsprechpartner", this.Ansprechpartner??""),
                    new Parameter("PostdokumenttypID", this.Dokumenttyp),
                    adresstyp,
                    new Parameter("aFirma", this.Firma??""),
                    new Parameter("aEmail", this.Email??""),
                    new Parameter("aIhrZeichen", this.IhrZeichen??""),
                    new Parameter("aUnserZeichen", this.UnserZeichen??""),
                    new Parameter("aBetreff", this.Betreff??""),
                    new Parameter("aInhalt", this.Inhalt??""),
                    new Parameter("bBestaetigt", this.Bestätigt),
                    Anschrift_ID,
                    new Parameter("bSichtbar",this.Sichtbar),
                    new Parameter("KontaktID", DB_Connection.NullsafeInt(KontaktID))
                };
                dbConn.UpdateValues("Posteintraege",
                        "PosteintragID=" + this.ID.ToString(),
                        parameters);
                // The row version is marked as modified inside the transaction, before the commit.
                rowVersionInfo.Modify();
                dbConn.Commit();
                IsNew = false;
                Modified = false;
            }
            catch (Exception cm)
            {
                dbConn.Rollback();
                throw new ApplicationException(cm.Message);
            }
        }

        public void SetModified()
        {
            this.Modified = true;
        }
        #endregion Publics
        #region Allgemeine Methoden
        /// <summary>
        /// Sollte die Ansprechpartner eine Adresstypenveränderung durchführen
        /// wird in den Posteinträgen die zu ihm gehören das Flag auf "Sonstiges umgeändert"
        /// </summary>
        /// <param name="Infos"></param>
        /// <returns></returns>
        public static bool AufManuellSetzen(List<PostbucheintragInfo> Infos)
        {
            if (Infos == null || Infos.Count == 0)
            {
                return true;
            }
            int SonsID = PostAdresstyp.Sonstige.ID;
            User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
                foreach (PostbucheintragInfo m in Infos)
                {
                    if (m.Adresstyp == PostAdresstyp.KundeInteressent ||
                        m.Adresstyp == PostAdresstyp.LieferantHersteller ||
                        m.Adresstyp == PostAdresstyp.Ansprechpartner)
                    {
                        // For partner-type entries, aFirma holds the partner ID, since the loaders
                        // below compare it to an ID. Here it is overwritten with the company name
                        // as text while the type becomes Sonstige.
                        User.Current.Datenbankverbindung.nonquery("UPDATE posteintraege SET eAdresstyp=" + SonsID.ToString() +
                            ",aFirma=" + DbTools.ValueToDBValue(m.FirmaName) + " WHERE PosteintragID=" + m.ID.ToString());
                        // The linked contact record is updated inside the same transaction as the
                        // row update.
                        WaWi.Geschäftspartner.MarketingModul.Kontakt.AufManuellSetzenNachPosteintrag(m);
                    }
                }
                User.Current.Datenbankverbindung.Commit();
            }
            catch
            {
                User.Current.Datenbankverbindung.Rollback();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Löscht Postbucheinträge samt ihren Abhängigkeiten
        /// </summary>
        public static bool Löschen(List<PostbucheintragInfo> Infos)
        {
            DocPfad pfad = new DocPfad(User.Current);
            User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
                foreach (PostbucheintragInfo m in Infos)
                {
                    WaWi.Geschäftspartner.MarketingModul.Kontakt.AufManuellSetzenNachPosteintrag(m);
                    Briefdokument.LöschenNachPosteintrag(m);
                    // The folder path is built with trailing backslashes trimmed from
                    // pfad.Postbuch before "\" and the ID are added. For ID 42 this gives Postbuch
                    // + "\42" whether or not Postbuch ends with a separator.
                    Dokumente.KillDid(m.ID, "postbuchdokumente",
                        pfad.Postbuch.Trim(new char[] { '\\' })
                        + "\\" + m.ID.ToString(), false);
                    User.Current.Datenbankverbindung.DeleteRow(
                        "posteintraege",
                        "PosteintragID=" + m.ID.ToString());
                }
                User.Current.Datenbankverbindung.Commit();
            }
            catch
            {
                User.Current.Datenbankverbindung.Rollback();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Lädt Postbucheinträge basierend auf einem Ansprechpartner
        /// </summary>
        /// <param name="Ansprechpartner"></param>
        /// <returns></returns>
        public static List<PostbucheintragInfo> LoadPostbucheintragInfos(WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner Ansprechpartner)
        {
            List<PostbucheintragInfo> Returner = new List<PostbucheintragInfo>();

            string query = "SELECT PosteintragID,aBetreff,dateDatum,KontaktID FROM posteintraege WHERE " +
                "aFirma=" + Ansprechpartner.ID.ToString() + " AND " +
                "eAdresstyp=" + PostAdresstyp.Ansprechpartner.ID.ToString();
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (reader.Read())
                {
                    DateTime dat;
                    // A date that cannot be read as a DateTime becomes DateTime.MinValue instead
                    // of aborting the whole list.
                    try
                    {
                        dat = reader.GetDateTime("dateDatum");
                    }
                    catch
                    {
                        dat = DateTime.MinValue;
                    }
                    Returner.Add(new PostbucheintragInfo(
                        reader.GetInt32("PosteintragID"),
                        reader.GetString("aBetreff"),
                        dat,
                        PostAdresstyp.Ansprechpartner,
                        Ansprechpartner.Firma == null ? "" : Ansprechpartner.Firma.FirmBez1,
                        Ansprechpartner.VollName,
                        reader.GetNullsafeInt("KontaktID")));
                }
            }
            return Returner;
        }

        /// <summary>
        /// Lädt aus der Datenbank die entsprechenden Metadaten zu den Postbucheinträgen
        /// </summary>
        /// <param name="Kunde">Kundenobjekt</param>
        /// <returns>Liste von Metadaten</returns>
        public static List<PostbucheintragInfo> LoadPostbucheintragInfos(WaWi.Geschäftspartner.Kunden Kunde, bool MitAnsprechpartnern)
        {
            List<PostbucheintragInfo> Returner = new List<PostbucheintragInfo>();
            string query = "SELECT PosteintragID,aBetreff,dateDatum,KontaktID FROM posteintraege WHERE " +
                "aFirma=" + Kunde.ID.ToString() + " AND " +
                "eAdresstyp=" + PostAdresstyp.KundeInteressent.ID.ToString();
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (reader.Read())
                {
                    DateTime dat;
                    try
                    {
                        dat = reader.GetDateTime("dateDatum");
                    }
                    catch
                    {
                        dat = DateTime.MinValue;
                    }
                    Returner.Add(new PostbucheintragInfo(
                        reader.GetInt32("PosteintragID"),
                        reader.GetString("aBetreff"),
                        dat,
                        PostAdresstyp.KundeInteressent,
                        Kunde.FirmBez1,
                        "",
                        reader.GetNullsafeInt("KontaktID")));
                }
            }
            // Uses the contact person overload, so those entries carry the type Ansprechpartner
            // rather than KundeInteressent.
            if (MitAnsprechpartnern == true)
            {
                foreach (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner Ansp in Kunde.Ansprechpartner)
                {
                    Returner.AddRange(LoadPostbucheintragInfos(Ansp));
                }
            }
            return Returner;
        }
        /// <summary>
        /// Lädt aus der Datenbank die entsprechenden Metadaten zu den Postbucheinträgen
        /// </summary>
        /// <param name="Lieferant">Lieferantsobjekt</param>
        /// <returns>Liste von Metadaten</returns>
        public static List<PostbucheintragInfo> LoadPostbucheintragInfos(WaWi.Geschäftspartner.Lieferant Lieferant, bool MitAnsprechpartnern)
        {
            List<PostbucheintragInfo> Returner = new List<PostbucheintragInfo>();
            string query = "SELECT PosteintragID,aBetreff,dateDatum,KontaktID FROM posteintraege WHERE " +
                "aFirma=" + Lieferant.ID.ToString() + " AND " +
                "eAdresstyp=" + PostAdresstyp.LieferantHersteller.ID.ToString();
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                while (reader.Read())
                {
                    DateTime dat;
                    try
                    {
                        dat = reader.GetDateTime("dateDatum");
                    }
                    catch
                    {
                        // Unreadable dates become DateTime.MinValue, the same as in the other
                        // loaders.
                        dat = DateTime.MinValue;
                    }
                    Returner.Add(new PostbucheintragInfo(
                        reader.GetInt32("PosteintragID"),
                        reader.GetString("aBetreff"),
                        dat,
                        PostAdresstyp.LieferantHersteller,
                        Lieferant.FirmBez1,
                        "",
                        reader.GetNullsafeInt("KontaktID")));
                }
            }
            if (MitAnsprechpartnern == true)
            {
                foreach (WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner Ansp in Lieferant.Ansprechpartner)
                {
                    Returner.AddRange(LoadPostbucheintragInfos(Ansp));
                }
            }
            return Returner;
        }
        #endregion Allgemeine Methoden
        #endregion Methoden
    }
}
