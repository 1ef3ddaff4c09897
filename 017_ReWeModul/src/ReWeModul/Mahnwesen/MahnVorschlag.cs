using System;
using System.Data;

using Fenvito.Dal.Schema;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using ReWeModul.Buchung.Data;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WährungsModul;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.FenvitoEinrichtung;

namespace ReWeModul.Mahnwesen {
    /// <summary>
    /// Diese Klasse enstpricht einem MahnVorschlag
    /// </summary>
    public class MahnVorschlag: ILockableDatensatz {
        DB_Connection     dbConn;

        User              user;

        private DataRowLocker rowVersionInfo;

        /// <summary>
        /// Gibt an, ob der MahnVorschlag im Editiermodus ist
        /// </summary>
        public bool       Editiermodus {
            get {
                return rowVersionInfo.Editiermodus;
            }
        }

        /// <summary>
        /// Das Datum der Letzten Mahnung
        /// </summary>
        public DateTime   DatumAktMahn;

        /// <summary>
        /// Das Datum,bis zu welchem die Zahlung geleistet werden muss
        /// </summary>
        public DateTime   DatumZahlungsziel;

        /// <summary>
        /// Der Gesamte Offene Betrag, bestehend aus ZinsenOPs und RestbetragOPs
        /// </summary>
        public Decimal    BetragOPs;

        /// <summary>
        /// Die zu zahlende Gebühr
        /// </summary>
        private Decimal    gebühr;

        /// <summary>
        /// Die Zinsen
        /// </summary>
        public Decimal    ZinsenOPs;


        /// <summary>
        /// Die Anschrift des Mahnvorschlags, oder des Ansprechpartners, wenn vorhanden
        /// </summary>
        public int        AnschriftID;

        /// <summary>
        /// Die Anzahl der OffenenPosten
        /// </summary>
        public int        AnzahlOPs;

        /// <summary>
        /// Die aktuelle Mahnstufe
        /// </summary>
        public int        MahnStufe;

        private int        mahnVorschlagID;

        /// <summary>
        /// Die maximale Mahnstufe der OffenenPosten, welche mit dem OP-ID Flag gemahnt werden soll
        /// </summary>
        public int        MaxMahnStufeOPs;

        /// <summary>
        /// Die SprachID durch welche der Mahnvorschlag übersetzt wird
        /// </summary>
        public int        SprachID;

        private int        währungID;

        /// <summary>
        /// Die ID des Ansprechpartners, wenn vorhanden
        /// </summary>
        private int        AnspID = -1;

        /// <summary>
        /// Der Firmenname, bzw. der Name des Ansprechpartners
        /// </summary>
        public string     Firmenname;

        private string     mahnStufenText;

        private string     mahnText;

        /// <summary>
        /// Der 3er-Code zur SprachenID
        /// </summary>
        public string     Sprachkürzelcsv;

        /// <summary>
        /// Erzeugt einen MahnVorschlag
        /// 
        /// </summary>
        /// <param name="Firma">Die Firma, die gemahnt werden soll</param>
        /// <param name="List">die Select-Anweisung um  für die Firma offene Posten zu finden</param>
        /// <param name="User">der aktuelle User</param>
        public MahnVorschlag(User User,Geschäftspartner Firma,string List) {
            user = User;
            dbConn = user.Datenbankverbindung;
            firma = Firma;
            Load();


            // With an empty select, the stored values are kept as loaded and nothing is
            // recalculated.
            if (!string.IsNullOrEmpty(List)) {
                MahnungDaten(List, true);
            }
        }

        /// <summary>
        /// Erzeugt einen MahnVorschlag
        /// 
        /// </summary>
        /// <param name="Firma">Die Firma, die gemahnt werden soll</param>
        /// <param name="List">die Select-Anweisung um  für die Firma offene Posten zu finden</param>
        /// <param name="User">der aktuelle User</param>
        /// <param name="Tage">Liefertage, um das Zahlungsziel zu bestimmen</param>
        public MahnVorschlag(User User,Geschäftspartner Firma,string List, int Tage) {
            user = User;
            dbConn = user.Datenbankverbindung;
            firma = Firma;
            // An AnspID of 0 makes Ansprechpartner stay null, so the name and address fall back to
            // the company's.
            AnspID = MahnAnsp(firma);
            DateTime Date = user.Datenbankverbindung.GetDate();
            Firmenname = Ansprechpartner==null ? firma.Firmenname : Ansprechpartner.Firmenname;
            AnschriftID = Ansprechpartner==null ? firma.Anschrift.ID : Ansprechpartner.Anschrift.ID;

            MahnungDaten(List,false);

            // The proposal ID equals the partner's ID, so there is at most one proposal per
            // partner.
            mahnVorschlagID = firma.ID;
            this.DatumAktMahn = Date;
            this.DatumZahlungsziel = Date.AddDays(Tage);

            // This inserts a new row and fails if a proposal for the partner already exists. The
            // stage stored here is the items' raw maximum stage, not the value computed in
            // MahnungDaten.
            dbConn.InsertValues("mahnvorschlag",new Parameter("MVorschlagID",mahnVorschlagID),
                            new Parameter("KundenID",firma.ID),
                            new Parameter("dateAktMahn",this.DatumAktMahn),
                            new Parameter("dateZahlungsziel",this.DatumZahlungsziel),
                            new Parameter("AnspID",Ansprechpartner),
                            new Parameter("AnschriftID",AnschriftID),
                            new Parameter("Mahnstufe", this.MaxMahnStufeOPs),
                            new Parameter("aFirma",Firmenname),
                            new Parameter("fpBetrag",this.BetragOPs),
                            new Parameter("fpZinsen",this.ZinsenOPs),
                            new Parameter("AnzahlOP",this.AnzahlOPs),
                            new Parameter("dateLtzBuch",this.DatumLtzBuch),
                            new Parameter("fpGebuehr",this.Gebühr),
                            new Parameter("bMahnstatus",this.Mahnstatus),
                            new Parameter("aText",mahnText)
                           );
            rowVersionInfo = CreateRowVersionInfo();
        }

        /// <summary>
        /// Gibt die Zeinrichtung zurück
        /// </summary>
        public FenvitoEinrichtung Zeinrichtung
        {
            get 
            {
                if(zeinrichtung == null)
                    zeinrichtung = FenvitoEinrichtung.GetEinrichtung();
                return zeinrichtung; 
            }
        }

        private FenvitoEinrichtung zeinrichtung;

        /// <summary>
        /// Liefert bzw. setzt die Aktuelle Mahnstufe
        /// </summary>
        public MahnStufe  AktMahnStufe {
            get {
                return aktMahnStufe;
            }
            set {
                aktMahnStufe = value;
            }
        }

        private MahnStufe  aktMahnStufe;
        private Ansprechpartner ansp;

        /// <summary>
        /// Liefert bzw. setzt den Ansprechpartner
        /// </summary>
        public Ansprechpartner Ansprechpartner {
            get {
                // The contact person is loaded on first access, and only for a valid AnspID.
                if (ansp == null && DatensatzToolkit.IsValidID(AnspID)) ansp = new Ansprechpartner(user, AnspID);
                return ansp;
            }
            set {
                ansp = value;
            }
        }

        private FenvitoDate datumLtzBuch;
        /// <summary>
        /// Liefert bzw. setzt das Datum der letztenBuchung
        /// </summary>
        public DateTime   DatumLtzBuch {
            get {

                // The last posting date is queried lazily once and cached; with no postings,
                // today's database date is used.
                if (datumLtzBuch == null) {
                    string s = dbConn.gettext("SELECT MAX(dateBelegDatum) FROM buchung b LEFT JOIN sachkonto sk ON b.eKontoArtSoll="
                                        + KontoArt.Sachkonto.ID.ToString(
                                        ) + " and (sk.SachkontoID=b.KontoSollID OR sk.SachkontoID=b.KontoHabenID) WHERE eFunktion="+ ((int)FiBuModul.FiBuEinrichtung.BuchungsDatenFunktion.OP).ToString());

                    if (s != null) {
                        datumLtzBuch = new FenvitoDate(DB_Connection.DBStringToDate(s));
                    }
                    else {
                        datumLtzBuch = new FenvitoDate(user.Datenbankverbindung.GetDate());
                    }
                }
                return datumLtzBuch.Date;
            }
            set {
                datumLtzBuch = new FenvitoDate(value);
            }
        }

        private Geschäftspartner firma;
        /// <summary>
        /// Liefert die Firma des MahnVorschlags
        /// </summary>
        public Geschäftspartner Firma {
            get {
                return firma;
            }
        }

        /// <summary>
        /// Liefert die Anschrift des Mahnvorschlags, also des Ansprechpartnes oder der Firma
        /// </summary>
        public Anschrift          Anschrift {
            get {
                return new WindowsControlLibrary.AnschriftControls.Anschrift(AnschriftID);
            }
        }

        private bool        isNew;
        /// <summary>
        /// Gibt an ob es ein neuer MahnVorschlag ist
        /// </summary>
        public bool          IsNew {
            get {
                return isNew;
            }
            set {
                isNew = value;
            }
        }

        public bool       Mahnstatus;

        private bool modified;
        /// <summary>
        /// Gibt an, ob an den MahnVorschlag etwas geändert wurde
        /// </summary>
        public bool Modified {
            get { return modified; }
        }

        /// <summary>
        /// Gibt an, ob ein Seitenumbruch nach dem Mahnvorschlag ist
        /// </summary>
        public bool       Seitenumbruch;

        private bool update;
        /// <summary>
        /// Liefert bzw. setzt die Gebühr des MahnVorschlags
        /// </summary>
        public Decimal      Gebühr {
            get {
                return gebühr;
            }
            set {
                gebühr = value;
            }
        }

        /// <summary>
        /// Die ID der MahnVorschlags
        /// </summary>
        public int           ID {
            get {
                return mahnVorschlagID;
            }
        }

        /// <summary>
        /// Gibt den Text für die Mahnstufe zurück bzw. setzt in
        /// </summary>
        public string MahnStufenText {
            get {
                // RTF text is returned converted to plain text; the stored value stays unchanged.
                if (Converter.IsRichText(mahnStufenText))
                    return Converter.ConvertRtfToText(mahnStufenText);
                else
                    return mahnStufenText;
            }
            set {
                mahnStufenText = value;
            }
        }


        /// <summary>
        /// Liefert bzw. setzt den MahnText
        /// </summary>
        public string MahnText {
            get {
                return mahnText;
            }
            set {
                mahnText = value;
            }
        }

        private DataRowLocker CreateRowVersionInfo() {
            return new DataRowLocker(user, "MahnVorschlag", "KundenID", firma.ID);
        }

        /// <summary>
        /// Löscht die Informationen aus dem MahnVorschlag
        /// </summary>
        public void Delete() {
             dbConn.nonquery("DELETE FROM mahnvorschlag WHERE MVorschlagID=" +ID.ToString());
        }

        /// <summary>
        /// Beendet den Editiermodus für den MahnVorschlag. Wird diese Methode nicht 
        /// aufgerufen, kann der MahnVorschlag anderweitig nicht ohne weiteres bearbeitet werden!
        /// </summary>
        public void LeaveEditmode() {
            rowVersionInfo.LeaveEditmode();
        }

        private void Load() {
            // A proposal must already exist for the partner; otherwise loading throws.
            using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT * FROM mahnvorschlag WHERE KundenID=" + firma.ID.ToString())) {
                if (!r.Read()) {
                    throw new ApplicationException(Sprachtools.Translate("Der MahnVorschlag konnte nicht gefunden werden."));
                }

                mahnVorschlagID = r.GetInt32("MVorschlagID");

                DatumLtzBuch = r.GetDateTime("dateLtzBuch");
                DatumAktMahn = r.GetDateTime("dateAktMahn");
                DatumZahlungsziel = r.GetDateTime("dateZahlungsziel");
                BetragOPs = r.GetDecimal ("fpBetrag");
                ZinsenOPs = r.GetDecimal ("fpZinsen");
                Gebühr    = r.GetDecimal ("fpGebuehr");
                AnspID    = DB_Connection.DBToInt(r["AnspID"]);
                AnschriftID = DB_Connection.DBToInt(r["AnschriftID"]);
                MahnStufe = r.GetInt32("Mahnstufe");
                AnzahlOPs = r.GetInt32("AnzahlOP");
                Firmenname = r.GetString("aFirma");
                Mahnstatus = r.GetBoolean("BMahnstatus");
                mahnText = r.GetString("aText");
                Seitenumbruch = r.GetBoolean("bSeitenumbruch");
            }

            rowVersionInfo = CreateRowVersionInfo();

        }

        private int MahnAnsp(Geschäftspartner Firma) {
            // Returns the first contact marked for reminders, or 0 when none is set.
            object o = dbConn.getScalar("SELECT AnspID FROM ansprechpartner WHERE bMahnung>0 AND KundenID=" + firma.ID.ToString()+" LIMIT 1");
            if (o != null) return Convert.ToInt32(o);
            else return 0;
        }


        /// <summary>
        /// Methode setzt den Mahnstufentext in die passende Sprache.
        /// </summary>
        /// <param name="Aktstufe">aktuelle MahnStufe</param>
        /// <param name="Aktualisierung">Aktualisierung des Vorschlags beim Generieren</param>
        /// <param name="VeralteteMahnstufe">Neu erstellter MahnVorschlag enthaelt eine veraltete Mahnstufe (prozedur aufgerufen)</param>
        /// <param name="Ansprechpartner">Ggfs. Ansprechpartner, falls bereits fuer MahnVorschlag vorhanden</param>
        public void MahnTextSetzen(MahnStufe Aktstufe, bool Aktualisierung, bool VeralteteMahnstufe, Ansprechpartner Ansprechpartner) {
            string OlddMahnText = mahnText;
            string OldMahnStufenText = mahnStufenText;

            SprachID = 0;
            mahnStufenText = "";
            mahnText = "";

            // The language is taken from the address country and, if present, the contact person's
            // language.
            SprachID = Sprache.SpracheSuchen(Anschrift.LandID, Ansprechpartner != null ? Ansprechpartner.SprachID : 0, Ansprechpartner != null ? Ansprechpartner.Sprachkürzeliso : "");

            mahnStufenText = WaWi.Belege.Base.Belege.SprachTextHolen(Aktstufe.MahnstufenText, SprachID, this.Ansprechpartner != null ? this.Ansprechpartner.Sprachkürzeliso : "", this.Ansprechpartner != null ? this.Ansprechpartner.Sprachkürzelcsv : "");
            mahnText = WaWi.Belege.Base.Belege.SprachTextHolen(Aktstufe.MahnText, SprachID, this.Ansprechpartner != null ? this.Ansprechpartner.Sprachkürzeliso : "", this.Ansprechpartner != null ? this.Ansprechpartner.Sprachkürzelcsv : "");
            string iso = dbConn.gettext("SELECT ISO639_2B FROM sprache WHERE glSprachID =" + SprachID.ToString());

            // If the language has no ISO code, the current user's language code is used.
            if (!string.IsNullOrEmpty(iso))
                Sprachkürzelcsv = iso;
            else
                Sprachkürzelcsv = User.Current.Sprache.CSVkürzel;


            // When updating and the text has changed, the new text is kept if the stage is
            // outdated or the user agrees; otherwise both old texts are restored.
            if (Aktualisierung && OlddMahnText != mahnText) {
                if (VeralteteMahnstufe) {
                    update = true;
                    return;
                }

                if (System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Base.FenvitoBaseForm4.MainWindow,
                                              Sprachtools.Translate("Es wurde ein Mahnvorschlag gefunden mit veraltetem Mahntext.\r\nMöchten Sie den Mahnvorschlag aktualisieren?"),
                                              Sprachtools.S_Achtung
                                              , System.Windows.Forms.MessageBoxButtons.YesNo
                                              )
                       == System.Windows.Forms.DialogResult.Yes) {
                    update = true;
                    return;
                }

                mahnText = OlddMahnText;
                mahnStufenText = OldMahnStufenText;

            }
        }

        /// <summary>
        /// aktualisiert den Mahnvorschlag mit Daten für die Mahnung, wie Betrag usw.
        /// </summary>
        /// <param name="List">Die Select-Anweisung, die die Informationen aus der Datenbank beschafft</param>
        /// <param name="Aktualisierung">ist es eine Aktualisierung?</param>
        public void MahnungDaten(string List, bool Aktualisierung) {
            int             Anzahl;
            Decimal       Zinsen;
            Decimal       Betrag;

            try {
                update    = false;
                Anzahl   = 0;
                Zinsen   = 0;
                Betrag   = 0;

                int MStufe = MahnStufe;
                bool bMahnstatus;
                decimal rMahngebuehr;

                int newWaehrID = User.Current.Mandant.WährungID;
                using (IDataReaderEx r = dbConn.getResultReaderEx(List)) {
                    if (r.Read()) {
                        Anzahl = r.GetInt32("Anzahl");
                        this.MaxMahnStufeOPs = r.GetInt32("Stufe");
                        Zinsen = FMath.Round(r.GetDecimal("Zinsen"));
                        Betrag = FMath.Round(r.GetDecimal("Restbetrag"));
                        newWaehrID = r.GetInt32("WaehrungID");
                    }
                }

                if (Aktualisierung) {
                    if (this.AnzahlOPs != Anzahl || this.ZinsenOPs != Zinsen ||
                        this.BetragOPs != Betrag) update = true;
                }
                this.AnzahlOPs = Anzahl;
                this.ZinsenOPs = Zinsen;
                this.BetragOPs = Betrag;
                this.währungID = newWaehrID;


                //Abfrage des Mahnstatus
                string colname = new OffenePostenTable(null).bMahnVorschlag.ColumnName;

                int startIndex = List.IndexOf(colname, StringComparison.OrdinalIgnoreCase);
                int offset = 1;

                //Der gesamte SQL-Select muss ausgewerten werden, ob offene Posten enthalten sind
                //Eine erste gefundene ID mit Mahnungsschwellenwert 0 muss berücksichtigt werden
                if (startIndex > -1) {
                    // The four extra characters cover the column name followed by "=0" with up to
                    // two spaces. If the select filters on bMahnVorschlag=0, the stage is not
                    // raised and the maximum stage is forced to 0.
                    if (List.Substring(startIndex, Math.Min(colname.Length + 4, List.Length - startIndex)).Replace(" ", "")
                        .StartsWith(colname + "=0", StringComparison.OrdinalIgnoreCase)) {
                        offset = 0;
                        MaxMahnStufeOPs = 0;
                    }
                }
                                

                bMahnstatus = AnzahlOPs > 0;

                if (Aktualisierung && bMahnstatus != Mahnstatus) update = true;

                this.Mahnstatus = bMahnstatus;

                // Without open items the stage is 0; otherwise it is the highest item stage plus
                // the offset, normally one above.
                MStufe = AnzahlOPs > 0 ? MaxMahnStufeOPs + offset : 0;

                aktMahnStufe = new MahnStufe(user, MStufe);

                if (währungID != User.Current.Mandant.WährungID) {            
                    Währung fW = Währung.GetByID(währungID);
                    // For a foreign currency, the stage fee is converted at the currency's rate
                    // and rounded to two places. Example: fee 5 at rate 1.1 gives 5.50.
                    rMahngebuehr = AnzahlOPs>0 ? FMath.Round(AktMahnStufe.Gebühr * fW.FremdwährungsKurs,2) : 0;
                }
                else {
                    rMahngebuehr = AnzahlOPs>0 ? AktMahnStufe.Gebühr : 0;
                }

                if (Aktualisierung && rMahngebuehr != Gebühr) update = true;

                Gebühr = rMahngebuehr;                      

                // MahnStufe stores the stage number minus one, with 0 kept as 0. So stage 1 and
                // stage 0 both store 0.
                MStufe = aktMahnStufe.MahnStufeNr == 0
                            ?0
                            :aktMahnStufe.MahnStufeNr - 1 ;

                if (Aktualisierung && MStufe != this.MahnStufe) update = true;
                int gespeicherteMahnStufe = this.MahnStufe;
                this.MahnStufe = MStufe;

                // The stage counts as outdated when the previously stored value does not match the
                // newly computed stage value. An outdated stage makes MahnTextSetzen take the
                // new text without asking.
                bool veraltet = Aktualisierung && MStufe != gespeicherteMahnStufe;
                MahnTextSetzen(aktMahnStufe, Aktualisierung, veraltet, this.Ansprechpartner);
                
                // Changes are saved only when an amount, count, status, fee, stage or text differs
                // from the loaded values, which can only happen when Aktualisierung is true.
                if (update) {
                    // Edit mode is requested without reloading the record, so the fields just
                    // computed are kept when Save writes them.
                    try {
                        rowVersionInfo.QueryEditmode();
                    } catch (EditmodeFailedException ex) {
                        throw new ApplicationException(Sprachtools.Translate("Der Vorschlag kann nicht bearbeitet werden, da er bereits von {0} bearbeitet wird.", ex.User.VollName));
                    }
                    Save();
                    LeaveEditmode();
                }

                update = false;
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Fordert den Editiermodus an.
        /// </summary>
        public bool QueryEditmode() {
            try {
                if (rowVersionInfo.QueryEditmode()) {
                    Load();
                    return true;
                } else {
                    return false;
                }
            } catch (EditmodeFailedException ex) {
                throw new ApplicationException(Sprachtools.Translate("Der Vorschlag kann nicht bearbeitet werden, da er bereits von {0} bearbeitet wird.", ex.User.VollName));
            }
        }

        /// <summary>
        /// Bricht die Bearbeitung des MahnVorschlag ab. Änderungen, die seit dem letzen "Save" vorgenommen
        /// werden, werden rückgängig gemacht.
        /// </summary>
        /// <remarks>
        /// Nur Wenn "Modified" auf "True" steht. Wird ein Mahnvorschlag abgebrochen, der gerade angelegt wurde,
        /// so wird er gelöscht
        /// </remarks>
        public void Reject() {
            // A new proposal is deleted from the database when it is rejected; otherwise only the
            // modified flag is reset.
            if(isNew) {
                modified = false;
                Delete();
            }
            modified = false;
        }
        
        /// <summary>
        /// Speichert die Änderungen vorübergehend in der Datenbank, damit sie nicht verloren gehen.
        /// </summary>
        public void Save() {
            dbConn.UpdateValues("mahnvorschlag", "MVorschlagId=" + mahnVorschlagID.ToString(),
                                    new Parameter("dateAktMahn", DatumAktMahn),
                                    new Parameter("dateZahlungsziel", DatumZahlungsziel),
                                    new Parameter("AnspID", Ansprechpartner),
                                    new Parameter("AnschriftID", AnschriftID),
                                    new Parameter("aFirma", Firmenname),
                                    new Parameter("dateLtzBuch", DatumLtzBuch),
                                    new Parameter("Mahnstufe", MahnStufe),
                                    new Parameter("fpBetrag", BetragOPs),
                                    new Parameter("fpZinsen", ZinsenOPs),
                                    new Parameter("AnzahlOP", AnzahlOPs),
                                    new Parameter("fpGebuehr", Gebühr),
                                    new Parameter("BMahnstatus", Mahnstatus),
                                    new Parameter("aText", mahnText),
                                    new Parameter("bSeitenumbruch",Seitenumbruch)

                                    );
            rowVersionInfo.Modify();
            modified = false;
        }
    
        /// <summary>
        /// Markiert den Datensatz als verändert
        /// </summary>
        public void SetModified() {
            modified = true;
        }

        /// <summary>
        /// Löscht alle Datensätze aus der Datenbank
        /// </summary>
        public static void DeleteAll(DB_Connection DBConn ){
            // Removes every proposal of every partner, not just one.
            DBConn.nonquery("TRUNCATE mahnvorschlag");
        }
        /// <summary>
        /// Aktualisiert die OPen für stundungen und Mahnungen
        /// </summary>
        public
         static void UpdateOP(User User, GeschäftspartnerTyp Typ) {
            try {
                FiBuParameter fp = FiBuParameter.GetFibuParameter(User);
                DateTime d          = User.Datenbankverbindung.GetDate();

                bool   mahnen      = true;
                bool   mahnvorschlag = true;
                bool   stunden      = false;
                Decimal zinsen;
                zinsen = Decimal.Zero;

                //Alle OpenPosten hohlen
                string qry = "SELECT OPID,op.MahnStufe,bMahnstatus,bMahnVorschlag,fpRestbetragHaben,fpRestbetragSoll,dateFaelligOhneSK,bStunden,fpZinsen,bMahnsperre,op.dateLtzMahn,dateNeuFaellig,MahnRhythmus,Kulanztage1,Kulanztage2,Kulanztage3,eTyp,eOPTyp,op.eZahlungsart FROM offene_posten op JOIN kunden k ON k.KundenID=op.KundenID WHERE k.eTyp="
                             + Typ.ID.ToString()
                             + " AND op.eStatus<>"+((int)BuchungsStatus.Gebucht).ToString()
                             + " AND bZVSammel=0";

                int cnt = 0;
                // All item updates run in one transaction; only an ApplicationException leads to a
                // rollback.
                User.Datenbankverbindung.BeginTransaction();
                FenvitoDataTable r = new FenvitoDataTable(User.Datenbankverbindung, qry);

                r.First();
                while (!r.EOF) {
                    // The per-item flags are reset for each row so that values from the previous
                    // item do not carry over.
                    zinsen = Decimal.Zero;
                    mahnen = true;
                    stunden = false;
                    mahnvorschlag = true;

                    DateTime dFaellig = r.GetDateTime("dateFaelligOhneSK");
                    dFaellig = dFaellig.Date;
                    DateTime dFallMitSkonto = dFaellig.AddDays(1);
                    // Days overdue are counted from the day after due date at midnight. Example:
                    // due on the 10th, today the 15th gives 15 - 11 = 4 days.
                    cnt = d.Subtract(dFallMitSkonto).Days;

                    // An item counts as deferred only while its new due date is today or later and
                    // the deferral flag is set; then it is not reminded. The stunden flag stays
                    // set while the deferral applies.
                    if (r.GetFenvitoDate("dateNeuFaellig") != null && r.GetFenvitoDate("dateNeuFaellig") >= d && r.GetBoolean("bStunden")) {
                        mahnen = false;
                        stunden = true;
                    } 
                    else {
                        stunden = false;
                    }

                    // A reminder block, or a customer paying by direct debit, also suppresses
                    // reminding regardless of the deferral.
                    if (r.GetBoolean("bMahnsperre") || (GeschäftspartnerTyp.GetByID(r.GetInt32("eTyp")) == GeschäftspartnerTyp.Kunde && ZahlungsArt.GetByID(r.GetInt32("eZahlungsart")) == ZahlungsArt.Lastschrift))
                        mahnen = false;

                    //Die Fälligkeit auf den nächsten Tag 0 Uhr setzen
                    //Wenn Kulanzzeit anliegt eine Änderung vornehmen

                    MahnStufe mst = null;
                    FenvitoDate ZLtzMahn = r.GetFenvitoDate("dateLtzMahn");

                    // A Kulanztage value of 0 on the record means the stage default from the FiBu
                    // parameters applies; the same rule holds for stages 2 and 3 and for
                    // MahnRhythmus.
                    int dauer = (r.GetInt32("Kulanztage1") == 0 ? fp.MahnStufe1.Kulanztage : r.GetInt32("Kulanztage1"));
                    DateTime dMstufe1 = dFallMitSkonto.AddDays(dauer);
                     
                    // Before the first grace period ends, no proposal is made and the item stays
                    // at stage 0, so no interest is charged because stage 0 is used for the rate.
                    if (d >= dMstufe1) {
                        switch (r.GetInt32("MahnStufe")) {
                            case 0:
                                // An item at stage 0 that was never reminded gets no proposal,
                                // even when overdue.
                                if (ZLtzMahn == null) mahnvorschlag = false;
                                break;
                            case 1:
                                dauer = (r.GetInt32("Kulanztage2") == 0 ? fp.MahnStufe2.Kulanztage : r.GetInt32("Kulanztage2"));

                                // Without a last reminder date, the next interval is measured from
                                // the day after due date.
                                if (ZLtzMahn == null) ZLtzMahn = dFallMitSkonto;

                                // The extra day means the full grace period must have passed, not
                                // just begun. Example: last reminder on the 1st with 7 days gives
                                // a proposal from the 9th.
                                mahnvorschlag = d >= ZLtzMahn.Date.AddDays(dauer + 1);
                                break;
                            case 2:
                                dauer = (r.GetInt32("Kulanztage3") == 0 ? fp.MahnStufe3.Kulanztage : r.GetInt32("Kulanztage3"));

                                if (ZLtzMahn == null) ZLtzMahn = dFallMitSkonto;

                                mahnvorschlag = d >= ZLtzMahn.Date.AddDays(dauer + 1);
                                break;
                            default:
                                dauer = (r.GetInt32("MahnRhythmus") == 0 ? fp.MahnRhythmus : r.GetInt32("MahnRhythmus"));

                                if (ZLtzMahn == null) ZLtzMahn = dFallMitSkonto;

                                mahnvorschlag = d >= ZLtzMahn.Date.AddDays(dauer + 1);
                                break;
                        }
                        // The proposed stage is one above the current one only when a proposal is
                        // made; otherwise the current stage is kept for the interest rate.
                        mst = new MahnStufe(User, r.GetInt32("MahnStufe") + (mahnvorschlag ? 1 : 0));
                    }
                    else {
                        mahnvorschlag = false;
                        mst = new MahnStufe(User,0);
                    }

                    if (mahnen && mst.Zinssatz != Decimal.Zero) {
                        // Interest runs on the net open balance (Soll minus Haben) at the stage's
                        // annual rate over a 360-day year, multiplied by the days past due.
                        // Example: 1000 net at 9 % for 40 days gives 1000 * 9 / 100 / 360 * 40 =
                        // 10.
                        zinsen = FMath.Round(((r.GetDecimal("fpRestbetragSoll") - r.GetDecimal("fpRestbetragHaben")) * mst.Zinssatz / 100M / 360M) * cnt);
                    }

                    OffenePosten op = new OffenePosten(User, r.GetInt32("OPID"));
                    // An item that cannot be put into edit mode or saved is skipped silently so
                    // that the other items in the transaction still get updated.
                    try {
                        op.QueryEditmode();
                        op.MahnVorschlag = mahnvorschlag;
                        op.Stunden = stunden;
                        op.Mahnen = mahnen;
                        op.Zinsen = zinsen;
                        op.Save();
                        op.LeaveEditmode();
                    }
                    catch {
                    }
                    r.Next();
                }
                User.Datenbankverbindung.Commit();
            }
            catch (ApplicationException ex) {
                User.Datenbankverbindung.Rollback();
                throw ex;
            }
        }
    }
}
