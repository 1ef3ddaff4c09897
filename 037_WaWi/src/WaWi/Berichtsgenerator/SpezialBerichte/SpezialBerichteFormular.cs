/*
 * Hosts the special-reports window: a left panel lists report types and the archive of saved
 * reports, and the right side shows the selected type's description above one report panel created
 * for that type. Selecting a type replaces the hosted BerichtPanel, updates the toolbar from the
 * type's license status and reloads the archive list, while selecting an archive entry loads that
 * report into the panel. Toolbar clicks, shortcut keys and the Drucken/Löschen/Neu overrides all
 * forward to the panel at panelBericht.Controls[0], which is the same object as the panel field
 * once a type has been loaded. License import, generation and deletion read and write the selected
 * type's SoftLizenz and refresh its row in the type list.
 */
using WindowsControlLibrary;
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Cryptography;

using WindowsControlLibrary.Misc;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.BaseControls.ListViewControl;

using CallaTia;

namespace WaWi.Berichtsgenerator.SpezialBerichte
{
    public class SpezialBerichteFormular : ZephirBaseForm2  
    {
        /// <summary>
        /// The BerichtPanel currently docked in panelBericht; it is set to null before the old
        /// panel is disposed, and it stays null if creating a new one throws.
        /// </summary>
        private BerichtPanel panel;
        private ZephirListView lvBerichtearchiv;
        private ZephirListView lvBerichtstypen;
        private ToolStripDropDownButton tsLizenzDropDown;
        /// <summary>
        /// Public alias of panelBericht, assigned in the constructor.
        /// </summary>
        public Panel berichtPanel;
        /// <summary>
        /// Public references to toolbar items, assigned in the constructor from the base form's
        /// buttons and this form's extra buttons.
        /// </summary>
        public ToolStripItem TsDrucken;
        public ToolStripItem TsExport;
        public ToolStripItem TsLöschen;
        public ToolStripItem TsNeu;
        public ToolStripItem TsRefresh;
        public ToolStripItem TsSpeichern;

        #region Designer-generierter Code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel bgPanel;
        private System.Windows.Forms.Panel panelBericht;
        private SpezialBerichteÜbersichtPanel ppsBerichteSuchPanel;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splitter2;
        private System.Windows.Forms.GroupBox gpTypBeschreibung;
        private WindowsControlLibrary.BaseControls.ZephirRichTextBox zephirTextBox1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ToolStripButton tsBerichtErstellen;
        private System.Windows.Forms.ToolStripButton tsAktualisieren;
        private System.Windows.Forms.ToolStripButton tsExport;
        private System.Windows.Forms.ToolStripButton tsGrossAnsicht;
        
        #endregion


        #region Initialisierung

        /// <summary>
        /// Parameterless constructor with an undefined license type and role "00", used when the
        /// form is built without a runtime user.
        /// </summary>
        public SpezialBerichteFormular()
            : base(LizenzTyp.Undefiniert, "00")
        {
            InitializeComponent();
            User user = User.Current;
        }

        public SpezialBerichteFormular(LizenzTyp Lizenztyp, string Rolle)
            : base(Lizenztyp, Rolle)
        {
            // The base class is initialised before InitializeComponent, so the designer code can
            // already use base members such as imageList and the OK/cancel buttons.
            InitZephirBaseClass(null, null, false);
            InitializeComponent();

            // Für den DesignTime Datensatzinitialisationsladen nicht ausführen
            if (User.Current == null)
                return;

            // Both list views belong to the overview panel; the form keeps its own references so
            // it can attach handlers and reload their contents.
            lvBerichtearchiv = ppsBerichteSuchPanel.LVBerichtearchiv;
            lvBerichtstypen = ppsBerichteSuchPanel.LVBerichtstypen;

            this.lvBerichtstypen.SelectedIndexChanged += new System.EventHandler(this.lvBerichtstypen_SelectedIndexChanged);
            this.lvBerichtearchiv.SelectedIndexChanged += new System.EventHandler(this.lvBerichtearchiv_SelectedIndexChanged);

            //--Tooltips und Symbole
            this.tsHilfe.Enabled = false; this.tsHilfe.Visible = false;
            this.tsDrucken.Enabled = false; this.tsDrucken.Visible = true;
            this.tsBearbeiten.Enabled = false; this.tsBearbeiten.Visible = false;
            this.tsVerwerfen.Enabled = false; this.tsVerwerfen.Visible = false;
            this.tsSpeichern.Enabled = false;
            this.tsNeu.Enabled = false;
            this.TsNeu = this.tsNeu;
            this.TsSpeichern = this.tsSpeichern;
            this.TsDrucken = this.tsDrucken;
            this.TsLöschen = this.tsLöschen;

            // The four report buttons are inserted at toolbar positions 2 to 5; Aktualisieren and
            // Export start hidden and are shown only for the production-order report type.
            this.toolStripBase.Items.Insert(2, this.tsBerichtErstellen);
            this.toolStripBase.Items.Insert(3, this.tsAktualisieren);
            this.toolStripBase.Items.Insert(4, this.tsExport);
            this.toolStripBase.Items.Insert(5, this.tsGrossAnsicht);
            this.tsAktualisieren.Visible = false;
            this.tsAktualisieren.Enabled = false;
            this.tsExport.Visible = false;
            this.tsExport.Enabled = false;
            this.TsRefresh = this.tsAktualisieren;
            this.TsExport = this.tsExport;

            this.berichtPanel = this.panelBericht;
            // The license drop-down is built and inserted at position 6 only when the role "4F"
            // has write and delete rights; otherwise tsLizenzDropDown exists but is never shown.
            this.tsLizenzDropDown = new ToolStripDropDownButton(Sprachtools.Translate("Lizenzen"));
            if (this.user.RolePermission("4F", RoleAccess.Schreiben | RoleAccess.Loeschen))
            {
                this.tsLizenzDropDown.DropDownItems.Add(Sprachtools.Translate("Lizenz importieren")
                    , null, new EventHandler(this.tsLizenzDropDown_LizenzImport_Click));

                // "Lizenz generieren" is offered only when the extended-feature check for 99999
                // passes and the user name is "boss" or "admin".
                if (CallaTia.Lizenzen.CheckExtendedFeature(99999))
                    if (user.Username == "boss" || user.Username == "admin")
                        this.tsLizenzDropDown.DropDownItems.Add(Sprachtools.Translate("Lizenz generieren")
                            , null, new EventHandler(this.tsLizenzDropDown_LizenzGenerieren_Click));

                this.tsLizenzDropDown.DropDownItems.Add(Sprachtools.Translate("Lizenz löschen")
                    , null, new EventHandler(this.tsLizenzDropDown_RemoveLizenz_Click));

                this.tsLizenzDropDown.AutoSize = false;
                this.tsLizenzDropDown.Image = WaWi.Properties.Resources.import;
                this.tsLizenzDropDown.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
                this.tsLizenzDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                this.tsLizenzDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.tsLizenzDropDown.Size = new System.Drawing.Size(80, 36);
                this.tsLizenzDropDown.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                this.tsLizenzDropDown.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
                this.tsLizenzDropDown.ToolTipText = Sprachtools.Translate("Spezialberichtslizenz verwalten");
                // Starts disabled; UpdateControlSperren enables it once a report type has been
                // selected.
                this.tsLizenzDropDown.Enabled = false;

                this.toolStripBase.Items.Insert(6, this.tsLizenzDropDown);
            }

            // The stored sort column is loaded before the list is registered with the base form.
            lvBerichtearchiv.Load_CustomSortColumn(User.Current.Datenbankverbindung, false);
            base.RegisterListView(lvBerichtearchiv);
            // Selecting the first type fires lvBerichtstypen_SelectedIndexChanged, which is
            // already attached, so the first report panel and its archive are loaded here.
            if (lvBerichtstypen.Items.Count > 0)
                lvBerichtstypen.Items[0].Selected = true;

            if (WindowState == System.Windows.Forms.FormWindowState.Maximized)
                WindowState = System.Windows.Forms.FormWindowState.Maximized;

        }//ctor(1)


        #endregion Initialisierung

        #region Methoden zur Formularsteuerung

        /// <summary>
        /// The form has no record of its own; each report panel handles its own data.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return null; }
        }


        /// <summary>
        /// Finds the archive row whose Tag equals the report's ID, deletes the report, removes the
        /// row and selects a neighbour. Example with three rows: removing index 0 selects the new
        /// index 0, while removing index 2 leaves two rows and selects index 1. The selection
        /// handler is detached meanwhile and called once at the end, so the panel reloads only for
        /// the final selection, or shows an empty mask.
        /// </summary>
        public void BerichtLöschen(SpezialBericht Bericht)
        {
            this.lvBerichtearchiv.SelectedIndexChanged -= new System.EventHandler(this.lvBerichtearchiv_SelectedIndexChanged);
            try
            {
                for (int i = 0; i < lvBerichtearchiv.Items.Count; i++)
                    if ((int)lvBerichtearchiv.Items[i].Tag == Bericht.ID)
                    {
                        // The row is removed only after Delete returns; if Delete throws, the
                        // error is shown and the row stays.
                        Bericht.Delete();
                        this.lvBerichtearchiv.Items.RemoveAt(i);
                        if (this.lvBerichtearchiv.Items.Count > i)
                        {
                            this.lvBerichtearchiv.Items[i].Selected = true;
                        }
                        else if (i > 0)
                            this.lvBerichtearchiv.Items[i - 1].Selected = true;
                        break;
                    }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, Sprachtools.S_Fehler,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.lvBerichtearchiv.SelectedIndexChanged += new System.EventHandler(this.lvBerichtearchiv_SelectedIndexChanged);
            lvBerichtearchiv_SelectedIndexChanged(null, null);
            this.lvBerichtearchiv.Focus();
        }


        /// <summary>
        /// Adds a four-column archive row (ID, Bezeichnung, creation time, user name) with the
        /// report ID as Tag, the same shape the archive loader produces. It selects the new row
        /// with the handler detached, so the panel already showing this report is not reloaded;
        /// errors while adding are ignored.
        /// </summary>
        public void BerichtZuListeHinzufügen(SpezialBericht Bericht)
        {
            ListViewItem lvi = new ListViewItem(new string[4]);
            lvi.SubItems[0].Text = Bericht.ID.ToString();

            lvi.SubItems[1].Text = Bericht.Bezeichnung;
            lvi.SubItems[2].Text = Bericht.Erstellt.ToString();
            lvi.SubItems[3].Text = Bericht.Nutzername;
            lvi.Tag = Bericht.ID;

            this.lvBerichtearchiv.SelectedIndexChanged -= new System.EventHandler(this.lvBerichtearchiv_SelectedIndexChanged);
            try
            {
                this.lvBerichtearchiv.Items.Add(lvi);
                this.lvBerichtearchiv.Items[this.lvBerichtearchiv.Items.Count - 1].Selected = true;
            }
            catch { }
            this.lvBerichtearchiv.SelectedIndexChanged += new System.EventHandler(this.lvBerichtearchiv_SelectedIndexChanged);
        }


        /// <summary>
        /// Prints through the hosted report panel; does nothing when no type is loaded.
        /// </summary>
        protected override void Drucken()
        {
            if (panelBericht.Controls.Count > 0)
                ((WaWi.Berichtsgenerator.SpezialBerichte.BerichtPanel)this.panelBericht.Controls[0]).Drucken();
        }


        /// <summary>
        /// Collects generation data from LizenzForm for the selected type and passes it to the
        /// license library. Returns Ignore when no type is selected or its license status is
        /// Unbekannt, Cancel when the dialog is not confirmed, and otherwise Yes or No from the
        /// library call.
        /// </summary>
        DialogResult LizenzGenerieren()
        {
            if (ppsBerichteSuchPanel.LVBerichtstypen.SelectedItems.Count <= 0)
                return DialogResult.Ignore;
            SpezialBerichtTyp bericht = ppsBerichteSuchPanel.LVBerichtstypen.SelectedItems[0].Tag as SpezialBerichtTyp;
            if (bericht == null || bericht.LizenzStatus == SoftLizenzStatus.Unbekannt)
                return DialogResult.Ignore;

            using (LizenzForm lizenzdlg = new LizenzForm())
            {
                if (lizenzdlg.ShowDialog(this) != DialogResult.OK)
                    return DialogResult.Cancel;

                DatabaseLibrary.ZephirDate zd = lizenzdlg.datePicker1.ZephirValue;
                // An empty date picker yields DateTime.MaxValue as validity end.
                DateTime validto = zd == null ? DateTime.MaxValue : zd.Date;
                // Fields are joined with "|" in the order feature key, validity date, customer,
                // key ID, directory; the key ID drops its first five characters, so "ABCDE12345"
                // becomes "12345".
                string sData = bericht.Lizenz.FeatureKey + "|" + validto.ToShortDateString()
                      + "|" + lizenzdlg.tbKunde.Text.Trim()
                      + "|" + lizenzdlg.tbKeyID.Text.Trim().Substring(5)
                      + "|" + lizenzdlg.tbVerzeichnis.Text.Trim();
                // The password is sent as the Base64 text of its SHA-512 hash, computed over the
                // bytes of the system default encoding.
                string passwort = Convert.ToBase64String(new SHA512Managed().
                                    ComputeHash(Encoding.Default.GetBytes(lizenzdlg.tbPassword.Text)));
                return Lizenzen.CheckExtendedFeature(-2,
                                    sData, passwort) ? DialogResult.Yes : DialogResult.No;
            }
        }//LizenzGenerieren


        /// <summary>
        /// Imports a license XML file for the type of the hosted report panel and inserts or
        /// updates it in the database. Returns false at once when no panel is hosted, because the
        /// cast or member access throws and is caught.
        /// </summary>
        bool LizenzImportieren()
        {
            SpezialBerichtTyp bericht;
            SoftLizenz lizenz;
            try
            {
                bericht = ((this.panelBericht.Controls[0]) as BerichtPanel).SpezialBerichtTyp;
                lizenz = bericht.Lizenz;
            }
            catch
            {
                return false;
            }

            using (System.Windows.Forms.OpenFileDialog od = new System.Windows.Forms.OpenFileDialog())
            {
                od.Filter = "Lizenzdateien (*.xml)|*.xml";
                od.DefaultExt = "xml";
                // The suggested file name is built from the license's Key1 and Key2.
                od.FileName = "ZEPHIR-Avenue Lizenz " + lizenz.Key1 + "-" + lizenz.Key2 + "*";
                if (od.ShowDialog(this) != DialogResult.OK)
                    return false;
                string szXML = "";

                // The wait window is closed in the success path, the catch block and the finally
                // block; each path first clears bDenyClosing so Close takes effect, and sets ww to
                // null so later paths skip it.
                WarteWin ww = null;
                try
                {
                    ww = new WarteWin(Sprachtools.Translate("Die Lizenz wird eingelesen..."), false);
                    ww.Show(this);
                    using (System.IO.Stream s = new FileStream(od.FileName, FileMode.Open, FileAccess.Read))
                    using (StreamReader sr = new StreamReader(s, System.Text.Encoding.Default))
                    {
                        szXML = sr.ReadToEnd();
                        ww.PerformStep();
                    }
                    using (StringReader sr = new StringReader(szXML))
                    using (XmlReader xr = XmlReader.Create(sr))
                    {
                        // ReadElementString reads elements strictly in sequence, so the file must
                        // contain key1, key2, valid_to, report, customer and key-id in this order
                        // directly under zephir_avenue_license; key2 must be an integer and
                        // valid_to a date, otherwise the catch block reports the error.
                        xr.ReadStartElement("zephir_avenue_license");
                        string key1 = xr.ReadElementString("key1");
                        int key2 = Convert.ToInt32(xr.ReadElementString("key2"));
                        DateTime valdidto = Convert.ToDateTime(xr.ReadElementString("valid_to"));
                        string szFeatKey = xr.ReadElementString("report");
                        string szCustomer = xr.ReadElementString("customer");
                        string szKeyId = xr.ReadElementString("key-id");
                        xr.ReadToFollowing("data");
                        byte[] buffer = new byte[1024];
                        // One call decodes at most 1024 bytes of the Base64 content; the bytes
                        // read are copied into an array of exactly that length before being
                        // stored.
                        int read = xr.ReadElementContentAsBase64(buffer, 0, 1024);
                        byte[] reduced = new byte[read];
                        System.Array.Copy(buffer, reduced, read);
                        xr.ReadEndElement();//data
                        xr.ReadEndElement();//License
                        ww.PerformStep();


                        // A non-null validity date means a license for key1/key2 already exists
                        // and is updated; otherwise a new one is inserted.
                        DatabaseLibrary.ZephirDate zd = lizenz.GetValidTo(dbConn, key1, key2);
                        if (zd != null)
                        {
                            // When the stored license is valid at least as long as the imported
                            // one, the user must confirm overwriting; the wait window is hidden
                            // during the question so it does not cover the message box.
                            if (zd.Date >= valdidto)
                            {
                                ww.Hide();
                                if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie die vorhandene Lizenz überschreiben?"),
                                             Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                    return false;
                                ww.Show(this);
                            }
                            lizenz.UpdateSoftLicense(dbConn, key1, key2, szFeatKey, valdidto, reduced);
                        }
                        else
                            lizenz.InsertSoftLicense(dbConn, key1, key2, szFeatKey, valdidto, reduced);
                        ww.PerformStep();

                        // After the license is reloaded, the type's row shows the new tag and
                        // validity date; the result message and the toolbar update run only when
                        // that row is found.
                        lizenz.RefreshLicense();
                        ListViewItem lvi = ppsBerichteSuchPanel.LVBerichtstypen.FindByTag(bericht);
                        if (lvi != null)
                        {
                            lvi.SubItems[1].Text = bericht.LizenzTag;
                            lvi.SubItems[2].Text = bericht.Lizenz_ValidTo.ToShortDateString();

                            string txt = "";
                            MessageBoxIcon icon = MessageBoxIcon.Asterisk;
                            if (lizenz.LizenzStatus == SoftLizenzStatus.Aktiv)
                                txt = Sprachtools.Translate(" und der Spezialbericht aktiviert.");
                            else
                            {
                                txt = Sprachtools.Translate(",\nder gewählte Spezialbericht konnte aber NICHT aktiviert werden.");
                                // An expired validity date is named as the reason when the license
                                // did not become active.
                                if (DateTime.Now.Date > bericht.Lizenz_ValidTo.Date)
                                    txt += Sprachtools.Translate("\r(Grund: Die Gültigkeit ist abgelaufen.)");
                                icon = MessageBoxIcon.Exclamation;
                            }

                            if (ww != null)
                            {
                                ww.bDenyClosing = false;
                                ww.Close();
                                ww = null;
                                ZephirEvents.Notification
                                    (Sprachtools.Translate("Die Lizenz wurde erfolgreich eingelesen") + txt
                                            , Sprachtools.S_Hinweis, icon);
                                UpdateControlSperren(lizenz.LizenzStatus);
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    if (ww != null)
                    {
                        ww.bDenyClosing = false;
                        ww.Close();
                        ww = null;
                    }
                    string szError = exc.Message;
                    // A database error whose message contains the translated "Zugriff verweigert"
                    // (without the period) gets a hint about missing database rights.
                    if (exc.Source == "DatabaseLibrary" &&
                          exc.Message.IndexOf(Sprachtools.Translate("Zugriff verweigert.").Replace(".", "")) != -1)
                        szError += Sprachtools.Translate(", unzureichende Datenbank-Berechtigung.");
                    ZephirEvents.Notification(Sprachtools.Translate("Die Lizenz konnte nicht aktiviert werden:")
                                + "\r\n  " + szError, Sprachtools.S_Fehler, MessageBoxIcon.Error);
                    Trace.WriteLine(exc.Message);
                    return false;
                }
                finally
                {
                    if (ww != null)
                    {
                        ww.bDenyClosing = false;
                        ww.Close();
                        ww = null;
                    }
                }
            }
            return false;
        }//LizenzImportieren


        /// <summary>
        /// Deletes the selected type's license after confirmation and clears its row; returns true
        /// only when a license was actually deleted, which needs a type object whose status is not
        /// Unbekannt.
        /// </summary>
        bool LizenzLöschen()
        {
            if (ppsBerichteSuchPanel.LVBerichtstypen.SelectedItems.Count > 0
                && MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die Lizenz wirklich löschen?")
                                        , Sprachtools.Translate("Lizenz Spezialbericht löschen")
                                        , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ListViewItem lvi = ppsBerichteSuchPanel.LVBerichtstypen.SelectedItems[0];
                SpezialBerichtTyp bericht = lvi.Tag as SpezialBerichtTyp;

                if (bericht != null && bericht.LizenzStatus != SoftLizenzStatus.Unbekannt)
                {
                    bericht.Lizenz.DeleteSoftLicense(dbConn);
                    bericht.RefreshLicense();
                    lvi.SubItems[1].Text = bericht.LizenzTag;
                    // The date column shows DateTime.MinValue as the sign that no license is
                    // stored.
                    lvi.SubItems[2].Text = DateTime.MinValue.ToShortDateString();
                    return true;
                }
            }
            return false;
        }//LizenzLöschen


        /// <summary>
        /// Deletes through the hosted report panel; does nothing when no type is loaded.
        /// </summary>
        protected override void Löschen()
        {
            if (panelBericht.Controls.Count > 0)
                ((WaWi.Berichtsgenerator.SpezialBerichte.BerichtPanel)this.panelBericht.Controls[0]).Löschen();
        }


        #endregion Methoden zur Formularsteuerung

        #region private Methoden

        /// <summary>
        /// The license drop-down is enabled only for a known status, only for the users "boss" and
        /// "admin", and only when the status is Ungültig or the extended-feature check for 99999
        /// passes.
        /// </summary>
        void UpdateControlSperren(SoftLizenzStatus LizenzStatus)
        {
            bool bValid = LizenzStatus == SoftLizenzStatus.Ungültig;
            this.tsLizenzDropDown.Enabled = LizenzStatus != SoftLizenzStatus.Unbekannt
                    && (bValid || Lizenzen.CheckExtendedFeature(99999))
                    && (user.Username == "boss" || user.Username == "admin");

            // From here bValid is true for every status except Ungültig; with an invalid license
            // the archive list and the create, print, delete and new buttons are disabled.
            bValid = !bValid;
            this.ppsBerichteSuchPanel.LVBerichtearchiv.Enabled = bValid;

            this.tsBerichtErstellen.Enabled = bValid;

            tsDrucken.Enabled = bValid;

            tsLöschen.Enabled = bValid;

            tsNeu.Enabled = bValid;
        }//UpdateControlSperren


        #endregion

        #region Eventhandling

        /// <summary>
        /// Loads the selected archive report into the panel by the ID stored in the row's Tag; with
        /// no selection it shows an empty mask. BerichtLöschen calls it directly with null
        /// arguments.
        /// </summary>
        private void lvBerichtearchiv_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lvBerichtearchiv.SelectedItems.Count == 0 || panelBericht.Controls.Count == 0
                || this.panel == null)
            {
                if (this.panel != null)
                    panel.LeereMaskeLaden();
                return;
            }

            panel.Laden((int)lvBerichtearchiv.SelectedItems[0].Tag);
            // Refresh and export are enabled only when an archive row is selected and the selected
            // type is the production-order report.
            SpezialBerichtTyp e2 = (SpezialBerichtTyp)this.lvBerichtstypen.SelectedItems[0].Tag;
            this.tsAktualisieren.Enabled = lvBerichtearchiv.SelectedItems.Count != 0
                 && e2 == SpezialBerichtTyp.FertigungsaufträgeBericht;
            this.tsExport.Enabled = lvBerichtearchiv.SelectedItems.Count != 0
                 && e2 == SpezialBerichtTyp.FertigungsaufträgeBericht;
            this.tsSpeichern.Enabled = false;
            this.tsLöschen.Enabled = true;
            this.tsDrucken.Enabled = true;
            this.tsNeu.Enabled = true;

        }//lvBerichtearchiv_SelectedIndexChanged

        /// <summary>
        /// Switches to the selected report type. It updates the toolbar and the description first;
        /// if the hosted panel already belongs to this type, it returns before the archive list is
        /// reloaded. Otherwise it disposes the old panel, rechecks licenses in warning state,
        /// applies the toolbar locks, creates and docks the new panel and fills the archive list.
        /// </summary>
        protected void lvBerichtstypen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvBerichtstypen.SelectedItems.Count == 0)
                return;
            this.tsDrucken.Enabled = false;
            this.tsNeu.Enabled = false;
            this.tsSpeichern.Enabled = false;
            this.tsSpeichern.Text = Sprachtools.S_Speichern;

            SpezialBerichtTyp bericht = (SpezialBerichtTyp)this.lvBerichtstypen.SelectedItems[0].Tag;

            tsAktualisieren.Visible = bericht == SpezialBerichtTyp.FertigungsaufträgeBericht;
            tsAktualisieren.Enabled = bericht == SpezialBerichtTyp.FertigungsaufträgeBericht
                && lvBerichtearchiv.SelectedItems.Count != 0;
            tsExport.Visible = bericht == SpezialBerichtTyp.FertigungsaufträgeBericht;
            tsExport.Enabled = bericht == SpezialBerichtTyp.FertigungsaufträgeBericht
                && lvBerichtearchiv.SelectedItems.Count != 0;
            tsGrossAnsicht.Visible = bericht == SpezialBerichtTyp.FertigungsaufträgeBericht;

            this.zephirTextBox1.Rtf = bericht.KurztextRft;

            if (panelBericht.Controls.Count > 0)
            {
                if (((WaWi.Berichtsgenerator.SpezialBerichte.BerichtPanel)this.panelBericht.Controls[0]).SpezialBerichtTyp == bericht)
                    return;
                Control altesPanel = panelBericht.Controls[0];
                // The old panel is removed from the container and the field is cleared before
                // Dispose, so the archive handler never reaches a disposed panel.
                panelBericht.Controls.RemoveAt(0);
                this.panel = null;
                altesPanel.Dispose();
            }

            if (bericht.LizenzStatus == SoftLizenzStatus.Unbekannt)
                this.tsLizenzDropDown.Enabled = false;
            else if (bericht.LizenzStatus == SoftLizenzStatus.AktivWarnung)
            {
                SoftLizenzStatus soft = bericht.RefreshLicense();
                ListViewItem lvi = ppsBerichteSuchPanel.LVBerichtstypen.FindByTag(bericht);
                if (lvi != null)
                {
                    lvi.SubItems[1].Text = bericht.LizenzTag;
                    lvi.SubItems[2].Text = bericht.Lizenz.ValidTo.ToShortDateString();
                    if (soft == SoftLizenzStatus.Ungültig)
                        ZephirEvents.Notification(Sprachtools.Translate("Die Lizenz Spezialbericht ist nicht mehr gültig.\r\rBericht : {0}",
                                                          bericht.Bezeichnung),
                                             Sprachtools.S_Achtung, MessageBoxIcon.Exclamation);
                }
            }

            // Uses the status stored on the type, which RefreshLicense may have changed in the
            // branch above.
            UpdateControlSperren(bericht.LizenzStatus);

            this.panelBericht.SuspendLayout();
            try
            {
                // If the type cannot create its panel, the error is shown and the method returns
                // with panel still null and the archive list unchanged.
                this.panel = bericht.BerichtPanel(this);
            }
            catch(Exception exc) 
            {
                MessageBox.Show(this.FindForm(), exc.Message, Sprachtools.S_Fehler,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.tsSpeichern.Enabled = false;

            Sprachtools.ControlÜbersetzen(panel);
            this.panelBericht.Controls.Add(this.panel);
            panel.Dock = System.Windows.Forms.DockStyle.Fill;
            panel.Location = new System.Drawing.Point(0, 0);
            panel.Name = "berichtPanel";
            panel.TabIndex = 100;

            this.panelBericht.ResumeLayout();

            this.lvBerichtearchiv.Items.Clear();
            // Each archive row comes as a string array whose first column is the report ID, which
            // is also stored as an int Tag for Laden and BerichtLöschen.
            foreach (string[] item in SpezialBericht.ListViewLaden(bericht))
            {
                ListViewItem lvi = new ListViewItem(item);
                lvi.Tag = Convert.ToInt32(item[0]);
                this.lvBerichtearchiv.Items.Add(lvi);
            }

        }//lvBerichtstypen_SelectedIndexChanged

        /// <summary>
        /// The menu command "new" is forwarded to the hosted report panel when one exists.
        /// </summary>
        protected override void miNeu_Click(object sender, EventArgs e)
        {
            if (panelBericht.Controls.Count > 0)
                ((BerichtPanel)this.panelBericht.Controls[0]).Neu();
        }


        /// <summary>
        /// Without a hosted panel, every toolbar click, including buttons the base form would
        /// handle, stops here with a warning. Otherwise the report buttons are forwarded to the
        /// panel, and unmatched items go to the base form.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (panelBericht.Controls.Count == 0)
            {
                MessageBox.Show(this, Sprachtools.Translate("Es ist kein Berichtstyp ausgewählt."),
                            Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (e.ClickedItem == tsBerichtErstellen)
                ((BerichtPanel)this.panelBericht.Controls[0]).BerichtErstellen();
            else if (e.ClickedItem == tsDrucken)
            {
                // Printing is skipped while the button is disabled.
                if (tsDrucken.Enabled)
                    ((BerichtPanel)this.panelBericht.Controls[0]).Drucken();
            }
            else if (e.ClickedItem == tsNeu)
                ((BerichtPanel)this.panelBericht.Controls[0]).Neu();
            else if (e.ClickedItem == tsSpeichern)
                ((BerichtPanel)this.panelBericht.Controls[0]).Speichern();
            else if (e.ClickedItem == tsLöschen)
                ((BerichtPanel)this.panelBericht.Controls[0]).Löschen();
            else if (e.ClickedItem == tsAktualisieren)
                ((BerichtPanel)this.panelBericht.Controls[0]).Aktualisieren();
            else if (e.ClickedItem == tsExport)
                ((BerichtPanel)this.panelBericht.Controls[0]).Export();
            else if (e.ClickedItem == tsGrossAnsicht)
                ((BerichtPanel)this.panelBericht.Controls[0]).GrossAnsicht();

            else base.OnToolstripItemClick(e);
        }


        /// <summary>
        /// Maps shortcut keys to panel actions; each action runs only when a panel is hosted and
        /// its toolbar button is available and enabled. Handled keys return true even when the
        /// action is skipped, so they do not reach other controls. Delete is consumed only when the
        /// archive list has focus and a selection; otherwise it returns false like other unmapped
        /// keys, and only the close key is passed to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Neu1))
            {
                // Neu1 creates a report, while Neu2 further down opens a new entry through tsNeu.
                if (panelBericht.Controls.Count > 0 && tsBerichtErstellen.Available && tsBerichtErstellen.Enabled)
                    ((BerichtPanel)this.panelBericht.Controls[0]).BerichtErstellen();
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Drucken)
                || keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.AnzeigenVordruckDialog))
            {
                if (panelBericht.Controls.Count > 0 && tsDrucken.Available && tsDrucken.Enabled)
                    ((BerichtPanel)this.panelBericht.Controls[0]).Drucken();
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Speichern))
            {
                if (panelBericht.Controls.Count > 0 && tsSpeichern.Available && tsSpeichern.Enabled)
                    ((BerichtPanel)this.panelBericht.Controls[0]).Speichern();
                return true;
            }

            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Neu2))
            {
                if (panelBericht.Controls.Count > 0 && tsNeu.Available && tsNeu.Enabled)
                    ((BerichtPanel)this.panelBericht.Controls[0]).Neu();
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Löschen))
            {
                if ((panelBericht.Controls.Count > 0) && this.ppsBerichteSuchPanel.LVBerichtearchiv.Focused
                    && this.ppsBerichteSuchPanel.LVBerichtearchiv.SelectedItems.Count > 0)
                    if (tsLöschen.Available && tsLöschen.Enabled)
                    {
                        ((BerichtPanel)this.panelBericht.Controls[0]).Löschen();
                        return true;
                    }
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Schliessen))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Neuberechnung))
            {
                if (panelBericht.Controls.Count > 0 && tsAktualisieren.Available && tsAktualisieren.Enabled)
                    ((BerichtPanel)this.panelBericht.Controls[0]).Aktualisieren();
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Großansicht))
            {
                if (panelBericht.Controls.Count > 0 && tsGrossAnsicht.Available && tsGrossAnsicht.Enabled)
                    ((BerichtPanel)this.panelBericht.Controls[0]).GrossAnsicht();
                return true;
            }
            return false;
        }


        /// <summary>
        /// Cancel and Ignore from LizenzGenerieren end silently; Yes reports success; No and any
        /// other result report failure with the library's last error text.
        /// </summary>
        void tsLizenzDropDown_LizenzGenerieren_Click(object sender, EventArgs e)
        {
            string szError;
            MessageBoxIcon icon;
            switch (LizenzGenerieren())
            {
                case DialogResult.Cancel:
                case DialogResult.Ignore:
                    return;//Abbruch
                case DialogResult.Yes:
                    icon = MessageBoxIcon.Asterisk;
                    szError = Sprachtools.Translate("Die Lizenz wurde erfolgreich generiert.");
                    break;
                default:
                case DialogResult.No:
                    icon = MessageBoxIcon.Error;
                    szError = Sprachtools.Translate("Das Generieren der Lizenz ist fehlgeschlagen.\r") + CallaTia.Lizenzen.Get_LastError();
                    break;
            }
            ZephirEvents.Notification(szError, Sprachtools.Translate("Lizenz generieren"), icon);
        }//tsLizenzDropDown_LizenzGenerieren_Click

        /// <summary>
        /// The import result is not evaluated; LizenzImportieren shows its own messages.
        /// </summary>
        void tsLizenzDropDown_LizenzImport_Click(object sender, EventArgs e)
        {
            LizenzImportieren();
        }


        /// <summary>
        /// Deletion feedback is only the updated row in the type list.
        /// </summary>
        void tsLizenzDropDown_RemoveLizenz_Click(object sender, EventArgs e)
        {
            LizenzLöschen();
        }

        #endregion Eventhandling



        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns imageList2.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Lays out the form with the overview panel on the left and bgPanel on the right, which
        /// stacks the read-only description box, a splitter and the fill-docked panelBericht. The
        /// four extra toolbar buttons are only created and styled here; the constructor inserts
        /// them into the toolbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpezialBerichteFormular));
            this.bgPanel = new System.Windows.Forms.Panel();
            this.panelBericht = new System.Windows.Forms.Panel();
            this.splitter2 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gpTypBeschreibung = new System.Windows.Forms.GroupBox();
            this.zephirTextBox1 = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.tsBerichtErstellen = new System.Windows.Forms.ToolStripButton();
            this.tsAktualisieren = new System.Windows.Forms.ToolStripButton();
            this.tsExport = new System.Windows.Forms.ToolStripButton();
            this.tsGrossAnsicht = new System.Windows.Forms.ToolStripButton();
            this.ppsBerichteSuchPanel = new WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichteÜbersichtPanel();
            this.bgPanel.SuspendLayout();
            this.gpTypBeschreibung.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Visible = false;
            // 
            // buOK
            // 
            this.buOK.Visible = false;
            // 
            // bgPanel
            // 
            this.bgPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.bgPanel.BackColor = System.Drawing.SystemColors.Control;
            this.bgPanel.Controls.Add(this.panelBericht);
            this.bgPanel.Controls.Add(this.splitter2);
            this.bgPanel.Controls.Add(this.gpTypBeschreibung);
            this.bgPanel.Location = new System.Drawing.Point(384, 48);
            this.bgPanel.Name = "bgPanel";
            this.bgPanel.Size = new System.Drawing.Size(556, 583);
            this.bgPanel.TabIndex = 48;
            // 
            // panelBericht
            // 
            this.panelBericht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBericht.Location = new System.Drawing.Point(0, 159);
            this.panelBericht.Name = "panelBericht";
            this.panelBericht.Size = new System.Drawing.Size(556, 424);
            this.panelBericht.TabIndex = 3;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 144);
            this.splitter2.MinExtra = 100;
            this.splitter2.MinSize = 100;
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(556, 15);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // gpTypBeschreibung
            // 
            this.gpTypBeschreibung.Controls.Add(this.zephirTextBox1);
            this.gpTypBeschreibung.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpTypBeschreibung.Location = new System.Drawing.Point(0, 0);
            this.gpTypBeschreibung.Name = "gpTypBeschreibung";
            this.gpTypBeschreibung.Size = new System.Drawing.Size(556, 144);
            this.gpTypBeschreibung.TabIndex = 0;
            this.gpTypBeschreibung.TabStop = false;
            this.gpTypBeschreibung.Text = "Beschreibung";
            // 
            // zephirTextBox1
            // 
            this.zephirTextBox1.AcceptsTab = true;
            this.zephirTextBox1.BackColor = System.Drawing.Color.Beige;
            this.zephirTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zephirTextBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.zephirTextBox1.Location = new System.Drawing.Point(3, 17);
            this.zephirTextBox1.MaxLength = 65000;
            this.zephirTextBox1.Multiline = true;
            this.zephirTextBox1.Name = "zephirTextBox1";
            this.zephirTextBox1.Protected = true;
            this.zephirTextBox1.ProtectedSperre = true;
            this.zephirTextBox1.ReadOnly = true;
            this.zephirTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
            this.zephirTextBox1.Size = new System.Drawing.Size(550, 124);
            this.zephirTextBox1.TabIndex = 3;
            this.zephirTextBox1.TabStop = false;
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "kalkicon.bmp");
            this.imageList2.Images.SetKeyName(1, "drucker.gif");
            // 
            // tsBerichtErstellen
            // 
            this.tsBerichtErstellen.AutoSize = false;
            this.tsBerichtErstellen.Image = ((System.Drawing.Image)(resources.GetObject("tsBerichtErstellen.Image")));
            this.tsBerichtErstellen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsBerichtErstellen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBerichtErstellen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBerichtErstellen.Name = "tsBerichtErstellen";
            this.tsBerichtErstellen.Size = new System.Drawing.Size(70, 36);
            this.tsBerichtErstellen.Text = "Bericht";
            this.tsBerichtErstellen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsBerichtErstellen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsBerichtErstellen.ToolTipText = "F11 - Die Kennzahlen für den Bericht kalkulieren";
            // 
            // tsAktualisieren
            // 
            this.tsAktualisieren.AutoSize = false;
            this.tsAktualisieren.Image = ((System.Drawing.Image)(resources.GetObject("tsAktualisieren.Image")));
            this.tsAktualisieren.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsAktualisieren.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsAktualisieren.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAktualisieren.Name = "tsAktualisieren";
            this.tsAktualisieren.Size = new System.Drawing.Size(70, 36);
            this.tsAktualisieren.Text = "Anzeige";
            this.tsAktualisieren.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsAktualisieren.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsAktualisieren.ToolTipText = "F5 - Bericht aktualisieren";
            // 
            // tsExport
            // 
            this.tsExport.AutoSize = false;
            this.tsExport.Image = ((System.Drawing.Image)(resources.GetObject("tsExport.Image")));
            this.tsExport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsExport.Name = "tsExport";
            this.tsExport.Size = new System.Drawing.Size(70, 36);
            this.tsExport.Text = "Export";
            this.tsExport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsExport.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsExport.ToolTipText = "Excel-Export";
            // 
            // tsGrossAnsicht
            // 
            this.tsGrossAnsicht.AutoSize = false;
            this.tsGrossAnsicht.Image = ((System.Drawing.Image)(resources.GetObject("tsGrossAnsicht.Image")));
            this.tsGrossAnsicht.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsGrossAnsicht.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsGrossAnsicht.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsGrossAnsicht.Name = "tsGrossAnsicht";
            this.tsGrossAnsicht.Size = new System.Drawing.Size(71, 36);
            this.tsGrossAnsicht.Text = "Großansicht";
            this.tsGrossAnsicht.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsGrossAnsicht.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsGrossAnsicht.ToolTipText = "F6 - Zeigt eine vergrößerte Ansicht des Spezialberichtes";
            // 
            // ppsBerichteSuchPanel
            // 
            this.ppsBerichteSuchPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.ppsBerichteSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ppsBerichteSuchPanel.Name = "ppsBerichteSuchPanel";
            this.ppsBerichteSuchPanel.ProtectedSperre = true;
            this.ppsBerichteSuchPanel.Size = new System.Drawing.Size(380, 584);
            this.ppsBerichteSuchPanel.TabIndex = 1;
            // 
            // SpezialBerichteFormular
            // 
            this.ClientSize = new System.Drawing.Size(941, 632);
            this.Controls.Add(this.ppsBerichteSuchPanel);
            this.Controls.Add(this.bgPanel);
            this.MinimumSize = new System.Drawing.Size(957, 670);
            this.Name = "SpezialBerichteFormular";
            this.Text = "Spezialberichte";
            this.Controls.SetChildIndex(this.bgPanel, 0);
            this.Controls.SetChildIndex(this.ppsBerichteSuchPanel, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.bgPanel.ResumeLayout(false);
            this.gpTypBeschreibung.ResumeLayout(false);
            this.gpTypBeschreibung.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

    }//class SpezialBerichteFormular
}
