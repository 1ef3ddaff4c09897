/*
 * Represents a tool resource stored in four linked rows: a RessourcenHeader row with number, name,
 * matchcode, status, type and work area, a RessourcenDetailDatensatz row with validity, costs and
 * cost centre, a Wartungsdaten row, and the Werkzeug row, which holds the IDs of the other three.
 * An optional image is kept in Werkzeug_Bild. The creating constructors insert all four rows in
 * one transaction, while the loading constructors and Load read them back with one join. Editing
 * follows a fixed order: QueryEditmode locks the header row and reloads, property setters record
 * history, then Save writes everything or Reject discards it. Static helpers keep a tool in step
 * with the base article linked to it.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using AnlagenBuchhaltung.AnlagenGüter;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Kostenstelle;
using PPS.Betriebsmittel;
using PPS.Konstanten;
using PPS.Planung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
using CallaTia;
using PPS.Ressourcen.Meldungen;
using PPS.Ressourcen.Maschinen;
using PPS.Organisationseinheiten;
using PPS.Werkzeugartikel;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Enumerations;

namespace PPS.Ressourcen.Werkzeug
{
    /// <summary>
    /// Diese Klasse stellt ein Werkzeug dar.
    /// </summary>
    public partial class Werkzeug : AbstractDetaildatensatz, IRessourcenInterface, ITechnologiePositionInterface, IMeldung, IKostenRessource
    {
        #region Felder
        /// <summary>
        /// Current user at construction time; its connection, kept in dbConn, serves every instance
        /// query, while the static helpers use User.Current directly.
        /// </summary>
        private User user;
        private DB_Connection dbConn;
        /// <summary>
        /// True from a creating constructor until the first successful Save; Reject deletes all
        /// rows while it is still true, and Copy sets it again on the copy after saving.
        /// </summary>
        private bool isnew;
        /// <summary>
        /// Cleared by Save, Delete and Reject and set by SetModified; the creating constructors
        /// start with true.
        /// </summary>
        private bool modified;
        /// <summary>
        /// Set only by Delete, after its commit succeeded.
        /// </summary>
        private bool deleted;
        /// <summary>
        /// Lock on the RessourcenHeader row identified by headerID; it governs edit mode, and Save
        /// calls Modify on it after all row updates.
        /// </summary>
        private DataRowLocker rowLocker;
        /// <summary>
        /// Primary key of the Werkzeug row, exposed as ID; the other three row IDs are reached from
        /// this row.
        /// </summary>
        private int werkzeugID;
        /// <summary>
        /// Maintenance object created lazily from wartungID by Wartungsdaten; Save writes it only
        /// once it exists.
        /// </summary>
        private Wartung wartung;
        private int wartungID;
        /// <summary>
        /// Key of the RessourcenHeader row; the lockers and every header update are built on it, so
        /// it must be set before CreateDataRowLocker or CreateRowVersionInfo is called.
        /// </summary>
        private int headerID;
        private string serienNummer;
        /// <summary>
        /// Generator for the Werkzeug number series; it stays null when the number is taken from an
        /// article.
        /// </summary>
        private LaufnummerAlpha lfdnr;
        private byte[] imageData;
        private Werkbereich werkbereich;
        /// <summary>
        /// True once the image was read from Werkzeug_Bild or assigned through ImageData; Savebild
        /// writes the blob only then, so saving without touching the image leaves the stored blob
        /// as it is.
        /// </summary>
        private bool bildGeladen;
        private HistoryLogHelper histLogHelper;
        private LagerPlatz lagerPlatz;
        /// <summary>
        /// Storage location ID persisted by Save; Lagerplatz resolves the object from it on first
        /// read.
        /// </summary>
        private int lagerPlatzID;
        /// <summary>
        /// Report list cached by AlleMeldungen; StatusRessource reads it on each status query.
        /// </summary>
        private List<Meldung> alleMeldungen;
        private bool stillgelegt;
        /// <summary>
        /// Cost-calculation quantities; Save stores only their numeric values, and Load always
        /// rebuilds them with the same fixed unit IDs used here in the constructors, so a unit
        /// assigned in memory does not survive a reload.
        /// </summary>
        private WertEinheit laufzeitTageProJahr;
        private WertEinheit rüstenStundenProTag;
        private WertEinheit bearbeitenStundenProTag;
        private WertEinheit flächenBedarfQm;
        private decimal stromRüsten;
        private decimal stromBearbeiten;
        private decimal sonstigeKostenStundeRüsten;
        private decimal sonstigeKostenStundeBearbeiten;
        private int nutzungsdauerKalkulatorisch;
        private int nutzungsdauerBilanziell;
        private int anschaffungsjahr;
        private decimal anschaffungskosten;
        private decimal wiederbeschaffungskosten;
        private decimal schrottwert;
        private decimal zinssatz;
        private decimal sonstigeKostenJahr;
        private decimal instandhaltungKostenJahr;
        /// <summary>
        /// Linked fixed asset; Load creates it only when the row references one and an
        /// asset-accounting licence exists.
        /// </summary>
        private Anlagengut anlagengut;
        /// <summary>
        /// DateTime.MinValue stands for no decommission date; Save writes null to dateStillgelegt
        /// in that case.
        /// </summary>
        private FenvitoDate stillgelegtDate = DateTime.MinValue;
        private bool updateBasisartikel = true;
        /// <summary>
        /// Starts at 1 for new tools; Load replaces it with the stored FachZahl.
        /// </summary>
        private int fachzahl = 1;
        private Verwendungsart verwendungsart = Verwendungsart.Ohne;
        #endregion

        #region Konstruktoren und Destruktoren
        /// <summary>
        /// Erstellt ein neues Werkzeugobjekt
        /// </summary>
        public Werkzeug() : base()
        {
            // Creates a new tool: fills defaults in memory, then inserts the header, detail,
            // maintenance and tool rows inside one transaction and finally links the header back
            // to the tool row.
            bildGeladen = false;

            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;
            isnew = true;
            modified = true;
            this.werkbereich = Werkbereich.GetStandardwerkbereich();

            // A new tool starts free, with the tool structure type as type and subtype and an
            // empty cost object.
            this.ressourcenStatus = RessourcenStatus.Frei;
            this.typ = new Struktur(WindowsControlLibrary.Benutzerverwaltung.User.Current, (int)StrukturTyp.Werkzeuge);
            this.untertyp = new Struktur(WindowsControlLibrary.Benutzerverwaltung.User.Current, (int)StrukturTyp.Werkzeuge);
            this.kostenobjekt = new Kostenobjekt();
            // Zero-valued quantities use the same unit IDs that Load applies to these fields, so a
            // fresh object and a reloaded one agree.
            this.vorlaufBereitstellung = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(14));
            this.vorlaufBestellung = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(14));
            this.laufzeitTageProJahr = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(14));
            this.rüstenStundenProTag = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(13));
            this.bearbeitenStundenProTag = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(13));
            this.flächenBedarfQm = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(23));
            try
            {
                // All inserts below share this transaction; on any failure the catch rolls back,
                // so the four rows are created together or not at all.
                this.dbConn.BeginTransaction();
                // The creation time is taken from the connection's GetDateTime.
                this.angelegtAm = dbConn.GetDateTime();
                this.typ = new Struktur(WindowsControlLibrary.Benutzerverwaltung.User.Current, (int)StrukturTyp.Werkzeuge);

                // Draws the next number of the Werkzeug series, passing the header table, its
                // number column and a TypID filter for tools.
                this.lfdnr
                    = new LaufnummerAlpha(
                    NummerTyp.Werkzeug,
                    "Ressourcenheader",
                    "aNummer",
                    "TypID = " + ((int)StrukturTyp.Werkzeuge).ToString()
                    );

                this.nummer = lfdnr.Nummer;

                // The header is inserted first because the tool row needs its ID; its RessourcenID
                // can only be filled in after the tool row exists.
                headerID = dbConn.InsertValues_ID("RessourcenHeader",
                    new Parameter("dateAngelegtAm", AngelegtAm),
                    new Parameter("aNummer", this.nummer),
                    new Parameter("TypID", typ.StrukturID));

                // The detail and maintenance rows are inserted empty; only their generated IDs are
                // needed for the tool row.
                detailDatensatzID = dbConn.InsertValues_ID("RessourcenDetailDatensatz");

                wartungID = dbConn.InsertValues_ID("Wartungsdaten");

                // The tool row carries the IDs of all three rows inserted before it.
                werkzeugID = dbConn.InsertValues_ID("Werkzeug",
                    new Parameter("WartungID", wartungID),
                    new Parameter("DetailID", detailDatensatzID),
                    new Parameter("RessourcenHeaderID", headerID));

                // Completes the two-way link: the header receives the tool ID, which did not exist
                // when the header was inserted.
                dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID =" + headerID.ToString(),
                    new Parameter("RessourcenID", werkzeugID));

                // Locks the new header row and enters edit mode; when the lock is granted,
                // QueryEditmode reloads the just-inserted rows through Load.
                this.rowLocker = this.CreateDataRowLocker();
                this.QueryEditmode();

                dbConn.Commit();
            }
            catch (Exception ex)
            {
                // Any failure is rolled back and rethrown as an ApplicationException that keeps
                // only the message of the original exception.
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Erstellt ein neues Objekt und lädt die Daten des Werkzeugs aus der Datenbank.
        /// </summary>
        /// <param name="id">WerkzeugID</param>
        public Werkzeug(int id) : base()
        {
            // Loads by tool ID. Load throws FenvitoRecordNotFoundException when no row matches.
            bildGeladen = false;
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            this.dbConn = user.Datenbankverbindung;
            // The ID is stored before Load so that ID, used by the lazy image and report loads,
            // matches the requested row.
            this.werkzeugID = id;
            this.Load(id);
        }

        /// <summary>
        /// Erstellt ein neues Objekt und lädt die Daten des Werkzeugs aus der Datenbank.
        /// </summary>
        /// <param name="werkzeugNummer">Nummer</param>
        /// <exception cref="FenvitoRecordNotFoundException">Kein Werkzeug mit der angegebenen Nummer gefunden</exception>
        public Werkzeug(string werkzeugNummer) : base()
        {
            bildGeladen = false;
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            this.dbConn = user.Datenbankverbindung;
            // Finds the tool ID by number among headers of the tool type; a null number is
            // searched as an empty string and the value is escaped before it goes into the SQL
            // text.
            using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT WerkzeugID from Werkzeug a left join Ressourcenheader h on h.RessourcenHeaderID = a.ressourcenheaderId where aNummer = '"
                + DbTools.Escape(werkzeugNummer ?? "") + "' and h.TypID =" + ((int)StrukturTyp.Werkzeuge).ToString()))
            {
                // Only the first matching row is used; no match raises the translated not-found
                // exception.
                if (!reader.Read())
                {
                    throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Das Werkzeug wurde nicht gefunden!"));
                }

                this.werkzeugID = reader.GetInt32("WerkzeugID");
            }

            this.Load(werkzeugID);
        }

        /// <summary>
        /// Erstellt ein neues Objekt und lädt die Daten des Werkzeugs aus der Datenbank.
        /// </summary>
        /// <param name="artikel">Objekt des Artikels mit dem das Werkzeug erstellt wird.</param>
        /// <param name="nummerübernehmen">Soll die ArtikelNummer übernommen werden?</param>
        public Werkzeug(Artikel artikel, bool nummerübernehmen) : base()
        {
            updateBasisartikel = false;

            bildGeladen = false;

            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            dbConn = user.Datenbankverbindung;
            // Same defaults as the parameterless constructor; afterwards the article data is
            // copied over and the new tool is saved and linked to the article.
            isnew = true;
            modified = true;
            deleted = false;
            this.werkbereich = Werkbereich.GetStandardwerkbereich();

            this.ressourcenStatus = RessourcenStatus.Frei;
            this.typ = new Struktur(WindowsControlLibrary.Benutzerverwaltung.User.Current, (int)StrukturTyp.Werkzeuge);
            this.untertyp = new Struktur(WindowsControlLibrary.Benutzerverwaltung.User.Current, (int)StrukturTyp.Werkzeuge);
            this.kostenobjekt = new Kostenobjekt();
            this.vorlaufBereitstellung = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(14));
            this.vorlaufBestellung = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(14));
            this.laufzeitTageProJahr = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(14));
            this.rüstenStundenProTag = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(13));
            this.bearbeitenStundenProTag = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(13));
            this.flächenBedarfQm = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(23));
            try
            {
                this.dbConn.BeginTransaction();
                this.angelegtAm = dbConn.GetDateTime();
                this.typ = new Struktur(WindowsControlLibrary.Benutzerverwaltung.User.Current, (int)StrukturTyp.Werkzeuge);

                // With nummerübernehmen the article number becomes the tool number and no series
                // number is drawn, so lfdnr stays null; otherwise the next number of the Werkzeug
                // series is taken.
                if (nummerübernehmen)
                {
                    this.nummer = artikel.Artikelnummer;
                }
                else
                {
                    this.lfdnr
                        = new LaufnummerAlpha(
                        NummerTyp.Werkzeug,
                        "Ressourcenheader",
                        "aNummer",
                        "TypID = " + ((int)StrukturTyp.Werkzeuge).ToString()
                        );
                    this.nummer = lfdnr.Nummer;
                }

                headerID = dbConn.InsertValues_ID("RessourcenHeader",
                    new Parameter("dateAngelegtAm", AngelegtAm),
                    new Parameter("aNummer", this.nummer),
                    new Parameter("TypID", typ.StrukturID));

                detailDatensatzID = dbConn.InsertValues_ID("RessourcenDetailDatensatz");

                wartungID = dbConn.InsertValues_ID("Wartungsdaten");

                werkzeugID = dbConn.InsertValues_ID("Werkzeug",
                    new Parameter("WartungID", wartungID),
                    new Parameter("DetailID", detailDatensatzID),
                    new Parameter("RessourcenHeaderID", headerID));

                dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID =" + headerID.ToString(),
                    new Parameter("RessourcenID", werkzeugID));

                // Assigns the article's base article to ba, which the BasisArtikel property
                // returns while it is set.
                ba = artikel.BasisArtikel;
                this.bezeichnung = artikel.Bezeichnung;
                this.gültigVon = artikel.GültigAb;
                this.gültigBis = artikel.GültigBis;

                // The short text is copied only when the base article has one and the PPS setup
                // enables automatic transfer; the entry for the client's language is used.
                if (artikel.BasisArtikel.KurzBeschreibung != null && PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().KurztextAutomatischÜbernehmen)
                {
                    this.BeschreibungRTF = artikel.BasisArtikel.KurzBeschreibung[User.Current.Mandant.SprachID];
                }

                this.MatchCode = artikel.BasisArtikel.Matchcode;
                this.Werkbereich = Werkbereich.GetStandardwerkbereich();

                // Locks the header row and enters edit mode before Save writes the tool data.
                this.rowLocker = this.CreateDataRowLocker();
                this.QueryEditmode();

                this.Save();

                // After saving, the article variant stores the new tool ID both in memory and in
                // the database.
                artikel.WerkzeugID = this.ID;
                artikel.SaveWerkzeugID(this.ID);

                // Clears ba, so the next read of BasisArtikel looks the link up in the database
                // again.
                this.ResetBasisartikel();

                dbConn.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back the whole creation, including the inserted rows, and rethrows with
                // the original message only.
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Creates a new base article of type Werkzeugartikel from this tool's number, name,
        /// validity, short text and matchcode and links its default variant to this tool; any
        /// earlier article link is released first. All steps run in one transaction, and a failure
        /// rolls back and rethrows with a translated prefix. Returns the new base article.
        /// </summary>
        public BasisArtikel ArtikelErstellen(bool nummerübernehmen)
        {
            dbConn.BeginTransaction();

            try
            {
                // Releasing the old link first clears the tool ID on the previous article's
                // default variant, so at most this new article points to the tool afterwards.
                this.LöseArtikelZuordnung();

                BasisArtikel bArtikel = new BasisArtikel(User.Current);
                Artikel artikel = bArtikel.DefaultVariante;

                Dokumente.DokumenteKopieren(1, bArtikel.ArtikelID, "artikeldokumente", false);
                bArtikel.ArtikelTyp = WaWi.Artikel.Artikelstamm.ArtikelTyp.Werkzeugartikel;
                // Without nummerübernehmen the number the new article already has is kept.
                if (nummerübernehmen)
                {
                    artikel.Artikelnummer = this.Nummer;
                }

                artikel.Bezeichnung = this.Bezeichnung;

                // Caches the new article in ba; the method returns this field, and BasisArtikel
                // reads it without a query.
                this.ba = bArtikel;
                artikel.GültigAb = this.GültigVon;
                artikel.GültigBis = this.GültigBis;
                bArtikel.KurzBeschreibung[User.Current.Mandant.SprachID] = this.BeschreibungRTF;
                bArtikel.Matchcode = this.MatchCode;
                bArtikel.Save();

                // The link is written only after the article is saved, so the default variant
                // exists in the database when its tool ID is stored.
                bArtikel.DefaultVariante.SaveWerkzeugID(this.ID);
                bArtikel.DefaultVariante.WerkzeugID = this.ID;
            }
            catch (Exception fehler)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Anlegen eines neuen Werkzeugartikels: ")
                    + "\r\n" + fehler.Message);
            }

            // Commit happens only after the whole try block succeeded; the returned value is the
            // ba field assigned above.
            dbConn.Commit();
            return ba;
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Läd die DB-Daten ins Objekt.
        /// </summary>
        /// <param name="id">WerkzeugID</param>
        private void Load(int id)
        {
            // Starts with a fresh cost object so cost values from an earlier load cannot survive a
            // reload.
            this.kostenobjekt = new Kostenobjekt();
            // Joins the tool, detail and header rows for the given tool ID; the header ID and
            // work-area ID are aliased so they can be read by a fixed name from the combined
            // column set.
            using (IDataReaderEx reader = dbConn.getResultReaderEx("Select w.*,d.* ,h.*,h.RessourcenHeaderID as HeaderID, h.werkbereichID as werkbereichID " +
                "from Werkzeug w, Ressourcendetaildatensatz d," +
                "RessourcenHeader h where w.WerkzeugID=" + id.ToString() +
                " and w.detailID = d.RessourcendetailID and h.ressourcenHeaderID = w.RessourcenHeaderID"))
            {
                if (!reader.Read())
                {
                    throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Das Werkzeug wurde nicht gefunden!"));
                }

                // History is disabled while the fields are filled, several of them through setters
                // that record history, and is enabled again after the last field.
                this.History.Enabled = false;
                headerID = reader.GetInt32("HeaderID");
                bezeichnung = reader.GetString("aBezeichnung");
                matchCode = reader.GetString("aMatchCode");
                this.Nummer = reader.GetString("aNummer");
                angelegtAm = reader.GetDateTime("dateAngelegtAm");
                letzteÄnderung = reader.GetFenvitoDate("dateLetzteAenderung");
                detailDatensatzID = reader.GetInt32("DetailID");
                this.lagerPlatzID = reader.GetNullsafeInt("LagerplatzID");
                this.BeschreibungRTF = reader.GetString("aBemerkung");
                this.BeschreibungHistoryRTF = reader.GetString("aBemerkungHistory");
                this.serienNummer = reader.GetString("aSeriennummer");
                this.ressourcenStatus = RessourcenStatus.GetByID(reader.GetInt32("eStatus"));
                this.Version = reader.GetInt32("Version");
                this.GültigVon = reader.GetFenvitoDate("dateGueltigVon");
                this.GültigBis = reader.GetFenvitoDate("dateGueltigBis");
                this.typID = reader.GetNullsafeInt("TypID");
                this.untertypID = reader.GetNullsafeInt("UntertypID");
                this.fachzahl = reader.GetInt32("FachZahl");
                this.verwendungsart = Verwendungsart.GetByID(reader.GetInt16("eVerwendungsart"));
                this.Kostenobjekt.KostenTPMasch = reader.GetDecimal("fpStueckKosten");
                this.Kostenobjekt.KostenFix = reader.GetDecimal("fpKostenFIX");
                this.Kostenobjekt.KostenTS = reader.GetDecimal("fpRuestkosten");
                this.wartungID = reader.GetNullsafeInt("WartungID");
                this.kstID = reader.GetNullsafeInt("KostenstelleID");
                this.ktrID = reader.GetNullsafeInt("KostentraegerID");
                // dateStillgelegt is read only when the client version has that column and the
                // value is not null; in every other case the date becomes DateTime.MinValue.
                if (HatDateStillgelegt && !reader.IsDBNull("dateStillgelegt"))
                {
                    this.stillgelegtDate = reader.GetDateTime("dateStillgelegt");
                }
                else
                {
                    this.stillgelegtDate = DateTime.MinValue;
                }

                // If the work-area lookup raises the not-found exception caught here, werkbereich
                // is set to null instead of failing the load.
                try
                {
                    this.werkbereich = Werkbereich.GetWerkbereich(reader.GetNullsafeInt("werkbereichID"));
                }
                catch (ZephirRecordNotFoundException)
                {
                    this.werkbereich = null;
                }

                // The lead times are replaced only when a unit ID is stored; otherwise the values
                // already in the object stay as they are.
                if (reader.GetNullsafeInt("VORLAUFBEREITSTELLUNGZeitEID") != 0)
                {
                    this.VorlaufBereitstellung = new WertEinheit(reader.GetDecimal("fpVorlaufBereitstellungZeit"), EinheitenTabelle.GetEinheitByID(reader.GetNullsafeInt("VORLAUFBEREITSTELLUNGZeitEID")));
                }

                if (reader.GetNullsafeInt("VORLAUFBESTELLUNGZeitEID") != 0)
                {
                    this.VorlaufBestellung = new WertEinheit(reader.GetDecimal("fpVorlaufBestellungZeit"), EinheitenTabelle.GetEinheitByID(reader.GetNullsafeInt("VORLAUFBESTELLUNGZeitEID")));
                }

                this.stillgelegt = reader.GetBoolean("bStillgelegt");

                int anlagenGutID = reader.GetNullsafeInt("AnlagegutID");
                // The asset is created only for a non-zero asset ID and when at least one
                // asset-accounting licence exists; otherwise the field keeps its previous value.
                if (anlagenGutID != 0 && CallaTia.Lizenzen.GetLicenseCount(LizenzTyp.AnlagenBuchhaltung) > 0)
                {
                    this.anlagengut = new Anlagengut(anlagenGutID);
                }

                this.anschaffungsjahr = reader.GetInt32("Anschaffungsjahr");
                this.anschaffungskosten = reader.GetDecimal("fpAnschaffungskosten");
                this.wiederbeschaffungskosten = reader.GetDecimal("fpWiederbeschaffungskosten");
                this.nutzungsdauerKalkulatorisch = reader.GetInt32("NutzungsdauerKalkulatorisch");
                this.nutzungsdauerBilanziell = reader.GetInt32("NutzungsdauerBilanziell");
                this.schrottwert = reader.GetDecimal("fpSchrottwert");
                this.zinssatz = reader.GetDecimal("fpZinssatz");
                // These four quantities are always built with fixed unit IDs, matching the
                // defaults set in the creating constructors.
                this.laufzeitTageProJahr = new WertEinheit(reader.GetDecimal("fpLaufzeitTageProJahr"), EinheitenTabelle.GetEinheitByID(14));
                this.rüstenStundenProTag = new WertEinheit(reader.GetDecimal("fpRuestenStundenProTag"), EinheitenTabelle.GetEinheitByID(13));
                this.bearbeitenStundenProTag = new WertEinheit(reader.GetDecimal("fpBearbeitenStundenProTag"), EinheitenTabelle.GetEinheitByID(13));
                this.flächenBedarfQm = new WertEinheit(reader.GetDecimal("fpFlaechenBedarf"), EinheitenTabelle.GetEinheitByID(23));
                this.stromRüsten = reader.GetDecimal("fpStromRuesten");
                this.stromBearbeiten = reader.GetDecimal("fpStromBearbeiten");
                this.sonstigeKostenStundeRüsten = reader.GetDecimal("fpSonstKostenStundeRuesten");
                this.sonstigeKostenStundeBearbeiten = reader.GetDecimal("fpSonstKostenStundeBearbeiten");
                this.sonstigeKostenJahr = reader.GetDecimal("fpSonstKostenJahr");
                this.instandhaltungKostenJahr = reader.GetDecimal("fpInstandhaltungKostenJahr");

                this.History.Enabled = true;
            }

            // Each load replaces rowLocker with a new locker built from the header ID just read.
            this.rowLocker = this.CreateRowVersionInfo();
        }

        /// <summary>
        /// Lädt das Blob-Feld
        /// </summary>
        private void LoadBild()
        {
            // Marks the image as loaded even when no blob exists, so a missing image is not read
            // again on every ImageData access.
            byte[] data = dbConn.ReadBlob("Werkzeug_Bild", "blobBild", "WerkzeugID", ID);
            bildGeladen = true;

            if (data == null)
            {
                imageData = null;
                return;
            }

            imageData = data;
        }

        /// <summary>
        /// SQL, um die zum Zeitpunkt der Fertigungsauftragsdatenarchivierung verwendeten Werkzeuge zu bestimmen
        /// </summary>
        /// <param name="fertigungsauftragsID">FAuftragsID, für welchen die Werkzeuge angezeigt werden sollen</param>
        public static string GetSQLarchivierteRessourcen(int fertigungsauftragsID)
        {
            // Builds a UNION ALL of two queries over the order's non-deleted tool positions, each
            // joined to its header, its parent operation position and the operation. The first
            // part takes tools flagged as decommissioned with a decommission date before now; when
            // the client version has no decommission date column, it adds werkzeugid = 0 instead
            // of that condition. The second part takes tools whose header has status value 2 and
            // which have a machine report that began before now and has no end.
            return "SELECT rh.ressourcenheaderid, w.werkzeugid AS ressourcenid, rh.anummer, rh.abezeichnung, fap.apositionsnummer AS positionsnummer, rh.typid, ag.abezeichnung AS agbez, ag.aarbeitsgangnummer " +
                "FROM fertigungsauftragsposition fap " +
                "JOIN werkzeug w ON fap.etyp=" + FAPositionsTyp.Werkzeuge.ID.ToString() + " AND w.werkzeugid = fap.komponentenid "
                + (HatDateStillgelegt ? "AND w.datestillgelegt < NOW() AND w.bStillgelegt=1 " : "AND w.werkzeugid = 0 ") +
                "JOIN ressourcenheader rh on rh.ressourcenheaderid = w.ressourcenheaderid " +
                "JOIN fertigungsauftragsposition o ON o.positionid = fap.oberpositionid AND o.etyp=" + FAPositionsTyp.Arbeitsgang.ID.ToString() +
                " JOIN arbeitsgang ag ON ag.arbeitsgangid = o.komponentenid " +
                "WHERE fap.fapgeloeschtid IS NULL AND fap.auftragid=" + fertigungsauftragsID.ToString() +
                " UNION ALL SELECT rh.ressourcenheaderid, w.werkzeugid AS ressourcenid, rh.anummer, rh.abezeichnung, fap.apositionsnummer AS positionsnummer, rh.typid, " +
                "ag.abezeichnung AS agbez, ag.aarbeitsgangnummer " +
                "FROM fertigungsauftragsposition fap " +
                "JOIN werkzeug w ON fap.etyp=" + FAPositionsTyp.Werkzeuge.ID.ToString() + " AND w.werkzeugid = fap.komponentenid " +
                "JOIN ressourcenheader rh on rh.ressourcenheaderid = w.ressourcenheaderid AND rh.eStatus=2 " +
                "JOIN Maschinenmeldung mm ON mm.ressourcenheaderid=rh.ressourcenheaderid AND mm.datetimeVon<Now() AND mm.datetimeBis IS NULL " +
                "JOIN fertigungsauftragsposition o ON o.positionid = fap.oberpositionid AND o.etyp=" + FAPositionsTyp.Arbeitsgang.ID.ToString() +
                " JOIN arbeitsgang ag ON ag.arbeitsgangid = o.komponentenid " +
                "WHERE fap.fapgeloeschtid IS NULL AND fap.auftragid=" + fertigungsauftragsID.ToString();
        }

        /// <summary>
        /// Erstellt eine Kopie des Werkzeugs.
        /// </summary>
        /// <returns>Das neue Werkzeug.</returns>
        public Werkzeug Copy(bool createNewBasisArtikel)
        {
            // Creates the copy through the parameterless constructor, which already inserts fresh
            // rows with a new series number, then copies nearly all properties and saves; the name
            // gets a translated "Kopie von" prefix. The copy is returned still locked, and any
            // failure rolls back and rethrows with a translated message.
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                // Properties assigned here go through their setters and record history on the new
                // tool, while the lowercase fields such as verwendungsart and the cost inputs are
                // written directly and record none.
                Werkzeug newWerkzeug = new Werkzeug()
                {
                    Bezeichnung = Sprachtools.Translate("Kopie von ") + this.Bezeichnung,
                    DateStillgelegt = this.DateStillgelegt,
                    EinheitPPS = this.EinheitPPS,
                    GültigBis = this.GültigBis,
                    GültigVon = this.GültigVon,
                    Herstellart = this.Herstellart,
                    ImageData = this.ImageData,
                    KostenBeschaffung = this.KostenBeschaffung,
                    KostenLager = this.KostenLager,
                    Kostenobjekt = this.Kostenobjekt.Copy(this.Kostenobjekt),
                    KostenTransport = this.KostenTransport,
                    KostenTS = this.KostenTS,
                    KST = this.KST,
                    KTR = this.KTR,
                    Lagerplatz = this.Lagerplatz,
                    Liegezeit = this.Liegezeit,
                    MatchCode = this.MatchCode,
                    MaximalBestand = this.MaximalBestand,
                    MeldeBestand = this.MeldeBestand,
                    MindestBestand = this.MindestBestand,
                    NachBearbeitung = this.NachBearbeitung,
                    SerienNummer = this.SerienNummer,
                    Status = this.Status,
                    StatusRessource = this.StatusRessource,
                    TA = this.TA,
                    Transportzeit = this.Transportzeit,
                    TS = this.TS,
                    Typ = this.Typ,
                    UnterTyp = this.UnterTyp,
                    VerfügtBestand = this.VerfügtBestand,
                    Version = this.Version,
                    VorlaufBereitstellung = this.VorlaufBereitstellung,
                    VorlaufBestellung = this.VorlaufBestellung,
                    VorlaufEntsorgung = this.VorlaufEntsorgung,
                    Warteschlange = this.Warteschlange,
                    Werkbereich = this.Werkbereich,
                    Fachzahl = this.Fachzahl,
                    verwendungsart = this.Verwendungsart,
                    flächenBedarfQm = this.FlächenBedarfQm,
                    wiederbeschaffungskosten = this.Wiederbeschaffungskosten,
                    zinssatz = this.Zinssatz,
                    stromRüsten = this.StromRüsten,
                    stromBearbeiten = this.StromBearbeiten,
                    sonstigeKostenStundeRüsten = this.SonstigeKostenStundeRüsten,
                    sonstigeKostenStundeBearbeiten = this.SonstigeKostenStundeBearbeiten,
                    sonstigeKostenJahr = this.SonstigeKostenJahr,
                    schrottwert = this.Schrottwert,
                    rüstenStundenProTag = this.RüstenStundenProTag,
                    nutzungsdauerKalkulatorisch = this.NutzungsdauerKalkulatorisch,
                    nutzungsdauerBilanziell = this.NutzungsdauerBilanziell,
                    laufzeitTageProJahr = this.LaufzeitTageProJahr,
                    kostenBeschaffung = this.KostenBeschaffung,
                    bearbeitenStundenProTag = this.BearbeitenStundenProTag,
                    anschaffungskosten = this.Anschaffungskosten,
                    updateBasisartikel = false

                 };
                // Assigning ImageData set bildGeladen on the copy, so the image blob is written
                // for the new tool ID.
                newWerkzeug.Save();
                newWerkzeug.Savebild();
                // Save cleared both flags; they are set again so the copy counts as new and
                // unsaved, and a Reject on it deletes its rows.
                newWerkzeug.modified = true;
                newWerkzeug.isnew = true;

                User.Current.Datenbankverbindung.Commit();
                return newWerkzeug;
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Kopieren des Werkzeugs fehlgeschlagen! {0}", ex.Message));
            }
        }

        /// <summary>
        /// Löst die Zuordnung des Werkzeugs zum Basisartikel.
        /// </summary>
        public void LöseArtikelZuordnung()
        {
            // Does nothing when no base article is linked; reading BasisArtikel here may query the
            // link first. Otherwise the tool ID of the article's default variant is cleared in the
            // database and in memory, and ba is dropped.
            if (BasisArtikel != null)
            {
                BasisArtikel.DefaultVariante.SaveWerkzeugID(0);
                BasisArtikel.DefaultVariante.WerkzeugID = 0;
                this.ResetBasisartikel();
            }
        }

        /// <summary>
        /// Setzt den zwischengespeicherten Basisartikel zurück.
        /// </summary>
        public void ResetBasisartikel()
        {
            ba = null;
        }

        /// <summary>
        /// Legt das Werkzeug in der Datenbank still.
        /// </summary>
        public void WerkzeugStillegen()
        {
            // QueryEditmode reloads all rows and would overwrite a decommission date set in
            // memory, so the date is kept before the call and restored afterwards.
            FenvitoDate datum = this.stillgelegtDate;
            this.QueryEditmode();
            this.stillgelegtDate = datum;

            try
            {
                dbConn.BeginTransaction();
                // Only the flag and the date part of the decommission date are written here; other
                // columns are not touched.
                dbConn.UpdateValues("Werkzeug", "Werkzeugid = " + werkzeugID.ToString(),
                    new Parameter("bStillgelegt", true),
                    new Parameter("dateStillgelegt", stillgelegtDate.Date));
                dbConn.Commit();
            }
            catch (Exception)
            {
                // The cause of the failure is not passed on; the message is a fixed, untranslated
                // text.
                dbConn.Rollback();
                throw new ApplicationException("Das Werkzeug konnte nicht stillgelegt werden.");
            }
        }

        /// <summary>
        /// Prüft, ob der Artikel bereits einem anderen Werkzeug zugeordnet ist.
        /// </summary>
        /// <returns>True, wenn der Artikel einem anderen Werkzeug zugeordnet ist.</returns>
        public bool ArtikelSchonZugeordnet(int artikelID, ref string werkzeugnummer, ref string werkzeugbezeichnung)
        {
            // Looks up the tool linked to the given variant ID through the Varianten table.
            string sql = "SELECT va.WerkzeugID, rh.aNummer, rh.aBezeichnung FROM Werkzeug wz ";
            sql += "JOIN Ressourcenheader rh ON wz.RessourcenheaderID = rh.RessourcenheaderID ";
            sql += "JOIN Varianten va ON va.WerkzeugID = wz.WerkzeugID ";
            sql = sql + "WHERE VariantenID =" + artikelID.ToString();

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                // Only the first row counts; the result is true only when a tool is linked and it
                // is a different one, and only then are number and name returned through the ref
                // parameters, which stay unchanged otherwise.
                if (reader.Read() && reader.GetInt32("WerkzeugID") != ID)
                {
                    werkzeugnummer = reader.GetString("aNummer");
                    werkzeugbezeichnung = reader.GetString("aBezeichnung");
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Speichert alle geänderten Werte in die DB.
        /// </summary>
        public void Save()
        {
            // Validates the number, then updates the tool, detail and header rows plus maintenance
            // data and image in one transaction; history is saved and the isnew and modified flags
            // are cleared only after the commit.
            try
            {
                dbConn.BeginTransaction();

                // The empty-number check runs inside the try, so the transaction just opened is
                // rolled back by the ApplicationException handler before the error reaches the
                // caller.
                if (nummer == null || nummer == "")
                {
                    throw new ApplicationException(Sprachtools.Translate("Nummer darf nicht leer sein!"));
                }

                // An ArrayList collects the parameters because some of them are added only under
                // conditions; it is copied into the array that UpdateValues expects.
                var parameter = new System.Collections.ArrayList();
                parameter.Add(new Parameter("UnterTypID", this.UnterTyp.StrukturID));
                parameter.Add(new Parameter("aBemerkung", this.BeschreibungRTF));
                parameter.Add(new Parameter("aBemerkungHistory", this.BeschreibungHistoryRTF));
                parameter.Add(new Parameter("aSeriennummer", this.serienNummer));
                // Reading Wartungsdaten creates the Wartung object from wartungID when it is not
                // yet cached, and that object is then saved further down.
                parameter.Add(new Parameter("WartungID", Wartungsdaten.ID));
                // Lead times are written only when set; a null value leaves the stored unit and
                // value as they are.
                if (this.VorlaufBestellung != null)
                {
                    parameter.Add(new Parameter("VORLAUFBESTELLUNGZeitEID", this.VorlaufBestellung.AktEinheit));
                    parameter.Add(new Parameter("fpVorlaufBestellungZeit", DB_Connection.DecimalToDBDecimal(this.VorlaufBestellung.Wert)));
                }

                if (this.VorlaufBereitstellung != null)
                {
                    parameter.Add(new Parameter("VORLAUFBEREITSTELLUNGZeitEID", this.VorlaufBereitstellung.AktEinheit));
                    parameter.Add(new Parameter("fpVorlaufBereitstellungZeit", DB_Connection.DecimalToDBDecimal(this.VorlaufBereitstellung.Wert)));
                }

                parameter.Add(new Parameter("Version", version));
                parameter.Add(new Parameter("LagerplatzID", DB_Connection.NullsafeInt(this.lagerPlatzID)));

                // The decommission date column is written only for client versions that have it,
                // and DateTime.MinValue is stored as null.
                if (HatDateStillgelegt)
                {
                    if (stillgelegtDate > DateTime.MinValue)
                    {
                        parameter.Add(new Parameter("dateStillgelegt", this.stillgelegtDate));
                    }
                    else
                    {
                        parameter.Add(new Parameter("dateStillgelegt", null));
                    }
                }

                parameter.Add(new Parameter("bStillgelegt", this.Stillgelegt));
                parameter.Add(new Parameter("FachZahl", this.fachzahl));
                parameter.Add(new Parameter("eVerwendungsart", verwendungsart));
                parameter.Add(new Parameter("AnlagegutID", this.anlagengut));

                parameter.Add(new Parameter("fpInstandhaltungKostenJahr", this.instandhaltungKostenJahr));
                parameter.Add(new Parameter("NutzungsdauerKalkulatorisch", this.nutzungsdauerKalkulatorisch));
                parameter.Add(new Parameter("NutzungsdauerBilanziell", this.nutzungsdauerBilanziell));
                parameter.Add(new Parameter("Anschaffungsjahr", this.anschaffungsjahr));
                parameter.Add(new Parameter("fpAnschaffungskosten", this.anschaffungskosten));
                parameter.Add(new Parameter("fpWiederbeschaffungskosten", this.wiederbeschaffungskosten));
                parameter.Add(new Parameter("fpSchrottwert", this.schrottwert));
                parameter.Add(new Parameter("fpZinssatz", this.zinssatz));
                // Only the numeric values of these quantities are stored; their units are fixed
                // again by Load.
                parameter.Add(new Parameter("fpLaufzeitTageProJahr", this.laufzeitTageProJahr.Wert));
                parameter.Add(new Parameter("fpRuestenStundenProTag", this.rüstenStundenProTag.Wert));
                parameter.Add(new Parameter("fpBearbeitenStundenProTag", this.bearbeitenStundenProTag.Wert));
                parameter.Add(new Parameter("fpFlaechenBedarf", this.flächenBedarfQm.Wert));
                parameter.Add(new Parameter("fpStromRuesten", this.stromRüsten));
                parameter.Add(new Parameter("fpStromBearbeiten", this.stromBearbeiten));
                parameter.Add(new Parameter("fpSonstKostenStundeRuesten", this.sonstigeKostenStundeRüsten));
                parameter.Add(new Parameter("fpSonstKostenStundeBearbeiten", this.sonstigeKostenStundeBearbeiten));
                parameter.Add(new Parameter("fpSonstKostenJahr", this.sonstigeKostenJahr));
                parameter.Add(new Parameter("fpInstandhaltungKostenJahr", this.instandhaltungKostenJahr));

                Parameter[] arrayParam = new Parameter[parameter.Count];
                parameter.CopyTo(arrayParam);

                this.dbConn.UpdateValues("Werkzeug", "WerkzeugID = " + this.werkzeugID.ToString(), arrayParam);

                // Validity, status, cost centre, cost unit and the three cost values live in the
                // detail row, not in the tool row.
                this.dbConn.UpdateValues("RessourcenDetailDatensatz", "RessourcenDetailID = " + detailDatensatzID.ToString(),
                    new Parameter("dateGueltigVon", this.GültigVon),
                    new Parameter("dateGueltigBis", this.GültigBis),
                    new Parameter("eStatus", this.ressourcenStatus),
                    new Parameter("KostenstelleID", kst),
                    new Parameter("KostentraegerID", ktr),
                    new Parameter("fpKostenFix", this.Kostenobjekt.KostenFix),
                    new Parameter("fpRuestkosten", Kostenobjekt.KostenTS),
                    new Parameter("fpStueckkosten", Kostenobjekt.KostenTPMasch));

                // The number is written into the header. A duplicate number raises
                // FenvitoDuplicateEntryException and is reported as "already taken".
                this.dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID.ToString(),
                    new Parameter("RessourcenID", this.ID),
                    new Parameter("aBezeichnung", this.bezeichnung),
                    new Parameter("amatchCode", this.matchCode),
                    new Parameter("aNummer", this.nummer),
                    new Parameter("eStatus", this.ressourcenStatus.ID),
                    new Parameter("TypID", this.Typ.StrukturID),
                    new Parameter("WerkbereichID", this.werkbereich.ID));

                // The maintenance data is saved only when the object exists, which the WartungID
                // read above ensures for every non-zero wartungID.
                if (this.wartung != null)
                {
                    this.wartung.Save();
                }

                rowLocker.Modify();

                // Writes the image only when it was read or assigned during this object's life.
                this.Savebild();

                this.dbConn.Commit();
                // History is written only after the tool data was committed.
                this.History.Save();
                this.isnew = false;
                this.modified = false;
            }
            catch (FenvitoDuplicateEntryException)
            {
                // Every handler rolls back first: a duplicate entry gets a translated message
                // asking for another number, ApplicationExceptions such as the empty-number error
                // pass on unchanged, and anything else is wrapped with a translated prefix.
                this.dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Das Werkzeug ist bereits vergeben.\n" +
                    "Bitte wählen Sie eine andere Nummer aus."));
            }
            catch (ApplicationException aex)
            {
                this.dbConn.Rollback();
                throw aex;
            }
            catch (Exception ex)
            {
                this.dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern des Werkzeuges! {0}", ex.Message));
            }
        }

        /// <summary>
        /// Writes the image blob only when it was read or assigned, so an image that was never
        /// loaded is not overwritten; a null image assigned through ImageData is written as well.
        /// </summary>
        private void Savebild()
        {
            if (bildGeladen)
            {
                dbConn.WriteBlob("Werkzeug_Bild", "blobBild", "WerkzeugID", ID, imageData);
            }
        }

        /// <summary>
        /// Löscht das Werkzeug permanent aus der Datenbank.
        /// </summary>
        public void Delete()
        {
            // Locks and reloads first, so detailDatensatzID, wartungID and headerID hold the
            // stored values before any row is removed.
            this.QueryEditmode();

            try
            {
                dbConn.BeginTransaction();

                // The tool row, which references the detail, maintenance and header rows, is
                // removed first; the image follows, and the header row goes last.
                dbConn.DeleteRow("Werkzeug", "WerkzeugID=" + this.ID.ToString());
                dbConn.nonquery("DELETE FROM RessourcenDetailDatensatz WHERE RessourcenDetailID=@id", new Parameter("id", detailDatensatzID));
                dbConn.nonquery("DELETE FROM Werkzeug_Bild WHERE WerkzeugID=@id", new Parameter("id", this.ID));
                dbConn.DeleteRow("Wartungsdaten", "WartungID=" + this.wartungID.ToString());
                dbConn.DeleteRow("RessourcenHeader", "RessourcenHeaderID=" + headerID.ToString());
                dbConn.Commit();
                this.deleted = true;
                this.isnew = false;
                this.modified = false;
                // History is deleted only after the rows are gone and the flags are set.
                this.History.Delete();
            }
            catch (FenvitoConstraintException)
            {
                // A constraint failure, for example when the tool is still referenced elsewhere,
                // rolls back every delete and reports in a translated message that the tool is
                // still in use.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Das Werkzeug kann nicht gelöscht werden, da es noch verwendet wird"));

            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Löscht den Basisartikel, der mit diesem Werkzeug verbunden ist
        /// </summary>
        private void DeleteBasisArtikel()
        {
            // Deletes the linked base article when there is one: it takes edit mode on the article
            // if not already held, sets UpdateTechnologie to false and deletes.
            if (BasisArtikel != null)
            {
                // Remembers whether edit mode was already held, so the error path releases only a
                // lock taken by this method.
                bool editieren = ba.Editiermodus;

                if (!editieren)
                {
                    ba.QueryEditmode();
                }

                try
                {
                    BasisArtikel.QueryEditmode();

                    // daten nicht in den Artikel zurück löschen, um Rekursion im Löschen zu umgehen
                    ba.UpdateTechnologie = false;
                    BasisArtikel.Delete();
                }
                catch (Exception)
                {
                    if (!editieren)
                    {
                        ba.LeaveEditmode();
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Bezieht die aktuellen Kosten aus dem Stamm
        /// </summary>
        public Kostenobjekt GetNeueKostenAusStamm()
        {
            // Re-reads the three cost values from the detail row into the existing cost object and
            // returns that same object; a missing connection is taken from the current user first.
            if (dbConn == null)
                dbConn = User.Current.Datenbankverbindung;

            string sql = "select * from Ressourcendetaildatensatz where RESSOURCENDETAILID = " + detailDatensatzID.ToString();

            using (IDataReaderEx reader = dbConn.getResultReaderEx(sql))
            {
                // A detail row that no longer exists raises a translated ApplicationException
                // instead of returning stale values.
                if (!reader.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate("Daten konnten nicht erneut abgerufen werden!"));
                }

                kostenobjekt.KostenTS = reader.GetDecimal("fpRuestkosten");
                kostenobjekt.KostenTPMasch = reader.GetDecimal("fpStueckkosten");
                kostenobjekt.KostenFix = reader.GetDecimal("fpKostenFIX");
            }

            return kostenobjekt;
        }

        /// <summary>
        /// Setzt die Veränderrungs-Info auf true.
        /// </summary>
        public void SetModified()
        {
            this.modified = true;
        }

        /// <summary>
        /// Setzt die Veränderrungs-Info auf false.
        /// </summary>
        public void ResetModified()
        {
            this.modified = false;
        }

        /// <summary>
        /// Verwirft die Änderungen.
        /// </summary>
        public void Reject()
        {
            // A tool that was never saved is removed completely, because its rows already exist
            // since the creating constructor; an existing tool only releases its lock, clears the
            // modified flag and discards pending history, and fields changed in memory are not
            // reloaded here.
            if (this.isnew)
            {
                this.Delete();
            }
            else
            {
                this.LeaveEditmode();
                this.modified = false;
                this.History.Reject();
            }
        }

        /// <summary>
        /// Kopiert das Werkzeug des Quellartikels und übernimmt die Daten des Zielartikels.
        /// </summary>
        public static int Copy(Artikel source, Artikel destination)
        {
            // Copies the tool linked to the source article, gives the copy the destination
            // article's name, validity and matchcode, links it to the destination base article
            // through ba, saves it and returns its ID; every failure is rethrown with a translated
            // prefix.
            try
            {
                Werkzeug werkzeug = new Werkzeug(source.WerkzeugID);
                Werkzeug kopie = werkzeug.Copy(false);
                if (kopie == null)
                {
                    return 0;
                }

                kopie.Bezeichnung = destination.Bezeichnung;
                kopie.GültigVon = destination.GültigAb;
                kopie.GültigBis = destination.GültigBis;
                kopie.MatchCode = destination.BasisArtikel.Matchcode;
                kopie.ba = destination.BasisArtikel;
                kopie.updateBasisartikel = false;
                kopie.Save();
                // The copy was locked by its constructor; the lock is released here after the
                // final save.
                kopie.LeaveEditmode();
                return kopie.ID;

            }
            catch (Exception e)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Kopieren des zugehörigen Werkzeugs: {0}", e.Message));
            }
        }

        /// <summary>
        /// Ändert die Werkzeuge nach dem Ändern der Werkzeugartikel.
        /// </summary>
        public static void UpdateWerkzeugFromBasisArtikel(int werkzeugID, BasisArtikel ba)
        {
            // Pushes name, number and matchcode of the base article's default variant to the
            // tool's header row.
            Werkzeug werkzeug = null;
            try
            {
                // Tool ID 0 means the article has no tool, so nothing is done.
                if (werkzeugID == 0)
                {
                    return;
                }

                // The tool is locked and its values are set through the setters that record
                // history, but they are persisted by the direct UPDATE below, not by Save.
                werkzeug = new Werkzeug(werkzeugID);
                werkzeug.QueryEditmode();
                werkzeug.Bezeichnung = ba.DefaultVariante.Bezeichnung;
                werkzeug.Nummer = ba.DefaultVariante.Artikelnummer;
                werkzeug.MatchCode = ba.Matchcode;
                werkzeug.updateBasisartikel = false;

                // Matches the header by RessourcenID and the tool structure type; every text value
                // is escaped before it is placed in the SQL.
                string sql = "UPDATE ressourcenheader SET abezeichnung = '" + DbTools.Escape(werkzeug.Bezeichnung) +
                    "', anummer = '" + DbTools.Escape(werkzeug.Nummer) +
                    "', amatchcode = '" + DbTools.Escape(werkzeug.MatchCode) +
                    "' WHERE ressourcenid = " + werkzeug.ID.ToString() +
                    " AND TypID = " + ((int)StrukturTyp.Werkzeuge).ToString();

                User.Current.Datenbankverbindung.nonquery(sql);

                werkzeug.LeaveEditmode();
            }
            catch (Exception e)
            {
                // On failure the lock is released only when the tool was loaded and is still in
                // edit mode.
                if (werkzeug != null && werkzeug.Editiermodus)
                {
                    werkzeug.LeaveEditmode();
                }

                throw new ApplicationException(Sprachtools.Translate("Fehler beim Aktualisieren des zum Basisartikel gehörigen Werkzeugs! {0}", e.Message));

            }
        }

        /// <summary>
        /// Löscht das Werkzeug, das dem Basisartikel zugehörig ist.
        /// </summary>
        /// <param name="werkzeugID">ID des Werkzeugs.</param>
        public static void DeleteWerkzeugFromBasisArtikel(int werkzeugID)
        {
            // Loads and locks the tool, then deletes it; Delete itself calls QueryEditmode again.
            Werkzeug werkzeug = new Werkzeug(werkzeugID);
            werkzeug.QueryEditmode();
            werkzeug.updateBasisartikel = false;
            werkzeug.Delete();
        }

        /// <summary>
        /// Ermittelt, ob ein Werkzeug mit der angegebenen Nummer in der Datenbank existiert, und falls ja dessen ID.
        /// </summary>
        /// <returns>ID des Werkzeugs, falls ein entsprechendes Werkzeug gefunden wurde,
        /// falls nicht 0.</returns>
        public static int WerkzeugSchonVorhandenID(string werkzeugnummer)
        {
            // A constructor never yields null, so a found tool always returns its ID; only the
            // not-found exception maps to 0, and any other error propagates.
            try
            {
                Werkzeug vorhanden = new Werkzeug(werkzeugnummer);
                if (vorhanden != null)
                {
                    return vorhanden.ID;
                }
                else
                {
                    return 0;
                }
            }
            catch (FenvitoRecordNotFoundException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the variant ID of the first variant with the given article number, or 0 when
        /// none matches; a null number is searched as an empty string and the value is escaped
        /// before it goes into the SQL.
        /// </summary>
        public static int ArtikelSchonVorhandenID(string artikelnummer)
        {
            try
            {
                int returnValue = 0;
                using (IDataReaderEx artikelReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT VariantenID FROM Varianten WHERE " +
                    "aArtikelnummer = '" + DbTools.Escape(artikelnummer ?? "") + "'"))
                {
                    if (artikelReader.Read())
                    {
                        returnValue = artikelReader.GetInt32("VariantenID");
                    }
                }

                return returnValue;
            }
            catch (FenvitoRecordNotFoundException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Erstellt den RowVersionHandler mit den Werten aus der Datenbank.
        /// </summary>
        private DataRowLocker CreateRowVersionInfo()
        {
            // Builds the locker on the RessourcenHeader row from headerID; it returns the same
            // locker as CreateDataRowLocker.
            return new DataRowLocker(User.Current,
                                      "RessourcenHeader",
                                      "RessourcenHeaderID",
                                       headerID
                                    );
        }

        /// <summary>
        /// Erstellt den RowVersionHandler mit den Werten aus der Datenbank.
        /// </summary>
        private DataRowLocker CreateDataRowLocker()
        {
            // Same header-row locker as CreateRowVersionInfo; headerID must already be set when it
            // is called.
            return new DataRowLocker(User.Current,
                                      "RessourcenHeader",
                                      "RessourcenHeaderID",
                                       headerID
                                    );
        }

        /// <summary>
        /// Wechselt in den Edit-Modus.
        /// </summary>
        /// <returns>True wenn der Modus gewechselt werden konnte, sonst false</returns>
        public bool QueryEditmode()
        {
            // The lock comes first and the reload second: a granted lock re-reads all rows through
            // Load, so unsaved in-memory changes are lost, and a caller that must keep a value has
            // to carry it across the call as WerkzeugStillegen does. A refused lock returns false
            // without reloading.
            try
            {
                if (rowLocker.QueryEditmode())
                {
                    this.Load(ID);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (EditmodeFailedException ex)
            {
                // A lock held by another user becomes an ApplicationException naming that user in
                // a translated message.
                throw new ApplicationException(Sprachtools.Translate("Das Werkzeug kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird", ex.User.VollName));
            }
        }

        /// <summary>
        /// Verlässt den Edit-Modus.
        /// </summary>
        public void LeaveEditmode()
        {
            rowLocker.LeaveEditmode();
        }

        /// <summary>
        /// Gibt an, ob das Objekt im Editier-Modus ist.
        /// </summary>
        public bool Editiermodus
        {
            get
            {
                return rowLocker.Editiermodus;
            }
        }
        /// <summary>
        /// Explicit IMeldung member that reads and writes the cached wartung field directly,
        /// without the lazy creation that Wartungsdaten performs.
        /// </summary>
        Wartung IMeldung.Wartungsdaten
        {
            get=> wartung;
            set => wartung=value;
        }
        #endregion
    }
}
