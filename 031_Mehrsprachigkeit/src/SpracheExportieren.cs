/*
 * Lets the user choose one client language, or every one, from the mandantensprache table, and
 * passes the choice back as a dictionary from text to ID. The constructor fills the combo box from
 * the database. The checkbox handler and then the OK handler fill the shared selection dictionary,
 * which the caller reads through Exportieren once the dialog returns OK.
 */
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;

namespace Mehrsprachigkeit
{
    public class SpracheExportieren : Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox gbSprache;
        private System.Windows.Forms.ComboBox cbSprache;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.CheckBox chbAlle;
        //-------------------------------------------------------------------------
        private Dictionary<string, int> dictAuswahl = new Dictionary<string, int>();
        private Dictionary<int, string> dictSprache = new Dictionary<int, string>();
        //-------------------------------------------------------------------------
        public SpracheExportieren()
        {
            //---------------------------------------------------------------------
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();
            this.Icon = WindowsControlLibrary.Properties.Resources.ZephirIcon_32_32;
            //---------------------------------------------------------------------
            if (User.Current == null) return;
            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT MandantenspracheID,aBezeichnung,SprachID FROM mandantensprache"))
            {
                while (reader.Read())
                {
                    int ID = reader.GetInt32("MandantenspracheID");
                    string aBezeichnung = reader.GetString("aBezeichnung");
                    int SprachID = reader.GetInt32("SprachID");
                    // Each item's key is the MandantenspracheID. Its text comes from ZJson applied
                    // to aBezeichnung with the user's ISO639_2B code, so the combo box shows that
                    // text rather than the raw column.
                    KeyValuePairObject<int, string> kvpSprache = new KeyValuePairObject<int, string>(ID, new ZJson(User.Current.ISO639_2B, aBezeichnung).GetString());
                    // Dictionary.Add throws if the table returns the same MandantenspracheID
                    // twice.
                    dictSprache.Add(ID, aBezeichnung);
                    cbSprache.Items.Add(kvpSprache);
                }
            }
            // Preselects the first row so that OK has an item to take when the checkbox is off.
            if (cbSprache.Items.Count > 0)
                cbSprache.SelectedIndex = 0;

        }
        //-------------------------------------------------------------------------
        public Dictionary<string, int> Exportieren
        {
            get
            {
                // Returns the live dictionary, not a copy, so it holds whatever the handlers last
                // put there.
                return dictAuswahl;
            }
        }
        //-------------------------------------------------------------------------
        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty selection means "Alle auswählen" is off, so only the current combo item is
            // exported. With the box checked, the handler has already filled the dictionary.
            if (dictAuswahl.Count == 0)
            {
                KeyValuePairObject<int, string> kvpSprache = cbSprache.SelectedItem as KeyValuePairObject<int, string>;
                string sBezeichnung = kvpSprache.Value;
                dictAuswahl.Add(sBezeichnung, kvpSprache.Key);
            }

            DialogResult = DialogResult.OK;
        }
        //-------------------------------------------------------------------------
        private void chbAlle_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing first keeps repeated toggling from adding entries twice. Unchecking leaves
            // the dictionary empty, so OK falls back to the combo box.
            dictAuswahl.Clear();
            if (chbAlle.Checked)
            {
                cbSprache.Enabled = false;
                // Keys are display texts, so two languages with the same text make Add throw.
                foreach (KeyValuePairObject<int, string> kvpObject in cbSprache.Items)
                    dictAuswahl.Add(kvpObject.Value, kvpObject.Key);
            }
            else
                cbSprache.Enabled = true;
        }
        #region Vom Windows Form-Designer generierter Code
        //-------------------------------------------------------------------------
        #region Allgemeine Felder
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        //-------------------------------------------------------------------------
        private void InitializeComponent()
        {
            #region Instanzieren
            this.gbSprache = new System.Windows.Forms.GroupBox();
            this.chbAlle = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.cbSprache = new System.Windows.Forms.ComboBox();
            #endregion
            this.gbSprache.SuspendLayout();
            this.SuspendLayout();
            //
            // gbSprache
            //
            this.gbSprache.Controls.Add(this.chbAlle);
            this.gbSprache.Controls.Add(this.btnOK);
            this.gbSprache.Controls.Add(this.cbSprache);
            this.gbSprache.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSprache.Location = new System.Drawing.Point(0, 0);
            this.gbSprache.Name = "gbSprache";
            this.gbSprache.Size = new System.Drawing.Size(254, 93);
            this.gbSprache.TabIndex = 0;
            this.gbSprache.TabStop = false;
            this.gbSprache.Text = "Sprache wählen";
            //
            // chbAlle
            //
            this.chbAlle.Location = new System.Drawing.Point(32, 64);
            this.chbAlle.Name = "chbAlle";
            this.chbAlle.Size = new System.Drawing.Size(129, 21);
            this.chbAlle.TabIndex = 2;
            this.chbAlle.Text = "Alle auswählen";
            this.chbAlle.CheckedChanged += new System.EventHandler(this.chbAlle_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(165, 32);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cbSprache
            // 
            this.cbSprache.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSprache.Location = new System.Drawing.Point(16, 32);
            this.cbSprache.Name = "cbSprache";
            this.cbSprache.Size = new System.Drawing.Size(134, 23);
            this.cbSprache.TabIndex = 0;
            // 
            // SpracheExportieren
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(254, 93);
            this.Controls.Add(this.gbSprache);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.MaximumSize = new System.Drawing.Size(500, 131);
            this.MinimumSize = new System.Drawing.Size(270, 131);
            this.Name = "SpracheExportieren";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sprachexport";
            this.gbSprache.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        //-------------------------------------------------------------------------
        #endregion
    }
}
