/*
 * Builds and shows a printed contact report for business partners, with optional subreports for
 * contact persons, contacts, appointments and documents. The constructor loads every print option
 * from the current user's stored settings, and Save writes them back. A caller sets the options
 * and, if it wants a header, calls SetSuchParams, then calls DruckVorschauAnsprechpartner with a
 * search query. That call runs DataSetErzeugen, which collects the partners and fills one master
 * table and four detail tables keyed by partner or contact person ID. The tables are then handed
 * to a preview form opened inside the parent window. Pictures are scaled onto a fixed white canvas
 * and stored as BMP bytes in the rows.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Drawing.Imaging;

using WindowsControlLibrary;
using FiBuModul.Base;
using DruckEinstellungen = WindowsControlLibrary.DruckEinstellungen;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.KategorienControls;

using GeschäftspartnerModul;
using BelegeModul;
using FormularModul;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using PersonalModul;
using FiBuModul;

namespace MarketingModul
{
    /// <summary>
    /// Holds the print options as public fields, together with the tables built from them. One
    /// instance serves one preview: the partner list and the master DataSet are fields that
    /// DataSetErzeugen adds to, and the detail tables are replaced on each fill.
    /// </summary>
    public class GeschäftspartnerDruck
    {
        /// <summary>
        /// Partner printed alone when NurAusgewähltenGeschäftspartnerAnzeigen is set;
        /// DataSetErzeugen adds this value to the list as it is.
        /// </summary>
        private Geschäftspartner aktuellerGeschäftspartner;
        /// <summary>
        /// When NurAusgewähltenAnsprechpartnerAnzeigen is set and this is not null, AnspListe
        /// limits each partner's contact persons to this one.
        /// </summary>
        private Ansprechpartner  aktuellerAnsprechpartner;

        /// <summary>
        /// Header text for the report, built by SetSuchParams and passed to the preview as the
        /// first form parameter.
        /// </summary>
        public string BerichtsInformationen;
        /// <summary>
        /// Section switches: each is read in the constructor with its own default, written back by
        /// Save and passed to the report as a FormParam of the same name.
        /// </summary>
        public bool GeschäftspartnerAnzeigen         = false;
        public bool GeschäftspartnerNotizen          = false;
        public bool GeschäftspartnerBild             = false;
        public bool GeschäftspartnerFaktura          = false;
        public bool GeschäftspartnerAnschrift        = false;
        public bool GeschäftspartnerLetzteAktionen   = false;
        public bool GeschäftspartnerKategorien       = false;
        public bool SeitenumbruchNachJedemGeschäftspartner = false;
        /// <summary>
        /// When false, DataSetErzeugen loads every partner matched by the query; when true, only
        /// AktuellerGeschäftspartner.
        /// </summary>
        public bool NurAusgewähltenGeschäftspartnerAnzeigen = false;

        /// <summary>
        /// These three also decide whether TermineFüllen, KontakteFüllen and BelegeFüllen load any
        /// data at all.
        /// </summary>
        public bool GeschäftspartnerTermine          = false;
        public bool GeschäftspartnerKontakte = false;
        public bool GeschäftspartnerBelege   = false;

        public bool AnsprechpartnerAnzeigen          = false;
        public bool AnsprechpartnerAnschrift         = false;
        public bool AnsprechpartnerNotizen           = false;
        public bool AnsprechpartnerBild              = false;
        public bool AnsprechpartnerKontakte          = false;
        public bool AnsprechpartnerKategorien        = false;
        /// <summary>
        /// Unlike its neighbours, this one is taken from GeschäftspartnerSuchPanel in the
        /// constructor and is not written by Save. When false, archived contact persons and their
        /// contacts are left out.
        /// </summary>
        public bool AnsprechpartnerArchivdrucken     = false;
        public bool SeitenumbruchNachJedemAnsprechpartner = false;
        public bool NurAusgewähltenAnsprechpartnerAnzeigen = false;

        /// <summary>
        /// Date bounds for the detail queries; DateTime.MinValue is turned into a null bound,
        /// meaning that side of the range is open.
        /// </summary>
        public DateTime TermineVon;
        public DateTime TermineBis;
        public DateTime KontakteVon;
        public DateTime KontakteBis;
        public DateTime BelegeVon;
        public DateTime BelegeBis;
        public DateTime AnspKontakteVon;
        public DateTime AnspKontakteBis;

        /// <summary>
        /// Period choices are only stored and restored here, by their ID through Zeitraum.GetByID;
        /// building the data uses the Von/Bis dates alone.
        /// </summary>
        public DruckEinstellungen.Zeitraum TermineZeitraum;
        public DruckEinstellungen.Zeitraum KontakteZeitraum;
        public DruckEinstellungen.Zeitraum BelegeZeitraum;
        public DruckEinstellungen.Zeitraum AnspKontakteZeitraum;

        /// <summary>
        /// Line limits for notes and remark texts passed to LimitString; 0 means the text is kept
        /// whole. KontaktdatenLimit covers both partner and contact-person contacts.
        /// </summary>
        public int GeschäftspartnerNotizenLimit = 0;
        public int AnsprechpartnerNotizenLimit  = 0;
        public int KontaktdatenLimit            = 0;
        public int TermindatenLimit             = 0;

        /// <summary>
        /// Window that receives the preview as an MDI child.
        /// </summary>
        private Form parentForm;
        /// <summary>
        /// Master DataSet given to the preview; GeschäftspartnerFüllen adds its table here, and
        /// DataSetErzeugen returns it.
        /// </summary>
        private DataSet dsGeschäftspartner = new DataSet("Geschäftspartner");
        /// <summary>
        /// Partners collected by DataSetErzeugen and shared by all the Füllen methods, so every
        /// detail table covers the same partners.
        /// </summary>
        private IList geschäftspartner = new ArrayList();

        /// <summary>
        /// Detail tables, recreated by their Füllen methods and read by
        /// DruckVorschauAnsprechpartner for row counts and subreport sources.
        /// </summary>
        private DataTable dtAnsprechpartner;
        private DataTable dtTermine;
        private DataTable dtKontakte;
        private DataTable dtBelege;


        /// <summary>
        /// Builds the report header from the search inputs. Example: suchtext "Müller" with
        /// interessenten and kunden set gives "Kontaktbericht", then "Alle Interessenten, Kunden
        /// die mit 'Müller' übereinstimmen.", each followed by CRLF.
        /// </summary>
        public void SetSuchParams(string suchtext, Kategorie kategorie,
                                Personal betreuer,
                                bool interessenten, bool kunden, bool lieferanten)
        {
            string s = "Kontaktbericht\r\n";
            // "Alle " is added only for a real search text, that is neither empty nor the wildcard
            // "*".
            if(suchtext != "" && suchtext != "*") s += "Alle ";
            if(interessenten) s += "Interessenten, ";
            if(kunden)        s += "Kunden, ";
            if(lieferanten)   s += "Lieferanten, ";
            // Removes the trailing ", " left by the last partner type in the list.
            s = s.TrimEnd(',', ' ');

            s += " die mit '" + suchtext + "' übereinstimmen.\r\n";

            // The root category is left out of the header, as is a missing category.
            if(kategorie != null && kategorie.ID != kategorie.Root)
                s += "Kategorie: " + kategorie.Bezeichnung + "\r\n";

            if(betreuer != null)
                s += "Betreuer: " + betreuer.VollName + "\r\n";

            BerichtsInformationen = s;
        }

        public Geschäftspartner AktuellerGeschäftspartner
        {
            get { return aktuellerGeschäftspartner; }
            set { aktuellerGeschäftspartner = value; }
        }

        public Ansprechpartner AktuellerAnsprechpartner
        {
            get { return aktuellerAnsprechpartner; }
            set { aktuellerAnsprechpartner = value; }
        }

        /// <summary>
        /// The six helpers below store settings per user under this class's type, so the keys are
        /// shared by every instance; the default is returned when a key is not yet stored.
        /// </summary>
        private bool GetBool(string keyname, bool defval)
        {
            return User.Current.GetBoolValue(typeof(GeschäftspartnerDruck), keyname, defval);
        }

        private void SetBool(string keyname, bool val)
        {
            User.Current.SetBoolValue(typeof(GeschäftspartnerDruck), keyname, val);
        }

        private int GetInt(string keyname, int defval)
        {
            return User.Current.GetIntValue(typeof(GeschäftspartnerDruck), keyname, defval);
        }

        private void SetInt(string keyname, int val)
        {
            User.Current.SetIntValue(typeof(GeschäftspartnerDruck), keyname, val);
        }

        private DateTime GetDate(string keyname, DateTime defval)
        {
            return User.Current.GetDateValue(typeof(GeschäftspartnerDruck), keyname, defval);
        }

        private void SetDate(string keyname, DateTime val)
        {
            User.Current.SetDateValue(typeof(GeschäftspartnerDruck), keyname, val);
        }

        /// <summary>
        /// Trims the text and keeps at most limit lines, each trimmed and joined with CRLF. The
        /// result is cut to limit*120 characters and its end trimmed. Example: "a\r\nb\r\nc" with
        /// limit 2 gives "a\r\nb". With limit 0 the trimmed text is returned whole.
        /// </summary>
        private string LimitString(string s, int limit)
        {
            //Anzahl Zeilen zurückgeben
            s = s.Trim();
            if(limit == 0)
                return s;

            // Splitting on '\n' alone leaves a '\r' at the end of CRLF lines, which the per-line
            // Trim below removes.
            string[] zeilen = s.Split('\n');
            System.Text.StringBuilder sb = new System.Text.StringBuilder(80 * limit);
            for(int i = 0; i < Math.Min(limit, zeilen.Length); i++)
            {
                sb.Append(zeilen[i].Trim());
                sb.Append("\r\n");
            }

            // Caps the total at 120 characters per allowed line, so a few very long lines cannot
            // exceed the space meant for the limit.
            s = sb.ToString().Substring(0, Math.Min(sb.ToString().Length, limit * 120)).TrimEnd();

            return s;
        }

        /// <summary>
        /// Restores the last used options for the current user. Booleans, limits and periods fall
        /// back to the literal defaults shown. Dates fall back to the current time of the database
        /// connection.
        /// </summary>
        public GeschäftspartnerDruck(Form parentForm)
        {
            this.parentForm = parentForm;
            GeschäftspartnerAnzeigen         = GetBool("GeschäftspartnerAnzeigen", true);
            GeschäftspartnerNotizen          = GetBool("GeschäftspartnerNotizen", true);
            GeschäftspartnerAnschrift        = GetBool("GeschäftspartnerAnschrift", true);
            GeschäftspartnerBild             = GetBool("GeschäftspartnerBild", true);
            GeschäftspartnerFaktura          = GetBool("GeschäftspartnerFaktura", false);
            GeschäftspartnerLetzteAktionen   = GetBool("GeschäftspartnerLetzteAktionen", false);
            GeschäftspartnerKategorien       = GetBool("GeschäftspartnerKategorien", true);
            SeitenumbruchNachJedemGeschäftspartner = GetBool("SeitenumbruchNachJedemGeschäftspartner", false);
            NurAusgewähltenGeschäftspartnerAnzeigen = GetBool("NurAusgewähltenGeschäftspartnerAnzeigen", true);

            GeschäftspartnerTermine          = GetBool("GeschäftspartnerTermine", false);
            GeschäftspartnerKontakte = GetBool("GeschäftspartnerKontakte", false);
            GeschäftspartnerBelege   = GetBool("GeschäftspartnerBelege", false);

            AnsprechpartnerAnzeigen          = GetBool("AnsprechpartnerAnzeigen", false);
            AnsprechpartnerAnschrift         = GetBool("AnsprechpartnerAnschrift", false);
            AnsprechpartnerNotizen           = GetBool("AnsprechpartnerNotizen", false);
            AnsprechpartnerBild              = GetBool("AnsprechpartnerBild", false);
            AnsprechpartnerKontakte          = GetBool("AnsprechpartnerKontakte", false);
            AnsprechpartnerKategorien        = GetBool("AnsprechpartnerKategorien", false);
            // Taken from the search panel's current choice instead of the user settings.
            AnsprechpartnerArchivdrucken     = GeschäftspartnerSuchPanel.AnsprArchivdrucken();
            SeitenumbruchNachJedemAnsprechpartner = GetBool("SeitenumbruchNachJedemAnsprechpartner", false);
            NurAusgewähltenAnsprechpartnerAnzeigen = GetBool("NurAusgewähltenAnsprechpartnerAnzeigen", false);

            GeschäftspartnerNotizenLimit = GetInt("GeschäftspartnerNotizenLimit", 0);
            AnsprechpartnerNotizenLimit  = GetInt("AnsprechpartnerNotizenLimit", 0);
            KontaktdatenLimit = GetInt("KontaktdatenLimit", 0);
            TermindatenLimit  = GetInt("TermindatenLimit", 0);

            // Periods are stored as int IDs; 0 is the default handed to GetByID.
            TermineZeitraum         = DruckEinstellungen.Zeitraum.GetByID(GetInt("TermineZeitraum", 0));
            KontakteZeitraum        = DruckEinstellungen.Zeitraum.GetByID(GetInt("KontakteZeitraum", 0));
            BelegeZeitraum          = DruckEinstellungen.Zeitraum.GetByID(GetInt("BelegeZeitraum", 0));
            AnspKontakteZeitraum    = DruckEinstellungen.Zeitraum.GetByID(GetInt("AnspKontakteZeitraum", 0));

            TermineVon = GetDate("TermineVon", User.Current.Datenbankverbindung.GetDateTime());
            TermineBis = GetDate("TermineBis", User.Current.Datenbankverbindung.GetDateTime());
            KontakteVon = GetDate("KontakteVon", User.Current.Datenbankverbindung.GetDateTime());
            KontakteBis = GetDate("KontakteBis", User.Current.Datenbankverbindung.GetDateTime());
            BelegeVon = GetDate("BelegeVon", User.Current.Datenbankverbindung.GetDateTime());
            BelegeBis = GetDate("BelegeBis", User.Current.Datenbankverbindung.GetDateTime());
            AnspKontakteVon = GetDate("AnspKontakteVon", User.Current.Datenbankverbindung.GetDateTime());
            AnspKontakteBis = GetDate("AnspKontakteBis", User.Current.Datenbankverbindung.GetDateTime());
        }

        /// <summary>
        /// Persists the options under the same keys the constructor reads, so a new instance starts
        /// with these values. AnsprechpartnerArchivdrucken is not among them.
        /// </summary>
        public void Save()
        {
            SetBool("GeschäftspartnerAnzeigen", GeschäftspartnerAnzeigen);
            SetBool("GeschäftspartnerNotizen", GeschäftspartnerNotizen);
            SetBool("GeschäftspartnerAnschrift", GeschäftspartnerAnschrift);
            SetBool("GeschäftspartnerBild", GeschäftspartnerBild);
            SetBool("GeschäftspartnerFaktura", GeschäftspartnerFaktura);
            SetBool("GeschäftspartnerLetzteAktionen", GeschäftspartnerLetzteAktionen);
            SetBool("GeschäftspartnerKategorien", GeschäftspartnerKategorien);
            SetBool("SeitenumbruchNachJedemGeschäftspartner", SeitenumbruchNachJedemGeschäftspartner);
            SetBool("NurAusgewähltenGeschäftspartnerAnzeigen", NurAusgewähltenGeschäftspartnerAnzeigen);

            SetBool("GeschäftspartnerTermine", GeschäftspartnerTermine);
            SetBool("GeschäftspartnerKontakte", GeschäftspartnerKontakte);
            SetBool("GeschäftspartnerBelege", GeschäftspartnerBelege);

            SetBool("AnsprechpartnerAnzeigen", AnsprechpartnerAnzeigen);
            SetBool("AnsprechpartnerAnschrift", AnsprechpartnerAnschrift);
            SetBool("AnsprechpartnerNotizen", AnsprechpartnerNotizen);
            SetBool("AnsprechpartnerBild", AnsprechpartnerBild);
            SetBool("AnsprechpartnerKontakte", AnsprechpartnerKontakte);
            SetBool("AnsprechpartnerKategorien", AnsprechpartnerKategorien);
            SetBool("SeitenumbruchNachJedemAnsprechpartner", SeitenumbruchNachJedemAnsprechpartner);
            SetBool("NurAusgewähltenAnsprechpartnerAnzeigen", NurAusgewähltenAnsprechpartnerAnzeigen);

            SetInt("GeschäftspartnerNotizenLimit", GeschäftspartnerNotizenLimit);
            SetInt("AnsprechpartnerNotizenLimit",  AnsprechpartnerNotizenLimit);
            SetInt("KontaktdatenLimit", KontaktdatenLimit);
            SetInt("TermindatenLimit",  TermindatenLimit);

            SetDate("TermineVon", TermineVon);
            SetDate("TermineBis", TermineBis);
            SetDate("KontakteVon", KontakteVon);
            SetDate("KontakteBis", KontakteBis);
            SetDate("BelegeVon", BelegeVon);
            SetDate("BelegeBis", BelegeBis);
            SetDate("AnspKontakteVon", AnspKontakteVon);
            SetDate("AnspKontakteBis", AnspKontakteBis);

            // Periods are stored by their ID, which the constructor turns back into Zeitraum
            // values with GetByID.
            SetInt("BelegeZeitraum", BelegeZeitraum.ID);
            SetInt("TermineZeitraum", TermineZeitraum.ID);
            SetInt("KontakteZeitraum", KontakteZeitraum.ID);
            SetInt("AnspKontakteZeitraum", AnspKontakteZeitraum.ID);
        }

        /// <summary>
        /// Converts a value for a DataRow cell: a ZephirDate becomes its Date, null becomes
        /// DBNull.Value, and anything else passes unchanged.
        /// </summary>
        private object NullConvert(object obj)
        {
            if(obj is ZephirDate)
                return ((ZephirDate)obj).Date;
            else if(obj != null)
                return obj;
            else
                return System.DBNull.Value;
        }

        /// <summary>
        /// Builds all report data for the query and opens the list-report preview in portrait
        /// format. The master DataSet feeds the main report, and each detail table feeds a named
        /// subreport.
        /// </summary>
        public void DruckVorschauAnsprechpartner(string query)
        {

            // Must run first: it creates dtAnsprechpartner, dtKontakte, dtTermine and dtBelege,
            // which the parameters below read.
            DataSetErzeugen(query);

            ArrayList zFparams = new ArrayList();

            zFparams.Add(new FormParam("BerichtsInformationen"                     , this.BerichtsInformationen));
            zFparams.Add(new FormParam("GeschäftspartnerAnzeigen"                  , this.GeschäftspartnerAnzeigen));
            zFparams.Add(new FormParam("GeschäftspartnerAnschrift"                 , this.GeschäftspartnerAnschrift));
            zFparams.Add(new FormParam("GeschäftspartnerNotizen"                   , this.GeschäftspartnerNotizen));
            zFparams.Add(new FormParam("GeschäftspartnerBild"                      , this.GeschäftspartnerBild));
            zFparams.Add(new FormParam("GeschäftspartnerFaktura"                   , this.GeschäftspartnerFaktura));
            zFparams.Add(new FormParam("GeschäftspartnerLetzteAktionen"            , this.GeschäftspartnerLetzteAktionen));
            zFparams.Add(new FormParam("GeschäftspartnerKategorien"                , this.GeschäftspartnerKategorien));
            zFparams.Add(new FormParam("SeitenumbruchNachJedemGeschäftspartner"    , this.SeitenumbruchNachJedemGeschäftspartner));
            // Detail sections are switched on only when their option is set and the table holds at
            // least one row, so empty subreports are not shown.
            zFparams.Add(new FormParam("GeschäftspartnerKontakte"           , this.dtKontakte.Rows.Count != 0 && this.GeschäftspartnerKontakte ));
            zFparams.Add(new FormParam("GeschäftspartnerTermine"            ,  this.dtTermine.Rows.Count != 0 && this.GeschäftspartnerTermine  ));
            zFparams.Add(new FormParam("GeschäftspartnerBelege"             ,   this.dtBelege.Rows.Count != 0 && this.GeschäftspartnerBelege   ));
            zFparams.Add(new FormParam("AnsprechpartnerAnzeigen"                   , this.dtAnsprechpartner.Rows.Count != 0 && this.AnsprechpartnerAnzeigen));
            zFparams.Add(new FormParam("AnsprechpartnerAnschrift"                  , this.AnsprechpartnerAnschrift));
            zFparams.Add(new FormParam("AnsprechpartnerNotizen"                    , this.AnsprechpartnerNotizen));
            zFparams.Add(new FormParam("AnsprechpartnerKategorien"                 , this.AnsprechpartnerKategorien));
            zFparams.Add(new FormParam("AnsprechpartnerBild"                       , this.AnsprechpartnerBild));
            zFparams.Add(new FormParam("SeitenumbruchNachJedemAnsprechpartner"     , this.SeitenumbruchNachJedemAnsprechpartner));

            // Each detail table is placed in its own DataSet for its SubreportDataSource. A
            // DataTable can belong to only one DataSet at a time, so the tables are not also added
            // to dsGeschäftspartner.
            DataSet dsAnsprechpartner = new DataSet("Ansprechpartner");
            dsAnsprechpartner.Tables.Add(dtAnsprechpartner);

            DataSet dsKontakte = new DataSet("Kontakte");
            dsKontakte.Tables.Add(dtKontakte);

            DataSet dsTermine = new DataSet("Termine");
            dsTermine.Tables.Add(dtTermine);

            DataSet dsBelege = new DataSet("Belege");
            dsBelege.Tables.Add(dtBelege);


            // The subreport names given here must match the names the report form expects.
            PreviewForm zP = new FormularModul.PreviewForm(User.Current,
                                                           Formulartyp.Liste,
                                                           DruckSeiTyp.Listenbericht,
                                                           SeitenArt.Hochformat,
                                                           0,
                                                           zFparams,
                                                           dsGeschäftspartner,
                                                           null, null,
                                                           new SubreportDataSource("AnsprechpartnerUnterbericht", dsAnsprechpartner),
                                                           new SubreportDataSource("KontakteUnterbericht", dsKontakte),
                                                           new SubreportDataSource("TermineUnterbericht", dsTermine),
                                                           new SubreportDataSource("BelegeUnterbericht", dsBelege));

            // Shows the preview as a child of parentForm; this method returns once it is added.
            MdiHelper.AddChild(zP, parentForm);

        }

        /// <summary>
        /// Collects the partners, fills the master table and the four detail tables, and returns
        /// the master DataSet. The Füllen calls share the same partner list, and
        /// GeschäftspartnerFüllen must run only once per instance because it adds a table named
        /// "Geschäftspartner".
        /// </summary>
        public DataSet DataSetErzeugen(string query)
        {
            if(!NurAusgewähltenGeschäftspartnerAnzeigen) 
            {
                // Rewrites the select lists of the query so it returns only partner IDs. Every
                // "select ... from" part becomes "select k.kundenID from", matched lazily,
                // case-insensitively and across line breaks. Example: "SELECT k.*, x.name FROM
                // kunden k ..." becomes "select k.kundenID from kunden k ...". The query therefore
                // needs its partner table aliased as k.
                query = System.Text.RegularExpressions.Regex.Replace(query, "select(.*?)from", "select k.kundenID from", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);

                IList gp_ids = User.Current.Datenbankverbindung.getSingleColumn_Raw(query);
                // Each returned value is unboxed as int and loaded as a full partner object; the
                // list keeps the order of the query result.
                foreach (int id in gp_ids)
                {
                    Geschäftspartner zG = Geschäftspartner.GeschäftspartnerLaden(id);
                    geschäftspartner.Add(zG);
                }
            } else
            {
                // Only the current partner is printed; the query is not run in this case.
                geschäftspartner.Add(aktuellerGeschäftspartner);    
            }

            GeschäftspartnerFüllen(geschäftspartner);
            AnsprechpartnerFüllen(geschäftspartner);
            KontakteFüllen(geschäftspartner);
            TermineFüllen(geschäftspartner);
            BelegeFüllen(geschäftspartner);

            return dsGeschäftspartner;
        }

        /// <summary>
        /// Creates the master table with one row per partner in list order. ID is always set so
        /// that detail rows can link to it. All other columns are filled only when
        /// GeschäftspartnerAnzeigen is set, and stay DBNull otherwise.
        /// </summary>
        private void GeschäftspartnerFüllen(IList geschäftspartner)
        {
            DataTable dt = new DataTable("Geschäftspartner");
            DataColumn idSpalte        = dt.Columns.Add("ID", typeof(int));
            DataColumn nummerSpalte    = dt.Columns.Add("nummer", typeof(int));
            DataColumn firm1Spalte     = dt.Columns.Add("firm1");
            DataColumn firm2Spalte     = dt.Columns.Add("firm2");
            DataColumn emailSpalte     = dt.Columns.Add("email");
            DataColumn internetSpalte  = dt.Columns.Add("internet");
            DataColumn festnetzSpalte  = dt.Columns.Add("festnetz");
            DataColumn mobilSpalte     = dt.Columns.Add("mobil");
            DataColumn faxSpalte       = dt.Columns.Add("fax");
            DataColumn bildSpalte      = dt.Columns.Add("bild", typeof(byte []));
            DataColumn notizenSpalte   = dt.Columns.Add("notizen");
            DataColumn plzSpalte       = dt.Columns.Add("plz");
            DataColumn ortSpalte       = dt.Columns.Add("ort");
            DataColumn landSpalte      = dt.Columns.Add("land");
            DataColumn straßeSpalte    = dt.Columns.Add("straße");
            DataColumn postfachSpalte  = dt.Columns.Add("postfach");
            DataColumn umsatzABCSpalte = dt.Columns.Add("umsatzABC");
            DataColumn umsatzJahrSpalte  = dt.Columns.Add("umsatzJahr", typeof(decimal));
            DataColumn fakturanotizenSpalte = dt.Columns.Add("fakturanotizen");
            DataColumn preislisteSpalte = dt.Columns.Add("preisliste", typeof(int));
            DataColumn kreditlimitSpalte = dt.Columns.Add("kreditlimit", typeof(decimal));
            DataColumn offenePosSpalte   = dt.Columns.Add("offeneposten", typeof(decimal));
            DataColumn boniSpalte      = dt.Columns.Add("Bonitaetsindex");
            
            DataColumn lkontaktSpalte  = dt.Columns.Add("LetzterKontakt", typeof(DateTime));
            DataColumn lkontaktartSpalte = dt.Columns.Add("LetzteKontaktart");

            DataColumn langebotSpalte  = dt.Columns.Add("LetztesAngebot", typeof(DateTime));
            DataColumn langebotsSpalte = dt.Columns.Add("LetzteAngebotSumme", typeof(decimal));

            DataColumn lauftragSpalte  = dt.Columns.Add("LetzterAuftrag", typeof(DateTime));
            DataColumn lauftragsSpalte = dt.Columns.Add("LetzterAuftragSumme", typeof(decimal));

            DataColumn lreSpalte       = dt.Columns.Add("LetzteRechnung", typeof(DateTime));
            DataColumn lreSumSpalte    = dt.Columns.Add("LetzteRechnungSumme", typeof(decimal));

            DataColumn katSpalte       = dt.Columns.Add("Kategorien");

            // The table is added to the DataSet before any row, under the name "Geschäftspartner".
            dsGeschäftspartner.Tables.Add(dt);

            foreach (Geschäftspartner gp in geschäftspartner)
            {
                DataRow dr = dt.NewRow();
                dr[idSpalte] = gp.ID;

                if(GeschäftspartnerAnzeigen)
                {
                    dr[nummerSpalte] = gp.Nummer;
                    dr[firm1Spalte] = gp.FirmBez1;
                    dr[firm2Spalte] = gp.FirmBez2;
                    dr[internetSpalte] = gp.Web;
                    dr[emailSpalte] = gp.Email;
                    // Phone numbers are formatted from prefix and number into one string.
                    dr[festnetzSpalte] = Fenvito.Format.Telefonnummer(gp.TelefonVorw, gp.Telefon);
                    dr[mobilSpalte] = Fenvito.Format.Telefonnummer(gp.MobilVorw, gp.Mobil);
                    dr[faxSpalte] = Fenvito.Format.Telefonnummer(gp.FaxVorw, gp.Fax);
                    dr[plzSpalte] = gp.Anschrift.Plz;
                    dr[ortSpalte] = gp.Anschrift.Ort;
                    dr[straßeSpalte] = gp.Anschrift.Straße;
                    dr[postfachSpalte] = gp.Anschrift.Postfach;
                    dr[landSpalte] = gp.Anschrift.Land;
                    

                    // A picture is stored only when pictures are wanted and image data exists. It
                    // is decoded, fitted onto a 150 by 200 canvas if wider than high and onto 150
                    // by 180 otherwise, and saved as BMP bytes.
                    if(GeschäftspartnerBild && gp.ImageData != null)
                    {
                        Image img = ConvertByteArrayToImage(gp.ImageData);

                        GraphicsUnit gun = GraphicsUnit.World;
                        gun = GraphicsUnit.Point;
                        // GetBounds reports the image bounds in the unit it returns through gun;
                        // only the width/height comparison below is used.
                        var v = img.GetBounds(ref gun);
                        if (v.Size.Width > v.Size.Height )
                        {
                            Image img2 = ResizePic(img, 150, 200, true, Color.White, -1, -1);
                            dr[bildSpalte] = ConvertImageToByteArray(img2, ImageFormat.Bmp);
                        }
                        else if (v.Size.Height >= v.Size.Width)
                        {
                            Image img2 = ResizePic(img, 150, 180, true, Color.White, -1, -1);
                            dr[bildSpalte] = ConvertImageToByteArray(img2, ImageFormat.Bmp);
                        }
                        // Only the decoded original is disposed here; ConvertImageToByteArray
                        // disposes the resized copy.
                        img.Dispose();
                                               
                    }

                    dr[notizenSpalte] = LimitString(gp.Notizen, GeschäftspartnerNotizenLimit);
                    dr[umsatzJahrSpalte] = gp.UmsatzSollJahr;
                    dr[umsatzABCSpalte] = gp.ABC;
                    dr[fakturanotizenSpalte] = gp.FakturaNotizen;
                    dr[preislisteSpalte] = gp.Preisliste;
                    dr[offenePosSpalte] = gp.OffenePosten;

                    // Date values go through NullConvert so that missing dates become DBNull in
                    // the DateTime columns.
                    dr[lkontaktSpalte] = NullConvert(gp.KontaktDate);
                    dr[lkontaktartSpalte] = gp.Kontaktart;

                    dr[langebotSpalte] = NullConvert(gp.LetzteWerte.AngebotDate);
                    dr[langebotsSpalte] = gp.LetzteWerte.AngebotWert;
                    dr[lauftragSpalte] = NullConvert(gp.LetzteWerte.AuftragDate);
                    dr[lauftragsSpalte] = gp.LetzteWerte.AuftragWert;
                    dr[lreSpalte]      = NullConvert(gp.LetzteWerte.RechnungDate);
                    dr[lreSumSpalte]   = gp.LetzteWerte.RechnungWert;

                    Bonitaet zB = gp.Bonitaet;

                    dr[kreditlimitSpalte] = zB.Kreditlimit;
                    dr[boniSpalte] = zB.BoniIndex;

                    if(GeschäftspartnerKategorien)
                    {
                        // Category names are joined with CRLF after each name, so a non-empty
                        // result ends with CRLF. Without categories the cell holds an empty
                        // string, and without the option it stays DBNull.
                        string kat = "";
                        foreach(Kategorie k in gp.KategorienListe.Items)
                        {
                            kat += k.Bezeichnung + "\r\n";
                        }
                        dr[katSpalte] = kat;
                    }
                }

                dt.Rows.Add(dr);
            }

        }

        /// <summary>
        /// Creates the contact-person table; it always exists after the call, even when empty,
        /// because DruckVorschauAnsprechpartner reads its row count. Rows are built when persons
        /// are shown or their contacts are printed. They are keyed by the person's own company ID
        /// and their own ID.
        /// </summary>
        private void AnsprechpartnerFüllen(IList geschäftspartner)
        {
            dtAnsprechpartner = new DataTable("Ansprechpartner");

            DataColumn columnGPID = dtAnsprechpartner.Columns.Add("GeschäftspartnerID", typeof(int));
            DataColumn columnID = dtAnsprechpartner.Columns.Add("ID", typeof(int));
            DataColumn columnVollname     = dtAnsprechpartner.Columns.Add("Name");
            DataColumn columnFunktion     = dtAnsprechpartner.Columns.Add("Funktion");
            DataColumn columnFirm3        = dtAnsprechpartner.Columns.Add("Firm3");
            DataColumn columnEMail        = dtAnsprechpartner.Columns.Add("email");
            DataColumn columnTelefon      = dtAnsprechpartner.Columns.Add("festnetz");
            DataColumn columnHandy        = dtAnsprechpartner.Columns.Add("mobil");
            DataColumn columnFax          = dtAnsprechpartner.Columns.Add("fax");
            DataColumn columnFirm1        = dtAnsprechpartner.Columns.Add("Firm1");
            DataColumn columnFirm2        = dtAnsprechpartner.Columns.Add("Firm2");
            DataColumn columnPlz          = dtAnsprechpartner.Columns.Add("plz");
            DataColumn columnOrt          = dtAnsprechpartner.Columns.Add("ort");
            DataColumn columnStr          = dtAnsprechpartner.Columns.Add("Straße");
            DataColumn columnPostfach     = dtAnsprechpartner.Columns.Add("postfach");
            DataColumn columnLand         = dtAnsprechpartner.Columns.Add("land");
            DataColumn columnNotizen      = dtAnsprechpartner.Columns.Add("Notizen");
            DataColumn columnBild         = dtAnsprechpartner.Columns.Add("bild", typeof(Byte[]));
            DataColumn columnKategorien   = dtAnsprechpartner.Columns.Add("Kategorien");
            
            if(AnsprechpartnerAnzeigen || AnsprechpartnerKontakte)
                foreach (Geschäftspartner gp in geschäftspartner)
                {
                    // AnspListe decides which persons of this partner are considered, honouring
                    // NurAusgewähltenAnsprechpartnerAnzeigen.
                    foreach(Ansprechpartner ans in AnspListe(gp))
                    {
                        // Archived persons are skipped unless AnsprechpartnerArchivdrucken is set;
                        // KontakteFüllen applies the same rule to their contacts.
                        if(AnsprechpartnerArchivdrucken || !ans.Archiviert)
                        {
                            DataRow dr = dtAnsprechpartner.NewRow();

                            // The link to the master table comes from the person's Firma, not from
                            // the partner being iterated.
                            dr[columnGPID]      = ans.Firma.ID;
                            dr[columnID]        = ans.ID;
                            dr[columnVollname]  = ans.VollName;
                            dr[columnFunktion]  = ans.Funktion;
                            dr[columnFirm3]     = ans.FirmBez3;
                            dr[columnEMail]     = ans.EMail;
                            dr[columnTelefon]   = Fenvito.Format.Telefonnummer(ans.Vorw, ans.Telefon);
                            dr[columnHandy]     = Fenvito.Format.Telefonnummer(ans.HandyVorw, ans.Handy);
                            dr[columnFax]       = Fenvito.Format.Telefonnummer(ans.FaxVorw, ans.Fax);
                            dr[columnFirm1]     = ans.FirmBez1;
                            dr[columnFirm2]     = ans.FirmBez2;
                            dr[columnPlz]       = ans.Anschrift.Plz;
                            dr[columnOrt]       = ans.Anschrift.Ort;
                            dr[columnStr]       = ans.Anschrift.Straße;
                            dr[columnPostfach]  = ans.Anschrift.Postfach;
                            dr[columnLand]      = ans.Anschrift.Land;

                            // Same picture handling as for partners: 150 by 200 for landscape
                            // images, 150 by 180 otherwise, stored as BMP bytes.
                            if(AnsprechpartnerBild && ans.ImageData != null)
                            {
                                Image img = ConvertByteArrayToImage(ans.ImageData);

                                GraphicsUnit gun = GraphicsUnit.World;
                                gun = GraphicsUnit.Point;
                                var v = img.GetBounds(ref gun);
                                if (v.Size.Width > v.Size.Height)
                                {
                                    Image img2 = ResizePic(img, 150, 200, true, Color.White, -1, -1);
                                    dr[columnBild] = ConvertImageToByteArray(img2, ImageFormat.Bmp);
                                }
                                else if (v.Size.Height >= v.Size.Width)
                                {
                                    Image img2 = ResizePic(img, 150, 180, true, Color.White, -1, -1);
                                    dr[columnBild] = ConvertImageToByteArray(img2, ImageFormat.Bmp);
                                }
                                img.Dispose();
                            }

                            // Notes are cut with the contact-person limit, which is separate from
                            // the partner notes limit.
                            dr[columnNotizen]   = LimitString(ans.Notizen, AnsprechpartnerNotizenLimit);

                            if(AnsprechpartnerKategorien)
                            {
                                string kat = "";
                                foreach(Kategorie k in ans.KategorienListe.Items)
                                {
                                    kat += k.Bezeichnung + "\r\n";
                                }
                                dr[columnKategorien] = kat;
                            }

                            dtAnsprechpartner.Rows.Add(dr);
                        }
                    }
                }
        }

        /// <summary>
        /// Returns the contact persons to print for one partner. With
        /// NurAusgewähltenAnsprechpartnerAnzeigen and a current person set, this is a one-element
        /// array when that person belongs to gp, and an empty array otherwise. In every other case,
        /// including when no current person is set, it is a copy of all the partner's persons.
        /// </summary>
        private IList AnspListe(Geschäftspartner gp)
        {
            if(this.NurAusgewähltenAnsprechpartnerAnzeigen && this.aktuellerAnsprechpartner != null)
                return aktuellerAnsprechpartner.Firma.ID == gp.ID ? new Ansprechpartner[] { aktuellerAnsprechpartner } : new Ansprechpartner[0];
            else
                return new ArrayList(gp.Ansprechpartner);
        }

        /// <summary>
        /// Creates the appointment table and, when GeschäftspartnerTermine is set, adds each
        /// partner's appointments within TermineVon/TermineBis. The Zeit column holds short date
        /// text, plus the time unless the appointment has none.
        /// </summary>
        private void TermineFüllen(IList geschäftspartner)
        {
            dtTermine = new DataTable("Termine");

            DataColumn columnGPID = dtTermine.Columns.Add("GeschäftspartnerID", typeof(int));
            DataColumn columnZeit = dtTermine.Columns.Add("Zeit");
            DataColumn columnBtr  = dtTermine.Columns.Add("Betreff");
            DataColumn columnDat  = dtTermine.Columns.Add("Daten");

            if(GeschäftspartnerTermine)
            {
                foreach(Geschäftspartner gp in geschäftspartner)
                {
                    // Appointments are fetched by calling the static method
                    // GeschäftspartnerTermine on PIMModul.Termin through ObjectSupport, with the
                    // partner ID and the optional bounds. The result is cast to an ITermin array.
                    ITermin [] ts = ((ITermin [])ObjectSupport.InvokeStaticMethod(
                                            Dlls.PimModul, "PIMModul.Termin",
                                            "GeschäftspartnerTermine",
                                            gp.ID,
                                            TermineVon == DateTime.MinValue ? null : new ZephirDate(TermineVon),
                                            TermineBis == DateTime.MinValue ? null : new ZephirDate(TermineBis)
                                        ));
                    foreach(ITermin t in ts)
                    {
                        DataRow dr = dtTermine.NewRow();
                        dr[columnGPID] = gp.ID;
                        dr[columnBtr] = t.Betreff;

                        string daten;
                        // Rich-text remarks are turned into plain text before the line limit is
                        // applied, so the limit counts visible lines.
                        if (WindowsControlLibrary.Misc.Converter.IsRichText(t.Bemerkungen))
                            daten = WindowsControlLibrary.Misc.Converter.ConvertRtfToText(t.Bemerkungen);
                        else
                            daten = t.Bemerkungen;
                        dr[columnDat] = LimitString(daten, TermindatenLimit);

                        dr[columnZeit] = t.TerminBeginn.ToShortDateString() + (t.OhneUhrzeit ? "" : " " + t.TerminBeginn.ToShortTimeString());
                        dtTermine.Rows.Add(dr);
                    }
                }
            }
        }

        /// <summary>
        /// Creates one contacts table for two kinds of rows: partner contacts carry
        /// GeschäftspartnerID only, and contact-person contacts carry AnsprechpartnerID only. The
        /// report can tell them apart by which ID is DBNull. Each partner's own contacts come
        /// first, followed by those of its persons.
        /// </summary>
        private void KontakteFüllen(IList geschäftspartner)
        {
            dtKontakte = new DataTable("Kontakte");

            DataColumn columnGPID  = dtKontakte.Columns.Add("GeschäftspartnerID", typeof(int));
            DataColumn columnANSPID  = dtKontakte.Columns.Add("AnsprechpartnerID", typeof(int));
            DataColumn columnKontaktart = dtKontakte.Columns.Add("Art");
            DataColumn columnZeit = dtKontakte.Columns.Add("Zeit");
            DataColumn columnBtr  = dtKontakte.Columns.Add("Betreff");
            DataColumn columnDat  = dtKontakte.Columns.Add("Daten");

            foreach(Geschäftspartner gp in geschäftspartner)
            {
                if(GeschäftspartnerKontakte)
                {
                    // A DateTime.MinValue bound is passed as null, leaving that side of the range
                    // open.
                    Kontakt [] kontakte = Kontakt.GeschäftspartnerKontakte(
                                                        gp,
                                                        KontakteVon == DateTime.MinValue ? null : new ZephirDate(KontakteVon),
                                                        KontakteBis == DateTime.MinValue ? null : new ZephirDate(KontakteBis)
                                                );
                    foreach(Kontakt k in kontakte)
                    {
                        DataRow dr = dtKontakte.NewRow();
                        dr[columnGPID] = gp.ID;
                        // Zeit is the date as short text followed by the contact's Uhrzeit value.
                        dr[columnZeit] = k.Date.Date.ToShortDateString() + " " + k.Uhrzeit;
                        dr[columnKontaktart] = k.Kontaktart;
                        dr[columnBtr] = k.Betreff;

                        string daten;
                        if (WindowsControlLibrary.Misc.Converter.IsRichText(k.Bemerkungen))
                            daten = WindowsControlLibrary.Misc.Converter.ConvertRtfToText(k.Bemerkungen);
                        else
                            daten = k.Bemerkungen;

                        dr[columnDat] = LimitString(daten, KontaktdatenLimit);
                        dtKontakte.Rows.Add(dr);
                    }
                }

                // Contacts of contact persons are added when AnsprechpartnerKontakte is set. They
                // use their own date range and the same KontaktdatenLimit.
                if(AnsprechpartnerKontakte)
                {
                    // Uses the same person selection and archive rule as AnsprechpartnerFüllen, so
                    // contact rows only refer to persons that can appear in that table.
                    foreach(Ansprechpartner ansp in AnspListe(gp))
                    {
                        if(!AnsprechpartnerArchivdrucken && ansp.Archiviert)
                            continue;
                        Kontakt [] anskontakte = Kontakt.AnsprechpartnerKontakte(
                                                            ansp,
                                                            AnspKontakteVon == DateTime.MinValue ? null : new ZephirDate(AnspKontakteVon),
                                                            AnspKontakteBis == DateTime.MinValue ? null : new ZephirDate(AnspKontakteBis)
                                                    );
                        foreach(Kontakt k in anskontakte)
                        {
                            DataRow dr = dtKontakte.NewRow();
                            // GeschäftspartnerID stays DBNull on these rows; the link is through
                            // the contact person.
                            dr[columnANSPID] = ansp.ID;
                            dr[columnZeit] = k.Date.Date.ToShortDateString() + " " + k.Uhrzeit;
                            dr[columnKontaktart] = k.Kontaktart;
                            dr[columnBtr] = k.Betreff;

                            string daten;
                            if (WindowsControlLibrary.Misc.Converter.IsRichText(k.Bemerkungen))
                                daten = WindowsControlLibrary.Misc.Converter.ConvertRtfToText(k.Bemerkungen);
                            else
                                daten = k.Bemerkungen;
                            dr[columnDat] = LimitString(daten, KontaktdatenLimit);
                            dtKontakte.Rows.Add(dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the document table and, when GeschäftspartnerBelege is set, adds each partner's
        /// purchase and sales documents within BelegeVon/BelegeBis. Document rows are read directly
        /// from a query built by BelegSuche.
        /// </summary>
        private void BelegeFüllen(IList geschäftspartner)
        {
            dtBelege = new DataTable("Belege");

            DataColumn columnGPID    = dtBelege.Columns.Add("GeschäftspartnerID", typeof(int));
            DataColumn columnBelegTyp = dtBelege.Columns.Add("BelegTyp");
            DataColumn columnObjekt   = dtBelege.Columns.Add("Objekt");
            DataColumn columnPositionen = dtBelege.Columns.Add("Positionen", typeof(int));
            DataColumn columnNummer   = dtBelege.Columns.Add("Belegnummer");
            DataColumn columnDatum    = dtBelege.Columns.Add("BelegDatum", typeof(DateTime));
            DataColumn columnFällig   = dtBelege.Columns.Add("Fälligkeitsdatum", typeof(DateTime));
            DataColumn columnGesamtwert = dtBelege.Columns.Add("Gesamtwert", typeof(decimal));

            if(GeschäftspartnerBelege)
            {
                foreach(Geschäftspartner gp in geschäftspartner)
                {
                    // Builds the search query text for this partner's documents; the other filter
                    // arguments are left empty, null or 0.
                    string suchquery = BelegSuche.BelegeLaden("",
                                            null,
                                            gp,
                                            null,
                                            0,
                                            BelegeVon == DateTime.MinValue ? null : new ZephirDate(BelegeVon),
                                            BelegeBis == DateTime.MinValue ? null : new ZephirDate(BelegeBis),
                                            WaWiBereich.EinkaufUndVerkauf,
                                            true, true, true,
                                            Suchart.AlleFelder);

                    // The reader is disposed after all rows of this partner are read, before the
                    // next query runs.
                    using(IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(suchquery))
                        while(dr.Read())
                        {
                            DataRow zeile = dtBelege.NewRow();
                            zeile[columnGPID] = dr.GetInt32("GeschaeftspartnerID");
                            BelegTyp belegtyp = (BelegTyp)dr.GetInt32("BelegTyp");
                            // The stored document type number is shown as its short symbol.
                            zeile[columnBelegTyp] = BelegeToolkit.BelegTypKurzzeichen(belegtyp);
                            zeile[columnNummer] = dr.GetString("belegnummer");
                            zeile[columnPositionen] = dr.GetString("positionen");
                            zeile[columnObjekt] = dr.GetString("aObjektBez");
                            zeile[columnDatum] = dr.GetDateTime("dateAusgang");
                            zeile[columnFällig] = dr.GetDateTime("dateFaellig");
                            decimal gesamtsumme = dr.GetDecimal("fpGesamtwert");
                            BruttoNetto zw = BruttoNetto.GetByID(dr.GetInt32("eBruttoNetto"));
                            // Net documents keep fpGesamtwert. For any other setting, the tax
                            // amount is added and the sum is formatted with two decimals: for
                            // example, 100 plus 19 gives 119.00 in the current culture's format.
                            if (zw == BruttoNetto.Netto)
                                zeile[columnGesamtwert] = gesamtsumme;
                            else
                                zeile[columnGesamtwert] = (gesamtsumme + dr.GetDecimal("fpSteuerBetrag")).ToString("n2");
                            dtBelege.Rows.Add(zeile);
                        }
                }
            }
        }

        /// <summary>
        /// Scales an image to a given size
        /// </summary>
        /// <param name="Source">Image to scale</param>
        /// <param name="Width">New Width</param>
        /// <param name="Height">New Height</param>
        /// <param name="Absolut">True = Absolut 
        /// False = Ratio (calculate width and height for max borders)</param>
        /// <param name="Fill">Color of the background which fills empty areas</param>
        /// <param name="MaxFactorX">Max image scale-factor (X-axis) 
        /// (-1 = infinite)</param>
        /// <param name="MaxFactorY">Max image scale-factor (Y-axis) 
        /// (-1 = infinite)</param>
        private System.Drawing.Image ResizePic(System.Drawing.Image Source,
                                            int Width,
                                            int Height,
                                            bool Absolut,
                                            System.Drawing.Color Fill,
                                            double MaxFactorX,
                                            double MaxFactorY)
        {
            // Example with the values used in this class: a 600 by 300 source with Width 150,
            // Height 200 gives dx 0.25 and dy 0.667. The smaller factor, 0.25, yields a 150 by 75
            // image, drawn at x 0 and y 62 on a 150 by 200 canvas. A null source returns null.
            if (Source != null)
            {
                //Abzisse
                double dx = (double)Width / Source.Width;
                // A limit of -1 disables the cap; otherwise the factor is capped and the target
                // width shrunk to match. The same applies to the height below.
                if (dx > MaxFactorX && MaxFactorX > -1)
                {
                    Width = (int)(Source.Width * MaxFactorX);
                    dx = MaxFactorX;
                }

                //Ordinate
                double dy = (double)Height / Source.Height;
                if (dy > MaxFactorY && MaxFactorY > -1)
                {
                    Height = (int)(Source.Height * MaxFactorY);
                    dy = MaxFactorY;
                }

                double div;
                // Takes the smaller factor so the whole image fits inside both borders while
                // keeping its aspect ratio.
                if (dx < dy)
                    div = dx;
                else
                    div = dy;

                int iWidth = (int)(Source.Width * div);
                int iHeight = (int)(Source.Height * div);
                System.Drawing.Bitmap bmp;
                int x;
                int y;
                // With Absolut the canvas has the requested size and the scaled image is centred
                // on it; otherwise the canvas is exactly the scaled image's size.
                if (Absolut)
                {
                    bmp = new System.Drawing.Bitmap(Width, Height);
                    x = (Width - iWidth) / 2;
                    y = (Height - iHeight) / 2;
                }
                else
                {
                    bmp = new System.Drawing.Bitmap(iWidth, iHeight);
                    x = 0;
                    y = 0;
                }

                using (System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(bmp))
                {
                    // The fill colour covers the whole canvas first, so the margins around a
                    // centred image take that colour.
                    using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(Fill))
                        gfx.FillRectangle(brush,
                                        0, 0, bmp.Width, bmp.Height);

                    gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                    gfx.DrawImage(Source, new System.Drawing.Rectangle(x, y,
                                                                        iWidth, iHeight));
                }

                return bmp;
            }
            else
                return null;
        }
        /// <summary>
        /// Converts a byte-array to an Image
        /// </summary>
        /// <param name="myByteArray">Byte-Array to convert</param>
        /// <returns>an Image</returns>
        private System.Drawing.Image ConvertByteArrayToImage(byte[] myByteArray)
        {
            try
            {
                // The stream is built over the input array, and the same bytes are written back
                // into it before rewinding to the start. It is not disposed here because GDI+
                // needs the source stream to stay open while the image is in use. Image.FromStream
                // is called with validation on; decoding errors reach the caller unchanged.
                MemoryStream newMemoryStream =
                  new MemoryStream(myByteArray, 0, myByteArray.Length);
                {
                    newMemoryStream.Write(myByteArray, 0, myByteArray.Length);
                    newMemoryStream.Position = 0;
                    System.Drawing.Image myImage = System.Drawing.Image.FromStream(newMemoryStream, true);
                    return myImage;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Converts an Image to a byte-array
        /// </summary>
        /// <param name="imageToConvert">Image to convert</param>
        /// <param name="formatOfImage">Image-Format</param>
        private byte[] ConvertImageToByteArray(Image imageToConvert, ImageFormat formatOfImage)
        {
            // Saves the image in the given format into memory and returns the bytes. The image is
            // disposed after saving, so callers must not use it afterwards. If saving fails, the
            // exception is caught and null is returned.
            byte[] Ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    imageToConvert.Save(ms, formatOfImage);
                    Ret = ms.ToArray();
                }

                imageToConvert.Dispose();
            }
            catch (Exception ee)
            {
                ee.GetBaseException();
            }
            return Ret;
        }
    }
}
