/*
 * Lets the user pick a resource kind, Arbeitskraft or Maschine, and an optional von/bis pair of
 * resources, then hands the range to RessourcenLoad, which queries the resources and prints their
 * cards. Selecting a kind clears both RessourcenPicker controls and sets their Typ. The OK handler
 * maps the fill states of the pickers to a range: both filled gives that range, one filled gives
 * just that resource, and none gives all. The falscheEingabe flag lets the OK handler keep the
 * dialog open by canceling the next Closing event once.
 */
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Maschinen;
using System;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Strukturen;

using DatabaseLibrary;
using DatabaseLibrary.JSON;

namespace PPS.Ressourcen.RessLaufkarten
{
    /// <summary>
    /// dialog zum drucken von ressourcenkarten
    /// </summary>
    public class RessLaufkartenDialog : ZephirDialog
    {
        //globale variablen
        private bool falscheEingabe;

        private User user;

        private IContainer components;
        private ZephirLabel lbRessArt;
        private ZephirLabel lbRessVon;
        private ZephirComboBox cbRessArt;
        private ZephirLabel lbRessBis;
        private RessourcenPicker ucRessVon;
        private RessourcenPicker ucRessBis;
        private GroupBox groupBox1;

        public RessLaufkartenDialog()
        {
            InitializeComponent();

            //focus auf von-ressource
            // Der Focus kann am Anfang nciht gesetzt werden, da der Dialog noch nicht angezeigt wird.
            ActiveControl = ucRessVon;

            //init user
            if (User.Current != null) user = User.Current;

            //init dialog
            InitRessLaufkarten();

            //handbuch
            HandBuchTyp = HandBuchTyp.Einstellung;

        }

        /// <summary>
        /// initialisiert cb und buttons
        /// </summary>
        private void InitRessLaufkarten()
        {
            //initialisiere ressourcenarten
            cbRessArt.Items.Add(WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft);
            // Only these two StrukturTyp values are offered. buOk_Click handles exactly these two
            // kinds and casts SelectedItem back to StrukturTyp.
            cbRessArt.Items.Add(WindowsControlLibrary.Strukturen.StrukturTyp.Maschine);

            //ressourcenfelder sind am anfang nicht änderbar
            ucRessBis.Enabled = false;
            ucRessVon.Enabled = false;

            //ok-button
            buOK.Click += new EventHandler(buOk_Click);
            // OK stays disabled until a kind is selected.
            buOK.Enabled = false;

            //abbrechen-button
            buAbbrechen.Click += new EventHandler(buAbbrechen_Click);

            //cb
            if (cbRessArt.SelectedIndex == -1) cbRessArt.SelectedIndex = 0;
        }

        /// <summary>
        /// event handling für selektierung von ressourcenart in cb
        /// </summary>
        private void cbRessArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            //der jeweilige ressource picker wird gefüllt,
            //je nachdem, was überhaupt schon für ressourcen vorhanden sind.

            //focus
            if (ucRessVon.Text == string.Empty) ucRessVon.Focus();
            // The bis picker gets focus once von holds text and bis is still empty.
            if ((ucRessVon.Text != string.Empty && ucRessBis.Text == string.Empty) ||
                (ucRessVon.Text != string.Empty && ucRessBis.Text == string.Empty)) ucRessBis.Focus();

            // A selection of -1 leaves the pickers unchanged and only disables OK.
            if (cbRessArt.SelectedIndex != -1)
            {
                //vorher vorhandene ressourcen herauslöschen
                ucRessBis.Ressource = null;
                ucRessVon.Ressource = null;

                //ergebnis der selektierung in die cb schreiben
                ucRessBis.Typ = (StrukturTyp)cbRessArt.SelectedItem;
                ucRessVon.Typ = (StrukturTyp)cbRessArt.SelectedItem;

                //und freischalten
                ucRessBis.Enabled = true;
                ucRessVon.Enabled = true;

                //ok-button aktivieren
                buOK.Enabled = true;
            }
            else buOK.Enabled = false;
        }

        /// <summary>
        /// event handling für ok-button
        /// </summary>
        private void buOk_Click(object sender, EventArgs e)
        {
            // Without a selected kind the click does nothing.
            if (cbRessArt.SelectedIndex != -1)
            {
                //wenn beiden result vorhanden
                if ((ucRessVon.Ressource != null && ucRessBis.Ressource != null) ||
                    (ucRessVon.Ressource == null && ucRessBis.Ressource == null))
                {
                    RessourcenLoad ressLoad = new RessourcenLoad();

                    if ((StrukturTyp)cbRessArt.SelectedItem == StrukturTyp.Arbeitskraft)
                    {
                        //wenn beides null ist, dann einfach alle drucken
                        if (ucRessVon.Ressource == null && ucRessBis.Ressource == null)
                            ressLoad.InitRessTypArbeitskraft(null, null);
                        else
                            ressLoad.InitRessTypArbeitskraft(((Arbeitskraft)ucRessVon.Ressource).Nummer, ((Arbeitskraft)ucRessBis.Ressource).Nummer);
                    }
                    else if ((StrukturTyp)cbRessArt.SelectedItem == StrukturTyp.Maschine)
                    {
                        if (ucRessVon.Ressource == null && ucRessBis.Ressource == null)
                            ressLoad.InitRessTypMaschinen(null, null);
                        else
                            ressLoad.InitRessTypMaschinen(((Maschine)ucRessVon.Ressource).Nummer, ((Maschine)ucRessBis.Ressource).Nummer);
                    }
                }
                else if (ucRessVon.Ressource != null && ucRessBis.Ressource == null)
                {
                    // With only von filled, that resource is passed as both bounds, so exactly its
                    // card is requested; e.g. von A10 alone gives the range A10 to A10.
                    RessourcenLoad ressLoad = new RessourcenLoad();

                    if ((StrukturTyp)cbRessArt.SelectedItem == StrukturTyp.Arbeitskraft)
                    {
                        ressLoad.InitRessTypArbeitskraft(((Arbeitskraft)ucRessVon.Ressource).Nummer, ((Arbeitskraft)ucRessVon.Ressource).Nummer);
                    }
                    else if ((StrukturTyp)cbRessArt.SelectedItem == StrukturTyp.Maschine)
                    {
                        ressLoad.InitRessTypMaschinen(((Maschine)ucRessVon.Ressource).Nummer, ((Maschine)ucRessVon.Ressource).Nummer);
                    }
                }
                else if (ucRessVon.Ressource == null && ucRessBis.Ressource != null)
                {
                    // Mirror of the previous case, with the bis resource serving as both bounds.
                    RessourcenLoad ressLoad = new RessourcenLoad();

                    if ((StrukturTyp)cbRessArt.SelectedItem == StrukturTyp.Arbeitskraft)
                    {
                        ressLoad.InitRessTypArbeitskraft(((Arbeitskraft)ucRessBis.Ressource).Nummer, ((Arbeitskraft)ucRessBis.Ressource).Nummer);
                    }
                    else if ((StrukturTyp)cbRessArt.SelectedItem == StrukturTyp.Maschine)
                    {
                        ressLoad.InitRessTypMaschinen(((Maschine)ucRessBis.Ressource).Nummer, ((Maschine)ucRessBis.Ressource).Nummer);
                    }
                }
                else
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte überprüfen Sie Ihre Eingabe!"));
                    // Dialog in dem Fall wegen falscher Eingabe nicht schließen
                    falscheEingabe = true;
                }
            }
        }

        /// <summary>
        /// event handling für abbrechen-button
        /// </summary>
        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            // Clears the flag so the Closing handler does not cancel a deliberate abort.
            falscheEingabe = false;
            Close();
        }

        /// <summary>
        /// event fals falsche eingabe
        /// </summary>
        private void RessLaufkartenDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancels only one close attempt and resets the flag, so the user can close the dialog
            // afterwards.
            if (falscheEingabe)
            {
                falscheEingabe = false;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Releases the designer's components before the base dialog disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Designer layout. The pickers start with Typ Werkzeuge, which the selection handler
        /// replaces. The Closing handler and cbRessArt's SelectedIndexChanged handler are attached
        /// here, before the constructor calls InitRessLaufkarten.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbRessArt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbRessVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbRessArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.lbRessBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucRessVon = new PPS.Ressourcen.RessourcenPicker();
            this.ucRessBis = new PPS.Ressourcen.RessourcenPicker();
            this.buttonPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 79);
            this.buttonPanel.Size = new System.Drawing.Size(634, 40);
            // 
            // lbRessArt
            // 
            this.lbRessArt.Location = new System.Drawing.Point(8, 16);
            this.lbRessArt.Name = "lbRessArt";
            this.lbRessArt.Size = new System.Drawing.Size(141, 23);
            this.lbRessArt.TabIndex = 0;
            this.lbRessArt.Text = "Ressourcenart";
            this.lbRessArt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbRessVon
            // 
            this.lbRessVon.Location = new System.Drawing.Point(8, 48);
            this.lbRessVon.Name = "lbRessVon";
            this.lbRessVon.Size = new System.Drawing.Size(141, 21);
            this.lbRessVon.TabIndex = 1;
            this.lbRessVon.Text = "von Ressource";
            this.lbRessVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRessArt
            // 
            this.cbRessArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRessArt.Location = new System.Drawing.Point(155, 16);
            this.cbRessArt.Name = "cbRessArt";
            this.cbRessArt.Size = new System.Drawing.Size(189, 23);
            this.cbRessArt.TabIndex = 2;
            this.cbRessArt.SelectedIndexChanged += new System.EventHandler(this.cbRessArt_SelectedIndexChanged);
            // 
            // lbRessBis
            // 
            this.lbRessBis.Location = new System.Drawing.Point(372, 48);
            this.lbRessBis.Name = "lbRessBis";
            this.lbRessBis.Size = new System.Drawing.Size(38, 21);
            this.lbRessBis.TabIndex = 4;
            this.lbRessBis.Text = "bis";
            this.lbRessBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbRessVon);
            this.groupBox1.Controls.Add(this.ucRessVon);
            this.groupBox1.Controls.Add(this.ucRessBis);
            this.groupBox1.Controls.Add(this.lbRessBis);
            this.groupBox1.Controls.Add(this.cbRessArt);
            this.groupBox1.Controls.Add(this.lbRessArt);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(634, 79);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // ucRessVon
            // 
            this.ucRessVon.Location = new System.Drawing.Point(155, 48);
            this.ucRessVon.Name = "ucRessVon";
            this.ucRessVon.Ressource = null;
            this.ucRessVon.RessourcenNummer = "";
            this.ucRessVon.Size = new System.Drawing.Size(211, 21);
            this.ucRessVon.TabIndex = 3;
            this.ucRessVon.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeuge;
            // 
            // ucRessBis
            // 
            this.ucRessBis.Location = new System.Drawing.Point(416, 48);
            this.ucRessBis.Name = "ucRessBis";
            this.ucRessBis.Ressource = null;
            this.ucRessBis.RessourcenNummer = "";
            this.ucRessBis.Size = new System.Drawing.Size(211, 21);
            this.ucRessBis.TabIndex = 5;
            this.ucRessBis.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeuge;
            // 
            // RessLaufkartenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(634, 119);
            this.Controls.Add(this.groupBox1);
            this.Name = "RessLaufkartenDialog";
            this.Text = "Ressourcenkarten drucken";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.RessLaufkartenDialog_Closing);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
