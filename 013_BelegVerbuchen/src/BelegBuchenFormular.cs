/*
 * Lists the documents of one goods-management area, purchasing or sales, in the search panel,
 * shows the selected document in the mask and posts documents to financial accounting in the
 * period of the chosen session. Selecting rows in the open list reloads every selected document
 * from the database, sums their totals into the totals group and refills belegListe. Verbuchen
 * posts belegListe through BelegBuchung after date and period prompts. AlleVerbuchen runs its own
 * query, keeps the closed documents of the session's month and year, and posts them in one batch
 * behind a waiting window. Toolbar clicks and the keys F2 and Ctrl+F2 lead to these two paths.
 * UpdateButtons enables them from the active tab, the loaded document dbBeleg and the edit right.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Zahlungsbedingungen;
using ReWeModul.Sitzung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Einkauf;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Verkauf;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WaWi.Geschäftspartner;
using CallaTia;

#endregion
// ReSharper disable RedundantUsingDirective
// ReSharper restore RedundantUsingDirective


using KonsistenzwarnungDlg = BelegeModul.KonsistenzwarnungDlg;

namespace BelegVerbuchen
    {
    //################################################################################################################################
    /// <summary>
    /// Belege in die Finanzbuchhaltung verbuchen
    /// </summary>
    public partial class BelegBuchenFormular :ZephirBaseForm2
        {
        /// <summary>
        /// Read once in the constructor. Its Quellensteuermöglich flag decides whether the
        /// withholding tax tab is kept and whether the selection handler fills it.
        /// </summary>
        private FiBuParameter fibuParam;
        /// <summary>
        /// The most recent posting run. The finally block of AlleVerbuchen and the Yes branch of
        /// Verbuchen read its Fehler text after posting.
        /// </summary>
        private BelegBuchung aktEKBuchung;
        /// <summary>
        /// The document loaded last, or null when none is loaded. With several rows selected it is
        /// the last one the selection loop loaded. Bearbeiten, MaskenLaden, Verbuchen and
        /// UpdateButtons all act on it.
        /// </summary>
        private Beleg_aus_DB dbBeleg;
        private WaWiBereich wawiBereich;
        /// <summary>
        /// Waiting window of the batch run. It is created before the confirmation prompt and closed
        /// in the finally block of AlleVerbuchen.
        /// </summary>
        private WarteWin wawi;
        private BelegController belegController;
        /// <summary>
        /// Out targets shared by the ProformarechnungFinden calls of both posting paths. Decisions
        /// here use only the returned bool.
        /// </summary>
        private bool bezahlt;
        private decimal betrag;
        /// <summary>
        /// The three running sums are reset at the start of each selection handler. They add the
        /// plain totals (BruttoGesamtWert and so on), while the mask shows the _BW totals.
        /// </summary>
        private decimal gesamtSteuer;
        private decimal gesamtsummeB;
        private decimal gesamtsummeN;
        /// <summary>
        /// Index of the first selected row when BelegAusgewählt last ran. EditForm_Closed reselects
        /// this row after the list is refreshed.
        /// </summary>
        private int lastIndex;
        /// <summary>
        /// The selection that Verbuchen posts. Both selection handlers clear it. Only the
        /// open-documents handler adds to it.
        /// </summary>
        private List<IBeleg> belegListe = new List<IBeleg>();
        /// <summary>
        /// Result of the last single posting run. Its IDs are removed from the open list.
        /// </summary>
        private List<IBeleg> verbuchteBelege =new List<IBeleg>();

        //###########################################################################################################################

        public BelegBuchenFormular()
            {
            // Builds only the controls. None of the setup of the other constructor runs, so
            // fibuParam stays null and no list handlers are attached.
            InitializeComponent();
            }
        //###########################################################################################################################

        public BelegBuchenFormular(User User,WaWiBereich WawiBereich)
            : base(User, LizenzTyp.Belegbuchung, "20")
        {
            // The controls must exist before InitZephirBaseClass receives the panel and the tab
            // control instances.
            InitializeComponent();
            InitZephirBaseClass(this.ucSuchPanel, this.tcFormular, false);
            user = User;
            // Without a user the form keeps its bare controls: no lists, parameters or event
            // handlers are set up.
            if(user == null) return;
            WindowState = FormWindowState.Maximized;
            // MaskenLaden selects index 0 for Brutto and index 1 otherwise, so it depends on the
            // order of these items.
            cobBezug.Items.AddRange(BruttoNetto.GetValues());
            fibuParam = FiBuParameter.GetFibuParameter();
            // The selection handler checks the same flag before it calls ucQuellensteuer, so the
            // removed tab is never filled.
            if(fibuParam.Quellensteuermöglich == false)
                {
                tcFormular.TabPages.Remove(tabQuellensteuer);
                }
            wawiBereich = WawiBereich;
            // Only the two areas get a translated title. Any other value keeps the designer text.
            if (wawiBereich == WaWiBereich.Einkauf) Text = Sprachtools.Translate("Belegbuchung / Eingangsbelege");
            if (wawiBereich == WaWiBereich.Verkauf) Text = Sprachtools.Translate ("Belegbuchung / Ausgangsbelege");
            laWährung.Text = Sprachtools.Translate("Belegwährung: {0} / Kurs: 1.2222",
                user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
            
            cobZahlungsart.Items.AddRange(ZahlungsArt.GetValues());
            // The base toolbar is replaced by the four buttons that this form uses.
            LoadDefaultButtons();
            // Used only by Bearbeiten, which loads the full document for the edit forms. The mask
            // itself uses Beleg_aus_DB.
            belegController = BelegController.CreateBelegControllerStrong();
            Editiermodus(false);
            LeereMaskeLaden(tcFormular);
            // Starts empty. MaskenLaden sets it only for a document whose currency differs from
            // the client's currency.
            laWährung.Text = "";
            ucSitzungPicker.User = user;
            ucSitzungPicker.Protected = false;
            ucSuchPanel.Bereich = wawiBereich;
            // Activating a row opens the editor. A selection change in either list recomputes
            // totals. A tab change clears the mask and can unlock the session picker.
            ucSuchPanel.BelegeListView.ItemActivate += BelegeListView_ItemActivate;
            ucSuchPanel.BelegeListView.SelectedIndexChanged += BelegeListView_SelectedIndexChanged;
            ucSuchPanel.GebuchteBelegeListView.SelectedIndexChanged += GebuchteBelegeListView_SelectedIndexChanged;
            ucSuchPanel.TabControl.SelectedIndexChanged += TabControl_SelectedIndexChanged;
            ucSuchPanel.SuchfeldFokussieren();
            // dbBeleg is still null here, so single posting starts disabled.
            UpdateButtons();
            }
        //###########################################################################################################################
        protected override IDatensatz Datensatz
            {
            get
                {
                // The form has no single record of its own for the base class. Its operations work
                // on dbBeleg.
                return null;
                }
            }
        //###########################################################################################################################
        // The session is chosen outside an edit mode (this form has none): it stays open, as the constructor sets it, after
        // the base has protected the fields on load.
        protected override void OnLoad(EventArgs e)
            {
            base.OnLoad(e);
            ucSitzungPicker.Protected = false;
            }
        //###########################################################################################################################
        public void AlleVerbuchen()
            {
            User activeUser = User.Current;
            // The permission check comes before every guard, so it also runs when the button is
            // disabled or the list is empty.
            activeUser.RolePermissionEx("23", RoleAccess.Create);
            // Ctrl+F2 calls this method directly, so this guard is what stops the shortcut on the
            // posted-documents tab or without the edit right.
            if (!tsAlleBuchen.Enabled ||
                ucSuchPanel.BelegeListView.Items2.Count == 0) return;
            // Pending input in the picker is accepted first, so a session typed in but not yet
            // confirmed counts.
            if (!ucSitzungPicker.ValidateAndAcceptChanges() || ucSitzungPicker.Sitzung == null)
                {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine Sitzung aus!"));
                ucSitzungPicker.Focus();
                return;
                }
            // The filter below keeps only documents whose date has this month and year.
            int monat = ucSitzungPicker.Sitzung.AktPeriode.Monat;
            int jahr = ucSitzungPicker.Sitzung.AktPeriode.Jahr;
            // The batch run collects its documents in its own list, so the current selection
            // list of the selection handler stays as it is.
            List<IBeleg> belegListe = new List<IBeleg>();
            // Reset so that the finally block does not report the Fehler text of an earlier run
            // when this run stops early.
            aktEKBuchung = null;
            Cursor oldCursor = Cursor;
            try
                {
                Cursor = Cursors.WaitCursor;
                // Created before the prompt but shown only after Yes. The finally block closes it
                // on every exit, including No and exceptions.
                wawi = new WarteWin(Sprachtools.Translate("Die Belege werden gebucht ..."));
                wawi.Font = new Font("Arial", 10.0f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
                // The IDs come from the panel's query, not from the list rows, so the batch does
                // not depend on the current selection.
                var ids = User.Current.Datenbankverbindung.getSingleColumn_Raw(ucSuchPanel.GetAlleBelegeQueryString(true));
                foreach (int id in ids)
                    {
                    // Each document is loaded on its own. Its warning is shown before the filters
                    // run, so it also appears for documents that are then skipped.
                    dbBeleg = Lade_DbBeleg(id);
                    if(!string.IsNullOrEmpty(dbBeleg.WarningMessage))
                        {
                        MessageBox.Show(dbBeleg.WarningMessage, Sprachtools.S_Warnung);
                        }
                    // With the period at month 3, a document dated in month 4 of the same year, or
                    // in month 3 of another year, is skipped. So is any document that is not
                    // closed.
                    if (!dbBeleg.Abgeschlossen) continue;
                    if (dbBeleg.BelegDatum.Date.Year != jahr) continue;
                    if (dbBeleg.BelegDatum.Date.Month != monat) continue;
                    // Proformarechnungen scheiden bei der Verbuchung aus ⇒ pseudobezahlte Proformarechnungen Folgerechnungen dürfen nicht verbucht werden
                    if(BelegTypen.IsProformarechnung(dbBeleg.BelegTyp)) continue;
                    // The single posting path posts such a document and then offers open-item
                    // settlement. The batch skips it instead.
                    if (dbBeleg.ProformarechnungFinden(out bezahlt, out betrag)) continue;
                    belegListe.Add(dbBeleg);
                    }
                // The exception ends up in the catch below as a notification, and the finally
                // block still closes the waiting window.
                if (belegListe.Count == 0)
                    {
                    throw new ApplicationException(Sprachtools.Translate(
                            "Keine zu buchenden Belege für den Zeitraum ({0} / {1}) vorhanden!", ucSitzungPicker.Sitzung.AktPeriode.Monat,
                            ucSitzungPicker.Sitzung.AktPeriode.Jahr));
                    }
                // This check runs only after the list is collected. As on the single posting path,
                // a previous-year period is only pointed out, and posting goes on.
                if (ucSitzungPicker.Sitzung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || ucSitzungPicker.Sitzung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                    {
                    MessageBox.Show(this, Sprachtools.Translate("Sie buchen Ihre Belege im Vorjahr.\nBitte beachten Sie\ndass der Saldovortrag für evtl. enthaltene vortragsfähige Sachkonten nicht automatisch erfolgt."));
                    }
                string symessage;
                // Only Verkauf gets the sales wording. Every other area gets the purchasing
                // wording.
                if (wawiBereich == WaWiBereich.Verkauf)
                    {
                    symessage = Sprachtools.Translate("Wollen Sie ALLE abgeschlossenen AUSGANGSBELEGE " +
                                                      "für den Zeitraum ({0} / {1}) buchen?",
                        ucSitzungPicker.Sitzung.AktPeriode.Monat, ucSitzungPicker.Sitzung.AktPeriode.Jahr);
                    }
                else
                    {
                    symessage = Sprachtools.Translate("Wollen Sie ALLE abgeschlossenen EINGANGSBELEGE " +
                                                      "für den Zeitraum ({0} / {1}) buchen?",
                        ucSitzungPicker.Sitzung.AktPeriode.Monat, ucSitzungPicker.Sitzung.AktPeriode.Jahr);
                    }

                // No is the default button. Any answer other than Yes returns, and cleanup then
                // runs in the finally block.
                if (MessageBox.Show(this, symessage, Sprachtools.Translate("Buchen"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
                // The timer runs at a 33 ms interval. DoEvents lets the window paint before the
                // posting call blocks the UI thread.
                wawi.timer1.Interval = 33;
                wawi.timer1.Start();
                wawi.Show();
                Application.DoEvents();
                // Unlike the single path, the run gets the waiting window.
                aktEKBuchung = new BelegBuchung(user, this.wawi)
                {
                    AktSitzung = ucSitzungPicker.Sitzung
                };
                // The returned list is not used. The search is rerun instead, so posted documents
                // drop out of the open list.
                aktEKBuchung.VerbuchenBelegListe(belegListe);
                ucSuchPanel.SucheBeginnen();
                UpdateButtons();
                }
            catch (Exception ex)
                {
                // Catches every exception of the run, including the one thrown for an empty
                // period.
                ZephirEvents.Notification(ex);
                }
            finally
                {
                if(this.wawi != null) {this.wawi.bDenyClosing = false;this.wawi.Close();}
                this.Cursor = oldCursor;
                // The errors of the run are shown after the waiting window is closed, and only
                // when a run object exists.
                if (this.aktEKBuchung != null && aktEKBuchung.Fehler != "")
                    {
                    MessageBox.Show(this, aktEKBuchung.Fehler, Sprachtools.S_Achtung);
                    }
                }
            }
        //###########################################################################################################################
        protected override void Bearbeiten()
            {
            // Nothing to edit without a loaded document.
            if (dbBeleg == null)
                return;
            // With several rows selected, dbBeleg is just the last one loaded, so no editor opens.
            if(ucSuchPanel.BelegeListView.SelectedItems.Count > 1) return;
            // Sales types open the sales editor and purchase types the purchase editor. Any other
            // type opens nothing. Both editors get a freshly loaded document, not dbBeleg.
            if (dbBeleg.BelegTyp == BelegTyp.Ausgangsrechnung ||
                dbBeleg.BelegTyp == BelegTyp.Proformarechnung ||
                dbBeleg.BelegTyp == BelegTyp.Gutschrift)
                {
                Form form = new VerkaufsBelegEditFormular(belegController.Lade_Beleg(dbBeleg.ID));
                // Den Refresh der roten und gelben Markierung bereitet ein Close-Event vor. In Abhängigkeit vom MDIParent
                // und MDIChild Properties muss ggf. der Refresh auch manuell aufgerufen werden
                form.Closed += EditForm_Closed;
                MdiHelper.AddChild(form, this);
                return;
                }
            if(    dbBeleg.BelegTyp == BelegTyp.Eingangsrechnung
                || dbBeleg.BelegTyp == BelegTyp.Bestellung
                || dbBeleg.BelegTyp == BelegTyp.Eingangsgutschrift)
                {
                Form form = new EinkaufsBelegEditFormular(belegController.Lade_Beleg(dbBeleg.ID));
                // Same refresh on close as for sales documents.
                form.Closed += EditForm_Closed;
                MdiHelper.AddChild(form, this);
                return;
                }
            }
        //###########################################################################################################################
        private void BelegAusgewählt(int ID)
            {
            try
                {
                // Cleared first, so dbBeleg is null when the load below throws.
                KeinBelegAusgewählt();
                dbBeleg = Lade_DbBeleg(ID);
                dbBeleg.UpdateStats(true);
                // When several rows are selected this is always the first selected index,
                // whichever item the caller is processing.
                lastIndex = ActiveListView.SelectedIndices[0];
                // Fills the mask only when exactly one row is selected. Otherwise it clears it.
                MaskenLaden();
                }
            catch (Exception ex)
                {
                // The error is shown and the caller's loop goes on with the next row.
                ZephirEvents.Notification(ex, Sprachtools.Translate("Achtung!"));
                }
            }
        //###########################################################################################################################
        private bool BelegInListViewAuswählen(IBeleg Beleg, ZephirVirtualListView Lv)
            {
            // Selects the row at lastIndex in the given list and returns true in every case.
            Lv.Focus();
            Lv.EnsureVisible(lastIndex);
            Lv.SetFocusSelection(lastIndex, true);
            return true;
            }
        //###########################################################################################################################
        protected override void Drucken()
            {
            // Printing has no form here. It only shows this notice.
            MessageBox.Show(this,
                Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\nBitte wenden Sie sich an Ihren Fachhändler."),
                Sprachtools.Translate("Hilfe"), MessageBoxButtons.OK);
            }
        //###########################################################################################################################
        public void FocusSetzen()
            {
            // The picker search opens only while no session is chosen.
            if ( ucSitzungPicker.Sitzung == null)
                {
                ucSitzungPicker.SitzungSuchen();
                }
            }
        //###########################################################################################################################
        private void KeinBelegAusgewählt()
            {
            // Called on tab changes, after an editor closes, at the start of each BelegAusgewählt
            // and when the selection becomes empty.
            dbBeleg = null;
            LeereMaskeLaden(gbBeleg);
            LeereMaskeLaden(gbGesamtwert);
            laWährung.Text = "";
            }
        //###########################################################################################################################
        protected override void Kopieren()
            {
            }
        //###########################################################################################################################
        private Beleg_aus_DB Lade_DbBeleg(int ID)
            {
            // A new object per call with no caching, so every selection change reloads from the
            // database.
            Beleg_aus_DB beleg = new Beleg_aus_DB(ID);
            return beleg;
            }
        //###########################################################################################################################
        private void LoadDefaultButtons()
            {
            toolStripBase.Items.Clear();
            // tsHilfe and tsBeenden come from the base form.
            toolStripBase.Items.AddRange(new ToolStripItem[] {tsVerbuchen, tsAlleBuchen, tsHilfe, tsBeenden});
            }
        //###########################################################################################################################
        protected override void Löschen()
            {
            }
        //###########################################################################################################################
        protected override void MaskenLaden()
            {
            gbGesamtwert.ForeColor = Color.Black;
            // The mask shows one document only. It needs exactly one selected row in either list,
            // with dbBeleg being that document.
            if (ucSuchPanel.BelegeListView.SelectedItems.Count == 1
                || ucSuchPanel.GebuchteBelegeListView.SelectedItems.Count == 1)
                {
                // Empty for the client's currency. Otherwise it shows the short name and rate of
                // the document currency.
                laWährung.Text = dbBeleg.Währung.ID == user.Mandant.WährungID
                    ? ""
                    : Sprachtools.Translate("Belegwährung: ") + dbBeleg.Währung.Kurzbez +
                      Sprachtools.Translate(" / Kurs: ") + dbBeleg.Kurs;
                dateBelegDatum.ZephirValue = (ZephirDate)dbBeleg.BelegDatum.Date;
                tbBelegNr1.Text = dbBeleg.BelegNummer.ToString();
                tbBelegNr2.Text = dbBeleg.BelegNummer2.ToString();
                // A pro forma invoice whose TypSchlüssel is 1, 2 or 3 shows the translated key
                // name. Key 0 or 4, and every other type, shows the type designation.
                gbBeleg.Text = dbBeleg.BelegTyp == BelegTyp.Proformarechnung && (int)dbBeleg.TypSchlüssel >= 1 &&
                               (int)dbBeleg.TypSchlüssel <= 3
                    ? Sprachtools.TranslateVar(dbBeleg.TypSchlüssel.ToString())
                    : BelegTypenEnum.GetByID(dbBeleg.BelegTyp).Bezeichnung;
                // The mask shows the _BW totals. The sum fields use the plain totals instead.
                tbRabatte.Value = dbBeleg.BelegRabatt;
                tbEnergiezuschlag.Value = dbBeleg.EnergiekostenZuschlag;
                tbBelegNetto.Value = dbBeleg.NettoGesamtWert_BW;
                tbBelegBrutto.Value = dbBeleg.BruttoGesamtWert_BW;
                tbBelegSteuer.Value = dbBeleg.SteuerBetrag_BW;
                cobBezug.SelectedIndex = dbBeleg.BruttoNetto == BruttoNetto.Brutto ? 0 : 1;
                // Three fixed tax slots, indexed 0 to 2. An empty key slot shows empty text.
                tbSteuerBetrag1.Value = dbBeleg.SteuerschlüsselSteuerBetrag[0];
                tbSteuerBetrag2.Value = dbBeleg.SteuerschlüsselSteuerBetrag[1];
                tbSteuerBetrag3.Value = dbBeleg.SteuerschlüsselSteuerBetrag[2];
                tbStSchl1.Text = dbBeleg.Steuerschlüssel[0] == null
                    ? ""
                    : dbBeleg.Steuerschlüssel[0].StSchlNr.ToString();
                tbStSchl2.Text = dbBeleg.Steuerschlüssel[1] == null
                    ? ""
                    : dbBeleg.Steuerschlüssel[1].StSchlNr.ToString();
                tbStSchl3.Text = dbBeleg.Steuerschlüssel[2] == null
                    ? ""
                    : dbBeleg.Steuerschlüssel[2].StSchlNr.ToString();
                Zahlungsbedingung zahlungsbedingung = dbBeleg.Zahlungsbedingung;
                tbSkonto1.Value = zahlungsbedingung.SkontoSatz;
                tbSkonto2.Value = zahlungsbedingung.SkontoSatz2;
                tbZahlBedText.Text = zahlungsbedingung.BezeichnungÜbersetzAlsText;
                cbFixeTermine.Checked = zahlungsbedingung.FixeTermine;
                cbFolgemonat.Checked = zahlungsbedingung.Folgemonat;
                // With SkontoSatz 0 the date falls back to the net days, so it equals the net due
                // date. Otherwise SkontoTage is used. All three dates start from the document date
                // with the same fixed-dates and next-month flags.
                dateSKTage1.ZephirValue = (ZephirDate)(zahlungsbedingung.SkontoSatz > 0
                    ? Zahlungsbedingung.Fälligkeitsdatumausrechnen((ZephirDate)dbBeleg.BelegDatum.Date,
                        zahlungsbedingung.SkontoTage,
                        zahlungsbedingung.FixeTermine, zahlungsbedingung.Folgemonat).Date
                    : Zahlungsbedingung.Fälligkeitsdatumausrechnen((ZephirDate)dbBeleg.BelegDatum.Date,
                        zahlungsbedingung.NettoTage, zahlungsbedingung.FixeTermine, zahlungsbedingung.Folgemonat).Date);
                // Same rule for the second discount, using SkontoSatz2 and SkontoTage2.
                dateSkTage2.ZephirValue = (ZephirDate)(zahlungsbedingung.SkontoSatz2 > 0
                    ? Zahlungsbedingung.Fälligkeitsdatumausrechnen((ZephirDate)dbBeleg.BelegDatum.Date,
                        zahlungsbedingung.SkontoTage2,
                        zahlungsbedingung.FixeTermine, zahlungsbedingung.Folgemonat).Date
                    : Zahlungsbedingung.Fälligkeitsdatumausrechnen((ZephirDate)dbBeleg.BelegDatum.Date,
                        zahlungsbedingung.NettoTage, zahlungsbedingung.FixeTermine, zahlungsbedingung.Folgemonat).Date);
                dateFälligNetto.ZephirValue = (ZephirDate)
                    Zahlungsbedingung.Fälligkeitsdatumausrechnen((ZephirDate)dbBeleg.BelegDatum.Date, zahlungsbedingung.NettoTage,
                        zahlungsbedingung.FixeTermine, zahlungsbedingung.Folgemonat).Date;
                cobZahlungsart.SelectedItem = dbBeleg.Zahlungsart;
                // Name, account type and account number of the business partner fill the account
                // row.
                Geschäftspartner gp = dbBeleg.Geschäftspartner;
                tbKontoName.Text = gp.FirmBez1;
                tbKontoArt.Text = gp.PersonKonto.KontoArt.Bezeichnung;
                tbKontoNr.Value = gp.KontoNr;
                }
            else
                {
                // With zero or several rows selected the groups are cleared. The selection
                // handlers write the totals after this call, so the sums still appear.
                LeereMaskeLaden(gbBeleg);
                LeereMaskeLaden(gbGesamtwert);
                laWährung.Text = "";
                }
            }
        //###########################################################################################################################
        protected override void Neu()
            {
            }
        //###########################################################################################################################
        protected override void Schnelldrucken()
            {
            }
        //###########################################################################################################################
        protected override bool Speichern()
            {
            // Reports success without posting when single posting is disabled.
            if (!tsVerbuchen.Enabled) return true;
            try
                {
                // Verbuchen catches all exceptions inside its own try. This catch only sees an
                // ApplicationException from the permission check that runs before it.
                Verbuchen();
                return true;
                }
            catch (ApplicationException ex)
                {
                ZephirEvents.Notification(ex);
                return false;
                }
            }
        //###########################################################################################################################
        protected override void UpdateButtons()
            {
            // Posting everything is offered only on the open-documents tab, with the right to edit documents.
            tsAlleBuchen.Enabled = ucSuchPanel.ActiveListView == ucSuchPanel.BelegeListView && PermSet.Edit;
            // Single posting is enabled only for a loaded document that is closed and not yet
            // posted, with the right to edit documents.
            tsVerbuchen.Enabled = dbBeleg != null ? !dbBeleg.Verbucht && dbBeleg.Abgeschlossen && PermSet.Edit : false;
            }
        //###########################################################################################################################
        public void Verbuchen()
            {
            User activeUser = User.Current;
            // Outside the try, so a failure here goes to the caller: Speichern catches
            // ApplicationException, while the toolbar and F2 paths do not.
            activeUser.RolePermissionEx("23", RoleAccess.Create);
            // F2 reaches this point without the button check. Here only a loaded document and the
            // edit right are tested, not the closed and posted state that UpdateButtons uses.
            if (dbBeleg == null || !PermSet.Edit) return;
            try
                {
                if (ucSitzungPicker.ValidateAndAcceptChanges() && ucSitzungPicker.Sitzung != null )
                    {
                    // Compares with the database server's date, not the local clock. No is the
                    // default button.
                    if (dbBeleg.BelegDatum.Date > base.dbConn.GetDateTime() && MessageBox.Show(this,
                            Sprachtools.Translate("Das Belegdatum ist größer als das Buchungsdatum!\nMöchten Sie fortfahren?"),
                            Sprachtools.S_Achtung, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                        return;
                        }

                    // A document outside the session's month and year asks again. No is the
                    // default and cancels.
                    if (dbBeleg.BelegDatum.Date.Month != ucSitzungPicker.Sitzung.AktPeriode.Monat ||
                        dbBeleg.BelegDatum.Date.Year != ucSitzungPicker.Sitzung.AktPeriode.Jahr)
                        {
                        if (MessageBox.Show(this,
                                Sprachtools.Translate(
                                    "Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!\nMöchten Sie fortfahren?"),
                                Sprachtools.S_Achtung, MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                            return;
                            }
                        }
                    if (belegListe != null)
                        {
                        // As in the batch, a previous-year period is only pointed out.
                        if (ucSitzungPicker.Sitzung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || ucSitzungPicker.Sitzung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                            {
                            MessageBox.Show(this, Sprachtools.Translate("Sie buchen Ihre Belege im Vorjahr.\nBitte beachten Sie\ndass der Saldovortrag für evtl. enthaltene vortragsfähige Sachkonten nicht automatisch erfolgt."));
                            }
                        // Only Yes posts. Both other branches just fall through to UpdateButtons.
                        DialogResult dr = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie jetzt buchen?"),
                            Sprachtools.Translate("Buchen"), MessageBoxButtons.YesNo);
                        switch (dr)
                            {
                            case DialogResult.Yes:
                                // Posts the whole selection list, not only dbBeleg. No waiting
                                // window is passed.
                                aktEKBuchung = new BelegBuchung(user, null) {AktSitzung = ucSitzungPicker.Sitzung};
                                verbuchteBelege = aktEKBuchung.VerbuchenBelegListe(belegListe);
                                // The follow-up check runs after posting and only for dbBeleg, the
                                // last loaded document. If the settlement dialog is not confirmed,
                                // a notice asks for manual settlement.
                                if (!BelegTypen.IsProformarechnung(dbBeleg.BelegTyp) && dbBeleg.ProformarechnungFinden(out bezahlt, out betrag))
                                    {
                                    using (OPVerrechnungDialog dlg = new OPVerrechnungDialog(user, dbBeleg, ucSitzungPicker.Sitzung))
                                        {
                                        DialogResult result = dlg.ShowDialog(this);
                                        if(result != DialogResult.OK)
                                            {
                                            ZephirEvents.Notification(Sprachtools.Translate("Die Offenen Posten sollen manuell ausgeziffert werden." +
                                                "\nEs ist die Funktion 'OP - Buchung' zu verwenden."));
                                            }
                                        }
                                    }
                                // Removes only the rows that the run reported as posted. The other
                                // rows stay in the open list.
                                foreach (IBeleg beleg in verbuchteBelege)
                                    {
                                    ucSuchPanel.BelegeListView.DeleteItem(beleg.ID);
                                    }
                                if (aktEKBuchung.Fehler != "")
                                    {
                                    MessageBox.Show(this, aktEKBuchung.Fehler, Sprachtools.S_Achtung);
                                    }
                                break;
                            case DialogResult.No:
                                break;
                            default:
                                break;
                            }
                        }
                    // Runs after every answer and after both prompts are passed.
                    UpdateButtons();
                    }
                else
                    {
                    // Without a session nothing is posted and focus moves to the picker.
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie zuvor eine Sitzung aus!"));
                    ucSitzungPicker.Focus();
                    }
                }

            catch (Exception ex)
                {
                // Any failure during posting or the dialogs becomes a notification, and
                // UpdateButtons is skipped.
                ZephirEvents.Notification(ex, Sprachtools.Translate("Achtung!"));
                }
            }
        //###########################################################################################################################
        protected override void Verwerfen()
            {
            }
        //###########################################################################################################################
        private void BelegeListView_ItemActivate(object sender, EventArgs e)
            {
            Bearbeiten();
            }
        //###########################################################################################################################
        /// <summary>
        /// Summen der markierten, noch nicht gebuchten Belege
        /// </summary>
        private void BelegeListView_SelectedIndexChanged(object sender, EventArgs e)
            {
            // The whole selection is rebuilt on every change. Selecting a third row reloads all
            // three documents.
            gesamtsummeB = 0;
            gesamtsummeN = 0;
            gesamtSteuer = 0;
            belegListe.Clear();
            if (ucSuchPanel.BelegeListView.SelectedItems.Count > 0)
                {
                // Each row is loaded through BelegAusgewählt, so dbBeleg ends as the last selected
                // row.
                foreach (ListViewItem item in ucSuchPanel.BelegeListView.SelectedItems)
                    {
                    // Belegattr setzen
                    BelegAusgewählt(int.Parse(item.Tag.ToString()));
                    // Konsistenzwarnung
                    if (!string.IsNullOrEmpty(dbBeleg.WarningMessage))
                        {
                        // One modal dialog for each selected document that has a warning.
                        using (KonsistenzwarnungDlg dlg = new KonsistenzwarnungDlg(dbBeleg))
                            {
                            dlg.ShowDialog(this);
                            }
                        }
                    try
                        {
                        // With two documents of net 100 and 50, tbGesamtNetto shows 150 and
                        // tbBelegAnzahl shows 2.
                        belegListe.Add(dbBeleg);
                        gesamtsummeB += dbBeleg.BruttoGesamtWert;
                        gesamtsummeN += dbBeleg.NettoGesamtWert;
                        gesamtSteuer += dbBeleg.SteuerBetrag;
                        }
                    catch (ApplicationException ex)
                        {
                        ZephirEvents.Notification(ex);
                        }
                    }
                }
            else
                KeinBelegAusgewählt();
            if (fibuParam.Quellensteuermöglich)
                {
                // Gets the last loaded document, or null after KeinBelegAusgewählt for an empty
                // selection.
                ucQuellensteuer.QuellenSteuerMaskenladen(dbBeleg);
                }
            var anzahl = ucSuchPanel.BelegeListView.SelectedItems.Count;
            tbBelegAnzahl.Value = anzahl;
            tbGesamtNetto.Value = gesamtsummeN;
            tbGesamtBrutto.Value = gesamtsummeB;
            tbGesamtSteuer.Value = gesamtSteuer;
            // Single posting follows the state of the last loaded document.
            UpdateButtons();
            }
        //###########################################################################################################################
        private void EditForm_Closed(object sender, EventArgs e)
            {
            // Only the edit forms opened by Bearbeiten subscribe, and both derive from
            // BelegEditFormularBase.
            BelegEditFormularBase sendingForm = (BelegEditFormularBase) sender;
            // idempotence
            sendingForm.Closed -= EditForm_Closed;
            if (!Visible) return; // nicht mehr zugänglich
            // Reruns the search, clears the mask, then reselects the row at lastIndex.
            this.ucSuchPanel.SucheBeginnen();
            KeinBelegAusgewählt();
            BelegInListViewAuswählen(sendingForm.Beleg, ucSuchPanel.BelegeListView);
            }
        //###########################################################################################################################
        private void GebuchteBelegeListView_SelectedIndexChanged(object sender, EventArgs e)
            {
            gesamtsummeB = 0;
            gesamtsummeN = 0;
            gesamtSteuer = 0;
            // Nothing from this list is added, so Verbuchen has no selection left until rows in
            // the open list are selected again.
            belegListe.Clear();
            foreach (ListViewItem item in ucSuchPanel.GebuchteBelegeListView.SelectedItems)
                {
                try
                    {
                    // Loads directly, without BelegAusgewählt, so lastIndex stays unchanged and
                    // the mask is not cleared for each item.
                    dbBeleg = Lade_DbBeleg(int.Parse(item.Tag.ToString()));
                    // Checked only for null here, and shown as a plain message box instead of the
                    // consistency dialog.
                    if (dbBeleg.WarningMessage != null)
                        MessageBox.Show(this, dbBeleg.WarningMessage, Sprachtools.S_Warnung);
                    gesamtSteuer += dbBeleg.SteuerBetrag;
                    gesamtsummeN += dbBeleg.NettoGesamtWert;
                    gesamtsummeB += dbBeleg.BruttoGesamtWert;
                    }
                catch (ApplicationException ex)
                    {
                    ZephirEvents.Notification(ex);
                    }
                }
            // Shows the last loaded document when exactly one row is selected.
            MaskenLaden();
            // The session picker is locked while viewing posted documents. Switching back to the
            // open-documents tab unlocks it.
            ucSitzungPicker.Protected = true;
            // Same sum fields as the open list, filled from the posted selection. UpdateButtons is
            // not called here.
            int anzahl =ucSuchPanel.GebuchteBelegeListView.SelectedItems.Count;
            tbBelegAnzahl.Value = anzahl;
            tbGesamtNetto.Value = gesamtsummeN;
            tbGesamtBrutto.Value = gesamtsummeB;
            tbGesamtSteuer.Value = gesamtSteuer;
            }
        //###########################################################################################################################
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
            {
            // The base handles its own buttons first. Then the two posting buttons are dispatched.
            base.OnToolstripItemClick(e);
            if (e.ClickedItem == tsAlleBuchen) AlleVerbuchen();
            if (e.ClickedItem == tsVerbuchen) Verbuchen();
            }
        //###########################################################################################################################
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
            // Ctrl+F2 is consumed here and not passed on to the base.
            if (keyData == (Keys.Control | Keys.F2))
                {
                AlleVerbuchen();
                return true;
                }
            // F2 posts and is then still passed on to the base handling.
            if (keyData == (Keys.F2)) Verbuchen();
            return base.ProcessCmdKey(ref msg, keyData);
            }
        //###########################################################################################################################
        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
            {
            // Clears dbBeleg, so UpdateButtons disables single posting after every tab change.
            KeinBelegAusgewählt();
            // Only the open-documents tab unlocks the picker. The posted-documents handler locks
            // it again.
            if (ucSuchPanel.ActiveListView == ucSuchPanel.BelegeListView) ucSitzungPicker.Protected = false;
            UpdateButtons();
            }
        //###########################################################################################################################
        /// <summary>
        /// Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing)
                {
                if (components != null)
                    {
                    // Disposes the designer's component container before the base form disposes.
                    components.Dispose();
                    }
                }
            base.Dispose( disposing );
            }
        }
    }
