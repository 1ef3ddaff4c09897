/*
 * Drives the contact-person part of the business-partner form. The constructors set the form up
 * for customers or suppliers: captions, document paths, number formats and permission-based
 * protection. The main loading path is AnsprechpartnerAusgewählt, which picks a contact from
 * kunde.Ansprechpartner into the shared field ansp; AnsprechpartnerMaskenLaden then copies that
 * contact into the controls of the contact tab. AnschriftÜbernehmen pushes company name and
 * address edits to contacts that have no address of their own. Archiving and deletion act on ansp,
 * and deletion runs its database steps inside one dbConn transaction.
 */
#region using

using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

using CallaTia;
using Stammdaten;
using FiBuModul;
using FiBuModul.Base;
using FormularModul;
using PersonalModul;
using ProjektModul;
using WaWi.Belege.Einkauf;
using WaWi.Belege.Verkauf;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Belege.BaseGUI;
using WaWi.Postbuch;
using WaWi.Geschäftspartner;

using System.Linq;
#endregion

namespace WaWi.Geschäftspartner
{
    /// <summary>
    /// Zusammenfassung für GeschäftspartnerFormular.
    /// </summary>
    public partial class GeschäftspartnerFormular : ZephirBaseForm3
    {
        public event Ansprechpartner.AnspVorauswahlEventHandler AnspVorauswahl;

        bool cobAnsp_SelectedIndexChanged_Enabled = true;
        bool cobAnspFracht_SelectedIndexChanged_Enabled = true;

        /// <summary>
        /// Translated once per form instance when the fields are initialized; the typed constructor
        /// uses them as group box captions, picking the customer or supplier pair.
        /// </summary>
        private string ZuschussKundeGeplant = Sprachtools.Translate("geplante Zuschüsse");
        private string ZuschussKundeGewährt = Sprachtools.Translate("gewährte Zuschüsse");
        private string ZuschussLieferantGeplant = Sprachtools.Translate("geplante Boni/Rabatte");
        private string ZuschussLieferantGewährt = Sprachtools.Translate("gewährte Boni/Rabatte");

        /// <summary>
        /// Returns right after InitializeComponent when no user is logged in, so the e-mail lengths
        /// and the tab caption are then not set.
        /// </summary>
        public GeschäftspartnerFormular()
            : base(LizenzTyp.Keine, Rolle.Null)
        {
            InitializeComponent();
            if (User.Current == null) return;

            tbAnspEmail.MaxLength = 100;
            tbEmail.MaxLength = 100;

            tabPageBelege.Text = Sprachtools.TranslateDom(Domain.Kunden, "Belege");
        }

        public GeschäftspartnerFormular(sbyte S)
            : this()
        {

        }

        /// <summary>
        /// Same as the main constructor, with the licence type fixed to FiBuBasis.
        /// </summary>
        protected GeschäftspartnerFormular(GeschäftspartnerTyp GeschäftspartnerTyp, bool Suche,
            string Nummer, Rolle GPType_Rolle)
            : this(GeschäftspartnerTyp, Suche, Nummer, LizenzTyp.FiBuBasis, GPType_Rolle)
        {

        }

        protected GeschäftspartnerFormular(GeschäftspartnerTyp GeschäftspartnerTyp, bool Suche,
            string Nummer, LizenzTyp Lt, Rolle R)
            : base(Lt, R)
        {
            InitializeComponent();
            // Everything below reads User.Current or the mandant, so without a user the form keeps
            // only its designer state.
            if (User.Current == null) return;

            // "n0" shows these amounts with group separators and no decimals; for example 12500.75
            // is shown as "12,501" in an English culture.
            this.tbKreditlimit.Format = "n0";
            this.tbKredit.Format = "n0";
            this.tbKapital.Format = "n0";
            this.tbUmsatz.Format = "n0";
            tbAnspEmail.MaxLength = 100;
            tbEmail.MaxLength = 100;

            this.user = User.Current;
            this.cobAnspFracht.FireDirtyOn = false;
            this.cobAnsp.FireDirtyOn = false;
            this.tbVDAas.FireDirtyOn = false;
            this.tbVDAwk.FireDirtyOn = false;
            this.tbVDAzusatzdaten.FireDirtyOn = false;
            ucZahlungAn.TextBoxWidth = 80;
            ucZahlungsbedingungen.TextBoxWidth = 80;

            // The search panel gets a reference to this form; lvKunden and lvAnsp used further
            // down belong to that panel.
            ucSuchPanel.SetGeschäftspartnerFormular(this);
            tsDrucken.Visible = true;
            tsKopieren.Visible = true;
            tsÄnderungen.Visible = true;
            // The withholding-tax button is shown only when the mandant's default country ID
            // equals 480.
            buQuellensteuer.Visible = user.Mandant.DefaultLandID == 480;

            this.ucAnschrift.PopUp.Vorwahl.ModifiedChanged += new EventHandler(PopUp_ModifiedChanged);
            this.ucAnspAnschrift.PopUp.Vorwahl.ModifiedChanged += new EventHandler(AnspPopUp_ModifiedChanged);
            this.suche = Suche;
            // In search mode the form needs a larger minimum size of 410 by 708 pixels.
            if (suche)
            {
                MinimumSize = new Size(410, 708);
            }
            this.geschäftspartnerTyp = GeschäftspartnerTyp;
            // Customers get the customer captions. Suppliers hide the mandate button and get the
            // bonus/discount captions. Any other type keeps the designer captions and the button.
            if (geschäftspartnerTyp == GeschäftspartnerTyp.Kunde)
            {
                this.gbGeplanteZuschüsse.Text = ZuschussKundeGeplant;
                this.gbGewährteZuschüsse.Text = ZuschussKundeGewährt;
            }
            else if (geschäftspartnerTyp == GeschäftspartnerTyp.Lieferant)
            {
                this.buMandat.Visible = false;
                this.gbGewährteZuschüsse.Text = ZuschussLieferantGewährt;
                this.gbGeplanteZuschüsse.Text = ZuschussLieferantGeplant;
            }

            // Customers use document type 1 with the customer path, and every other type uses 2
            // with the supplier path; ActivateDocControl uses the same pairing and must stay
            // consistent with it.
            DocPfad Pfade = new DocPfad(user);
            if (geschäftspartnerTyp == GeschäftspartnerTyp.Kunde)
            {
                docControl.Initialize("kundendokumente", 1, Pfade.Kunde);
            }
            else
            {
                docControl.Initialize("kundendokumente", 2, Pfade.Lieferanten);
            }
            linkWeb.TextBox = tbKuWeb;
            linkEmail.TextBox = this.tbEmail;
            lnkAnspEmail.TextBox = this.tbAnspEmail;
            cobStatus.Validating += cobStatus_Validating;

            ucTour.KategorienTyp = KategorienTyp.TourKategorien;

            // Adds a "check tax number" entry to the tax number box's extended context menu;
            // clicking it runs tbStNr_Click.
            MenuItem Steuernummerprüfen = new MenuItem(Sprachtools.Translate("Steuernummer prüfen"));
            Steuernummerprüfen.Click += tbStNr_Click;
            Steuernummerprüfen.Tag = true;

            tbStNr.ContextMenuErweitern = true;
            tbStNr.ZusatzMenuItems.Add(Steuernummerprüfen);

            tabPageBelege.Text = Sprachtools.TranslateDom(Domain.Kunden, "Belege");

            // Sender and recipient fields are locked, with both protection flags set together,
            // unless the user may change role permission "48".
            this.tbSender.Protected = this.tbSender.ProtectedSperre = !User.Current.RolePermission("48", RoleAccess.Aendern);
            this.tbEmpfänger.Protected = this.tbEmpfänger.ProtectedSperre = !User.Current.RolePermission("48", RoleAccess.Aendern);

            cobBezeichnungVorbereitet(cobFunktion.Text);
        }

        public ZephirCheckBox CbAuftragssperre { get { return cbAuftragssperre; } }
        public ZephirCheckBox CbLiefersperre { get { return cbLiefersperre; } }
        public ZephirCheckBox CbLiefersperreAbLimit { get { return cbLiefersperreAbLimit; } }
        public ZephirCheckBox CbMahnsperre { get { return cbMahnsperre; } }
        public Label LaEigeneNummer { get { return laEigeneNummer; } }
        public Label LaEmpfohlenesKreditlimit { get { return laEmpfohlenesKreditlimit; } }
        public Label LaLiefersperreAbMahnstufe { get { return laLiefersperreAbMahnstufe; } }
        public Label LaLieferungAn { get { return laLieferungAn; } }
        public Label LaZahlungAn { get { return laZahlungAn; } }
        public Label LaZahlungserfahrung { get { return laZahlungserfahrung; } }
        public EditableComboBox CobZahlungserfahrung { get { return cobZahlungserf; } }
        public GeschäftspartnerPicker UcLieferungAn { get { return ucLieferungAn; } }
        public GeschäftspartnerPicker UcZahlungAn { get { return ucZahlungAn; } }
        public ZephirLinkControl LinkAnspEmail { get { return lnkAnspEmail; } }
        public ZephirLinkControl LinkEmail { get { return linkEmail; } }
        /// <summary>
        /// Returns kunde for suppliers as well, since the form keeps either partner type in that
        /// field.
        /// </summary>
        public Geschäftspartner AusgewählterGeschäftspartner { get { return kunde; } }
        public Ansprechpartner.Ansprechpartner AusgewählterAnsprechpartner { get { return ansp; } }
        public Ansprechpartner.Ansprechpartner AusgewählterAnsprechpartnerNoHandler { get { return ansp; } }
        public DecimalTextBox TbKreditlimit { get { return tbKredit; } }
        /// <summary>
        /// Exposes the loaded partner as the record the base form works with.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz { get { return kunde; } }
        /// <summary>
        /// True only when a contact is mandatory and the form was opened in search mode.
        /// </summary>
        public bool AnsprechpartnerBeiSucheAuswählen { get { return this.AnsprechpartnerPflicht && suche; } }

        #region ÄnderungsHistorie
        /// <summary>
        /// Does nothing when no partner is loaded; otherwise shows that partner's change history.
        /// </summary>
        protected override void ÄnderungsHistorie()
        {
            if (this.kunde != null)
            {
                using (HistoryAnzeigeDialog hadlg = new HistoryAnzeigeDialog(kunde.History))
                {
                    hadlg.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Unlike ÄnderungsHistorie, this needs no loaded record and lists changes across the whole
        /// business-partner module.
        /// </summary>
        protected override void ÄnderungsÜbersicht()
        {
            using (ÄnderungsübersichtFormular uef = new ÄnderungsübersichtFormular(HistoryModul.Geschäftspartner))
            {
                uef.ShowDialog(this);
            }
        }
        #endregion
        /// <summary>
        /// initialisiert das Dokumenten-Control
        /// </summary>
        protected virtual void ActivateDocControl()
        {
            // Requires kunde to be loaded, because its ID and number are read directly; the type
            // and path pairing must match the Initialize call in the constructor.
            tabPageBelege.Text = Sprachtools.TranslateDom(Domain.Kunden, "Belege");

            DocPfad Pfade = new DocPfad(user);
            if (geschäftspartnerTyp == GeschäftspartnerTyp.Kunde)
            {
                docControl.Activate(kunde.ID, kunde.Nummer.ToString(), Pfade.Kunde, 1);
            }
            else
            {
                docControl.Activate(kunde.ID, kunde.Nummer.ToString(), Pfade.Lieferanten, 2);
            }
        }

        /// <summary>
        /// eventuell geänderte Firmenanschrift auf Ansprechpartner übernehmen
        /// </summary>
        /// <returns>gibt an, ob die Anschrift übernommen wurde</returns>
        private bool AnschriftÜbernehmen()
        {
            // Commits pending edits first, so that ucAnschrift.Anschrift and ucAnschrift.Modified
            // reflect the latest input before they are compared and copied.
            this.ucAnschrift.ValidateAndAcceptChanges();

            bool GefundeneAnsprechpartner = false;
            bool Ausgeführt = false;
            // First pass: contacts without their own address get empty phone and fax prefixes
            // filled from the stored company prefixes (not saved here), and the pass records
            // whether such a contact exists at all.
            foreach (Ansprechpartner.Ansprechpartner A in kunde.Ansprechpartner)
            {
                if (!A.EigeneAnschrift)
                {
                    GefundeneAnsprechpartner = true;
                    if (A.Vorw == "") A.Vorw = kunde.TelefonVorw;
                    if (A.FaxVorw == "") A.FaxVorw = kunde.FaxVorw;
                }
            }
            if (GefundeneAnsprechpartner)
            {
                if (ucAnschrift.Modified || kunde != null &&
                    ((kunde.FirmBez1 != tbKuFirm1.Text && kunde.ID != 1 && kunde.ID != 2) ||
                     kunde.FirmBez2 != tbKuFirm2.Text || kunde.FirmBez3 != tbKuFirm3.Text))
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Sie haben den Firmennamen/Firmenanschrift geändert. Soll diese Änderung auch auf alle Ansprechpartner übernommen werden?"),
                        Sprachtools.Translate("Anschrift übernehmen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        foreach (Ansprechpartner.Ansprechpartner A in kunde.Ansprechpartner)
                        {
                            if (!A.EigeneAnschrift)
                            {
                                // Records 1 and 2 keep their stored company name rather than the
                                // text box content, matching the placeholder names
                                // AnsprechpartnerMaskenLaden shows for them.
                                if (kunde.ID == 1 || kunde.ID == 2)
                                    A.FirmBez1 = kunde.FirmBez1;
                                else
                                    A.FirmBez1 = tbKuFirm1.Text;

                                A.FirmBez2 = tbKuFirm2.Text;
                                A.FirmBez3 = tbKuFirm3.Text;
                                A.Anschrift.Übernehmen(ucAnschrift.Anschrift);
                                // The prefixes from the text boxes overwrite the ones filled in
                                // the first pass.
                                A.Vorw = tbTelefonVorw.Text;
                                A.FaxVorw = tbFaxVorw.Text;
                                // Each contact is saved on its own, and the contact mask is
                                // reloaded after every saved contact as long as a contact is
                                // selected.
                                A.Save();
                                if (ansp != null)
                                    AnsprechpartnerMaskenLaden();
                            }
                        }
                        Ausgeführt = true;
                    }
                }
            }
            // The flags are reset whatever the user answered, so the same change is not offered
            // again on the next call.
            ucAnschrift.Modified = false;
            tbKuFirm1.Modified = false;
            tbKuFirm2.Modified = false;
            // True only when the user said Yes and there was at least one contact without its own
            // address.
            return Ausgeführt;
        }

        /// <summary>
        /// gibt true zurück, wenn der Ansprechpartner-Tab aktuell ausgewählt ist
        /// </summary>
        /// <returns></returns>
        private bool AnsprechpartnerActivated()
        {
            return tcFormular.SelectedTab == tabPageAnsprech;
        }

        /// <summary>
        /// archiviert den ausgewählten Ansprechpartner
        /// </summary>
        private void AnsprechpartnerArchivieren()
        {
            // Requires ansp to be set.
            if (ansp.Archiviert)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Ansprechpartner ist bereits als archiviert gekennzeichnet."),
                    Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else {
                if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie den Ansprechpartner \"{0} {1}\" wirklich archivieren?", ansp.Vorname, ansp.Nachname),
                    Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    try
                    {
                        cbArchiviert.Checked = true;
                        ansp.Archiviert = true;
                        ansp.Save();
                        // The list entry is removed only when the search excludes archived
                        // entries; otherwise it stays visible as archived.
                        if (!ucSuchPanel.ArchivEinbeziehen)
                        {
                            ucSuchPanel.lvAnsp.DeleteItem(ansp.ID);
                        }
                    }
                    catch (ApplicationException ae)
                    {
                        ZephirEvents.Notification(ae);
                    }
                }
            }
        }

        /// <summary>
        /// wählt den übergebenen Ansprechpartner aus und lädt seine Daten
        /// </summary>
        private void AnsprechpartnerAusgewählt(int AnspID)
        {
            // The static cache flag affects every EditableComboBox. It is switched on while the
            // mask loads and restored in finally, even when loading throws.
            bool CacheDB = EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey;
            EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = true;
            try
            {
                // Linear search by ID. If no contact matches, ansp keeps its previous value and
                // the mask shows that contact again.
                foreach (Ansprechpartner.Ansprechpartner ansprechpartner in this.kunde.Ansprechpartner)
                {
                    if (ansprechpartner.ID == AnspID)
                    {
                        this.ansp = ansprechpartner;
                        break;
                    }
                }
                // In edit mode the tab is made editable before the fields are filled.
                if (editiermodus)
                {
                    SetEditable(tabPageAnsprech, true);
                }
                AnsprechpartnerMaskenLaden();
            }
            catch (ApplicationException ae)
            {
                ZephirEvents.Notification(ae);
            }
            finally
            {
                EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = CacheDB;
            }
        }

        /// <summary>
        /// löscht den ausgewählten Ansprechpartner
        /// </summary>
        private void AnsprechpartnerLöschen()
        {
            // Deleting is allowed only while the owning partner is in edit mode.
            if (!ansp.Firma.Editiermodus)
            {
                MessageBox.Show(this, Sprachtools.Translate("Um den Ansprechpartner zu löschen, wählen Sie bitte den Bearbeiten-Modus."),
                    Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            VerknüpfteDatensätze VerknüpfteDatensätze = VerknüpfteDatensätze.Undefiniert;
            // When mail-log entries exist, a three-way dialog decides what happens: Yes deletes
            // them with their letters, No sets them to manual, and Cancel or closing aborts.
            // Without entries a plain Yes/No confirmation is used, the mode stays Undefiniert, and
            // neither branch after the transaction starts runs.
            List<PostbucheintragInfo> Eintragsinfos = Postbucheintrag.LoadPostbucheintragInfos(ansp);
            if (Eintragsinfos.Count != 0)
            {
                StringBuilder text = new StringBuilder();
                text.Append(Sprachtools.Translate("Der Ansprechpartner ist noch mit Postbucheinträgen verbunden."));
                text.Append("\r\n");
                text.Append(Sprachtools.Translate("Sollen diese und die verknüpften Briefdokumente gelöscht werden?"));
                text.Append("\r\n\r\n");
                text.Append(Sprachtools.Translate("Liste der Postbucheinträge"));
                text.Append("\r\n");
                foreach (PostbucheintragInfo Eintrag in Eintragsinfos)
                {
                    // Each entry is listed as short date followed by its subject.
                    text.Append(Eintrag.Datum.ToShortDateString() + ", " + Sprachtools.Translate("Betreff") + ": " + Eintrag.Betreff + "\r\n");
                }

                using (EventLogWindow Frm = new EventLogWindow(text.ToString(), Sprachtools.Translate("Ansprechpartner löschen"), MessageBoxButtons.YesNoCancel))
                {
                    DialogResult Anw = Frm.ShowDialog(this);
                    if (Anw == DialogResult.Cancel || Anw == DialogResult.None) return;
                    VerknüpfteDatensätze = Anw == DialogResult.No ? VerknüpfteDatensätze.Ignorieren : VerknüpfteDatensätze.Löschen;
                }
            } else
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie den Ansprechpartner \"{0} {1}\" wirklich löschen?", ansp.Vorname, ansp.Nachname),
                Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
            }

            try
            {
                string Termine = "";
                if (dbConn.getSingleColumn("select TerminID from termine where AnsprechpartnerID=" + ansp.ID.ToString()).Count > 0)
                {
                    IList tl = dbConn.getSingleColumn("select dateDatum from termine where AnsprechpartnerID=" + ansp.ID.ToString());
                    for (int i = 0; i < tl.Count; i++)
                    {
                        // Remove(10) keeps the first ten characters of the date string, the date
                        // part in a format like "dd.MM.yyyy", and needs at least ten characters.
                        // The Contains check drops duplicates, so two appointments on the same day
                        // give one line.
                        if (!Termine.Contains(tl[i].ToString().Remove(10)))
                        {
                            Termine += tl[i].ToString().Remove(10) + "\r\n";
                        }
                    }

                    using (BelegeModul.ÜberführungLogDlg dlg = new BelegeModul.ÜberführungLogDlg(Sprachtools.Translate("Der Ansprechpartner hat noch Termine. Soll er trotzdem gelöscht werden?\r\nDie zugehörigen Termine und deren Kunden-/Lieferantenzuordnung bleiben dabei erhalten."), Termine))
                    {
                        dlg.ShowDialog(this);

                        // Declining here returns before any transaction has been started.
                        if (dlg.DialogResult != DialogResult.OK) return;

                        // Both branches start exactly one transaction before the mail-log
                        // handling, so unlinking the appointments, the mail-log changes and the
                        // delete commit or roll back together.
                        dbConn.BeginTransaction();
                        // The appointments themselves stay; only their link to the contact and its
                        // address is cleared.
                        dbConn.nonquery("UPDATE termine SET AnsprechpartnerID=NULL,AnschriftID=NULL where AnsprechpartnerID=" + ansp.ID.ToString());

                    }
                }
                else
                {
                    dbConn.BeginTransaction();
                }
                if (VerknüpfteDatensätze == VerknüpfteDatensätze.Löschen)
                {
                    // The entries are loaded again inside the transaction instead of reusing the
                    // list shown in the dialog.
                    Postbucheintrag.Löschen(Postbucheintrag.LoadPostbucheintragInfos(ansp));
                }
                else if (VerknüpfteDatensätze == VerknüpfteDatensätze.Ignorieren)
                {
                    Postbucheintrag.AufManuellSetzen(Postbucheintrag.LoadPostbucheintragInfos(ansp));
                }
                // After the delete the list entry is removed and the transaction committed; only
                // an ApplicationException leads to the rollback below.
                ansp.Delete();
                ucSuchPanel.lvAnsp.DeleteItem(ansp.ID);
                dbConn.Commit();

            }
            catch (ApplicationException ap)
            {
                dbConn.Rollback();
                ZephirEvents.Notification(ap);
            }
        }

        /// <summary>
        /// lädt die Daten des ausgewählten Ansprechpartners in die Masken auf der Anspechpartnerseite
        /// </summary>
        private void AnsprechpartnerMaskenLaden()
        {
            // With no contact selected, the tab is cleared instead.
            if (ansp == null) { this.LeereMaskeLaden(tabPageAnsprech); return; }

            // Edit mode is switched off while the fields are filled and restored at the end, so
            // code that checks editiermodus sees the form as not editing during loading.
            bool Editiermodus = this.editiermodus;
            this.editiermodus = false;

            cobAnspAnrede.Text = ansp.Anrede;
            cobAnspTitel.Text = ansp.Titel;
            tbAnspVorname.Text = ansp.Vorname;
            tbAnspName.Text = ansp.Nachname;

            if (!ansp.EigeneAnschrift)

            {
                // For records 1 and 2 a contact without its own address shows a translated
                // placeholder instead of the company name: customer defaults for ID 1 and supplier
                // defaults for ID 2.
                if (kunde.ID == 1 || kunde.ID == 2)
                {
                    if (kunde.ID == 1)
                    {
                        tbAnspFirm1.Text = Sprachtools.Translate("Kunden Voreinstellungen");
                    }
                    else
                    {
                        tbAnspFirm1.Text = Sprachtools.Translate("Lieferanten Voreinstellungen");
                    }
                }
                else
                {
                    tbAnspFirm1.Text = ansp.FirmBez1;
                }
            }
            else
            {
                tbAnspFirm1.Text = ansp.FirmBez1;
            }

            tbAnspFirm2.Text = ansp.FirmBez2;
            tbAnspFirm3.Text = ansp.FirmBez3;
            ucAnspAnschrift.Anschrift = ansp.Anschrift;
            cobAnspTelVor.Text = ansp.Vorw;
            cobAnspHandyVor.Text = ansp.HandyVorw;
            tbAnspTelefon.Text = ansp.Telefon;
            cobAnspFaxVor.Text = ansp.FaxVorw;
            tbAnspFax.Text = ansp.Fax;
            tbAnspHandy.Text = ansp.Handy;
            tbAnspEmail.Text = ansp.EMail;
            tbAnspNotizen.Text = ansp.Notizen;
            LinkAnspEmail.AnspID = ansp.ID;
            LinkAnspEmail.Datensatz = kunde;
            // The e-mail link's participant type follows the partner type: customers map to
            // KundeInteressent and every other type to LieferantHersteller.
            LinkAnspEmail.TeilnehmerTyp = kunde.Typ == GeschäftspartnerTyp.Kunde ? TeilnehmerTyp.KundeInteressent : TeilnehmerTyp.LieferantHersteller;
            LinkAnspEmail.Vollname = ansp.Vorname + " " + ansp.Nachname;
            tbVDAas.Text = ansp.VDAas;
            tbVDAwk.Text = ansp.VDAwk;
            tbVDAzusatzdaten.Text = ansp.VDAzusatzdaten;
            cbAnspAngebot.Checked = ansp.Angebot;
            cbAnspAuftrag.Checked = ansp.Auftrag;
            cbAnspGutschrift.Checked = ansp.Gutschrift;
            cbAnspBeistellung.Checked = ansp.Beistellung;
            cbAnspLieferschein.Checked = ansp.Lieferschein;
            cbAnspRechnung.Checked = ansp.Rechnung;
            cbAnspRueckgabe.Checked = ansp.Rueckgabe;
            cbAnspVersandInfo.Checked = ansp.VersandInfo;
            cbAnspMahnung.Checked = ansp.Mahnung;
            cbPost.Checked = ansp.Post;
            cbArchiviert.Checked = ansp.Archiviert;
            cobFunktion.Text = ansp.Funktion;
            cbEigeneAnschrift.Checked = ansp.EigeneAnschrift;
            dateAnspGeburtstag.ZephirValue = ansp.Geburtstag;
            // The language combo box is selected by language ID, not by its text.
            cobAnspSprache.SelectedValue = ansp.SprachID;
            ucAnspBearbeiter.PersID = ansp.BetreuerID;
            Passbild.ImageData = ansp.ImageData;

            MarketingButtonUpdate();

            // Filling the mask must not count as a change to the company name, which
            // AnschriftÜbernehmen checks through these flags.
            tbKuFirm1.Modified = false;
            tbKuFirm2.Modified = false;
            this.editiermodus = Editiermodus;
        }

        /// <summary>
        /// lädt die Anspechpartnerdaten des Formulars neu
        /// </summary>
        public void AnsprechpartnerNeuladen()
        {
            // Reloads only when the search panel has a selected partner and kunde is loaded;
            // otherwise the call does nothing.
            if (ucSuchPanel.lvKunden.SelectedItems.Count != 0 && kunde != null)
                ucSuchPanel.AnsprechpartnerListeLaden(kunde, 0);
        }
    }
}
