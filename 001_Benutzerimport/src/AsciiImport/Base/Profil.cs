/*
 * Profil is a stored import profile that holds its import scripts and the progress and log data of
 * an import run. The constructor taking an ID and an ImportModus sets Modus, then loads the
 * matching script IDs from the Skripte table, and stores any exception as GetFehlerCode 1 and its
 * message instead of throwing. The overrides of the base data class supply the table, the columns
 * to save and the mapping of read columns. During a run, callers go LogEintragAnlegen, update
 * AnzahlErfolgreich and AnzahlFehler, then LogEintragHinzu, LogSchreiben and finally LogSchließen.
 */
using DatabaseLibrary;
using System;
using System.Collections.Generic;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using Fenvito.Dal;

namespace AsciiImport.Base
{
    public class Profil : ZephirLockableDatenklasse
    {
        /// <summary>
        /// Read by LoadSkripte to filter the scripts, so it must be set before that call.
        /// </summary>
        public ImportModus Modus;
        ZephirDate erstellt = DateTime.MinValue;
        List<ImportSkript> skripte = new List<ImportSkript>();
        private LogFile logfile;
        private LogEintrag eintrag;
        private ImportSkript aktskript = null;
        private bool profilAusProfilDatei = false;
        private int erfolgreich = 0;
        private int fehler = 0;
        private int fehlercode = 0;
        /// <summary>
        /// Set only by the constructor taking an ID; after the copy or default constructor ProfilID
        /// stays 0, while the script copies get the base ID.
        /// </summary>
        private int id;
        private string beschreibung = "";
        private string fehlermeldung = "";
        private string logpfad = "";
        private string name = "";

        public Profil()
        {
        }

        public Profil(Profil Copy)
        {
            name = Copy.Name;
            // The copy gets today's date without a time. ProfilAusProfildatei and Modus are not
            // taken from Copy, so they keep false and the default value.
            erstellt = new ZephirDate(DateTime.Now.Date);
            beschreibung = Copy.Beschreibung;
            // Save runs before the loop, so the ID passed to each script copy is read after the
            // profile has been stored.
            Save();
            LeaveEditmode();
            for (int i = 0; i < Copy.Skripte.Count; i++)
            {
                ImportSkript Kopie = new ImportSkript(Copy.Skripte[i], ID);
                Kopie.LeaveEditmode();
            }
        }

        public Profil(int ID, ImportModus Modus) : base(ID)
        {
            this.Modus = Modus;
            id = ID;
            // Failures only set fehlercode to 1 and fehlermeldung, so callers must check
            // GetFehlerCode before using the profile.
            try
            {
                LoadSkripte();
            }
            catch (Exception ex)
            {
                fehlermeldung = ex.Message;
                fehlercode = 1;
            }
        }

        public LogEintrag AktuellerLogEintrag
        {
            get { return eintrag; }
        }

        public ZephirDate Erstellungsdatum
        {
            get { return erstellt; }
            set { erstellt = value; }
        }

        public List<ImportSkript> Skripte
        {
            get
            {
                if (skripte == null)
                    LoadSkripte();
                return skripte;
            }
        }

        public ImportSkript AktuellesSkript
        {
            get { return aktskript; }
            set { aktskript = value; }
        }

        /// <summary>
        /// Wird True, wenn das Profil aus einer *.pfl-Datei erzeugt wurde.
        /// </summary>
        public bool ProfilAusProfildatei
        {
            get { return profilAusProfilDatei; }
            set { profilAusProfilDatei = value; }
        }

        /// <summary>
        /// Anzahl der erfolgreich gelesenen Datensätze.
        /// </summary>
        public int AnzahlErfolgreich
        {
            get { return erfolgreich; }
            set { erfolgreich = value; }
        }

        /// <summary>
        /// Zahl der fehlerhaften Datensätze.
        /// </summary>
        public int AnzahlFehler
        {
            get { return fehler; }
            set { fehler = value; }
        }

        /// <summary>
        /// Anzahl der Importskripte.
        /// </summary>
        public int AnzahlImportSkripte
        {
            // Counts only the scripts loaded for the current Modus plus those added with
            // NeuesSkript.
            get { return skripte.Count; }
        }

        /// <summary>
        /// Wird auf ungleich 0 gesetzt, wenn beim Profilinit Fehler geworfen werden.
        /// </summary>
        public int GetFehlerCode
        {
            // 0 means no error. The constructor, GetSaveFields and LoadFields set it to 1 on an
            // exception, and nothing shown resets it.
            get { return fehlercode; }
        }

        public int ProfilID
        {
            get { return id; }
        }

        /// <summary>
        /// Beschreibung des Profils.
        /// </summary>
        public string Beschreibung
        {
            get { return beschreibung; }
            set { beschreibung = value; }
        }

        public string GetFehlerMeldung
        {
            get { return fehlermeldung; }
        }

        /// <summary>
        /// Liefert den Pfad zum aktuellen Log.
        /// </summary>
        public string LogPfad
        {
            get { return logpfad; }
            set { logpfad = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public void AktuellesSkriptNeuLadenDB(int ID)
        {
            // Unlike EinzelSkriptLaden, this does not set ProfilID on the loaded script.
            aktskript = new ImportSkript(ID);
        }

        protected override void CreateEntityParameter(EntityParams Parms)
        {
            Parms.Tabelle = Schema.Tables.Profile;
            Parms.EntityBezeichnung = "Profil";
            Parms.EntityGeschlecht = Geschlecht.Sächlich;
        }

        public void EinzelSkriptLaden(int ID)
        {
            aktskript = new ImportSkript(ID);
            aktskript.ProfilID = this.ID;
        }

        /// <summary>
        /// Here ID is a position in Skripte, not a database ID. An index outside the list throws
        /// ArgumentOutOfRangeException, and the return value is always 0.
        /// </summary>
        public int EinzelSkriptLaden_(int ID)
        {
            aktskript = Skripte[ID];
            return 0;
        }

        public void FortschrittReset()
        {
            // Zeroes the counters that LogEintragHinzu copies into the current log entry.
            fehler = 0;
            erfolgreich = 0;
        }

        protected override Parameter[] GetSaveFields()
        {
            // If building the array throws, null is returned and the error is recorded instead of
            // being thrown.
            try
            {
                return new Parameter[]
                {
                    new Parameter(Schema.Tables.Profile.aName, name),
                    new Parameter(Schema.Tables.Profile.dateDatum, erstellt),
                    new Parameter(Schema.Tables.Profile.aBeschreibung, beschreibung),
                    new Parameter(Schema.Tables.Profile.aBearbeiter, User.Current.Username),
                    new Parameter(Schema.Tables.Profile.bAusProfildatei, profilAusProfilDatei),
                };
            }
            catch (Exception ex)
            {
                fehlermeldung = ex.Message;
                fehlercode = 1;
                return null;
            }
        }

        protected override void LoadFields(IDataReaderEx RD)
        {
            try
            {
                name = RD.GetString(Schema.Tables.Profile.aName.ColumnName);
                // Only the date part is kept, so any time of day stored in the column is dropped.
                erstellt = RD.GetZephirDate(Schema.Tables.Profile.dateDatum.ColumnName).Date;
                beschreibung = RD.GetString(Schema.Tables.Profile.aBeschreibung.ColumnName);
                profilAusProfilDatei = RD.GetBoolean(Schema.Tables.Profile.bAusProfildatei.ColumnName);
            }
            catch (Exception ex)
            {
                fehlermeldung = ex.Message;
                fehlercode = 1;
            }
        }

        private void LoadSkripte()
        {
            string strasc = "";
            // stuecklisten limits aart to the two bill-of-material import types and preise to the
            // catalogue price type. Any other mode, automatik for example, adds no filter, so
            // every script of the profile is loaded.
            switch (Modus)
            {
                case ImportModus.stuecklisten:
                    strasc +=
                        " AND (aart = '" + (int)(EnumWrapper)ImportTyp.Katalogartikelstücklistenpositionen +
                        "' OR aart = '" + (int)(EnumWrapper)ImportTyp.Stücklistenpositionen + "')";
                    break;

                case ImportModus.preise:
                    strasc =
                        " AND aart = '" + (int)(EnumWrapper)ImportTyp.Katalogartikelpreise + "'";
                    break;
            }
            using (var RD = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT " + Schema.Tables.Skripte.SkriptID +
                " FROM " + Schema.Tables.Skripte.TableName +
                " WHERE " + Schema.Tables.Skripte.ProfilID.ColumnName + "=" + id + strasc))
            {
                // Rows are appended to skripte without clearing it first. Each ImportSkript is
                // built from its SkriptID and gets this profile's id.
                while (RD.Read())
                {
                    ImportSkript sk = new ImportSkript(RD.GetInt32(Schema.Tables.Skripte.SkriptID.ColumnName));
                    sk.ProfilID = id;
                    skripte.Add(sk);
                }
            }
        }

        /// <summary>
        /// Legt einen neuen LogEintrag an und öffnet bei Bedarf ein neues LogFile.
        /// </summary>
        public void LogEintragAnlegen()
        {
            // The first call opens a log file named after the profile and stores its path in
            // LogPfad. Later calls reuse that file until LogSchließen.
            if (logfile == null)
            {
                logfile = new LogFile();
                LogPfad = logfile.NeuesLogFile(name);
            }
            eintrag = new LogEintrag();
            eintrag.Mandant = User.Current.Mandant.Datenbank;
            eintrag.Startzeit = DateTime.Now.ToString();
        }

        /// <summary>
        /// Needs a prior LogEintragAnlegen and a set AktuellesSkript, otherwise eintrag, logfile or
        /// aktskript is null and a NullReferenceException follows. Calling it twice without a new
        /// entry adds the same entry object again.
        /// </summary>
        public void LogEintragHinzu()
        {
            eintrag.Fehler = fehler;
            eintrag.Erfolgreich = erfolgreich;
            eintrag.Transferdatei = aktskript.TransferdateiPfad;
            eintrag.Importtyp = aktskript.Importtyp.ToString();

            logfile.LogEinträge.Add(eintrag);
        }

        /// <summary>
        /// Schließt das LogFile am Ende des Importvorganges.
        /// </summary>
        public void LogSchließen()
        {
            if (logfile != null)
            {
                logfile.Schließen();
            }
            // Setting logfile to null makes the next LogEintragAnlegen open a fresh file. Calling
            // this with no log open does nothing else.
            logfile = null;
        }

        public void LogSchreiben()
        {
            // Throws a NullReferenceException if no log is open.
            logfile.LogSchreiben();
        }

        /// <summary>
        /// Löscht das Profil und sämtliche dazugehörigen Skripte.
        /// </summary>
        public void Löschen()
        {
            // Only scripts held in skripte are deleted, which in the stuecklisten and preise modes
            // is just the filtered subset.
            for (int i = 0; i < skripte.Count; i++)
            {
                skripte[i].Löschen();
            }
            Delete();
        }

        /// <summary>
        /// Erstellt ein neues Skript und setzt es als aktuelles Skript.
        /// </summary>
        public void NeuesSkript()
        {
            ImportSkript sk = new ImportSkript();
            sk.ProfilID = ID;
            // The new script becomes current and is part of the list, but it is stored only by its
            // own save logic.
            skripte.Add(sk);
            aktskript = sk;
        }

        public void SkriptLöschen(ImportSkript Löschen)
        {
            if (Löschen != null)
            {
                // Matches by ID, searching from the end, and removes only the first match found.
                for (int i = skripte.Count - 1; i >= 0; i--)
                {
                    if (skripte[i].ID == Löschen.ID)
                    {
                        skripte[i].Löschen();
                        skripte[i].Importtyp = null;
                        skripte.RemoveAt(i);
                        break;
                    }
                }
                // The argument itself is then deleted and its Importtyp cleared even if no list
                // entry matched. The current script is reset whichever script was current.
                Löschen.Löschen();
                Löschen.Importtyp = null;
                aktskript = null;
            }
        }

        public void Speichern()
        {
            Save();
        }

        /// <summary>
        /// Löscht die aus .pfl-Dateien erzeugten Profile aus der Datenbank.
        /// </summary>
        public static void ProfileAusProfildateienAusDBLöschen()
        {
            var K = User.Current.Datenbankverbindung.getSingleColumn_Raw(
                "Select PROFILID from profile where bAusProfildatei = 1");
            foreach (var var in K)
            {
                // Each value is parsed with int.Parse, so a non-integer value throws
                // FormatException. The automatik mode applies no script filter, so every script of
                // the profile is loaded and then deleted.
                Profil Prof = new Profil(int.Parse(var.ToString()), ImportModus.automatik);
                // Profiles whose loading recorded an error are skipped rather than deleted.
                if (Prof.GetFehlerCode == 0)
                    Prof.Löschen();
            }
        }
    }
}
