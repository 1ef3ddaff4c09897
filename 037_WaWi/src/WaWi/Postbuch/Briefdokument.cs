/*
 * Holds one letter as a row in the briefdokumente table and turns it into a Word document. Every
 * constructor except the (User, BriefID) one inserts a row at once and marks the object new and
 * modified; the (User, BriefID) one loads an existing row instead. Edits go through a
 * DataRowLocker on the same ID: QueryEditmode takes the lock and reloads, Save rewrites every
 * column in a transaction, and Reject removes a still-new row together with its mail entry before
 * leaving edit mode. ErstelleBriefdokumentInWord picks the recipient by address type, builds the
 * file from a template or blank, and stores copies in the mail-entry folder and the project
 * folder. The AddTo methods copy a file into a per-table document folder and register it through
 * DocControl.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ProjektModul;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using Personal = PersonalModul.Personal;
using Fenvito.Personen;
using PersonalModul.Leiharbeiter;
using SpecialControls = WindowsControlLibrary.SpecialControls;

namespace WaWi.Postbuch
{
    using Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner;

    public class Briefdokument : ILockableDatensatz, IBriefdokument
    {
        public User user;
        public DB_Connection dbConn;
        /// <summary>
        /// Written into BrieftypID on every insert and on every Save.
        /// </summary>
        public const int Brieftyp = 1;
        private bool isDeleted;
        private bool isNew;
        private bool isModified;
        private bool kontakte;
        public int AktPosteintragID;
        /// <summary>
        /// Which table this ID points into depends on adresstyp; ErstelleBriefdokumentInWord loads
        /// the matching person type with it.
        /// </summary>
        private int empfängerID;
        private int id;
        private int kontaktID;
        /// <summary>
        /// 0 means no template: the column gets it through NullsafeInt, and
        /// ErstelleBriefdokumentInWord then makes a blank document.
        /// </summary>
        private int vorlagenID;
        private ZephirDate erstellt;
        private ZephirDate geändert;
        private string betreff;
        private string empfänger;
        private string ihrZeichen;
        private string nummer;
        private string unserZeichen;
        private User bearbeiter;
        private BriefRechte recht;
        private PostAdresstyp adresstyp;
        private Projekt projekt;
        /// <summary>
        /// May be null: Load sets it to null when PosteintragID is 0, and AddToBriefeDocControl
        /// creates one on demand.
        /// </summary>
        private Postbucheintrag posteintrag;
        /// <summary>
        /// Keyed by id, so every constructor builds it only after id is known, either from the
        /// insert or from the argument.
        /// </summary>
        private DataRowLocker rowLocker;

        /// <summary>
        /// Uses the current user, so it also inserts a fresh row.
        /// </summary>
        public Briefdokument() : this(User.Current) { }

        /// <summary>
        /// Copies the content fields from Original but gets its own row, fresh timestamps and its
        /// own mail entry; the copy keeps the original's letter number instead of drawing a new
        /// running number.
        /// </summary>
        public Briefdokument(Briefdokument Original)
        {
            user = Original.user;
            dbConn = Original.dbConn;
            nummer = Original.nummer;
            empfängerID = Original.empfängerID;
            bearbeiter = Original.bearbeiter;
            recht = Original.recht;
            adresstyp = Original.adresstyp;
            projekt = Original.projekt;
            betreff = Original.betreff;
            unserZeichen = Original.unserZeichen;
            ihrZeichen = Original.ihrZeichen;
            vorlagenID = Original.vorlagenID;
            // dbConn must already be set here, because both timestamps come from the database
            // clock.
            erstellt = geändert = new ZephirDate(dbConn.GetDateTime());

            // InsertValues_ID returns the new key. posteintrag is still null at this point, so the
            // row starts without a mail entry link.
            id = dbConn.InsertValues_ID("briefdokumente",
                new Parameter("dateErstellt", erstellt),
                new Parameter("dateGeaendert", geändert),
                new Parameter("Nummer", nummer),
                new Parameter("eRecht", recht.ID),
                new Parameter("BrieftypID", Brieftyp),
                new Parameter("eAdresstyp", adresstyp.ID),
                new Parameter("EmpfaengerID", empfängerID),
                new Parameter("aBetreff", betreff),
                new Parameter("aUnserZeichen", unserZeichen),
                new Parameter("aIhrZeichen", ihrZeichen),
                new Parameter("KontaktID", kontaktID),
                new Parameter("bKontakte", kontakte),
                new Parameter("ProjektID", projekt),
                new Parameter("PosteintragID", posteintrag),
                new Parameter("VorlageID", DB_Connection.NullsafeInt(vorlagenID)),
                new Parameter("BearbeiterID", bearbeiter));

            // The mail entry is built once the insert has assigned this letter's ID, and is then
            // linked to the row.
            posteintrag = new Postbucheintrag(user, true, id, true);
            // Only PosteintragID is updated; every other column keeps the value from the insert.
            dbConn.UpdateValues("briefdokumente", "briefdokumentID = " + id, new Parameter[] { new Parameter("PosteintragID", posteintrag) });

            rowLocker = CreateRowVersionInfo();
            // Marking the object new lets Reject delete the row again if the letter is dropped.
            isNew = isModified = true;
        }

        /// <summary>
        /// Creates a fresh letter for the given user. The user is both the editor and the owner of
        /// the database connection.
        /// </summary>
        public Briefdokument(User User)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            erstellt = geändert = new ZephirDate(dbConn.GetDateTime());
            bearbeiter = User;
            recht = BriefRechte.PublicReadWrite;
            // The next running number is drawn from the nummer column of briefdokumente.
            var ln = new WindowsControlLibrary.LaufendeNummern.LaufendeNummer(dbConn, true,"briefdokumente","nummer", false);
            nummer = ln.Nummer;
            // Subject and both reference fields start as empty strings. Recipient and contact IDs
            // stay 0, and project and mail entry stay null until they are set.
            betreff = unserZeichen = ihrZeichen = "";
            // Sonstige is the default address type. ErstelleBriefdokumentInWord treats it as a
            // free-form contact.
            adresstyp = PostAdresstyp.Sonstige;

            id = dbConn.InsertValues_ID("briefdokumente",
                new Parameter("dateErstellt", erstellt),
                new Parameter("dateGeaendert", geändert),
                new Parameter("Nummer", nummer),
                new Parameter("eRecht", recht.ID),
                new Parameter("BrieftypID", Brieftyp),
                new Parameter("eAdresstyp", adresstyp.ID),
                new Parameter("EmpfaengerID", empfängerID),
                new Parameter("aBetreff", betreff),
                new Parameter("aUnserZeichen", unserZeichen),
                new Parameter("aIhrZeichen", ihrZeichen),
                new Parameter("KontaktID", kontaktID),
                new Parameter("bKontakte", kontakte),
                new Parameter("ProjektID", projekt),
                new Parameter("PosteintragID", posteintrag),
                new Parameter("VorlageID", DB_Connection.NullsafeInt(vorlagenID)),
                new Parameter("BearbeiterID", bearbeiter));

            rowLocker = CreateRowVersionInfo();
            isNew = isModified = true;
        }

        /// <summary>
        /// Same as the User constructor, except an existing mail entry is loaded by
        /// AktPosteintragID first. Its reference therefore goes straight into the inserted row's
        /// PosteintragID.
        /// </summary>
        public Briefdokument(Int32 AktPosteintragID, User User)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            erstellt = geändert = new ZephirDate(dbConn.GetDateTime());
            bearbeiter = User;
            posteintrag = new Postbucheintrag(User, AktPosteintragID);
            recht = BriefRechte.PublicReadWrite;
            var ln = new WindowsControlLibrary.LaufendeNummern.LaufendeNummer(dbConn, true, "briefdokumente", "nummer", false);
            nummer = ln.Nummer;
            betreff = unserZeichen = ihrZeichen = "";
            adresstyp = PostAdresstyp.Sonstige;

            id = dbConn.InsertValues_ID("briefdokumente",
                new Parameter("dateErstellt", erstellt),
                new Parameter("dateGeaendert", geändert),
                new Parameter("Nummer", nummer),
                new Parameter("eRecht", recht.ID),
                new Parameter("BrieftypID", Brieftyp),
                new Parameter("eAdresstyp", adresstyp.ID),
                new Parameter("EmpfaengerID", empfängerID),
                new Parameter("aBetreff", betreff),
                new Parameter("aUnserZeichen", unserZeichen),
                new Parameter("aIhrZeichen", ihrZeichen),
                new Parameter("KontaktID", kontaktID),
                new Parameter("bKontakte", kontakte),
                new Parameter("ProjektID", projekt),
                new Parameter("PosteintragID", posteintrag),
                new Parameter("VorlageID", DB_Connection.NullsafeInt(vorlagenID)),
                new Parameter("BearbeiterID", bearbeiter));
            // The locker is created after the insert so that it is keyed by the new ID.
            rowLocker = CreateRowVersionInfo();
            isNew = isModified = true;
        }

        /// <summary>
        /// Konstruktor um einen Brief zu ändern.
        /// </summary>
        public Briefdokument(User User, Int32 BriefID)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
            id = BriefID;
            // The locker exists before Load runs. Load throws ApplicationException if no row has
            // this ID. isNew and isModified stay false for a loaded letter.
            rowLocker = CreateRowVersionInfo();
            Load();
        }

        public Projekt Projekt
        {
            get { return projekt; }
            set { projekt = value; }
        }
        public PostAdresstyp Adresstyp
        {
            get { return adresstyp; }
            set { adresstyp = value; }
        }
        /// <summary>Datum, wann dieses Datenbankobjekt erstellt wurde.</summary>
        public ZephirDate Erstellt { get { return erstellt; } }
        /// <summary>Das letzte Datum, an dem die Datenbankzeile geändert wurde.</summary>
        public ZephirDate Geändert { get { return geändert; } }

        /// <summary>Verweis auf den Benutzer, der diese Datenbankzeile erstellt hat.</summary>
        public User Bearbeiter { get { return bearbeiter; } set { bearbeiter = value; } }

        public BriefRechte Recht { get { return recht; } set { recht = value; } }

        public Postbucheintrag PostbuchEintrag { get { return posteintrag; } set { posteintrag = value; } }

        /// <summary>
        /// Save reads this to decide whether it must acquire the lock itself.
        /// </summary>
        public bool Editiermodus { get { return rowLocker.Editiermodus; } }

        public bool InKontakte { get { return kontakte; } set { kontakte = value; } }

        public bool InPostbuch
        {
            get
            {
                // Reads the link from the database on every call, not from the posteintrag field,
                // so unsaved changes to PostbuchEintrag have no effect here.
                var postID = dbConn.gettext("select PosteintragID from briefdokumente where BriefdokumentID=" + id);
                // A NULL or empty PosteintragID means the letter is not in the mail book.
                if (String.IsNullOrEmpty(postID)) return false;
                using (var reader = dbConn.getResultReaderEx("select bSichtbar from Posteintraege where PosteintragID=" + postID))
                {
                    // The result is true only when the linked entry exists and its bSichtbar flag
                    // is set. An entry ID missing from Posteintraege falls through to false.
                    if (reader.Read()) return reader.GetBoolean("bSichtbar");
                }
                return false;
            }
        }

        public bool IsDeleted { get { return isDeleted; } }

        public bool IsNew { get { return isNew; } set { isNew = value; } }

        public bool Modified { get { return isModified; } }

        public Int32 EmpfängerID { get { return empfängerID; } set { empfängerID = value; } }

        public Int32 ID { get { return id; } }

        public Int32 KontaktID { get { return kontaktID; } set { kontaktID = value; } }

        public Int32 VorlageID { get { return vorlagenID; } set { vorlagenID = value; } }

        public String Betreff { get { return betreff; } set { betreff = value; } }

        public String Briefnummer { get { return nummer; } set { nummer = value; } }

        public String Empfänger { get { return empfänger; } set { empfänger = value; } }

        public String IhrZeichen { get { return ihrZeichen; } set { ihrZeichen = value; } }

        public String UnserZeichen { get { return unserZeichen; } set { unserZeichen = value; } }

        /// <summary>
        /// Copies FileName into the mail entry's Postbuch folder as Brief_yyyy-MM-dd-HH-mm-ss plus
        /// the source extension, registers it in postbuchdokumente, and returns the stored path.
        /// Any failure is rethrown as ApplicationException carrying the original message.
        /// </summary>
        public string AddToBriefeDocControl(string FileName)
        {
            string saveto = null;
            try
            {
                // Creates a mail entry if none is attached. The row's PosteintragID column is only
                // written by the next Save, which includes posteintrag in its parameters.
                if (PostbuchEintrag == null) PostbuchEintrag = new Postbucheintrag(WindowsControlLibrary.Benutzerverwaltung.User.Current, true, id, true);

                using (var dokumentenVerwaltung = new SpecialControls.Dokumentenverwaltung.DocControl())
                {
                    var pfad = new SpecialControls.Dokumentenverwaltung.DocPfad(WindowsControlLibrary.Benutzerverwaltung.User.Current);
                    DateTime t = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
                    // The name has one-second resolution from the server clock, and File.Copy does
                    // not overwrite. A second call within the same second for the same entry
                    // therefore throws and surfaces as ApplicationException.
                    saveto = pfad.Postbuch + PostbuchEintrag.ID.ToString() + @"\Brief_" + t.ToString("yyyy-MM-dd-HH-mm-ss") + Path.GetExtension(FileName);
                    dokumentenVerwaltung.Initialize("postbuchdokumente", PostbuchEintrag.ID, pfad.Postbuch);

                    dokumentenVerwaltung.Dokumente = new SpecialControls.Dokumentenverwaltung.Dokumente("postbuchdokumente", PostbuchEintrag.ID);
                    // CreateDirectory does nothing if the folder already exists, so repeated calls
                    // are fine.
                    Directory.CreateDirectory(pfad.Postbuch + PostbuchEintrag.ID);
                    File.Copy(FileName, saveto);
                    dokumentenVerwaltung.Dokumente.ZielVerzeichnis = PostbuchEintrag.ID.ToString();
                    // Dokumente is pointed at the copied target, not at the source file, before
                    // its file information is collected and the folder table is added.
                    dokumentenVerwaltung.Dokumente.Pfad = saveto;
                    dokumentenVerwaltung.Dokumente.SetFileInformations();
                    dokumentenVerwaltung.DocDataTable = dokumentenVerwaltung.Dokumente.SetDataTable(pfad.Postbuch + PostbuchEintrag.ID);
                    dokumentenVerwaltung.Dokumente.Add(dokumentenVerwaltung.DocDataTable);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            return saveto;
        }

        /// <summary>
        /// Files a copy of the letter with the recipient's own documents. Dispatch uses exact
        /// runtime type equality, so subclasses match no branch and return silently, as any
        /// unlisted type does. A null Empfänger throws on GetType.
        /// </summary>
        public void AddToEmpfänger(string FileName, object Empfänger)
        {
            string table, directory;
            var pfad = new SpecialControls.Dokumentenverwaltung.DocPfad(this.user);
            // This local shadows the id field. It defaults to the recipient ID; only the
            // Ansprechpartner branch replaces it with the company's ID.
            int id = empfängerID;

            if (Empfänger.GetType() == typeof(Personal))
            {
                table = "personaldokumente";
                directory = pfad.Personal;
            }
            else if (Empfänger.GetType() == typeof(Leiharbeiter))
            {
                table = "leiharbeiterdokumente";
                directory = pfad.Leihpersonal;
            }
            else if (Empfänger.GetType() == typeof(Ansprechpartner))
            {
                table = "kundendokumente";
                // A contact person without a company has no folder to file into, so nothing is
                // stored.
                if (((Ansprechpartner)Empfänger).Firma != null)
                {
                    // Companies of type Kunde go to the customer folder. Every other company type
                    // goes to the supplier folder, while the table stays kundendokumente.
                    directory = ((Ansprechpartner)Empfänger).Firma.Typ == GeschäftspartnerTyp.Kunde ? pfad.Kunde : pfad.Lieferanten;
                    id = ((Ansprechpartner)Empfänger).Firma.ID;
                }
                else
                {
                    return;
                }
            }
            else if (Empfänger.GetType() == typeof(Kunden))
            {
                table = "kundendokumente";
                directory = pfad.Kunde;
            }
            else if (Empfänger.GetType() == typeof(Lieferant))
            {
                table = "kundendokumente";
                directory = pfad.Lieferanten;
            }
            else
            {
                return;
            }

            // An ID of 0 means there is no saved recipient to attach to, so nothing is copied.
            if (id == 0)
                return;

            using (var dokumentenVerwaltung = new SpecialControls.Dokumentenverwaltung.DocControl())
            {
                dokumentenVerwaltung.Initialize(table, id, directory);
                dokumentenVerwaltung.Dokumente = new SpecialControls.Dokumentenverwaltung.Dokumente(table, id);

                var targetDir = directory + id.ToString();
                var targetFile = targetDir + @"\" + Path.GetFileName(FileName);

                //Datei bereits vorhanden?
                if (File.Exists(targetFile))
                {
                    // On a name clash a server-time suffix is added before the extension, for
                    // example Brief.docx becomes Brief_yyyy-MM-dd-HH-mm-ss.docx. A clash within
                    // the same second would still throw in File.Copy.
                    DateTime t = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
                    targetFile = targetDir + @"\" + Path.GetFileNameWithoutExtension(targetFile) + "_" + t.ToString("yyyy-MM-dd-HH-mm-ss") + Path.GetExtension(targetFile);
                }

                //Datei kopieren und in die Datenbank eintragen
                File.Copy(FileName, targetFile);
                dokumentenVerwaltung.Dokumente.ZielVerzeichnis = id.ToString();
                dokumentenVerwaltung.Dokumente.Pfad = targetFile;
                dokumentenVerwaltung.Dokumente.SetFileInformations();
                dokumentenVerwaltung.DocDataTable = dokumentenVerwaltung.Dokumente.SetDataTable(targetDir);
                dokumentenVerwaltung.Dokumente.Add(dokumentenVerwaltung.DocDataTable);

            }
        }

        /// <summary>
        /// Creates and saves a marketing contact of type Brief for the recipient. The contact class
        /// is loaded by name from the WaWi assembly and used through IKontakt; if it cannot be
        /// created, or the recipient type is not handled, an ApplicationException is thrown.
        /// </summary>
        public void AddToKontaktEinzelkunde(Object Empfänger, string Betreff, string Bemerkungen, int PbeID)
        {
            var Kon = (IKontakt)WindowsControlLibrary.Interfaces.ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.WaWi, "WaWi.Geschäftspartner.MarketingModul.Kontakt");
            if (Kon == null)
                throw new ApplicationException(Sprachtools.Translate("Der Brief kann nicht in Kontakte übernommen werden."));

            if (Empfänger == null)
            {
                // A null recipient still produces a contact, just with no participant.
                Kon.TeilnehmerTyp = TeilnehmerTyp.Kein;
                Kon.TeilnehmerID = 0;
            }
            else if (Empfänger.GetType() == typeof(Kunden))
            {
                Kon.TeilnehmerID = ((Kunden)Empfänger).ID;
                Kon.TeilnehmerTyp = TeilnehmerTyp.KundeInteressent;
                // When a company has contact persons, the first one in its list becomes AnspID;
                // otherwise AnspID is 0.
                if (((Kunden)Empfänger).Ansprechpartner.Count != 0)
                {
                    Kon.AnspID = ((Kunden)Empfänger).Ansprechpartner[0].ID;
                }
                else
                {
                    Kon.AnspID = 0;
                }
            }
            else if (Empfänger.GetType() == typeof(Lieferant))
            {
                Kon.TeilnehmerID = ((Lieferant)Empfänger).ID;
                Kon.TeilnehmerTyp = TeilnehmerTyp.LieferantHersteller;
                if (((Lieferant)Empfänger).Ansprechpartner.Count != 0)
                {
                    Kon.AnspID = ((Lieferant)Empfänger).Ansprechpartner[0].ID;
                }
                else
                {
                    Kon.AnspID = 0;
                }
            }
            else if (Empfänger.GetType() == typeof(Geschäftspartner))
            {
                Kon.TeilnehmerID = ((Geschäftspartner)Empfänger).ID;
                // A Geschäftspartner whose Typ is neither Kunde nor Lieferant gets only
                // TeilnehmerID. TeilnehmerTyp and AnspID keep the contact's initial values.
                if (((Geschäftspartner)Empfänger).Typ == GeschäftspartnerTyp.Kunde)
                {
                    Kon.TeilnehmerTyp = TeilnehmerTyp.KundeInteressent;
                    if (((Geschäftspartner)Empfänger).Ansprechpartner.Count != 0)
                    {
                        Kon.AnspID = ((Geschäftspartner)Empfänger).Ansprechpartner[0].ID;
                    }
                    else
                    {
                        Kon.AnspID = 0;
                    }
                }
                else if (((Geschäftspartner)Empfänger).Typ == GeschäftspartnerTyp.Lieferant)
                {
                    Kon.TeilnehmerTyp = TeilnehmerTyp.LieferantHersteller;
                    if (((Geschäftspartner)Empfänger).Ansprechpartner.Count != 0)
                    {
                        Kon.AnspID = ((Geschäftspartner)Empfänger).Ansprechpartner[0].ID;
                    }
                    else
                    {
                        Kon.AnspID = 0;
                    }
                }
            }
            else if (Empfänger.GetType() == typeof(Ansprechpartner))
            {
                // For a contact person, the participant is the contact's company and is always
                // typed KundeInteressent, while the person becomes AnspID.
                Kon.TeilnehmerID = ((Ansprechpartner)Empfänger).Firma.ID;
                Kon.TeilnehmerTyp = TeilnehmerTyp.KundeInteressent;
                Kon.AnspID = ((Ansprechpartner)Empfänger).ID;
            }
            else if (Empfänger.GetType() == typeof(Leiharbeiter))
            {
                Kon.TeilnehmerID = ((Leiharbeiter)Empfänger).ID;
                Kon.TeilnehmerTyp = TeilnehmerTyp.Leiharbeiter;
                // For temporary workers and staff, AnspID is set to the person's own ID.
                Kon.AnspID = ((Leiharbeiter)Empfänger).ID;
            }
            else if (Empfänger.GetType() == typeof(Personal))
            {
                Kon.TeilnehmerID = ((Personal)Empfänger).ID;
                Kon.TeilnehmerTyp = TeilnehmerTyp.PersonalBewerber;
                Kon.AnspID = ((Personal)Empfänger).ID;
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Der Brief kann nicht in Kontakte übernommen werden."));
            }
            // A PbeID of 0 leaves the contact's PosteintragID untouched.
            if (PbeID != 0)
                Kon.PosteintragID = PbeID;
            Kon.Betreff = Betreff;
            Kon.Bemerkungen = Bemerkungen;
            Kon.Kontaktart = "Brief";
            Kon.Save();
        }


        /// <summary>
        /// Same copy-and-register steps as AddToEmpfänger, but into postbuchdokumente under the
        /// mail entry's folder. posteintrag must be set here, and an entry ID of 0 skips the copy.
        /// </summary>
        void AddToPostbuch(string FileName)
        {
            var id = posteintrag.ID;
            if (id == 0)
                return;

            using (var dokumentenVerwaltung = new SpecialControls.Dokumentenverwaltung.DocControl())
            {
                var pfad = new SpecialControls.Dokumentenverwaltung.DocPfad(this.user);
                dokumentenVerwaltung.Initialize("postbuchdokumente", id, pfad.Postbuch);
                dokumentenVerwaltung.Dokumente = new SpecialControls.Dokumentenverwaltung.Dokumente("postbuchdokumente", id);

                string targetDir = pfad.Postbuch + id.ToString();
                string targetFile = targetDir + @"\" + Path.GetFileName(FileName);

                //Datei bereits vorhanden?
                if (File.Exists(targetFile))
                {
                    DateTime t = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
                    targetFile = targetDir + @"\" + Path.GetFileNameWithoutExtension(targetFile) + "_" + t.ToString("yyyy-MM-dd-HH-mm-ss") + Path.GetExtension(targetFile);
                }

                //Datei kopieren und in die Datenbank eintragen
                File.Copy(FileName, targetFile);
                dokumentenVerwaltung.Dokumente.ZielVerzeichnis = id.ToString();
                dokumentenVerwaltung.Dokumente.Pfad = targetFile;
                dokumentenVerwaltung.Dokumente.SetFileInformations();
                dokumentenVerwaltung.DocDataTable = dokumentenVerwaltung.Dokumente.SetDataTable(targetDir);
                dokumentenVerwaltung.Dokumente.Add(dokumentenVerwaltung.DocDataTable);
            }
        }

        /// <summary>
        /// Files the letter with its project in projektdokumente. It does nothing when no project
        /// is set or the project ID is 0.
        /// </summary>
        private void AddToProjekteDocControl(string FileName)
        {
            if (projekt == null)
                return;

            int id = projekt.ID;
            if (id == 0)
                return;

            using (var dokumentenVerwaltung = new SpecialControls.Dokumentenverwaltung.DocControl())
            {
                var pfad = new SpecialControls.Dokumentenverwaltung.DocPfad(this.user);
                dokumentenVerwaltung.Initialize("projektdokumente", id, pfad.Projekte);
                dokumentenVerwaltung.Dokumente = new SpecialControls.Dokumentenverwaltung.Dokumente("projektdokumente", id);

                // The target is the project folder followed by the project ID, for example
                // Projekte + "42" for project 42; clashing names get the timestamp suffix below.
                string targetDir = pfad.Projekte + id.ToString();
                string targetFile = targetDir + @"\" + Path.GetFileName(FileName);

                //Datei bereits vorhanden?
                if (File.Exists(targetFile))
                {
                    DateTime t = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
                    targetFile = targetDir + @"\" + Path.GetFileNameWithoutExtension(targetFile) + "_" + t.ToString("yyyy-MM-dd-HH-mm-ss") + Path.GetExtension(targetFile);
                }

                //Datei kopieren und in die Datenbank eintragen
                File.Copy(FileName, targetFile);
                dokumentenVerwaltung.Dokumente.ZielVerzeichnis = id.ToString();
                dokumentenVerwaltung.Dokumente.Pfad = targetFile;
                dokumentenVerwaltung.Dokumente.SetFileInformations();
                dokumentenVerwaltung.DocDataTable = dokumentenVerwaltung.Dokumente.SetDataTable(targetDir);
                dokumentenVerwaltung.Dokumente.Add(dokumentenVerwaltung.DocDataTable);
            }
        }

        /// <summary>
        /// Builds a locker for the current id, which is why callers invoke it only after id is
        /// assigned.
        /// </summary>
        DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(user, "briefdokumente", "briefdokumentID", id);
        }

        /// <summary>
        /// Removes only the letter row. The mail entry and any copied files stay, which is why
        /// Reject deletes the entry separately. Errors are rethrown as ApplicationException.
        /// </summary>
        public void Delete()
        {
            try
            {
                dbConn.DeleteRow("briefdokumente", "BriefdokumentID=" + id);
                isDeleted = true;
                isModified = false;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Builds the recipient from adresstyp and empfängerID, creates a temporary Word file from
        /// the template or a blank document, and stores it through AddToBriefeDocControl, which
        /// also adds it to the project. Returns the stored path, or an empty string when no file
        /// was produced.
        /// </summary>
        public string ErstelleBriefdokumentInWord(bool Anzeigen)
        {
            IPerson Person = null;
            if (adresstyp == PostAdresstyp.Ansprechpartner)
            {
                Person = new Ansprechpartner(user, empfängerID);
            }
            else if (adresstyp == PostAdresstyp.KundeInteressent)
            {
                Person = new Kunden(empfängerID);
            }
            else if (adresstyp == PostAdresstyp.Leiharbeiter)
            {
                Person = new Leiharbeiter(empfängerID);
            }
            else if (adresstyp == PostAdresstyp.LieferantHersteller)
            {
                Person = new Lieferant(empfängerID);
            }
            else if (adresstyp == PostAdresstyp.Personal)
            {
                Person = new PersonalModul.Personal(empfängerID);
            }
            else if (adresstyp == PostAdresstyp.Sonstige)
            {
                // For Sonstige the stored recipient is read as a contact, and its first company
                // line is turned into a personal name so the letter is addressed to a person.
                var P = new Ansprechpartner(user, EmpfängerID);
                if (String.IsNullOrEmpty(P.FirmBez1))
                {
                    P.Nachname = "";
                }
                else
                {
                    string d = P.FirmBez1.Trim();
                    // The split happens at the last space: "Alpha Beta Gamma" gives Vorname "Alpha
                    // Beta" and Nachname "Gamma". A single word "Alpha" becomes only Nachname, and
                    // an empty line gives Nachname "".
                    int i = d.LastIndexOf(' ');
                    if (i > -1)
                    {
                        P.Vorname = d.Substring(0, i);
                        // Adding 1 to i skips the space itself, so Nachname does not start with a
                        // blank.
                        P.Nachname = d.Substring(i += 1);
                    }
                    else
                    {
                        P.Nachname = d;
                    }
                }
                // The company fields are cleared afterwards so the address block shows only the
                // derived name.
                P.FirmBez1 = "";
                P.Firma = null;
                Person = P;
            }
            else
            {
                // Any other address type has no recipient mapping and aborts the letter.
                throw new ApplicationException(Sprachtools.Translate("Der Brief kann nicht erstellt werden, da der Empfänger nicht gefunden wurde."));
            }
            List<IPerson> l = new List<IPerson>();
            l.Add(Person);

            string tempFilename = "";
            // With a template, a one-recipient serial letter is filled with subject and both
            // references. Without one, an empty document is created.
            if (vorlagenID != 0)
            {
                tempFilename = Post.ErstelleSerienbriefInDatei(null, new Vorlage(user,vorlagenID), l, Betreff, ihrZeichen, unserZeichen);
            }
            else
            {
                tempFilename = Post.LeeresDokumentErstellen();
            }
            string saveto = "";
            // A null temp file skips storing, so saveto stays "" and that is what gets returned
            // and opened.
            if (tempFilename != null)
            {
                saveto = AddToBriefeDocControl(tempFilename);
                if (saveto != null)
                    AddToProjekteDocControl(saveto);
            }
            // The temporary file is removed once its copy has been stored; the stored copy is the
            // one that is opened.
            if (tempFilename != null && File.Exists(tempFilename)) File.Delete(tempFilename);

            if (Anzeigen)
            {
                // Opens the stored copy. When storing failed earlier, an exception has already
                // left this method.
                Post.OpenWorddocument(null, saveto);
            }
            return saveto;
        }

        public void LeaveEditmode()
        {
            // The null check allows calls on an object whose locker was never created.
            if (rowLocker != null) rowLocker.LeaveEditmode();
        }

        /// <summary>
        /// Refreshes every field from the row. When ProjektID or BearbeiterID is NULL, the current
        /// projekt or bearbeiter value is kept rather than cleared.
        /// </summary>
        void Load()
        {
            string sql = "SELECT * FROM briefdokumente WHERE briefdokumentID = " + id;
            using (var reader = dbConn.getResultReaderEx(sql))
            {
                // A missing row is reported as ApplicationException before any field is changed.
                if (!reader.Read()) throw new ApplicationException(Sprachtools.Translate("Der gesuchte Datenbankeintrag konnte nicht gefunden werden."));
                erstellt = DB_Connection.DBStringToZephirDate(reader.GetDateTime("dateErstellt"));
                geändert = DB_Connection.DBStringToZephirDate(reader.GetDateTime("dateGeaendert"));
                nummer = reader.GetString("Nummer");
                recht = BriefRechte.GetByID(reader.GetNullsafeInt("eRecht"));
                empfängerID = reader.GetNullsafeInt("EmpfaengerID");
                betreff = reader.GetString("aBetreff");
                unserZeichen = reader.GetString("aUnserZeichen");
                ihrZeichen = reader.GetString("aIhrZeichen");
                adresstyp = PostAdresstyp.GetByID(reader.GetNullsafeInt("eAdresstyp"));
                kontaktID = reader.GetNullsafeInt("KontaktID");
                kontakte = reader.GetBoolean("bKontakte");
                vorlagenID = reader.GetNullsafeInt("VorlageID");
                // A PosteintragID of 0 or NULL leaves no mail entry. Otherwise the entry is loaded
                // fresh, replacing any attached instance.
                posteintrag = reader.GetNullsafeInt("PosteintragID") == 0 ? null : new Postbucheintrag(user, reader.GetNullsafeInt("PosteintragID"));
                if (!reader.IsDBNull("ProjektID"))
                {
                    projekt = new Projekt(reader.GetInt32("ProjektID"));
                }
                if (!reader.IsDBNull("BearbeiterID"))
                {
                    bearbeiter = new User(user, reader.GetNullsafeInt("BearbeiterID"));
                }
            }
        }

        /// <summary>Aktiviert den Editiermodus, um NUR von diesem Benutzer bearbeitet werden zu können.</summary>
        public bool QueryEditmode()
        {
            // Once the lock is granted, the row is reloaded so editing starts from the latest
            // database state. A refused lock returns false, and a lock held by another user
            // becomes ApplicationException naming that user.
            try
            {
                if (rowLocker.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Dieses Briefdokument kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird", ex.User.VollName));
            }
        }

        /// <summary>
        /// For a letter that was never saved, the row and then its mail entry are deleted. In every
        /// case the modified flag is cleared and the lock is released.
        /// </summary>
        public void Reject()
        {
            if (IsNew)
            {
                Delete();
                if (posteintrag != null) { posteintrag.Delete(); }
            }
            isModified = false;
            LeaveEditmode();
        }
        /// <summary>Änderungen in die Datenbank schreiben</summary>
        public void Save()
        {
            try
            {
                // The lock check, timestamp and update all run inside one transaction. The lock is
                // taken here when the caller has not entered edit mode.
                dbConn.BeginTransaction();
                if (!Editiermodus) rowLocker.QueryEditmode();
                geändert = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());

                // Every column is rewritten, not just changed ones. Project, mail entry and editor
                // are passed as objects, as in the inserts.
                Parameter[] para = new Parameter[]{
                        new Parameter("dateErstellt", erstellt),
                        new Parameter("dateGeaendert", geändert),
                        new Parameter("Nummer",nummer),
                        new Parameter("eRecht",recht.ID),
                        new Parameter("BrieftypID",Brieftyp),
                        new Parameter("eAdresstyp",adresstyp.ID),
                        new Parameter("EmpfaengerID",empfängerID),
                        new Parameter("aBetreff", betreff),
                        new Parameter("aUnserZeichen", unserZeichen),
                        new Parameter("aIhrZeichen", ihrZeichen),
                        new Parameter("KontaktID",kontaktID),
                        new Parameter("bKontakte",kontakte),
                        new Parameter("ProjektID",projekt),
                        new Parameter("PosteintragID",posteintrag),
                        new Parameter("VorlageID",DB_Connection.NullsafeInt(vorlagenID)),
                        new Parameter("BearbeiterID", bearbeiter)};
                dbConn.UpdateValues("briefdokumente", "briefdokumentID = " + id, para);

                rowLocker.Modify();
                dbConn.Commit();
                // The flags are reset only after Commit succeeds. On any failure the transaction
                // is rolled back, the flags keep their values, and the message is rethrown as
                // ApplicationException.
                isNew = isModified = false;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        public void SetModified()
        {
            // Lets callers flag edits, since the property setters leave isModified untouched.
            isModified = true;
        }

        /// <summary>
        /// Löscht alle Briefdokumente, die dem Posteintrag zugeordnet sind.
        /// </summary>
        public static void LöschenNachPosteintrag(PostbucheintragInfo Info)
        {
            // Uses the current user's connection and removes only rows. Files already copied into
            // document folders stay in place.
            User.Current.Datenbankverbindung.nonquery("DELETE FROM briefdokumente WHERE PosteintragID=" + Info.ID);
        }
    }
}
