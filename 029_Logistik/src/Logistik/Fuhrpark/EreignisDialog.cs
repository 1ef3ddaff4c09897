/*
 * Provides a modal dialog for creating or editing a single vehicle event object handed in by the
 * caller, which it edits in place. The constructor either copies the event's values into the
 * controls or, for a new event, presets the date from the database server, the current user's
 * first and last name and the default VAT rate. Only when the dialog closes with OK does OnClosing
 * copy the control values back onto the same event object, so the caller reads the result from its
 * own reference.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Logistik.Tools;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using Ereignis = Logistik.Fuhrpark.Ereigniss;

namespace Logistik.Fuhrpark
{
	/// <summary>
	/// Zusammenfassung für EreignisDialog.
	/// </summary>
	public class EreignisDialog : ZephirDialog
	{
        /// <summary>
        /// The event being edited; the constructor stores the caller's object itself, so
        /// OnClosing's assignments are visible to the caller after the dialog closes.
        /// </summary>
        private Ereignis erg;
        private System.ComponentModel.Container components = null;

        private ZephirDateTimePicker pickdatum;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirLabel label3;
        private ZephirLabel label4;
        private ZephirLabel label5;
        private ZephirLabel laWährung;
        private ZephirTextBox tbBezeichnug;
        private ZephirTextBox tbBearbeiterVor;
        private ZephirTextBox tbBearbeiterNach;
        private DecimalTextBox tbKosten;
        private ZephirLabel label6;
        private ZephirLabel label7;
        private ZephirTextBox tbBelegNr;
        private DecimalTextBox tbUST;
        private ZephirLabel label8;
        private ZephirTextBox tbTextfeld;

        /// <summary>
        /// Initialisiert ein neues EreignisDialog-Dialogfeld
        /// </summary>
        public EreignisDialog(Ereignis ERG, bool ISnew)
		{
            InitializeComponent();

            // Without a logged-in user the constructor stops here, leaving the controls empty, the
            // title unchanged and no event stored.
            if (User.Current == null) { return; }
            erg = ERG;

            laWährung.Text = FBToolkit.GetWährung();

            // An existing event is shown with its own values; a new one gets defaults instead,
            // with the date taken from the database connection rather than the local clock.
            if (!ISnew)
            {
                FelderFüllen();
                this.Text = Sprachtools.Translate("Ereignis Bearbeiten");                
            }
            else
            {
                this.Text = Sprachtools.Translate("Ereignis Hinzufügen");
                pickdatum.ZephirValue = (ZephirDate)User.Current.Datenbankverbindung.GetDateTime();

                tbBearbeiterVor.Text = User.Current.Vorname;
                tbBearbeiterNach.Text = User.Current.Nachname;
                tbUST.Text = FBToolkit.StdUST.ToString();
            }
		}

        /// <summary>
        /// Copies every editable property of the event into its control; it is the counterpart of
        /// the write-back in OnClosing, so a field added to one should be added to the other.
        /// </summary>
        private void FelderFüllen()
        {
            pickdatum.ZephirValue = erg.Datum;
            tbKosten.Value = erg.Kosten;
            tbBearbeiterVor.Text = erg.BearbeiterVorname;
            tbBearbeiterNach.Text = erg.BearbeiterName;
            tbBezeichnug.Text = erg.Bezeichnung;
            tbTextfeld.Text = erg.Textfeld;
            tbUST.Text = erg.UST.ToString();
            tbBelegNr.Text = erg.BelegNr;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The base handling runs first; the write-back below runs for every closing whose
            // result is OK, whatever the base did.
            base.OnClosing (e);

            if (DialogResult == DialogResult.OK)
            {
                // Any exception raised while reading or assigning the picked date is replaced by
                // an ArgumentException carrying a translated message.
                try
                {
                    if (pickdatum.ZephirValue != null)
                    {
                        erg.Datum = pickdatum.ZephirValue;
                    }
                }
                catch
                {
                    throw new System.ArgumentException(Sprachtools.Translate("Das Datum ist fehlerhaft."));
                }
                // A null date is rejected only after the other date checks, and before any other
                // field is written back.
                if (pickdatum.ZephirValue == null)
                {
                    throw (new System.ArgumentException(Sprachtools.Translate("Es muss ein Datum eingegeben werden.")));
                }
                erg.Kosten = this.tbKosten.Value;
                erg.BearbeiterVorname = this.tbBearbeiterVor.Text;
                erg.BearbeiterName = this.tbBearbeiterNach.Text;
                erg.Bezeichnung = this.tbBezeichnug.Text;
                erg.Textfeld = this.tbTextfeld.Text;
                erg.BelegNr = this.tbBelegNr.Text;
                // The VAT rate is parsed from the box's text rather than its Value, so empty or
                // non-numeric text throws a FormatException here, after the earlier fields have
                // already been written to the event.
                erg.UST = Convert.ToDecimal(tbUST.Text);
            }
        }

		/// <summary>
		/// Disposes the designer's component container when the form is disposed explicitly, then
		/// lets the base dialog release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf
		/// nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.tbBezeichnug = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBearbeiterVor = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.pickdatum = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
            this.tbBearbeiterNach = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbKosten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laWährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbUST = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBelegNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbTextfeld = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(379, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(291, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 255);
            this.buttonPanel.Size = new System.Drawing.Size(465, 40);
            // 
            // tbBezeichnug
            // 
            this.tbBezeichnug.Location = new System.Drawing.Point(171, 168);
            this.tbBezeichnug.MaxLength = 32767;
            this.tbBezeichnug.Name = "tbBezeichnug";
            this.tbBezeichnug.Size = new System.Drawing.Size(283, 21);
            this.tbBezeichnug.TabIndex = 204;
            // 
            // tbBearbeiterVor
            // 
            this.tbBearbeiterVor.Location = new System.Drawing.Point(171, 104);
            this.tbBearbeiterVor.MaxLength = 32767;
            this.tbBearbeiterVor.Name = "tbBearbeiterVor";
            this.tbBearbeiterVor.Size = new System.Drawing.Size(283, 21);
            this.tbBearbeiterVor.TabIndex = 202;
            // 
            // pickdatum
            // 
            this.pickdatum.Algorithmus = 0;
            this.pickdatum.CustomFormat = null;
            this.pickdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pickdatum.LeftAllign = false;
            this.pickdatum.Location = new System.Drawing.Point(171, 8);
            this.pickdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.pickdatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.pickdatum.Name = "pickdatum";
            this.pickdatum.Protected = false;
            this.pickdatum.Size = new System.Drawing.Size(160, 20);
            this.pickdatum.TabIndex = 200;
            this.pickdatum.TopAllign = false;
            // 
            // tbBearbeiterNach
            // 
            this.tbBearbeiterNach.Location = new System.Drawing.Point(171, 136);
            this.tbBearbeiterNach.MaxLength = 32767;
            this.tbBearbeiterNach.Name = "tbBearbeiterNach";
            this.tbBearbeiterNach.Size = new System.Drawing.Size(283, 21);
            this.tbBearbeiterNach.TabIndex = 203;
            // 
            // tbKosten
            // 
            this.tbKosten.Location = new System.Drawing.Point(171, 40);
            this.tbKosten.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
            this.tbKosten.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
            this.tbKosten.Name = "tbKosten";
            this.tbKosten.Size = new System.Drawing.Size(128, 21);
            this.tbKosten.TabIndex = 201;
            this.tbKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 104);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 23);
            this.label1.TabIndex = 1006;
            this.label1.Text = "Bearbeiter Vorname";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 136);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 1007;
            this.label2.Text = "Bearbeiter Name";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 23);
            this.label3.TabIndex = 1008;
            this.label3.Text = "Datum";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 168);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 23);
            this.label4.TabIndex = 1009;
            this.label4.Text = "Bezeichnung";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 23);
            this.label5.TabIndex = 1010;
            this.label5.Text = "Kosten inkl. UST";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laWährung
            // 
            this.laWährung.Location = new System.Drawing.Point(299, 40);
            this.laWährung.Name = "laWährung";
            this.laWährung.Size = new System.Drawing.Size(32, 23);
            this.laWährung.TabIndex = 1011;
            this.laWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbUST
            // 
            this.tbUST.Format = "n3";
            this.tbUST.Location = new System.Drawing.Point(331, 40);
            this.tbUST.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbUST.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbUST.Name = "tbUST";
            this.tbUST.Size = new System.Drawing.Size(69, 21);
            this.tbUST.TabIndex = 1012;
            this.tbUST.Value = new decimal(new int[] {
            1900,
            0,
            0,
            131072});
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(409, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 16);
            this.label6.TabIndex = 1013;
            this.label6.Text = "%UST";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 72);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(120, 23);
            this.label7.TabIndex = 1015;
            this.label7.Text = "Belegnr.";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBelegNr
            // 
            this.tbBelegNr.Location = new System.Drawing.Point(171, 72);
            this.tbBelegNr.MaxLength = 32767;
            this.tbBelegNr.Name = "tbBelegNr";
            this.tbBelegNr.Size = new System.Drawing.Size(283, 21);
            this.tbBelegNr.TabIndex = 1014;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 191);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 27);
            this.label8.TabIndex = 1016;
            this.label8.Text = "Textfeld";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTextfeld
            // 
            this.tbTextfeld.AcceptsReturn = true;
            this.tbTextfeld.AcceptsTab = true;
            this.tbTextfeld.BackColor = System.Drawing.SystemColors.Window;
            this.tbTextfeld.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTextfeld.Location = new System.Drawing.Point(171, 197);
            this.tbTextfeld.MaxLength = 65000;
            this.tbTextfeld.Multiline = true;
            this.tbTextfeld.Name = "tbTextfeld";
            this.tbTextfeld.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbTextfeld.Size = new System.Drawing.Size(283, 52);
            this.tbTextfeld.TabForwardHandling = false;
            this.tbTextfeld.TabIndex = 1017;
            // 
            // EreignisDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(465, 295);
            this.Controls.Add(this.tbTextfeld);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbBelegNr);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbUST);
            this.Controls.Add(this.laWährung);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbKosten);
            this.Controls.Add(this.tbBearbeiterNach);
            this.Controls.Add(this.pickdatum);
            this.Controls.Add(this.tbBearbeiterVor);
            this.Controls.Add(this.tbBezeichnug);
            this.Name = "EreignisDialog";
            this.Text = "EreignisDlg";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.tbBezeichnug, 0);
            this.Controls.SetChildIndex(this.tbBearbeiterVor, 0);
            this.Controls.SetChildIndex(this.pickdatum, 0);
            this.Controls.SetChildIndex(this.tbBearbeiterNach, 0);
            this.Controls.SetChildIndex(this.tbKosten, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.laWährung, 0);
            this.Controls.SetChildIndex(this.tbUST, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.tbBelegNr, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.tbTextfeld, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
