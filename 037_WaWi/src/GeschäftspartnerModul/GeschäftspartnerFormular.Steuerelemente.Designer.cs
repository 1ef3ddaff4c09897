using WindowsControlLibrary;

namespace GeschäftspartnerModul {
	public partial class GeschäftspartnerFormular : ZephirBaseForm {
		#region InitializeComponentPart5()
		private void InitializeComponentPart5() {
			// 
			// tbQuartal
			// 
			this.tbQuartal.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbQuartal.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			// 
			// tbJahrP
			// 
			this.tbJahrP.BackColor = System.Drawing.SystemColors.Window;
			this.tbJahrP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbJahrP.Format = null;
			this.tbJahrP.Location = new System.Drawing.Point(115, 16);
			this.tbJahrP.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
			this.tbJahrP.MinValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
			this.tbJahrP.Name = "tbJahrP";
			this.tbJahrP.Size = new System.Drawing.Size(29, 21);
			this.tbJahrP.TabIndex = 39;
			this.tbJahrP.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbJahrP.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			// 
			// tbWerbekostenP
			// 
			this.tbWerbekostenP.BackColor = System.Drawing.SystemColors.Window;
			this.tbWerbekostenP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWerbekostenP.Format = null;
			this.tbWerbekostenP.Location = new System.Drawing.Point(115, 88);
			this.tbWerbekostenP.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
			this.tbWerbekostenP.MinValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
			this.tbWerbekostenP.Name = "tbWerbekostenP";
			this.tbWerbekostenP.Size = new System.Drawing.Size(29, 21);
			this.tbWerbekostenP.TabIndex = 39;
			this.tbWerbekostenP.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbWerbekostenP.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			// 
			// tbKooperationP
			// 
			this.tbKooperationP.BackColor = System.Drawing.SystemColors.Window;
			this.tbKooperationP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKooperationP.Format = null;
			this.tbKooperationP.Location = new System.Drawing.Point(115, 64);
			this.tbKooperationP.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
			this.tbKooperationP.MinValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
			this.tbKooperationP.Name = "tbKooperationP";
			this.tbKooperationP.Size = new System.Drawing.Size(29, 21);
			this.tbKooperationP.TabIndex = 39;
			this.tbKooperationP.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbKooperationP.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			// 
			// label144
			// 
			this.label144.Location = new System.Drawing.Point(144, 112);
			this.label144.Name = "label144";
			this.label144.Size = new System.Drawing.Size(15, 21);
			this.label144.TabIndex = 28;
			this.label144.Text = "%";
			this.label144.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSonstige1
			// 
			this.tbSonstige1.BackColor = System.Drawing.SystemColors.Window;
			this.tbSonstige1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSonstige1.Format = "n";
			this.tbSonstige1.Location = new System.Drawing.Point(173, 112);
			this.tbSonstige1.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
			this.tbSonstige1.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
			this.tbSonstige1.Name = "tbSonstige1";
			this.tbSonstige1.Size = new System.Drawing.Size(105, 21);
			this.tbSonstige1.TabIndex = 35;
			this.tbSonstige1.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbSonstige1.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			// 
			// label145
			// 
			this.label145.Location = new System.Drawing.Point(10, 112);
			this.label145.Name = "label145";
			this.label145.Size = new System.Drawing.Size(67, 21);
			this.label145.TabIndex = 24;
			this.label145.Text = "Sonstige 1";
			this.label145.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSonstige1P
			// 
			this.tbSonstige1P.BackColor = System.Drawing.SystemColors.Window;
			this.tbSonstige1P.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSonstige1P.Format = null;
			this.tbSonstige1P.Location = new System.Drawing.Point(115, 112);
			this.tbSonstige1P.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
			this.tbSonstige1P.MinValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
			this.tbSonstige1P.Name = "tbSonstige1P";
			this.tbSonstige1P.Size = new System.Drawing.Size(29, 21);
			this.tbSonstige1P.TabIndex = 39;
			this.tbSonstige1P.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSonstige1P.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			// 
			// label146
			// 
			this.label146.Location = new System.Drawing.Point(10, 136);
			this.label146.Name = "label146";
			this.label146.Size = new System.Drawing.Size(67, 21);
			this.label146.TabIndex = 24;
			this.label146.Text = "Sonstige 2";
			this.label146.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSonstige2P
			// 
			this.tbSonstige2P.BackColor = System.Drawing.SystemColors.Window;
			this.tbSonstige2P.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSonstige2P.Format = null;
			this.tbSonstige2P.Location = new System.Drawing.Point(115, 136);
			this.tbSonstige2P.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
			this.tbSonstige2P.MinValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
			this.tbSonstige2P.Name = "tbSonstige2P";
			this.tbSonstige2P.Size = new System.Drawing.Size(29, 21);
			this.tbSonstige2P.TabIndex = 39;
			this.tbSonstige2P.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSonstige2P.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			// 
			// label147
			// 
			this.label147.Location = new System.Drawing.Point(144, 136);
			this.label147.Name = "label147";
			this.label147.Size = new System.Drawing.Size(15, 21);
			this.label147.TabIndex = 28;
			this.label147.Text = "%";
			this.label147.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSonstige2
			// 
			this.tbSonstige2.BackColor = System.Drawing.SystemColors.Window;
			this.tbSonstige2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSonstige2.Format = "n";
			this.tbSonstige2.Location = new System.Drawing.Point(173, 136);
			this.tbSonstige2.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
			this.tbSonstige2.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
			this.tbSonstige2.Name = "tbSonstige2";
			this.tbSonstige2.Size = new System.Drawing.Size(105, 21);
			this.tbSonstige2.TabIndex = 35;
			this.tbSonstige2.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbSonstige2.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			// 
			// label150
			// 
			this.label150.Location = new System.Drawing.Point(144, 192);
			this.label150.Name = "label150";
			this.label150.Size = new System.Drawing.Size(15, 21);
			this.label150.TabIndex = 28;
			this.label150.Text = "%";
			this.label150.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbGesamt
			// 
			this.tbGesamt.BackColor = System.Drawing.Color.Beige;
			this.tbGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamt.Format = "n";
			this.tbGesamt.Location = new System.Drawing.Point(173, 192);
			this.tbGesamt.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
			this.tbGesamt.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
			this.tbGesamt.Name = "tbGesamt";
			this.tbGesamt.Protected = true;
			this.tbGesamt.ProtectedSperre = true;
			this.tbGesamt.ReadOnly = true;
			this.tbGesamt.Size = new System.Drawing.Size(105, 21);
			this.tbGesamt.TabIndex = 35;
			this.tbGesamt.TabStop = false;
			this.tbGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label151
			// 
			this.label151.Location = new System.Drawing.Point(10, 192);
			this.label151.Name = "label151";
			this.label151.Size = new System.Drawing.Size(53, 21);
			this.label151.TabIndex = 24;
			this.label151.Text = "Gesamt";
			this.label151.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbGesamtP
			// 
			this.tbGesamtP.BackColor = System.Drawing.Color.Beige;
			this.tbGesamtP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamtP.Format = null;
			this.tbGesamtP.Location = new System.Drawing.Point(115, 192);
			this.tbGesamtP.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
			this.tbGesamtP.MinValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
			this.tbGesamtP.Name = "tbGesamtP";
			this.tbGesamtP.Protected = true;
			this.tbGesamtP.ProtectedSperre = true;
			this.tbGesamtP.ReadOnly = true;
			this.tbGesamtP.Size = new System.Drawing.Size(29, 21);
			this.tbGesamtP.TabIndex = 39;
			this.tbGesamtP.TabStop = false;
			this.tbGesamtP.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// label142
			// 
			this.label142.Location = new System.Drawing.Point(144, 16);
			this.label142.Name = "label142";
			this.label142.Size = new System.Drawing.Size(15, 21);
			this.label142.TabIndex = 28;
			this.label142.Text = "%";
			this.label142.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.tbSaldoAktuell);
			this.groupBox2.Controls.Add(this.tbSaldovortragAktuell);
			this.groupBox2.Controls.Add(this.tbSaldoVortragVorjahr);
			this.groupBox2.Controls.Add(this.tbSaldoVortrag2Vorjahr);
			this.groupBox2.Controls.Add(this.tbSaldo2Vorjahr);
			this.groupBox2.Controls.Add(this.tbSaldoVorjahr);
			this.groupBox2.Controls.Add(this.label59);
			this.groupBox2.Controls.Add(this.label60);
			this.groupBox2.Controls.Add(this.label61);
			this.groupBox2.Controls.Add(this.label62);
			this.groupBox2.Controls.Add(this.label63);
			this.groupBox2.Location = new System.Drawing.Point(0, 490);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(600, 106);
			this.groupBox2.TabIndex = 26;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Salden";
			// 
			// tbSaldoAktuell
			// 
			this.tbSaldoAktuell.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSaldoAktuell.Location = new System.Drawing.Point(120, 32);
			this.tbSaldoAktuell.Name = "tbSaldoAktuell";
			this.tbSaldoAktuell.Protected = false;
			this.tbSaldoAktuell.Size = new System.Drawing.Size(144, 21);
			this.tbSaldoAktuell.TabIndex = 45;
			// 
			// tbSaldovortragAktuell
			// 
			this.tbSaldovortragAktuell.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSaldovortragAktuell.Location = new System.Drawing.Point(280, 32);
			this.tbSaldovortragAktuell.Name = "tbSaldovortragAktuell";
			this.tbSaldovortragAktuell.Protected = false;
			this.tbSaldovortragAktuell.Size = new System.Drawing.Size(144, 21);
			this.tbSaldovortragAktuell.TabIndex = 3;
			// 
			// tbSaldoVortragVorjahr
			// 
			this.tbSaldoVortragVorjahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSaldoVortragVorjahr.Location = new System.Drawing.Point(280, 56);
			this.tbSaldoVortragVorjahr.Name = "tbSaldoVortragVorjahr";
			this.tbSaldoVortragVorjahr.Protected = false;
			this.tbSaldoVortragVorjahr.Size = new System.Drawing.Size(144, 21);
			this.tbSaldoVortragVorjahr.TabIndex = 4;
			// 
			// tbSaldoVortrag2Vorjahr
			// 
			this.tbSaldoVortrag2Vorjahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSaldoVortrag2Vorjahr.Location = new System.Drawing.Point(280, 80);
			this.tbSaldoVortrag2Vorjahr.Name = "tbSaldoVortrag2Vorjahr";
			this.tbSaldoVortrag2Vorjahr.Protected = false;
			this.tbSaldoVortrag2Vorjahr.Size = new System.Drawing.Size(144, 21);
			this.tbSaldoVortrag2Vorjahr.TabIndex = 5;
			// 
			// tbSaldo2Vorjahr
			// 
			this.tbSaldo2Vorjahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSaldo2Vorjahr.Location = new System.Drawing.Point(120, 80);
			this.tbSaldo2Vorjahr.Name = "tbSaldo2Vorjahr";
			this.tbSaldo2Vorjahr.Protected = false;
			this.tbSaldo2Vorjahr.Size = new System.Drawing.Size(144, 21);
			this.tbSaldo2Vorjahr.TabIndex = 2;
			// 
			// tbSaldoVorjahr
			// 
			this.tbSaldoVorjahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSaldoVorjahr.Location = new System.Drawing.Point(120, 56);
			this.tbSaldoVorjahr.Name = "tbSaldoVorjahr";
			this.tbSaldoVorjahr.Protected = false;
			this.tbSaldoVorjahr.Size = new System.Drawing.Size(144, 21);
			this.tbSaldoVorjahr.TabIndex = 1;
			// 
			// label59
			// 
			this.label59.Location = new System.Drawing.Point(120, 8);
			this.label59.Name = "label59";
			this.label59.Size = new System.Drawing.Size(48, 21);
			this.label59.TabIndex = 0;
			this.label59.Text = "Saldo";
			this.label59.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label60
			// 
			this.label60.Location = new System.Drawing.Point(280, 8);
			this.label60.Name = "label60";
			this.label60.Size = new System.Drawing.Size(80, 21);
			this.label60.TabIndex = 1;
			this.label60.Text = "Saldovortrag";
			this.label60.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label61
			// 
			this.label61.Location = new System.Drawing.Point(16, 80);
			this.label61.Name = "label61";
			this.label61.Size = new System.Drawing.Size(82, 21);
			this.label61.TabIndex = 4;
			this.label61.Text = "Vor-Vorjahr";
			this.label61.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label62
			// 
			this.label62.Location = new System.Drawing.Point(16, 56);
			this.label62.Name = "label62";
			this.label62.Size = new System.Drawing.Size(61, 21);
			this.label62.TabIndex = 3;
			this.label62.Text = "Vorjahr";
			this.label62.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label63
			// 
			this.label63.Location = new System.Drawing.Point(16, 32);
			this.label63.Name = "label63";
			this.label63.Size = new System.Drawing.Size(47, 21);
			this.label63.TabIndex = 2;
			this.label63.Text = "Aktuell";
			this.label63.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.tbUSGesamt);
			this.groupBox4.Controls.Add(this.tbUHGesamt);
			this.groupBox4.Controls.Add(this.label65);
			this.groupBox4.Controls.Add(this.tbUSVormon);
			this.groupBox4.Controls.Add(this.tbUSnMon);
			this.groupBox4.Controls.Add(this.tbUSVorjahr);
			this.groupBox4.Controls.Add(this.tbUSLMVorjahr);
			this.groupBox4.Controls.Add(this.tbUHVorjahr);
			this.groupBox4.Controls.Add(this.tbUHLMVorjahr);
			this.groupBox4.Controls.Add(this.tbUHlfdJahr);
			this.groupBox4.Controls.Add(this.tbUSlfdJahr);
			this.groupBox4.Controls.Add(this.tbUHnMon);
			this.groupBox4.Controls.Add(this.tbUHlfdMon);
			this.groupBox4.Controls.Add(this.tbUHVormon);
			this.groupBox4.Controls.Add(this.tbUSlfdMon);
			this.groupBox4.Controls.Add(this.tbLetztUmsatz);
			this.groupBox4.Controls.Add(this.label33);
			this.groupBox4.Controls.Add(this.tbBuchText);
			this.groupBox4.Controls.Add(this.dateLtzBuchung);
			this.groupBox4.Controls.Add(this.label48);
			this.groupBox4.Controls.Add(this.label49);
			this.groupBox4.Controls.Add(this.label50);
			this.groupBox4.Controls.Add(this.label51);
			this.groupBox4.Controls.Add(this.label52);
			this.groupBox4.Controls.Add(this.label53);
			this.groupBox4.Controls.Add(this.label55);
			this.groupBox4.Controls.Add(this.label56);
			this.groupBox4.Controls.Add(this.label57);
			this.groupBox4.Controls.Add(this.label58);
			this.groupBox4.Location = new System.Drawing.Point(0, 220);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(600, 270);
			this.groupBox4.TabIndex = 25;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Umsätze";
			// 
			// tbUSGesamt
			// 
			this.tbUSGesamt.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUSGesamt.Location = new System.Drawing.Point(120, 88);
			this.tbUSGesamt.Name = "tbUSGesamt";
			this.tbUSGesamt.Protected = false;
			this.tbUSGesamt.Size = new System.Drawing.Size(144, 21);
			this.tbUSGesamt.TabIndex = 41;
			// 
			// tbUHGesamt
			// 
			this.tbUHGesamt.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUHGesamt.Location = new System.Drawing.Point(280, 88);
			this.tbUHGesamt.Name = "tbUHGesamt";
			this.tbUHGesamt.Protected = false;
			this.tbUHGesamt.Size = new System.Drawing.Size(144, 21);
			this.tbUHGesamt.TabIndex = 42;
			// 
			// label65
			// 
			this.label65.Location = new System.Drawing.Point(16, 88);
			this.label65.Name = "label65";
			this.label65.Size = new System.Drawing.Size(61, 21);
			this.label65.TabIndex = 43;
			this.label65.Text = "Gesamt";
			this.label65.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbUSVormon
			// 
			this.tbUSVormon.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUSVormon.Location = new System.Drawing.Point(120, 160);
			this.tbUSVormon.Name = "tbUSVormon";
			this.tbUSVormon.Protected = false;
			this.tbUSVormon.Size = new System.Drawing.Size(144, 21);
			this.tbUSVormon.TabIndex = 7;
			// 
			// tbUSnMon
			// 
			this.tbUSnMon.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUSnMon.Location = new System.Drawing.Point(120, 112);
			this.tbUSnMon.Name = "tbUSnMon";
			this.tbUSnMon.Protected = false;
			this.tbUSnMon.Size = new System.Drawing.Size(144, 21);
			this.tbUSnMon.TabIndex = 3;
			// 
			// tbUSVorjahr
			// 
			this.tbUSVorjahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUSVorjahr.Location = new System.Drawing.Point(120, 240);
			this.tbUSVorjahr.Name = "tbUSVorjahr";
			this.tbUSVorjahr.Protected = false;
			this.tbUSVorjahr.Size = new System.Drawing.Size(144, 21);
			this.tbUSVorjahr.TabIndex = 13;
			// 
			// tbUSLMVorjahr
			// 
			this.tbUSLMVorjahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUSLMVorjahr.Location = new System.Drawing.Point(120, 208);
			this.tbUSLMVorjahr.Name = "tbUSLMVorjahr";
			this.tbUSLMVorjahr.Protected = false;
			this.tbUSLMVorjahr.Size = new System.Drawing.Size(144, 21);
			this.tbUSLMVorjahr.TabIndex = 11;
			// 
			// tbUHVorjahr
			// 
			this.tbUHVorjahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUHVorjahr.Location = new System.Drawing.Point(280, 240);
			this.tbUHVorjahr.Name = "tbUHVorjahr";
			this.tbUHVorjahr.Protected = false;
			this.tbUHVorjahr.Size = new System.Drawing.Size(144, 21);
			this.tbUHVorjahr.TabIndex = 14;
			// 
			// tbUHLMVorjahr
			// 
			this.tbUHLMVorjahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUHLMVorjahr.Location = new System.Drawing.Point(280, 208);
			this.tbUHLMVorjahr.Name = "tbUHLMVorjahr";
			this.tbUHLMVorjahr.Protected = false;
			this.tbUHLMVorjahr.Size = new System.Drawing.Size(144, 21);
			this.tbUHLMVorjahr.TabIndex = 12;
			// 
			// tbUHlfdJahr
			// 
			this.tbUHlfdJahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUHlfdJahr.Location = new System.Drawing.Point(280, 184);
			this.tbUHlfdJahr.Name = "tbUHlfdJahr";
			this.tbUHlfdJahr.Protected = false;
			this.tbUHlfdJahr.Size = new System.Drawing.Size(144, 21);
			this.tbUHlfdJahr.TabIndex = 10;
			// 
			// tbUSlfdJahr
			// 
			this.tbUSlfdJahr.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUSlfdJahr.Location = new System.Drawing.Point(120, 184);
			this.tbUSlfdJahr.Name = "tbUSlfdJahr";
			this.tbUSlfdJahr.Protected = false;
			this.tbUSlfdJahr.Size = new System.Drawing.Size(144, 21);
			this.tbUSlfdJahr.TabIndex = 9;
			// 
			// tbUHnMon
			// 
			this.tbUHnMon.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUHnMon.Location = new System.Drawing.Point(280, 112);
			this.tbUHnMon.Name = "tbUHnMon";
			this.tbUHnMon.Protected = false;
			this.tbUHnMon.Size = new System.Drawing.Size(144, 21);
			this.tbUHnMon.TabIndex = 4;
			// 
			// tbUHlfdMon
			// 
			this.tbUHlfdMon.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUHlfdMon.Location = new System.Drawing.Point(280, 136);
			this.tbUHlfdMon.Name = "tbUHlfdMon";
			this.tbUHlfdMon.Protected = false;
			this.tbUHlfdMon.Size = new System.Drawing.Size(144, 21);
			this.tbUHlfdMon.TabIndex = 6;
			// 
			// tbUHVormon
			// 
			this.tbUHVormon.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUHVormon.Location = new System.Drawing.Point(280, 160);
			this.tbUHVormon.Name = "tbUHVormon";
			this.tbUHVormon.Protected = false;
			this.tbUHVormon.Size = new System.Drawing.Size(144, 21);
			this.tbUHVormon.TabIndex = 8;
			// 
			// tbUSlfdMon
			// 
			this.tbUSlfdMon.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbUSlfdMon.Location = new System.Drawing.Point(120, 136);
			this.tbUSlfdMon.Name = "tbUSlfdMon";
			this.tbUSlfdMon.Protected = false;
			this.tbUSlfdMon.Size = new System.Drawing.Size(144, 21);
			this.tbUSlfdMon.TabIndex = 5;
			// 
			// tbLetztUmsatz
			// 
			this.tbLetztUmsatz.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbLetztUmsatz.Location = new System.Drawing.Point(120, 16);
			this.tbLetztUmsatz.Name = "tbLetztUmsatz";
			this.tbLetztUmsatz.Protected = false;
			this.tbLetztUmsatz.Size = new System.Drawing.Size(144, 21);
			this.tbLetztUmsatz.TabIndex = 0;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(16, 40);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(82, 21);
			this.label33.TabIndex = 40;
			this.label33.Text = "Buchungstext";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBuchText
			// 
			this.tbBuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbBuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBuchText.Location = new System.Drawing.Point(120, 40);
			this.tbBuchText.Name = "tbBuchText";
			this.tbBuchText.Size = new System.Drawing.Size(144, 21);
			this.tbBuchText.TabIndex = 2;
			// 
			// dateLtzBuchung
			// 
			this.dateLtzBuchung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateLtzBuchung.Location = new System.Drawing.Point(336, 16);
			this.dateLtzBuchung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateLtzBuchung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateLtzBuchung.Name = "dateLtzBuchung";
			this.dateLtzBuchung.Size = new System.Drawing.Size(88, 21);
			this.dateLtzBuchung.TabIndex = 1;
			// 
			// label48
			// 
			this.label48.Location = new System.Drawing.Point(16, 16);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(90, 21);
			this.label48.TabIndex = 0;
			this.label48.Text = "Letzter Umsatz";
			this.label48.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label49
			// 
			this.label49.Location = new System.Drawing.Point(280, 16);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(46, 21);
			this.label49.TabIndex = 1;
			this.label49.Text = "Datum";
			this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label50
			// 
			this.label50.Location = new System.Drawing.Point(280, 64);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(93, 21);
			this.label50.TabIndex = 3;
			this.label50.Text = "Umsatz Haben";
			this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label51
			// 
			this.label51.Location = new System.Drawing.Point(120, 64);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(77, 21);
			this.label51.TabIndex = 2;
			this.label51.Text = "Umsatz Soll";
			this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label52
			// 
			this.label52.Location = new System.Drawing.Point(16, 112);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(82, 21);
			this.label52.TabIndex = 6;
			this.label52.Text = "Folgeperiode";
			this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label53
			// 
			this.label53.Location = new System.Drawing.Point(16, 136);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(82, 21);
			this.label53.TabIndex = 7;
			this.label53.Text = "Akt. Periode";
			this.label53.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label55
			// 
			this.label55.Location = new System.Drawing.Point(16, 160);
			this.label55.Name = "label55";
			this.label55.Size = new System.Drawing.Size(75, 21);
			this.label55.TabIndex = 8;
			this.label55.Text = "Vorperiode";
			this.label55.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label56
			// 
			this.label56.Location = new System.Drawing.Point(16, 184);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(63, 21);
			this.label56.TabIndex = 9;
			this.label56.Text = "Akt. Jahr";
			this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label57
			// 
			this.label57.Location = new System.Drawing.Point(16, 208);
			this.label57.Name = "label57";
			this.label57.Size = new System.Drawing.Size(98, 21);
			this.label57.TabIndex = 10;
			this.label57.Text = "Ltz. Per. Vorjahr";
			this.label57.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label58
			// 
			this.label58.Location = new System.Drawing.Point(16, 240);
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size(47, 21);
			this.label58.TabIndex = 11;
			this.label58.Text = "Vorjahr";
			this.label58.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbKuNeu
			// 
			this.cbKuNeu.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbKuNeu.Location = new System.Drawing.Point(0, 0);
			this.cbKuNeu.Name = "cbKuNeu";
			this.cbKuNeu.Size = new System.Drawing.Size(104, 24);
			this.cbKuNeu.TabIndex = 0;
			// 
			// druckMenü
			// 
			this.druckMenü.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miGeschäftspartner,
            this.miAdressliste});
			// 
			// miGeschäftspartner
			// 
			this.miGeschäftspartner.Index = 0;
			this.miGeschäftspartner.Text = "Geschäftspartner";
			this.miGeschäftspartner.Click += new System.EventHandler(this.miGeschäftspartner_Click);
			// 
			// miAdressliste
			// 
			this.miAdressliste.Index = 1;
			this.miAdressliste.Text = "Adressliste";
			this.miAdressliste.Click += new System.EventHandler(this.miAdressliste_Click);
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 52);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.ShowDialogOffen = false;
			this.ucSuchPanel.Size = new System.Drawing.Size(392, 596);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 1;
			this.ucSuchPanel.Load += new System.EventHandler(this.ucSuchPanel_Load);
			// 
			// GeschäftspartnerFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 681);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.MinimumSize = new System.Drawing.Size(1016, 708);
			this.Name = "GeschäftspartnerFormular";
			this.Resize += new System.EventHandler(this.GeschäftspartnerFormular_Resize);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabPageKunde.ResumeLayout(false);
			this.gbLetzteVorgänge.ResumeLayout(false);
			this.gbLetzteVorgänge.PerformLayout();
			this.paLetzteBelege.ResumeLayout(false);
			this.paLetzteBelege.PerformLayout();
			this.gbKontakte.ResumeLayout(false);
			this.gbKontakte.PerformLayout();
			this.gbStamm.ResumeLayout(false);
			this.gbStamm.PerformLayout();
			this.tabPageAnsprech.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.gbAspStamm.ResumeLayout(false);
			this.gbAspStamm.PerformLayout();
			this.tabPageFaktura.ResumeLayout(false);
			this.gbMahnwesen.ResumeLayout(false);
			this.gbMahnwesen.PerformLayout();
			this.gbBonität.ResumeLayout(false);
			this.gbBonität.PerformLayout();
			this.gbFaktBank.ResumeLayout(false);
			this.gbFibu.ResumeLayout(false);
			this.gbFibu.PerformLayout();
			this.tabPageBelege.ResumeLayout(false);
			this.tabPageDokumente.ResumeLayout(false);
			this.focusableGroupBox2.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.tabPageLogistik.ResumeLayout(false);
			this.gbVDA.ResumeLayout(false);
			this.gbVDA.PerformLayout();
			this.gbFrachtpostCodierung.ResumeLayout(false);
			this.gbFrachtpostCodierung.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.tabPagePlanung.ResumeLayout(false);
			this.gbGewährteZuschüsse.ResumeLayout(false);
			this.gbGewährteZuschüsse.PerformLayout();
			this.gbGeplanteZuschüsse.ResumeLayout(false);
			this.gbGeplanteZuschüsse.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
