/*
 * Lists the stored calculation schemes in an editable list and, when opened for a base article,
 * previews the prices the selected scheme would give. The constructor names the price columns
 * after the warehouse setup's price lists, loads the scheme collection and adds one row per
 * scheme, with the scheme kept in the row's Tag. The add, edit and delete handlers change a scheme
 * through KalkulationsschemaDlg or Delete, update the matching row and then save the whole
 * collection. Each change of selection recomputes the preview and enables OK only when a real
 * scheme row is selected.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Stammdaten;
using Artikelstamm.Kalkulations;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace ArtikelModul.Kalkulation {
    /// <summary>
    /// Bildet die Schemen für prozentuale Preisveränderungen ab
    /// </summary>
    public class KalkulationsSchemenForm : FenvitoDialog {
        /// <summary>
        /// The default variant of this article supplies the preview prices. It stays null when the
        /// form opens without an article, and then every preview step is skipped.
        /// </summary>
        BasisArtikel basisartikel;

        /// <summary>
        /// Returns the scheme of the first selected row, or null when nothing is selected. The
        /// preview handler also reads the scheme through this property.
        /// </summary>
        public Kalkulationsschema Kalkulationsschema {
            get {
                if(lvKalkulationsschemen.SelectedItems.Count == 0)
                    return null;
                return (Kalkulationsschema)lvKalkulationsschemen.SelectedItems[0].Tag;
            }
        }

        /// <summary>
        /// Ändert den FenvitoDialog für den normalen Modus, den Modus ohne Übernehmen.
        /// </summary>
        public void KeinÜbernehmenModus() {
            this.AbbrechenButton.Text = Sprachtools.Translate("Schließen");
            OkButton.Hide();
        }

        /// <summary>
        /// Loaded once in the constructor. Add, edit and delete all save this same instance, so the
        /// rows and the collection have to change together.
        /// </summary>
        KalkulationsschemenCollection schemen;

        public KalkulationsSchemenForm(BasisArtikel basisartikel) {
            InitializeComponent();
            // The setup is reloaded only while a user is logged in. The price list names and the
            // surcharge below are read from the setup in either case.
            if(Benutzerverwaltung.User.Current != null)
                LagerModul.LagerEinrichtung.GetEinrichtung().Reload();
            string[] pls = LagerModul.LagerEinrichtung.GetEinrichtung().Preislisten;
            // Without an article the preview label and list are hidden, and the panel grows by 128
            // to use their space. Its height becomes 276 + 128 = 404, so the panel, which starts
            // at y 12, ends at 416, the same bottom as the preview list (296 + 120).
            if(basisartikel == null) {
                laPreview.Visible = lvPreview.Visible = false;
                panel1.Height += 128;
            }
            else {
                this.basisartikel = basisartikel;
                // Builds one preview row with a cell per preview column. The loop expects no more
                // than six price lists, because preview columns and PreisListe entries are both
                // addressed by price list position.
                ListViewItem lvi = new ListViewItem(new string[lvPreview.Columns.Count]);
                for(int i = 0; i < pls.Length; i++) {
                    lvPreview.Columns[i].Text = pls[i];
                    lvi.SubItems[i].Text = basisartikel.DefaultVariante.PreisListe[i].ToString("n2");
                }
                lvPreview.Items.Add(lvi);
            }
            // Price list names start at the third column. chPL1.Index is 2, after Bezeichnung and
            // Kalkulationsart, so pls[0] goes into column 2 and pls[1] into column 3.
            for(int i = 0; i < pls.Length; i++)
                lvKalkulationsschemen.Columns[i + chPL1.Index].Text = pls[i];
            this.schemen = new KalkulationsschemenCollection();

            // The list is emptied before it is filled from the collection. No selection event
            // fires here, so the explicit call below sets the starting OK state.
            lvKalkulationsschemen.Empty();
            foreach(Kalkulationsschema schema in schemen)
                InsertListViewItem(schema);
            lvKalkulationsschemen_SelectedIndexChanged(this, EventArgs.Empty);
            // Appends the surcharge with two decimals to the label text set in the designer. For
            // example, 12.5 shows as 12.50, with the decimal separator of the current culture.
            this.laGewinnUndRisiko.Text += LagerModul.LagerEinrichtung.GetEinrichtung().GewinnUndRisikoZuschlag.ToString("n2");
        }

        /// <summary>
        /// Opens the editor on the scheme of the selected row. Only after OK is the row redrawn,
        /// the collection saved and the preview recomputed from the edited values.
        /// </summary>
        private void lvKalkulationsschemen_ItemBearbeiten(object sender, ListViewEditEventArgs e) {
            if(lvKalkulationsschemen.SelectedItems.Count != 0) {
                Kalkulationsschema schema = (Kalkulationsschema)lvKalkulationsschemen.SelectedItems[0].Tag;
                using(KalkulationsschemaDlg dlg = new KalkulationsschemaDlg(schema))
                if(dlg.ShowDialog() == DialogResult.OK) {
                    UpdateListViewItem(lvKalkulationsschemen.SelectedItems[0]);
                    this.schemen.Save();
                    lvKalkulationsschemen_SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Rewrites all eight cells from the scheme in Tag. Werte is read at fixed indices 0 to 5,
        /// so a scheme needs at least six values.
        /// </summary>
        private void UpdateListViewItem(ListViewItem lvi) {
            Kalkulationsschema schema = (Kalkulationsschema)lvi.Tag;
            lvi.SubItems[chBez.Index].Text = schema.Bezeichnung;
            lvi.SubItems[chKalkulationsart.Index].Text = schema.KalkulationsArt.ToString();
            lvi.SubItems[chPL1.Index].Text = Fenvito.Format.NKSMinAnzeige(schema.Werte[0]);
            lvi.SubItems[chPL2.Index].Text = Fenvito.Format.NKSMinAnzeige(schema.Werte[1]);
            lvi.SubItems[chPL3.Index].Text = Fenvito.Format.NKSMinAnzeige(schema.Werte[2]);
            lvi.SubItems[chPL4.Index].Text = Fenvito.Format.NKSMinAnzeige(schema.Werte[3]);
            lvi.SubItems[chPL5.Index].Text = Fenvito.Format.NKSMinAnzeige(schema.Werte[4]);
            lvi.SubItems[chPL6.Index].Text = Fenvito.Format.NKSMinAnzeige(schema.Werte[5]);
        }

        /// <summary>
        /// Creates the row with one cell per column, so every cell that UpdateListViewItem writes
        /// already exists.
        /// </summary>
        private ListViewItem InsertListViewItem(Kalkulationsschema schema) {
            ListViewItem lvi = new ListViewItem(new string[lvKalkulationsschemen.Columns.Count]);
            lvi.Tag = schema;
            UpdateListViewItem(lvi);
            lvKalkulationsschemen.Items.Add(lvi);
            return lvi;
        }

        /// <summary>
        /// The new scheme is built against this collection. After OK it gets a row and the
        /// collection is saved; otherwise Delete is called on it.
        /// </summary>
        private void lvKalkulationsschemen_ItemHinzufügen(object sender, ListViewEditEventArgs e) {
            Kalkulationsschema schema = new Kalkulationsschema(this.schemen);
            using(KalkulationsschemaDlg dlg = new KalkulationsschemaDlg(schema))
            if(dlg.ShowDialog() == DialogResult.OK) {
                InsertListViewItem(schema);
                this.schemen.Save();
            }
            else
                schema.Delete();
        }

        /// <summary>
        /// Runs only when a row is selected and the question is answered with OK. The scheme is
        /// deleted first, then its row is found by Tag and removed, and last the collection is
        /// saved.
        /// </summary>
        private void lvKalkulationsschemen_ItemLöschen(object sender, ListViewEditEventArgs e) {
            if(lvKalkulationsschemen.SelectedItems.Count != 0 && System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie dieses Kalkulationsschema löschen wollen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.OKCancel) == DialogResult.OK) {
                Kalkulationsschema schema = (Kalkulationsschema)lvKalkulationsschemen.SelectedItems[0].Tag;
                schema.Delete();
                lvKalkulationsschemen.FindByTag(schema).Remove();
                this.schemen.Save();
            }
        }

        /// <summary>
        /// Without an article this returns at once and leaves OK as it is. Otherwise OK is enabled
        /// only when the selected row is not the list's NeuItem.
        /// </summary>
        private void lvKalkulationsschemen_SelectedIndexChanged(object sender, EventArgs e) {
            if(basisartikel == null)
                return;
            if(lvKalkulationsschemen.SelectedItems.Count != 0 && lvKalkulationsschemen.SelectedItems[0] != lvKalkulationsschemen.NeuItem) {
                this.OkButton.Enabled = true;
                // Copies the first six Werte into a new array before passing them to Anwenden.
                // Each returned price overwrites the preview cell with the same index.
                decimal[] vals = new decimal[6];
                for(int i=0;i<vals.Length;i++)
                    vals[i] = Kalkulationsschema.Werte[i];
                decimal[] preise = Kalkulationsschema.KalkulationsArt.Anwenden(basisartikel, vals);
                for(int i = 0; i < preise.Length; i++)
                    lvPreview.Items[0].SubItems[i].Text = preise[i].ToString("n2");
            }
            else
                this.OkButton.Enabled = false;
        }

        #region Designer-Code
        /// <summary>
        /// Preview columns, one per price list. They have no header text until the constructor sets
        /// it.
        /// </summary>
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private FenvitoListView lvPreview;
        private EditableListView lvKalkulationsschemen;
        private ColumnHeader chBez;
        private ColumnHeader chKalkulationsart;
        private ColumnHeader chPL1;
        private ColumnHeader chPL2;
        private ColumnHeader chPL3;
        private ColumnHeader chPL4;
        private ColumnHeader chPL5;
        private ColumnHeader chPL6;
        private FenvitoLabel laPreview;
        private FenvitoLabel laGewinnUndRisiko;
        private GroupBox groupBox1;
        private Panel panel1;

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components before the base dialog disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts the scheme list and both labels into panel1 and places panel1 above the preview
        /// list inside groupBox1. This method also connects the four list events to the handlers
        /// above.
        /// </summary>
        private void InitializeComponent() {
            this.lvPreview = new WindowsControlLibrary.FenvitoListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.laPreview = new WindowsControlLibrary.FenvitoLabel();
            this.lvKalkulationsschemen = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chBez = new System.Windows.Forms.ColumnHeader();
            this.chKalkulationsart = new System.Windows.Forms.ColumnHeader();
            this.chPL1 = new System.Windows.Forms.ColumnHeader();
            this.chPL2 = new System.Windows.Forms.ColumnHeader();
            this.chPL3 = new System.Windows.Forms.ColumnHeader();
            this.chPL4 = new System.Windows.Forms.ColumnHeader();
            this.chPL5 = new System.Windows.Forms.ColumnHeader();
            this.chPL6 = new System.Windows.Forms.ColumnHeader();
            this.laGewinnUndRisiko = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvPreview
            // 
            this.lvPreview.AllowColumnReorder = true;
            this.lvPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPreview.BackColor = System.Drawing.SystemColors.Window;
            this.lvPreview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                        this.columnHeader1,
                                                                                        this.columnHeader2,
                                                                                        this.columnHeader3,
                                                                                        this.columnHeader4,
                                                                                        this.columnHeader5,
                                                                                        this.columnHeader6});
            this.lvPreview.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPreview.FullRowSelect = true;
            this.lvPreview.GridLines = true;
            this.lvPreview.HideSelection = false;
            this.lvPreview.Location = new System.Drawing.Point(5, 296);
            this.lvPreview.Name = "lvPreview";
            this.lvPreview.Protected = false;
            this.lvPreview.Size = new System.Drawing.Size(698, 120);
            this.lvPreview.TabIndex = 3;
            this.lvPreview.UseCompatibleStateImageBehavior = false;
            this.lvPreview.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader1.Width = 116;
            // 
            // columnHeader2
            // 
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 115;
            // 
            // columnHeader3
            // 
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader3.Width = 117;
            // 
            // columnHeader4
            // 
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 116;
            // 
            // columnHeader5
            // 
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader5.Width = 123;
            // 
            // columnHeader6
            // 
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 118;
            // 
            // laPreview
            // 
            this.laPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.laPreview.Location = new System.Drawing.Point(0, 248);
            this.laPreview.Name = "laPreview";
            this.laPreview.Size = new System.Drawing.Size(336, 24);
            this.laPreview.TabIndex = 4;
            this.laPreview.Text = "Preisvorschau";
            this.laPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvKalkulationsschemen
            // 
            this.lvKalkulationsschemen.AllowColumnReorder = true;
            this.lvKalkulationsschemen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvKalkulationsschemen.BackColor = System.Drawing.SystemColors.Window;
            this.lvKalkulationsschemen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                     this.chBez,
                                                                                                     this.chKalkulationsart,
                                                                                                     this.chPL1,
                                                                                                     this.chPL2,
                                                                                                     this.chPL3,
                                                                                                     this.chPL4,
                                                                                                     this.chPL5,
                                                                                                     this.chPL6});
            this.lvKalkulationsschemen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKalkulationsschemen.FullRowSelect = true;
            this.lvKalkulationsschemen.GridLines = true;
            this.lvKalkulationsschemen.HideSelection = false;
            this.lvKalkulationsschemen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.BearbeitenStarten;
            this.lvKalkulationsschemen.Location = new System.Drawing.Point(0, 0);
            this.lvKalkulationsschemen.Name = "lvKalkulationsschemen";
            this.lvKalkulationsschemen.Protected = false;
            this.lvKalkulationsschemen.Size = new System.Drawing.Size(698, 240);
            this.lvKalkulationsschemen.TabIndex = 5;
            this.lvKalkulationsschemen.UseCompatibleStateImageBehavior = false;
            this.lvKalkulationsschemen.View = System.Windows.Forms.View.Details;
            this.lvKalkulationsschemen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKalkulationsschemen_ItemLöschen);
            this.lvKalkulationsschemen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKalkulationsschemen_ItemHinzufügen);
            this.lvKalkulationsschemen.SelectedIndexChanged += new System.EventHandler(this.lvKalkulationsschemen_SelectedIndexChanged);
            this.lvKalkulationsschemen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKalkulationsschemen_ItemBearbeiten);
            // 
            // chBez
            // 
            this.chBez.Text = "Bezeichnung";
            this.chBez.Width = 123;
            // 
            // chKalkulationsart
            // 
            this.chKalkulationsart.Text = "Kalkulationsart";
            this.chKalkulationsart.Width = 125;
            // 
            // chPL1
            // 
            this.chPL1.Text = "PL1";
            this.chPL1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPL1.Width = 74;
            // 
            // chPL2
            // 
            this.chPL2.Text = "PL2";
            this.chPL2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPL2.Width = 75;
            // 
            // chPL3
            // 
            this.chPL3.Text = "PL3";
            this.chPL3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPL3.Width = 80;
            // 
            // chPL4
            // 
            this.chPL4.Text = "PL4";
            this.chPL4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPL4.Width = 77;
            // 
            // chPL5
            // 
            this.chPL5.Text = "PL5";
            this.chPL5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPL5.Width = 77;
            // 
            // chPL6
            // 
            this.chPL6.Text = "PL6";
            this.chPL6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPL6.Width = 74;
            // 
            // laGewinnUndRisiko
            // 
            this.laGewinnUndRisiko.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.laGewinnUndRisiko.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.laGewinnUndRisiko.Location = new System.Drawing.Point(484, 248);
            this.laGewinnUndRisiko.Name = "laGewinnUndRisiko";
            this.laGewinnUndRisiko.Size = new System.Drawing.Size(212, 23);
            this.laGewinnUndRisiko.TabIndex = 1008;
            this.laGewinnUndRisiko.Text = "Gewinn- und Risikozuschlag: ";
            this.laGewinnUndRisiko.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.lvPreview);
            this.groupBox1.Location = new System.Drawing.Point(2, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(708, 421);
            this.groupBox1.TabIndex = 1009;
            this.groupBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.laGewinnUndRisiko);
            this.panel1.Controls.Add(this.lvKalkulationsschemen);
            this.panel1.Controls.Add(this.laPreview);
            this.panel1.Location = new System.Drawing.Point(5, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(699, 276);
            this.panel1.TabIndex = 1009;
            // 
            // KalkulationsSchemenForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(712, 461);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(600, 350);
            this.Name = "KalkulationsSchemenForm";
            this.Text = "Kalkulationsschemen";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
