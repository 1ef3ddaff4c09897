/*
 * Edits one GlobalerWert in a dialog. The constructor copies the value's Bezeichnung, Nummer,
 * AddOn, Beschreibung and image into the controls, and OnLoad then fills the surcharge control
 * from the same object. When the dialog closes with OK, OnClosing checks the entries in a fixed
 * order, writes them back into the object and calls Save. A failed check or a duplicate entry
 * shows a notification and cancels the close, so the user can correct the input. The parameterless
 * constructor only builds the controls and leaves globalerWert unset.
 */
namespace WaWi.Artikel.GlobaleOptionen
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.Globalization;
    using WaWi.Artikel.GlobaleOptionen;

    /// <summary>
    /// Dialog für einen Optionswert
    /// </summary>
    public class OptionsWertDialog : ZephirDialog
    {
        #region Variablen
        /// <summary>
        /// Globaler Wert, der bearbeitet werden soll
        /// </summary>
        private GlobalerWert globalerWert;
        #endregion
        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichung;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummer;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKürzel;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeschreibung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.SpecialControls.PictureHolder ucPictureHolder;
        /// <summary>
        /// Holds the surcharge per price list and the percent flag; it is filled in OnLoad and read
        /// back slot by slot in OnClosing.
        /// </summary>
        private OptionswahlModul.OWZuschlägeControl ucZuschläge;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Konstruktor des Designers
        /// </summary>
        public OptionsWertDialog()
        {
            this.InitializeComponent();
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;
        }

        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="GW">Zu bearbeitender globaler Wert</param>
        public OptionsWertDialog(GlobalerWert GW)
        {
            // Check that there were some arguments loaded
            if (GW == null)
                throw new ArgumentNullException(Sprachtools.Translate("go"), 
                    Sprachtools.Translate("Es sollte ein \"globaler Wert\" übergeben werden."));

            // Create global variables
            this.globalerWert = GW;

            // Create the form
            this.InitializeComponent();

            // Without a logged-in user the controls keep their designer defaults, but globalerWert
            // is already set for OnLoad and OnClosing.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            // Fill the blanked-out dialog with values from our global value
            this.tbBezeichung.Text = this.globalerWert.Bezeichnung;
            // Nummer is an object whose Nummer string is shown here; OnClosing writes the edited
            // text back into that same object.
            this.tbNummer.Text = this.globalerWert.Nummer.Nummer;
            this.tbKürzel.Text = this.globalerWert.AddOn;
            this.tbBeschreibung.Text = this.globalerWert.Beschreibung;

            // The image goes to the picture holder, and on OK whatever the holder then contains is
            // written back, including a changed or removed image.
            this.ucPictureHolder.ImageData = this.globalerWert.ImageData;
        }

        /// <summary>
        /// Wenn der Dialog geschlossen wird, überprüfen, ob alle Angaben richtig sind.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Check all our entries
            if (this.DialogResult == DialogResult.OK)
            {
                // Bezeichnung
                if (this.tbBezeichung.Text == string.Empty || this.tbBezeichung.Text == null)
                {
                    // Only the first failing check is reported, in the order Bezeichnung, Kürzel,
                    // Nummer; only empty text fails, so a single space passes.
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie eine Bezeichnung für den Optionswert an."));
                    e.Cancel = true;
                }
                    // Kürzel
                else if (this.tbKürzel.Text == string.Empty || this.tbKürzel.Text == null)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie ein Optionskürzel für den Optionswert an."));
                    e.Cancel = true;
                }
                    // Beschreibung checke ich nicht, die ist (vorerst?) dann halt optionial
                    // Image auch nicht.
                    // Nummer
                else if (this.tbNummer.Text == string.Empty || this.tbNummer.Text == null)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie eine Nummer für den Optionswert an."));
                    e.Cancel = true;
                }
                    // Automatische Kürzel
                else
                {
                    // Kürzelstellen der Option
                    int stellen = this.globalerWert.Option.Stellen;

                    // Ist das Kürzel hier korrekt?
                    if (this.tbKürzel.Text.Length != stellen)
                    {
                        // The length must match exactly: with Stellen = 2, "A" and "ABC" are
                        // rejected and only a two-character add-on such as "AB" passes.
                        ZephirEvents.Notification(
                                Sprachtools.Translate("Bitte geben Sie ein Optionskürzel mit {0} Stellen für den Optionswert an.",
                                stellen));
                        e.Cancel = true;
                    }
                    else
                    {
                        // Änderungen anwenden
                        // Add-Ons vergeben
                        this.globalerWert.Nummer.Nummer = this.tbNummer.Text;
                        // The global value is changed only after every check has passed; a
                        // close cancelled by a check leaves it as it was loaded.
                        this.globalerWert.Bezeichnung = this.tbBezeichung.Text;
                        this.globalerWert.AddOn = this.tbKürzel.Text;
                        this.globalerWert.Beschreibung = this.tbBeschreibung.Text;
                        this.globalerWert.ImageData = ucPictureHolder.ImageData;

                        // Beim Optionswert
                        for (int i = 0; i != this.globalerWert.Preisliste.Length; i++)
                            this.globalerWert.Preisliste[i] = this.ucZuschläge[i];
                        // The loop above copies one surcharge into each Preisliste slot through
                        // the control's indexer; the list view later uses this flag to choose a "
                        // %" or currency suffix.
                        this.globalerWert.IsProzent = this.ucZuschläge.IsProzent;

                        // Only a duplicate entry is caught: the message is shown and the close is
                        // cancelled, so the dialog stays open and the entries can be corrected.
                        try
                        {
                            // By now the object already holds the edited values, so if the
                            // duplicate check cancels the close they stay in memory until the next
                            // OK overwrites them. Exceptions other than a duplicate entry
                            // propagate out of OnClosing.
                            this.globalerWert.Save();
                        }
                        catch (DatabaseLibrary.Base.ZephirDuplicateEntryException dee)
                        {
                            ZephirEvents.Notification(dee);
                            e.Cancel = true;
                        }
                    }
                }
            }
            // Called in every case, including a cancelled close, so the base class sees the final
            // e.Cancel.
            base.OnClosing(e);
        }

        /// <summary>
        /// Wird aufgerufen, wenn das Fenster geladen wird
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Runs after the constructor has set globalerWert, so the surcharge control shows the
            // same value as the text fields.
            base.OnLoad(e);

            // Init the zuschlagselement
            ucZuschläge.Init(this.globalerWert);
        }

        /// <summary>
        /// Resourcen bereinigen
        /// </summary>
        /// <param name="disposing">Resourcen löschen</param>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erstellt das Programm. Immer neu generiert
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBezeichung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbKürzel = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucPictureHolder = new WindowsControlLibrary.SpecialControls.PictureHolder();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucZuschläge = new OptionswahlModul.OWZuschlägeControl();
            this.buttonPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(436, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(348, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 439);
            this.buttonPanel.Size = new System.Drawing.Size(522, 40);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 21);
            this.label1.TabIndex = 2;
            this.label1.Text = "Bezeichnung";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 21);
            this.label2.TabIndex = 3;
            this.label2.Text = "Nummer";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 21);
            this.label3.TabIndex = 4;
            this.label3.Text = "Add-on";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 128);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 21);
            this.label4.TabIndex = 5;
            this.label4.Text = "Beschreibung";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichung
            // 
            this.tbBezeichung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichung.Location = new System.Drawing.Point(104, 24);
            this.tbBezeichung.MaxLength = 32767;
            this.tbBezeichung.Name = "tbBezeichung";
            this.tbBezeichung.Size = new System.Drawing.Size(392, 21);
            this.tbBezeichung.TabIndex = 6;
            // 
            // tbNummer
            // 
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Location = new System.Drawing.Point(104, 56);
            this.tbNummer.MaxLength = 32767;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(140, 21);
            this.tbNummer.TabIndex = 7;
            // 
            // tbKürzel
            // 
            this.tbKürzel.BackColor = System.Drawing.SystemColors.Window;
            this.tbKürzel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKürzel.Location = new System.Drawing.Point(104, 88);
            this.tbKürzel.MaxLength = 32767;
            this.tbKürzel.Name = "tbKürzel";
            this.tbKürzel.Size = new System.Drawing.Size(140, 21);
            this.tbKürzel.TabIndex = 8;
            // 
            // tbBeschreibung
            // 
            this.tbBeschreibung.AcceptsReturn = true;
            this.tbBeschreibung.AcceptsTab = true;
            this.tbBeschreibung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBeschreibung.Location = new System.Drawing.Point(104, 128);
            this.tbBeschreibung.MaxLength = 65000;
            this.tbBeschreibung.Multiline = true;
            this.tbBeschreibung.Name = "tbBeschreibung";
            this.tbBeschreibung.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbBeschreibung.Size = new System.Drawing.Size(392, 128);
            this.tbBeschreibung.TabForwardHandling = false;
            this.tbBeschreibung.TabIndex = 9;
            // 
            // ucPictureHolder
            // 
            this.ucPictureHolder.BackColor = System.Drawing.SystemColors.Window;
            this.ucPictureHolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ucPictureHolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucPictureHolder.Größeändern = true;
            this.ucPictureHolder.ImageData = null;
            this.ucPictureHolder.Location = new System.Drawing.Point(364, 56);
            this.ucPictureHolder.Maxbreite = 56;
            this.ucPictureHolder.Maxhöhe = 56;
            this.ucPictureHolder.Name = "ucPictureHolder";
            this.ucPictureHolder.Protected = false;
            this.ucPictureHolder.Size = new System.Drawing.Size(56, 56);
            this.ucPictureHolder.TabIndex = 10;
            this.ucPictureHolder.Title = "Bild";
            this.ucPictureHolder.Zentrieren = true;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(253, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(105, 21);
            this.label5.TabIndex = 11;
            this.label5.Text = "Bild";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 264);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 21);
            this.label6.TabIndex = 12;
            this.label6.Text = "Zuschläge";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucPictureHolder);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbKürzel);
            this.groupBox1.Controls.Add(this.ucZuschläge);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbBezeichung);
            this.groupBox1.Controls.Add(this.tbBeschreibung);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(504, 432);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // ucZuschläge
            // 
            this.ucZuschläge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucZuschläge.Location = new System.Drawing.Point(104, 264);
            this.ucZuschläge.Name = "ucZuschläge";
            this.ucZuschläge.Size = new System.Drawing.Size(392, 160);
            this.ucZuschläge.TabIndex = 13;
            // 
            // OptionsWertDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(522, 479);
            this.Controls.Add(this.groupBox1);
            this.Name = "OptionsWertDialog";
            this.Text = "Optionswert";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
