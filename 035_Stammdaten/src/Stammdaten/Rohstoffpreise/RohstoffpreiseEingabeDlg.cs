/*
 * Modal edit form for a single Rohstoffpreis. The constructor copies the object's values into the
 * input controls. When the dialog closes with OK, the validated control values are copied back
 * into that same object, which this form does not save to the database. The base-weight field is
 * locked when the price is already referenced from the rohstoffaufpreis table. StammdatenSperre
 * lets a caller lock the other master-data fields as well, without ever unlocking a referenced
 * base weight.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using WindowsControlLibrary.BaseControls;

using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;



namespace Stammdaten.Rohstoffpreise
{
	/// <summary>
	/// Zusammenfassung für Rohstoffpreis.
	/// </summary>
	public class RohstoffpreiseEingabeDlg : ZephirDialog
	{
        private Stammdaten.Rohstoffpreise.Rohstoffpreis rohstoffpreis;

        private User user;
        /// <summary>
        /// Set only in the constructor, once the base weight is found to be in use.
        /// StammdatenSperre reads it so that unlocking cannot free that field.
        /// </summary>
        private bool basisgewichtVerwendet = false;
        private System.ComponentModel.IContainer components = null;
        private ZephirLabel label1;
        private ZephirTextBox tbBezeichnung;
        private DecimalTextBox dtbWert;
        private ZephirLabel laÄnderungsdatum;
        private ZephirLabel label3;
        private ZephirLabel label2;
        private DecimalTextBox dtbAufschlag;
        private DecimalTextBox dtbProKilogramm;
        private ZephirLabel zephirLabel1;
        private ZephirLabel zephirLabel2;
        private GroupBox groupBox1;
        private ZephirTextBox ztbDatum;
        private ZephirLabel zephirLabel3;
        private ZephirComboBox cobEinheit;

        public RohstoffpreiseEingabeDlg(Rohstoffpreis RohstoffPreis)
		{
            //
            // Erforderlich für die Windows Form-Designer-Unterstützung
            //
			InitializeComponent();

            // Without a current user, the form stays as InitializeComponent built it and
            // rohstoffpreis remains null.
            if (User.Current == null)
                return; // im Designer

            cobEinheit.Items.AddRange(new object[] {
                                                       Sprachtools.Translate("kg"),
                                                   });
            
            user = User.Current;

            rohstoffpreis = RohstoffPreis;

            dtbWert.Value = rohstoffpreis.Wert;
            dtbAufschlag.Value = rohstoffpreis.Aufschlag;
            tbBezeichnung.Text = rohstoffpreis.Bezeichnung;
            ztbDatum.Text = (rohstoffpreis.LetzteÄnderung == null) ? Sprachtools.Translate("<Unbekannt>") :
                rohstoffpreis.LetzteÄnderung.Date.ToShortDateString();
            // Shows the currency code of the current client, falling back to its short name when
            // the code is the empty string.
            this.label2.Text = (user.Mandant.Währung.WKZ == "" ? user.Mandant.Währung.Kurzbez : user.Mandant.Währung.WKZ) ;
            // The unit list holds only the one translated kg entry added above, so index 0 is that
            // entry.
            cobEinheit.SelectedIndex = 0; // Auf jeden fall Kilogramm 
            dtbProKilogramm.Value = rohstoffpreis.ProKilogramm;
            // Wenn aber der Rohstoff schon verwendet wird, das Feld protected:
            if (! rohstoffpreis.IsNew)
            {
                // Counts the rows in rohstoffaufpreis that point at this price. A non-null,
                // non-zero count means the base weight is in use and must not change.
                object Resultat = user.Datenbankverbindung.getScalar(
                    "SELECT COUNT(*) FROM rohstoffaufpreis WHERE RohstoffpreisID=" + rohstoffpreis.ID.ToString());
                if (Resultat != null && Convert.ToInt32(Resultat) != 0)
                {
                    basisgewichtVerwendet = true;
                    dtbProKilogramm.Protected = true;
                }
            }
		}

        /// <summary>
        /// On OK, a failed check of the price field cancels the close and skips base.OnClosing. On
        /// success, the base handler runs first, then the values are copied into rohstoffpreis,
        /// with the surcharge rounded by its setter and the change date taken from the database
        /// connection's GetDateTime. Any other dialog result closes without touching the object.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                if (!dtbWert.ValidateAndAcceptChanges())
                {
                    e.Cancel = true;
                    return;
                }
                base.OnClosing(e);

                #region Werte Speichern
                rohstoffpreis.Wert = dtbWert.Value;
                rohstoffpreis.Aufschlag = dtbAufschlag.Value;
                rohstoffpreis.Bezeichnung = tbBezeichnung.Text;
                rohstoffpreis.ProKilogramm = dtbProKilogramm.Value;
                rohstoffpreis.LetzteÄnderung = new DatabaseLibrary.ZephirDate(
                    WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
                #endregion
            }
            else
            {
                base.OnClosing (e);
            }
            
        }

        public bool StammdatenSperre
        {
            set
            {
                dtbAufschlag.Protected = value;
                tbBezeichnung.Protected = value;
                // The base-weight field stays protected while it is in use, even when value is
                // false.
                dtbProKilogramm.Protected = value || basisgewichtVerwendet;
            }
            get
            {
                // Reports the lock from the surcharge and designation fields only, because the
                // base-weight field may be protected for the separate in-use reason.
                return (dtbAufschlag.Protected || tbBezeichnung.Protected);
            }

        }


		/// <summary>
		/// Bereinigung der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laÄnderungsdatum = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbWert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbProKilogramm = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dtbAufschlag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.ztbDatum = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobEinheit = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.buttonPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(336, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(248, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 180);
            this.buttonPanel.Size = new System.Drawing.Size(422, 40);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "Bezeichnung";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(164, 44);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(240, 21);
            this.tbBezeichnung.TabIndex = 2;
            // 
            // laÄnderungsdatum
            // 
            this.laÄnderungsdatum.Location = new System.Drawing.Point(8, 16);
            this.laÄnderungsdatum.Name = "laÄnderungsdatum";
            this.laÄnderungsdatum.Size = new System.Drawing.Size(150, 21);
            this.laÄnderungsdatum.TabIndex = 3;
            this.laÄnderungsdatum.Text = "Preis vom";
            this.laÄnderungsdatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbWert
            // 
            this.dtbWert.AllowEmpty = false;
            this.dtbWert.AllowZero = false;
            this.dtbWert.BackColor = System.Drawing.SystemColors.Window;
            this.dtbWert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbWert.Location = new System.Drawing.Point(164, 72);
            this.dtbWert.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dtbWert.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbWert.Name = "dtbWert";
            this.dtbWert.Size = new System.Drawing.Size(90, 21);
            this.dtbWert.TabIndex = 4;
            this.dtbWert.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(150, 21);
            this.label3.TabIndex = 3;
            this.label3.Text = "Preis";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(257, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 21);
            this.label2.TabIndex = 3;
            this.label2.Text = "?";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbProKilogramm
            // 
            this.dtbProKilogramm.AllowEmpty = false;
            this.dtbProKilogramm.AllowZero = false;
            this.dtbProKilogramm.BackColor = System.Drawing.SystemColors.Window;
            this.dtbProKilogramm.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbProKilogramm.Format = "n4";
            this.dtbProKilogramm.Location = new System.Drawing.Point(164, 100);
            this.dtbProKilogramm.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.dtbProKilogramm.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.dtbProKilogramm.Name = "dtbProKilogramm";
            this.dtbProKilogramm.Size = new System.Drawing.Size(104, 21);
            this.dtbProKilogramm.TabIndex = 1001;
            this.dtbProKilogramm.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cobEinheit);
            this.groupBox1.Controls.Add(this.zephirLabel3);
            this.groupBox1.Controls.Add(this.ztbDatum);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Controls.Add(this.zephirLabel2);
            this.groupBox1.Controls.Add(this.dtbAufschlag);
            this.groupBox1.Controls.Add(this.laÄnderungsdatum);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.dtbProKilogramm);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.dtbWert);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(422, 180);
            this.groupBox1.TabIndex = 1003;
            this.groupBox1.TabStop = false;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(239, 127);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(24, 23);
            this.zephirLabel1.TabIndex = 1004;
            this.zephirLabel1.Text = "%";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(8, 121);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(150, 35);
            this.zephirLabel2.TabIndex = 1003;
            this.zephirLabel2.Text = "Bezugskosten / Zuschlag";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbAufschlag
            // 
            this.dtbAufschlag.AllowEmpty = false;
            this.dtbAufschlag.BackColor = System.Drawing.SystemColors.Window;
            this.dtbAufschlag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbAufschlag.Location = new System.Drawing.Point(164, 128);
            this.dtbAufschlag.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
            this.dtbAufschlag.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbAufschlag.Name = "dtbAufschlag";
            this.dtbAufschlag.Size = new System.Drawing.Size(72, 21);
            this.dtbAufschlag.TabIndex = 1005;
            this.dtbAufschlag.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // ztbDatum
            // 
            this.ztbDatum.BackColor = System.Drawing.SystemColors.Window;
            this.ztbDatum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ztbDatum.Location = new System.Drawing.Point(164, 16);
            this.ztbDatum.Name = "ztbDatum";
            this.ztbDatum.Size = new System.Drawing.Size(70, 21);
            this.ztbDatum.TabIndex = 1006;
            this.ztbDatum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(8, 100);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(150, 21);
            this.zephirLabel3.TabIndex = 1007;
            this.zephirLabel3.Text = "pro Basisgewicht";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobEinheit
            // 
            this.cobEinheit.BackColor = System.Drawing.SystemColors.Window;
            this.cobEinheit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobEinheit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cobEinheit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobEinheit.ItemHeight = 15;
            this.cobEinheit.Location = new System.Drawing.Point(274, 99);
            this.cobEinheit.Name = "cobEinheit";
            this.cobEinheit.SelectedID = 0;
            this.cobEinheit.Size = new System.Drawing.Size(68, 23);
            this.cobEinheit.TabIndex = 1008;
            // 
            // RohstoffpreiseEingabeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(422, 220);
            this.Controls.Add(this.groupBox1);
            this.Name = "RohstoffpreiseEingabeDlg";
            this.Text = "Rohstoffpreis";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.buttonPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        

	}
}
