/*
 * Provides a supplier picker dialog. The caller passes an array to Laden, which fills a two-column
 * list with supplier number and company name. It keeps only the entries whose name or number
 * contains the search text, ignoring case. Each edit of the search box reruns Laden on the stored
 * array. Activating a row closes the dialog with OK, and the caller then reads the choice through
 * the Lieferant property.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Bedarfsliste
{
    public class LieferantenSuchListeDlg : ZephirDialog
    {
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvSuche;
        private System.Windows.Forms.ColumnHeader chNummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        /// <summary>
        /// Holds the array from the last Laden call, so the search filter can be reapplied on every
        /// keystroke.
        /// </summary>
        Geschäftspartner.Lieferant[] lieferantenListe;

        public LieferantenSuchListeDlg()
        {
            InitializeComponent();
            User user = User.Current;
        }

        public Geschäftspartner.Lieferant Lieferant
        {
            get
            {
                // Returns null when no row is selected. Otherwise it returns the first selected
                // row's Tag, and `as` yields null if that Tag is not a Lieferant.
                if (lvSuche.SelectedItems.Count == 0) return null;
                return lvSuche.SelectedItems[0].Tag as Geschäftspartner.Lieferant;
            }
        }

        public void Laden(Geschäftspartner.Lieferant[] LieferantenListe)
        {
            // Clears the existing rows first, because Laden runs again on each text change and
            // would otherwise append duplicates.
            lvSuche.Empty();
            lieferantenListe = LieferantenListe;

            foreach (Geschäftspartner.Lieferant liefer in lieferantenListe)
            {
                // An empty search keeps every supplier. Otherwise a row is skipped only when
                // neither the name nor the number contains the text; for example, "12" still keeps
                // number 5123.
                if (tbSuche.Text != "")
                    if (liefer.Firmenname.ToLower().IndexOf(tbSuche.Text.ToLower()) == -1)
                        if (liefer.Nummer.ToString().ToLower().IndexOf(tbSuche.Text.ToLower()) == -1)
                            continue;

                ListViewItem lvi = lvSuche.InsertNewItem(liefer);
                // Subitems are addressed by column Index, which stays fixed even when the user
                // reorders the columns on screen.
                lvi.SubItems[chNummer.Index].Text = liefer.Nummer.ToString();
                lvi.SubItems[chBezeichnung.Index].Text = liefer.Firmenname;
            }
            lvSuche.SortBy();
        }

        private void lvSuche_ItemActivate(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it.
            DialogResult = DialogResult.OK;
        }

        private void tbSuche_TextChanged(object sender, System.EventArgs e)
        {
            // Refilters from the stored array rather than from the rows currently shown.
            Laden(lieferantenListe);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lvSuche = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.SuspendLayout();
            // 
            // tbSuche
            // 
            this.tbSuche.Location = new System.Drawing.Point(80, 9);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(264, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // lvSuche
            // 
            this.lvSuche.AllowColumnReorder = true;
            this.lvSuche.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSuche.BackColor = System.Drawing.SystemColors.Window;
            this.lvSuche.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung});
            this.lvSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSuche.FullRowSelect = true;
            this.lvSuche.GridLines = true;
            this.lvSuche.HideSelection = false;
            this.lvSuche.Location = new System.Drawing.Point(0, 40);
            this.lvSuche.Name = "lvSuche";
            this.lvSuche.Protected = false;
            this.lvSuche.Size = new System.Drawing.Size(432, 240);
            this.lvSuche.TabIndex = 1;
            this.lvSuche.UseCompatibleStateImageBehavior = false;
            this.lvSuche.View = System.Windows.Forms.View.Details;
            this.lvSuche.ItemActivate += new System.EventHandler(this.lvSuche_ItemActivate);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 165;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 252;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Suchtext:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.zephirLabel1.Location = new System.Drawing.Point(6, 284);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(402, 21);
            this.zephirLabel1.TabIndex = 1001;
            this.zephirLabel1.Text = "Um die Auswahl zu löschen, wählen Sie einen leeren Eintrag aus.";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LieferantenSuchListeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(434, 348);
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvSuche);
            this.Controls.Add(this.tbSuche);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "LieferantenSuchListeDlg";
            this.Text = "Lieferantensuche";
            this.Controls.SetChildIndex(this.tbSuche, 0);
            this.Controls.SetChildIndex(this.lvSuche, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
