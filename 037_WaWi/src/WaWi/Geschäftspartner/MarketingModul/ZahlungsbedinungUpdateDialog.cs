/*
 * Lets the user set a payment term on a range of customers in one database update, optionally
 * skipping customers that already have a given term. The user-taking constructor checks the
 * license and takes the database connection from the user. When the dialog closes with OK,
 * OnClosing validates the input and copies the picker values into fields via DatenAusDialog. It
 * then builds and runs one UPDATE on the kunden table inside a transaction with a table write
 * lock. A failure or invalid input cancels the close and keeps the dialog open.
 */
namespace WaWi.Geschäftspartner.MarketingModul
{
    using DatabaseLibrary;
    using FiBuModul.Zahlungsbedingungen;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using Fenvito.Dal;
    using CallaTia;

    /// <summary>
    /// Dieser Dialog setzt die gewählte Zahlungsbedingungen  zwischen den angegebenen Kunden.
    /// </summary>
    public class ZahlungsbedinungUpdateDialog : ZephirDialog
    {
        private IContainer components;

        private KundenPicker ucKundeVon;
        private KundenPicker ucKundeBis;
        private ZahlungsbedingungenPicker ucZahlungBed;
        private ZahlungsbedingungenPicker ucZalungBedAuschiessen;
        private GroupBox gbKunde;
        private ZephirLabel laBis;
        private ZephirLabel laVon;
        private ZephirLabel laErsetzen;
        private ZephirLabel laAusgeschloßen;
        private GroupBox groupBox1;
        private User user;
        private DB_Connection dbConn;
        /// <summary>
        /// These four values are filled from the pickers only when OK is pressed. In OnClosing a
        /// null value means the bound or exclusion was not chosen.
        /// </summary>
        private Zahlungsbedingung zuSetzendeZahlungBed;
        private Zahlungsbedingung ausgeschlosseneZahlBed;
        private Kunden kundeVon;
        private Kunden kundeBis;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// gbKunde is docked to the top and groupBox1 fills the rest. The SetChildIndex calls at
        /// the end put groupBox1 in front, then gbKunde, then buttonPanel. WinForms docks from back
        /// to front, so buttonPanel and gbKunde take their space before groupBox1 fills what is
        /// left.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucZahlungBed = new ZahlungsbedingungenPicker();
            this.ucZalungBedAuschiessen = new ZahlungsbedingungenPicker();
            this.gbKunde = new GroupBox();
            this.laBis = new ZephirLabel();
            this.laVon = new ZephirLabel();
            this.laErsetzen = new ZephirLabel();
            this.laAusgeschloßen = new ZephirLabel();
            this.groupBox1 = new GroupBox();
            this.ucKundeVon = new KundenPicker();
            this.ucKundeBis = new KundenPicker();
            base.buttonPanel.SuspendLayout();
            this.gbKunde.SuspendLayout();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            base.buAbbrechen.Location = new Point(0x14b, 9);
            base.buAbbrechen.Size = new Size(0x5d, 0x1b);
            base.buOK.Location = new Point(230, 9);
            base.buOK.Size = new Size(0x5d, 0x1b);
            base.buttonPanel.Location = new Point(0, 0xbb);
            base.buttonPanel.Size = new Size(430, 46);
            this.ucZahlungBed.Location = new Point(0x72, 0x16);
            this.ucZahlungBed.Name = "ucZahlungBed";
            this.ucZahlungBed.Size = new Size(0x116, 0x15);
            this.ucZahlungBed.TabIndex = 0x1f7;
            this.ucZalungBedAuschiessen.Location = new Point(0x72, 0x36);
            this.ucZalungBedAuschiessen.Name = "ucZalungBedAuschiessen";
            this.ucZalungBedAuschiessen.Size = new Size(0x116, 0x15);
            this.ucZalungBedAuschiessen.TabIndex = 0x1f8;
            this.gbKunde.Controls.Add(this.laBis);
            this.gbKunde.Controls.Add(this.laVon);
            this.gbKunde.Controls.Add(this.ucKundeVon);
            this.gbKunde.Controls.Add(this.ucKundeBis);
            this.gbKunde.Dock = DockStyle.Top;
            this.gbKunde.Location = new Point(0, 0);
            this.gbKunde.Name = "gbKunde";
            this.gbKunde.Size = new Size(430, 0x5e);
            this.gbKunde.TabIndex = 0x1f9;
            this.gbKunde.TabStop = false;
            this.gbKunde.Text = "Kunden";
            this.laBis.Location = new Point(12, 0x39);
            this.laBis.Name = "laBis";
            this.laBis.Size = new Size(0x40, 0x15);
            this.laBis.TabIndex = 504;
            this.laBis.Text = "Bis";
            this.laBis.TextAlign = ContentAlignment.MiddleLeft;
            this.laVon.Location = new Point(12, 0x1b);
            this.laVon.Name = "laVon";
            this.laVon.Size = new Size(0x3d, 20);
            this.laVon.TabIndex = 0x1f7;
            this.laVon.Text = "Von";
            this.laVon.TextAlign = ContentAlignment.MiddleLeft;
            this.laErsetzen.Location = new Point(12, 0x16);
            this.laErsetzen.Name = "laErsetzen";
            this.laErsetzen.Size = new Size(0x60, 20);
            this.laErsetzen.TabIndex = 0x1fa;
            this.laErsetzen.Text = "Ersetzen durch";
            this.laErsetzen.TextAlign = ContentAlignment.MiddleLeft;
            this.laAusgeschloßen.Location = new Point(12, 0x37);
            this.laAusgeschloßen.Name = "laAusgeschloßen";
            this.laAusgeschloßen.Size = new Size(0x60, 0x12);
            this.laAusgeschloßen.TabIndex = 0x1fb;
            this.laAusgeschloßen.Text = "Ausgeschloßen";
            this.laAusgeschloßen.TextAlign = ContentAlignment.MiddleLeft;
            this.groupBox1.Controls.Add(this.laErsetzen);
            this.groupBox1.Controls.Add(this.laAusgeschloßen);
            this.groupBox1.Controls.Add(this.ucZahlungBed);
            this.groupBox1.Controls.Add(this.ucZalungBedAuschiessen);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(0, 0x5e);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(430, 0x5d);
            this.groupBox1.TabIndex = 0x1fc;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Zahlungsbedinung";
            this.ucKundeVon.AnsprechpartnerPflicht = false;
            this.ucKundeVon.KundenNummer = "";
            this.ucKundeVon.KundeValidieren = true;
            this.ucKundeVon.Location = new Point(0x52, 0x1a);
            this.ucKundeVon.Name = "ucKundeVon";
            this.ucKundeVon.Size = new Size(310, 0x15);
            this.ucKundeVon.TabIndex = 0x1f5;
            this.ucKundeBis.AnsprechpartnerPflicht = false;
            this.ucKundeBis.KundenNummer = "";
            this.ucKundeBis.KundeValidieren = true;
            this.ucKundeBis.Location = new Point(0x52, 0x39);
            this.ucKundeBis.Name = "ucKundeBis";
            this.ucKundeBis.Size = new Size(310, 0x15);
            this.ucKundeBis.TabIndex = 0x1f6;
            base.AutoScaleDimensions = new SizeF(7f, 15f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(430, 0xe9);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.gbKunde);
            base.Name = "ZahlungsbedinungUpdateDialog";
            this.Text = "Zahlungsbedigung aktualisieren";
            base.Controls.SetChildIndex(base.buttonPanel, 0);
            base.Controls.SetChildIndex(this.gbKunde, 0);
            base.Controls.SetChildIndex(this.groupBox1, 0);
            base.buttonPanel.ResumeLayout(false);
            this.gbKunde.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Builds only the controls. user and dbConn stay unset.
        /// </summary>
        public ZahlungsbedinungUpdateDialog()
        {
            this.InitializeComponent();
        }

        public ZahlungsbedinungUpdateDialog(User user)
        {
            // The license check and initialisation run only for a non-null user. With null, the
            // controls and connection are never set up.
            if (user != null)
            {
                // The license is checked before any control is created, so a missing license
                // throws before InitializeComponent runs.
                if (Lizenzen.GetLicenseCount(LizenzTyp.Geschäftspartnerabschluss_32K5) == 0)
                {
                    throw new CallaTia.LicenseException(LizenzTyp.Geschäftspartnerabschluss_32K5);
                }
                this.InitializeComponent();
                this.user = user;
                // This connection is the one that carries the transaction and table lock in
                // OnClosing.
                this.dbConn = this.user.Datenbankverbindung;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an OK result triggers the update. Any other result passes straight to
            // base.OnClosing.
            if (base.DialogResult == DialogResult.OK)
            {
                if (!(!base.ValidateAllControls(this) || !this.Validierung()))
                {
                    // Copies the picker values into the member fields, because the UPDATE
                    // statement below is built only from those fields.
                    this.DatenAusDialog();
                    try
                    {
                        this.dbConn.BeginTransaction();
                        // The Kunden table is write-locked inside the transaction. The finally
                        // block releases the lock whether the update commits or rolls back.
                        this.dbConn.LockTables(Fenvito.Dal.Schema.Tables.Kunden.TableName, "WRITE");
                        // Example: term 3, customers 100 to 200, excluded term 5 give "UPDATE
                        // kunden SET ZBedID=3 WHERE (1=1) AND Nummer BETWEEN 100 AND 200 AND
                        // ZBedID<>5".
                        string textOP = ("UPDATE kunden SET ZBedID=" + this.zuSetzendeZahlungBed.ZahlungsbedingungenID);
                        // "(1=1)" lets each filter be appended with " AND" no matter which filters
                        // are present. With no customer bound and no exclusion, every row of
                        // kunden is updated.
                        string whereSuffix = " WHERE (1=1)";
                        // With both bounds set, the range is inclusive at both ends (BETWEEN).
                        // With only one bound set, the range is open on the other side.
                        if ((this.kundeVon != null) && (this.kundeBis != null))
                        {
                            whereSuffix = whereSuffix + " AND Nummer BETWEEN " + this.kundeVon.Nummer + " AND " + this.kundeBis.Nummer;
                        }
                        else if (this.kundeVon != null)
                        {
                            whereSuffix = whereSuffix + " AND Nummer >=" + this.kundeVon.Nummer;
                        }
                        else if (this.kundeBis != null)
                        {
                            whereSuffix = whereSuffix + " AND Nummer <=" + this.kundeBis.Nummer;
                        }
                        // Customers that already have the excluded payment term keep their term.
                        // With no exclusion chosen, every customer in the range is updated.
                        if (this.ausgeschlosseneZahlBed != null)
                        {
                            whereSuffix = whereSuffix + " AND ZBedID<>" + this.ausgeschlosseneZahlBed.ZahlungsbedingungenID;
                        }
                        this.dbConn.nonquery(textOP + whereSuffix, new Parameter[0]);
                        // The commit comes before the finally block, so the tables are unlocked
                        // only after the change is final.
                        this.dbConn.Commit();
                    }
                    catch (Exception ex)
                    {
                        // On failure the message is shown and the transaction rolled back. The
                        // return skips base.OnClosing.
                        MessageBox.Show(ex.Message);
                        this.dbConn.Rollback();
                        // Cancelling keeps the dialog open after the error, with the user's
                        // entries unchanged.
                        e.Cancel = true;
                        return;
                    }
                    finally
                    {
                        this.dbConn.UnlockTables();
                    }
                }
                else
                {
                    // Validation failed, so closing is cancelled and the user can correct the
                    // input.
                    e.Cancel = true;
                    return;
                }
            }
            // Reached after a successful update or when the result is not OK.
            base.OnClosing(e);
        }

        /// <summary>
        /// Transferiert Daten vom Dialog in die Membervariablen
        /// </summary>
        private void DatenAusDialog()
        {
            // The pickers are read only here, so values changed after a cancelled close are read
            // again on the next OK.
            this.zuSetzendeZahlungBed = this.ucZahlungBed.Zahlungsbedingung;
            this.ausgeschlosseneZahlBed = this.ucZalungBedAuschiessen.Zahlungsbedingung;
            this.kundeBis = this.ucKundeBis.Kunde;
            this.kundeVon = this.ucKundeVon.Kunde;
        }

        /// <summary>
        /// Überprüft, ob alle Pflichteingabefelder ausgefüllt sind.
        /// </summary>
        private bool Validierung()
        {
            // Only the payment term to set is mandatory. The customer bounds and the excluded term
            // may stay empty.
            if (this.ucZahlungBed.Zahlungsbedingung == null)
            {
                // The warning is shown with the dialog as owner, and focus moves to the empty
                // picker so it can be filled in directly.
                MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie zu setzende Zahlungsbedigung ein."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.ucZahlungBed.Focus();
                return false;
            }
            return true;
        }
    }
}
