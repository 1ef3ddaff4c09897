/*
 * A Windows Forms dialog edits one stored MsSQL connection setup for Kardex: server, database,
 * user, password, a Windows authentication flag, a time for automatic syncing and a storage
 * location. The constructor loads the record through MsSQLEinrichtung.GetEinrichtung and shows it
 * read-only. Bearbeiten switches to edit mode, Speichern validates the controls, copies them into
 * the record and saves it, and Verwerfen rejects changes and reloads. The help button is turned
 * into a connection test. The einrichtung field is the shared state that the data-handling
 * overrides read, so Laden must have run before they are used.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using DatabaseLibrary.MsSQL;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Properties;
using CallaTia;


namespace WaWi.ImportExport.Kardex
{
    /// <summary>
    /// Formular zur Einrichtung der MsSQL-Datenbankverbindung für Kardex.
    /// </summary>
    public class MsSQLEinrichtungsFormular : ZephirBaseForm2
    {
        #region private Variablen --------------------------------------------------------------

        private Token token = new Token();

        #endregion Variablen

        #region Oberflächedesigner --------------------------------------------------------------

        /// <summary>
        /// The single setup record. It is null until Laden assigns it, and Datensatz, Bearbeiten,
        /// UpdateButtons, Speichern, Verwerfen and OnHilfe dereference it without a check.
        /// </summary>
        private MsSQLEinrichtung                einrichtung;
        private IContainer                      components;
        private GroupBox                        groupBox1;
        private ZephirTextBox                   tbPasswort;
        private ZephirTextBox                   tbBenutzer;
        private ZephirTextBox                   tbDatenbank;
        private ZephirTextBox                   tbServer;
        private ZephirLabel                     lPasswort;
        private ZephirLabel                     lBenutzer;
        private ZephirLabel                     lDatenbank;
        private ZephirLabel                     lServeradress;
        private ZephirLabel                     lAbgleichZeit;
        private ZephirTimePicker                ucAbgleichZeit;
        private ZephirCheckBox                  cbAutomatischAbgleich;
        private LagerPicker                     uclagerPicker;
        private ZephirLabel                     lLager;
        private ZephirCheckBox                  cbWindowsAnmeldung;


        #endregion

        #region Konstruktoren---------------------------------------------------------------------

        /// <summary>
        /// Initialisiert neue Instanz vom Typ MsSQLEinrichtungsFormular
        /// </summary>
        public MsSQLEinrichtungsFormular(User User) : base( CallaTia.LizenzTyp.WaWi, "00" )
        {
            InitializeComponent();

            // With a null User the constructor stops after building the controls. Base
            // initialisation, the toolbar changes and Laden are skipped, so einrichtung stays
            // null.
            if (User == null) return;

            InitZephirBaseClass();

            // There is only one setup record, so the buttons for new, delete, copy and print are
            // taken off the toolbar. Neu and Löschen are left empty for the same reason.
            toolStripBase.Items.Remove(tsNeu);
            toolStripBase.Items.Remove(tsLöschen);
            toolStripBase.Items.Remove(tsKopieren);
            toolStripBase.Items.Remove(tsDrucken);

            // The help button is relabelled with an OK icon and "DBTest", matching the connection
            // test in OnHilfe.
            tsHilfe.Image = Resources.ok;
            tsHilfe.Text = "DBTest";

            ChangedHandlerInstallieren(this);

            this.user = User;

            Laden();
        }

        #endregion

        #region ZephirBaseformular Funktionen --------------------------------------------------------

        #region Properties -------------------------------------------------------------------------

        /// <summary>
        /// Zugriff auf das aktuell geladende Datenobjekt
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return einrichtung; }
        }

        #endregion


        #region Funktionen -------------------------------------------------------------------------

        /// <summary>
        /// Bearbeitet die aktuelle Datensatz.
        /// </summary>
        protected override void Bearbeiten()
        {
            // The early return keeps a second edit request from running MaskenLaden again and
            // overwriting entries that have not been saved.
            if (einrichtung.Editiermodus) return;

            try
            {
                // The controls are refilled from the record only when QueryEditmode returns true.
                // If it throws an ApplicationException, Editiermodus(true) is never reached, the
                // error is reported and the form stays read-only.
                if(einrichtung.QueryEditmode()) 
                    MaskenLaden();

                Editiermodus(true);
                // In edit mode the time picker is editable only while automatic sync is checked.
                // User and password are locked while Windows authentication is checked, because
                // integrated login does not use them. The CheckedChanged handlers keep these rules
                // in step afterwards.
                ucAbgleichZeit.Protected            = !cbAutomatischAbgleich.Checked;
                tbBenutzer.Protected                = cbWindowsAnmeldung.Checked;
                tbPasswort.Protected                = cbWindowsAnmeldung.Checked;
            }
            catch(ApplicationException exp)
            {
                ZephirEvents.Notification( exp );
            }
        }

        /// <summary>
        /// Test, ob die Verbindung erfolgreich hergestellt werden kann.
        /// </summary>
        protected override void OnHilfe()
        {
            try
            {
                // The connection is built from the record's values, not from the text boxes.
                // Entries that have not been saved are therefore not tested; the user must save
                // first.
                DB_MsSQLConnection conn = new DB_MsSQLConnection( einrichtung.Datenbank, einrichtung.ServerIP, 0, einrichtung.Benutzer, einrichtung.Passwort, einrichtung.WindowsAnmeldung );

                // A connection that is created but not open produces the warning box. A
                // constructor that throws is caught below and reported through Notification. This
                // method catches every Exception, while the other methods catch only
                // ApplicationException.
                if (conn.State == ConnectionState.Open)
                {
                    MessageBox.Show( Sprachtools.Translate( "Die Datenbankverbindung konnte erfolgreich hergestellt werden." ), Sprachtools.S_Information );
                    conn.Close();
                }
                else
                {
                    MessageBox.Show( Sprachtools.Translate( "Die Datenbankverbindung konnte nicht erfolgreich hergestellt werden." ), Sprachtools.S_Achtung );
                }
            }
            catch (Exception exp)
            {
                ZephirEvents.Notification( exp );
            }
        }

        /// <summary>
        /// Laden eines Datensatzes
        /// </summary>
        private void Laden()
        {
            // Edit mode is switched off before the mask is filled. Otherwise the CheckedChanged
            // handlers would apply their protection rules while the controls are being loaded.
            einrichtung = MsSQLEinrichtung.GetEinrichtung();
            Editiermodus( false );
            MaskenLaden();
        }

        /// <summary>
        /// Löschen ist für die Einrichtung nicht vorgesehen.
        /// </summary>
        protected override void Löschen()
        {
        }

        /// <summary>
        /// Füllt alle Felder mit Daten eines Datensatzes.
        /// </summary>
        protected override void MaskenLaden()
        {
            // Each record property goes into its control. Speichern does the exact reverse, so any
            // new setting needs a line in both methods.
            tbBenutzer.Text                             = einrichtung.Benutzer;
            tbDatenbank.Text                            = einrichtung.Datenbank;
            tbPasswort.Text                             = einrichtung.Passwort;
            tbServer.Text                               = einrichtung.ServerIP;
            cbAutomatischAbgleich.Checked               = einrichtung.AutomatischerAbgleich;
            cbWindowsAnmeldung.Checked                  = einrichtung.WindowsAnmeldung;
            ucAbgleichZeit.TimeSpan                     = einrichtung.AbgleichZeit;
            uclagerPicker.Lagerplatz                    = einrichtung.Lagerplatz;
        }

        /// <summary>
        /// Neuanlage ist für die Einrichtung nicht vorgesehen.
        /// </summary>
        protected override void Neu()
        {
        }

        /// <summary>
        /// Fragt ab, ob gespeichert werden  soll.
        /// </summary>
        /// <returns>Gibt true wenn das Objekt gespeichert werden soll sonst false.</returns>
        protected override bool Speicherabfrage()
        {
            // Always returns true without asking the user.
            return true;
        }

        /// <summary>
        /// Daten speichern
        /// </summary>
        protected override bool Speichern()
        {
            // Validation runs on the controls in groupBox1 first. If it fails, nothing is written
            // into the record and the save reports false.
            if (!ValidateAllControls( groupBox1 ))
                return false;

            try
            {
                // The properties are copied one by one before Save. If a setter or Save throws an
                // ApplicationException, the properties assigned before it keep their new values,
                // and the error is shown as an input error.
                einrichtung.Datenbank                   = tbDatenbank.Text;
                einrichtung.Passwort                    = tbPasswort.Text;
                einrichtung.Benutzer                    = tbBenutzer.Text;
                einrichtung.ServerIP                    = tbServer.Text;
                einrichtung.AbgleichZeit                = ucAbgleichZeit.TimeSpan;
                einrichtung.AutomatischerAbgleich       = cbAutomatischAbgleich.Checked;
                einrichtung.WindowsAnmeldung            = cbWindowsAnmeldung.Checked;
                einrichtung.Lagerplatz                  = uclagerPicker.Lagerplatz;
                einrichtung.Save();
                // After a successful save, the button states are refreshed from the record's
                // Modified flag.
                UpdateButtons();
                return true;
            }
            catch( ApplicationException exp )
            {
                ZephirEvents.Notification( exp, Sprachtools.Translate( "Eingabefehler" ) );
                return false;
            }
        }

        /// <summary>
        /// Aktualisiert die Buttons, je nach Zustand der aktuellen Daten.
        /// </summary>
        protected override void UpdateButtons()
        {
            // Save and discard are enabled only while the record reports unsaved changes.
            tsSpeichern.Enabled         = einrichtung.Modified;
            tsVerwerfen.Enabled         = einrichtung.Modified;
            tsBearbeiten.Enabled        = !einrichtung.Editiermodus;
            tsBearbeiten.Enabled        = !editiermodus;
        }

        /// <summary>
        /// Alle Änderungen verwerfen.
        /// </summary>
        protected override void Verwerfen()
        {
            // The in-memory changes are rejected first, then edit mode is left, and then the
            // record reloads its stored values.
            einrichtung.Reject();
            BearbeitenVerlassen( true );

            einrichtung.Laden();
        }

        #endregion

        #endregion

        #region Ereignisse ---------------------------------------------------------------

        private void cbAutomatischAbgleich_CheckedChanged( object sender, EventArgs e )
        {
            // The protection changes only in edit mode. When MaskenLaden sets Checked in read-only
            // mode and fires this event, no fields get unlocked.
            if (editiermodus)
                ucAbgleichZeit.Protected    = !cbAutomatischAbgleich.Checked;
        }

        private void cbWindowsAnmeldung_CheckedChanged(object sender, EventArgs e)
        {
            // Checking Windows authentication locks both user and password, and unchecking it
            // unlocks both, as in Bearbeiten.
            if (editiermodus)
            {
                tbBenutzer.Protected        = cbWindowsAnmeldung.Checked;
                tbPasswort.Protected        = cbWindowsAnmeldung.Checked;
            }
        }


        protected override void OnToolstripItemClick( ToolStripItemClickedEventArgs e )
        {
            base.OnToolstripItemClick( e );
        }

        /// <summary>
        /// Behandelt unterdrückte Tastaturmitteilungen für das steuerelement zur Verarbeitung.
        /// </summary>
        /// <param name="msg">
        /// Eine <see cref="T:System.Windows.Forms.Message"/>, die festgelegt und nach Ausführung der Tastaturmitteilung bearbeitet wird. Auf diese Nachricht kann nicht verwiesen werden.
        /// </param>
        /// <param name="keyData">Ein Wert von einem oder mehreren <see cref="T:System.Windows.Forms.Keys"/>, die die zu verarbeitende Taste darstellen.</param>
        /// <returns>
        /// true, wenn das Zeichen verarbeitet wurde. Andernfalls false, damit der Prozess weiterverarbeitet wird.
        /// </returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Vom Windows Form Designer generierter Code -----------------------------------------

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components are disposed only on explicit disposal. The base class is
            // disposed in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsSQLEinrichtungsFormular));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbWindowsAnmeldung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.lLager = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbAutomatischAbgleich = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ucAbgleichZeit = new WindowsControlLibrary.BaseControls.ZephirTimePicker();
            this.lAbgleichZeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbPasswort = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBenutzer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbDatenbank = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbServer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lPasswort = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lBenutzer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lDatenbank = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lServeradress = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.uclagerPicker = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbWindowsAnmeldung);
            this.groupBox1.Controls.Add(this.lLager);
            this.groupBox1.Controls.Add(this.uclagerPicker);
            this.groupBox1.Controls.Add(this.cbAutomatischAbgleich);
            this.groupBox1.Controls.Add(this.ucAbgleichZeit);
            this.groupBox1.Controls.Add(this.lAbgleichZeit);
            this.groupBox1.Controls.Add(this.tbPasswort);
            this.groupBox1.Controls.Add(this.tbBenutzer);
            this.groupBox1.Controls.Add(this.tbDatenbank);
            this.groupBox1.Controls.Add(this.tbServer);
            this.groupBox1.Controls.Add(this.lPasswort);
            this.groupBox1.Controls.Add(this.lBenutzer);
            this.groupBox1.Controls.Add(this.lDatenbank);
            this.groupBox1.Controls.Add(this.lServeradress);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 45);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(613, 332);
            this.groupBox1.TabIndex = 1001;
            this.groupBox1.TabStop = false;
            // 
            // cbWindowsAnmeldung
            // 
            this.cbWindowsAnmeldung.AutoSize = true;
            this.cbWindowsAnmeldung.Location = new System.Drawing.Point(125, 134);
            this.cbWindowsAnmeldung.Name = "cbWindowsAnmeldung";
            this.cbWindowsAnmeldung.Size = new System.Drawing.Size(171, 19);
            this.cbWindowsAnmeldung.TabIndex = 26;
            this.cbWindowsAnmeldung.Text = "Windows-Authentifizierung";
            this.cbWindowsAnmeldung.UseVisualStyleBackColor = true;
            this.cbWindowsAnmeldung.CheckedChanged += new System.EventHandler(this.cbWindowsAnmeldung_CheckedChanged);
            // 
            // lLager
            // 
            this.lLager.AutoSize = true;
            this.lLager.Location = new System.Drawing.Point(8, 215);
            this.lLager.Name = "lLager";
            this.lLager.Size = new System.Drawing.Size(39, 15);
            this.lLager.TabIndex = 24;
            this.lLager.Text = "Lager";
            this.lLager.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbAutomatischAbgleich
            // 
            this.cbAutomatischAbgleich.AutoSize = true;
            this.cbAutomatischAbgleich.Location = new System.Drawing.Point(125, 159);
            this.cbAutomatischAbgleich.Name = "cbAutomatischAbgleich";
            this.cbAutomatischAbgleich.Size = new System.Drawing.Size(154, 19);
            this.cbAutomatischAbgleich.TabIndex = 20;
            this.cbAutomatischAbgleich.Text = "Automatischer Abgleich";
            this.cbAutomatischAbgleich.UseVisualStyleBackColor = true;
            this.cbAutomatischAbgleich.CheckedChanged += new System.EventHandler(this.cbAutomatischAbgleich_CheckedChanged);
            // 
            // ucAbgleichZeit
            // 
            this.ucAbgleichZeit.Location = new System.Drawing.Point(125, 184);
            this.ucAbgleichZeit.Name = "ucAbgleichZeit";
            this.ucAbgleichZeit.Size = new System.Drawing.Size(58, 21);
            this.ucAbgleichZeit.TabIndex = 18;
            // 
            // lAbgleichZeit
            // 
            this.lAbgleichZeit.Location = new System.Drawing.Point(8, 183);
            this.lAbgleichZeit.Name = "lAbgleichZeit";
            this.lAbgleichZeit.Size = new System.Drawing.Size(77, 21);
            this.lAbgleichZeit.TabIndex = 16;
            this.lAbgleichZeit.Text = "Abgleichzeit";
            this.lAbgleichZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.lAbgleichZeit, "Zeitpunkt für den automatischen Bestandsabgleich.");
            // 
            // tbPasswort
            // 
            this.tbPasswort.Location = new System.Drawing.Point(125, 105);
            this.tbPasswort.MaxLength = 32767;
            this.tbPasswort.Name = "tbPasswort";
            this.tbPasswort.PasswordChar = '*';
            this.tbPasswort.Size = new System.Drawing.Size(474, 21);
            this.tbPasswort.TabIndex = 14;
            // 
            // tbBenutzer
            // 
            this.tbBenutzer.Location = new System.Drawing.Point(125, 75);
            this.tbBenutzer.MaxLength = 32767;
            this.tbBenutzer.Name = "tbBenutzer";
            this.tbBenutzer.Size = new System.Drawing.Size(474, 21);
            this.tbBenutzer.TabIndex = 13;
            // 
            // tbDatenbank
            // 
            this.tbDatenbank.Location = new System.Drawing.Point(125, 46);
            this.tbDatenbank.MaxLength = 32767;
            this.tbDatenbank.Name = "tbDatenbank";
            this.tbDatenbank.Size = new System.Drawing.Size(474, 21);
            this.tbDatenbank.TabIndex = 12;
            // 
            // tbServer
            // 
            this.tbServer.Location = new System.Drawing.Point(125, 17);
            this.tbServer.MaxLength = 32767;
            this.tbServer.Name = "tbServer";
            this.tbServer.Size = new System.Drawing.Size(474, 21);
            this.tbServer.TabIndex = 11;
            // 
            // lPasswort
            // 
            this.lPasswort.AutoSize = true;
            this.lPasswort.Location = new System.Drawing.Point(8, 110);
            this.lPasswort.Name = "lPasswort";
            this.lPasswort.Size = new System.Drawing.Size(59, 15);
            this.lPasswort.TabIndex = 9;
            this.lPasswort.Text = "Passwort";
            this.lPasswort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lBenutzer
            // 
            this.lBenutzer.AutoSize = true;
            this.lBenutzer.Location = new System.Drawing.Point(8, 79);
            this.lBenutzer.Name = "lBenutzer";
            this.lBenutzer.Size = new System.Drawing.Size(55, 15);
            this.lBenutzer.TabIndex = 8;
            this.lBenutzer.Text = "Benutzer";
            this.lBenutzer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lDatenbank
            // 
            this.lDatenbank.AutoSize = true;
            this.lDatenbank.Location = new System.Drawing.Point(8, 49);
            this.lDatenbank.Name = "lDatenbank";
            this.lDatenbank.Size = new System.Drawing.Size(67, 15);
            this.lDatenbank.TabIndex = 7;
            this.lDatenbank.Text = "Datenbank";
            this.lDatenbank.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lServeradress
            // 
            this.lServeradress.AutoSize = true;
            this.lServeradress.Location = new System.Drawing.Point(8, 20);
            this.lServeradress.Name = "lServeradress";
            this.lServeradress.Size = new System.Drawing.Size(88, 15);
            this.lServeradress.TabIndex = 6;
            this.lServeradress.Text = "Serveradresse";
            this.lServeradress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uclagerPicker
            // 
            this.uclagerPicker.LagerAuswahlAusInventur = false;
            this.uclagerPicker.Location = new System.Drawing.Point(125, 213);
            this.uclagerPicker.Name = "uclagerPicker";
            this.uclagerPicker.Size = new System.Drawing.Size(232, 21);
            this.uclagerPicker.TabIndex = 25;
            // 
            // MsSQLEinrichtungsFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(613, 377);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MsSQLEinrichtungsFormular";
            this.Text = "Kardex Einrichtung";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
