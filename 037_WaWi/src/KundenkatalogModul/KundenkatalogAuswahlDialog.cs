/*
 * Shows customer catalog entries in a details list, optionally led by an article variant row in
 * the protected background colour, and lets the user pick one. The constructor builds the rows and
 * preselects one. When the dialog closes with OK, OnClosing turns the single selected row into the
 * result: either a flag that the variant row was chosen, or the chosen catalog. Callers read
 * StammartikelAusgewählt and KundenkatalogAusgewählt after the dialog has closed.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ArtikelModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;


using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace KundenkatalogModul
{
    /// <summary>
    /// Dialog zur Anzeige aller im System für den angegebenen Kunden vorhandenen Kundenkataloge.
    /// </summary>
    public class KundenkatalogAuswahlDialog : ZephirDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox;
        private ZephirLabel label;
        private ZephirLabel label2;
        private ZephirListView lv;
        private ColumnHeader chNummer;
        private ColumnHeader chBez1;
        private ColumnHeader chBez2;
        private ColumnHeader chStamm;
        /// <summary>
        /// chKundeNr and chKundeBez are only created in the constructor when kundeAnzeigen is true
        /// and stay null otherwise, so every use of them must be guarded by that flag.
        /// </summary>
        private ColumnHeader chKundeNr;
        private ColumnHeader chKundeBez;
        
        /// <summary>
        /// Freigabe von Ressourcen
        /// </summary>
        /// <param name="disposing">Bei True werden auch die managed Objects entfernt</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();

            base.Dispose( disposing );
        }

        /// <summary>
        /// Für den Designer erforderliche Methode - ändern Sie den Inhalt nicht mit dem Code-Editor.
        /// </summary>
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
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.groupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.label,
                                                                                   this.lv});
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
            this.label.Text = "Es wurden mehrere Artikel mit der angegebenen Artikelnummer gefunden. Bitte wähle" +
                "n Sie einen davon aus.";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lv
            // 
            this.lv.AllowColumnReorder = true;
            this.lv.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.lv.BackColor = System.Drawing.SystemColors.Window;
            this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                 this.chNummer,
                                                                                 this.chBez1,
                                                                                 this.chBez2,
                                                                                 this.chStamm});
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
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 100;
            // 
            // chBez1
            // 
            this.chBez1.Text = "Bezeichnung 1";
            this.chBez1.Width = 124;
            // 
            // chBez2
            // 
            this.chBez2.Text = "Bezeichnung 2";
            this.chBez2.Width = 130;
            // 
            // chStamm
            // 
            this.chStamm.Text = "Stammartikel-Nr.";
            this.chStamm.Width = 141;
            // 
            // label2
            // 
            this.label2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label2.Location = new System.Drawing.Point(8, 305);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(364, 20);
            this.label2.TabIndex = 1002;
            this.label2.Text = "Für Kundenartikel wird der verknüpfte Stammartikel ausgewählt.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // KundenkatalogAuswahlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 336);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.label2,
                                                                          this.groupBox});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(552, 363);
            this.Name = "KundenkatalogAuswahlDialog";
            this.Text = "Kundenartikelkatalog";
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Konstruktor - erzeugt das Form
        /// </summary>
        /// <param name="kundenkatalogListe">Die List der Kataloge</param>
        /// <param name="variante">ausgewählte Variante des Artikels</param>
        /// <param name="kundeAnzeigen">true, wenn zusätzlich die Kundenspalten angezeigt werden</param>
        /// <param name="modus">gibt an, wie der Katalog verwendet wird</param>
        public KundenkatalogAuswahlDialog(List<Kundenkatalog> kundenkatalogListe, Artikel variante, 
                bool kundeAnzeigen, KundenkatalogVerwenden modus) 
        {
            InitializeComponent();

            // Without a current user the constructor stops after the designer layout, so no rows
            // are added and nothing is selected.
            if (User.Current == null)
            {
                return;
            }

            // Hinweis zum Stammartikel wird nur im Suchmodus angezeigt
            label2.Visible = modus == KundenkatalogVerwenden.NurSuche;

            // The four designer columns take indices 0 to 3, so the two customer columns become 4
            // and 5. The type array is sized to the final column count, and the customer number
            // column is typed Long while all others are String. Column types are only set in this
            // branch.
            if (kundeAnzeigen)
            {
                // zwei Zusätzliche Spalten für den Kunden anlegen
                lv.Columns.Add(chKundeNr = new ColumnHeader());
                chKundeNr.Text = "Kundennr.";
                chKundeNr.Width = 100;
                lv.Columns.Add(chKundeBez = new ColumnHeader());
                chKundeBez.Text = "Kunde";
                chKundeBez.Width = 150;
                // ListView Spalten noch festlegen
                ZephirColumnTypes[] cols = new ZephirColumnTypes[lv.Columns.Count];
                cols[chNummer.Index] = ZephirColumnTypes.String;
                cols[chBez1.Index] = ZephirColumnTypes.String;
                cols[chBez2.Index] = ZephirColumnTypes.String;
                cols[chStamm.Index] = ZephirColumnTypes.String;
                cols[chKundeNr.Index] = ZephirColumnTypes.Long;
                cols[chKundeBez.Index] = ZephirColumnTypes.String;
                lv.SetColumnTypes(cols);
            }

            // Listview Eintrag für die Variante des Artikels anlegen, falls vorhanden
            if (variante != null)
            {
                // Creating the item with one empty string per column gives it a subitem for every
                // column, so SubItems can be indexed by column index. The Stammartikel column and
                // any customer columns stay empty for the variant row.
                ListViewItem var = new ListViewItem(new string[lv.Columns.Count]);
                var.Tag = variante;
                var.BackColor = ZephirColors.ProtectedBackColor;
                var.SubItems[chNummer.Index].Text = variante.Nummer;
                var.SubItems[chBez1.Index].Text = variante.Bezeichnung;
                var.SubItems[chBez2.Index].Text = variante.Beschreibung;
                lv.Items.AddOptimiert(var);
            }

            // die einzelnen Listview Einträge füllen
            foreach (Kundenkatalog katalog in kundenkatalogListe)
            {
                ListViewItem item = new ListViewItem(new string[this.lv.Columns.Count]);
                item.Tag = katalog;
                item.SubItems[chNummer.Index].Text = katalog.Nummer;
                item.SubItems[chBez1.Index].Text = katalog.Bezeichnung1;
                item.SubItems[chBez2.Index].Text = katalog.Bezeichnung2;
                // Each catalog must have a non-null Artikel, and also a non-null Kunde when the
                // customer columns are shown, or these lines throw.
                item.SubItems[chStamm.Index].Text = katalog.Artikel.Nummer;
                // Kundeninformationen, falls die Kundenspalten angezeigt werden
                if (kundeAnzeigen)
                {
                    item.SubItems[chKundeNr.Index].Text = katalog.Kunde.Nummer.ToString();
                    item.SubItems[chKundeBez.Index].Text = katalog.Kunde.FirmBez1;
                }
                lv.Items.AddOptimiert(item);
            }
            lv.Items.ShowAddedListViewItems();

            if (lv.Items.Count > 0)
            {
                // If the first row is the variant and catalog rows follow, the first catalog is
                // preselected instead. For example, variant plus three catalogs selects index 1,
                // while a variant alone selects index 0.
                if (lv.Items.Count > 1 && lv.Items[0].Tag is Artikel)
                {
                    lv.Items[1].Selected = true;
                }
                else
                {
                    lv.Items[0].Selected = true;
                }
                lv.Select();
            }
        }

        /// <summary>
        /// Gibt an, ob der Stammartikel anstelle eines Kundenartikels ausgewählt wurde.
        /// </summary>
        public bool StammartikelAusgewählt
        {
            get
            {
                return this.stammartikelAusgewählt;
            }
        }
        /// <summary>
        /// Set only in OnClosing, so the value is meaningful only after the dialog has closed.
        /// </summary>
        private bool stammartikelAusgewählt;

        /// <summary>
        /// Getter für den Kundenkatalog
        /// </summary>
        public Kundenkatalog KundenkatalogAusgewählt
        {
            get
            {
                return this.auswahl;
            }
        }
        private Kundenkatalog auswahl;

        /// <summary>
        /// Methode was auszuführen ist wenn das Form geschlossen wird
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The base handler runs first so that a cancellation it sets is honoured below. Both
            // results are reset on every close so that a reused dialog never returns a previous
            // choice.
            base.OnClosing(e);
            stammartikelAusgewählt = false;
            auswahl = null;
            // A result is only taken when exactly one row is selected. Otherwise the flag stays
            // false and the catalog stays null.
            if (!e.Cancel && this.DialogResult == DialogResult.OK && lv.SelectedItems.Count == 1)
            {
                if (lv.SelectedItems[0].Tag is Artikel)
                {
                    stammartikelAusgewählt = true;
                    return;
                } 
                // The cast with as yields null if the selected row's Tag is not a Kundenkatalog.
                auswahl = lv.SelectedItems[0].Tag as Kundenkatalog;
            }
        }
    }
}
