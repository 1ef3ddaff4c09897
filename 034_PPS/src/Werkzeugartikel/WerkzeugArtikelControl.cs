/*
 * Shows and manages the tool (Werkzeug) linked to the default variant of an article whose type is
 * Werkzeugartikel. LadenDaten stores the article, runs the private Init again when the article
 * type changes, and then calls MaskeLaden, which reads the variant's tool id and fills only the
 * tab that is currently selected. Switching tabs, picking a tool and closing the tool form all
 * reload the mask the same way. The isLoading flag, set during MaskeLaden, keeps the picker's
 * selection handler from treating that assignment as a user choice. DatensatzAnlegen and the
 * new-tool button decide, through dialogs, whether to reuse a tool that already carries the
 * article number or to create one, which NeuesWerkzeugAnlegen does inside a database transaction.
 */
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Misc;
using PPS.Ressourcen;
using PPS.Ressourcen.Meldungen;
using PPS.Ressourcen.Werkzeug;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using IPPSControl = WaWi.Artikel.Artikelstamm.IPPSControl;

namespace PPS.Werkzeugartikel
{
    /// <summary>
    /// Article-detail control for tool articles; it serves the article form through IPPSControl,
    /// and several of that interface's members are empty or return fixed values here.
    /// </summary>
    public class WerkzeugArtikelControl : ZephirUserControl, IPPSControl, IContentchangeableControl, IProtectableControl
    {
        #region Verwendete Variablen
        /// <summary>
        /// False until Init(ArtikelTyp) has run; LadenDaten sets it back to false when the new
        /// article's type differs from the stored one, which forces a re-init.
        /// </summary>
        private bool isInited = false;
        /// <summary>
        /// True only while MaskeLaden runs, so ucWerkzeug_AuswahlGeändert ignores the selection
        /// change caused by assigning ucWerkzeug.Werkzeug there.
        /// </summary>
        private bool isLoading = false;
        private BasisArtikel basisartikel;
        /// <summary>
        /// Tool loaded by the last MaskeLaden, or null when the article has none; the Protected
        /// setter and MaskeLaden use it to decide whether the open button is locked.
        /// </summary>
        private Werkzeug aktWerkzeug;
        #endregion

        /// <summary>
        /// Wird ausgelöst bevor das ausgewählte Werkzeug geöffnet werden soll. e.Cancel = true --> Formular wird nicht geöffnet
        /// </summary>
        public event System.ComponentModel.CancelEventHandler DatensatzÖffnen;
        /// <summary>
        /// Wird ausgelöst wenn das Werkzeugformualar geschlossen wurde.
        /// </summary>
        public event EventHandler FormGeschlossen;

        public event EventHandler LangbeschreibungGeändert;

        #region Konstruktor

        /// <summary>
        /// Konstruktor des Werkzeugartikel-Controls.
        /// </summary>
        public WerkzeugArtikelControl()
        {
            InitializeComponent();

            // Change handlers on the group box are installed only when a current user exists;
            // otherwise the control is built without them.
            if (User.Current != null)
            {
                ZephirDialogHelper.ChangedHandlerInstallieren(gbZugeordnetesWerkzeug, OnContentChanged);
            }
        }
        #endregion

        #region Methoden
        /// <summary>
        /// This public overload returns at once; the per-type setup is done by the private
        /// Init(ArtikelTyp), which LadenDaten calls.
        /// </summary>
        public void Init()
        {
            return;
        }
        /// <summary>
        /// Initialisert das Control gemäß des Artikeltyps.
        /// </summary>
        /// <param name="artikeltyp"></param>
        private void Init(ArtikelTyp artikeltyp)
        {
            // Makes the message control read-only and takes the decimal places for both lead-time
            // controls from the setup value ZeitangabenNKS, so these limits are in place before
            // MaskeLaden assigns values.
            ucMeldung.SetEditable(false);
            artikelTyp = artikeltyp;

            ZephirEinrichtung einrichtung = ZephirEinrichtung.GetEinrichtung();

            ucVorlaufBereitstellung.MaxNachkommaStellen = einrichtung.ZeitangabenNKS;
            ucVorlaufBestellung.MaxNachkommaStellen = einrichtung.ZeitangabenNKS;

            this.isInited = true;
        }

        /// <summary>
        /// das aktuelle Basiselement
        /// </summary>
        public BasisArtikel BasisArtikel
        {
            get { return this.basisartikel; }
            set { this.basisartikel = value; }
        }

        /// <summary>
        /// Lädt Daten für ein Basiselement.
        /// </summary>
        /// <param name="objekt"></param>
        public void LadenDaten(object objekt)
        {
            // Any argument that is not a BasisArtikel, null included, ends in an
            // InvalidCastException with a translated text.
            if (!(objekt is BasisArtikel))
            {
                throw new InvalidCastException(Sprachtools.Translate("Fehlerhaftes Objekt für Aufruf in Steuerelement Werkzeugartikel übergeben."));
            }


            BasisArtikel = objekt as BasisArtikel;

            // When a type is already stored, isInited stays true only if the new article has the
            // same type. For example, loading two Werkzeugartikel in a row skips Init, while a
            // change to another type runs it again.
            if (artikelTyp != null)
            {
                isInited = (artikelTyp == BasisArtikel.ArtikelTyp);
            }
            artikelTyp = BasisArtikel.ArtikelTyp;
            if (!isInited)
            {
                Init(artikelTyp);
            }
            MaskeLaden();
        }

        /// <summary>
        /// Lädt Daten für ein Basiselement.
        /// </summary>
        /// <param name="objekt"></param>
        public void LadenMitTaste(object objekt)
        {
            // Unlike LadenDaten, this fills no fields: it stores the article and goes straight to
            // opening the assigned tool's form through Öffnen.
            if (!(objekt is BasisArtikel))
            {
                throw new InvalidCastException(Sprachtools.Translate("Fehlerhaftes Objekt für Aufruf in Steuerelement Werkzeugartikel übergeben."));
            }
            BasisArtikel = objekt as BasisArtikel;
            Öffnen();
        }

        /// <summary>
        /// Lädt alle Daten des Werkzeugs in die Formularfelder.
        /// </summary>
        private void MaskeLaden()
        {
            isLoading = true;
            User actuser = User.Current;
            // Clears the picker and the current tool first, so an article of another type, or one
            // without a tool, never keeps showing the previous tool.
            ucWerkzeug.Werkzeug = null;
            aktWerkzeug = null;

            // Only tool articles with an article set are loaded; for any other type only the
            // picker is cleared and the remaining fields keep their contents.
            if(artikelTyp==ArtikelTyp.Werkzeugartikel && basisartikel != null)
            {
                // Reloads the variant's tool id before reading it; an id of 0 means that no tool
                // is assigned, both here and in the rest of the control.
                BasisArtikel.DefaultVariante.LoadWerkzeugID();
                if (BasisArtikel.DefaultVariante.WerkzeugID != 0)
                {
                    aktWerkzeug = new Werkzeug(BasisArtikel.DefaultVariante.WerkzeugID);
                }
                else
                {
                    aktWerkzeug = null;
                }

                if (aktWerkzeug != null)
                {
                    ucWerkzeug.Werkzeug = aktWerkzeug;

                    // Only the visible tab is filled; the other tab is filled when
                    // tcWerkzeugdaten_SelectedIndexChanged calls MaskeLaden again after a tab
                    // switch.
                    if (tcWerkzeugdaten.SelectedTab == tpFaktura)
                    {
                        // Kopfdaten
                        tbStatus.Text = aktWerkzeug.StatusRessource.Bezeichnung;
                        // The cost control receives the whole tool object and shows its resource
                        // costs itself.
                        ucRessourcenkostenControl.Init(aktWerkzeug);


                        // Beziehungen
                        ucVorlaufBereitstellung.WertEinheit = aktWerkzeug.VorlaufBereitstellung;
                        ucVorlaufBestellung.WertEinheit = aktWerkzeug.VorlaufBestellung;

                        // Historie
                        tbVersion.Text = aktWerkzeug.Version.ToString();
                        dateAngelegtAm.ZephirValue = aktWerkzeug.AngelegtAm;
                        dateLetzteAenderung.ZephirValue = aktWerkzeug.LetzteÄnderung;

                        // Fills the lock period fields from the tool's messages, which runs only
                        // on the Faktura tab where those fields are.
                        GesperrtDatumAktualiesieren(aktWerkzeug);
                    }
                    else if (tcWerkzeugdaten.SelectedTab == tpInformation)
                    {
                        // The Information tab passes the tool to the message control, which then
                        // shows the tool's messages.
                        ucMeldung.Init(aktWerkzeug);
                    }
                }
                else
                {
                    // Variant has no tool: LeereMaskeLaden clears the control's input fields.
                    ZephirDialogHelper.LeereMaskeLaden(this);
                }
            }
            //Buttons mit Objekt-Zugriff freigeben
            buWerkzeugÖffnen.Protected = !(aktWerkzeug!=null);
            isLoading = false;
        }


        /// <summary>
        /// Finds, among all of the tool's messages, the one that is active right now and has the
        /// latest end, and shows its period. A message with no end counts as ending at
        /// DateTime.MaxValue, so it wins over any bounded one. Example: A runs from January to
        /// December and B from March with no end; in June both are active, B is chosen, and because
        /// its DatetimeBis is null the "bis" field is cleared.
        /// </summary>
        private void GesperrtDatumAktualiesieren(Werkzeug werkzeug)
        {
            // Starts as an empty Meldung: if no message covers the current moment, its DatetimeVon
            // stays unset and the date fields are cleared.
            PPS.Ressourcen.Meldungen.Meldung meldung = new PPS.Ressourcen.Meldungen.Meldung();
            // The 1900 start value lets the first active message replace the empty default.
            // Because the test uses >=, a later message in the list with the same end also
            // replaces an earlier one.
            DateTime meldungsdatumBis = new DateTime(1900, 1, 1);
            ZephirDate jetzt = new ZephirDate(System.DateTime.Now);
            foreach (PPS.Ressourcen.Meldungen.Meldung m in werkzeug.AlleMeldungen)
            {
                ZephirDate von = m.DatetimeVon;
                ZephirDate bis = m.DatetimeBis == null ? (ZephirDate)DateTime.MaxValue : m.DatetimeBis;

                if (von.Date <= jetzt && bis >= jetzt)
                {
                    if (bis >= meldungsdatumBis)
                    {
                        meldung = m;
                        // Only the date part of the end is kept for the next comparison.
                        meldungsdatumBis = bis.Date;
                    }
                }
            }

            // Fields are only filled when an active message was found; otherwise dateGültigVon
            // and dateGültigBis are cleared here.
            if (meldung.DatetimeVon != null)
            {
                dateGültigVon.ZephirValue = meldung.DatetimeVon;
                dateGültigBis.ZephirValue = meldung.DatetimeBis;
            }
            else
            {
                dateGültigVon.ZephirValue = null;
                dateGültigBis.ZephirValue = null;
            }
        }



        /// <summary>
        /// Leert die Masken des Werkzeugsartikels.
        /// </summary>
        public void MaskeLeeren()
        {
            // Drops only the article and tool references; the controls keep what they show until
            // the next MaskeLaden.
            basisartikel = null;
            aktWerkzeug = null;
        }

        /// <summary>
        /// Legt ein neues Werkzeug an, falls es noch keine Zuordnung gibt
        /// </summary>
        /// <param name="objekt"></param>
        public bool DatensatzAnlegen(object objekt)
        {
            // Returns true when a new tool was created and false when the user declined or an
            // existing tool was assigned. There are four cases. If no tool has the article number,
            // a tool is created with nummerübernehmen true. If that tool belongs to another
            // article, the user is told and may create a tool with a generic number. If the tool
            // is free and not yet this variant's tool, the user may assign it, or else create a
            // tool with a running number. If it is already this variant's tool, a new one is
            // created without taking over the number.
            try
            {
                if (!(objekt is BasisArtikel))
                {
                    throw new InvalidCastException(Sprachtools.Translate("Fehlerhaftes Objekt für Aufruf in Steuerelement Werkzeugartikel übergeben."));
                }

                BasisArtikel = objekt as BasisArtikel;
                // The lookup uses the default variant's article number; 0 means that no tool with
                // that number exists.
                int moeglichesWerkzeugID = Werkzeug.WerkzeugSchonVorhandenID(BasisArtikel.DefaultVariante.Artikelnummer);
                if (moeglichesWerkzeugID != 0)
                {
                    string artikelnummer = null;
                    string artikelbezeichnung = null;

                    // The ref arguments come back filled with the number and description of the
                    // article that already holds the tool, and they feed the message shown next.
                    if (BasisArtikel.DefaultVariante.WerkzeugSchonZugeordnet(moeglichesWerkzeugID,
                        ref artikelnummer, ref artikelbezeichnung))
                    {
                        WerkzeugSchonZugewiesenMeldung(BasisArtikel, artikelnummer, artikelbezeichnung);
                        string message = Sprachtools.Translate("Möchten Sie stattdessen ein neues Werkzeug mit generischer Nummer anlegen lassen?");
                        string caption = Sprachtools.Translate("Werkzeug mit neuer Nummer generieren?");
                        if (MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            NeuesWerkzeugAnlegen(BasisArtikel, false);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (moeglichesWerkzeugID != BasisArtikel.DefaultVariante.WerkzeugID)
                        {
                            var vorhandesWerkzeug = new Werkzeug(moeglichesWerkzeugID);
                            string message = Sprachtools.Translate("Es existiert ein Werkzeug mit der Nummer {0}", BasisArtikel.DefaultVariante.Artikelnummer);
                            message += "\r\n";
                            message += Sprachtools.Translate("Werkzeugnummer: {0}", vorhandesWerkzeug.Nummer);
                            message += "\r\n";
                            message += Sprachtools.Translate("Werkzeugbezeichnung: {0}", vorhandesWerkzeug.Bezeichnung);
                            message += "\r\n\r\n";
                            message += "Soll das Werkzeug diesem Artikel zugeordnet werden?";
                            string header = Sprachtools.Translate("Vorhandenes Werkzeug zuordnen?");
                            if (MessageBox.Show(this, message, header, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                // Assigning the existing tool sets the id in memory and saves it;
                                // the result is false because no tool was created.
                                this.BasisArtikel.DefaultVariante.WerkzeugID = vorhandesWerkzeug.ID;
                                this.BasisArtikel.DefaultVariante.SaveWerkzeugID(vorhandesWerkzeug.ID);
                                return false;
                            }
                            else
                            {
                                message = Sprachtools.Translate("Möchten Sie stattdessen ein Werkzeug mit fortlaufender Nummer anlegen lassen?");
                                header = Sprachtools.Translate("Werkzeug mit neuer Nummer generieren");
                                if (MessageBox.Show(this, message, header, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    NeuesWerkzeugAnlegen(BasisArtikel, false);
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // The tool found is already this variant's own tool, so a new one is
                            // created without taking over the article number.
                            NeuesWerkzeugAnlegen(BasisArtikel, false);
                            return true;
                        }
                    }
                }
                else
                {
                    // This is the only case that passes true for nummerübernehmen.
                    NeuesWerkzeugAnlegen(BasisArtikel, true);
                    return true;
                }
            }
            catch(Exception E)
            {
                // Every exception, the InvalidCastException included, rolls back the connection's
                // transaction and is rethrown as an ApplicationException whose text starts with
                // the original message; callers such as buNeuesWerkZeug_Click show it as a
                // notification.
                User.Current.Datenbankverbindung.Rollback();
                throw new ApplicationException(Sprachtools.Translate("{0}\r\nDa diesem Werkzeugartikel kein Werkzeug zugeordnet ist wurde versucht automatisch ein Werkzeug zu erstellen.\nJedoch wird die vergebene Artikelnummer schon als Werkzeugnummer benutzt!\nWählen sie eine andere Artikelnummer.", E.Message));
            }
        }

        /// <summary>
        /// Builds the tool from the default variant and leaves edit mode between BeginTransaction
        /// and Commit. If either step throws, no commit happens here and the rollback is left to
        /// the catch in DatensatzAnlegen.
        /// </summary>
        private void NeuesWerkzeugAnlegen(BasisArtikel basisartikel, bool nummerübernehmen)
        {
            User.Current.Datenbankverbindung.BeginTransaction();
            var werkzeug = new Werkzeug(basisartikel.DefaultVariante, nummerübernehmen);
            werkzeug.LeaveEditmode();
            User.Current.Datenbankverbindung.Commit();
        }


        /// <summary>
        /// Öffnet das aktuell zugeordnete Werkzeug
        /// </summary>
        public void Öffnen()
        {
            Werkzeug werkzeug = null;

            try
            {
                // Any subscriber to DatensatzÖffnen can set Cancel, and then nothing is loaded or
                // opened.
                if (DatensatzÖffnen != null)
                {
                    CancelEventArgs e = new CancelEventArgs();
                    DatensatzÖffnen(this, e);
                    if (e.Cancel) return;
                }

                // Reloads the tool id so the form opens the assignment that is currently stored,
                // not a cached one.
                BasisArtikel.DefaultVariante.LoadWerkzeugID();
               
                if (BasisArtikel.DefaultVariante.WerkzeugID != 0)
                {
                    werkzeug = new Werkzeug(BasisArtikel.DefaultVariante.WerkzeugID);
                    if (werkzeug != null)
                    {
                        // Opens the tool form as an MDI child of the form that hosts this control;
                        // the Closed handler lets the mask be refreshed after editing.
                        Form werkzeugForm = new WerkzeugeFormular(false, werkzeug.ID);
                        werkzeugForm.Closed += werkzeugForm_Closed;

                        MdiHelper.AddChild(werkzeugForm, this.FindForm());
                    }
                }
                else
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Für diesen Artikel ist noch kein Werkzeug hinterlegt worden"));
                }
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is shown as a notification, and the tool is taken out
                // of edit mode; other exception types reach the caller.
                ZephirEvents.Notification(ex);
                if (werkzeug != null) werkzeug.LeaveEditmode();
            }
        }


        /// <summary>
        /// Setzt den Fokus auf die Form. Implementation von WaWi.IPPSControl
        /// </summary>
        public void FocusForm()
        {

        }
        #endregion

        #region Events

        #region Meldungen
        /// <summary>
        /// Informs the user, with the other article's number and description, that the tool is
        /// taken; used both when creating a tool and when picking one.
        /// </summary>
        public void WerkzeugSchonZugewiesenMeldung(BasisArtikel basisartikel, string artikelnummer, string artikelbezeichnung)
        {
            string message = Sprachtools.Translate("Ein Werkzeug mit der Nummer {0} ist bereits einem anderen Artikel zugeordnet:", basisartikel.DefaultVariante.Artikelnummer);
            message += "\r\n\r\n";
            message += Sprachtools.Translate("Artikelnummer: {0}", artikelnummer);
            message += "\r\n";
            message += Sprachtools.Translate("Artikelbezeichnung: {0}", artikelbezeichnung);

            string header = Sprachtools.Translate("Werkzeug bereits anderen Artikel zugewiesen");
            MessageBox.Show(this, message, header, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion
        #region ContentChanged++
        /// <summary>
        /// Kommt der Artikel in den Änderungsmodus.
        /// </summary>
        public bool Protected
        {
            get { return isProtected; }
            // The open button's lock follows only whether a tool is loaded, not the new value,
            // while the new-tool button and the picker follow the value.
            set 
            {
                isProtected = value;
                buWerkzeugÖffnen.Protected = !(aktWerkzeug != null);
                buNeuesWerkZeug.Protected = value;
                ucWerkzeug.Protected = value;
            }
        }

        private bool isProtected;

        /// <summary>
        /// Wird ausgelöst wenn sich an den Daten des Werkzeugs etwas geändert hat.
        /// </summary>
        public event EventHandler ContentChanged;

        private void OnContentChanged(object sender, EventArgs e)
        {
        }

        #endregion

        private void buWerkzeugÖffnen_Click(object sender, EventArgs e)
        {
            Öffnen();
        }

        /// <summary>
        /// Runs when the user changes the picker. If the chosen tool differs from the assigned one,
        /// any existing assignment needs confirmation first, a tool held by another article is
        /// refused, and otherwise the new id is saved. An empty picker with an assigned tool offers
        /// to remove the link. Every path ends in LadenDaten, so the picker always shows the stored
        /// state.
        /// </summary>
        private void ucWerkzeug_AuswahlGeändert(object sender, EventArgs e)
        {
            if (isLoading) return;

            try
            {
                Werkzeug werkzeug = ucWerkzeug.Werkzeug;
                if (werkzeug != null)
                {
                    if (this.BasisArtikel.DefaultVariante.WerkzeugID != werkzeug.ID)
                    {
                        if (this.BasisArtikel.DefaultVariante.WerkzeugID != 0)
                        {
                            var message = Sprachtools.Translate("Dieser Artikel hat bereits ein Werkzeug zugeordnet.");
                            message += "\r\n";
                            message += Sprachtools.Translate("Soll die Zuordnung auf das ausgewählte Werkzeug geändert werden?");
                            var header = Sprachtools.Translate("Zuordnung zu Werkzeug bereits vorhanden");
                            if (MessageBox.Show(this, message, header, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                            {
                                // Declining reloads the mask, which resets the picker to the tool
                                // that is still assigned.
                                LadenDaten(this.BasisArtikel);
                                return;
                            }
                        }

                        string artikelnummer = null, artikelbezeichnung = null;
                        if (this.BasisArtikel.DefaultVariante.WerkzeugSchonZugeordnet(werkzeug.ID,
                            ref artikelnummer, ref artikelbezeichnung))
                        {
                            // The basisartikel field holds the same reference as the BasisArtikel
                            // property used around it.
                            WerkzeugSchonZugewiesenMeldung(basisartikel, artikelnummer, artikelbezeichnung);
                            LadenDaten(this.BasisArtikel);
                            return;
                        }


                        // The id is set on the variant in memory and also saved, so a later
                        // LoadWerkzeugID returns the same value.
                        this.BasisArtikel.DefaultVariante.WerkzeugID = werkzeug.ID;
                        this.BasisArtikel.DefaultVariante.SaveWerkzeugID(werkzeug.ID);
                    }
                }
                else
                {
                    if (this.BasisArtikel.DefaultVariante.WerkzeugID != 0)
                    {

                        var message = Sprachtools.Translate("Es wurde kein Werkzeug ausgewählt. Soll die bestehende Zuordnung gelöst werden?");
                        var header = Sprachtools.Translate("Zuordnung lösen");
                        if (MessageBox.Show(this, message, header, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            // Removing the link stores 0, the value the rest of the control reads
                            // as no tool.
                            this.BasisArtikel.DefaultVariante.WerkzeugID = 0;
                            this.BasisArtikel.DefaultVariante.SaveWerkzeugID(0);
                        }
                    }
                }
                // Reloads after every outcome, so a declined removal puts the previous tool back
                // into the picker.
                LadenDaten(this.BasisArtikel);
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        void werkzeugForm_Closed(object sender, EventArgs e)
        {
            // Raises FormGeschlossen and reloads only when there is a subscriber and an
            // ArtikelFormular was set; without both, the mask is not refreshed after the tool form
            // closes.
            if (FormGeschlossen != null && artikelFormular != null)
            {
                FormGeschlossen(this, EventArgs.Empty);
                MaskeLaden();
            }
        }

        /// <summary>
        /// MaskeLaden fills only the selected tab, so every tab switch has to reload.
        /// </summary>
        private void tcWerkzeugdaten_SelectedIndexChanged(object sender, EventArgs e)
        {
            MaskeLaden();
        }

        /// <summary>
        /// Does nothing without an article. If a tool is already assigned, the user must confirm
        /// first, and DatensatzAnlegen may then ask further questions.
        /// </summary>
        private void buNeuesWerkZeug_Click(object sender, EventArgs e)
        {
            if (BasisArtikel == null) return;
            BasisArtikel.DefaultVariante.LoadWerkzeugID();
            if(BasisArtikel.DefaultVariante.WerkzeugID != 0)
            {
                string message = Sprachtools.Translate("Diesem Artikel ist bereits ein Werkzeug zugeordnet.");
                message += "\r\n";
                message += Sprachtools.Translate("Möchten Sie dennoch ein neues Werkzeug anlegen lassen?");
                string caption =Sprachtools.Translate("Werkzeug bereits zugeordnet");
                if (MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
            }

            try
            {
                // The true or false result is not used, because the following LadenDaten shows
                // whatever state was reached.
                DatensatzAnlegen(BasisArtikel);
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
            // Runs even after a failed creation, so the mask reflects the stored assignment.
            LadenDaten(BasisArtikel);
        }

        private ArtikelFormular artikelFormular;
        private ArtikelTyp artikelTyp;

        /// <summary>
        /// Write-only; any form that is not an ArtikelFormular is ignored and the previous value
        /// stays. This field is what enables the refresh in werkzeugForm_Closed.
        /// </summary>
        public Form ArtikelFormular
        {
            set
            {
                if(value is ArtikelFormular)
                {
                    this.artikelFormular = value as ArtikelFormular;
                }
            }
        }

        public void UpdateLangtext(BasisArtikel basisartikel, MehrsprachenText mehrsprachenText, bool append)
        {

        }

        public void UpdateKurztext(BasisArtikel basisartikel, MehrsprachenText mehrsprachenText, bool append)
        {

        }

        /// <summary>
        /// Always returns an empty string for any article.
        /// </summary>
        public string GetDateLastKalk(Artikel artikel)
        {
            return string.Empty;
        }
        public void UpdateKopfdaten(object objekt)
        {
            
        }

        /// <summary>
        /// Always false, so short texts are never taken over automatically from this control.
        /// </summary>
        public bool KurztextAutomatischÜbernehmen
        {
            get { return false; }
        }

        #endregion


        public void DurchlaufzeitErmitteln(BasisArtikel basisartikel)
        {
        }

        public void AgDatenInLangtext()
        {
        }
        #region Windowsdesigner

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: the component container is disposed only on an explicit
            // Dispose, then the base class cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WerkzeugArtikelControl));
            this.gbZugeordnetesWerkzeug = new WindowsControlLibrary.FocusableGroupBox();
            this.buNeuesWerkZeug = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buWerkzeugÖffnen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.laZugeordnetesWerkzeug = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucWerkzeug = new PPS.Ressourcen.Werkzeug.WerkzeugPicker();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.gbStatus = new WindowsControlLibrary.FocusableGroupBox();
            this.laGesperrtBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbStatus = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.dateGültigBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laStatus = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateGültigVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laGesperrtVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tcWerkzeugdaten = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpFaktura = new System.Windows.Forms.TabPage();
            this.ucRessourcenkostenControl = new PPS.Ressourcen.RessourcenkostenControl();
            this.gbHistorie = new System.Windows.Forms.GroupBox();
            this.tbVersion = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateLetzteAenderung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbVorlaufzeiten = new System.Windows.Forms.GroupBox();
            this.ucVorlaufBestellung = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laVorlaufbestellung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucVorlaufBereitstellung = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laVorlaufBereitstsellung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tpInformation = new System.Windows.Forms.TabPage();
            this.ucMeldung = new PPS.Ressourcen.Meldungen.MeldungControl();
            this.gbZugeordnetesWerkzeug.SuspendLayout();
            this.gbStatus.SuspendLayout();
            this.tcWerkzeugdaten.SuspendLayout();
            this.tpFaktura.SuspendLayout();
            this.gbHistorie.SuspendLayout();
            this.gbVorlaufzeiten.SuspendLayout();
            this.tpInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbZugeordnetesWerkzeug
            // 
            this.gbZugeordnetesWerkzeug.Controls.Add(this.buNeuesWerkZeug);
            this.gbZugeordnetesWerkzeug.Controls.Add(this.buWerkzeugÖffnen);
            this.gbZugeordnetesWerkzeug.Controls.Add(this.laZugeordnetesWerkzeug);
            this.gbZugeordnetesWerkzeug.Controls.Add(this.ucWerkzeug);
            this.gbZugeordnetesWerkzeug.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbZugeordnetesWerkzeug.Location = new System.Drawing.Point(0, 0);
            this.gbZugeordnetesWerkzeug.Name = "gbZugeordnetesWerkzeug";
            this.gbZugeordnetesWerkzeug.Size = new System.Drawing.Size(620, 47);
            this.gbZugeordnetesWerkzeug.TabIndex = 1;
            this.gbZugeordnetesWerkzeug.TabStop = false;
            // 
            // buNeuesWerkZeug
            // 
            this.buNeuesWerkZeug.Image = ((System.Drawing.Image)(resources.GetObject("buNeuesWerkZeug.Image")));
            this.buNeuesWerkZeug.Location = new System.Drawing.Point(544, 18);
            this.buNeuesWerkZeug.Name = "buNeuesWerkZeug";
            this.buNeuesWerkZeug.Size = new System.Drawing.Size(27, 23);
            this.buNeuesWerkZeug.TabIndex = 3;
            this.toolTip.SetToolTip(this.buNeuesWerkZeug, "Legt automatisch ein neues Werkzeug an und ordnet es diesem Artikel zu");
            this.buNeuesWerkZeug.UseVisualStyleBackColor = true;
            this.buNeuesWerkZeug.Click += new System.EventHandler(this.buNeuesWerkZeug_Click);
            // 
            // buWerkzeugÖffnen
            // 
            this.buWerkzeugÖffnen.Image = ((System.Drawing.Image)(resources.GetObject("buWerkzeugÖffnen.Image")));
            this.buWerkzeugÖffnen.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buWerkzeugÖffnen.Location = new System.Drawing.Point(577, 18);
            this.buWerkzeugÖffnen.Name = "buWerkzeugÖffnen";
            this.buWerkzeugÖffnen.Size = new System.Drawing.Size(27, 23);
            this.buWerkzeugÖffnen.TabIndex = 2;
            this.toolTip.SetToolTip(this.buWerkzeugÖffnen, "Öffnet das zugehörige Werkzeug zum Anzeigen und Bearbeiten");
            this.buWerkzeugÖffnen.Click += new System.EventHandler(this.buWerkzeugÖffnen_Click);
            // 
            // laZugeordnetesWerkzeug
            // 
            this.laZugeordnetesWerkzeug.AutoSize = true;
            this.laZugeordnetesWerkzeug.Location = new System.Drawing.Point(6, 22);
            this.laZugeordnetesWerkzeug.Name = "laZugeordnetesWerkzeug";
            this.laZugeordnetesWerkzeug.Size = new System.Drawing.Size(141, 15);
            this.laZugeordnetesWerkzeug.TabIndex = 0;
            this.laZugeordnetesWerkzeug.Text = "Zugeordnetes Werkzeug";
            this.laZugeordnetesWerkzeug.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucWerkzeug
            // 
            this.ucWerkzeug.Location = new System.Drawing.Point(153, 20);
            this.ucWerkzeug.Name = "ucWerkzeug";
            this.ucWerkzeug.Protected = true;
            this.ucWerkzeug.Size = new System.Drawing.Size(385, 21);
            this.ucWerkzeug.TabIndex = 1;
            this.ucWerkzeug.TabStop = false;
            this.ucWerkzeug.Werkzeug = null;
            this.ucWerkzeug.WerkzeugNummer = "";
            this.ucWerkzeug.AuswahlGeändert += new System.EventHandler(this.ucWerkzeug_AuswahlGeändert);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // gbStatus
            // 
            this.gbStatus.Controls.Add(this.laGesperrtBis);
            this.gbStatus.Controls.Add(this.tbStatus);
            this.gbStatus.Controls.Add(this.dateGültigBis);
            this.gbStatus.Controls.Add(this.laStatus);
            this.gbStatus.Controls.Add(this.dateGültigVon);
            this.gbStatus.Controls.Add(this.laGesperrtVon);
            this.gbStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbStatus.Location = new System.Drawing.Point(3, 3);
            this.gbStatus.Name = "gbStatus";
            this.gbStatus.Size = new System.Drawing.Size(599, 47);
            this.gbStatus.TabIndex = 0;
            this.gbStatus.TabStop = false;
            // 
            // laGesperrtBis
            // 
            this.laGesperrtBis.Location = new System.Drawing.Point(442, 17);
            this.laGesperrtBis.Name = "laGesperrtBis";
            this.laGesperrtBis.Size = new System.Drawing.Size(60, 21);
            this.laGesperrtBis.TabIndex = 4;
            this.laGesperrtBis.Text = "bis";
            this.laGesperrtBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbStatus
            // 
            this.tbStatus.BackColor = System.Drawing.Color.Beige;
            this.tbStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStatus.Location = new System.Drawing.Point(75, 17);
            this.tbStatus.MaxLength = 32767;
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.Protected = true;
            this.tbStatus.ReadOnly = true;
            this.tbStatus.Size = new System.Drawing.Size(149, 21);
            this.tbStatus.TabIndex = 1;
            this.tbStatus.TabStop = false;
            // 
            // dateGültigBis
            // 
            this.dateGültigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGültigBis.Location = new System.Drawing.Point(505, 17);
            this.dateGültigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGültigBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateGültigBis.Name = "dateGültigBis";
            this.dateGültigBis.Protected = true;
            this.dateGültigBis.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dateGültigBis.Size = new System.Drawing.Size(88, 21);
            this.dateGültigBis.TabIndex = 5;
            this.dateGültigBis.TabStop = false;
            this.dateGültigBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateGültigBis.Uhrzeitmöglich = false;
            // 
            // laStatus
            // 
            this.laStatus.Location = new System.Drawing.Point(6, 17);
            this.laStatus.Name = "laStatus";
            this.laStatus.Size = new System.Drawing.Size(50, 21);
            this.laStatus.TabIndex = 0;
            this.laStatus.Text = "Status";
            this.laStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateGültigVon
            // 
            this.dateGültigVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGültigVon.Location = new System.Drawing.Point(346, 17);
            this.dateGültigVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGültigVon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateGültigVon.Name = "dateGültigVon";
            this.dateGültigVon.Protected = true;
            this.dateGültigVon.Size = new System.Drawing.Size(88, 21);
            this.dateGültigVon.TabIndex = 3;
            this.dateGültigVon.TabStop = false;
            this.dateGültigVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateGültigVon.Uhrzeitmöglich = false;
            // 
            // laGesperrtVon
            // 
            this.laGesperrtVon.Location = new System.Drawing.Point(253, 17);
            this.laGesperrtVon.Name = "laGesperrtVon";
            this.laGesperrtVon.Size = new System.Drawing.Size(88, 21);
            this.laGesperrtVon.TabIndex = 2;
            this.laGesperrtVon.Text = "gesperrt von";
            this.laGesperrtVon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tcWerkzeugdaten
            // 
            this.tcWerkzeugdaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcWerkzeugdaten.ControlGuid = new System.Guid("3c6f5f63-12f4-467d-ab71-2a0402d0d602");
            this.tcWerkzeugdaten.Controls.Add(this.tpFaktura);
            this.tcWerkzeugdaten.Controls.Add(this.tpInformation);
            this.tcWerkzeugdaten.Location = new System.Drawing.Point(4, 53);
            this.tcWerkzeugdaten.Name = "tcWerkzeugdaten";
            this.tcWerkzeugdaten.SelectedIndex = 0;
            this.tcWerkzeugdaten.Size = new System.Drawing.Size(613, 659);
            this.tcWerkzeugdaten.TabIndex = 0;
            this.tcWerkzeugdaten.SelectedIndexChanged += new System.EventHandler(this.tcWerkzeugdaten_SelectedIndexChanged);
            // 
            // tpFaktura
            // 
            this.tpFaktura.BackColor = System.Drawing.SystemColors.Control;
            this.tpFaktura.Controls.Add(this.ucRessourcenkostenControl);
            this.tpFaktura.Controls.Add(this.gbHistorie);
            this.tpFaktura.Controls.Add(this.gbVorlaufzeiten);
            this.tpFaktura.Controls.Add(this.gbStatus);
            this.tpFaktura.Location = new System.Drawing.Point(4, 24);
            this.tpFaktura.Name = "tpFaktura";
            this.tpFaktura.Padding = new System.Windows.Forms.Padding(3);
            this.tpFaktura.Size = new System.Drawing.Size(605, 631);
            this.tpFaktura.TabIndex = 0;
            this.tpFaktura.Text = "Faktura";
            // 
            // ucRessourcenkostenControl
            // 
            this.ucRessourcenkostenControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucRessourcenkostenControl.Location = new System.Drawing.Point(3, 163);
            this.ucRessourcenkostenControl.Name = "ucRessourcenkostenControl";
            this.ucRessourcenkostenControl.Protected = false;
            this.ucRessourcenkostenControl.Ressource = null;
            this.ucRessourcenkostenControl.Size = new System.Drawing.Size(599, 465);
            this.ucRessourcenkostenControl.TabIndex = 5;
            // 
            // gbHistorie
            // 
            this.gbHistorie.Controls.Add(this.tbVersion);
            this.gbHistorie.Controls.Add(this.label4);
            this.gbHistorie.Controls.Add(this.label10);
            this.gbHistorie.Controls.Add(this.dateLetzteAenderung);
            this.gbHistorie.Controls.Add(this.dateAngelegtAm);
            this.gbHistorie.Controls.Add(this.label9);
            this.gbHistorie.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbHistorie.Location = new System.Drawing.Point(3, 106);
            this.gbHistorie.Name = "gbHistorie";
            this.gbHistorie.Size = new System.Drawing.Size(599, 57);
            this.gbHistorie.TabIndex = 4;
            this.gbHistorie.TabStop = false;
            this.gbHistorie.Text = "Historie";
            // 
            // tbVersion
            // 
            this.tbVersion.BackColor = System.Drawing.Color.Beige;
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(75, 25);
            this.tbVersion.MaxLength = 11;
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Protected = true;
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(88, 21);
            this.tbVersion.TabIndex = 1;
            this.tbVersion.TabStop = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 21);
            this.label4.TabIndex = 0;
            this.label4.Text = "Version";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(387, 26);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(115, 21);
            this.label10.TabIndex = 4;
            this.label10.Text = "letzte Änderung am";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateLetzteAenderung
            // 
            this.dateLetzteAenderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateLetzteAenderung.Location = new System.Drawing.Point(505, 26);
            this.dateLetzteAenderung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateLetzteAenderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateLetzteAenderung.Name = "dateLetzteAenderung";
            this.dateLetzteAenderung.Protected = true;
            this.dateLetzteAenderung.Size = new System.Drawing.Size(88, 21);
            this.dateLetzteAenderung.TabIndex = 5;
            this.dateLetzteAenderung.TabStop = false;
            this.dateLetzteAenderung.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateLetzteAenderung.Uhrzeitmöglich = false;
            // 
            // dateAngelegtAm
            // 
            this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAngelegtAm.Location = new System.Drawing.Point(276, 26);
            this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.Name = "dateAngelegtAm";
            this.dateAngelegtAm.Protected = true;
            this.dateAngelegtAm.Size = new System.Drawing.Size(88, 21);
            this.dateAngelegtAm.TabIndex = 3;
            this.dateAngelegtAm.TabStop = false;
            this.dateAngelegtAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateAngelegtAm.Uhrzeitmöglich = false;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(173, 26);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(101, 21);
            this.label9.TabIndex = 2;
            this.label9.Text = "angelegt am";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbVorlaufzeiten
            // 
            this.gbVorlaufzeiten.Controls.Add(this.ucVorlaufBestellung);
            this.gbVorlaufzeiten.Controls.Add(this.laVorlaufbestellung);
            this.gbVorlaufzeiten.Controls.Add(this.ucVorlaufBereitstellung);
            this.gbVorlaufzeiten.Controls.Add(this.laVorlaufBereitstsellung);
            this.gbVorlaufzeiten.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbVorlaufzeiten.Location = new System.Drawing.Point(3, 50);
            this.gbVorlaufzeiten.Name = "gbVorlaufzeiten";
            this.gbVorlaufzeiten.Size = new System.Drawing.Size(599, 56);
            this.gbVorlaufzeiten.TabIndex = 3;
            this.gbVorlaufzeiten.TabStop = false;
            this.gbVorlaufzeiten.Text = "Vorlaufzeiten";
            // 
            // ucVorlaufBestellung
            // 
            this.ucVorlaufBestellung.ComboboxProtected = true;
            this.ucVorlaufBestellung.EinheitenListe = null;
            this.ucVorlaufBestellung.Location = new System.Drawing.Point(441, 20);
            this.ucVorlaufBestellung.Name = "ucVorlaufBestellung";
            this.ucVorlaufBestellung.Protected = true;
            this.ucVorlaufBestellung.Size = new System.Drawing.Size(152, 24);
            this.ucVorlaufBestellung.TabIndex = 3;
            this.ucVorlaufBestellung.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucVorlaufBestellung.TextboxProtected = true;
            this.ucVorlaufBestellung.TextboxProtectedSperre = false;
            // 
            // laVorlaufbestellung
            // 
            this.laVorlaufbestellung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.laVorlaufbestellung.Location = new System.Drawing.Point(300, 20);
            this.laVorlaufbestellung.Name = "laVorlaufbestellung";
            this.laVorlaufbestellung.Size = new System.Drawing.Size(135, 24);
            this.laVorlaufbestellung.TabIndex = 2;
            this.laVorlaufbestellung.Text = "Vorlauf Bestellung";
            this.laVorlaufbestellung.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucVorlaufBereitstellung
            // 
            this.ucVorlaufBereitstellung.ComboboxProtected = true;
            this.ucVorlaufBereitstellung.EinheitenListe = null;
            this.ucVorlaufBereitstellung.Location = new System.Drawing.Point(142, 20);
            this.ucVorlaufBereitstellung.Name = "ucVorlaufBereitstellung";
            this.ucVorlaufBereitstellung.Protected = true;
            this.ucVorlaufBereitstellung.Size = new System.Drawing.Size(152, 24);
            this.ucVorlaufBereitstellung.TabIndex = 1;
            this.ucVorlaufBereitstellung.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucVorlaufBereitstellung.TextboxProtected = true;
            this.ucVorlaufBereitstellung.TextboxProtectedSperre = false;
            // 
            // laVorlaufBereitstsellung
            // 
            this.laVorlaufBereitstsellung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.laVorlaufBereitstsellung.Location = new System.Drawing.Point(6, 20);
            this.laVorlaufBereitstsellung.Name = "laVorlaufBereitstsellung";
            this.laVorlaufBereitstsellung.Size = new System.Drawing.Size(128, 24);
            this.laVorlaufBereitstsellung.TabIndex = 0;
            this.laVorlaufBereitstsellung.Text = "Vorlauf Bereitstellung";
            this.laVorlaufBereitstsellung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tpInformation
            // 
            this.tpInformation.BackColor = System.Drawing.SystemColors.Control;
            this.tpInformation.Controls.Add(this.ucMeldung);
            this.tpInformation.Location = new System.Drawing.Point(4, 24);
            this.tpInformation.Name = "tpInformation";
            this.tpInformation.Padding = new System.Windows.Forms.Padding(3);
            this.tpInformation.Size = new System.Drawing.Size(605, 631);
            this.tpInformation.TabIndex = 1;
            this.tpInformation.Text = "Information";
            // 
            // ucMeldung
            // 
            this.ucMeldung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucMeldung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucMeldung.Location = new System.Drawing.Point(3, 3);
            this.ucMeldung.Name = "ucMeldung";
            this.ucMeldung.Size = new System.Drawing.Size(599, 625);
            this.ucMeldung.TabIndex = 0;
            // 
            // WerkzeugArtikelControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.gbZugeordnetesWerkzeug);
            this.Controls.Add(this.tcWerkzeugdaten);
            this.Name = "WerkzeugArtikelControl";
            this.Size = new System.Drawing.Size(620, 729);
            this.gbZugeordnetesWerkzeug.ResumeLayout(false);
            this.gbZugeordnetesWerkzeug.PerformLayout();
            this.gbStatus.ResumeLayout(false);
            this.gbStatus.PerformLayout();
            this.tcWerkzeugdaten.ResumeLayout(false);
            this.tpFaktura.ResumeLayout(false);
            this.gbHistorie.ResumeLayout(false);
            this.gbHistorie.PerformLayout();
            this.gbVorlaufzeiten.ResumeLayout(false);
            this.tpInformation.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Tool picker whose AuswahlGeändert event is wired to ucWerkzeug_AuswahlGeändert;
        /// MaskeLaden sets its Werkzeug value while isLoading is true.
        /// </summary>
        private PPS.Ressourcen.Werkzeug.WerkzeugPicker ucWerkzeug;
        private WindowsControlLibrary.FocusableGroupBox gbZugeordnetesWerkzeug;
        private WindowsControlLibrary.BaseControls.ZephirLabel laZugeordnetesWerkzeug;
        private WindowsControlLibrary.BaseControls.ZephirButton buWerkzeugÖffnen;
        private System.Windows.Forms.ImageList imageList1;
        private WindowsControlLibrary.FocusableGroupBox gbStatus;
        private WindowsControlLibrary.BaseControls.ZephirLabel laStatus;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbStatus;
        private WindowsControlLibrary.BaseControls.ZephirLabel laGesperrtBis;
        /// <summary>
        /// End of the lock period, written only by GesperrtDatumAktualiesieren and cleared when no
        /// message is active.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateGültigBis;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateGültigVon;
        private WindowsControlLibrary.BaseControls.ZephirLabel laGesperrtVon;
        /// <summary>
        /// Tab control whose SelectedIndexChanged reloads the mask, so the Faktura and Information
        /// tabs are filled on demand.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcWerkzeugdaten;
        private System.Windows.Forms.TabPage tpFaktura;
        private System.Windows.Forms.TabPage tpInformation;
        private System.Windows.Forms.GroupBox gbHistorie;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbVersion;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label10;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateLetzteAenderung;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateAngelegtAm;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        /// <summary>
        /// Message control on the Information tab, made read-only in Init and given the current
        /// tool in MaskeLaden.
        /// </summary>
        private PPS.Ressourcen.Meldungen.MeldungControl ucMeldung;
        private WindowsControlLibrary.BaseControls.ZephirButton buNeuesWerkZeug;
        private PPS.Ressourcen.RessourcenkostenControl ucRessourcenkostenControl;
        private System.Windows.Forms.GroupBox gbVorlaufzeiten;
        /// <summary>
        /// Lead-time control for ordering, which receives the tool's VorlaufBestellung and uses the
        /// decimal places set in Init.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucVorlaufBestellung;
        private WindowsControlLibrary.BaseControls.ZephirLabel laVorlaufbestellung;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucVorlaufBereitstellung;
        private WindowsControlLibrary.BaseControls.ZephirLabel laVorlaufBereitstsellung;

        #endregion
    }
}
