/*
 * Shows a print-selection dialog: a date range, three display check boxes and a receipt filter,
 * closed by OK or Cancel. The constructor sets defaults only when a current user exists. The
 * dialog keeps no result values of its own. Its date pickers, check boxes and combo box have
 * internal or public access, so their state is read from the controls themselves.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using Stammdaten;
using DatabaseLibrary;
using PersonalModul;

namespace WaWi.Rechnungsbücher
{
	public class DruckDialog : ZephirBaseDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbSelektion;
		private WindowsControlLibrary.BaseControls.ZephirLabel laDatumVon;
		private WindowsControlLibrary.BaseControls.ZephirLabel laDatumBis;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		protected internal WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
		protected internal WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
		internal WindowsControlLibrary.BaseControls.ZephirCheckBox cbOhneSummen;
		internal WindowsControlLibrary.BaseControls.ZephirCheckBox cbFertigeAusblenden;
		internal WindowsControlLibrary.BaseControls.ZephirCheckBox cbPositionenAusblenden;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		public WindowsControlLibrary.BaseControls.ZephirComboBox zcbBelege;

		public DruckDialog()
		{
			InitializeComponent();

			// With no current user, the constructor stops after layout. The dates stay unset and
			// zcbBelege gets no items, so its SelectedIndex remains -1.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;

			ZephirDate aktuellesDatum = new ZephirDate(DateTime.Now);
			// Both pickers start at today, so the initial range covers one day.
			this.dateBis.ZephirValue = aktuellesDatum;
			this.dateVon.ZephirValue = aktuellesDatum;

			// Item order fixes the meaning of SelectedIndex: 0 means all, 1 paid, 2 unpaid. The
			// texts are translated, so compare by index, not by text.
			zcbBelege.Items.AddRange(new object[] {WindowsControlLibrary.Globalization.Sprachtools.Translate ("Alle"), 
													  WindowsControlLibrary.Globalization.Sprachtools.Translate ("bezahlte"),
													  WindowsControlLibrary.Globalization.Sprachtools.Translate ("unbezahlte")});
			zcbBelege.SelectedIndex = 0;
		}


		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// The designer sets no DialogResult on the buttons. Assigning it here is what closes a
			// modally shown form.
			this.DialogResult = DialogResult.Cancel;
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbSelektion = new System.Windows.Forms.GroupBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zcbBelege = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cbPositionenAusblenden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbFertigeAusblenden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbOhneSummen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.laDatumBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laDatumVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.gbSelektion.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSelektion
			// 
			this.gbSelektion.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gbSelektion.Controls.Add(this.zephirLabel1);
			this.gbSelektion.Controls.Add(this.zcbBelege);
			this.gbSelektion.Controls.Add(this.cbPositionenAusblenden);
			this.gbSelektion.Controls.Add(this.cbFertigeAusblenden);
			this.gbSelektion.Controls.Add(this.cbOhneSummen);
			this.gbSelektion.Controls.Add(this.dateBis);
			this.gbSelektion.Controls.Add(this.dateVon);
			this.gbSelektion.Controls.Add(this.laDatumBis);
			this.gbSelektion.Controls.Add(this.laDatumVon);
			this.gbSelektion.Location = new System.Drawing.Point(0, 0);
			this.gbSelektion.Name = "gbSelektion";
			this.gbSelektion.Size = new System.Drawing.Size(248, 188);
			this.gbSelektion.TabIndex = 1;
			this.gbSelektion.TabStop = false;
			this.gbSelektion.Text = "Selektion";
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(8, 160);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(49, 15);
			this.zephirLabel1.TabIndex = 16;
			this.zephirLabel1.Text = "Belege:";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zcbBelege
			// 
			this.zcbBelege.FormattingEnabled = true;
			this.zcbBelege.Location = new System.Drawing.Point(88, 160);
			this.zcbBelege.Name = "zcbBelege";
			this.zcbBelege.Size = new System.Drawing.Size(121, 23);
			this.zcbBelege.TabIndex = 15;
			// 
			// cbPositionenAusblenden
			// 
			this.cbPositionenAusblenden.Location = new System.Drawing.Point(10, 136);
			this.cbPositionenAusblenden.Name = "cbPositionenAusblenden";
			this.cbPositionenAusblenden.Size = new System.Drawing.Size(152, 24);
			this.cbPositionenAusblenden.TabIndex = 14;
			this.cbPositionenAusblenden.Text = "Positionen ausblenden";
			// 
			// cbFertigeAusblenden
			// 
			this.cbFertigeAusblenden.Location = new System.Drawing.Point(10, 112);
			this.cbFertigeAusblenden.Name = "cbFertigeAusblenden";
			this.cbFertigeAusblenden.Size = new System.Drawing.Size(150, 24);
			this.cbFertigeAusblenden.TabIndex = 13;
			this.cbFertigeAusblenden.Text = "abgeschlossene ausblenden";
			// 
			// cbOhneSummen
			// 
			this.cbOhneSummen.Location = new System.Drawing.Point(10, 88);
			this.cbOhneSummen.Name = "cbOhneSummen";
			this.cbOhneSummen.Size = new System.Drawing.Size(104, 24);
			this.cbOhneSummen.TabIndex = 12;
			this.cbOhneSummen.Text = "ohne Summen";
			// 
			// dateBis
			// 
			this.dateBis.Location = new System.Drawing.Point(80, 56);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Size = new System.Drawing.Size(88, 21);
			this.dateBis.TabIndex = 11;
			// 
			// dateVon
			// 
			this.dateVon.Location = new System.Drawing.Point(80, 32);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Size = new System.Drawing.Size(88, 21);
			this.dateVon.TabIndex = 10;
			// 
			// laDatumBis
			// 
			this.laDatumBis.Location = new System.Drawing.Point(10, 56);
			this.laDatumBis.Name = "laDatumBis";
			this.laDatumBis.Size = new System.Drawing.Size(72, 25);
			this.laDatumBis.TabIndex = 1;
			this.laDatumBis.Text = "Datum bis";
			this.laDatumBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laDatumVon
			// 
			this.laDatumVon.Location = new System.Drawing.Point(10, 32);
			this.laDatumVon.Name = "laDatumVon";
			this.laDatumVon.Size = new System.Drawing.Size(70, 25);
			this.laDatumVon.TabIndex = 0;
			this.laDatumVon.Text = "Datum von";
			this.laDatumVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.Location = new System.Drawing.Point(72, 196);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 25);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.Location = new System.Drawing.Point(160, 196);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 25);
			this.buAbbrechen.TabIndex = 3;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// DruckDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(250, 227);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.gbSelektion);
			this.Name = "DruckDialog";
			this.Text = "Drucken";
			this.gbSelektion.ResumeLayout(false);
			this.gbSelektion.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
