/*
 * Edits one asset component in a dialog. The constructor loads the object's fields into the
 * controls and enters edit mode. Closing with OK validates the controls, writes their values back
 * to the object and saves it. The discount amount and discount percent boxes are kept in step by
 * TextChanged handlers that share a re-entry flag, and a change of purchase price recomputes the
 * percentage from the current amount. If saving fails, the close is cancelled and the dialog stays
 * open.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using LieferantenModul;
using WindowsControlLibrary.SpecialControls;

namespace AnlagenBuchhaltung
{
    /// <summary>
    /// Zusammenfassung für ZugangForm.
    /// </summary>
    public class BestandTeileForm : ZephirDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private ZephirLabel label5;
        private System.Windows.Forms.GroupBox gbBestandteil;
        private ZephirLabel label2;
        private DecimalTextBox tbPreisnachlProz;
        private ZephirLabel label1;
        private ZephirTextBox tbBelegNr;
        private DecimalTextBox tbPreisnachlBetrag;
        private DecimalTextBox tbVKPreis;
        private DecimalTextBox tbEKPreis;
        private DecimalTextBox tbAnschNK;
        private ZephirDatePicker dateBeginn;
        private ZephirDatePicker dateVerkaufsdat;
        private ZephirDatePicker dateEnde;
        private ZephirDatePicker dateKaufdat;
        private ZephirTextBox tbBez;
        private ZephirLabel laVerkaufdat;
        private ZephirLabel laVKPreis;
        private ZephirLabel laBez;
        private ZephirLabel laHerst;
        private ZephirLabel laAnschNK;
        private ZephirLabel laPreisnachl;
        private ZephirLabel laKaufdat;
        private ZephirLabel laEKPreis;
        private ZephirLabel laBeginn;
        private ZephirLabel laBeleg;
        private ZephirLabel laEnde;
        private LieferantenPicker ucLieferant;
        
        /// <summary>
        /// The object being edited. Bearbeiten calls QueryEditmode on it without a null check, so
        /// the constructor needs a non-null component even though MaskenLaden and Speichern test
        /// for null.
        /// </summary>
        private AnlageTeile.AnlageTeil aktBestandteil;
        /// <summary>
        /// Only stored and returned through Inserting; nothing else in this class reads it.
        /// </summary>
        private bool inserting;
        private DB_Connection dbConn;

        /// <summary>
        /// True while MaskenLaden fills the controls, so that tbEKPreis_TextChanged does not
        /// recompute the discount from half-loaded values.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Re-entry guard: while one discount handler writes the other box, that box's TextChanged
        /// handler returns at once instead of writing back again, which would recurse.
        /// </summary>
        private bool preisnachlassTextBoxUpdating = false;

        /// <summary>
        /// Konstruktor übernimmt einen Zugang.
        /// </summary>
        /// <remarks>
        /// Durch die Verwendung der Objekte ist sichergestellt,
        /// dass immer ein Objekt des richtigen Typs übergeben wird.
        /// </remarks>
        public BestandTeileForm(
            AnlagenBuchhaltung.AnlageTeile.AnlageTeil bestandteil)
        {
            InitializeComponent();

            // Set after InitializeComponent so it replaces the designer caption "Bestandteil" on
            // both the form and the group box.
            this.Text = "Zugang";
            gbBestandteil.Text = this.Text;

            aktBestandteil = bestandteil;
            // Must be assigned before MaskenLaden, which asks this connection for the server date
            // when no purchase date is stored.
            dbConn = User.Current.Datenbankverbindung;
            MaskenLaden();
            Bearbeiten();

            ucLieferant.Typ = LieferantenTyp.Lieferant;
        }


        /// <summary>
        /// Diese Eigenschaft ist zu setzen,
        /// wenn mit dem Zugang noch gearbeitet wird.
        /// Das ist zum Beispiel der Fall, wenn
        /// ein neuer Zugang eingefügt wird.
        /// </summary>
        public bool Inserting
        {
            set
            {
                this.inserting = value;
            }
            get
            {
                return this.inserting;
            }
        }


        /// <summary>
        /// Diese Eigenschaft liefert den betroffenen Zugang.
        /// </summary>
        public AnlagenBuchhaltung
            .AnlageTeile.AnlageTeil Bestandteil
        {
            get
            {
                return this.aktBestandteil;
            }
        }

        /// <summary>
        /// Die Masken mit den Daten aus dem Objekt laden.
        /// </summary>
        public void MaskenLaden()
        {
            isLoading = true;

            if (this.aktBestandteil != null)
            {
                this.tbBez.Text = this.aktBestandteil.Bezeichnung;
                this.tbEKPreis.Value = this.aktBestandteil.Einkaufspreis;
                this.tbVKPreis.Value = this.aktBestandteil.Verkaufspreis;
                this.tbAnschNK.Value =
                    this.aktBestandteil.Anschaffungsnebenkosten;

                // Lieferant:
                ucLieferant.Lieferant = aktBestandteil.Lieferant;

                // A missing purchase date defaults to the database server's current date, with the
                // time cut off by .Date.
                if (aktBestandteil.DateKaufdatum != null)
                    dateKaufdat.ZephirValue = aktBestandteil.DateKaufdatum;
                else
                    dateKaufdat.Value
                        = dbConn.GetDate().Date;

                // A stored date of 1 January of year 1 is shown as an empty picker rather than as
                // that date; the same rule applies to Bauende below.
                if (aktBestandteil.DateBaubeginn != null
                    && aktBestandteil.DateBaubeginn.Date == new DateTime(1, 1, 1))
                    dateBeginn.ZephirValue = null;
                else
                    dateBeginn.ZephirValue = aktBestandteil.DateBaubeginn;
                if (aktBestandteil.DateBauende != null
                    && aktBestandteil.DateBauende.Date == new DateTime(1, 1, 1))
                    dateEnde.ZephirValue = null;
                else
                    dateEnde.ZephirValue = aktBestandteil.DateBauende;
                // There is no else branch, so a null sale date leaves the picker's previous value
                // in place.
                if (aktBestandteil.DateVerkaufsdatum != null)
                    dateVerkaufsdat.ZephirValue
                        = aktBestandteil.DateVerkaufsdatum;

                this.tbBelegNr.Text = this.aktBestandteil.BelegNr;
                this.tbPreisnachlBetrag.Value = this.aktBestandteil.Preisnachlass;

                this.tbBelegNr.Focus();
            }

            isLoading = false;
        }

        /// <summary>
        /// Aktualisieren der Masken.
        /// </summary>
        public void Bearbeiten()
        {
            this.tbBelegNr.Focus();

            // Edit mode is switched on first. When QueryEditmode returns true, the controls are
            // filled from the object a second time.
            base.Editiermodus(true);

            if (this.aktBestandteil.QueryEditmode())
            {
                this.MaskenLaden();
            }
        }

        /// <summary>
        /// Die Daten aus den Masken in das Objekt übernehmen.
        /// </summary>
        /// <returns>Wahr, wenn die Eingaben korrekt sind.</returns>
        protected bool Speichern()
        {
            // A false result makes OnClosing cancel the close, both when there is no object and
            // when validation fails.
            if (this.aktBestandteil == null) return false;

            if (!ZephirDialogHelper.ValidateAllControls(gbBestandteil))
            {
                return false;
            }

            try
            {
                this.aktBestandteil.Bezeichnung = this.tbBez.Text;
                this.aktBestandteil.Einkaufspreis = this.tbEKPreis.Value;
                this.aktBestandteil.Anschaffungsnebenkosten
                    = this.tbAnschNK.Value;
                this.aktBestandteil.Verkaufspreis = this.tbVKPreis.Value;
                this.aktBestandteil.Preisnachlass = this.tbPreisnachlBetrag.Value;

                aktBestandteil.Lieferant = ucLieferant.Lieferant;

                this.aktBestandteil.DateKaufdatum = this.dateKaufdat.ZephirValue;
                // An empty sale-date picker never clears a stored sale date; only a set date
                // overwrites it. Baubeginn and Bauende below are copied even when empty.
                if (this.dateVerkaufsdat.ZephirValue != null)
                    this.aktBestandteil.DateVerkaufsdatum
                        = this.dateVerkaufsdat.ZephirValue;
                this.aktBestandteil.DateBaubeginn
                    = this.dateBeginn.ZephirValue;
                this.aktBestandteil.DateBauende
                    = this.dateEnde.ZephirValue;

                this.aktBestandteil.BelegNr = this.tbBelegNr.Text;
                // Tags the change as a component change before Save is called.
                this.aktBestandteil.AkVeränderung
                    = AnlagenBuchhaltung
                        .AnlageTeile.AkVeränderung.Bestandteil;
                this.aktBestandteil.Save();
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is caught here: it is shown to the user and the save
                // counts as failed. Other exceptions propagate out of the close.
                ZephirEvents.Notification(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Wird aufgerufen, wenn die Maske geschlossen wird.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(
            System.ComponentModel.CancelEventArgs e)
        {
            // Überschriebene Basisklasse aufrufen:
            base.OnClosing(e);

            // Speichern runs only for OK, because of the short-circuit. If it fails, the result is
            // reset to Cancel and the close is stopped, so the user can correct the input.
            if (base.DialogResult == DialogResult.OK
                && !this.Speichern()
                )
            {
                base.DialogResult = DialogResult.Cancel;
                e.Cancel = true;
                return;
            }

            // Edit mode is left only for objects that already exist; a new object stays as it is.
            if (aktBestandteil != null
                && !aktBestandteil.IsNew)
                aktBestandteil.LeaveEditmode();
        }

        #region Rabatt-Controls
        private void tbPreisnachlBetrag_TextChanged(object sender, EventArgs e)
        {
            // Returns during a write from the percent handler, so the two boxes do not update each
            // other endlessly.
            if (aktBestandteil == null ||
                preisnachlassTextBoxUpdating)
                return;

            try
            {
                preisnachlassTextBoxUpdating = true;
                
                decimal decPreisnachlB;

                // The raw text is parsed with the current culture. Unparsable text throws
                // FormatException, which the empty catch swallows, so the percent box and the
                // object keep their old values.
                decPreisnachlB = decimal.Parse(this.tbPreisnachlBetrag.Text);

                // A purchase price of zero shows 100 percent instead of dividing by zero.
                // Otherwise, for example, an amount of 50 on a price of 200 gives 100 * 50 / 200 =
                // 25 percent.
                if (this.tbEKPreis.Value == 0)
                    this.tbPreisnachlProz.Value = 100;
                else
                    this.tbPreisnachlProz.Value
                        = 100 * decPreisnachlB / this.tbEKPreis.Value;

                this.aktBestandteil.Preisnachlass
                    = this.tbPreisnachlBetrag.Value;
            }
            catch (FormatException)
            {
            }
            // Reset after the try/catch so that the flag is also cleared after a parse failure.
            preisnachlassTextBoxUpdating = false;
        }

        private void tbPreisnachlProz_TextChanged(object sender, EventArgs e)
        {
            if (aktBestandteil == null ||
                preisnachlassTextBoxUpdating)
                return;

            try
            {
                preisnachlassTextBoxUpdating = true;

                decimal decPreisnachlP;

                // Example: 10 percent on a purchase price of 250 gives 10 / 100 * 250 = 25 in the
                // amount box, which is then written to the object.
                decPreisnachlP = decimal.Parse(this.tbPreisnachlProz.Text);

                this.tbPreisnachlBetrag.Value
                        = decPreisnachlP / 100 * this.tbEKPreis.Value;

                this.aktBestandteil.Preisnachlass
                    = this.tbPreisnachlBetrag.Value;
            }
            catch (FormatException)
            {
            }

            preisnachlassTextBoxUpdating = false;
        }
        #endregion

        private void tbEKPreis_TextChanged(object sender, EventArgs e)
        {
            // Skipped while loading. Otherwise a new purchase price keeps the discount amount and
            // recomputes only the percentage from it.
            if (aktBestandteil == null || isLoading)
                return;

            try
            {
                // The sender and event arguments are not used by the handler, so null is passed
                // for both.
                tbPreisnachlBetrag_TextChanged(null, null);
            }
            catch (FormatException)
            {
            }
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose, not from the finalizer
            // path.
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbBestandteil = new System.Windows.Forms.GroupBox();
            this.ucLieferant = new LieferantenModul.LieferantenPicker();
            this.tbBelegNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbVKPreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbEKPreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dateBeginn = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateEnde = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.tbBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laVKPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laBez = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laHerst = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laEKPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laBeginn = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laBeleg = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laEnde = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateVerkaufsdat = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laKaufdat = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laVerkaufdat = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateKaufdat = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.laAnschNK = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laPreisnachl = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbPreisnachlProz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbPreisnachlBetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbAnschNK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbBestandteil.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 297);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(814, 176);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dokumente";
            // 
            // gbBestandteil
            // 
            this.gbBestandteil.Controls.Add(this.ucLieferant);
            this.gbBestandteil.Controls.Add(this.tbBelegNr);
            this.gbBestandteil.Controls.Add(this.tbVKPreis);
            this.gbBestandteil.Controls.Add(this.tbEKPreis);
            this.gbBestandteil.Controls.Add(this.dateBeginn);
            this.gbBestandteil.Controls.Add(this.dateEnde);
            this.gbBestandteil.Controls.Add(this.tbBez);
            this.gbBestandteil.Controls.Add(this.laVKPreis);
            this.gbBestandteil.Controls.Add(this.laBez);
            this.gbBestandteil.Controls.Add(this.laHerst);
            this.gbBestandteil.Controls.Add(this.laEKPreis);
            this.gbBestandteil.Controls.Add(this.laBeginn);
            this.gbBestandteil.Controls.Add(this.laBeleg);
            this.gbBestandteil.Controls.Add(this.laEnde);
            this.gbBestandteil.Controls.Add(this.dateVerkaufsdat);
            this.gbBestandteil.Controls.Add(this.laKaufdat);
            this.gbBestandteil.Controls.Add(this.laVerkaufdat);
            this.gbBestandteil.Controls.Add(this.dateKaufdat);
            this.gbBestandteil.Controls.Add(this.laAnschNK);
            this.gbBestandteil.Controls.Add(this.laPreisnachl);
            this.gbBestandteil.Controls.Add(this.tbPreisnachlProz);
            this.gbBestandteil.Controls.Add(this.tbPreisnachlBetrag);
            this.gbBestandteil.Controls.Add(this.tbAnschNK);
            this.gbBestandteil.Controls.Add(this.label2);
            this.gbBestandteil.Controls.Add(this.label1);
            this.gbBestandteil.Controls.Add(this.label5);
            this.gbBestandteil.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBestandteil.Location = new System.Drawing.Point(0, 0);
            this.gbBestandteil.Name = "gbBestandteil";
            this.gbBestandteil.Size = new System.Drawing.Size(666, 288);
            this.gbBestandteil.TabIndex = 0;
            this.gbBestandteil.TabStop = false;
            this.gbBestandteil.Text = "Bestandteil";
            // 
            // ucLieferant
            // 
            this.ucLieferant.InStaffelpreiseRabatte = false;
            this.ucLieferant.Location = new System.Drawing.Point(174, 86);
            this.ucLieferant.Name = "ucLieferant";
            this.ucLieferant.Size = new System.Drawing.Size(296, 20);
            this.ucLieferant.TabIndex = 2;
            // 
            // tbBelegNr
            // 
            this.tbBelegNr.BackColor = System.Drawing.SystemColors.Window;
            this.tbBelegNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegNr.Location = new System.Drawing.Point(174, 54);
            this.tbBelegNr.Name = "tbBelegNr";
            this.tbBelegNr.Size = new System.Drawing.Size(104, 21);
            this.tbBelegNr.TabIndex = 1;
            // 
            // tbVKPreis
            // 
            this.tbVKPreis.BackColor = System.Drawing.SystemColors.Window;
            this.tbVKPreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVKPreis.Location = new System.Drawing.Point(382, 182);
            this.tbVKPreis.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbVKPreis.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbVKPreis.Name = "tbVKPreis";
            this.tbVKPreis.Size = new System.Drawing.Size(104, 21);
            this.tbVKPreis.TabIndex = 9;
            this.tbVKPreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbEKPreis
            // 
            this.tbEKPreis.BackColor = System.Drawing.SystemColors.Window;
            this.tbEKPreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEKPreis.Location = new System.Drawing.Point(174, 182);
            this.tbEKPreis.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbEKPreis.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbEKPreis.Name = "tbEKPreis";
            this.tbEKPreis.Size = new System.Drawing.Size(104, 21);
            this.tbEKPreis.TabIndex = 7;
            this.tbEKPreis.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbEKPreis.TextChanged += new System.EventHandler(this.tbEKPreis_TextChanged);
            // 
            // dateBeginn
            // 
            this.dateBeginn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBeginn.Location = new System.Drawing.Point(174, 150);
            this.dateBeginn.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBeginn.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBeginn.Name = "dateBeginn";
            this.dateBeginn.Size = new System.Drawing.Size(90, 24);
            this.dateBeginn.TabIndex = 5;
            // 
            // dateEnde
            // 
            this.dateEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateEnde.Location = new System.Drawing.Point(382, 150);
            this.dateEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEnde.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateEnde.Name = "dateEnde";
            this.dateEnde.Size = new System.Drawing.Size(87, 20);
            this.dateEnde.TabIndex = 6;
            // 
            // tbBez
            // 
            this.tbBez.BackColor = System.Drawing.SystemColors.Window;
            this.tbBez.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBez.Location = new System.Drawing.Point(174, 22);
            this.tbBez.Name = "tbBez";
            this.tbBez.Size = new System.Drawing.Size(296, 21);
            this.tbBez.TabIndex = 0;
            // 
            // laVKPreis
            // 
            this.laVKPreis.Location = new System.Drawing.Point(294, 182);
            this.laVKPreis.Name = "laVKPreis";
            this.laVKPreis.Size = new System.Drawing.Size(80, 17);
            this.laVKPreis.TabIndex = 8;
            this.laVKPreis.Text = "Verkaufspreis";
            this.laVKPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laBez
            // 
            this.laBez.Location = new System.Drawing.Point(16, 24);
            this.laBez.Name = "laBez";
            this.laBez.Size = new System.Drawing.Size(120, 16);
            this.laBez.TabIndex = 8;
            this.laBez.Text = "Bezeichnung";
            this.laBez.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laHerst
            // 
            this.laHerst.Location = new System.Drawing.Point(16, 88);
            this.laHerst.Name = "laHerst";
            this.laHerst.Size = new System.Drawing.Size(120, 17);
            this.laHerst.TabIndex = 7;
            this.laHerst.Text = "Lieferant";
            this.laHerst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laEKPreis
            // 
            this.laEKPreis.Location = new System.Drawing.Point(16, 184);
            this.laEKPreis.Name = "laEKPreis";
            this.laEKPreis.Size = new System.Drawing.Size(120, 17);
            this.laEKPreis.TabIndex = 9;
            this.laEKPreis.Text = "Einkaufspreis";
            this.laEKPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laBeginn
            // 
            this.laBeginn.Location = new System.Drawing.Point(16, 152);
            this.laBeginn.Name = "laBeginn";
            this.laBeginn.Size = new System.Drawing.Size(120, 18);
            this.laBeginn.TabIndex = 2;
            this.laBeginn.Text = "Baubeginn";
            this.laBeginn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laBeleg
            // 
            this.laBeleg.Location = new System.Drawing.Point(16, 56);
            this.laBeleg.Name = "laBeleg";
            this.laBeleg.Size = new System.Drawing.Size(120, 16);
            this.laBeleg.TabIndex = 0;
            this.laBeleg.Text = "Belegnummer";
            this.laBeleg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laEnde
            // 
            this.laEnde.Location = new System.Drawing.Point(294, 150);
            this.laEnde.Name = "laEnde";
            this.laEnde.Size = new System.Drawing.Size(80, 18);
            this.laEnde.TabIndex = 1;
            this.laEnde.Text = "Bauende";
            this.laEnde.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateVerkaufsdat
            // 
            this.dateVerkaufsdat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVerkaufsdat.Location = new System.Drawing.Point(382, 118);
            this.dateVerkaufsdat.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVerkaufsdat.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVerkaufsdat.Name = "dateVerkaufsdat";
            this.dateVerkaufsdat.Size = new System.Drawing.Size(87, 20);
            this.dateVerkaufsdat.TabIndex = 4;
            // 
            // laKaufdat
            // 
            this.laKaufdat.Location = new System.Drawing.Point(16, 120);
            this.laKaufdat.Name = "laKaufdat";
            this.laKaufdat.Size = new System.Drawing.Size(120, 16);
            this.laKaufdat.TabIndex = 4;
            this.laKaufdat.Text = "Kaufdatum";
            this.laKaufdat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laVerkaufdat
            // 
            this.laVerkaufdat.Location = new System.Drawing.Point(294, 118);
            this.laVerkaufdat.Name = "laVerkaufdat";
            this.laVerkaufdat.Size = new System.Drawing.Size(80, 17);
            this.laVerkaufdat.TabIndex = 3;
            this.laVerkaufdat.Text = "Verkaufsdatum";
            this.laVerkaufdat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateKaufdat
            // 
            this.dateKaufdat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateKaufdat.Location = new System.Drawing.Point(174, 118);
            this.dateKaufdat.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateKaufdat.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateKaufdat.Name = "dateKaufdat";
            this.dateKaufdat.Size = new System.Drawing.Size(90, 24);
            this.dateKaufdat.TabIndex = 3;
            // 
            // laAnschNK
            // 
            this.laAnschNK.Location = new System.Drawing.Point(16, 214);
            this.laAnschNK.Name = "laAnschNK";
            this.laAnschNK.Size = new System.Drawing.Size(144, 17);
            this.laAnschNK.TabIndex = 6;
            this.laAnschNK.Text = "Anschaffungsnebenkosten";
            this.laAnschNK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laPreisnachl
            // 
            this.laPreisnachl.Location = new System.Drawing.Point(16, 248);
            this.laPreisnachl.Name = "laPreisnachl";
            this.laPreisnachl.Size = new System.Drawing.Size(120, 18);
            this.laPreisnachl.TabIndex = 5;
            this.laPreisnachl.Text = "Preisnachlass";
            this.laPreisnachl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPreisnachlProz
            // 
            this.tbPreisnachlProz.BackColor = System.Drawing.SystemColors.Window;
            this.tbPreisnachlProz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPreisnachlProz.Location = new System.Drawing.Point(310, 246);
            this.tbPreisnachlProz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbPreisnachlProz.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbPreisnachlProz.Name = "tbPreisnachlProz";
            this.tbPreisnachlProz.Size = new System.Drawing.Size(48, 21);
            this.tbPreisnachlProz.TabIndex = 13;
            this.tbPreisnachlProz.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbPreisnachlProz.TextChanged += new System.EventHandler(this.tbPreisnachlProz_TextChanged);
            // 
            // tbPreisnachlBetrag
            // 
            this.tbPreisnachlBetrag.BackColor = System.Drawing.SystemColors.Window;
            this.tbPreisnachlBetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbPreisnachlBetrag.Location = new System.Drawing.Point(174, 246);
            this.tbPreisnachlBetrag.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbPreisnachlBetrag.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbPreisnachlBetrag.Name = "tbPreisnachlBetrag";
            this.tbPreisnachlBetrag.Size = new System.Drawing.Size(104, 21);
            this.tbPreisnachlBetrag.TabIndex = 11;
            this.tbPreisnachlBetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbPreisnachlBetrag.TextChanged += new System.EventHandler(this.tbPreisnachlBetrag_TextChanged);
            // 
            // tbAnschNK
            // 
            this.tbAnschNK.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnschNK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnschNK.Location = new System.Drawing.Point(174, 214);
            this.tbAnschNK.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAnschNK.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbAnschNK.Name = "tbAnschNK";
            this.tbAnschNK.Size = new System.Drawing.Size(104, 21);
            this.tbAnschNK.TabIndex = 10;
            this.tbAnschNK.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(358, 246);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 16);
            this.label2.TabIndex = 14;
            this.label2.Text = "%";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(286, 246);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 23);
            this.label1.TabIndex = 12;
            this.label1.Text = "=";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(294, 246);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(16, 23);
            this.label5.TabIndex = 30;
            this.label5.Text = "=";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BestandTeileForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(666, 335);
            this.Controls.Add(this.gbBestandteil);
            this.MaximumSize = new System.Drawing.Size(1012, 715);
            this.Name = "BestandTeileForm";
            this.Text = "Bestandteil";
            this.Controls.SetChildIndex(this.gbBestandteil, 0);
            this.gbBestandteil.ResumeLayout(false);
            this.gbBestandteil.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
