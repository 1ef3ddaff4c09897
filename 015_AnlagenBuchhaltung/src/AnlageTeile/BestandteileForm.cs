/*
 * Provides the dialog for entering, showing and editing one AnlageTeil. The constructor builds the
 * controls, copies the part's values into them with MaskenLaden and makes them editable with
 * Bearbeiten. When the dialog closes with OK, Speichern writes the values back and saves the part,
 * and a failed save keeps the dialog open. The discount can be typed as an amount or as a percent
 * of the purchase price: two TextChanged handlers keep the two fields in step, and the flag
 * preisnachlassTextBoxUpdating stops them from triggering each other.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;

namespace AnlagenBuchhaltung.AnlageTeile
{
    /// <summary>
    /// ist die Form um Bestandteile einzugeben bzw. die Daten anzuzeigen
    /// und gegebenenfalls zu ändern
    /// </summary>
    public class BestandTeileForm : ZephirDialog
    {
        /// <summary>
        /// The part being edited; its values are copied into the controls and written back to it on
        /// save, and it is passed in by the caller and returned through the Bestandteil property.
        /// </summary>
        AnlageTeil aktBestandteil;
        /// <summary>
        /// Only stored and returned through Inserting; nothing shown in this class reads it.
        /// </summary>
        bool inserting;
        /// <summary>
        /// Used by MaskenLaden to fetch the database date as the default purchase date.
        /// </summary>
        DB_Connection dbConn;
        /// <summary>
        /// True while MaskenLaden fills the controls, so tbEKPreis_TextChanged does not recompute
        /// the discount from a discount field that has not been loaded yet.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Set while one discount handler writes into the other discount field; that write fires
        /// the other field's TextChanged, which then returns at once instead of writing back.
        /// </summary>
        private bool preisnachlassTextBoxUpdating = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbBestandteil;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPreisnachlProz;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegNr;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPreisnachlBetrag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbVKPreis;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEKPreis;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAnschNK;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBeginn;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVerkaufsdat;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateEnde;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateKaufdat;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBez;
        private WindowsControlLibrary.BaseControls.ZephirLabel laVerkaufdat;
        private WindowsControlLibrary.BaseControls.ZephirLabel laVKPreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBez;
        private WindowsControlLibrary.BaseControls.ZephirLabel laHerst;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAnschNK;
        private WindowsControlLibrary.BaseControls.ZephirLabel laPreisnachl;
        private WindowsControlLibrary.BaseControls.ZephirLabel laKaufdat;
        private WindowsControlLibrary.BaseControls.ZephirLabel laEKPreis;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBeginn;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBeleg;
        private WindowsControlLibrary.BaseControls.ZephirLabel laEnde;
        private LieferantenPicker ucLieferant;

        /// <summary>
        /// InitializeComponent must run first because MaskenLaden and Bearbeiten use the controls
        /// it creates.
        /// </summary>
        public BestandTeileForm(AnlageTeil bestandteil)
        {
            InitializeComponent();
            Text = "Zugang"; gbBestandteil.Text = this.Text;

            aktBestandteil = bestandteil;
            dbConn = User.Current.Datenbankverbindung;
            MaskenLaden();
            Bearbeiten();
            ucLieferant.Typ = LieferantenTyp.Lieferant;
        }

        public bool Inserting
        {
            get { return inserting; }
            set { inserting = value; }
        }

        public AnlageTeil Bestandteil
        {
            get { return aktBestandteil; }
        }

        public void MaskenLaden()
        {
            isLoading = true;
            if (aktBestandteil != null)
            {
                this.tbBez.Text = aktBestandteil.Bezeichnung;
                this.tbEKPreis.Value = aktBestandteil.Einkaufspreis;
                this.tbVKPreis.Value = aktBestandteil.Verkaufspreis;
                this.tbAnschNK.Value = aktBestandteil.Anschaffungsnebenkosten;
                ucLieferant.Lieferant = aktBestandteil.Lieferant;

                // A part without a purchase date gets the database server's current date, with the
                // time cut off.
                if (aktBestandteil.DateKaufdatum != null)
                    dateKaufdat.ZephirValue = aktBestandteil.DateKaufdatum;
                else
                    dateKaufdat.ZephirValue = (ZephirDate)dbConn.GetDate().Date;

                // A stored date of 1 January year 1 is shown as an empty picker, and the same
                // applies to Bauende below.
                dateBeginn.ZephirValue = (aktBestandteil.DateBaubeginn != null
                                          && aktBestandteil.DateBaubeginn.Date == new DateTime(1, 1, 1))
                    ? null
                    : aktBestandteil.DateBaubeginn;

                dateEnde.ZephirValue = (aktBestandteil.DateBauende != null
                                        && aktBestandteil.DateBauende.Date == new DateTime(1, 1, 1))
                    ? null
                    : aktBestandteil.DateBauende;

                // With no sale date stored, the picker keeps whatever value it already has.
                if (aktBestandteil.DateVerkaufsdatum != null)
                    dateVerkaufsdat.ZephirValue = aktBestandteil.DateVerkaufsdatum;

                this.tbBelegNr.Text = aktBestandteil.BelegNr;

                // Setting the amount fires tbPreisnachlBetrag_TextChanged, which fills the percent
                // field from the purchase price loaded above.
                this.tbPreisnachlBetrag.Value = aktBestandteil.Preisnachlass;
                this.tbBelegNr.Focus();
            }
            isLoading = false;
        }

        /// <summary>
        /// If QueryEditmode returns true, the fields are loaded again after the controls have been
        /// made editable.
        /// </summary>
        public void Bearbeiten()
        {
            tbBelegNr.Focus();
            ZephirDialogHelper.SetEditable(this, true);

            if (aktBestandteil.QueryEditmode())
                MaskenLaden();
        }

        /// <summary>
        /// Returns false without changing the part when there is no part or a control in
        /// gbBestandteil fails validation. An ApplicationException thrown while the values are set
        /// or saved is shown to the user and also returns false.
        /// </summary>
        protected bool Speichern()
        {
            if (aktBestandteil == null
                || !ZephirDialogHelper.ValidateAllControls(gbBestandteil))
                    return false;

            try
            {
                aktBestandteil.Bezeichnung = this.tbBez.Text;
                aktBestandteil.Einkaufspreis = this.tbEKPreis.Value;
                aktBestandteil.Anschaffungsnebenkosten = this.tbAnschNK.Value;
                aktBestandteil.Verkaufspreis = this.tbVKPreis.Value;
                aktBestandteil.Preisnachlass = this.tbPreisnachlBetrag.Value;
                aktBestandteil.Lieferant = ucLieferant.Lieferant;

                // Setzen Kaufdatum & Verkaufsdatum
                aktBestandteil.DateKaufdatum = dateKaufdat.ZephirValue;
                // An empty sale-date picker leaves the stored sale date unchanged instead of
                // clearing it.
                if (dateVerkaufsdat.ZephirValue != null)
                    aktBestandteil.DateVerkaufsdatum = dateVerkaufsdat.ZephirValue;

                aktBestandteil.DateBaubeginn = dateBeginn.ZephirValue;
                aktBestandteil.DateBauende = dateEnde.ZephirValue;
                aktBestandteil.BelegNr = this.tbBelegNr.Text;

                aktBestandteil.AkVeränderung = AkVeränderung.Bestandteil;
                aktBestandteil.Save();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
                return false;
            }
            return true;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // A failed save cancels the close and resets DialogResult, so the dialog stays open
            // with the user's input. The early return also skips LeaveEditmode.
            if (DialogResult == DialogResult.OK && !Speichern())
            {
                DialogResult = DialogResult.Cancel;
                e.Cancel = true;
                return;
            }

            // New parts skip LeaveEditmode.
            if (aktBestandteil != null && !aktBestandteil.IsNew)
                aktBestandteil.LeaveEditmode();
        }

        /// <summary>
        /// Setzt das Preisnachlass-Feld für den prozentualen Nachlass.
        /// </summary>
        private void tbPreisnachlBetrag_TextChanged(object sender, EventArgs e)
        {
            // Derives the percent from the amount and the purchase price. Example: purchase price
            // 200 and amount 50 give 100 * 50 / 200 = 25 %. A purchase price of 0 shows 100 %
            // instead of dividing by zero.
            if (aktBestandteil == null || preisnachlassTextBoxUpdating)
                return;
            try
            {
                preisnachlassTextBoxUpdating = true;
                // Versuchen, den Text in einen Dezimalwert umzuwandeln.
                decimal wert = decimal.Parse(this.tbPreisnachlBetrag.Text);
                if (this.tbEKPreis.Value == 0)
                    this.tbPreisnachlProz.Value = 100;
                else
                    this.tbPreisnachlProz.Value = 100 * wert / this.tbEKPreis.Value;
                aktBestandteil.Preisnachlass = this.tbPreisnachlBetrag.Value;
            }
            catch (FormatException)
            {
                // Der Text enthält keinen Dezimalwert.
            }
            // The flag is reset after the catch, so text that cannot be parsed does not leave the
            // other handler blocked.
            preisnachlassTextBoxUpdating = false;
        }

        /// <summary>
        /// Derives the amount from the percent. Example: 10 % of a purchase price of 200 gives 10 /
        /// 100 * 200 = 20. Writing the amount fires its handler, which returns at once because the
        /// flag is set.
        /// </summary>
        private void tbPreisnachlProz_TextChanged(object sender, EventArgs e)
        {
            if (aktBestandteil == null || preisnachlassTextBoxUpdating)
                return;
            try
            {
                preisnachlassTextBoxUpdating = true;
                // Versuchen, den Text in einen Dezimalwert umzuwandeln.
                decimal wert = decimal.Parse(this.tbPreisnachlProz.Text);
                this.tbPreisnachlBetrag.Value = wert / 100 * this.tbEKPreis.Value;
                aktBestandteil.Preisnachlass = this.tbPreisnachlBetrag.Value;
            }
            catch (FormatException)
            {
                // Der Text enthält keinen Dezimalwert.
            }
            preisnachlassTextBoxUpdating = false;
        }

        /// <summary>
        /// A new purchase price keeps the amount and recomputes the percent by running the amount
        /// handler directly with null arguments.
        /// </summary>
        private void tbEKPreis_TextChanged(object sender, EventArgs e)
        {
            if (aktBestandteil == null || isLoading)
                return;
            try
            {
                tbPreisnachlBetrag_TextChanged((null), (null));
            }
            catch (FormatException)
            {
                // Der Text enthält keinen Dezimalwert.
            }
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Disposes the container of components created by the designer, then lets the base dialog
        /// dispose itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form-Designer generated code
        /// <summary>
        /// Creates and lays out the controls inside gbBestandteil and wires TextChanged of
        /// tbEKPreis, tbPreisnachlProz and tbPreisnachlBetrag to the handlers above. The button
        /// panel and its buttons come from the base dialog and are only positioned here.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbBestandteil = new System.Windows.Forms.GroupBox();
            this.ucLieferant = new WaWi.Geschäftspartner.LieferantenPicker();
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
            this.buttonPanel.SuspendLayout();
            this.gbBestandteil.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(580, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(492, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 295);
            this.buttonPanel.Size = new System.Drawing.Size(666, 40);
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
            this.ucLieferant.Size = new System.Drawing.Size(328, 21);
            this.ucLieferant.TabIndex = 2;
            // 
            // tbBelegNr
            // 
            this.tbBelegNr.BackColor = System.Drawing.SystemColors.Window;
            this.tbBelegNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBelegNr.Location = new System.Drawing.Point(174, 54);
            this.tbBelegNr.MaxLength = 32767;
            this.tbBelegNr.Name = "tbBelegNr";
            this.tbBelegNr.Size = new System.Drawing.Size(104, 21);
            this.tbBelegNr.TabIndex = 1;
            // 
            // tbVKPreis
            // 
            this.tbVKPreis.BackColor = System.Drawing.SystemColors.Window;
            this.tbVKPreis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVKPreis.Location = new System.Drawing.Point(398, 182);
            this.tbVKPreis.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbVKPreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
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
            1316134911,
            2328,
            0,
            0});
            this.tbEKPreis.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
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
            this.dateBeginn.Size = new System.Drawing.Size(88, 21);
            this.dateBeginn.TabIndex = 5;
            this.dateBeginn.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateBeginn.Uhrzeitmöglich = false;
            // 
            // dateEnde
            // 
            this.dateEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateEnde.Location = new System.Drawing.Point(414, 150);
            this.dateEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEnde.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateEnde.Name = "dateEnde";
            this.dateEnde.Size = new System.Drawing.Size(88, 21);
            this.dateEnde.TabIndex = 6;
            this.dateEnde.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateEnde.Uhrzeitmöglich = false;
            // 
            // tbBez
            // 
            this.tbBez.BackColor = System.Drawing.SystemColors.Window;
            this.tbBez.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBez.Location = new System.Drawing.Point(174, 22);
            this.tbBez.MaxLength = 32767;
            this.tbBez.Name = "tbBez";
            this.tbBez.Size = new System.Drawing.Size(328, 21);
            this.tbBez.TabIndex = 0;
            // 
            // laVKPreis
            // 
            this.laVKPreis.Location = new System.Drawing.Point(294, 182);
            this.laVKPreis.Name = "laVKPreis";
            this.laVKPreis.Size = new System.Drawing.Size(98, 17);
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
            this.laEnde.Size = new System.Drawing.Size(98, 18);
            this.laEnde.TabIndex = 1;
            this.laEnde.Text = "Bauende";
            this.laEnde.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateVerkaufsdat
            // 
            this.dateVerkaufsdat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVerkaufsdat.Location = new System.Drawing.Point(414, 118);
            this.dateVerkaufsdat.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVerkaufsdat.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVerkaufsdat.Name = "dateVerkaufsdat";
            this.dateVerkaufsdat.Size = new System.Drawing.Size(88, 21);
            this.dateVerkaufsdat.TabIndex = 4;
            this.dateVerkaufsdat.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateVerkaufsdat.Uhrzeitmöglich = false;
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
            this.laVerkaufdat.Size = new System.Drawing.Size(98, 17);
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
            this.dateKaufdat.Size = new System.Drawing.Size(88, 21);
            this.dateKaufdat.TabIndex = 3;
            this.dateKaufdat.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateKaufdat.Uhrzeitmöglich = false;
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
            this.tbPreisnachlProz.Location = new System.Drawing.Point(298, 246);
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
            1316134911,
            2328,
            0,
            0});
            this.tbPreisnachlBetrag.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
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
            1316134911,
            2328,
            0,
            0});
            this.tbAnschNK.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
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
            this.label2.Location = new System.Drawing.Point(349, 248);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 16);
            this.label2.TabIndex = 14;
            this.label2.Text = "%";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(281, 246);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 23);
            this.label1.TabIndex = 12;
            this.label1.Text = "=";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BestandTeileForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(666, 335);
            this.Controls.Add(this.gbBestandteil);
            this.MaximumSize = new System.Drawing.Size(1012, 715);
            this.Name = "BestandTeileForm";
            this.Text = "Bestandteil";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbBestandteil, 0);
            this.buttonPanel.ResumeLayout(false);
            this.gbBestandteil.ResumeLayout(false);
            this.gbBestandteil.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
