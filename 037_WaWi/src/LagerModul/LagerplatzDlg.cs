/*
 * Shows one LagerPlatz in an edit dialog and writes the edits back into that same object. The
 * constructor fills the controls from the object through MaskenLaden. OnClosed copies the control
 * values back into the object, but only when the dialog result is OK. The caller's LagerPlatz is
 * changed in place, so the caller sees the edits through its own reference once the dialog has
 * closed.
 */
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
namespace LagerModul
{
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ArtikelModul;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary;

    /// <summary>
    /// Maskenbeschreibung
    /// </summary>
    public class LagerplatzDlg : ZephirBaseDialog
    {
        /// <summary>
        /// The object being edited: it is filled into the controls on construction and changed
        /// directly when the dialog closes with OK.
        /// </summary>
        private LagerPlatz lagerPlatz = null;
        private System.ComponentModel.Container components = null;
        private ZephirLabel label1;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        private System.Windows.Forms.GroupBox groupBox1;
        private ZephirLabel label2;
        private ZephirLabel label3;
        private ZephirLabel label4;
        private ZephirLabel label5;
        private ArtikelPicker ucArtikel;
        private ZephirLabel label6;
        private ZephirLabel label7;
        private ZephirTextBox tbBezeichnung;
        private DecimalTextBox tbBestand;
        private DecimalTextBox tbKapazität;
        private IntegerTextBox tbNummer;
        private EinheitenControl ucLänge;
        private EinheitenControl ucBreite;
        private EinheitenControl ucHöhe;
        private EinheitenControl ucTragkraft;

        /// <summary>
        /// Initializes a new instance of the <see cref="LagerplatzDlg"/> class.
        /// </summary>
        /// <param name="lagerPlatz">The lager plaz.</param>
        public LagerplatzDlg(LagerPlatz lagerPlatz)
        {
            this.InitializeComponent();
            this.lagerPlatz = lagerPlatz;
            // The picker gets the current user before MaskenLaden puts the stored Artikel into it.
            this.ucArtikel.User = User.Current;
            this.MaskenLaden();
            // The number stays editable only for new records; for an existing record it is
            // protected so its key cannot be changed here.
            if (!lagerPlatz.IsNew)
                this.tbNummer.Protected = true;
        }

        /// <summary>
        /// Rises the <see cref="E:Closed"/>-Event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            // buOK sets DialogResult.OK, while Cancel or any other way of closing leaves
            // lagerPlatz untouched. Bestand is not copied back, matching its read-only field.
            if (DialogResult == DialogResult.OK)
            {
                this.lagerPlatz.Nummer = this.tbNummer.Value;
                this.lagerPlatz.Artikel = this.ucArtikel.Artikel;
                this.lagerPlatz.Bezeichnung = this.tbBezeichnung.Text;
                // The cast drops any fraction from the decimal field, so an entry of 12.7 is
                // stored as 12.
                this.lagerPlatz.Kapazität = (int)this.tbKapazität.Value;
                this.lagerPlatz.Tragfähigkeit = this.ucTragkraft.WertEinheit;
                this.lagerPlatz.Breite = this.ucBreite.WertEinheit;
                this.lagerPlatz.Länge = this.ucLänge.WertEinheit;
                this.lagerPlatz.Höhe = this.ucHöhe.WertEinheit;
            }
            base.OnClosed(e);
        }

        /// <summary>
        /// Mirror image of the write-back in OnClosed, except that Bestand is only displayed here
        /// and never saved.
        /// </summary>
        private void MaskenLaden()
        {
            this.tbNummer.Value = this.lagerPlatz.Nummer;
            this.tbBestand.Value = this.lagerPlatz.Bestand;
            this.ucArtikel.Artikel = this.lagerPlatz.Artikel;
            this.tbKapazität.Value = lagerPlatz.Kapazität;
            this.tbBezeichnung.Text = lagerPlatz.Bezeichnung;
            this.ucTragkraft.WertEinheit = this.lagerPlatz.Tragfähigkeit;
            this.ucBreite.WertEinheit = lagerPlatz.Breite;
            this.ucLänge.WertEinheit = lagerPlatz.Länge;
            this.ucHöhe.WertEinheit = lagerPlatz.Höhe;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form Designer generierter Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbNummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.ucArtikel = new ArtikelModul.ArtikelPicker();
            this.tbKapazität = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.ucLänge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucBreite = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucHöhe = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucTragkraft = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(96, 56);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(296, 21);
            this.tbBezeichnung.TabIndex = 0;
            // 
            // tbBestand
            // 
            this.tbBestand.BackColor = System.Drawing.Color.Beige;
            this.tbBestand.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBestand.Location = new System.Drawing.Point(288, 88);
            this.tbBestand.MaxValue = new decimal(new int[] {
                                                                1316134902,
                                                                2328,
                                                                0,
                                                                65536});
            this.tbBestand.MinValue = new decimal(new int[] {
                                                                1316134902,
                                                                2328,
                                                                0,
                                                                -2147418112});
            this.tbBestand.Name = "tbBestand";
            this.tbBestand.Protected = true;
            this.tbBestand.ReadOnly = true;
            this.tbBestand.Size = new System.Drawing.Size(104, 21);
            this.tbBestand.TabIndex = 2;
            this.tbBestand.TabStop = false;
            this.tbBestand.Value = new decimal(new int[] {
                                                             0,
                                                             0,
                                                             0,
                                                             131072});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "Artikel";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(364, 236);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(75, 23);
            this.buOK.TabIndex = 4;
            this.buOK.Text = "OK";
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(452, 236);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.buAbbrechen.TabIndex = 4;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Controls.Add(this.ucArtikel);
            this.groupBox1.Controls.Add(this.tbKapazität);
            this.groupBox1.Controls.Add(this.ucLänge);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.tbBestand);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.ucBreite);
            this.groupBox1.Controls.Add(this.ucHöhe);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.ucTragkraft);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(536, 224);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Location = new System.Drawing.Point(96, 24);
            this.tbNummer.MaxLength = 11;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(104, 21);
            this.tbNummer.TabIndex = 6;
            // 
            // ucArtikel
            // 
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new System.Drawing.Point(96, 120);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(426, 21);
            this.ucArtikel.TabIndex = 5;
            // 
            // tbKapazität
            // 
            this.tbKapazität.BackColor = System.Drawing.SystemColors.Window;
            this.tbKapazität.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKapazität.Location = new System.Drawing.Point(96, 88);
            this.tbKapazität.MaxValue = new decimal(new int[] {
                                                                  -10,
                                                                  4,
                                                                  0,
                                                                  65536});
            this.tbKapazität.MinValue = new decimal(new int[] {
                                                                  0,
                                                                  0,
                                                                  0,
                                                                  65536});
            this.tbKapazität.Name = "tbKapazität";
            this.tbKapazität.Size = new System.Drawing.Size(104, 21);
            this.tbKapazität.TabIndex = 4;
            this.tbKapazität.Value = new decimal(new int[] {
                                                               0,
                                                               0,
                                                               0,
                                                               131072});
            // 
            // ucLänge
            // 
            this.ucLänge.ComboboxProtected = false;
            this.ucLänge.EinheitenListe = null;
            this.ucLänge.Location = new System.Drawing.Point(96, 184);
            this.ucLänge.Name = "ucLänge";
            this.ucLänge.Protected = false;
            this.ucLänge.Size = new System.Drawing.Size(138, 23);
            this.ucLänge.TabIndex = 3;
            this.ucLänge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucLänge.TextboxProtected = false;
            this.ucLänge.TextboxProtectedSperre = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 152);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 23);
            this.label2.TabIndex = 1;
            this.label2.Text = "Tragkraft";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBreite
            // 
            this.ucBreite.ComboboxProtected = false;
            this.ucBreite.EinheitenListe = null;
            this.ucBreite.Location = new System.Drawing.Point(240, 184);
            this.ucBreite.Name = "ucBreite";
            this.ucBreite.Protected = false;
            this.ucBreite.Size = new System.Drawing.Size(138, 23);
            this.ucBreite.TabIndex = 3;
            this.ucBreite.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBreite.TextboxProtected = false;
            this.ucBreite.TextboxProtectedSperre = false;
            // 
            // ucHöhe
            // 
            this.ucHöhe.ComboboxProtected = false;
            this.ucHöhe.EinheitenListe = null;
            this.ucHöhe.Location = new System.Drawing.Point(384, 184);
            this.ucHöhe.Name = "ucHöhe";
            this.ucHöhe.Protected = false;
            this.ucHöhe.Size = new System.Drawing.Size(138, 23);
            this.ucHöhe.TabIndex = 3;
            this.ucHöhe.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucHöhe.TextboxProtected = false;
            this.ucHöhe.TextboxProtectedSperre = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 184);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 23);
            this.label3.TabIndex = 1;
            this.label3.Text = "Maße (L/B/H)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucTragkraft
            // 
            this.ucTragkraft.ComboboxProtected = false;
            this.ucTragkraft.EinheitenListe = null;
            this.ucTragkraft.Location = new System.Drawing.Point(96, 152);
            this.ucTragkraft.Name = "ucTragkraft";
            this.ucTragkraft.Protected = false;
            this.ucTragkraft.Size = new System.Drawing.Size(138, 23);
            this.ucTragkraft.TabIndex = 3;
            this.ucTragkraft.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucTragkraft.TextboxProtected = false;
            this.ucTragkraft.TextboxProtectedSperre = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 21);
            this.label4.TabIndex = 1;
            this.label4.Text = "Bezeichnung";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 21);
            this.label5.TabIndex = 1;
            this.label5.Text = "Nummer";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(219, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 21);
            this.label6.TabIndex = 1;
            this.label6.Text = "Bestand";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 21);
            this.label7.TabIndex = 1;
            this.label7.Text = "Kapazität";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LagerplatzDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(536, 269);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.buAbbrechen);
            this.Name = "LagerplatzDlg";
            this.Text = "Lagerplatz";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
