/*
 * Read-only dialog listing the booked resource time slots of one Fertigungsauftrag, grouped by
 * technology position, with work step, slot kind, completion percentage, start and end. The
 * constructor taking the order stores it, builds and translates the controls, sets the caption,
 * then fills the list through Laden. The parameterless constructor only builds the controls and
 * leaves the list empty. Laden runs one query per technology position and adds one row per
 * returned booking. The control box is hidden, so the close button is the visible way out.
 */
namespace PPS.Fertigungsaufträge
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DatabaseLibrary;
    using WindowsControlLibrary.BaseControls.ListViewControl;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;

    /// <summary>
    /// Dialog Zeitübersicht über alle angelegten Termine
    /// Hilfe für das manuelle bearbeiten des Zeitstrahls
    /// </summary>
    public class ZeitübersichtDialog : Form
    {
        /// <summary>
        /// Set only by the constructor that takes an order; Laden and the caption both read it.
        /// </summary>
        private Fertigungsauftrag auftrag;

        private System.ComponentModel.IContainer components = null;

        private Button buClose;
        private GroupBox groupBox1;
        private ColumnHeader chArbeitsgang;
        private ColumnHeader chTyp;
        private ColumnHeader chBeginn;
        private ColumnHeader chEnde;
        private ZephirListView lvÜbersicht;
        private ColumnHeader chFertigZuProzent;

        public ZeitübersichtDialog()
        {
            //
            // Required for Windows Form-Designer-Support.
            //
            this.InitializeComponent();
        }

        public ZeitübersichtDialog(Fertigungsauftrag fa)
        {
            auftrag = fa;
            //
            // Required for Windows Form-Designer-Support.
            //
            this.InitializeComponent();

            // Runs after InitializeComponent because it walks the controls created there; it
            // passes only the top-level controls, the group box and the close button.
            this.UebersetzAlleNochEinmal();

            // Example caption: the translated title, then the order's full number, then its status
            // name in parentheses, such as "Zeitübersicht 1234 (Offen)".
            this.Text = Sprachtools.Translate("Zeitübersicht") + " " + fa.VolleNummer + " (" + fa.Status.Bezeichnung + ")";
            this.Laden();
        }

        private void UebersetzAlleNochEinmal()
        {
            foreach (Control c in this.Controls)
            {
                Sprachtools.ControlÜbersetzen(c);
            }
        }

        private void buClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Laden()
        {
            ZephirDataTable zdt = null;
            // Each technology position triggers its own query, so the list grows in position order
            // and then in the order the database returns bookings.
            foreach (PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition tp in auftrag.Technologie.Positioncollection)
            {
                string query = "SELECT dateVon, dateBis, eBearbeitungstyp FROM ressourcenbelegung WHERE feauid = " + auftrag.ID + " AND posID = " + tp.PosID;
                zdt = new ZephirDataTable(User.Current.Datenbankverbindung, query);
                // Looked up once per position, so every booking row of one position shows the same
                // completion percentage.
                PPS.Fertigungsaufträge.FertigungsauftragPosition fap = auftrag.FindFapByTechPosID(tp.PosID);
                while (!zdt.EOF)
                {
                    // Pre-sizing the item with one empty string per column creates a subitem for
                    // every column, so the writes below can address subitems by column Index even
                    // though the columns run Arbeitsgang, Typ, fertig zu, Beginn, Ende.
                    ListViewItem lvi = new ListViewItem(new string[this.lvÜbersicht.Columns.Count]);
                    lvi.SubItems[this.chArbeitsgang.Index].Text = tp.Arbeitsgang.Bezeichnung;
                    // Value 1 means processing; any other value is shown as setup.
                    if (zdt.GetInt32("eBearbeitungstyp") == 1)
                    {
                        lvi.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Bearbeitung");
                    }
                    else
                    {
                        lvi.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Rüsten");
                    }
                    lvi.SubItems[this.chBeginn.Index].Text = zdt.GetDateTime("dateVon").ToString();
                    lvi.SubItems[this.chEnde.Index].Text = zdt.GetDateTime("dateBis").ToString();
                    // "n0" drops decimals with rounding, so 37.6 becomes "38", shown as "38 %".
                    lvi.SubItems[this.chFertigZuProzent.Index].Text = Sprachtools.Translate("{0} %", fap.StatusProzent.ToString("n0"));
                    this.lvÜbersicht.Items.Add(lvi);
                    // Advances the table cursor; without it the loop would never reach EOF.
                    zdt.Next();
                }
            }
        }

        /// <summary>Bereinigt die verwendeten Ressourcen.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZeitübersichtDialog));
            this.buClose = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvÜbersicht = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chFertigZuProzent = new System.Windows.Forms.ColumnHeader();
            this.chBeginn = new System.Windows.Forms.ColumnHeader();
            this.chEnde = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buClose
            // 
            this.buClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buClose.Location = new System.Drawing.Point(462, 211);
            this.buClose.Name = "buClose";
            this.buClose.Size = new System.Drawing.Size(80, 24);
            this.buClose.TabIndex = 0;
            this.buClose.Text = "&Schließen";
            this.buClose.Click += new System.EventHandler(this.buClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lvÜbersicht);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(554, 205);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Übersicht";
            // 
            // lvÜbersicht
            // 
            this.lvÜbersicht.AllowColumnReorder = true;
            this.lvÜbersicht.BackColor = System.Drawing.SystemColors.Window;
            this.lvÜbersicht.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArbeitsgang,
            this.chTyp,
            this.chFertigZuProzent,
            this.chBeginn,
            this.chEnde});
            this.lvÜbersicht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvÜbersicht.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvÜbersicht.FullRowSelect = true;
            this.lvÜbersicht.GridLines = true;
            this.lvÜbersicht.HideSelection = false;
            this.lvÜbersicht.Location = new System.Drawing.Point(3, 17);
            this.lvÜbersicht.MultiSelect = true;
            this.lvÜbersicht.Name = "lvÜbersicht";
            ((WindowsControlLibrary.BaseControls.ListViewControl.ColorListView)(this.lvÜbersicht)).Protected = false;
            this.lvÜbersicht.Size = new System.Drawing.Size(548, 185);
            this.lvÜbersicht.TabIndex = 0;
            this.lvÜbersicht.UseCompatibleStateImageBehavior = false;
            this.lvÜbersicht.View = System.Windows.Forms.View.Details;
            // 
            // chArbeitsgang
            // 
            this.chArbeitsgang.Text = "Arbeitsgang";
            this.chArbeitsgang.Width = 96;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 105;
            // 
            // chFertigZuProzent
            // 
            this.chFertigZuProzent.Text = "fertig zu";
            // 
            // chBeginn
            // 
            this.chBeginn.Text = "Beginn";
            this.chBeginn.Width = 130;
            // 
            // chEnde
            // 
            this.chEnde.Text = "Ende";
            this.chEnde.Width = 130;
            // 
            // ZeitübersichtDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(554, 242);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buClose);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(570, 280);
            this.Name = "ZeitübersichtDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Zeitübersicht";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
