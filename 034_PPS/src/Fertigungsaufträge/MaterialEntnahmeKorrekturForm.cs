/*
 * Lists production orders picked out by a fixed SQL query and lets the user rebook the material
 * withdrawal for the selected ones. Suche fills lvFA from the database and stores each order's
 * auftragid in the item's Tag. Korrigieren reads those ids back, gives each order a WunschStart,
 * auto-disposes it if needed, saves and commits, and then calls MaterialentnahmeNachholen on every
 * position. When booking fails, it can call Zurücksetzen to delete the disposition again. The
 * selection buttons set the selection in bulk and then refresh the state of buKorrigieren, and
 * buKorrigieren_Click reloads the list after each run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Dialog to correct broken Fertigungsauftraege whose material
    /// withdrawal was not booked
    /// </summary>
    public class MaterialEntnahmeKorrekturForm : ZephirBaseForm2
    {
        #region Initialisierung

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-created components only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MaterialEntnahmeKorrekturForm()
            : base( CallaTia.LizenzTyp.LizenzNummer35, "50")
        {
            InitializeComponent();

            // Without a logged-in user the form is left uninitialised and no search runs, because
            // Suche needs User.Current.Datenbankverbindung.
            if (User.Current == null)
                return;

            base.InitZephirBaseClass(null, null, false);

            // The base form's toolbar and OK, cancel and extend buttons are hidden; this dialog
            // works only through its own buttons in bgPanel.
            this.toolStripBase.Visible = false;
            this.buAbbrechen.Visible = false;
            this.buOK.Visible = false;
            this.buErweitern.Visible = false;

            if (this.WindowState == FormWindowState.Maximized)
                this.WindowState = FormWindowState.Maximized;

            // The list is filled as soon as the form is built.
            this.Suche();
        }

        #endregion

        #region Overrides: Form_

        /// <summary>
        /// Returns null because the form edits no single record.
        /// </summary>
        protected override IDatensatz Datensatz { get { return null; } }

        /// <summary>
        /// ProcessCmdKey
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only the key mapped to TastenerweiterungsKnopf is passed to the base handling;
            // returning false for every other key leaves it to the focused control as normal
            // input.
            if (keyData != ZephirTastenBelegung.GetKey(ZephirKeyActions.TastenerweiterungsKnopf))
                return false;

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Suche
        /// filters broken fa's
        /// </summary>
        private void Suche()
        {
            // Cleared first, so every call rebuilds the list from scratch.
            lvFA.Items.Clear();

            // Selects orders with eStatus above 2 that have a position of etyp 2 with an
            // oberPositionID, or a position of etyp 6. They must also be eingesteuert after a
            // fixed cutoff and have both dateSpaetester and datewunschstart null; the OR (1=0) arm
            // never matches. DISTINCT is needed because the join yields one row per matching
            // position, and the highest order number comes first.
            string sql = "SELECT DISTINCT f.auftragid, f.technologieID, f.fpSollmenge, " +
                "f.fpSollmengeWE, f.eArt, f.aAuftragNummer, f.dateAngelegt, f.dateFertiggestellt, " +
                "t.aTechnologienummer, t.aBezeichnung, f.eStatus FROM fertigungsauftrag f " +
                "JOIN fertigungsauftragsposition fap on fap.auftragid = f.auftragid " +
                "JOIN technologie t on t.TechnologieID = f.TechnologieID " +
                "WHERE f.estatus > 2"
                + " AND ((fap.etyp = 2 AND NOT fap.oberPositionID is null) OR fap.etyp = 6" 
                +  ")" +
                " AND f.dateEingesteuert > '2008-06-17 00:00:00' AND ((dateSpaetester is null AND datewunschstart is null) OR (1=0)) " +
                "ORDER BY f.aAuftragNummer DESC";

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (reader.Read())
                {
                    // One empty string per column is created, so SubItems can be indexed by each
                    // header's Index whatever the column order is.
                    ListViewItem item = new ListViewItem(new string[this.lvFA.Columns.Count]);

                    string auftragNr = "";
                    // eArt 0 takes the Kundenauftrag prefix, 1 the Lagerauftrag prefix and any
                    // other value the Unterauftrag prefix. For example, eArt 1 with aAuftragNummer
                    // "123" gives the Lagerauftrag Kürzel followed by "123".
                    if (reader.GetInt32("eArt") == 0)
                        auftragNr = WindowsControlLibrary.Interfaces.FertigungsauftragArt.Kundenauftrag.Kürzel
                            + reader.GetString("aAuftragNummer");
                    else if (reader.GetInt32("eArt") == 1)
                        auftragNr = WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag.Kürzel
                            + reader.GetString("aAuftragNummer");
                    else
                        auftragNr = WindowsControlLibrary.Interfaces.FertigungsauftragArt.Unterauftrag.Kürzel
                            + reader.GetString("aAuftragNummer");
                    item.SubItems[chFANummer.Index].Text = auftragNr;
                    item.SubItems[chTechn.Index].Text = reader.GetString("aTechnologienummer");
                    // This display text is compared later in Korrigieren and
                    // buAbgeschlossene_Click to recognise finished orders, so both places rely on
                    // the same Bezeichnung.
                    item.SubItems[chStatus.Index].Text =
                        WindowsControlLibrary.Interfaces.FertigungsauftragStatus.GetByID(reader.GetInt32("eStatus")).Bezeichnung;

                    // The format is "n" plus the configured number of decimals; a setting of 2
                    // gives "n2", which shows 1234.5 as 1,234.50 in the current culture.
                    item.SubItems[chSollmenge.Index].Text =
                        WindowsControlLibrary.Misc.WE.GetWertEinheit(reader, "fpSollmenge").ToString(
                        "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                    item.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
                    // Both dates may be NULL, in which case the cell stays empty.
                    if (!reader.IsDBNull("dateFertiggestellt"))
                        item.SubItems[chFertiggestellt.Index].Text = reader.GetDateTime("dateFertiggestellt").ToShortDateString();
                    if (!reader.IsDBNull("dateAngelegt"))
                        item.SubItems[chErstellt.Index].Text = reader.GetDateTime("dateAngelegt").ToShortDateString();

                    // Korrigieren casts this Tag back to int to load the order.
                    item.Tag = reader.GetInt32("auftragid");
                    this.lvFA.Items.Add(item);
                }
            }

            // With no rows, every action button is disabled and a message is shown. Otherwise only
            // the selection buttons are enabled; buKorrigieren is left to
            // lvFA_SelectedIndexChanged, which also checks the edit permission.
            if (this.lvFA.Items.Count == 0)
            {
                this.label1.Text = Sprachtools.Translate("Es wurden keine fehlerhaften Fertigungsaufträge gefunden.");
                this.buUmkehren.Enabled = false;
                this.buAbgeschlossene.Enabled = false;
                this.buAlle.Enabled = false;
                this.buKorrigieren.Enabled = false;
            }
            else
            {
                this.label1.Text = "";
                this.buUmkehren.Enabled = true;
                this.buAbgeschlossene.Enabled = true;
                this.buAlle.Enabled = true;
            }
        }

        /// <summary>
        /// Korrigieren
        /// </summary>
        private void Korrigieren()
        {
            // Korrigieren saves orders and books withdrawals: only with the mask's right to edit.
            if (!PermSet.Edit)
                return;
            // Each selected order is handled on its own with its own transactions, and a failure
            // on one order only ends the loop if the user chooses to.
            for (int i = 0; i < this.lvFA.SelectedItems.Count; i++ )
            {
                ListViewItem item = this.lvFA.SelectedItems[i];
                Fertigungsauftrag f = new Fertigungsauftrag((int)item.Tag);

                // For an order that is already disposed, a missing WunschStart is first filled
                // with its creation date and committed on its own. Any exception there is rolled
                // back and swallowed, and the main step below still runs.
                if (f.Disponiert)
                {
                    try
                    {
                        User.Current.Datenbankverbindung.BeginTransaction();

                        if (f.WunschStart == null)
                            f.WunschStart = f.AngelegtAm;

                        f.Save();

                        User.Current.Datenbankverbindung.Commit();
                    }
                    catch
                    {
                        User.Current.Datenbankverbindung.Rollback();
                    }
                }

                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();
                    // If there is still no WunschStart, because the order was not disposed or the
                    // first step failed, the current time is used.
                    ZephirDate wStart = f.WunschStart;
                    if (wStart == null)
                        wStart = new ZephirDate(DateTime.Now);
                    f.WunschStart = wStart;

                    // Only orders not yet disposed are auto-disposed here. The order is committed
                    // and its positions are fetched before any material is booked, so the bookings
                    // below run outside this transaction.
                    if (!f.Disponiert)
                        f.AutoDisponierenOhneMeldung();

                    f.Save();
                    ArrayList lP = f.GetAllePositionen();
                    User.Current.Datenbankverbindung.Commit();
                    // A failure while booking does not undo the committed disposition; the foreach
                    // stops at the first failing position and the user decides how to go on.
                    try
                    {
                        foreach (FertigungsauftragPosition fp in lP)
                        {
                            fp.MaterialentnahmeNachholen();
                        }
                    }
                    catch (Exception exc)
                    {
                        string str = Sprachtools.Translate("Bei der Materialentnahme für Auftrag {0} sind Fehler aufgetreten:\n\n", item.SubItems[chFANummer.Index].Text) + exc.Message + "\n\n";

                        // For orders shown as Abgeschlossen, the order is reset without asking.
                        // The user then only chooses between stopping the whole run (Yes breaks
                        // the outer loop) and going on with the next order.
                        if (item.SubItems[this.chStatus.Index].Text == WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Abgeschlossen.Bezeichnung)
                        {
                            this.Zurücksetzen(f);
                            str += Sprachtools.Translate("Der Fertigungsauftrag wird wieder zurückgesetzt.\n\n");
                            str += Sprachtools.Translate("Soll der Korrekturlauf abgebrochen werden?");
                            if( MessageBox.Show(this, str, Sprachtools.S_Fehler,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes )
                                break;
                            // Skips the three-way question below, which applies only to orders
                            // that are not finished.
                            continue;
                        }
                        
                        str += Sprachtools.Translate("Soll die angelegte Disposition für den Auftrag gelöscht werden?\n\n");
                        str += Sprachtools.Translate("Ja: Der Fertigungsauftrag wird wieder in seinen alten (fehlerhaften) Zustand zurückversetzt.\n");
                        str += Sprachtools.Translate("Es ist möglich das Material später über diesen Dialog erneut abzubuchen.\n\n");
                        str += Sprachtools.Translate("Nein: Die Disposition wird behalten.");
                        str += Sprachtools.Translate(" Es ist möglich das Material später via BDE-Meldung,\n" 
                            + "manuelle Entnahme oder Soll-Ist-Abgleich beim Abschließen zu abzubuchen. ");
                        str += Sprachtools.Translate("Der Auftrag wird\n" 
                            + "dann nicht mehr hier im Korrektur-Tool aufgelistet.\n\n");
                        str += Sprachtools.Translate("Abbrechen: Material-Entnahme-Korrektur jetzt beenden.");
                        // Yes resets the order through Zurücksetzen and No keeps the disposition;
                        // Cancel resets nothing and ends the run.
                        DialogResult res = MessageBox.Show(this, str, Sprachtools.S_Fehler,
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error);
                        if (res == DialogResult.Yes)
                            this.Zurücksetzen(f);

                        if (res == DialogResult.Cancel)
                            break;
                    }
                }
                catch
                {
                    // Reached for errors before the commit, such as loading, disposing, saving or
                    // fetching positions. The open transaction is rolled back, the order is
                    // reported, and the loop goes on with the next selected item.
                    User.Current.Datenbankverbindung.Rollback();
                    MessageBox.Show(this, item.SubItems[chFANummer.Index].Text + Sprachtools.Translate(" kann nicht korrigiert werden."), Sprachtools.S_Fehler,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// reset fa
        /// </summary>
        /// <param name="f"></param>
        private void Zurücksetzen(Fertigungsauftrag f)
        {
            try
            {
                // Deletes the disposition, clears WunschStart and saves. Every exception is
                // swallowed, so callers get no sign that the reset failed.
                DispoLöschen.Löschen(f, false, true);
                f.WunschStart = null;
                f.Save();
            }
            catch
            { }
        }
        #endregion

        #region EventHandler

        private void lvFA_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Correcting needs at least one selected row and the mask's edit right.
            this.buKorrigieren.Enabled = this.lvFA.SelectedItems.Count > 0 && PermSet.Edit;
        }

        private void buAlle_Click(object sender, EventArgs e)
        {
            // The handler is detached so it does not run once per selected item. It is reattached
            // afterwards and called once; it ignores its null arguments.
            this.lvFA.SelectedIndexChanged -= new System.EventHandler(this.lvFA_SelectedIndexChanged);
            for (int i = 0; i < this.lvFA.Items.Count; i++)
            {
                this.lvFA.Items[i].Selected = true;
            }
            this.lvFA.SelectedIndexChanged += new System.EventHandler(this.lvFA_SelectedIndexChanged);
            this.lvFA_SelectedIndexChanged(null, null);
        }

        private void buAbgeschlossene_Click(object sender, EventArgs e)
        {
            this.lvFA.SelectedIndexChanged -= new System.EventHandler(this.lvFA_SelectedIndexChanged);
            for (int i = 0; i < this.lvFA.Items.Count; i++)
            {
                // Selects exactly the rows whose status text equals the Abgeschlossen display name
                // and clears the selection on all others.
                this.lvFA.Items[i].Selected = (this.lvFA.Items[i].SubItems[chStatus.Index].Text ==
                    WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Abgeschlossen.Bezeichnung);
            }
            this.lvFA.SelectedIndexChanged += new System.EventHandler(this.lvFA_SelectedIndexChanged);
            this.lvFA_SelectedIndexChanged(null, null);
        }

        private void buUmkehren_Click(object sender, EventArgs e)
        {
            this.lvFA.SelectedIndexChanged -= new System.EventHandler(this.lvFA_SelectedIndexChanged);
            for (int i = 0; i < this.lvFA.Items.Count; i++)
            {
                // Inverts the selection of every row.
                this.lvFA.Items[i].Selected = !(this.lvFA.Items[i].Selected);
            }
            this.lvFA.SelectedIndexChanged += new System.EventHandler(this.lvFA_SelectedIndexChanged);
            this.lvFA_SelectedIndexChanged(null, null);
        }

        private void buKorrigieren_Click(object sender, EventArgs e)
        {
            // The list is reloaded after each run, even when Korrigieren returned at once for lack
            // of the edit right.
            this.Korrigieren();
            this.Suche();
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Rows of orders found by Suche, each holding its auftragid in Tag.
        /// </summary>
        private ZephirListView lvFA;
        private System.Windows.Forms.ColumnHeader chFANummer;
        private System.Windows.Forms.ColumnHeader chTechn;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chFertiggestellt;
        private System.Windows.Forms.ColumnHeader chSollmenge;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chErstellt;
        private System.Windows.Forms.Label labelHead;
        private System.Windows.Forms.Button buKorrigieren;
        private System.Windows.Forms.Button buUmkehren;
        private System.Windows.Forms.Button buAbgeschlossene;
        private System.Windows.Forms.Button buAlle;
        /// <summary>
        /// Shows the "none found" message after an empty search and is blank otherwise.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel bgPanel;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPS.Fertigungsaufträge.MaterialEntnahmeKorrekturForm));
            this.lvFA = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chFANummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chTechn = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chErstellt = new System.Windows.Forms.ColumnHeader();
            this.chFertiggestellt = new System.Windows.Forms.ColumnHeader();
            this.chSollmenge = new System.Windows.Forms.ColumnHeader();
            this.bgPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.buKorrigieren = new System.Windows.Forms.Button();
            this.buUmkehren = new System.Windows.Forms.Button();
            this.buAbgeschlossene = new System.Windows.Forms.Button();
            this.buAlle = new System.Windows.Forms.Button();
            this.labelHead = new System.Windows.Forms.Label();
            this.bgPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(215, 406);
            this.buAbbrechen.Size = new System.Drawing.Size(84, 27);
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
            this.buErweitern.Location = new System.Drawing.Point(308, 406);
            this.buErweitern.Size = new System.Drawing.Size(37, 27);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(121, 406);
            this.buOK.Size = new System.Drawing.Size(84, 27);
            // 
            // lvFA
            // 
            this.lvFA.AllowColumnReorder = true;
            this.lvFA.BackColor = System.Drawing.SystemColors.Window;
            this.lvFA.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFANummer,
            this.chBezeichnung,
            this.chTechn,
            this.chStatus,
            this.chErstellt,
            this.chFertiggestellt,
            this.chSollmenge});
            this.lvFA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvFA.FullRowSelect = true;
            this.lvFA.GridLines = true;
            this.lvFA.HideSelection = false;
            this.lvFA.Location = new System.Drawing.Point(8, 125);
            this.lvFA.MultiSelect = true;
            this.lvFA.Name = "lvFA";
            this.lvFA.Protected = false;
            this.lvFA.Size = new System.Drawing.Size(1000, 394);
            this.lvFA.SpalteAnpassen = true;
            this.lvFA.SpaltenGeschützt = new int[7];
            this.lvFA.TabIndex = 47;
            this.lvFA.UseCompatibleStateImageBehavior = false;
            this.lvFA.View = System.Windows.Forms.View.Details;
            this.lvFA.SelectedIndexChanged += new System.EventHandler(this.lvFA_SelectedIndexChanged);
            // 
            // chFANummer
            // 
            this.chFANummer.Text = "Auftrag";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            // 
            // chTechn
            // 
            this.chTechn.Text = "Techn.-Nr.";
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            // 
            // chErstellt
            // 
            this.chErstellt.Text = "erstellt";
            // 
            // chFertiggestellt
            // 
            this.chFertiggestellt.Text = "fertiggestellt";
            // 
            // chSollmenge
            // 
            this.chSollmenge.Text = "Sollmenge";
            this.chSollmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // bgPanel
            // 
            this.bgPanel.Controls.Add(this.label1);
            this.bgPanel.Controls.Add(this.buKorrigieren);
            this.bgPanel.Controls.Add(this.buUmkehren);
            this.bgPanel.Controls.Add(this.buAbgeschlossene);
            this.bgPanel.Controls.Add(this.buAlle);
            this.bgPanel.Controls.Add(this.labelHead);
            this.bgPanel.Controls.Add(this.lvFA);
            this.bgPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bgPanel.Location = new System.Drawing.Point(0, 0);
            this.bgPanel.Name = "bgPanel";
            this.bgPanel.Size = new System.Drawing.Size(1011, 730);
            this.bgPanel.TabIndex = 48;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 526);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 15);
            this.label1.TabIndex = 53;
            // 
            // buKorrigieren
            // 
            this.buKorrigieren.Enabled = false;
            this.buKorrigieren.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buKorrigieren.Location = new System.Drawing.Point(472, 547);
            this.buKorrigieren.Name = "buKorrigieren";
            this.buKorrigieren.Size = new System.Drawing.Size(144, 32);
            this.buKorrigieren.TabIndex = 52;
            this.buKorrigieren.Text = "korrigieren";
            this.buKorrigieren.UseVisualStyleBackColor = true;
            this.buKorrigieren.Click += new System.EventHandler(this.buKorrigieren_Click);
            // 
            // buUmkehren
            // 
            this.buUmkehren.Enabled = false;
            this.buUmkehren.Location = new System.Drawing.Point(320, 547);
            this.buUmkehren.Name = "buUmkehren";
            this.buUmkehren.Size = new System.Drawing.Size(144, 32);
            this.buUmkehren.TabIndex = 51;
            this.buUmkehren.Text = "Markierung umkehren";
            this.buUmkehren.UseVisualStyleBackColor = true;
            this.buUmkehren.Click += new System.EventHandler(this.buUmkehren_Click);
            // 
            // buAbgeschlossene
            // 
            this.buAbgeschlossene.Enabled = false;
            this.buAbgeschlossene.Location = new System.Drawing.Point(168, 547);
            this.buAbgeschlossene.Name = "buAbgeschlossene";
            this.buAbgeschlossene.Size = new System.Drawing.Size(144, 32);
            this.buAbgeschlossene.TabIndex = 50;
            this.buAbgeschlossene.Text = "nur abgeschlossene";
            this.buAbgeschlossene.UseVisualStyleBackColor = true;
            this.buAbgeschlossene.Click += new System.EventHandler(this.buAbgeschlossene_Click);
            // 
            // buAlle
            // 
            this.buAlle.Enabled = false;
            this.buAlle.Location = new System.Drawing.Point(8, 547);
            this.buAlle.Name = "buAlle";
            this.buAlle.Size = new System.Drawing.Size(152, 32);
            this.buAlle.TabIndex = 49;
            this.buAlle.Text = "alle markieren";
            this.buAlle.UseVisualStyleBackColor = true;
            this.buAlle.Click += new System.EventHandler(this.buAlle_Click);
            // 
            // labelHead
            // 
            this.labelHead.Location = new System.Drawing.Point(8, 8);
            this.labelHead.Name = "labelHead";
            this.labelHead.Size = new System.Drawing.Size(1003, 114);
            this.labelHead.TabIndex = 48;
            this.labelHead.Text = resources.GetString("labelHead.Text");
            // 
            // MaterialEntnahmeKorrekturForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.bgPanel);
            this.MaximizeBox = false;
            this.Name = "MaterialEntnahmeKorrekturForm";
            this.Text = "Materialentnahme-Korrektur";
            this.Controls.SetChildIndex(this.bgPanel, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.bgPanel.ResumeLayout(false);
            this.bgPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
