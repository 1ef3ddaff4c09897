/*
 * Lays out the depreciation, variable cost and machine rate tab controls, and wires the editable
 * inputs to one shared Validating handler.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using System.Xml.Serialization;




namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
{
	public partial class MaschinenstundensatzrechnungFormular : ZephirDialog
	{
		/// <summary>
		/// Beige boxes are read-only and skipped by Tab, and raKalkulatorisch starts checked.
		/// </summary>
		private void InitializeComponentPart3()
		{
            this.tbNutzungsdauerBilanziell.Location = new System.Drawing.Point(584, 56);
            this.tbNutzungsdauerBilanziell.MaxLength = 10;
            this.tbNutzungsdauerBilanziell.MinValue = 0;
            this.tbNutzungsdauerBilanziell.Name = "tbNutzungsdauerBilanziell";
            this.tbNutzungsdauerBilanziell.Size = new System.Drawing.Size(112, 21);
            this.tbNutzungsdauerBilanziell.TabIndex = 24;
            this.tbNutzungsdauerBilanziell.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // LaAbschreibungsdauerKalkulatorischJahre
            // 
            this.LaAbschreibungsdauerKalkulatorischJahre.Location = new System.Drawing.Point(496, 56);
            this.LaAbschreibungsdauerKalkulatorischJahre.Name = "LaAbschreibungsdauerKalkulatorischJahre";
            this.LaAbschreibungsdauerKalkulatorischJahre.Size = new System.Drawing.Size(64, 20);
            this.LaAbschreibungsdauerKalkulatorischJahre.TabIndex = 130;
            this.LaAbschreibungsdauerKalkulatorischJahre.Text = "Jahre";
            this.LaAbschreibungsdauerKalkulatorischJahre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Kalkulatorisch
            // 
            this.Kalkulatorisch.Location = new System.Drawing.Point(416, 16);
            this.Kalkulatorisch.Name = "Kalkulatorisch";
            this.Kalkulatorisch.Size = new System.Drawing.Size(104, 16);
            this.Kalkulatorisch.TabIndex = 125;
            this.Kalkulatorisch.Text = "kalkulatorisch";
            this.Kalkulatorisch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNutzungsdauerKalkulatorisch
            // 
            this.tbNutzungsdauerKalkulatorisch.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNutzungsdauerKalkulatorisch.Format = "";
            this.tbNutzungsdauerKalkulatorisch.Location = new System.Drawing.Point(376, 56);
            this.tbNutzungsdauerKalkulatorisch.MaxLength = 10;
            this.tbNutzungsdauerKalkulatorisch.MinValue = 0;
            this.tbNutzungsdauerKalkulatorisch.Name = "tbNutzungsdauerKalkulatorisch";
            this.tbNutzungsdauerKalkulatorisch.Size = new System.Drawing.Size(112, 21);
            this.tbNutzungsdauerKalkulatorisch.TabIndex = 17;
            this.tbNutzungsdauerKalkulatorisch.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // Bilanziell
            // 
            this.Bilanziell.Location = new System.Drawing.Point(640, 16);
            this.Bilanziell.Name = "Bilanziell";
            this.Bilanziell.Size = new System.Drawing.Size(80, 16);
            this.Bilanziell.TabIndex = 126;
            this.Bilanziell.Text = "bilanziell";
            this.Bilanziell.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaAbschreibungsdauerBilanziellJahre
            // 
            this.LaAbschreibungsdauerBilanziellJahre.Location = new System.Drawing.Point(704, 56);
            this.LaAbschreibungsdauerBilanziellJahre.Name = "LaAbschreibungsdauerBilanziellJahre";
            this.LaAbschreibungsdauerBilanziellJahre.Size = new System.Drawing.Size(64, 20);
            this.LaAbschreibungsdauerBilanziellJahre.TabIndex = 131;
            this.LaAbschreibungsdauerBilanziellJahre.Text = "Jahre";
            this.LaAbschreibungsdauerBilanziellJahre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox11
            // 
            this.groupBox11.Location = new System.Drawing.Point(360, 8);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(2, 510);
            this.groupBox11.TabIndex = 195;
            this.groupBox11.TabStop = false;
            // 
            // groupBox12
            // 
            this.groupBox12.Location = new System.Drawing.Point(568, 8);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(2, 510);
            this.groupBox12.TabIndex = 196;
            this.groupBox12.TabStop = false;
            // 
            // tabVariableKosten
            // 
            this.tabVariableKosten.Controls.Add(this.EnergiekostenRüstzeit);
            this.tabVariableKosten.Controls.Add(this.GroupBoxBearbeitenVariableKosten);
            this.tabVariableKosten.Controls.Add(this.GroupBoxRüstenVariableKosten);
            this.tabVariableKosten.Location = new System.Drawing.Point(4, 24);
            this.tabVariableKosten.Name = "tabVariableKosten";
            this.tabVariableKosten.Size = new System.Drawing.Size(792, 620);
            this.tabVariableKosten.TabIndex = 6;
            this.tabVariableKosten.Text = "Variable Kosten";
            // 
            // EnergiekostenRüstzeit
            // 
            this.EnergiekostenRüstzeit.AutoSize = true;
            this.EnergiekostenRüstzeit.Location = new System.Drawing.Point(24, 40);
            this.EnergiekostenRüstzeit.Name = "EnergiekostenRüstzeit";
            this.EnergiekostenRüstzeit.Size = new System.Drawing.Size(87, 15);
            this.EnergiekostenRüstzeit.TabIndex = 4;
            this.EnergiekostenRüstzeit.Text = "Energiekosten";
            this.EnergiekostenRüstzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GroupBoxBearbeitenVariableKosten
            // 
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.EnergiekostenBearbeitungszeit);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.groupBox19);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.groupBox4);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.SonstigeKostenBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.SonstigeKostenProStundeBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.groupBox3);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.tbEnergiekostenBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.EnergiekostenBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.tbStromkostenBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.tbStromverbrauchBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.StromkostenBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.StromverbrauchBearbeitungszeitVariableKosten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.tbSummeVariableKostenBearbeiten);
            this.GroupBoxBearbeitenVariableKosten.Controls.Add(this.SummeVariableKostenBearbeiten);
            this.GroupBoxBearbeitenVariableKosten.Location = new System.Drawing.Point(8, 304);
            this.GroupBoxBearbeitenVariableKosten.Name = "GroupBoxBearbeitenVariableKosten";
            this.GroupBoxBearbeitenVariableKosten.Size = new System.Drawing.Size(472, 296);
            this.GroupBoxBearbeitenVariableKosten.TabIndex = 3;
            this.GroupBoxBearbeitenVariableKosten.TabStop = false;
            this.GroupBoxBearbeitenVariableKosten.Text = "Bearbeiten";
            // 
            // EnergiekostenBearbeitungszeit
            // 
            this.EnergiekostenBearbeitungszeit.AutoSize = true;
            this.EnergiekostenBearbeitungszeit.Location = new System.Drawing.Point(16, 24);
            this.EnergiekostenBearbeitungszeit.Name = "EnergiekostenBearbeitungszeit";
            this.EnergiekostenBearbeitungszeit.Size = new System.Drawing.Size(87, 15);
            this.EnergiekostenBearbeitungszeit.TabIndex = 14;
            this.EnergiekostenBearbeitungszeit.Text = "Energiekosten";
            this.EnergiekostenBearbeitungszeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox19
            // 
            this.groupBox19.Location = new System.Drawing.Point(8, 32);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(455, 3);
            this.groupBox19.TabIndex = 30;
            this.groupBox19.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(8, 232);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(455, 3);
            this.groupBox4.TabIndex = 29;
            this.groupBox4.TabStop = false;
            // 
            // SonstigeKostenBearbeitungszeitVariableKosten
            // 
            this.SonstigeKostenBearbeitungszeitVariableKosten.AutoSize = true;
            this.SonstigeKostenBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(16, 160);
            this.SonstigeKostenBearbeitungszeitVariableKosten.Name = "SonstigeKostenBearbeitungszeitVariableKosten";
            this.SonstigeKostenBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(98, 15);
            this.SonstigeKostenBearbeitungszeitVariableKosten.TabIndex = 28;
            this.SonstigeKostenBearbeitungszeitVariableKosten.Text = "Sonstige Kosten";
            this.SonstigeKostenBearbeitungszeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit
            // 
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.Location = new System.Drawing.Point(384, 192);
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.Name = "LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit";
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.Size = new System.Drawing.Size(80, 20);
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.TabIndex = 27;
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSonstigeKostenProStundeBearbeitungszeitVariableKosten
            // 
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Format = "n4";
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(272, 192);
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Name = "tbSonstigeKostenProStundeBearbeitungszeitVariableKosten";
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.TabIndex = 21;
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // SonstigeKostenProStundeBearbeitungszeitVariableKosten
            // 
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.AutoSize = true;
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(24, 192);
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.Name = "SonstigeKostenProStundeBearbeitungszeitVariableKosten";
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(161, 15);
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.TabIndex = 25;
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.Text = "Sonstige Kosten pro Stunde";
            this.SonstigeKostenProStundeBearbeitungszeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(8, 168);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(455, 3);
            this.groupBox3.TabIndex = 24;
            this.groupBox3.TabStop = false;
            // 
            // LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit
            // 
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.Location = new System.Drawing.Point(384, 120);
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.Name = "LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit";
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.Size = new System.Drawing.Size(80, 20);
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.TabIndex = 23;
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEnergiekostenBearbeitungszeitVariableKosten
            // 
            this.tbEnergiekostenBearbeitungszeitVariableKosten.BackColor = System.Drawing.Color.Beige;
            this.tbEnergiekostenBearbeitungszeitVariableKosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEnergiekostenBearbeitungszeitVariableKosten.Format = "n4";
            this.tbEnergiekostenBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(272, 120);
            this.tbEnergiekostenBearbeitungszeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbEnergiekostenBearbeitungszeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbEnergiekostenBearbeitungszeitVariableKosten.Name = "tbEnergiekostenBearbeitungszeitVariableKosten";
            this.tbEnergiekostenBearbeitungszeitVariableKosten.Protected = true;
            this.tbEnergiekostenBearbeitungszeitVariableKosten.ReadOnly = true;
            this.tbEnergiekostenBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbEnergiekostenBearbeitungszeitVariableKosten.TabIndex = 20;
            this.tbEnergiekostenBearbeitungszeitVariableKosten.TabStop = false;
            this.tbEnergiekostenBearbeitungszeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // EnergiekostenBearbeitungszeitVariableKosten
            // 
            this.EnergiekostenBearbeitungszeitVariableKosten.AutoSize = true;
            this.EnergiekostenBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(24, 120);
            this.EnergiekostenBearbeitungszeitVariableKosten.Name = "EnergiekostenBearbeitungszeitVariableKosten";
            this.EnergiekostenBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(87, 15);
            this.EnergiekostenBearbeitungszeitVariableKosten.TabIndex = 21;
            this.EnergiekostenBearbeitungszeitVariableKosten.Text = "Energiekosten";
            this.EnergiekostenBearbeitungszeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaStromkostenBearbeitungszeitVariableKostenMandantenwährung
            // 
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.Location = new System.Drawing.Point(384, 88);
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.Name = "LaStromkostenBearbeitungszeitVariableKostenMandantenwährung";
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.Size = new System.Drawing.Size(80, 20);
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.TabIndex = 20;
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.Text = "€ / kWh";
            this.LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaStromverbrauchBearbeitungszeitVariableKostenEinheit
            // 
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit.Location = new System.Drawing.Point(384, 56);
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit.Name = "LaStromverbrauchBearbeitungszeitVariableKostenEinheit";
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit.Size = new System.Drawing.Size(80, 20);
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit.TabIndex = 19;
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit.Text = "kWh";
            this.LaStromverbrauchBearbeitungszeitVariableKostenEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbStromkostenBearbeitungszeitVariableKosten
            // 
            this.tbStromkostenBearbeitungszeitVariableKosten.BackColor = System.Drawing.Color.Beige;
            this.tbStromkostenBearbeitungszeitVariableKosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStromkostenBearbeitungszeitVariableKosten.Format = "n4";
            this.tbStromkostenBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(272, 88);
            this.tbStromkostenBearbeitungszeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbStromkostenBearbeitungszeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbStromkostenBearbeitungszeitVariableKosten.Name = "tbStromkostenBearbeitungszeitVariableKosten";
            this.tbStromkostenBearbeitungszeitVariableKosten.Protected = true;
            this.tbStromkostenBearbeitungszeitVariableKosten.ReadOnly = true;
            this.tbStromkostenBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbStromkostenBearbeitungszeitVariableKosten.TabIndex = 19;
            this.tbStromkostenBearbeitungszeitVariableKosten.TabStop = false;
            this.tbStromkostenBearbeitungszeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbStromkostenBearbeitungszeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbStromkostenBearbeitungszeitVariableKosten_TextChanged);
            // 
            // tbStromverbrauchBearbeitungszeitVariableKosten
            // 
            this.tbStromverbrauchBearbeitungszeitVariableKosten.Format = "n4";
            this.tbStromverbrauchBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(272, 56);
            this.tbStromverbrauchBearbeitungszeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbStromverbrauchBearbeitungszeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbStromverbrauchBearbeitungszeitVariableKosten.Name = "tbStromverbrauchBearbeitungszeitVariableKosten";
            this.tbStromverbrauchBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbStromverbrauchBearbeitungszeitVariableKosten.TabIndex = 18;
            this.tbStromverbrauchBearbeitungszeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbStromverbrauchBearbeitungszeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // StromkostenBearbeitungszeitVariableKosten
            // 
            this.StromkostenBearbeitungszeitVariableKosten.AutoSize = true;
            this.StromkostenBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(24, 88);
            this.StromkostenBearbeitungszeitVariableKosten.Name = "StromkostenBearbeitungszeitVariableKosten";
            this.StromkostenBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(77, 15);
            this.StromkostenBearbeitungszeitVariableKosten.TabIndex = 16;
            this.StromkostenBearbeitungszeitVariableKosten.Text = "Stromkosten";
            this.StromkostenBearbeitungszeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StromverbrauchBearbeitungszeitVariableKosten
            // 
            this.StromverbrauchBearbeitungszeitVariableKosten.AutoSize = true;
            this.StromverbrauchBearbeitungszeitVariableKosten.Location = new System.Drawing.Point(24, 56);
            this.StromverbrauchBearbeitungszeitVariableKosten.Name = "StromverbrauchBearbeitungszeitVariableKosten";
            this.StromverbrauchBearbeitungszeitVariableKosten.Size = new System.Drawing.Size(94, 15);
            this.StromverbrauchBearbeitungszeitVariableKosten.TabIndex = 15;
            this.StromverbrauchBearbeitungszeitVariableKosten.Text = "Stromverbrauch";
            this.StromverbrauchBearbeitungszeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaSummeVariableKostenBearbeitenMandantenwährungProZeit
            // 
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit.Location = new System.Drawing.Point(384, 256);
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit.Name = "LaSummeVariableKostenBearbeitenMandantenwährungProZeit";
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit.Size = new System.Drawing.Size(80, 20);
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit.TabIndex = 12;
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeVariableKostenBearbeitenMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeVariableKostenBearbeiten
            // 
            this.tbSummeVariableKostenBearbeiten.BackColor = System.Drawing.Color.Beige;
            this.tbSummeVariableKostenBearbeiten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeVariableKostenBearbeiten.Format = "n4";
            this.tbSummeVariableKostenBearbeiten.Location = new System.Drawing.Point(272, 256);
            this.tbSummeVariableKostenBearbeiten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeVariableKostenBearbeiten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeVariableKostenBearbeiten.Name = "tbSummeVariableKostenBearbeiten";
            this.tbSummeVariableKostenBearbeiten.Protected = true;
            this.tbSummeVariableKostenBearbeiten.ReadOnly = true;
            this.tbSummeVariableKostenBearbeiten.Size = new System.Drawing.Size(100, 21);
            this.tbSummeVariableKostenBearbeiten.TabIndex = 22;
            this.tbSummeVariableKostenBearbeiten.TabStop = false;
            this.tbSummeVariableKostenBearbeiten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // SummeVariableKostenBearbeiten
            // 
            this.SummeVariableKostenBearbeiten.AutoSize = true;
            this.SummeVariableKostenBearbeiten.Location = new System.Drawing.Point(24, 256);
            this.SummeVariableKostenBearbeiten.Name = "SummeVariableKostenBearbeiten";
            this.SummeVariableKostenBearbeiten.Size = new System.Drawing.Size(203, 15);
            this.SummeVariableKostenBearbeiten.TabIndex = 10;
            this.SummeVariableKostenBearbeiten.Text = "Summe Variable Kosten Bearbeiten";
            this.SummeVariableKostenBearbeiten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GroupBoxRüstenVariableKosten
            // 
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.groupBox20);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.groupBox2);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.tbSonstigeKostenProStundeRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.SonstigeKostenProStundeRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.SonstigeKostenRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.groupBox1);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.tbEnergiekostenRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.EnergiekostenRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.LaStromkostenRüstzeitVariableKostenMandantenwährung);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.LaStromverbrauchRüstzeitVariableKostenEinheit);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.tbStromkostenRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.tbStromverbrauchRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.StromkostenRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.StromverbrauchRüstzeitVariableKosten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.LaSummeVariableKostenRüstenMandantenwährungProZeit);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.tbSummeVariableKostenRüsten);
            this.GroupBoxRüstenVariableKosten.Controls.Add(this.SummeVariableKostenRüsten);
            this.GroupBoxRüstenVariableKosten.Location = new System.Drawing.Point(8, 8);
            this.GroupBoxRüstenVariableKosten.Name = "GroupBoxRüstenVariableKosten";
            this.GroupBoxRüstenVariableKosten.Size = new System.Drawing.Size(472, 296);
            this.GroupBoxRüstenVariableKosten.TabIndex = 2;
            this.GroupBoxRüstenVariableKosten.TabStop = false;
            this.GroupBoxRüstenVariableKosten.Text = "Rüsten";
            // 
            // groupBox20
            // 
            this.groupBox20.Location = new System.Drawing.Point(8, 40);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(455, 3);
            this.groupBox20.TabIndex = 26;
            this.groupBox20.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(8, 232);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(455, 3);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            // 
            // LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit
            // 
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.Location = new System.Drawing.Point(384, 192);
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.Name = "LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit";
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.Size = new System.Drawing.Size(80, 20);
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.TabIndex = 24;
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSonstigeKostenProStundeRüstzeitVariableKosten
            // 
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Format = "n4";
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Location = new System.Drawing.Point(272, 192);
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Name = "tbSonstigeKostenProStundeRüstzeitVariableKosten";
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.TabIndex = 16;
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbSonstigeKostenProStundeRüstzeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // SonstigeKostenProStundeRüstzeitVariableKosten
            // 
            this.SonstigeKostenProStundeRüstzeitVariableKosten.AutoSize = true;
            this.SonstigeKostenProStundeRüstzeitVariableKosten.Location = new System.Drawing.Point(24, 192);
            this.SonstigeKostenProStundeRüstzeitVariableKosten.Name = "SonstigeKostenProStundeRüstzeitVariableKosten";
            this.SonstigeKostenProStundeRüstzeitVariableKosten.Size = new System.Drawing.Size(161, 15);
            this.SonstigeKostenProStundeRüstzeitVariableKosten.TabIndex = 22;
            this.SonstigeKostenProStundeRüstzeitVariableKosten.Text = "Sonstige Kosten pro Stunde";
            this.SonstigeKostenProStundeRüstzeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SonstigeKostenRüstzeitVariableKosten
            // 
            this.SonstigeKostenRüstzeitVariableKosten.AutoSize = true;
            this.SonstigeKostenRüstzeitVariableKosten.Location = new System.Drawing.Point(16, 160);
            this.SonstigeKostenRüstzeitVariableKosten.Name = "SonstigeKostenRüstzeitVariableKosten";
            this.SonstigeKostenRüstzeitVariableKosten.Size = new System.Drawing.Size(98, 15);
            this.SonstigeKostenRüstzeitVariableKosten.TabIndex = 21;
            this.SonstigeKostenRüstzeitVariableKosten.Text = "Sonstige Kosten";
            this.SonstigeKostenRüstzeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(8, 168);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(455, 3);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            // 
            // LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit
            // 
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.Location = new System.Drawing.Point(384, 128);
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.Name = "LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit";
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.Size = new System.Drawing.Size(80, 20);
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.TabIndex = 19;
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEnergiekostenRüstzeitVariableKosten
            // 
            this.tbEnergiekostenRüstzeitVariableKosten.BackColor = System.Drawing.Color.Beige;
            this.tbEnergiekostenRüstzeitVariableKosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEnergiekostenRüstzeitVariableKosten.Format = "n4";
            this.tbEnergiekostenRüstzeitVariableKosten.Location = new System.Drawing.Point(272, 128);
            this.tbEnergiekostenRüstzeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbEnergiekostenRüstzeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbEnergiekostenRüstzeitVariableKosten.Name = "tbEnergiekostenRüstzeitVariableKosten";
            this.tbEnergiekostenRüstzeitVariableKosten.Protected = true;
            this.tbEnergiekostenRüstzeitVariableKosten.ReadOnly = true;
            this.tbEnergiekostenRüstzeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbEnergiekostenRüstzeitVariableKosten.TabIndex = 15;
            this.tbEnergiekostenRüstzeitVariableKosten.TabStop = false;
            this.tbEnergiekostenRüstzeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // EnergiekostenRüstzeitVariableKosten
            // 
            this.EnergiekostenRüstzeitVariableKosten.AutoSize = true;
            this.EnergiekostenRüstzeitVariableKosten.Location = new System.Drawing.Point(24, 128);
            this.EnergiekostenRüstzeitVariableKosten.Name = "EnergiekostenRüstzeitVariableKosten";
            this.EnergiekostenRüstzeitVariableKosten.Size = new System.Drawing.Size(87, 15);
            this.EnergiekostenRüstzeitVariableKosten.TabIndex = 17;
            this.EnergiekostenRüstzeitVariableKosten.Text = "Energiekosten";
            this.EnergiekostenRüstzeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaStromkostenRüstzeitVariableKostenMandantenwährung
            // 
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung.Location = new System.Drawing.Point(384, 96);
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung.Name = "LaStromkostenRüstzeitVariableKostenMandantenwährung";
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung.Size = new System.Drawing.Size(80, 20);
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung.TabIndex = 16;
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung.Text = "€ / kWh";
            this.LaStromkostenRüstzeitVariableKostenMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaStromverbrauchRüstzeitVariableKostenEinheit
            // 
            this.LaStromverbrauchRüstzeitVariableKostenEinheit.Location = new System.Drawing.Point(384, 64);
            this.LaStromverbrauchRüstzeitVariableKostenEinheit.Name = "LaStromverbrauchRüstzeitVariableKostenEinheit";
            this.LaStromverbrauchRüstzeitVariableKostenEinheit.Size = new System.Drawing.Size(80, 20);
            this.LaStromverbrauchRüstzeitVariableKostenEinheit.TabIndex = 15;
            this.LaStromverbrauchRüstzeitVariableKostenEinheit.Text = "kWh";
            this.LaStromverbrauchRüstzeitVariableKostenEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbStromkostenRüstzeitVariableKosten
            // 
            this.tbStromkostenRüstzeitVariableKosten.BackColor = System.Drawing.Color.Beige;
            this.tbStromkostenRüstzeitVariableKosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbStromkostenRüstzeitVariableKosten.Format = "n4";
            this.tbStromkostenRüstzeitVariableKosten.Location = new System.Drawing.Point(272, 96);
            this.tbStromkostenRüstzeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbStromkostenRüstzeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbStromkostenRüstzeitVariableKosten.Name = "tbStromkostenRüstzeitVariableKosten";
            this.tbStromkostenRüstzeitVariableKosten.Protected = true;
            this.tbStromkostenRüstzeitVariableKosten.ReadOnly = true;
            this.tbStromkostenRüstzeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbStromkostenRüstzeitVariableKosten.TabIndex = 14;
            this.tbStromkostenRüstzeitVariableKosten.TabStop = false;
            this.tbStromkostenRüstzeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbStromkostenRüstzeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbStromkostenRüstzeitVariableKosten_TextChanged);
            // 
            // tbStromverbrauchRüstzeitVariableKosten
            // 
            this.tbStromverbrauchRüstzeitVariableKosten.Format = "n4";
            this.tbStromverbrauchRüstzeitVariableKosten.Location = new System.Drawing.Point(272, 64);
            this.tbStromverbrauchRüstzeitVariableKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbStromverbrauchRüstzeitVariableKosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbStromverbrauchRüstzeitVariableKosten.Name = "tbStromverbrauchRüstzeitVariableKosten";
            this.tbStromverbrauchRüstzeitVariableKosten.Size = new System.Drawing.Size(100, 21);
            this.tbStromverbrauchRüstzeitVariableKosten.TabIndex = 13;
            this.tbStromverbrauchRüstzeitVariableKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            this.tbStromverbrauchRüstzeitVariableKosten.Validating += new System.ComponentModel.CancelEventHandler(this.tbGesamt_TextboxÄndern);
            // 
            // StromkostenRüstzeitVariableKosten
            // 
            this.StromkostenRüstzeitVariableKosten.AutoSize = true;
            this.StromkostenRüstzeitVariableKosten.Location = new System.Drawing.Point(24, 96);
            this.StromkostenRüstzeitVariableKosten.Name = "StromkostenRüstzeitVariableKosten";
            this.StromkostenRüstzeitVariableKosten.Size = new System.Drawing.Size(77, 15);
            this.StromkostenRüstzeitVariableKosten.TabIndex = 12;
            this.StromkostenRüstzeitVariableKosten.Text = "Stromkosten";
            this.StromkostenRüstzeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StromverbrauchRüstzeitVariableKosten
            // 
            this.StromverbrauchRüstzeitVariableKosten.AutoSize = true;
            this.StromverbrauchRüstzeitVariableKosten.Location = new System.Drawing.Point(24, 64);
            this.StromverbrauchRüstzeitVariableKosten.Name = "StromverbrauchRüstzeitVariableKosten";
            this.StromverbrauchRüstzeitVariableKosten.Size = new System.Drawing.Size(94, 15);
            this.StromverbrauchRüstzeitVariableKosten.TabIndex = 11;
            this.StromverbrauchRüstzeitVariableKosten.Text = "Stromverbrauch";
            this.StromverbrauchRüstzeitVariableKosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LaSummeVariableKostenRüstenMandantenwährungProZeit
            // 
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit.Location = new System.Drawing.Point(384, 256);
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit.Name = "LaSummeVariableKostenRüstenMandantenwährungProZeit";
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit.Size = new System.Drawing.Size(80, 20);
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit.TabIndex = 9;
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSummeVariableKostenRüstenMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSummeVariableKostenRüsten
            // 
            this.tbSummeVariableKostenRüsten.BackColor = System.Drawing.Color.Beige;
            this.tbSummeVariableKostenRüsten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSummeVariableKostenRüsten.Format = "n4";
            this.tbSummeVariableKostenRüsten.Location = new System.Drawing.Point(272, 256);
            this.tbSummeVariableKostenRüsten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSummeVariableKostenRüsten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSummeVariableKostenRüsten.Name = "tbSummeVariableKostenRüsten";
            this.tbSummeVariableKostenRüsten.Protected = true;
            this.tbSummeVariableKostenRüsten.ReadOnly = true;
            this.tbSummeVariableKostenRüsten.Size = new System.Drawing.Size(100, 21);
            this.tbSummeVariableKostenRüsten.TabIndex = 17;
            this.tbSummeVariableKostenRüsten.TabStop = false;
            this.tbSummeVariableKostenRüsten.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
            // 
            // SummeVariableKostenRüsten
            // 
            this.SummeVariableKostenRüsten.AutoSize = true;
            this.SummeVariableKostenRüsten.Location = new System.Drawing.Point(24, 256);
            this.SummeVariableKostenRüsten.Name = "SummeVariableKostenRüsten";
            this.SummeVariableKostenRüsten.Size = new System.Drawing.Size(183, 15);
            this.SummeVariableKostenRüsten.TabIndex = 1;
            this.SummeVariableKostenRüsten.Text = "Summe Variable Kosten Rüsten";
            this.SummeVariableKostenRüsten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabMaschinenkostensatz
            // 
            this.tabMaschinenkostensatz.Controls.Add(this.groupBox25);
            this.tabMaschinenkostensatz.Controls.Add(this.GroupBoxBearbeitenMaschinenstundensatz);
            this.tabMaschinenkostensatz.Controls.Add(this.GroupBoxRüstenMaschinenstundensatz);
            this.tabMaschinenkostensatz.Location = new System.Drawing.Point(4, 24);
            this.tabMaschinenkostensatz.Name = "tabMaschinenkostensatz";
            this.tabMaschinenkostensatz.Size = new System.Drawing.Size(792, 620);
            this.tabMaschinenkostensatz.TabIndex = 7;
            this.tabMaschinenkostensatz.Text = "Maschinenkostensatz";
            // 
            // groupBox25
            // 
            this.groupBox25.Controls.Add(this.groupBox24);
            this.groupBox25.Controls.Add(this.label3);
            this.groupBox25.Controls.Add(this.raKalkulatorisch);
            this.groupBox25.Controls.Add(this.raBilanziell);
            this.groupBox25.Controls.Add(this.groupBox23);
            this.groupBox25.Location = new System.Drawing.Point(8, 408);
            this.groupBox25.Name = "groupBox25";
            this.groupBox25.Size = new System.Drawing.Size(776, 40);
            this.groupBox25.TabIndex = 4;
            this.groupBox25.TabStop = false;
            // 
            // groupBox24
            // 
            this.groupBox24.Location = new System.Drawing.Point(512, 8);
            this.groupBox24.Name = "groupBox24";
            this.groupBox24.Size = new System.Drawing.Size(2, 25);
            this.groupBox24.TabIndex = 62;
            this.groupBox24.TabStop = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(192, 16);
            this.label3.TabIndex = 61;
            this.label3.Text = "Maschinenkostensatz pro Minute";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // raKalkulatorisch
            // 
            this.raKalkulatorisch.Checked = true;
            this.raKalkulatorisch.Location = new System.Drawing.Point(304, 16);
            this.raKalkulatorisch.Name = "raKalkulatorisch";
            this.raKalkulatorisch.Size = new System.Drawing.Size(96, 16);
            this.raKalkulatorisch.TabIndex = 54;
            this.raKalkulatorisch.TabStop = true;
            this.raKalkulatorisch.Text = "Übernehmen";
            // 
            // raBilanziell
            // 
            this.raBilanziell.Location = new System.Drawing.Point(592, 16);
            this.raBilanziell.Name = "raBilanziell";
            this.raBilanziell.Size = new System.Drawing.Size(96, 16);
            this.raBilanziell.TabIndex = 54;
            this.raBilanziell.Text = "Übernehmen";
            // 
            // groupBox23
            // 
            this.groupBox23.Location = new System.Drawing.Point(232, 8);
            this.groupBox23.Name = "groupBox23";
            this.groupBox23.Size = new System.Drawing.Size(2, 25);
            this.groupBox23.TabIndex = 52;
            this.groupBox23.TabStop = false;
            // 
            // GroupBoxBearbeitenMaschinenstundensatz
            // 
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.groupBox16);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.groupBox15);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.LaMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.LaMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.LaMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.LaMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.LaSummeVariableKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.LaSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.LaSummeFixeKostenBearbeitenBilanziellMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.LaSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatzMandantenwährungProZeit);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.MaschinenminutensatzBearbeitenMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.MaschinenstundensatzBearbeitenMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.SummeVariableKostenBearbeitenMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.SummeFixeKostenBearbeitenMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.KalkulatorischBearbeitenMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Controls.Add(this.BilanziellBearbeitenMaschinenstundensatz);
            this.GroupBoxBearbeitenMaschinenstundensatz.Location = new System.Drawing.Point(8, 208);
        }
    }
}
