namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
{
	public partial class MaschinenstundensatzrechnungFormular
	{
        private void InitializeComponentPart5()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaschinenstundensatzrechnungFormular));
			((System.Windows.Forms.Control)this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz).TabIndex = 39;
			((System.Windows.Forms.Control)this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz).TabStop = false;
			this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.Value = new decimal(new int[] {
																											  0,
																											  0,
																											  0,
																											  262144});
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit).Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit).Location = new System.Drawing.Point(688, 56);
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit).Name = "LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit";
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit).Size = new System.Drawing.Size(64, 23);
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit).TabIndex = 38;
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit).Text = "€ / Stunde";
			((System.Windows.Forms.Label)this.LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz).BackColor = System.Drawing.Color.Beige;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz).Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz).ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz.Format = "n4";
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz).Location = new System.Drawing.Point(560, 56);
			this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz.MaxValue = new decimal(new int[] {
																											 1316134902,
																											 2328,
																											 0,
																											 65536});
			this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz.MinValue = new decimal(new int[] {
																											 0,
																											 0,
																											 0,
																											 0});
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz).Name = "tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz";
			((WindowsControlLibrary.BaseControls.ZephirTextBox)this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz).Protected = true;
			((System.Windows.Forms.TextBoxBase)this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz).ReadOnly = true;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz).Size = new System.Drawing.Size(120, 21);
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz).TabIndex = 37;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz).TabStop = false;
			this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz.Value = new decimal(new int[] {
																										0,
																										0,
																										0,
																										262144});
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit).Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit).Location = new System.Drawing.Point(408, 56);
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit).Name = "LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit";
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit).Size = new System.Drawing.Size(64, 23);
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit).TabIndex = 36;
			((System.Windows.Forms.Control)this.LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit).Text = "€ / Stunde";
			((System.Windows.Forms.Label)this.LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz).BackColor = System.Drawing.Color.Beige;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz).Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz).ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz.Format = "n4";
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz).Location = new System.Drawing.Point(280, 56);
			this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz.MaxValue = new decimal(new int[] {
																											 1316134902,
																											 2328,
																											 0,
																											 65536});
			this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz.MinValue = new decimal(new int[] {
																											 0,
																											 0,
																											 0,
																											 0});
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz).Name = "tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz";
			((WindowsControlLibrary.BaseControls.ZephirTextBox)this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz).Protected = true;
			((System.Windows.Forms.TextBoxBase)this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz).ReadOnly = true;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz).Size = new System.Drawing.Size(120, 21);
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz).TabIndex = 35;
			((System.Windows.Forms.Control)this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz).TabStop = false;
			this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz.Value = new decimal(new int[] {
																											  0,
																											  0,
																											  0,
																											  262144});
			((System.Windows.Forms.Control)this.MaschinenminutensatzRüstenMaschinenstundensatz).Location = new System.Drawing.Point(16, 152);
			((System.Windows.Forms.Control)this.MaschinenminutensatzRüstenMaschinenstundensatz).Name = "MaschinenminutensatzRüstenMaschinenstundensatz";
			((System.Windows.Forms.Control)this.MaschinenminutensatzRüstenMaschinenstundensatz).Size = new System.Drawing.Size(192, 23);
			((System.Windows.Forms.Control)this.MaschinenminutensatzRüstenMaschinenstundensatz).TabIndex = 5;
			((System.Windows.Forms.Control)this.MaschinenminutensatzRüstenMaschinenstundensatz).Text = "Maschinenkostensatz pro Minute";
			((System.Windows.Forms.Label)this.MaschinenminutensatzRüstenMaschinenstundensatz).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.MaschinenstundensatzRüstenMaschinenstundensatz).Location = new System.Drawing.Point(16, 120);
			((System.Windows.Forms.Control)this.MaschinenstundensatzRüstenMaschinenstundensatz).Name = "MaschinenstundensatzRüstenMaschinenstundensatz";
			((System.Windows.Forms.Control)this.MaschinenstundensatzRüstenMaschinenstundensatz).Size = new System.Drawing.Size(192, 23);
			((System.Windows.Forms.Control)this.MaschinenstundensatzRüstenMaschinenstundensatz).TabIndex = 4;
			((System.Windows.Forms.Control)this.MaschinenstundensatzRüstenMaschinenstundensatz).Text = "Maschinenkostensatz pro Stunde";
			((System.Windows.Forms.Label)this.MaschinenstundensatzRüstenMaschinenstundensatz).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.SummeVariableKostenRüstenMaschinenstundensatz).Location = new System.Drawing.Point(16, 88);
			((System.Windows.Forms.Control)this.SummeVariableKostenRüstenMaschinenstundensatz).Name = "SummeVariableKostenRüstenMaschinenstundensatz";
			((System.Windows.Forms.Control)this.SummeVariableKostenRüstenMaschinenstundensatz).Size = new System.Drawing.Size(152, 23);
			((System.Windows.Forms.Control)this.SummeVariableKostenRüstenMaschinenstundensatz).TabIndex = 3;
			((System.Windows.Forms.Control)this.SummeVariableKostenRüstenMaschinenstundensatz).Text = "Summe Variable Kosten";
			((System.Windows.Forms.Label)this.SummeVariableKostenRüstenMaschinenstundensatz).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.SummeFixeKostenRüstenMaschinenstundensatz).Location = new System.Drawing.Point(16, 56);
			((System.Windows.Forms.Control)this.SummeFixeKostenRüstenMaschinenstundensatz).Name = "SummeFixeKostenRüstenMaschinenstundensatz";
			((System.Windows.Forms.Control)this.SummeFixeKostenRüstenMaschinenstundensatz).Size = new System.Drawing.Size(120, 23);
			((System.Windows.Forms.Control)this.SummeFixeKostenRüstenMaschinenstundensatz).TabIndex = 2;
			((System.Windows.Forms.Control)this.SummeFixeKostenRüstenMaschinenstundensatz).Text = "Summe Fixe Kosten";
			((System.Windows.Forms.Label)this.SummeFixeKostenRüstenMaschinenstundensatz).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.KalkulatorischRüstenMaschinenstundensatz).Location = new System.Drawing.Point(304, 24);
			((System.Windows.Forms.Control)this.KalkulatorischRüstenMaschinenstundensatz).Name = "KalkulatorischRüstenMaschinenstundensatz";
			((System.Windows.Forms.Control)this.KalkulatorischRüstenMaschinenstundensatz).Size = new System.Drawing.Size(80, 16);
			((System.Windows.Forms.Control)this.KalkulatorischRüstenMaschinenstundensatz).TabIndex = 1;
			((System.Windows.Forms.Control)this.KalkulatorischRüstenMaschinenstundensatz).Text = "kalkulatorisch";
			((System.Windows.Forms.Label)this.KalkulatorischRüstenMaschinenstundensatz).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.BilanziellRüstenMaschinenstundensatz).Location = new System.Drawing.Point(592, 24);
			((System.Windows.Forms.Control)this.BilanziellRüstenMaschinenstundensatz).Name = "BilanziellRüstenMaschinenstundensatz";
			((System.Windows.Forms.Control)this.BilanziellRüstenMaschinenstundensatz).Size = new System.Drawing.Size(64, 23);
			((System.Windows.Forms.Control)this.BilanziellRüstenMaschinenstundensatz).TabIndex = 0;
			((System.Windows.Forms.Control)this.BilanziellRüstenMaschinenstundensatz).Text = "bilanziell";
			((System.Windows.Forms.Label)this.BilanziellRüstenMaschinenstundensatz).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.Nutzungsdauer).Location = new System.Drawing.Point(0, 0);
			((System.Windows.Forms.Control)this.Nutzungsdauer).Name = "Nutzungsdauer";
			((System.Windows.Forms.Control)this.Nutzungsdauer).Size = new System.Drawing.Size(100, 23);
			((System.Windows.Forms.Control)this.Nutzungsdauer).TabIndex = 0;
			((System.Windows.Forms.Label)this.Nutzungsdauer).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			((System.Windows.Forms.Control)this.BearbeitszeitGroupBox).Location = new System.Drawing.Point(424, 344);
			((System.Windows.Forms.Control)this.BearbeitszeitGroupBox).Name = "BearbeitszeitGroupBox";
			((System.Windows.Forms.Control)this.BearbeitszeitGroupBox).Size = new System.Drawing.Size(200, 100);
			((System.Windows.Forms.Control)this.BearbeitszeitGroupBox).TabIndex = 0;
			this.BearbeitszeitGroupBox.TabStop = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(792, 687);
			this.Controls.Add(this.tcMaschinenstundensatzrechnung);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MaschinenstundensatzrechnungFormular";
			this.Text = "Maschinenkostensatz";
			this.Controls.SetChildIndex(this.tcMaschinenstundensatzrechnung, 0);
			this.tcMaschinenstundensatzrechnung.ResumeLayout(false);
			((System.Windows.Forms.Control)this.tabMaschinennutzungszeit).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupBox17).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupBox17).PerformLayout();
			((System.Windows.Forms.Control)this.BearbeitungszeitGroupBox).ResumeLayout(false);
			((System.Windows.Forms.Control)this.BearbeitungszeitGroupBox).PerformLayout();
			((System.Windows.Forms.Control)this.RüstzeitGroupBox).ResumeLayout(false);
			((System.Windows.Forms.Control)this.RüstzeitGroupBox).PerformLayout();
			((System.Windows.Forms.Control)this.tabFixeKosten).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupBox10).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupBox10).PerformLayout();
			((System.Windows.Forms.Control)this.groupBox18).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupBox18).PerformLayout();
			((System.Windows.Forms.Control)this.tabVariableKosten).ResumeLayout(false);
			((System.Windows.Forms.Control)this.tabVariableKosten).PerformLayout();
			((System.Windows.Forms.Control)this.GroupBoxBearbeitenVariableKosten).ResumeLayout(false);
			((System.Windows.Forms.Control)this.GroupBoxBearbeitenVariableKosten).PerformLayout();
			((System.Windows.Forms.Control)this.GroupBoxRüstenVariableKosten).ResumeLayout(false);
			((System.Windows.Forms.Control)this.GroupBoxRüstenVariableKosten).PerformLayout();
			((System.Windows.Forms.Control)this.tabMaschinenkostensatz).ResumeLayout(false);
			((System.Windows.Forms.Control)this.groupBox25).ResumeLayout(false);
			((System.Windows.Forms.Control)this.GroupBoxBearbeitenMaschinenstundensatz).ResumeLayout(false);
			((System.Windows.Forms.Control)this.GroupBoxBearbeitenMaschinenstundensatz).PerformLayout();
			((System.Windows.Forms.Control)this.GroupBoxRüstenMaschinenstundensatz).ResumeLayout(false);
			((System.Windows.Forms.Control)this.GroupBoxRüstenMaschinenstundensatz).PerformLayout();
			this.ResumeLayout(false);
		}
    }
}
