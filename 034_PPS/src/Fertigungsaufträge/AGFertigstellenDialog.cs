/*
 * Shows a dialog for completing one production-order operation. The user chooses between setting
 * actual quantities to the target quantities and overwriting existing BDE data, then enters the
 * quantity still to be produced. The constructor fills the fields from the position and the PPS
 * settings. The two checkbox handlers keep the quantity fields and the paired flags consistent.
 * Under restrictive BDE, validation caps the entered quantity by what the preceding operation has
 * delivered. When the dialog closes with OK, the position is completed with the chosen quantity
 * and flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WaWi.Artikel;


namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Summary description for AGFertigstellenDialog.
	/// </summary>
	public class AGFertigstellenDialog : ZephirDialog
	{
		/// <summary>
		/// Numeric format string built from the configured number of decimal places, used for the
		/// three quantity boxes and the limit shown in the warning.
		/// </summary>
		private string nks;
		private FertigungsauftragPosition FAP;
		/// <summary>
		/// Restrictive BDE setting: it locks both checkboxes, leaves them unchecked and turns on
		/// the predecessor check in dtNoch_Validating.
		/// </summary>
		private bool restriktiv;
		private bool istsoll;
		/// <summary>
		/// Passed to FertigstellenMitRestriktiv on close and kept equal to cbÜberschreiben.Checked
		/// by its handler.
		/// </summary>
		private bool überschreiben;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbIstSoll;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbÜberschreiben;
		private System.Windows.Forms.GroupBox groupBox2;
		private ZephirLabel laBereitspro;
		private ZephirLabel zephirLabel1;
		private DecimalTextBox dtBereits;
		private DecimalTextBox dtNoch;
		private ZephirLabel laProEinheit;
		private ZephirLabel laNochPro;
		private ZephirLabel laAGAusschuss;
		private ZephirLabel laAGEinheitAusschuss;
		private DecimalTextBox dtAusschuss;


		public AGFertigstellenDialog( FertigungsauftragPosition fap )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The "n" prefix gives a standard numeric format, so a setting of 3 yields "n3" and
			// 12.5 is shown as 12.500.
			nks = "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;

			FAP = fap;

			this.Text = Sprachtools.Translate( "Fertigstellen" ) + "'" + fap.Bezeichnung + "'";

			restriktiv = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().RestriktiveBDE;

			dtBereits.Format = nks;
			dtNoch.Format = nks;
			dtAusschuss.Format = nks;

			dtBereits.Protected = true;
			dtAusschuss.Protected = true;

			if( restriktiv )
			{
				cbIstSoll.Protected = true;
				cbÜberschreiben.Protected = true;
			}

			// #2.1 nicht erst ab erster Fertigmeldung
			cbIstSoll.Checked = !restriktiv && fap.History.Count == 0;
			// Overwriting is preselected only when feedback already exists and the actual quantity
			// exceeds the target.
			cbÜberschreiben.Checked = !restriktiv && fap.History.Count > 0 && fap.IstMenge > fap.SollMenge;

			
			istsoll = !restriktiv && fap.History.Count == 0;
			überschreiben = !restriktiv && fap.History.Count > 0 && fap.IstMenge > fap.SollMenge;

			// These assignments run after any handler raised by the lines above, so the boxes show
			// the position's current actual and scrap quantities.
			dtBereits.Value = fap.IstMenge.Wert;
			dtAusschuss.Value = fap.Ausschuss.Wert;
			dtNoch.Protected = cbIstSoll.Checked;
			laAGEinheitAusschuss.Text = fap.SollMenge.AktEinheit.ToString();
			laProEinheit.Text = fap.SollMenge.AktEinheit.ToString();
			laNochPro.Text = fap.SollMenge.AktEinheit.ToString();

			toolTip.SetToolTip( this.cbIstSoll, Sprachtools.Translate( "Gleicht die Ist-Mengen des Arbeitsganges an die Sollwerte an" ) );
			toolTip.SetToolTip( this.cbÜberschreiben, Sprachtools.Translate( "Löscht bereits bestehende BDE-Daten und setzt die Sollwerte. " ) );
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The entered remaining quantity carries the target quantity's current unit, so the
			// later arithmetic stays in one unit.
			WertEinheit noch = new WertEinheit(dtNoch.Value,FAP.SollMenge.AktEinheit);

			if(this.DialogResult == DialogResult.OK)
			{
				
				// A remaining quantity of zero means the operation is finished, so subcontracts
				// and stock planning are checked first.
				if(noch.Wert == 0)
				{
					foreach(FertigungsauftragPosition fap in FAP.UnterPositionen)
					{
						if(fap.Typ == FAPositionsTyp.Technologie)
						{
							foreach(Fertigungsauftrag unter in fap.FEAuftrag.UnterAufträge)
							{
								// Only subcontracts whose technology number matches this
								// technology sub-position are examined.
								if(unter.Technologie.Nummer == fap.KomponentenNummer)
								{
									FertigungsauftragStatus status = unter.Status;
									if(status != FertigungsauftragStatus.Disponiert && status != FertigungsauftragStatus.Abgeschlossen)
									{
										MessageBox.Show( this, Sprachtools.Translate("Bitte schließen Sie vorher Ihre Unteraufträge ab."), 
															Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Information );
										// Leaving here skips the stock-planning cleanup and the
										// call to FertigstellenMitRestriktiv.
										return;
									}
								}
							}
						}
					}
					foreach(FertigungsauftragPosition fap in FAP.UnterPositionen)
					{
						if(fap.Typ == FAPositionsTyp.Material)
						{
							foreach(WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung angefordert in WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung.GetLagerPlanung(fap.FEAuftrag.ID,fap.WaWiArtikel,fap.TechPosMatZuordnungID))
							{
								//wenn ich fertigstelle, dann sollen die Lagerplanungen gelöscht werden
								//1. diese erledigten Lagerplanungen nehmen Plätze im Lager weg
								//2. verfälscht den Datensatz mit den entnommenen Mengen
								angefordert.Delete(angefordert.LagerplanungsTyp);
							}
						}
					}
				}
				// Called on every OK close that gets this far, including when a remaining quantity
				// is still entered.
				FAP.FertigstellenMitRestriktiv( überschreiben, noch );
			}

			base.OnClosing (e);
		}

		private void cbIstSoll_CheckedChanged(object sender, System.EventArgs e)
		{
			dtNoch.Protected = cbIstSoll.Checked;
			// Checking fills in the gap to the target, for example Soll 100 and Ist 60 give 40.
			// Unchecking resets the box to 0.
			dtNoch.Value = ( cbIstSoll.Checked ? FAP.SollMenge.Wert - FAP.IstMenge.Wert : 0 );
			cbÜberschreiben.Protected = cbIstSoll.Checked;
			istsoll = cbIstSoll.Checked;
		}

		private void cbÜberschreiben_CheckedChanged(object sender, System.EventArgs e)
		{
			dtNoch.Protected = cbÜberschreiben.Checked;
			dtNoch.Value = ( cbÜberschreiben.Checked ? FAP.SollMenge.Wert - FAP.IstMenge.Wert : 0 );
			dtBereits.Value = ( cbÜberschreiben.Checked ? 0 : FAP.IstMenge.Wert );
			// 2023-05-31 #68304 3.02 Ausschußmenge anzeigen
			dtAusschuss.Value = ( cbÜberschreiben.Checked ? 0 : FAP.Ausschuss.Wert );
			// When overwriting, the remaining quantity ends as the full target quantity, and
			// already produced and scrap show 0, because the existing BDE data will be replaced.
			dtNoch.Value = ( cbÜberschreiben.Checked ? FAP.SollMenge.Wert : 0 );
			cbIstSoll.Protected = cbÜberschreiben.Checked;
			überschreiben = cbÜberschreiben.Checked;

		}

		private void dtNoch_Validating(object sender, CancelEventArgs e)
		{
			WertEinheit noch = new WertEinheit(dtNoch.Value,FAP.SollMenge.AktEinheit);

			// The check applies only when the setting is restrictive and a preceding operation
			// exists. This operation's total of remaining, actual, extra work and scrap is
			// converted to the predecessor's processing quantity and compared with the
			// predecessor's actual quantity plus extra work.
			if( restriktiv && FAP.VorgängerArbeitsgangFAP is object
				&& ( noch 
					+ FAP.IstMenge 
					+ FAP.Mehrarbeit 
					+ FAP.Ausschuss ) * FAP.VorgängerArbeitsgangFAP.TechPosition.BearbeitungsMenge / FAP.TechPosition.BearbeitungsMenge
				> FAP.VorgängerArbeitsgangFAP.IstMenge + FAP.VorgängerArbeitsgangFAP.Mehrarbeit )
			{
				// Computes the predecessor's output in this operation's processing quantity. For
				// example, predecessor output 10, own processing quantity 4 and predecessor
				// processing quantity 3 give 13.33, and the message rounds down to the multiple
				// 12.
				WertEinheit ags = ( FAP.VorgängerArbeitsgangFAP.IstMenge
					+ FAP.VorgängerArbeitsgangFAP.Mehrarbeit ) * FAP.TechPosition.BearbeitungsMenge / FAP.VorgängerArbeitsgangFAP.TechPosition.BearbeitungsMenge;
				MessageBox.Show( this, Sprachtools.Translate( "Aufgrund der restriktiven BDE kann man für diesen Arbeitsgang nicht mehr als {0} fertigstellen.", new object[]{((ags.Wert-(ags.Wert%FAP.TechPosition.BearbeitungsMenge.Wert)).ToString(nks))} ), 
					Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				// The entry is reset to 0 rather than cancelling validation, so focus can still
				// leave the box.
				dtNoch.Value = 0;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.laNochPro = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laProEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtNoch = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtBereits = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laBereitspro = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbÜberschreiben = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbIstSoll = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.laAGAusschuss = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtAusschuss = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laAGEinheitAusschuss = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 225);
			this.buttonPanel.Size = new System.Drawing.Size(404, 42);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.cbÜberschreiben);
			this.groupBox1.Controls.Add(this.cbIstSoll);
			this.groupBox1.Location = new System.Drawing.Point(0, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(401, 216);
			this.groupBox1.TabIndex = 1001;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.laAGEinheitAusschuss);
			this.groupBox2.Controls.Add(this.dtAusschuss);
			this.groupBox2.Controls.Add(this.laAGAusschuss);
			this.groupBox2.Controls.Add(this.laNochPro);
			this.groupBox2.Controls.Add(this.laProEinheit);
			this.groupBox2.Controls.Add(this.dtNoch);
			this.groupBox2.Controls.Add(this.dtBereits);
			this.groupBox2.Controls.Add(this.zephirLabel1);
			this.groupBox2.Controls.Add(this.laBereitspro);
			this.groupBox2.Location = new System.Drawing.Point(4, 77);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(391, 131);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Produktionsmenge festlegen";
			// 
			// laNochPro
			// 
			this.laNochPro.AutoSize = true;
			this.laNochPro.Location = new System.Drawing.Point(307, 65);
			this.laNochPro.Name = "laNochPro";
			this.laNochPro.Size = new System.Drawing.Size(59, 15);
			this.laNochPro.TabIndex = 5;
			this.laNochPro.Text = "<Einheit>";
			this.laNochPro.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laProEinheit
			// 
			this.laProEinheit.AutoSize = true;
			this.laProEinheit.Location = new System.Drawing.Point(307, 34);
			this.laProEinheit.Name = "laProEinheit";
			this.laProEinheit.Size = new System.Drawing.Size(59, 15);
			this.laProEinheit.TabIndex = 4;
			this.laProEinheit.Text = "<Einheit>";
			this.laProEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtNoch
			// 
			this.dtNoch.Location = new System.Drawing.Point(162, 95);
			this.dtNoch.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtNoch.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtNoch.Name = "dtNoch";
			this.dtNoch.Size = new System.Drawing.Size(139, 21);
			this.dtNoch.TabIndex = 3;
			this.dtNoch.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtNoch.Validating += new System.ComponentModel.CancelEventHandler(this.dtNoch_Validating);
			// 
			// dtBereits
			// 
			this.dtBereits.Location = new System.Drawing.Point(162, 31);
			this.dtBereits.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtBereits.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtBereits.Name = "dtBereits";
			this.dtBereits.Size = new System.Drawing.Size(139, 21);
			this.dtBereits.TabIndex = 2;
			this.dtBereits.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(7, 97);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(119, 15);
			this.zephirLabel1.TabIndex = 1;
			this.zephirLabel1.Text = "Noch zu produzieren";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laBereitspro
			// 
			this.laBereitspro.AutoSize = true;
			this.laBereitspro.Location = new System.Drawing.Point(7, 31);
			this.laBereitspro.Name = "laBereitspro";
			this.laBereitspro.Size = new System.Drawing.Size(103, 15);
			this.laBereitspro.TabIndex = 0;
			this.laBereitspro.Text = "Bereits produziert";
			this.laBereitspro.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbÜberschreiben
			// 
			this.cbÜberschreiben.AutoSize = true;
			this.cbÜberschreiben.Location = new System.Drawing.Point(13, 44);
			this.cbÜberschreiben.Name = "cbÜberschreiben";
			this.cbÜberschreiben.Size = new System.Drawing.Size(240, 19);
			this.cbÜberschreiben.TabIndex = 1;
			this.cbÜberschreiben.Text = "bestehende BDE-Daten überschreiben";
			this.cbÜberschreiben.UseVisualStyleBackColor = true;
			this.cbÜberschreiben.CheckedChanged += new System.EventHandler(this.cbÜberschreiben_CheckedChanged);
			// 
			// cbIstSoll
			// 
			this.cbIstSoll.AutoSize = true;
			this.cbIstSoll.Location = new System.Drawing.Point(13, 19);
			this.cbIstSoll.Name = "cbIstSoll";
			this.cbIstSoll.Size = new System.Drawing.Size(247, 19);
			this.cbIstSoll.TabIndex = 0;
			this.cbIstSoll.Text = "Ist-Mengen den Soll-Mengen angleichen";
			this.cbIstSoll.UseVisualStyleBackColor = true;
			this.cbIstSoll.CheckedChanged += new System.EventHandler(this.cbIstSoll_CheckedChanged);
			// 
			// laAGAusschuss
			// 
			this.laAGAusschuss.AutoSize = true;
			this.laAGAusschuss.Location = new System.Drawing.Point(7, 64);
			this.laAGAusschuss.Name = "laAGAusschuss";
			this.laAGAusschuss.Size = new System.Drawing.Size(69, 15);
			this.laAGAusschuss.TabIndex = 6;
			this.laAGAusschuss.Text = "Ausschuss";
			this.laAGAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtAusschuss
			// 
			this.dtAusschuss.Location = new System.Drawing.Point(162, 62);
			this.dtAusschuss.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtAusschuss.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            65536});
			this.dtAusschuss.Name = "dtAusschuss";
			this.dtAusschuss.Size = new System.Drawing.Size(139, 21);
			this.dtAusschuss.TabIndex = 7;
			this.dtAusschuss.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// laAGEinheitAusschuss
			// 
			this.laAGEinheitAusschuss.AutoSize = true;
			this.laAGEinheitAusschuss.Location = new System.Drawing.Point(307, 99);
			this.laAGEinheitAusschuss.Name = "laAGEinheitAusschuss";
			this.laAGEinheitAusschuss.Size = new System.Drawing.Size(59, 15);
			this.laAGEinheitAusschuss.TabIndex = 8;
			this.laAGEinheitAusschuss.Text = "<Einheit>";
			this.laAGEinheitAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AGFertigstellenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(404, 267);
			this.Controls.Add(this.groupBox1);
			this.Name = "AGFertigstellenDialog";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

        }
		#endregion
	}
}
