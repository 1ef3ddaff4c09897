/*
 * Represents one payment term row of the zahlungsbedingungen table: net days, two cash-discount
 * periods with their rates, fixed-date flags, a hidden marker and a description held as RTF,
 * optionally linked to a multilingual text. Objects come into being in one of three ways:
 * inserting a fresh row whose Matchcode comes from a running number, copying an existing term into
 * a new row, or loading one by Matchcode or ZBEDID through Load. Every public constructor then
 * attaches a DataRowLocker. Editing runs QueryEditmode (lock and reload), then changes, then Save
 * or Reject, and finally LeaveEditmode. Static helpers find or create terms by description and
 * compute due dates from a start date.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Zahlungsbedingungen
{
    public class Zahlungsbedingung : ILockableDatensatz
    {
        [ZephirNonSerialisable()]
        public DB_Connection dbConn;
        /// <summary>
        /// Primary key (column ZBEDID), assigned by InsertNew for new rows or read by Load. ID 1 is
        /// the standard term: GetStandardZBedingung loads it and Delete refuses to remove it.
        /// </summary>
        public int ZahlungsbedingungenID;
        [ZephirNonSerialisable()]
        public readonly User User;
        /// <summary>
        /// Second cash-discount period in days, with its rate in SkontoSatz2 (column fpskonto2).
        /// Format and Save pair these with SkontoTage/SkontoSatz.
        /// </summary>
        int skontoTage2;
        public decimal SkontoSatz2;
        int skontoTage;
        public decimal SkontoSatz;
        int nettoTage;
        public int NettoTage
        {
            get { return nettoTage; }
            set { nettoTage = value; }
        }
        /// <summary>
        /// These three dates are plain holders. Neither Load nor Save touches them, so callers must
        /// fill them themselves, for example from Fälligkeitsdatumausrechnen.
        /// </summary>
        ZephirDate datumFällig;
        public ZephirDate DatumFällig
        {
            get { return datumFällig; }
            set { datumFällig = value; }
        }
        ZephirDate datumSkonto1;
        public ZephirDate DatumSkonto1
        {
            get { return datumSkonto1; }
            set { datumSkonto1 = value; }
        }
        ZephirDate datumSkonto2;
        public ZephirDate DatumSkonto2
        {
            get { return datumSkonto2; }
            set { datumSkonto2 = value; }
        }
        /// <summary>
        /// Running-number source for Matchcode. Only the two inserting constructors set it, and
        /// Save saves it only while the record is new.
        /// </summary>
        LaufendeNummer lfdnr;
        public LaufendeNummer LaufendeNummer
        {
            get { return lfdnr; }
        }
        /// <summary>
        /// The inserting constructors set isnew and modified, and a successful Save clears them.
        /// deleted is set only after Delete commits.
        /// </summary>
        bool isnew;
        bool modified;
        bool deleted;
        public bool IsNew
        {
            get { return isnew; }
        }
        public bool Modified
        {
            get { return modified; }
        }
        /// <summary>
        /// Row lock on zahlungsbedingungen/ZBEDID. It stays null for objects built with the private
        /// constructor, which LeaveEditmode tolerates.
        /// </summary>
        private DataRowLocker rowVersionInfo;
        public bool Editiermodus
        {
            get { return rowVersionInfo.Editiermodus; }
        }
        MehrsprachenText mehrsprachenText;
        public MehrsprachenText MehrsprachenText
        {
            get
            {
                // Loaded lazily with the current session user rather than this.User. An ID of 0
                // means there is no multilingual text, and the property then stays null.
                if (mehrsprachenText == null)
                    if (mehrsprachenTextID != 0)
                    {
                        mehrsprachenText = new MehrsprachenText(WindowsControlLibrary.Benutzerverwaltung.User.Current, mehrsprachenTextID, false);
                    }
                return mehrsprachenText;
            }
            set
            {
                mehrsprachenText = value;
            }
        }

        /// <summary>
        /// Erzeugt bzw. Läd den übersetzen Text
        /// </summary>
        public string BezeichnungÜbersetztAlsRTF
        {
            get
            {
                // Picks the entry whose SprachID is the user's base language. That entry's RTF is
                // used unless it is empty, or unless it is RTF without visible text while
                // Bezeichnung has some; in those cases Bezeichnung as RTF is used. With no
                // matching entry, or no multilingual text at all, Bezeichnung converted to RTF is
                // returned.
                string result = "";
                if (MehrsprachenText != null)
                {
                    bool found = false;
                    foreach (SprachText txt in MehrsprachenText.Texte)
                    {
                        if (txt.SprachID == User.Sprache.BasisSprachID)
                        {
                            result = txt.Rtf;
                            if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(this.Bezeichnung)
                                || (result != "" && string.IsNullOrEmpty(Converter.ConvertRtfToText(result)) && !string.IsNullOrEmpty(Converter.ConvertRtfToText(this.Bezeichnung))))
                            {
                                result = Converter.ConvertToRtfIfNot(this.Bezeichnung);
                            }
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        result = Converter.ConvertToRtfIfNot(this.Bezeichnung);
                    }
                }
                else
                {
                    result = Converter.ConvertToRtfIfNot(this.Bezeichnung);
                }
                return result;
            }
        }
        bool fixeTermine;
        public bool FixeTermine
        {
            get
            {
                return fixeTermine;
            }
            set
            {
                fixeTermine = value;
            }
        }
        bool folgemonat;
        public bool Folgemonat
        {
            get
            {
                return folgemonat;
            }
            set
            {
                folgemonat = value;
            }
        }
        /// <summary>
        /// Stored as an int: 0 means visible and any other value means hidden. Hide writes a value
        /// taken from NextAvailableID here.
        /// </summary>
        int hidden;
        public bool Hidden
        {
            get
            {
                return hidden != 0;
            }
        }
        int mehrsprachenTextID;
        public int MehrsprachenTextID
        {
            get
            {
                return mehrsprachenTextID;
            }
            set
            {
                mehrsprachenTextID = value;
            }
        }
        public string BezeichnungÜbersetzt
        {
            get
            {
                // Plain-text counterpart of BezeichnungÜbersetztAlsRTF. An empty base-language
                // entry falls back to Bezeichnung, and so does a missing entry; both are converted
                // from RTF to text. Without any multilingual text, Bezeichnung is converted only
                // if it is RTF.
                string result = "";
                if (MehrsprachenText != null)
                {
                    bool found = false;
                    foreach (SprachText txt in MehrsprachenText.Texte)
                    {
                        if (txt.SprachID == User.Sprache.BasisSprachID)
                        {
                            result = Converter.ConvertRtfToText(txt.Rtf);
                            if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(this.Bezeichnung))
                            {
                                result = Converter.ConvertRtfToText(this.Bezeichnung);
                            }
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        result = Converter.ConvertRtfToText(this.Bezeichnung);
                    }
                }
                else
                {
                    result = Converter.IsRichText(this.Bezeichnung) ? Converter.ConvertRtfToText(this.Bezeichnung) : this.Bezeichnung;
                }
                return result;
            }
        }
        public string BezeichnungÜbersetzAlsText
        {
            get
            {
                // Same lookup as BezeichnungÜbersetzt. It differs only when no base-language entry
                // exists: there ConvertToTextIfNot is used instead of an unconditional RTF-to-text
                // conversion.
                string result = "";
                if (MehrsprachenText != null)
                {
                    bool found = false;
                    foreach (SprachText txt in MehrsprachenText.Texte)
                    {
                        if (txt.SprachID == User.Sprache.BasisSprachID)
                        {
                            result = Converter.ConvertRtfToText(txt.Rtf);
                            if (string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(this.Bezeichnung))
                            {
                                result = Converter.ConvertRtfToText(this.Bezeichnung);
                            }
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        result = Converter.ConvertToTextIfNot(this.Bezeichnung);
                    }
                }
                else
                {
                    result = (Converter.IsRichText(this.Bezeichnung) ? Converter.ConvertRtfToText(this.Bezeichnung) : this.Bezeichnung);
                }
                return result;
            }
        }

        public int SkontoTage
        {
            get
            {
                return skontoTage;
            }
            set
            {
                skontoTage = value;
            }
        }
        public int SkontoTage2
        {
            get
            {
                return skontoTage2;
            }
            set
            {
                skontoTage2 = value;
            }
        }

        /// <summary>
        /// Business number shown in pickers (column aMatchcode). New records take it from the
        /// running number, and both PickerValidating and the Matchcode constructor look records up
        /// by it.
        /// </summary>
        public String Matchcode;
        public string beschreibung;
        public string Beschreibung
        {
            get
            {
                return beschreibung;
            }
            set
            {
                beschreibung = value;
            }
        }
        public string bezeichnung;
        public string Bezeichnung
        {
            get
            {
                return bezeichnung;
            }
            set
            {
                // Plain input is wrapped in RTF with the document-line font, so after Load or any
                // assignment the field holds RTF. On Save, UpdateMehrsprachenTextAndSaveIt may
                // then turn it into a new multilingual text.
                bezeichnung = Converter.IsRichText(value) ? value : Converter.ConvertToRTFIfNotundSetSchriftartAlsBelegTexteZeile(value);
            }
        }
        public string Bezeichnung_Text
        {
            get
            {
                return bezeichnung.ConvertToTextIfNot();
            }
            set
            {
                if (Converter.IsRichText(value))
                {
                    value = Converter.ConvertRtfToText(value);
                }
                // Plain text goes into the field directly, bypassing the RTF wrapping done by the
                // Bezeichnung setter.
                bezeichnung = value;
                // Detaching the multilingual text makes Save write TextID as null. Because the
                // field is not RTF, UpdateMehrsprachenTextAndSaveIt creates no new text either.
                mehrsprachenTextID = 0;
                this.MehrsprachenText = null;
            }
        }

        /// <summary>
        /// Wenn die Bezeichnung noch keinen Wert gehabt hat wird dieser erstellt 
        /// Format:  3 Tage netto, 8 Tage 3% Skonto
        /// </summary>
        public void ApplyFormat()
        {
            // Only an exactly empty string triggers this; a null field stays untouched. The
            // generated text goes straight into the field, bypassing the setter's RTF wrapping.
            if (this.Bezeichnung == "")
            {
                this.bezeichnung = Format();
            }
        }

        #region Konstruktor

        /// <summary>
        /// Legt eine neue(!) Zahlungsbedingung an und lädt diese sofort in das Objekt
        /// </summary>
        /// <param name="User"></param>
        public Zahlungsbedingung(User User)
        {
            // Everything runs in one transaction: the running number supplies the Matchcode and
            // InsertNew writes the minimal row. The row lock is created only after the commit.
            this.User = User;
            this.dbConn = this.User.Datenbankverbindung;
            try
            {
                this.dbConn.BeginTransaction();
                this.modified = true;
                this.isnew = true;
                this.lfdnr = new LaufendeNummer(this.dbConn, false, "zahlungsbedingungen", "aMatchcode", " 1=1 ", true);
                this.Matchcode = this.lfdnr.Nummer;
                this.InsertNew();
                // Alle Standardwerte sind bereits initialisiert
                dbConn.Commit();
                this.rowVersionInfo = this.CreateDataRowLocker();
            }
            catch (Exception e)
            {
                // On any failure the insert is rolled back and the exception is rethrown to the
                // caller.
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Copies another term into a new row with a new Matchcode. A multilingual text is
        /// duplicated under a new ID, so the two records do not share one text. The copied values
        /// are set after InsertNew and reach the database only when Save is called.
        /// </summary>
        public Zahlungsbedingung(Zahlungsbedingung AktZahlungsbedingung)
        {
            this.User = AktZahlungsbedingung.User;
            this.dbConn = AktZahlungsbedingung.dbConn;
            try
            {
                this.modified = true; // Für das form
                this.isnew = true; // Um nachzuzählen
                this.dbConn.BeginTransaction();
                this.lfdnr = new LaufendeNummer(this.dbConn, false, "zahlungsbedingungen", "aMatchcode", " 1=1 ", false);
                if (AktZahlungsbedingung.MehrsprachenTextID.IsValidID())
                {
                    this.mehrsprachenTextID = WindowsControlLibrary.SpecialControls.MehrsprachenText.Duplicate(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung, AktZahlungsbedingung.MehrsprachenTextID);
                    this.mehrsprachenText = new MehrsprachenText(WindowsControlLibrary.Benutzerverwaltung.User.Current, this.mehrsprachenTextID, false);
                }
                this.Matchcode = this.lfdnr.Nummer;
                this.InsertNew();
                this.SkontoTage = AktZahlungsbedingung.SkontoTage;
                this.NettoTage = AktZahlungsbedingung.NettoTage;
                this.SkontoSatz = AktZahlungsbedingung.SkontoSatz;
                this.SkontoTage2 = AktZahlungsbedingung.SkontoTage2;
                this.SkontoSatz2 = AktZahlungsbedingung.SkontoSatz2;
                this.beschreibung = AktZahlungsbedingung.Beschreibung;
                // Copied as plain text, which the Bezeichnung setter wraps back into RTF with the
                // standard font.
                this.Bezeichnung = AktZahlungsbedingung.Bezeichnung.ConvertToTextIfNot();
                this.FixeTermine = AktZahlungsbedingung.FixeTermine;
                this.Folgemonat = AktZahlungsbedingung.Folgemonat;
                this.rowVersionInfo = this.CreateDataRowLocker();
                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }


        /// <summary>
        /// Returns "1 Tag" for exactly 1, otherwise the number plus " Tage", both translated; 0
        /// yields "0 Tage".
        /// </summary>
        private string AddTage(int Tage)
        {
            if (Tage == 1)
            {
                return Sprachtools.Translate("1 Tag");
            }
            return Tage.ToString() + Sprachtools.Translate(" Tage");
        }


        /// <summary>
        /// Builds the generated description. Example: FixeTermine true, Folgemonat false, NettoTage
        /// 30, SkontoTage 8, SkontoSatz 3, SkontoTage2 14 and SkontoSatz2 2 give "Fixe Termine,30
        /// Tage Netto, 8 Tage 3% Skonto / 14 Tage 2% Skonto" (untranslated). The second discount is
        /// included even when its days and rate are zero.
        /// </summary>
        private string Format()
        {

            return (this.FixeTermine ? Sprachtools.Translate("Fixe Termine") + (this.Folgemonat ? Sprachtools.Translate(" (Folgemonat),") : ",") : "")
                + this.AddTage(this.NettoTage) + Sprachtools.Translate(" Netto, ") + this.AddTage(this.SkontoTage) + " " + this.SkontoSatz.ToString() + Sprachtools.Translate("% Skonto / ") + this.AddTage(this.SkontoTage2) + " " + this.SkontoSatz2.ToString() + Sprachtools.Translate("% Skonto");
        }
        /// <summary>
        /// Loads by Matchcode, quoting the value with ValueToDBValue. A missing record raises the
        /// ApplicationException from Load.
        /// </summary>
        public Zahlungsbedingung(User User, string Matchcode)
        {
            this.User = User;
            this.dbConn = this.User.Datenbankverbindung;
            this.Load("amatchcode = " + Matchcode.ValueToDBValue());
            this.rowVersionInfo = this.CreateDataRowLocker();
        }

        /// <summary>
        /// Sets only the user and connection, with no row loaded and no lock. The static
        /// LadenOderErstellen methods use it as a target for Load, so records they find this way
        /// carry no DataRowLocker.
        /// </summary>
        Zahlungsbedingung(User User, bool Priv)
        {
            this.User = User;
            this.dbConn = this.User.Datenbankverbindung;
        }

        /// <summary>
        /// Loads by primary key. GetStandardZBedingung and the picker's ZahlungsbedingungID setter
        /// use this constructor.
        /// </summary>
        public Zahlungsbedingung(User User, int ZahlungsbedingungenID)
        {
            this.User = User;
            this.dbConn = this.User.Datenbankverbindung;
            this.Load("ZBEDID=" + ZahlungsbedingungenID.ToString());
            this.rowVersionInfo = this.CreateDataRowLocker();
        }
        #endregion

        public bool Deleted
        {
            get
            {
                return this.deleted;
            }
        }

        #region datenbank
        /// <summary>
        /// The locker is keyed by table, key column and the current ID, so ZahlungsbedingungenID
        /// must already be set when this is called.
        /// </summary>
        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(this.User, "zahlungsbedingungen", "ZBEDID", this.ID);
        }
        public void Save()
        {
            try
            {
                // ApplyFormat runs before the transaction begins, so an empty description is
                // filled in before the row is written.
                this.ApplyFormat();
                this.dbConn.BeginTransaction();
                // The multilingual text is saved first, so a newly created text already has its ID
                // in mehrsprachenTextID when the TextID column is written.
                UpdateMehrsprachenTextAndSaveIt();
                // The parameter named TextID receives mehrsprachenTextID, or null when there is
                // no multilingual text.
                this.dbConn.UpdateValues("zahlungsbedingungen", "ZBEDID=" + this.ZahlungsbedingungenID.ToString(),
                        new Parameter("aMatchcode", this.Matchcode),
                        new Parameter("aBezeichnung", this.Bezeichnung),
                        new Parameter("SkontoTage", this.SkontoTage),
                        new Parameter("NettoTage", this.NettoTage),
                        new Parameter("fpskonto", this.SkontoSatz),
                        new Parameter("SkontoTage2", this.SkontoTage2),
                        new Parameter("fpskonto2", this.SkontoSatz2),
                        new Parameter("TextID", this.MehrsprachenText != null ? (object)this.mehrsprachenTextID : null),
                        new Parameter("aBeschreibung", this.beschreibung),
                        new Parameter("bFixTermine", this.FixeTermine),
                        new Parameter("bFolgemonat", this.folgemonat),
                        new Parameter("bHidden", this.hidden));
                // The running number is saved only for new records, inside the same transaction as
                // the row update.
                if (this.IsNew)
                {
                    this.lfdnr.Save();
                }
                dbConn.Commit();
                // The flags are cleared only after a successful commit; a failure leaves IsNew and
                // Modified set.
                this.isnew = false;
                this.modified = false;
            }
            catch (ZephirDuplicateEntryException E)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Die Nummer war schon vorhanden."), E);
            }
            catch (Exception E)
            {
                dbConn.Rollback();
                throw E;
            }
        }

        private void UpdateMehrsprachenTextAndSaveIt()
        {
            MehrsprachenText text = this.MehrsprachenText;
            // A new multilingual text is created only when none exists and Bezeichnung is RTF with
            // visible text. An existing text is simply saved again.
            if (text == null && bezeichnung.IsRichText() && !string.IsNullOrEmpty(Converter.ConvertRtfToText(this.Bezeichnung)))
            {
                // a new text, whose first entry is in the client's language
                this.MehrsprachenText = new MehrsprachenText(User.Current, 0, false);
                MehrsprachenText.Texte[0].Rtf = this.Bezeichnung;
                text = this.MehrsprachenText;
                text.Save();
                // The new ID is copied back so Save can write it to the TextID column.
                mehrsprachenTextID = text.ID;
            }
            else if (text != null)
                text.Save();
        }

        /// <summary>
        /// hiermit kann ein bestehender Datensatz gelöscht werden.
        /// </summary>
        /// <param name="ZbedID"></param>
        public static void Delete(int ZbedID)
        {
            // Deletes only the row with this ID, on the current session user's connection. No lock
            // check, multilingual-text cleanup or flag change happens here.
            WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("delete from " +
                "Zahlungsbedingungen where ZBEDID=" + ZbedID.ToString());
        }

        public void Delete()
        {
            // ID 1 is the standard payment term that GetStandardZBedingung loads.
            if (this.ZahlungsbedingungenID == 1)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Standardzahlungsbedingung darf nicht gelöscht werden."));
            }
            if (this.Deleted)
            {
                throw new ApplicationException(Sprachtools.Translate("Diese Zahlungsbedingung ist bereits gelöscht."));
            }
            // Takes the row lock and reloads the row; throws an ApplicationException if another
            // user holds the lock.
            QueryEditmode();
            try
            {
                this.dbConn.BeginTransaction();
                Delete(this.ZahlungsbedingungenID);
                // The multilingual text is deleted in the same transaction as the row.
                if (MehrsprachenText != null)
                    MehrsprachenText.Delete();
                this.dbConn.Commit();
                this.deleted = true;
            }
            catch (DatabaseLibrary.Base.ZephirConstraintException)
            {
                dbConn.Rollback();
                this.Hide();
                this.LeaveEditmode();
            }
        }

        /// <summary>
        /// Versteckt die Zahlungsbedingung in den Suchen.
        /// </summary>
        private void Hide()
        {
            // hidden receives the next free bHidden value, and Save writes it together with all
            // other fields. Any nonzero value makes Hidden true, so the picker refuses the record.
            this.dbConn.BeginTransaction();
            this.hidden = this.dbConn.NextAvailableID("Zahlungsbedingungen", "bhidden");
            this.Save();
            this.dbConn.Commit();
        }
        void InsertNew()
        {
            // Takes the next free ZBEDID and inserts a row with only the key, the Matchcode and
            // bHidden 0 (visible). Both inserting constructors call it inside their transaction.
            this.ZahlungsbedingungenID = dbConn.NextAvailableID("zahlungsbedingungen",
                "ZBEDID");
            this.dbConn.InsertValues("Zahlungsbedingungen", new Parameter("ZBEDID", this.ZahlungsbedingungenID),
                new Parameter("aMatchcode", this.Matchcode)
                , new Parameter("bHidden", 0));
        }

        /// <summary>
        /// Hiermit kann der Datensatz explizit freigegeben werden, also wenn die Bearbeitung der Daten abgebrochen wird.
        /// Dadurch muss der Benutzer z.b. nicht warten bis die "halbe Stunde Timeout" abgelaufen ist.
        /// </summary>
        public void LeaveEditmode()
        {
            // rowVersionInfo is null for objects from the private constructor; this guard makes
            // the call do nothing for them.
            if (rowVersionInfo != null)
            {
                rowVersionInfo.LeaveEditmode();
            }
        }


        /// <summary>
        /// Lädt die Zahlungsbedingung mit den angegebenen Daten.
        /// </summary>
        /// <param name="Bedingung">SQL Where statement, z.B. MAT = 'A-1'</param>
        private void Load(string Bedingung)
        {
            // Bedingung is inserted verbatim into the WHERE clause, so callers must quote values
            // themselves, as the Matchcode and Bezeichnung lookups do with ValueToDBValue. Only
            // the first matching row is read.
            using (IDataReaderEx rd = this.dbConn.getResultReaderEx("SELECT * FROM zahlungsbedingungen WHERE "
                + Bedingung))
            {
                if (!rd.Read())
                {
                    // Both LadenOderErstellen methods catch this ApplicationException to detect
                    // that no matching record exists.
                    throw new ApplicationException(Sprachtools.Translate("Die Zahlungsbedingung konnte nicht gefunden werden"));
                }
                this.Matchcode = rd["aMatchcode"].ToString();
                this.SkontoTage = int.Parse(rd["SkontoTage"].ToString());
                this.NettoTage = int.Parse(rd["NettoTage"].ToString());
                this.SkontoSatz = Decimal.Parse(rd["fpskonto"].ToString());
                this.SkontoTage2 = int.Parse(rd["SkontoTage2"].ToString());
                this.SkontoSatz2 = Decimal.Parse(rd["fpskonto2"].ToString());
                this.beschreibung = rd["aBeschreibung"].ToString();
                this.ZahlungsbedingungenID = rd.GetInt32("ZBedID");
                // Goes through the Bezeichnung setter, so plain text from the database is wrapped
                // in RTF.
                this.Bezeichnung = rd.GetString("aBezeichnung");
                this.FixeTermine = rd.GetBoolean("bFixTermine");
                this.Folgemonat = rd.GetBoolean("bFolgemonat");
                this.hidden = rd.GetInt32("bHidden");
                // Only the ID is read here; the MehrsprachenText property loads the text itself
                // lazily.
                this.MehrsprachenTextID = rd.GetNullsafeInt("TextID");
            }
        }
        /// <summary>
        /// Sorgt dafür das der Datensatz frisch aus der Datenbank geladen wird.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                // A successful lock triggers a reload, so editing starts from the current database
                // state.
                if (this.rowVersionInfo.QueryEditmode())
                {
                    this.Load("ZBEDID=" + this.ID.ToString());
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException E)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Zahlungsbedingung kann nicht " +
                    "bearbeitet werden da sie bereits von {0} bearbeitet wird.", E.User.VollName));
            }
        }
        #endregion

        public static Zahlungsbedingung GetStandardZBedingung(User User)
        {
            return new Zahlungsbedingung(User, 1);
        }

        public static Zahlungsbedingung LadenOderErstellen(ZahlungsbedingungXML XML)
        {
            // Looks the term up by its exact description. If Load reports it missing, the
            // inserting constructor creates a new record, which is filled from the XML values and
            // saved; the description passes through the Bezeichnung setter and is stored as RTF.
            Zahlungsbedingung result = new Zahlungsbedingung(User.Current, true);
            try
            {
                result.Load("aBezeichnung = " + XML.aBezeichnung.ValueToDBValue());
            }
            catch (ApplicationException)
            {
                result = new Zahlungsbedingung(WindowsControlLibrary.Benutzerverwaltung.User.Current)
                {
                    SkontoTage = XML.SkontoTage,
                    SkontoSatz = XML.fpSkonto,
                    SkontoTage2 = XML.SkontoTage2,
                    SkontoSatz2 = XML.fpSkonto2,
                    NettoTage = XML.NettoTage,
                    Bezeichnung = XML.aBezeichnung,
                    beschreibung = XML.aBeschreibung,
                    FixeTermine = XML.bFixTermine,
                    Folgemonat = XML.bFolgemonat
                };
                result.Save();
            }
            return result;
        }

        public static Zahlungsbedingung LadenOderErstellen(User User, string Bezeichnung, string Netto, string Ssatz1, string Stage1, string Ssatz2, string Stage2, bool Vorkasse = false)
        {
            Zahlungsbedingung result = new Zahlungsbedingung(User, true);

            try
            {
                result.Load("aBezeichnung=" + Bezeichnung.ValueToDBValue());
            }
            catch (ApplicationException)
            {
                // Detects the culture's decimal separator. Where '.' is a group separator,
                // decimal.Parse("1.1") yields 11, so '.' in the rates is replaced by ',';
                // otherwise ',' is replaced by '.'. For example, "2.5" under such a culture
                // becomes "2,5" and parses as 2.5.
                char stella = '.';
                char stellt = ',';
                decimal baf = decimal.Parse("1.1");
                if (baf > 10.9m && baf < 11.1m)
                {
                    stella = ',';
                    stellt = '.';
                }
                int netto = 0;
                int Stage1i = 0;
                int Stage2i = 0;
                decimal ss1 = 0;
                decimal ss2 = 0;
                string bezeichn = "";
                // Vorkasse ignores all numeric inputs and leaves every day count and rate at 0.
                if (Vorkasse)
                {
                    bezeichn = "Vorkasse";
                }
                else
                {
                    // Each input is parsed separately and only a FormatException is swallowed. An
                    // unparsable field therefore drops out of the description and stays 0, while
                    // other exceptions, such as those raised for a null string, propagate.
                    try
                    {
                        netto = int.Parse(Netto);
                        bezeichn += string.Format("{0} Tage netto", netto);
                    }
                    catch (FormatException)
                    {
                    }
                    try
                    {
                        Stage1i = int.Parse(Stage1);
                        if (Stage1i > 0)
                            bezeichn += string.Format(", {0} Tage ", Stage1i);
                    }
                    catch (FormatException)
                    {
                    }
                    try
                    {
                        ss1 = decimal.Parse(Ssatz1.Replace(stellt, stella));
                        if (ss1 > 0.0m)
                        {
                            // Under a comma culture, a rate of 2.0 formats as "2,0% Skonto " and
                            // the Replace shortens it to "2% Skonto ".
                            string bap = string.Format("{0}% Skonto ", ss1);
                            if (!bezeichn.EndsWith(" "))
                                bezeichn += " ";
                            bezeichn += bap.Replace(",0%", "%");
                        }
                    }
                    catch (FormatException)
                    {
                    }
                    try
                    {
                        Stage2i = int.Parse(Stage2);
                        if (Stage2i > 0)
                            bezeichn += string.Format(", {0} Tage ", Stage2i);
                    }
                    catch (FormatException)
                    {
                    }
                    try
                    {
                        ss2 = decimal.Parse(Ssatz2.Replace(stellt, stella));
                        // The second rate is used only when its period is positive, whereas the
                        // first rate is added even without a first period.
                        if (ss2 > 0.0m && Stage2i > 0)
                        {
                            string bap = string.Format("{0}% Skonto ", ss2);
                            bezeichn += bap.Replace(",0%", "%");
                        }
                    }
                    catch (FormatException)
                    {
                    }
                    // Example under a comma culture: Netto "30", Stage1 "10", Ssatz1 "2,0" and
                    // empty second fields give "30 Tage netto, 10 Tage 2% Skonto". Trailing spaces
                    // and a trailing comma are removed.
                    bezeichn = bezeichn.Trim().TrimEnd(',').Trim();
                }
                try
                {
                    //es kann auch sein das die zahlungsbedingung schon geladen ist wurde sogar gerade eben erstellt.
                    result.Load("aBezeichnung=" + bezeichn.ValueToDBValue());
                }
                catch (ApplicationException)
                {
                    result = null;
                }
                if (result == null)
                {
                    // Bezeichnung_Text stores the generated text as plain text with no
                    // multilingual link. FixeTermine and Folgemonat keep their default of false.
                    result = new Zahlungsbedingung(User)
                    {
                        NettoTage = netto,
                        SkontoTage = Stage1i,
                        SkontoSatz = ss1,
                        SkontoTage2 = Stage2i,
                        SkontoSatz2 = ss2,
                        Bezeichnung_Text = bezeichn.Trim()
                    };
                    result.Save();
                }
            }
            return result;
        }

        /// <summary>
        /// Without fixed dates, Differenztage is a number of days added to the start date. With
        /// fixed dates it is a day of the month, and the result is the next occurrence of that day
        /// on or after the start date. Folgemonat adds a further month only when the start day is
        /// not past the target day. A value of 0 returns the start date unchanged in both modes.
        /// </summary>
        public static ZephirDate Fälligkeitsdatumausrechnen(ZephirDate Ursprungsdatum, int Differenztage, bool Fixetermine, bool Folgemonat)
        {
            ZephirDate fälligkeit = Ursprungsdatum;
            ZephirDate ursprungsdatum = fälligkeit;
            if (Differenztage == 0)
            {
                return fälligkeit;
            }
            if (!Fixetermine)
            {
                fälligkeit = fälligkeit.AddDays(Differenztage);
            }
            else
            {
                // Days below 29 exist in every month, so a simple same-month or next-month move is
                // enough. Example with target 15: 10 Mar gives 15 Mar (15 Apr with Folgemonat); 20
                // Mar gives 20 Apr minus 5 days, which is 15 Apr; 15 Mar stays 15 Mar unless
                // Folgemonat is set.
                if (Differenztage < 29)
                {
                    if (fälligkeit.Date.Day < Differenztage)
                    {
                        fälligkeit = fälligkeit.AddDays(Differenztage - fälligkeit.Date.Day);
                        if (Folgemonat)
                        {
                            fälligkeit = fälligkeit.Date.AddMonths(1);
                        }
                    }
                    else
                    {
                        if (fälligkeit.Date.Day > Differenztage)
                        {
                            // AddMonths clamps to the end of the month. For example, 31 Jan
                            // becomes 28 Feb 2023, and subtracting the difference of 13 days gives
                            // 15 Feb for target 15.
                            fälligkeit = fälligkeit.Date.AddMonths(1);
                            fälligkeit = fälligkeit.Date.AddDays((fälligkeit.Date.Day - Differenztage) * -1);
                        }
                        else if (Folgemonat)
                        {
                            fälligkeit = fälligkeit.Date.AddMonths(1);
                        }
                    }
                }
                else
                {
                    // Targets of 29 and above may not exist in every month, so a result that
                    // spills into the next month is pulled back to the last day of the intended
                    // month. Example: 10 Feb 2023 with target 30 goes 20 days on to 2 Mar, which
                    // is stepped back 2 days to 28 Feb.
                    if (fälligkeit.Date.Day < Differenztage)
                    {
                        fälligkeit = fälligkeit.AddDays(Differenztage - fälligkeit.Date.Day);
                        if (ursprungsdatum.Date.Month < fälligkeit.Date.Month)
                        {
                            if (!Folgemonat)
                            {
                                fälligkeit = fälligkeit.AddDays(fälligkeit.Date.Day * -1);
                            }
                            else
                            {
                                // With Folgemonat the target is reapplied from the first of the
                                // next month: 1 Mar plus 29 days gives 30 Mar, clamped to that
                                // month's last day if the addition overflows.
                                fälligkeit = fälligkeit.AddDays(fälligkeit.Date.Day * -1 + 1);
                                int monat = fälligkeit.Date.Month;
                                fälligkeit = fälligkeit.AddDays(Differenztage - 1);
                                if (monat < fälligkeit.Date.Month)
                                {
                                    fälligkeit = fälligkeit.AddDays(fälligkeit.Date.Day * -1);
                                }
                            }
                        }
                        else if (Folgemonat)
                        {
                            // The target was reached within the same month; for example, 10 Mar
                            // with target 31 gives 31 Mar. Folgemonat then moves it a month on,
                            // clamped by AddMonths to 30 Apr.
                            fälligkeit = fälligkeit.Date.AddMonths(1);
                        }
                    }
                    else
                    {
                        if (fälligkeit.Date.Day > Differenztage)
                        {
                            //erst den nächsten monat 
                            fälligkeit = fälligkeit.Date.AddMonths(1);
                            ursprungsdatum = fälligkeit;
                            // The month step may already have clamped below the target. Example:
                            // 31 Jan with target 30 gives 28 Feb; adding 2 days spills into March
                            // and is pulled back to 28 Feb. For 31 Jul with target 30, 31 Aug is
                            // one day past and becomes 30 Aug.
                            if (fälligkeit.Date.Day > Differenztage)
                            {
                                fälligkeit = fälligkeit.Date.AddDays((fälligkeit.Date.Day - Differenztage) * -1);
                            }
                            else if (fälligkeit.Date.Day < Differenztage)
                            {
                                fälligkeit = fälligkeit.AddDays(Differenztage - fälligkeit.Date.Day);
                                if (ursprungsdatum.Date.Month < fälligkeit.Date.Month)
                                {
                                    fälligkeit = fälligkeit.AddDays(fälligkeit.Date.Day * -1);
                                }
                            }
                        }
                        else if (Folgemonat)
                        {
                            fälligkeit = fälligkeit.Date.AddMonths(1);
                        }
                    }
                }
            }
            return fälligkeit;
        }

        /// <summary>
        /// The constructor already inserted a row for a new record, so rejecting one deletes that
        /// row. An existing record only loses its Modified flag; its values are not reloaded.
        /// </summary>
        public void Reject()
        {
            if (this.isnew)
            {
                this.Delete();
            }
            this.modified = false;
        }

        public override string ToString()
        {
            return BezeichnungÜbersetzt.ConvertToTextIfNot();
        }

        /// <summary>
        /// Copies only the day counts, rates, flags and Bezeichnung, which the setter stores as
        /// RTF. Matchcode, Beschreibung and the multilingual text stay as they are, and Modified is
        /// not set.
        /// </summary>
        public void WerteÜbernehmen(Zahlungsbedingung Zahlungsbedingung)
        {
            this.SkontoTage = Zahlungsbedingung.SkontoTage;
            this.SkontoSatz = Zahlungsbedingung.SkontoSatz;
            this.SkontoTage2 = Zahlungsbedingung.SkontoTage2;
            this.SkontoSatz2 = Zahlungsbedingung.SkontoSatz2;
            this.NettoTage = Zahlungsbedingung.NettoTage;
            this.Bezeichnung = Zahlungsbedingung.Bezeichnung;
            this.FixeTermine = Zahlungsbedingung.FixeTermine;
            this.Folgemonat = Zahlungsbedingung.Folgemonat;
        }
        #region Datensatz

        public int ID
        {
            get { return this.ZahlungsbedingungenID; }
        }

        public void SetModified()
        {
            this.modified = true;
        }
        #endregion
    }
}
