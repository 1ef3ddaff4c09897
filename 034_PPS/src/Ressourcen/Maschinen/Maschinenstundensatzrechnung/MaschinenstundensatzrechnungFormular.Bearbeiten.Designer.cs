#pragma warning disable 1591

namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
{
    partial class MaschinenstundensatzrechnungFormular
    {
        private void InitializeComponentPart4()
        {
            this.GroupBoxBearbeitenMaschinenstundensatz.Name = "GroupBoxBearbeitenMaschinenstundensatz";
            this.GroupBoxBearbeitenMaschinenstundensatz.Size = new System.Drawing.Size(776, 184);
            this.GroupBoxBearbeitenMaschinenstundensatz.TabIndex = 3;
            this.GroupBoxBearbeitenMaschinenstundensatz.TabStop = false;
            this.GroupBoxBearbeitenMaschinenstundensatz.Text = "Bearbeiten";
            // 
            // groupBox16
            // 
            this.groupBox16.Location = new System.Drawing.Point(512, 8);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(2, 170);
            this.groupBox16.TabIndex = 52;
            this.groupBox16.TabStop = false;
            // 
            // groupBox15
            // 
            this.groupBox15.Location = new System.Drawing.Point(232, 8);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(2, 170);
            this.groupBox15.TabIndex = 51;
            this.groupBox15.TabStop = false;
            // 
            // LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit
            // 
            this.LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(688, 152);
            this.LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Name = "LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit";
            this.LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.TabIndex = 50;
            this.LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Text = "€ / Minute";
            this.LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz
            // 
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.Format = "n4";
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.Location = new System.Drawing.Point(560, 152);
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.Name = "tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz";
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.Protected = true;
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.ReadOnly = true;
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.TabIndex = 49;
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.TabStop = false;
            this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit
            // 
            this.LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 152);
            this.LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Name = "LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit";
            this.LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 16);
            this.LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TabIndex = 48;
            this.LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Text = "€ / Minute";
            this.LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz
            // 
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.Format = "n4";
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.Location = new System.Drawing.Point(280, 152);
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.Name = "tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz";
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.Protected = true;
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.ReadOnly = true;
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.TabIndex = 47;
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.TabStop = false;
            this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit
            // 
            this.LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(688, 120);
            this.LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Name = "LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit";
            this.LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.TabIndex = 46;
            this.LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz
            // 
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.Format = "n4";
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.Location = new System.Drawing.Point(560, 120);
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.Name = "tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz";
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.Protected = true;
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.ReadOnly = true;
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.TabIndex = 45;
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.TabStop = false;
            this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit
            // 
            this.LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 120);
            this.LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Name = "LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit";
            this.LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TabIndex = 44;
            this.LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz
            // 
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.Format = "n4";
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.Location = new System.Drawing.Point(280, 120);
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.Name = "tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz";
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.Protected = true;
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.ReadOnly = true;
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.TabIndex = 43;
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.TabStop = false;
            this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit
            // 
            this.LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(688, 88);
            this.LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Name = "LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit";
            this.LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.TabIndex = 42;
            this.LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz
            // 
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.Format = "n4";
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.Location = new System.Drawing.Point(560, 88);
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.Name = "tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz";
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.Protected = true;
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.ReadOnly = true;
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.TabIndex = 41;
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.TabStop = false;
            this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit
            // 
            this.LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 88);
            this.LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Name = "LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit";
            this.LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TabIndex = 40;
            this.LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz
            // 
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.Format = "n4";
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.Location = new System.Drawing.Point(280, 88);
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.Name = "tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz";
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.Protected = true;
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.ReadOnly = true;
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.TabIndex = 39;
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.TabStop = false;
            this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit
            // 
            this.LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(688, 56);
            this.LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Name = "LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit";
            this.LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.TabIndex = 38;
            this.LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz
            // 
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.Format = "n4";
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.Location = new System.Drawing.Point(560, 56);
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.Name = "tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz";
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.Protected = true;
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.ReadOnly = true;
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.TabIndex = 37;
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.TabStop = false;
            this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit
            // 
            this.LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 56);
            this.LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Name = "LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit";
            this.LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TabIndex = 36;
            this.LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz
            // 
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.Format = "n4";
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.Location = new System.Drawing.Point(280, 56);
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.Name = "tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz";
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.Protected = true;
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.ReadOnly = true;
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.TabIndex = 35;
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.TabStop = false;
            this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // MaschinenminutensatzBearbeitenMaschinenstundensatz
            // 
            this.MaschinenminutensatzBearbeitenMaschinenstundensatz.Location = new System.Drawing.Point(16, 152);
            this.MaschinenminutensatzBearbeitenMaschinenstundensatz.Name = "MaschinenminutensatzBearbeitenMaschinenstundensatz";
            this.MaschinenminutensatzBearbeitenMaschinenstundensatz.Size = new System.Drawing.Size(192, 23);
            this.MaschinenminutensatzBearbeitenMaschinenstundensatz.TabIndex = 5;
            this.MaschinenminutensatzBearbeitenMaschinenstundensatz.Text = "Maschinenkostensatz pro Minute";
            this.MaschinenminutensatzBearbeitenMaschinenstundensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MaschinenstundensatzBearbeitenMaschinenstundensatz
            // 
            this.MaschinenstundensatzBearbeitenMaschinenstundensatz.Location = new System.Drawing.Point(16, 120);
            this.MaschinenstundensatzBearbeitenMaschinenstundensatz.Name = "MaschinenstundensatzBearbeitenMaschinenstundensatz";
            this.MaschinenstundensatzBearbeitenMaschinenstundensatz.Size = new System.Drawing.Size(192, 23);
            this.MaschinenstundensatzBearbeitenMaschinenstundensatz.TabIndex = 4;
            this.MaschinenstundensatzBearbeitenMaschinenstundensatz.Text = "Maschinenkostensatz pro Stunde";
            this.MaschinenstundensatzBearbeitenMaschinenstundensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SummeVariableKostenBearbeitenMaschinenstundensatz
            // 
            this.SummeVariableKostenBearbeitenMaschinenstundensatz.Location = new System.Drawing.Point(16, 88);
            this.SummeVariableKostenBearbeitenMaschinenstundensatz.Name = "SummeVariableKostenBearbeitenMaschinenstundensatz";
            this.SummeVariableKostenBearbeitenMaschinenstundensatz.Size = new System.Drawing.Size(152, 23);
            this.SummeVariableKostenBearbeitenMaschinenstundensatz.TabIndex = 3;
            this.SummeVariableKostenBearbeitenMaschinenstundensatz.Text = "Summe Variable Kosten";
            this.SummeVariableKostenBearbeitenMaschinenstundensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SummeFixeKostenBearbeitenMaschinenstundensatz
            // 
            this.SummeFixeKostenBearbeitenMaschinenstundensatz.Location = new System.Drawing.Point(16, 56);
            this.SummeFixeKostenBearbeitenMaschinenstundensatz.Name = "SummeFixeKostenBearbeitenMaschinenstundensatz";
            this.SummeFixeKostenBearbeitenMaschinenstundensatz.Size = new System.Drawing.Size(120, 23);
            this.SummeFixeKostenBearbeitenMaschinenstundensatz.TabIndex = 2;
            this.SummeFixeKostenBearbeitenMaschinenstundensatz.Text = "Summe Fixe Kosten";
            this.SummeFixeKostenBearbeitenMaschinenstundensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // KalkulatorischBearbeitenMaschinenstundensatz
            // 
            this.KalkulatorischBearbeitenMaschinenstundensatz.Location = new System.Drawing.Point(304, 24);
            this.KalkulatorischBearbeitenMaschinenstundensatz.Name = "KalkulatorischBearbeitenMaschinenstundensatz";
            this.KalkulatorischBearbeitenMaschinenstundensatz.Size = new System.Drawing.Size(80, 16);
            this.KalkulatorischBearbeitenMaschinenstundensatz.TabIndex = 1;
            this.KalkulatorischBearbeitenMaschinenstundensatz.Text = "kalkulatorisch";
            this.KalkulatorischBearbeitenMaschinenstundensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BilanziellBearbeitenMaschinenstundensatz
            // 
            this.BilanziellBearbeitenMaschinenstundensatz.Location = new System.Drawing.Point(592, 24);
            this.BilanziellBearbeitenMaschinenstundensatz.Name = "BilanziellBearbeitenMaschinenstundensatz";
            this.BilanziellBearbeitenMaschinenstundensatz.Size = new System.Drawing.Size(64, 23);
            this.BilanziellBearbeitenMaschinenstundensatz.TabIndex = 0;
            this.BilanziellBearbeitenMaschinenstundensatz.Text = "bilanziell";
            this.BilanziellBearbeitenMaschinenstundensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GroupBoxRüstenMaschinenstundensatz
            // 
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.groupBox13);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.groupBox14);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.LaSummeFixeKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.LaSummeFixeKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.MaschinenminutensatzRüstenMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.MaschinenstundensatzRüstenMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.SummeVariableKostenRüstenMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.SummeFixeKostenRüstenMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.KalkulatorischRüstenMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Controls.Add(this.BilanziellRüstenMaschinenstundensatz);
            this.GroupBoxRüstenMaschinenstundensatz.Location = new System.Drawing.Point(8, 8);
            this.GroupBoxRüstenMaschinenstundensatz.Name = "GroupBoxRüstenMaschinenstundensatz";
            this.GroupBoxRüstenMaschinenstundensatz.Size = new System.Drawing.Size(776, 184);
            this.GroupBoxRüstenMaschinenstundensatz.TabIndex = 2;
            this.GroupBoxRüstenMaschinenstundensatz.TabStop = false;
            this.GroupBoxRüstenMaschinenstundensatz.Text = "Rüsten";
            // 
            // groupBox13
            // 
            this.groupBox13.Location = new System.Drawing.Point(232, 8);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(2, 170);
            this.groupBox13.TabIndex = 57;
            this.groupBox13.TabStop = false;
            // 
            // groupBox14
            // 
            this.groupBox14.Location = new System.Drawing.Point(512, 8);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(2, 170);
            this.groupBox14.TabIndex = 51;
            this.groupBox14.TabStop = false;
            // 
            // LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit
            // 
            this.LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.Location = new System.Drawing.Point(688, 152);
            this.LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.Name = "LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit";
            this.LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.TabIndex = 50;
            this.LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.Text = "€ / Minute";
            this.LaMaschinenminutensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz
            // 
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.Format = "n4";
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.Location = new System.Drawing.Point(560, 152);
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.Name = "tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz";
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.Protected = true;
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.ReadOnly = true;
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.TabIndex = 49;
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.TabStop = false;
            this.tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit
            // 
            this.LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 152);
            this.LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Name = "LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit";
            this.LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TabIndex = 48;
            this.LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Text = "€ / Minute";
            this.LaMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz
            // 
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.Format = "n4";
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.Location = new System.Drawing.Point(280, 152);
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.Name = "tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz";
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.Protected = true;
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.ReadOnly = true;
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.TabIndex = 47;
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.TabStop = false;
            this.tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit
            // 
            this.LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.Location = new System.Drawing.Point(688, 120);
            this.LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.Name = "LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit";
            this.LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.TabIndex = 46;
            this.LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaMaschinenstundensatzRüstenBilanziellMaschinenstundensatzlMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz
            // 
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.Format = "n4";
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.Location = new System.Drawing.Point(560, 120);
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.Name = "tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz";
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.Protected = true;
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.ReadOnly = true;
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.TabIndex = 45;
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.TabStop = false;
            this.tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit
            // 
            this.LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 120);
            this.LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Name = "LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit";
            this.LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TabIndex = 44;
            this.LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz
            // 
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.Format = "n4";
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.Location = new System.Drawing.Point(280, 120);
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.Name = "tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz";
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.Protected = true;
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.ReadOnly = true;
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.TabIndex = 43;
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.TabStop = false;
            this.tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit
            // 
            this.LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(688, 88);
            this.LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit.Name = "LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit";
            this.LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit.TabIndex = 42;
            this.LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeVariableKostenRüstenBilanziellMaschinenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz
            // 
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.Format = "n4";
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.Location = new System.Drawing.Point(560, 88);
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.Name = "tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz";
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.Protected = true;
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.ReadOnly = true;
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.TabIndex = 41;
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.TabStop = false;
            this.tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit
            // 
            this.LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Location = new System.Drawing.Point(408, 88);
            this.LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Name = "LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit";
            this.LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Size = new System.Drawing.Size(64, 23);
            this.LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TabIndex = 40;
            this.LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeVariableKostenRüstenKalkulatorischMaschinenstundensatzMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz
            // 
            this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.BackColor = System.Drawing.Color.Beige;
            this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.Format = "n4";
            this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.Location = new System.Drawing.Point(280, 88);
            this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.Name = "tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz";
            this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.Protected = true;
            this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.ReadOnly = true;
            this.tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.Size = new System.Drawing.Size(120, 21);
        }
    }
}
