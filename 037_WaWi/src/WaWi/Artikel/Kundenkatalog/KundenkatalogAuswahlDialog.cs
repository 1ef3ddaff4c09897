/*
 * Shows a list of customer catalog entries from which the user picks one, optionally headed by the
 * master article itself as a highlighted row. The caller passes the entries, the article, whether
 * to show customer columns, and the mode; the constructor builds the rows and preselects one. When
 * the dialog closes with OK, OnClosing reads the selected row's Tag: an Artikel sets
 * StammartikelAusgewählt, and a Kundenkatalog becomes KundenkatalogAusgewählt. A double-click and
 * the confirm key both click the OK button, so every confirmation goes through that same closing
 * path.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;

using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Benutzerverwaltung;

using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Kundenkatalog
{
    using Artikel = WaWi.Artikel.Artikelstamm.Artikel;

    public class KundenkatalogAuswahlDialog : ZephirDialog
    {
        /// <summary>
        /// wird ein Varianten-Datensatz ausgewaehlt?
        /// </summary>
        private bool stammartikelAusgewählt = false;

        /// <summary>
        /// ausgewählter Kundenkatalogeintrag
        /// </summary>
        private Kundenkatalog auswahl;

        /// <summary>
        /// Initialisiert eine neue Instanz der KundenkatalogAuswahlDialog-Klasse.
        /// </summary>
        public KundenkatalogAuswahlDialog(List<Kundenkatalog> kundenkatalogListe, Artikel variante, bool kundeAnzeigen, KundenkatalogVerwenden modus)
        {
            InitializeComponent();

            // Datenbankverbindung vorhanden
            if (User.Current == null)
                return;

            // The hint that a customer article selects its linked master article is shown only in
            // search mode.
            label2.Visible = modus == KundenkatalogVerwenden.NurSuche;

            // Kundenspalte anzeigen?
            if (kundeAnzeigen)
            {
                // The customer columns are added after the designer columns, so their indices
                // follow chKonsignation. The column type array is sized only after they are added,
                // so every index used below fits inside it.
                lv.Columns.Add(chKundeNr = new ColumnHeader());
                chKundeNr.Text = Sprachtools.Translate("Kundennr.");
                chKundeNr.Width = 100;

                lv.Columns.Add(chKundeBez = new ColumnHeader());
                chKundeBez.Text = Sprachtools.Translate("Kunde");
                chKundeBez.Width = 150;

                // Spaltentypen setzen
                ZephirColumnTypes[] cta = new ZephirColumnTypes[lv.Columns.Count];
                cta[chNummer.Index] = ZephirColumnTypes.NonNumeric;
                cta[chBez1.Index] = ZephirColumnTypes.NonNumeric;
                cta[chBez2.Index] = ZephirColumnTypes.NonNumeric;
                cta[chStamm.Index] = ZephirColumnTypes.NonNumeric;
                // The customer number is the only column marked numeric; all other columns are
                // typed as text.
                cta[chKundeNr.Index] = ZephirColumnTypes.Numeric;
                cta[chKundeBez.Index] = ZephirColumnTypes.NonNumeric;
                cta[chKonsignation.Index] = ZephirColumnTypes.NonNumeric;
                lv.SetColumnTypes(cta);
            }

            // Stammartikel einfügen (gelb)
            if (variante != null)
            {
                // The string array is sized to the current column count, so a subitem exists for
                // every column index, including the customer columns added above.
                ListViewItem lvi = new ListViewItem(new string[lv.Columns.Count]);
                // The Tag holds the Artikel rather than a Kundenkatalog, and OnClosing uses that
                // type to tell the master article row apart from the catalog rows.
                lvi.Tag = variante;
                lvi.BackColor = ZephirColors.ProtectedBackColor;
                lvi.SubItems[chNummer.Index].Text = variante.Nummer;
                lvi.SubItems[chBez1.Index].Text = variante.Bezeichnung;
                lvi.SubItems[chBez2.Index].Text = variante.Beschreibung;
                lv.Items.AddOptimiert(lvi);
            }

            // Reading kk.Artikel and kk.Kunde can load those objects from the database on first
            // access, because the entries load them lazily and then cache them.
            foreach (Kundenkatalog kk in kundenkatalogListe)
            {
                ListViewItem lvi = new ListViewItem(new string[lv.Columns.Count]);
                lvi.Tag = kk;
                lvi.SubItems[chNummer.Index].Text = kk.Nummer;
                lvi.SubItems[chBez1.Index].Text = kk.Bezeichnung1;
                lvi.SubItems[chBez2.Index].Text = kk.Bezeichnung2;
                lvi.SubItems[chStamm.Index].Text = kk.Artikel.Nummer;
                // Only one consignment column exists, so it shows yes when either the sales or the
                // purchase consignment flag is set.
                if (kk.VerkaufKonsignation || kk.EinkaufKonsignation)
                    lvi.SubItems[chKonsignation.Index].Text = Sprachtools.S_Ja;
                else
                    lvi.SubItems[chKonsignation.Index].Text = Sprachtools.S_Nein;

                if (kundeAnzeigen)
                {
                    lvi.SubItems[chKundeNr.Index].Text = kk.Kunde.Nummer.ToString();
                    lvi.SubItems[chKundeBez.Index].Text = kk.Kunde.FirmBez1;
                }

                // Eintrag hinzufuegen
                lv.Items.AddOptimiert(lvi);
            }

            // zugefuegte Zeilen anzeigen
            lv.Items.ShowAddedListViewItems();

            // If the master article row comes first and other rows follow, the first catalog entry
            // is preselected, so confirming right away picks a catalog entry; otherwise the first
            // row is selected. Select gives the list focus.
            if (lv.Items.Count > 0)
            {
                if (lv.Items.Count > 1 && lv.Items[0].Tag is Artikel)
                    lv.Items[1].Selected = true;
                else
                    lv.Items[0].Selected = true;

                lv.Select();
            }
        }

        /// <summary>
        /// wird ein Varianten-Datensatz ausgewaehlt?
        /// </summary>
        public bool StammartikelAusgewählt
        {
            get
            {
                return stammartikelAusgewählt;
            }
        }

        /// <summary>
        /// der ausgewählte Kundenartikelkatalog
        /// </summary>
        public Kundenkatalog KundenkatalogAusgewählt
        {
            get
            {
                return auswahl;
            }
        }

        /// <summary>
        /// Raises the Closing event.
        /// </summary>
        /// <param name="e">A CancelEventArgs that contains the event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Both results are cleared first, so a cancelled or non-OK close, or a close with no
            // single selected row, leaves nothing selected.
            stammartikelAusgewählt = false;
            auswahl = null;

            if (!e.Cancel && this.DialogResult == DialogResult.OK && lv.SelectedItems.Count == 1)
            {
                if (lv.SelectedItems[0].Tag is Artikel)
                    stammartikelAusgewählt = true;
                else
                    auswahl = lv.SelectedItems[0].Tag as Kundenkatalog;
            }
        }

        /// <summary>
        /// für Tastenkombination Strg-Enter etc.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The key assigned to the confirm action clicks OK. Returning true marks the key as
            // handled, so the base class does not process it again.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Bestätigen))
            {
                OkButton.Focus();
                OkButton.PerformClick();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// A double-click confirms the clicked row the same way the OK button does.
        /// </summary>
        private void lv_DoubleClick(object sender, EventArgs e)
        {
            OkButton.Focus();
            OkButton.PerformClick();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.label = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lv = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBez1 = new System.Windows.Forms.ColumnHeader();
            this.chBez2 = new System.Windows.Forms.ColumnHeader();
            this.chStamm = new System.Windows.Forms.ColumnHeader();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.chKonsignation = new ColumnHeader();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.label);
            this.groupBox.Controls.Add(this.lv);
            this.groupBox.Location = new System.Drawing.Point(2, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(540, 295);
            this.groupBox.TabIndex = 1001;
            this.groupBox.TabStop = false;
            // 
            // label
            // 
            this.label.Location = new System.Drawing.Point(8, 16);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(416, 36);
            this.label.TabIndex = 1;
            this.label.Text = "Es wurden mehrere Artikel mit der angegebenen Artikelnummer gefunden. Bitte wählen" +
                " Sie einen davon aus.";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lv
            // 
            this.lv.AllowColumnReorder = true;
            this.lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lv.BackColor = System.Drawing.SystemColors.Window;
            this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBez1,
            this.chBez2,
            this.chStamm,
            this.chKonsignation});
            this.lv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lv.FullRowSelect = true;
            this.lv.GridLines = true;
            this.lv.HideSelection = false;
            this.lv.Location = new System.Drawing.Point(7, 59);
            this.lv.Name = "lv";
            this.lv.Protected = false;
            this.lv.Size = new System.Drawing.Size(526, 229);
            this.lv.TabIndex = 0;
            this.lv.UseCompatibleStateImageBehavior = false;
            this.lv.View = System.Windows.Forms.View.Details;
            this.lv.DoubleClick += new System.EventHandler(this.lv_DoubleClick);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 79;
            // 
            // chBez1
            // 
            this.chBez1.Text = "Bezeichnung 1";
            this.chBez1.Width = 117;
            // 
            // chBez2
            // 
            this.chBez2.Text = "Bezeichnung 2";
            this.chBez2.Width = 95;
            // 
            // chStamm
            // 
            this.chStamm.Text = "Stammartikel-Nr.";
            this.chStamm.Width = 140;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.Location = new System.Drawing.Point(8, 305);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(364, 20);
            this.label2.TabIndex = 1002;
            this.label2.Text = "Für Kundenartikel wird der verknüpfte Stammartikel ausgewählt.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chKonsignation
            // 
            this.chKonsignation.Text = "Verfügbar für die Konsignation";
            this.chKonsignation.Width = 120;
            // 
            // KundenkatalogAuswahlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 336);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(552, 363);
            this.Name = "KundenkatalogAuswahlDialog";
            this.Text = "Kundenartikelkatalog";
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Designer - Felder

        private IContainer components;
        private GroupBox groupBox;
        private ZephirLabel label;
        private ZephirLabel label2;
        private ZephirListView lv;
        private ColumnHeader chNummer;
        private ColumnHeader chBez1;
        private ColumnHeader chBez2;
        private ColumnHeader chStamm;
        #endregion Designer - Felder
        /// <summary>
        /// These two headers are created only in the constructor when kundeAnzeigen is set;
        /// otherwise they stay null and are never read.
        /// </summary>
        private ColumnHeader chKundeNr;
        private ColumnHeader chKundeBez;
        private ColumnHeader chKonsignation;
    }
}
