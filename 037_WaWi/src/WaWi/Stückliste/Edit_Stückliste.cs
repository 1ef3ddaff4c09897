/*
 * Dialog for editing one position of a bill of materials. The constructor copies the position's
 * values into the controls. The Validating handlers keep quantity, unit price, discount and total
 * consistent with each other through the calculation helpers on Stückliste. The "Stückliste
 * Editieren" button opens the underlying bill of materials in Edit_Form and reloads its prices
 * from the database. OK writes the edited values back into the same StücklistenPosition object
 * that the caller passed in.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.ZephirEinrichtung;

namespace  WaWi.Stückliste
{
	/// <summary>
	/// Zusammenfassung für Edit_Stueckliste.
	/// </summary>
	public class Edit_Stückliste : Form
	{
        private System.ComponentModel.IContainer components;
        private ZephirLabel label25;
        private ZephirLabel label23;
        private ZephirLabel label22;
		private ZephirLabel label8;
		private ZephirLabel label7;
		private ZephirLabel Rabatt;
		private ZephirLabel label6;
		private ZephirLabel label4;
		private ZephirLabel label3;
		private ZephirLabel label2;
		private System.Windows.Forms.Button buOK;
        private ZephirLabel label9;
        private EditableComboBox cobEinheit;
        /// <summary>
        /// These input controls are public, so the caller can read or preset them around
        /// ShowDialog.
        /// </summary>
        public ZephirTextBox ztbStücklnummer;
        public ZephirTextBox ztbBezeichnung;
        public DecimalTextBox dtbEinkaufspreis;
        public DecimalTextBox dtbMenge;
        public DecimalTextBox dtbRabatt;
        public DecimalTextBox dtbGesamtpreis;
        public DecimalTextBox dtbEinzelpreis;
        private ZephirLabel label1;
        private Button buEditieren;
        private Button buAbbrechen;
        private ErrorProvider errorProvider1;


        /// <summary>
        /// Position being edited. buOK_Click and buEditieren_Click write into it directly, so the
        /// caller sees the changes through its own reference.
        /// </summary>
        private StücklistenPosition stklstpos;

        private WindowsControlLibrary.Benutzerverwaltung.User user;
        private DB_Connection        dbConn;

        /// <summary>
        /// Set only after Edit_Form returns OK. The caller can check it to learn that the
        /// underlying bill of materials was saved, even if this dialog itself is then cancelled.
        /// </summary>
        public bool bEditiert;

		
		public Edit_Stückliste(WindowsControlLibrary.Benutzerverwaltung.User User,StücklistenPosition Stklstpos)
		{
			InitializeComponent();
            // With no current user, the method returns early: the controls keep their designer
            // values and nothing is loaded.
            if ( WindowsControlLibrary.Benutzerverwaltung.User.Current == null ) return;

            user = User;

            // Uses the currency code (WKZ) when it is not empty and otherwise the short name. The
            // same rule fills all three currency labels.
            label25.Text = ( user.Mandant.Währung.WKZ != "" ) ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            label23.Text = ( user.Mandant.Währung.WKZ != "" ) ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
            label9.Text = ( user.Mandant.Währung.WKZ != "" ) ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;

            stklstpos = Stklstpos;
            dbConn = user.Datenbankverbindung;
            this.cobEinheit.SetContent("Einheit",dbConn,"Einheit","EinheitID","aBez");
            ZephirEinrichtung eeinrichtung = ZephirEinrichtung.GetEinrichtung();
            // Builds a numeric format from the configured decimal places, for example 2 gives
            // "N2". The discount field keeps its designer format "F3".
            string currencyFormat = "N" + eeinrichtung.WährungsangabenNKS.ToString();
            this.dtbMenge.Format        = "N" + eeinrichtung.MengenangabenNKS.ToString();
            this.dtbEinkaufspreis.Format      =  currencyFormat;
            this.dtbEinzelpreis.Format =  currencyFormat;
            this.dtbGesamtpreis.Format =  currencyFormat;

			this.ztbStücklnummer.Text     = this.stklstpos.Artikelnummer;
            
            this.ztbBezeichnung.Text      = this.stklstpos.Bezeichnung;
            this.dtbEinzelpreis.Value     = this.stklstpos.Einzelpreis;
			this.dtbGesamtpreis.Value     = this.stklstpos.Gesamtpreis;
            this.dtbEinkaufspreis.Value   = this.stklstpos.EkPreis;

            this.dtbMenge.Value           = this.stklstpos.Menge;
            this.dtbRabatt.Value          = this.stklstpos.Rabatt;
            // The Tag acts as a "discount typed by user" flag. It is cleared after Value is set,
            // so a TextChanged raised by that assignment does not trigger a recalculation in
            // dtbRabatt_Validating.
            this.dtbRabatt.Tag            = false;
			this.cobEinheit.Text          = this.stklstpos.Einheit;
            this.cobEinheit.SelectionLength = 0;
        }

        /// <summary>
        /// Recomputes the total from unit price, quantity and discount. When BFull is true, it then
        /// derives unit price and discount back from that total.
        /// </summary>
        private void gPreisBerechnung(bool BFull)
		{
            this.dtbGesamtpreis.Value = Stückliste.sCalcGsPreis(this.dtbEinzelpreis.Value,1,this.dtbMenge.Value,this.dtbRabatt.Value);

			if ( BFull )
			{
                ValidateEzPreis_Rabatt();
			}
		}

        /// <summary>
        /// With quantity 0, the total becomes 0 and the discount stays 0. Otherwise
        /// sRecalcEzPr_Rabatt returns the unit price and writes the discount through the ref
        /// argument.
        /// </summary>
        private void ValidateEzPreis_Rabatt()
        {
            decimal Rabatt = 0.0M;
            if (this.dtbMenge.Value == 0.0M)
            {
                this.dtbGesamtpreis.Value = 0.0M;
            }
            else
            {
                this.dtbEinzelpreis.Value = Stückliste.sRecalcEzPr_Rabatt(this.dtbEinzelpreis.Value, 1, this.dtbGesamtpreis.Value, this.dtbMenge.Value, ref Rabatt);
            }

            this.dtbRabatt.Value = Rabatt;
            this.dtbRabatt.Tag = false;
        }


        private void buEditieren_Click(object sender, EventArgs e)
        {
            // Only when QueryEditmode returns true is the bill of materials loaded before the
            // editor opens. On false, Edit_Form still opens, but without Load.
            Stückliste stl = Stückliste.Find_Org_Stüli(user, stklstpos.ArtikelID, stklstpos.Artikelnummer);
            try
            {
                if (stl.QueryEditmode()) stl.Load();
            }
            catch (EditmodeFailedException ef)
            {
                // The exception names the user who already holds the edit lock; the method aborts
                // without opening the editor.
                MessageBox.Show(this,Sprachtools.Translate("Die Stückliste '{0}' wird bereits vom Benutzer '{1}' bearbeitet.",stl.SL_Nummer,ef.User.Username),Sprachtools.Translate(" Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                return;
            }

            using(Edit_Form stueckdlg = new Edit_Form(user,stl,false))
            {
                if ( stueckdlg.ShowDialog(this) == DialogResult.OK )
                {
                    this.bEditiert       = true;
                    // Once the bill of materials has been saved, the cancel button is disabled.
                    buAbbrechen.Enabled    = false;

                    // Rereads net price, purchase price and name of the saved bill of materials by
                    // its id.
                    DataReaderEx dri = this.dbConn.getResultReaderEx("SELECT fpEKpreis,fpNetto,aBezeichnung FROM stuecklisten WHERE StuecklistenID=" + stl.SL_ID.ToString());
                    while ( dri.Read() )
                    {
                        this.stklstpos.Einzelpreis  = dri.GetDecimal("fpNetto");
                        this.stklstpos.EkPreis      = dri.GetDecimal("fpEKpreis");
                        // The name from the bill of materials is used only when the user left the
                        // name field empty.
                        if ( this.ztbBezeichnung.Text == "" ) this.ztbBezeichnung.Text = dri.GetString("aBezeichnung");
                    }
                    dri.Close();

                    this.dtbEinzelpreis.Value    = this.stklstpos.Einzelpreis;
                    this.dtbEinkaufspreis.Value  = this.stklstpos.EkPreis;
                    // The total is recomputed here without sCalcGsPreis. Example: unit price 10,
                    // quantity 5, discount 10 gives 50 − 0.5 × 10 = 45, rounded to 2 places.
                    decimal Gewinn = this.stklstpos.Einzelpreis * this.dtbMenge.Value;

                    if ( this.dtbRabatt.Value == 0.0M )
                        this.dtbGesamtpreis.Value = Gewinn;
                    else
                        this.dtbGesamtpreis.Value = FMath.Round(Gewinn - (Gewinn / 100) * this.dtbRabatt.Value,2);
                }
            }
        }

        /// <summary>
        /// Copies back only quantity, unit price, total, discount and name. The button's
        /// DialogResult OK closes the form afterwards.
        /// </summary>
        private void buOK_Click(object sender, System.EventArgs e)
		{
            if ( this.dtbMenge.Value != this.stklstpos.Menge )                   this.stklstpos.Menge       = this.dtbMenge.Value;
            if ( this.dtbEinzelpreis.Value != this.stklstpos.Einzelpreis )       this.stklstpos.Einzelpreis = this.dtbEinzelpreis.Value;
            if ( this.dtbGesamtpreis.Value != this.stklstpos.Gesamtpreis )       this.stklstpos.Gesamtpreis = this.dtbGesamtpreis.Value;
            if ( this.dtbRabatt.Value != this.stklstpos.Rabatt )                 this.stklstpos.Rabatt = this.dtbRabatt.Value;
            if ( this.ztbBezeichnung.Text != this.stklstpos.Bezeichnung ) this.stklstpos.Bezeichnung = this.ztbBezeichnung.Text;
        }

        /// <summary>
        /// An edited total is taken as given, and unit price and discount are derived from it.
        /// </summary>
        private void dtbGesamtpreis_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
            ValidateEzPreis_Rabatt();
        }

        private void dtbRabatt_TextChanged(object sender, System.EventArgs e)
        {
            // Any text change marks the discount as edited, including changes made by code.
            this.dtbRabatt.Tag = true;
        }

        private void dtbRabatt_Validating(object sender, CancelEventArgs e)
        {
            // Skips the recalculation unless the discount text changed since the last reset.
            if ( ! (bool) this.dtbRabatt.Tag ) return;

            try
            {
                gPreisBerechnung(false);
                // First rebuilds the total from the new discount, then recomputes the discount
                // from that total so it matches the rounded figures. Any exception cancels
                // validation and keeps focus in the field.
                this.dtbRabatt.Value = Stückliste.sCalcRabatt(this.dtbEinzelpreis.Value,1,this.dtbGesamtpreis.Value,this.dtbMenge.Value);
                this.dtbRabatt.Tag = false;
            }
            catch(Exception)
            {
                e.Cancel = true;
            }
        }

		private void tbEinzelpreis_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A zero unit price is filled in from the total. With quantity 0, or with a discount
			// of exactly 100, it stays 0.
			if ( this.dtbEinzelpreis.Value == 0.0M )
			{
                decimal newEzpreis = 0.0M;

                if(this.dtbMenge.Value != 0.0M)
				{
                    if ( this.dtbRabatt.Value == 0.0M )
                    {
                        newEzpreis = this.dtbGesamtpreis.Value / this.dtbMenge.Value;
                    }
                    else
                    {
                        // Example: total 95, discount 5, quantity 10 gives 95 / 0.95 / 10 = 10,
                        // and the result is then rounded.
                        if ( this.dtbRabatt.Value != 100.0M )
                            newEzpreis = this.dtbGesamtpreis.Value / (1.0M - (this.dtbRabatt.Value / 100))/ this.dtbMenge.Value;
                    }
				}
                this.dtbEinzelpreis.Value = FMath.Round_1c(newEzpreis);
            }

			else
			{
                // A non-zero unit price drives the total instead.
                this.dtbGesamtpreis.Value = Stückliste.sCalcGsPreis(this.dtbEinzelpreis.Value,1,this.dtbMenge.Value,this.dtbRabatt.Value);
            }

			// Runs in both branches to bring unit price and discount into line with the total.
			ValidateEzPreis_Rabatt();
		}

		private void tbMenge_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{	
            // A changed quantity triggers the full recalculation: the total first, then unit price
            // and discount.
            gPreisBerechnung(true);
		}

		/// <summary>
		/// Disposes the designer container, which holds the ErrorProvider, before the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		 #region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Edit_Stückliste));
			this.ztbStücklnummer = new ZephirTextBox();
			this.ztbBezeichnung = new ZephirTextBox();
			this.dtbEinkaufspreis = new DecimalTextBox();
			this.label25 = new ZephirLabel();
			this.label23 = new ZephirLabel();
			this.label22 = new ZephirLabel();
			this.dtbMenge = new DecimalTextBox();
			this.dtbRabatt = new DecimalTextBox();
			this.dtbGesamtpreis = new DecimalTextBox();
			this.dtbEinzelpreis = new DecimalTextBox();
			this.label8 = new ZephirLabel();
			this.label7 = new ZephirLabel();
			this.Rabatt = new ZephirLabel();
			this.label6 = new ZephirLabel();
			this.label4 = new ZephirLabel();
			this.label3 = new ZephirLabel();
			this.label2 = new ZephirLabel();
			this.label9 = new ZephirLabel();
			this.cobEinheit = new EditableComboBox();
			this.label1 = new ZephirLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buEditieren = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// ztbStücklnummer
			// 
			this.ztbStücklnummer.BackColor = System.Drawing.Color.Beige;
			this.ztbStücklnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbStücklnummer.Location = new System.Drawing.Point(72, 8);
			this.ztbStücklnummer.Name = "ztbStücklnummer";
			this.ztbStücklnummer.Protected = true;
			this.ztbStücklnummer.ReadOnly = true;
			this.ztbStücklnummer.Size = new System.Drawing.Size(104, 21);
			this.ztbStücklnummer.TabIndex = 69;
			this.ztbStücklnummer.TabStop = false;
			// 
			// ztbBezeichnung
			// 
			this.ztbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.ztbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbBezeichnung.Location = new System.Drawing.Point(272, 8);
			this.ztbBezeichnung.Name = "ztbBezeichnung";
			this.ztbBezeichnung.Size = new System.Drawing.Size(320, 21);
			this.ztbBezeichnung.TabIndex = 8;
			// 
			// dtbEinkaufspreis
			// 
			this.dtbEinkaufspreis.BackColor = System.Drawing.Color.Beige;
			this.dtbEinkaufspreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbEinkaufspreis.Format = "F2";
			this.dtbEinkaufspreis.Location = new System.Drawing.Point(272, 80);
			this.dtbEinkaufspreis.MaxValue = 9999999999999M;
			this.dtbEinkaufspreis.MinValue = -9999999999999M;
			this.dtbEinkaufspreis.Name = "dtbEinkaufspreis";
			this.dtbEinkaufspreis.Protected = true;
			this.dtbEinkaufspreis.ReadOnly = true;
			this.dtbEinkaufspreis.Size = new System.Drawing.Size(104, 21);
			this.dtbEinkaufspreis.TabIndex = 82;
			this.dtbEinkaufspreis.TabStop = false;
			this.dtbEinkaufspreis.Value = 0.00M;
			// 
			// label25
			// 
			this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label25.Location = new System.Drawing.Point(376, 80);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(32, 19);
			this.label25.TabIndex = 124;
			this.label25.Text = "?";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label23
			// 
			this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label23.Location = new System.Drawing.Point(376, 56);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(36, 19);
			this.label23.TabIndex = 122;
			this.label23.Text = "?";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(592, 56);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(16, 20);
			this.label22.TabIndex = 121;
			this.label22.Text = "%";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbMenge
			// 
			this.dtbMenge.BackColor = System.Drawing.SystemColors.Window;
			this.dtbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMenge.Format = "N0";
			this.dtbMenge.Location = new System.Drawing.Point(72, 56);
			this.dtbMenge.MaxValue = 9999999999M;
			this.dtbMenge.MinValue = -9999999999M;
			this.dtbMenge.Name = "dtbMenge";
			this.dtbMenge.Size = new System.Drawing.Size(104, 21);
			this.dtbMenge.TabIndex = 0;
			this.dtbMenge.Value = 0M;
			this.dtbMenge.Validating += new System.ComponentModel.CancelEventHandler(this.tbMenge_Validating);
			// 
			// dtbRabatt
			// 
			this.dtbRabatt.BackColor = System.Drawing.SystemColors.Window;
			this.dtbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbRabatt.Format = "F3";
			this.dtbRabatt.Location = new System.Drawing.Point(488, 56);
			this.dtbRabatt.MaxValue = 100M;
			this.dtbRabatt.MinValue = -1000M;
			this.dtbRabatt.Name = "dtbRabatt";
			this.dtbRabatt.Size = new System.Drawing.Size(104, 21);
			this.dtbRabatt.TabIndex = 2;
			this.dtbRabatt.Value = 0.000M;
			this.dtbRabatt.TextChanged += new System.EventHandler(this.dtbRabatt_TextChanged);
			this.dtbRabatt.Validating += new System.ComponentModel.CancelEventHandler(this.dtbRabatt_Validating);
			// 
			// dtbGesamtpreis
			// 
			this.dtbGesamtpreis.BackColor = System.Drawing.SystemColors.Window;
			this.dtbGesamtpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbGesamtpreis.Format = "F2";
			this.dtbGesamtpreis.Location = new System.Drawing.Point(488, 80);
			this.dtbGesamtpreis.MaxValue = 9999999999999M;
			this.dtbGesamtpreis.MinValue = -9999999999999M;
			this.dtbGesamtpreis.Name = "dtbGesamtpreis";
			this.dtbGesamtpreis.Size = new System.Drawing.Size(104, 21);
			this.dtbGesamtpreis.TabIndex = 3;
			this.dtbGesamtpreis.Value = 0.00M;
			this.dtbGesamtpreis.Validating += new System.ComponentModel.CancelEventHandler(this.dtbGesamtpreis_Validating);
			// 
			// dtbEinzelpreis
			// 
			this.dtbEinzelpreis.BackColor = System.Drawing.SystemColors.Window;
			this.dtbEinzelpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbEinzelpreis.Format = "F2";
			this.dtbEinzelpreis.Location = new System.Drawing.Point(272, 56);
			this.dtbEinzelpreis.MaxValue = 9999999999999M;
			this.dtbEinzelpreis.MinValue = -9999999999999M;
			this.dtbEinzelpreis.Name = "dtbEinzelpreis";
			this.dtbEinzelpreis.Size = new System.Drawing.Size(104, 21);
			this.dtbEinzelpreis.TabIndex = 1;
			this.dtbEinzelpreis.Value = 0.00M;
			this.dtbEinzelpreis.Validating += new System.ComponentModel.CancelEventHandler(this.tbEinzelpreis_Validating);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(183, 80);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(85, 21);
			this.label8.TabIndex = 106;
			this.label8.Text = "Einkaufspreis";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(402, 80);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(82, 20);
			this.label7.TabIndex = 101;
			this.label7.Text = "Gesamtpreis";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Rabatt
			// 
			this.Rabatt.Location = new System.Drawing.Point(436, 56);
			this.Rabatt.Name = "Rabatt";
			this.Rabatt.Size = new System.Drawing.Size(47, 20);
			this.Rabatt.TabIndex = 98;
			this.Rabatt.Text = "Rabatt";
			this.Rabatt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(196, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 20);
			this.label6.TabIndex = 95;
			this.label6.Text = "Einzelpreis";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(52, 20);
			this.label4.TabIndex = 90;
			this.label4.Text = "Menge";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(183, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(85, 20);
			this.label3.TabIndex = 75;
			this.label3.Text = "Bezeichnung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(2, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(66, 20);
			this.label2.TabIndex = 72;
			this.label2.Text = "Stückl-Nr.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.label9.Location = new System.Drawing.Point(592, 80);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(32, 19);
			this.label9.TabIndex = 128;
			this.label9.Text = "?";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobEinheit
			// 
			this.cobEinheit.BackColor = System.Drawing.Color.Beige;
			this.cobEinheit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobEinheit.IsReadOnly = false;
			this.cobEinheit.Location = new System.Drawing.Point(72, 80);
			this.cobEinheit.Name = "cobEinheit";
			this.cobEinheit.Protected = true;
			this.cobEinheit.Size = new System.Drawing.Size(104, 23);
			this.cobEinheit.Sorted = true;
			this.cobEinheit.TabIndex = 7;
			this.cobEinheit.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 20);
			this.label1.TabIndex = 130;
			this.label1.Text = "Einheit";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(432, 120);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(75, 24);
			this.buOK.TabIndex = 4;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buEditieren
			// 
			this.buEditieren.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buEditieren.Location = new System.Drawing.Point(272, 120);
			this.buEditieren.Name = "buEditieren";
			this.buEditieren.Size = new System.Drawing.Size(128, 24);
			this.buEditieren.TabIndex = 6;
			this.buEditieren.Text = "Stückliste Editieren";
			this.buEditieren.Click += new System.EventHandler(this.buEditieren_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(517, 120);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(75, 24);
			this.buAbbrechen.TabIndex = 5;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// Edit_Stückliste
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(626, 159);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buEditieren);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cobEinheit);
			this.Controls.Add(this.ztbStücklnummer);
			this.Controls.Add(this.ztbBezeichnung);
			this.Controls.Add(this.dtbEinkaufspreis);
			this.Controls.Add(this.dtbMenge);
			this.Controls.Add(this.dtbRabatt);
			this.Controls.Add(this.dtbGesamtpreis);
			this.Controls.Add(this.dtbEinzelpreis);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label25);
			this.Controls.Add(this.label23);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.Rabatt);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Edit_Stückliste";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Stückliste: Stückliste";
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
