/*
 * Shows one resource allocation from the fine scheduling in a dialog and lets the user change only
 * its comment. The constructor takes the allocation and the current user's database connection,
 * adds the two work type entries, sets the sort types of the lists and then calls MaskeLaden.
 * MaskeLaden copies the allocation's order, work step, article and document data into protected
 * controls and fills the resource list with a database query. When the dialog is closed with OK,
 * OnClosing writes the comment back inside a transaction on the same connection, and a failed save
 * keeps the dialog open.
 */
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls.ListViewControl;
using DatabaseLibrary;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
    /// <summary>
    /// Dialog, der zugeordnete Ressourcen-Belege anzeigt. Bearbeiten und Löschen der Zuordnung möglich
    /// </summary>
    public class ZuordnungBearbeitenDialog : ZephirBaseDialog
    {
        private bool isLoading;
        /// <summary>
        /// The allocation being shown; MaskeLaden only reads it, and OnClosing changes and saves
        /// its Kommentar.
        /// </summary>
        private flsRessourcenbelegung belegung;
        private User user;
        /// <summary>
        /// The same connection serves the resource query in MaskeLaden and the transaction in
        /// OnClosing.
        /// </summary>
        private DB_Connection dbconn;

        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirLabel laFA;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbPos;
        private System.Windows.Forms.Label laPos;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFA;
        private System.Windows.Forms.Label laAG;
        private Arbeitsgänge.ArbeitsgangPicker ucAG;
        private System.Windows.Forms.Label laArtikel;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The only field the user can edit; it takes up to 65000 characters and keeps Return and
        /// Tab as input.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKommentar;
        /// <summary>
        /// The user may drag columns to a new place, which changes DisplayIndex but not Index, so
        /// filling SubItems by header Index still hits the right column.
        /// </summary>
        private ZephirListView lvBelege;
        private System.Windows.Forms.ColumnHeader chBeleg;
        private System.Windows.Forms.ColumnHeader chKunde;
        private System.Windows.Forms.ColumnHeader chPos;
        private System.Windows.Forms.ColumnHeader chLiefertermin;
        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBez;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummer;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox4;
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtEnde;
        private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtBeginn;
        private ZephirListView lvRessourcen;
        private System.Windows.Forms.ColumnHeader chRessNummer;
        private System.Windows.Forms.ColumnHeader chBez;
        private WindowsControlLibrary.BaseControls.ZephirButton buAbbrechen;
        /// <summary>
        /// The OK DialogResult closes the form and makes OnClosing save the comment; Abbrechen
        /// returns Cancel and nothing is written.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirButton buOk;
        private System.Windows.Forms.GroupBox groupBox5;
        private ZephirListView lvWeitere;
        private System.Windows.Forms.ColumnHeader chVon;
        private System.Windows.Forms.ColumnHeader chBis;
        private System.Windows.Forms.ColumnHeader chNetto;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobTyp;
        private System.Windows.Forms.ColumnHeader chAG;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZeitBrutto;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZeitNetto;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="zuo">Die dazugehraige Ressourcen-Zuordnung</param>
        public ZuordnungBearbeitenDialog(flsRessourcenbelegung zuo)
        {
            InitializeComponent();

            // Without a current user there is no database connection, so the dialog stays empty
            // with belegung and dbconn unset; closing it with OK would then fail in OnClosing.
            if (User.Current == null)
                return;

            this.belegung = zuo;
            this.user = User.Current;
            this.dbconn = user.Datenbankverbindung;

            // "Rüsten" is looked up in the general dictionary and "Bearbeiten" in the PPS domain;
            // entry 0 and entry 1 are what the BearbTyp index selects in MaskeLaden.
            this.cobTyp.Items.Add(Sprachtools.Translate("Rüsten"));
            this.cobTyp.Items.Add(Sprachtools.TranslateDom(Domain.PPS, "Bearbeiten"));

            this.InitListViewSort();
            // MaskeLaden must come after the combo entries are added, because setting
            // SelectedIndex on an empty combo throws.
            this.MaskeLaden();
        }

        /// <summary>
        /// Init der Sortierung
        /// </summary>
        private void InitListViewSort()
        {
            // The type arrays are sized to the column count and indexed by each header's Index, so
            // they stay correct when columns are reordered in the designer.
            ZephirColumnTypes[] colmod = new ZephirColumnTypes[this.lvBelege.Columns.Count];
            colmod[this.chBeleg.Index] = ZephirColumnTypes.AlphaNumeric;
            colmod[this.chKunde.Index] = ZephirColumnTypes.AlphaNumeric;
            // Positions are sorted by numeric value, so "10" comes after "9".
            colmod[this.chPos.Index] = ZephirColumnTypes.StringAsNumber;
            // The delivery date is sorted as text in its short date form, which need not match
            // date order.
            colmod[this.chLiefertermin.Index] = ZephirColumnTypes.AlphaNumeric;
            this.lvBelege.SetColumnTypes(colmod);

            // A new array is needed because lvRessourcen has two columns while lvBelege has four.
            colmod = new ZephirColumnTypes[this.lvRessourcen.Columns.Count];
            colmod[this.chRessNummer.Index] = ZephirColumnTypes.AlphaNumeric;
            colmod[this.chBez.Index] = ZephirColumnTypes.AlphaNumeric;

            this.lvRessourcen.SetColumnTypes(colmod);
        }

        /// <summary>
        /// Laden der Maske
        /// </summary>
        private void MaskeLaden()
        {
            // isLoading stays true while the fields are filled and is reset at the end.
            this.isLoading = true;

            // Ressourcen- und FA-Info laden
            if(this.belegung.Fertigungsauftrag != null)
                this.tbFA.Text = this.belegung.FertigungsauftragVolleNummer;

            // ArbeitsgangID is passed straight to the Arbeitsgang constructor, so a failure there
            // only leaves the picker at its designer value null.
            try
            {
                // A work step that cannot be loaded leaves the picker empty instead of stopping
                // the dialog from opening.
                this.ucAG.Arbeitsgang = new Arbeitsgänge.Arbeitsgang(this.belegung.ArbeitsgangID);
            }
            catch { }
            // The work step position is shown as given, without formatting.
            this.tbPos.Text = this.belegung.PositionAGinFA;
            // The combo entries are added in the constructor in this order, so BearbTyp cast to
            // int must match: 0 selects the first entry, 1 the second. Any other value throws when
            // SelectedIndex is set.
            this.cobTyp.SelectedIndex = (int)this.belegung.BearbTyp;

            // Belegungsdaten laden
            this.tbNummer.Text = this.belegung.ArtikelNummer;
            this.tbBez.Text = this.belegung.ArtikelBezeichnung;
            // An empty comment simply shows an empty box, and saving writes back whatever the box
            // holds.
            this.tbKommentar.Text = this.belegung.Kommentar;

            // Belege laden
            foreach (flsBelegZuordnungen flsBZ in this.belegung.Belegzuordnungen)
            {
                // The item is created with one empty text per column so that each column's SubItem
                // exists and can be set by its header index.
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(new string[this.lvBelege.Columns.Count]);
                item.SubItems[this.chBeleg.Index].Text = flsBZ.BelegName;
                // The customer column shows number and name joined by a hyphen, e.g.
                // "10042-Muster".
                item.SubItems[this.chKunde.Index].Text = flsBZ.KundenNr + "-" + flsBZ.Kunde;
                item.SubItems[this.chPos.Index].Text = flsBZ.BelegPositionsNummer;
                // The short date form follows the current culture, so the text in this column can
                // differ between users.
                item.SubItems[this.chLiefertermin.Index].Text = flsBZ.LieferTermin.ToShortDateString();

                this.lvBelege.Items.Add(item);
            }

            // Lists the resources planned for this allocation by joining its FLSfeinID through
            // flsfeinzuordnung to the resource headers. The ID is a number, and each matching row
            // becomes one entry in lvRessourcen.
            string anfrage = "SELECT rh.anummer, rh.abezeichnung " +
                             " FROM flsfeinterminiert ft " +
                             " JOIN flsfeinzuordnung fz ON fz.FEINID = ft.FLSfeinID " +
                             " JOIN ressourcenheader rh ON rh.ressourcenheaderid=fz.ressourcenheaderid " +
                             " WHERE ft.FLSfeinID = " + belegung.ID.ToString();

            // The reader is disposed after the loop even if reading a row throws.
            using (IDataReaderEx rd = dbconn.getResultReaderEx(anfrage))
            {
                // With no matching rows the loop does not run and the resource list stays empty.
                while (rd.Read())
                {
                    System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(new string[this.lvRessourcen.Columns.Count]);
                    // The column names match the unaliased names in the SELECT list, so renaming a
                    // selected column there requires changing these lookups too.
                    item.SubItems[this.chRessNummer.Index].Text = rd.GetString("anummer");
                    item.SubItems[this.chBez.Index].Text = rd.GetString("abezeichnung");

                    this.lvRessourcen.Items.Add(item);
                }
            }

            // An exception from the query or the reader leaves MaskeLaden before this line and
            // propagates out of the constructor, so the dialog is not created.
            this.isLoading = false;
        }

        /// <summary>
        /// Bei Clisen Speichern der Kommentar
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // Saving runs only if no base handler or subscriber cancelled the close and the dialog
            // was closed with OK, which buOk sets through its DialogResult. Abbrechen and the
            // window close box skip the save.
            if (e.Cancel == false && this.DialogResult == DialogResult.OK)
            {
                // The transaction is opened before the comment is changed, so the Save below and
                // the Commit or Rollback act on the same unit of work.
                this.dbconn.BeginTransaction();
                // The previous comment is kept so that the object in memory can be returned to its
                // stored state if saving fails.
                string alterKommentar = this.belegung.Kommentar;

                try
                {
                    // The comment is the only value written back; all other fields in the dialog
                    // are protected or read-only.
                    this.belegung.Kommentar = this.tbKommentar.Text;
                    // Save writes the whole allocation object, not just the comment, inside the
                    // open transaction.
                    this.belegung.Save();

                    // Commit runs only after Save has returned without an exception; an exception
                    // from Commit itself also leads to the rollback below.
                    this.dbconn.Commit();
                }
                catch (Exception ex)
                {
                    // On failure the transaction is rolled back, the error is reported, the previous
                    // comment is restored in memory and the close is cancelled, so the edited text
                    // stays in the dialog.
                    this.dbconn.Rollback();
                    this.belegung.Kommentar = alterKommentar;
                    e.Cancel = true;
                    // The message is shown after rollback, restore and cancel, so the dialog state
                    // is already settled when the user sees it.
                    ZephirEvents.Notification(ex);
                }
            }
        }

        /// <summary>
        /// Verwendete Ressourcen freigeben
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check skips this block;
            // the child controls are released by base.Dispose, which disposes the form's control
            // tree.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows-Formularfenster-Generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.laFA = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cobTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lvBelege = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chBeleg = new System.Windows.Forms.ColumnHeader();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chPos = new System.Windows.Forms.ColumnHeader();
            this.chLiefertermin = new System.Windows.Forms.ColumnHeader();
            this.tbKommentar = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.laArtikel = new System.Windows.Forms.Label();
            this.ucAG = new PPS.Planung.Arbeitsgänge.ArbeitsgangPicker();
            this.laAG = new System.Windows.Forms.Label();
            this.tbPos = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laPos = new System.Windows.Forms.Label();
            this.tbFA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tbZeitBrutto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZeitNetto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtEnde = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.dtBeginn = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lvRessourcen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chRessNummer = new System.Windows.Forms.ColumnHeader();
            this.chBez = new System.Windows.Forms.ColumnHeader();
            this.buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buOk = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.lvWeitere = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chVon = new System.Windows.Forms.ColumnHeader();
            this.chBis = new System.Windows.Forms.ColumnHeader();
            this.chNetto = new System.Windows.Forms.ColumnHeader();
            this.chAG = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // laFA
            // 
            this.laFA.Location = new System.Drawing.Point(6, 23);
            this.laFA.Name = "laFA";
            this.laFA.Size = new System.Drawing.Size(110, 22);
            this.laFA.TabIndex = 0;
            this.laFA.Text = "Fertigungsauftrag";
            this.laFA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cobTyp);
            this.groupBox1.Controls.Add(this.tbBez);
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.tbKommentar);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.laArtikel);
            this.groupBox1.Controls.Add(this.ucAG);
            this.groupBox1.Controls.Add(this.laAG);
            this.groupBox1.Controls.Add(this.tbPos);
            this.groupBox1.Controls.Add(this.laPos);
            this.groupBox1.Controls.Add(this.tbFA);
            this.groupBox1.Controls.Add(this.laFA);
            this.groupBox1.Location = new System.Drawing.Point(9, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(795, 233);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // cobTyp
            // 
            this.cobTyp.BackColor = System.Drawing.Color.Beige;
            this.cobTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobTyp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobTyp.FormattingEnabled = true;
            this.cobTyp.Location = new System.Drawing.Point(456, 81);
            this.cobTyp.Name = "cobTyp";
            this.cobTyp.Protected = true;
            this.cobTyp.ProtectedSperre = true;
            this.cobTyp.SelectedID = 0;
            this.cobTyp.Size = new System.Drawing.Size(158, 23);
            this.cobTyp.TabIndex = 12;
            this.cobTyp.TabStop = false;
            // 
            // tbBez
            // 
            this.tbBez.BackColor = System.Drawing.Color.Beige;
            this.tbBez.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBez.Location = new System.Drawing.Point(228, 56);
            this.tbBez.Name = "tbBez";
            this.tbBez.Protected = true;
            this.tbBez.ProtectedSperre = true;
            this.tbBez.ReadOnly = true;
            this.tbBez.Size = new System.Drawing.Size(221, 21);
            this.tbBez.TabIndex = 11;
            this.tbBez.TabStop = false;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.Color.Beige;
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Location = new System.Drawing.Point(122, 56);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Protected = true;
            this.tbNummer.ProtectedSperre = true;
            this.tbNummer.ReadOnly = true;
            this.tbNummer.Size = new System.Drawing.Size(100, 21);
            this.tbNummer.TabIndex = 10;
            this.tbNummer.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lvBelege);
            this.groupBox2.Location = new System.Drawing.Point(9, 122);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(769, 100);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Zugeordnete Belege";
            // 
            // lvBelege
            // 
            this.lvBelege.AllowColumnReorder = true;
            this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
            this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBeleg,
            this.chKunde,
            this.chPos,
            this.chLiefertermin});
            this.lvBelege.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBelege.GridLines = true;
            this.lvBelege.HideSelection = false;
            this.lvBelege.Location = new System.Drawing.Point(3, 17);
            this.lvBelege.MultiSelect = true;
            this.lvBelege.Name = "lvBelege";
            this.lvBelege.Protected = false;
            this.lvBelege.Size = new System.Drawing.Size(763, 80);
            this.lvBelege.SpalteAnpassen = true;
            this.lvBelege.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvBelege.TabIndex = 9;
            this.lvBelege.UseCompatibleStateImageBehavior = false;
            this.lvBelege.View = System.Windows.Forms.View.Details;
            // 
            // chBeleg
            // 
            this.chBeleg.Text = "Beleg";
            this.chBeleg.Width = 92;
            // 
            // chKunde
            // 
            this.chKunde.Text = "Kunde";
            this.chKunde.Width = 291;
            // 
            // chPos
            // 
            this.chPos.Text = "Position";
            this.chPos.Width = 77;
            // 
            // chLiefertermin
            // 
            this.chLiefertermin.Text = "Liefertermin";
            this.chLiefertermin.Width = 93;
            // 
            // tbKommentar
            // 
            this.tbKommentar.AcceptsReturn = true;
            this.tbKommentar.AcceptsTab = true;
            this.tbKommentar.Location = new System.Drawing.Point(456, 24);
            this.tbKommentar.MaxLength = 65000;
            this.tbKommentar.Multiline = true;
            this.tbKommentar.Name = "tbKommentar";
            this.tbKommentar.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbKommentar.Size = new System.Drawing.Size(319, 53);
            this.tbKommentar.TabForwardHandling = false;
            this.tbKommentar.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(352, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 18);
            this.label1.TabIndex = 7;
            this.label1.Text = "Kommentar";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laArtikel
            // 
            this.laArtikel.Location = new System.Drawing.Point(6, 56);
            this.laArtikel.Name = "laArtikel";
            this.laArtikel.Size = new System.Drawing.Size(107, 21);
            this.laArtikel.TabIndex = 6;
            this.laArtikel.Text = "Artikel / Techn.";
            this.laArtikel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAG
            // 
            this.ucAG.Arbeitsgang = null;
            this.ucAG.ArbeitsgangNummer = "";
            this.ucAG.Location = new System.Drawing.Point(122, 83);
            this.ucAG.Name = "ucAG";
            this.ucAG.Protected = true;
            this.ucAG.ProtectedSperre = true;
            this.ucAG.Size = new System.Drawing.Size(328, 21);
            this.ucAG.TabIndex = 5;
            this.ucAG.TabStop = false;
            // 
            // laAG
            // 
            this.laAG.Location = new System.Drawing.Point(6, 86);
            this.laAG.Name = "laAG";
            this.laAG.Size = new System.Drawing.Size(110, 18);
            this.laAG.TabIndex = 4;
            this.laAG.Text = "Arbeitsgang";
            this.laAG.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPos
            // 
            this.tbPos.BackColor = System.Drawing.Color.Beige;
            this.tbPos.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPos.Location = new System.Drawing.Point(287, 24);
            this.tbPos.Name = "tbPos";
            this.tbPos.Protected = true;
            this.tbPos.ProtectedSperre = true;
            this.tbPos.ReadOnly = true;
            this.tbPos.Size = new System.Drawing.Size(40, 21);
            this.tbPos.TabIndex = 3;
            this.tbPos.TabStop = false;
            // 
            // laPos
            // 
            this.laPos.Location = new System.Drawing.Point(232, 27);
            this.laPos.Name = "laPos";
            this.laPos.Size = new System.Drawing.Size(49, 18);
            this.laPos.TabIndex = 2;
            this.laPos.Text = "Pos.";
            this.laPos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbFA
            // 
            this.tbFA.BackColor = System.Drawing.Color.Beige;
            this.tbFA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFA.Location = new System.Drawing.Point(122, 24);
            this.tbFA.Name = "tbFA";
            this.tbFA.Protected = true;
            this.tbFA.ProtectedSperre = true;
            this.tbFA.ReadOnly = true;
            this.tbFA.Size = new System.Drawing.Size(100, 21);
            this.tbFA.TabIndex = 1;
            this.tbFA.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.tbZeitBrutto);
            this.groupBox3.Controls.Add(this.tbZeitNetto);
            this.groupBox3.Controls.Add(this.dtEnde);
            this.groupBox3.Controls.Add(this.dtBeginn);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Location = new System.Drawing.Point(133, 56);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(498, 61);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Zeiten";
            this.groupBox3.Visible = false;
            // 
            // tbZeitBrutto
            // 
            this.tbZeitBrutto.Location = new System.Drawing.Point(140, 81);
            this.tbZeitBrutto.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.tbZeitBrutto.MinValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            -2147418112});
            this.tbZeitBrutto.Name = "tbZeitBrutto";
            this.tbZeitBrutto.Size = new System.Drawing.Size(100, 21);
            this.tbZeitBrutto.TabIndex = 7;
            this.tbZeitBrutto.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // tbZeitNetto
            // 
            this.tbZeitNetto.Location = new System.Drawing.Point(122, 104);
            this.tbZeitNetto.MaxValue = new decimal(new int[] {
            276447222,
            23283,
            0,
            65536});
            this.tbZeitNetto.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbZeitNetto.Name = "tbZeitNetto";
            this.tbZeitNetto.Size = new System.Drawing.Size(100, 21);
            this.tbZeitNetto.TabIndex = 6;
            this.tbZeitNetto.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // dtEnde
            // 
            this.dtEnde.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
            this.dtEnde.CustomFormat = null;
            this.dtEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtEnde.LeftAllign = false;
            this.dtEnde.Location = new System.Drawing.Point(122, 49);
            this.dtEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtEnde.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtEnde.Name = "dtEnde";
            this.dtEnde.Protected = false;
            this.dtEnde.Size = new System.Drawing.Size(136, 21);
            this.dtEnde.TabIndex = 5;
            this.dtEnde.TopAllign = false;
            // 
            // dtBeginn
            // 
            this.dtBeginn.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
            this.dtBeginn.CustomFormat = null;
            this.dtBeginn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtBeginn.LeftAllign = false;
            this.dtBeginn.Location = new System.Drawing.Point(122, 23);
            this.dtBeginn.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtBeginn.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtBeginn.Name = "dtBeginn";
            this.dtBeginn.Protected = false;
            this.dtBeginn.Size = new System.Drawing.Size(136, 21);
            this.dtBeginn.TabIndex = 4;
            this.dtBeginn.TopAllign = false;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(6, 104);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 21);
            this.label5.TabIndex = 3;
            this.label5.Text = "Zeit Netto";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 21);
            this.label4.TabIndex = 2;
            this.label4.Text = "Zeit Brutto";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 21);
            this.label3.TabIndex = 1;
            this.label3.Text = "Ende";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 21);
            this.label2.TabIndex = 0;
            this.label2.Text = "Beginn";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lvRessourcen);
            this.groupBox4.Location = new System.Drawing.Point(411, 243);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(393, 126);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Geplante Ressourcen";
            // 
            // lvRessourcen
            // 
            this.lvRessourcen.BackColor = System.Drawing.SystemColors.Window;
            this.lvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chRessNummer,
            this.chBez});
            this.lvRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvRessourcen.GridLines = true;
            this.lvRessourcen.Location = new System.Drawing.Point(3, 17);
            this.lvRessourcen.MultiSelect = true;
            this.lvRessourcen.Name = "lvRessourcen";
            this.lvRessourcen.Protected = false;
            this.lvRessourcen.Size = new System.Drawing.Size(387, 106);
            this.lvRessourcen.SpalteAnpassen = true;
            this.lvRessourcen.SpaltenGeschützt = new int[] {
        0,
        0};
            this.lvRessourcen.TabIndex = 0;
            this.lvRessourcen.UseCompatibleStateImageBehavior = false;
            this.lvRessourcen.View = System.Windows.Forms.View.Details;
            // 
            // chRessNummer
            // 
            this.chRessNummer.Text = "Nummer";
            this.chRessNummer.Width = 100;
            // 
            // chBez
            // 
            this.chBez.Text = "Bezeichnung";
            this.chBez.Width = 282;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(694, 379);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(94, 23);
            this.buAbbrechen.TabIndex = 4;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.UseVisualStyleBackColor = true;
            // 
            // buOk
            // 
            this.buOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOk.Location = new System.Drawing.Point(590, 379);
            this.buOk.Name = "buOk";
            this.buOk.Size = new System.Drawing.Size(94, 23);
            this.buOk.TabIndex = 5;
            this.buOk.Text = "OK";
            this.buOk.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.lvWeitere);
            this.groupBox5.Controls.Add(this.groupBox3);
            this.groupBox5.Location = new System.Drawing.Point(9, 243);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(399, 126);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "weitere Zuordnungen";
            // 
            // lvWeitere
            // 
            this.lvWeitere.BackColor = System.Drawing.SystemColors.Window;
            this.lvWeitere.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAG,
            this.chVon,
            this.chBis,
            this.chNetto});
            this.lvWeitere.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvWeitere.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvWeitere.GridLines = true;
            this.lvWeitere.Location = new System.Drawing.Point(3, 17);
            this.lvWeitere.MultiSelect = true;
            this.lvWeitere.Name = "lvWeitere";
            this.lvWeitere.Protected = false;
            this.lvWeitere.Size = new System.Drawing.Size(393, 106);
            this.lvWeitere.SpalteAnpassen = true;
            this.lvWeitere.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvWeitere.TabIndex = 0;
            this.lvWeitere.UseCompatibleStateImageBehavior = false;
            this.lvWeitere.View = System.Windows.Forms.View.Details;
            // 
            // chVon
            // 
            this.chVon.Text = "Von";
            this.chVon.Width = 124;
            // 
            // chBis
            // 
            this.chBis.Text = "Bis";
            this.chBis.Width = 97;
            // 
            // chNetto
            // 
            this.chNetto.Text = "Nettozeit";
            this.chNetto.Width = 101;
            // 
            // chAG
            // 
            this.chAG.Text = "Arbeitsgang";
            this.chAG.Width = 109;
            // 
            // ZuordnungBearbeitenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(808, 414);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.buOk);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox1);
            this.Name = "ZuordnungBearbeitenDialog";
            this.Text = "Zuordnung bearbeiten";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
