#pragma warning disable  // 1591

namespace GeschäftspartnerModul
{
	partial class GeschäftspartnerFormular
	{
		private void InitializeComponentPart4()
		{
			this.groupBox1.Size = new System.Drawing.Size(600, 264);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Fracht";
			//
			// cobVersich
			//
			this.cobVersich.IsReadOnly = false;
			this.cobVersich.Location = new System.Drawing.Point(112, 170);
			this.cobVersich.Name = "cobVersich";
			this.cobVersich.Size = new System.Drawing.Size(432, 23);
			this.cobVersich.Sorted = true;
			this.cobVersich.TabIndex = 9;
			//
			// cbNurKomplettlieferung
			//
			this.cbNurKomplettlieferung.Location = new System.Drawing.Point(112, 112);
			this.cbNurKomplettlieferung.Name = "cbNurKomplettlieferung";
			this.cbNurKomplettlieferung.Size = new System.Drawing.Size(154, 21);
			this.cbNurKomplettlieferung.TabIndex = 3;
			this.cbNurKomplettlieferung.Text = "Nur Komplettlieferung";
			//
			// cobTransArt
			//
			this.cobTransArt.BackColor = System.Drawing.SystemColors.Window;
			this.cobTransArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobTransArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobTransArt.Location = new System.Drawing.Point(112, 81);
			this.cobTransArt.Name = "cobTransArt";
			this.cobTransArt.Size = new System.Drawing.Size(432, 23);
			this.cobTransArt.TabIndex = 2;
			//
			// label85
			//
			this.label85.BackColor = System.Drawing.SystemColors.Control;
			this.label85.Location = new System.Drawing.Point(8, 82);
			this.label85.Name = "label85";
			this.label85.Size = new System.Drawing.Size(78, 21);
			this.label85.TabIndex = 0;
			this.label85.Text = "Transportart";
			this.label85.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laLieferungAn
			//
			this.laLieferungAn.BackColor = System.Drawing.SystemColors.Control;
			this.laLieferungAn.Location = new System.Drawing.Point(8, 232);
			this.laLieferungAn.Name = "laLieferungAn";
			this.laLieferungAn.Size = new System.Drawing.Size(86, 21);
			this.laLieferungAn.TabIndex = 0;
			this.laLieferungAn.Text = "<lieferung an>";
			this.laLieferungAn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lieferbedingungsPicker2
			//
			this.lieferbedingungsPicker2.Lieferbedingung = null;
			this.lieferbedingungsPicker2.Location = new System.Drawing.Point(112, 20);
			this.lieferbedingungsPicker2.Name = "lieferbedingungsPicker2";
			this.lieferbedingungsPicker2.Size = new System.Drawing.Size(432, 21);
			this.lieferbedingungsPicker2.TabIndex = 0;
			//
			// ucTour
			//
			this.ucTour.Location = new System.Drawing.Point(112, 201);
			this.ucTour.Name = "ucTour";
			this.ucTour.Size = new System.Drawing.Size(432, 21);
			this.ucTour.TabIndex = 7;
			//
			// label87
			//
			this.label87.BackColor = System.Drawing.SystemColors.Control;
			this.label87.Location = new System.Drawing.Point(8, 201);
			this.label87.Name = "label87";
			this.label87.Size = new System.Drawing.Size(78, 21);
			this.label87.TabIndex = 0;
			this.label87.Text = "Tour/Gebiet";
			this.label87.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// transportdienstPicker1
			//
			this.transportdienstPicker1.ComboBox = null;
			this.transportdienstPicker1.Location = new System.Drawing.Point(112, 51);
			this.transportdienstPicker1.Name = "transportdienstPicker1";
			this.transportdienstPicker1.Size = new System.Drawing.Size(432, 21);
			this.transportdienstPicker1.TabIndex = 1;
			//
			// label81
			//
			this.label81.BackColor = System.Drawing.SystemColors.Control;
			this.label81.Location = new System.Drawing.Point(8, 20);
			this.label81.Name = "label81";
			this.label81.Size = new System.Drawing.Size(98, 21);
			this.label81.TabIndex = 0;
			this.label81.Text = "Lieferbedingung";
			this.label81.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label82
			//
			this.label82.BackColor = System.Drawing.SystemColors.Control;
			this.label82.Location = new System.Drawing.Point(8, 51);
			this.label82.Name = "label82";
			this.label82.Size = new System.Drawing.Size(98, 21);
			this.label82.TabIndex = 0;
			this.label82.Text = "Transportdienst";
			this.label82.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label84
			//
			this.label84.BackColor = System.Drawing.SystemColors.Control;
			this.label84.Location = new System.Drawing.Point(8, 170);
			this.label84.Name = "label84";
			this.label84.Size = new System.Drawing.Size(86, 21);
			this.label84.TabIndex = 0;
			this.label84.Text = "Transportvers.";
			this.label84.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucLieferungAn
			//
			this.ucLieferungAn.GeschäftspartnerÄnderbar = true;
			this.ucLieferungAn.Location = new System.Drawing.Point(112, 232);
			this.ucLieferungAn.Name = "ucLieferungAn";
			this.ucLieferungAn.NummerValidieren = true;
			this.ucLieferungAn.Size = new System.Drawing.Size(432, 21);
			this.ucLieferungAn.TabIndex = 8;
			//
			// cbDirektlieferung
			//
			this.cbDirektlieferung.Location = new System.Drawing.Point(272, 112);
			this.cbDirektlieferung.Name = "cbDirektlieferung";
			this.cbDirektlieferung.Size = new System.Drawing.Size(112, 21);
			this.cbDirektlieferung.TabIndex = 4;
			this.cbDirektlieferung.Text = "Direktlieferung";
			//
			// label35
			//
			this.label35.BackColor = System.Drawing.SystemColors.Control;
			this.label35.Location = new System.Drawing.Point(8, 139);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(78, 21);
			this.label35.TabIndex = 0;
			this.label35.Text = "Versandinfo";
			this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cobVersandInfo
			//
			this.cobVersandInfo.IsReadOnly = false;
			this.cobVersandInfo.Location = new System.Drawing.Point(112, 139);
			this.cobVersandInfo.Name = "cobVersandInfo";
			this.cobVersandInfo.Size = new System.Drawing.Size(432, 23);
			this.cobVersandInfo.Sorted = true;
			this.cobVersandInfo.TabIndex = 9;
			//
			// tabPagePlanung
			//
			this.tabPagePlanung.Controls.Add(this.gbGewährteZuschüsse);
			this.tabPagePlanung.Controls.Add(this.gbGeplanteZuschüsse);
			this.tabPagePlanung.Controls.Add(this.groupBox2);
			this.tabPagePlanung.Controls.Add(this.groupBox4);
			this.tabPagePlanung.Location = new System.Drawing.Point(4, 24);
			this.tabPagePlanung.Name = "tabPagePlanung";
			this.tabPagePlanung.Size = new System.Drawing.Size(600, 600);
			this.tabPagePlanung.TabIndex = 6;
			this.tabPagePlanung.Text = "Planung";
			//
			// gbGewährteZuschüsse
			//
			this.gbGewährteZuschüsse.BackColor = System.Drawing.SystemColors.Control;
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewSkonti);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewSkontiP);
			this.gbGewährteZuschüsse.Controls.Add(this.label72);
			this.gbGewährteZuschüsse.Controls.Add(this.label71);
			this.gbGewährteZuschüsse.Controls.Add(this.label46);
			this.gbGewährteZuschüsse.Controls.Add(this.cobJahr);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewWerbekosten);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewKooperation);
			this.gbGewährteZuschüsse.Controls.Add(this.label152);
			this.gbGewährteZuschüsse.Controls.Add(this.label153);
			this.gbGewährteZuschüsse.Controls.Add(this.label154);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewQuartalP);
			this.gbGewährteZuschüsse.Controls.Add(this.label155);
			this.gbGewährteZuschüsse.Controls.Add(this.label156);
			this.gbGewährteZuschüsse.Controls.Add(this.label157);
			this.gbGewährteZuschüsse.Controls.Add(this.label158);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewJahr);
			this.gbGewährteZuschüsse.Controls.Add(this.label159);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewQuartal);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewJahrP);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewWerbekostenP);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewKooperationP);
			this.gbGewährteZuschüsse.Controls.Add(this.label160);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewSonstige1);
			this.gbGewährteZuschüsse.Controls.Add(this.label161);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewSonstige1P);
			this.gbGewährteZuschüsse.Controls.Add(this.label162);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewSonstige2P);
			this.gbGewährteZuschüsse.Controls.Add(this.label163);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewSonstige2);
			this.gbGewährteZuschüsse.Controls.Add(this.label164);
			this.gbGewährteZuschüsse.Controls.Add(this.label165);
			this.gbGewährteZuschüsse.Controls.Add(this.label166);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewGesamt);
			this.gbGewährteZuschüsse.Controls.Add(this.label167);
			this.gbGewährteZuschüsse.Controls.Add(this.tbGewGesamtP);
			this.gbGewährteZuschüsse.Controls.Add(this.label220);
			this.gbGewährteZuschüsse.Controls.Add(this.groupBox24);
			this.gbGewährteZuschüsse.Location = new System.Drawing.Point(288, 0);
			this.gbGewährteZuschüsse.Name = "gbGewährteZuschüsse";
			this.gbGewährteZuschüsse.Size = new System.Drawing.Size(312, 220);
			this.gbGewährteZuschüsse.TabIndex = 76;
			this.gbGewährteZuschüsse.TabStop = false;
			this.gbGewährteZuschüsse.Text = "Gewährte Zuschüsse";
			//
			// tbGewSkonti
			//
			this.tbGewSkonti.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewSkonti.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewSkonti.Format = "n";
			this.tbGewSkonti.Location = new System.Drawing.Point(173, 160);
			this.tbGewSkonti.MaxValue = 9999999999M;
			this.tbGewSkonti.MinValue = -999999999M;
			this.tbGewSkonti.Name = "tbGewSkonti";
			this.tbGewSkonti.Size = new System.Drawing.Size(105, 21);
			this.tbGewSkonti.TabIndex = 35;
			this.tbGewSkonti.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbGewSkonti.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// tbGewSkontiP
			//
			this.tbGewSkontiP.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewSkontiP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewSkontiP.Format = null;
			this.tbGewSkontiP.Location = new System.Drawing.Point(115, 160);
			this.tbGewSkontiP.MaxValue = 2147483647M;
			this.tbGewSkontiP.MinValue = -2147483647M;
			this.tbGewSkontiP.Name = "tbGewSkontiP";
			this.tbGewSkontiP.Size = new System.Drawing.Size(29, 21);
			this.tbGewSkontiP.TabIndex = 39;
			this.tbGewSkontiP.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbGewSkontiP.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// label72
			//
			this.label72.Location = new System.Drawing.Point(144, 112);
			this.label72.Name = "label72";
			this.label72.Size = new System.Drawing.Size(15, 21);
			this.label72.TabIndex = 45;
			this.label72.Text = "%";
			this.label72.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label71
			//
			this.label71.Location = new System.Drawing.Point(144, 88);
			this.label71.Name = "label71";
			this.label71.Size = new System.Drawing.Size(15, 21);
			this.label71.TabIndex = 44;
			this.label71.Text = "%";
			this.label71.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label46
			//
			this.label46.Location = new System.Drawing.Point(144, 64);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(15, 21);
			this.label46.TabIndex = 43;
			this.label46.Text = "%";
			this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cobJahr
			//
			this.cobJahr.BackColor = System.Drawing.SystemColors.Window;
			this.cobJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobJahr.Location = new System.Drawing.Point(221, 0);
			this.cobJahr.Name = "cobJahr";
			this.cobJahr.Size = new System.Drawing.Size(57, 23);
			this.cobJahr.TabIndex = 41;
			this.cobJahr.Visible = false;
			//
			// tbGewWerbekosten
			//
			this.tbGewWerbekosten.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewWerbekosten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewWerbekosten.Format = "n";
			this.tbGewWerbekosten.Location = new System.Drawing.Point(173, 88);
			this.tbGewWerbekosten.MaxValue = 9999999999M;
			this.tbGewWerbekosten.MinValue = -999999999M;
			this.tbGewWerbekosten.Name = "tbGewWerbekosten";
			this.tbGewWerbekosten.Size = new System.Drawing.Size(105, 21);
			this.tbGewWerbekosten.TabIndex = 35;
			this.tbGewWerbekosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbGewWerbekosten.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// tbGewKooperation
			//
			this.tbGewKooperation.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewKooperation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewKooperation.Format = "n";
			this.tbGewKooperation.Location = new System.Drawing.Point(173, 64);
			this.tbGewKooperation.MaxValue = 9999999999M;
			this.tbGewKooperation.MinValue = -999999999M;
			this.tbGewKooperation.Name = "tbGewKooperation";
			this.tbGewKooperation.Size = new System.Drawing.Size(105, 21);
			this.tbGewKooperation.TabIndex = 34;
			this.tbGewKooperation.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbGewKooperation.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// label152
			//
			this.label152.Location = new System.Drawing.Point(144, 64);
			this.label152.Name = "label152";
			this.label152.Size = new System.Drawing.Size(2, 21);
			this.label152.TabIndex = 28;
			this.label152.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label153
			//
			this.label153.Location = new System.Drawing.Point(10, 40);
			this.label153.Name = "label153";
			this.label153.Size = new System.Drawing.Size(48, 21);
			this.label153.TabIndex = 16;
			this.label153.Text = "Quartal";
			this.label153.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label154
			//
			this.label154.Location = new System.Drawing.Point(10, 16);
			this.label154.Name = "label154";
			this.label154.Size = new System.Drawing.Size(32, 21);
			this.label154.TabIndex = 12;
			this.label154.Text = "Jahr";
			this.label154.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbGewQuartalP
			//
			this.tbGewQuartalP.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewQuartalP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewQuartalP.Format = null;
			this.tbGewQuartalP.Location = new System.Drawing.Point(115, 40);
			this.tbGewQuartalP.MaxValue = 2147483647M;
			this.tbGewQuartalP.MinValue = -2147483647M;
			this.tbGewQuartalP.Name = "tbGewQuartalP";
			this.tbGewQuartalP.Size = new System.Drawing.Size(29, 21);
			this.tbGewQuartalP.TabIndex = 39;
			this.tbGewQuartalP.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbGewQuartalP.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// label155
			//
			this.label155.Location = new System.Drawing.Point(144, 40);
			this.label155.Name = "label155";
			this.label155.Size = new System.Drawing.Size(15, 21);
			this.label155.TabIndex = 28;
			this.label155.Text = "%";
			this.label155.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label156
			//
			this.label156.Location = new System.Drawing.Point(10, 88);
			this.label156.Name = "label156";
			this.label156.Size = new System.Drawing.Size(87, 21);
			this.label156.TabIndex = 24;
			this.label156.Text = "Werbekosten";
			this.label156.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label157
			//
			this.label157.Location = new System.Drawing.Point(144, 88);
			this.label157.Name = "label157";
			this.label157.Size = new System.Drawing.Size(2, 21);
			this.label157.TabIndex = 28;
			this.label157.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label158
			//
			this.label158.Location = new System.Drawing.Point(144, 16);
			this.label158.Name = "label158";
			this.label158.Size = new System.Drawing.Size(15, 21);
			this.label158.TabIndex = 28;
			this.label158.Text = "%";
			this.label158.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbGewJahr
			//
			this.tbGewJahr.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewJahr.Format = "n";
			this.tbGewJahr.Location = new System.Drawing.Point(173, 16);
			this.tbGewJahr.MaxValue = 9999999999M;
			this.tbGewJahr.MinValue = -999999999M;
			this.tbGewJahr.Name = "tbGewJahr";
			this.tbGewJahr.Size = new System.Drawing.Size(105, 21);
			this.tbGewJahr.TabIndex = 38;
			this.tbGewJahr.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbGewJahr.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// label159
			//
			this.label159.Location = new System.Drawing.Point(10, 64);
			this.label159.Name = "label159";
			this.label159.Size = new System.Drawing.Size(75, 21);
			this.label159.TabIndex = 20;
			this.label159.Text = "Kooperation";
			this.label159.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbGewQuartal
			//
			this.tbGewQuartal.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewQuartal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewQuartal.Format = "n";
			this.tbGewQuartal.Location = new System.Drawing.Point(173, 40);
			this.tbGewQuartal.MaxValue = 9999999999M;
			this.tbGewQuartal.MinValue = -999999999M;
			this.tbGewQuartal.Name = "tbGewQuartal";
			this.tbGewQuartal.Size = new System.Drawing.Size(105, 21);
			this.tbGewQuartal.TabIndex = 36;
			this.tbGewQuartal.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbGewQuartal.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// tbGewJahrP
			//
			this.tbGewJahrP.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewJahrP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewJahrP.Format = null;
			this.tbGewJahrP.Location = new System.Drawing.Point(115, 16);
			this.tbGewJahrP.MaxValue = 2147483647M;
			this.tbGewJahrP.MinValue = -2147483647M;
			this.tbGewJahrP.Name = "tbGewJahrP";
			this.tbGewJahrP.Size = new System.Drawing.Size(29, 21);
			this.tbGewJahrP.TabIndex = 39;
			this.tbGewJahrP.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbGewJahrP.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// tbGewWerbekostenP
			//
			this.tbGewWerbekostenP.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewWerbekostenP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewWerbekostenP.Format = null;
			this.tbGewWerbekostenP.Location = new System.Drawing.Point(115, 88);
			this.tbGewWerbekostenP.MaxValue = 2147483647M;
			this.tbGewWerbekostenP.MinValue = -2147483647M;
			this.tbGewWerbekostenP.Name = "tbGewWerbekostenP";
			this.tbGewWerbekostenP.Size = new System.Drawing.Size(29, 21);
			this.tbGewWerbekostenP.TabIndex = 39;
			this.tbGewWerbekostenP.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbGewWerbekostenP.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// tbGewKooperationP
			//
			this.tbGewKooperationP.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewKooperationP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewKooperationP.Format = null;
			this.tbGewKooperationP.Location = new System.Drawing.Point(115, 64);
			this.tbGewKooperationP.MaxValue = 2147483647M;
			this.tbGewKooperationP.MinValue = -2147483647M;
			this.tbGewKooperationP.Name = "tbGewKooperationP";
			this.tbGewKooperationP.Size = new System.Drawing.Size(29, 21);
			this.tbGewKooperationP.TabIndex = 39;
			this.tbGewKooperationP.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbGewKooperationP.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// label160
			//
			this.label160.Location = new System.Drawing.Point(144, 112);
			this.label160.Name = "label160";
			this.label160.Size = new System.Drawing.Size(2, 21);
			this.label160.TabIndex = 28;
			this.label160.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbGewSonstige1
			//
			this.tbGewSonstige1.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewSonstige1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewSonstige1.Format = "n";
			this.tbGewSonstige1.Location = new System.Drawing.Point(173, 112);
			this.tbGewSonstige1.MaxValue = 9999999999M;
			this.tbGewSonstige1.MinValue = -999999999M;
			this.tbGewSonstige1.Name = "tbGewSonstige1";
			this.tbGewSonstige1.Size = new System.Drawing.Size(105, 21);
			this.tbGewSonstige1.TabIndex = 35;
			this.tbGewSonstige1.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbGewSonstige1.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// label161
			//
			this.label161.Location = new System.Drawing.Point(10, 112);
			this.label161.Name = "label161";
			this.label161.Size = new System.Drawing.Size(62, 21);
			this.label161.TabIndex = 24;
			this.label161.Text = "Sonstige 1";
			this.label161.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbGewSonstige1P
			//
			this.tbGewSonstige1P.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewSonstige1P.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewSonstige1P.Format = null;
			this.tbGewSonstige1P.Location = new System.Drawing.Point(115, 112);
			this.tbGewSonstige1P.MaxValue = 2147483647M;
			this.tbGewSonstige1P.MinValue = -2147483647M;
			this.tbGewSonstige1P.Name = "tbGewSonstige1P";
			this.tbGewSonstige1P.Size = new System.Drawing.Size(29, 21);
			this.tbGewSonstige1P.TabIndex = 39;
			this.tbGewSonstige1P.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbGewSonstige1P.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// label162
			//
			this.label162.Location = new System.Drawing.Point(10, 136);
			this.label162.Name = "label162";
			this.label162.Size = new System.Drawing.Size(62, 21);
			this.label162.TabIndex = 24;
			this.label162.Text = "Sonstige 2";
			this.label162.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbGewSonstige2P
			//
			this.tbGewSonstige2P.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewSonstige2P.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewSonstige2P.Format = null;
			this.tbGewSonstige2P.Location = new System.Drawing.Point(115, 136);
			this.tbGewSonstige2P.MaxValue = 2147483647M;
			this.tbGewSonstige2P.MinValue = -2147483647M;
			this.tbGewSonstige2P.Name = "tbGewSonstige2P";
			this.tbGewSonstige2P.Size = new System.Drawing.Size(29, 21);
			this.tbGewSonstige2P.TabIndex = 39;
			this.tbGewSonstige2P.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbGewSonstige2P.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// label163
			//
			this.label163.Location = new System.Drawing.Point(144, 136);
			this.label163.Name = "label163";
			this.label163.Size = new System.Drawing.Size(15, 21);
			this.label163.TabIndex = 28;
			this.label163.Text = "%";
			this.label163.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbGewSonstige2
			//
			this.tbGewSonstige2.BackColor = System.Drawing.SystemColors.Window;
			this.tbGewSonstige2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewSonstige2.Format = "n";
			this.tbGewSonstige2.Location = new System.Drawing.Point(173, 136);
			this.tbGewSonstige2.MaxValue = 9999999999M;
			this.tbGewSonstige2.MinValue = -999999999M;
			this.tbGewSonstige2.Name = "tbGewSonstige2";
			this.tbGewSonstige2.Size = new System.Drawing.Size(105, 21);
			this.tbGewSonstige2.TabIndex = 35;
			this.tbGewSonstige2.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbGewSonstige2.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// label164
			//
			this.label164.Location = new System.Drawing.Point(10, 159);
			this.label164.Name = "label164";
			this.label164.Size = new System.Drawing.Size(45, 21);
			this.label164.TabIndex = 24;
			this.label164.Text = "Skonti";
			this.label164.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label165
			//
			this.label165.Location = new System.Drawing.Point(144, 160);
			this.label165.Name = "label165";
			this.label165.Size = new System.Drawing.Size(15, 21);
			this.label165.TabIndex = 28;
			this.label165.Text = "%";
			this.label165.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label166
			//
			this.label166.Location = new System.Drawing.Point(144, 192);
			this.label166.Name = "label166";
			this.label166.Size = new System.Drawing.Size(15, 21);
			this.label166.TabIndex = 28;
			this.label166.Text = "%";
			this.label166.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbGewGesamt
			//
			this.tbGewGesamt.BackColor = System.Drawing.Color.Beige;
			this.tbGewGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewGesamt.Format = "n";
			this.tbGewGesamt.Location = new System.Drawing.Point(173, 192);
			this.tbGewGesamt.MaxValue = 9999999999M;
			this.tbGewGesamt.MinValue = -999999999M;
			this.tbGewGesamt.Name = "tbGewGesamt";
			this.tbGewGesamt.Protected = true;
			this.tbGewGesamt.ProtectedSperre = true;
			this.tbGewGesamt.ReadOnly = true;
			this.tbGewGesamt.Size = new System.Drawing.Size(105, 21);
			this.tbGewGesamt.TabIndex = 35;
			this.tbGewGesamt.TabStop = false;
			this.tbGewGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			//
			// label167
			//
			this.label167.Location = new System.Drawing.Point(10, 192);
			this.label167.Name = "label167";
			this.label167.Size = new System.Drawing.Size(52, 21);
			this.label167.TabIndex = 24;
			this.label167.Text = "Gesamt";
			this.label167.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbGewGesamtP
			//
			this.tbGewGesamtP.BackColor = System.Drawing.Color.Beige;
			this.tbGewGesamtP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGewGesamtP.Format = null;
			this.tbGewGesamtP.Location = new System.Drawing.Point(115, 192);
			this.tbGewGesamtP.MaxValue = 2147483647M;
			this.tbGewGesamtP.MinValue = -2147483647M;
			this.tbGewGesamtP.Name = "tbGewGesamtP";
			this.tbGewGesamtP.Protected = true;
			this.tbGewGesamtP.ProtectedSperre = true;
			this.tbGewGesamtP.ReadOnly = true;
			this.tbGewGesamtP.Size = new System.Drawing.Size(29, 21);
			this.tbGewGesamtP.TabIndex = 39;
			this.tbGewGesamtP.TabStop = false;
			this.tbGewGesamtP.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			//
			// label220
			//
			this.label220.Location = new System.Drawing.Point(182, 0);
			this.label220.Name = "label220";
			this.label220.Size = new System.Drawing.Size(32, 21);
			this.label220.TabIndex = 12;
			this.label220.Text = "Jahr";
			this.label220.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label220.Visible = false;
			//
			// groupBox24
			//
			this.groupBox24.Location = new System.Drawing.Point(12, 179);
			this.groupBox24.Name = "groupBox24";
			this.groupBox24.Size = new System.Drawing.Size(268, 10);
			this.groupBox24.TabIndex = 40;
			this.groupBox24.TabStop = false;
			//
			// gbGeplanteZuschüsse
			//
			this.gbGeplanteZuschüsse.BackColor = System.Drawing.SystemColors.Control;
			this.gbGeplanteZuschüsse.Controls.Add(this.label148);
			this.gbGeplanteZuschüsse.Controls.Add(this.label149);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbSkontiP);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbSkonti);
			this.gbGeplanteZuschüsse.Controls.Add(this.groupBox13);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbWerbekosten);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbKooperation);
			this.gbGeplanteZuschüsse.Controls.Add(this.label136);
			this.gbGeplanteZuschüsse.Controls.Add(this.label137);
			this.gbGeplanteZuschüsse.Controls.Add(this.label138);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbQuartalP);
			this.gbGeplanteZuschüsse.Controls.Add(this.label139);
			this.gbGeplanteZuschüsse.Controls.Add(this.label140);
			this.gbGeplanteZuschüsse.Controls.Add(this.label141);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbJahr);
			this.gbGeplanteZuschüsse.Controls.Add(this.label143);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbQuartal);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbJahrP);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbWerbekostenP);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbKooperationP);
			this.gbGeplanteZuschüsse.Controls.Add(this.label144);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbSonstige1);
			this.gbGeplanteZuschüsse.Controls.Add(this.label145);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbSonstige1P);
			this.gbGeplanteZuschüsse.Controls.Add(this.label146);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbSonstige2P);
			this.gbGeplanteZuschüsse.Controls.Add(this.label147);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbSonstige2);
			this.gbGeplanteZuschüsse.Controls.Add(this.label150);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbGesamt);
			this.gbGeplanteZuschüsse.Controls.Add(this.label151);
			this.gbGeplanteZuschüsse.Controls.Add(this.tbGesamtP);
			this.gbGeplanteZuschüsse.Controls.Add(this.label142);
			this.gbGeplanteZuschüsse.Location = new System.Drawing.Point(0, 0);
			this.gbGeplanteZuschüsse.Name = "gbGeplanteZuschüsse";
			this.gbGeplanteZuschüsse.Size = new System.Drawing.Size(288, 220);
			this.gbGeplanteZuschüsse.TabIndex = 75;
			this.gbGeplanteZuschüsse.TabStop = false;
			this.gbGeplanteZuschüsse.Text = "Geplante Zuschüsse";
			//
			// label148
			//
			this.label148.Location = new System.Drawing.Point(10, 160);
			this.label148.Name = "label148";
			this.label148.Size = new System.Drawing.Size(43, 21);
			this.label148.TabIndex = 24;
			this.label148.Text = "Skonti";
			this.label148.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label149
			//
			this.label149.Location = new System.Drawing.Point(144, 160);
			this.label149.Name = "label149";
			this.label149.Size = new System.Drawing.Size(15, 21);
			this.label149.TabIndex = 28;
			this.label149.Text = "%";
			this.label149.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbSkontiP
			//
			this.tbSkontiP.BackColor = System.Drawing.SystemColors.Window;
			this.tbSkontiP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSkontiP.Format = null;
			this.tbSkontiP.Location = new System.Drawing.Point(115, 160);
			this.tbSkontiP.MaxValue = 2147483647M;
			this.tbSkontiP.MinValue = -2147483647M;
			this.tbSkontiP.Name = "tbSkontiP";
			this.tbSkontiP.Size = new System.Drawing.Size(29, 21);
			this.tbSkontiP.TabIndex = 39;
			this.tbSkontiP.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbSkontiP.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// tbSkonti
			//
			this.tbSkonti.BackColor = System.Drawing.SystemColors.Window;
			this.tbSkonti.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSkonti.Format = "n";
			this.tbSkonti.Location = new System.Drawing.Point(173, 160);
			this.tbSkonti.MaxValue = 9999999999M;
			this.tbSkonti.MinValue = -999999999M;
			this.tbSkonti.Name = "tbSkonti";
			this.tbSkonti.Size = new System.Drawing.Size(105, 21);
			this.tbSkonti.TabIndex = 35;
			this.tbSkonti.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbSkonti.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// groupBox13
			//
			this.groupBox13.Location = new System.Drawing.Point(12, 179);
			this.groupBox13.Name = "groupBox13";
			this.groupBox13.Size = new System.Drawing.Size(268, 10);
			this.groupBox13.TabIndex = 40;
			this.groupBox13.TabStop = false;
			//
			// tbWerbekosten
			//
			this.tbWerbekosten.BackColor = System.Drawing.SystemColors.Window;
			this.tbWerbekosten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWerbekosten.Format = "n";
			this.tbWerbekosten.Location = new System.Drawing.Point(173, 88);
			this.tbWerbekosten.MaxValue = 9999999999M;
			this.tbWerbekosten.MinValue = -999999999M;
			this.tbWerbekosten.Name = "tbWerbekosten";
			this.tbWerbekosten.Size = new System.Drawing.Size(105, 21);
			this.tbWerbekosten.TabIndex = 35;
			this.tbWerbekosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbWerbekosten.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// tbKooperation
			//
			this.tbKooperation.BackColor = System.Drawing.SystemColors.Window;
			this.tbKooperation.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKooperation.Format = "n";
			this.tbKooperation.Location = new System.Drawing.Point(173, 64);
			this.tbKooperation.MaxValue = 9999999999M;
			this.tbKooperation.MinValue = -999999999M;
			this.tbKooperation.Name = "tbKooperation";
			this.tbKooperation.Size = new System.Drawing.Size(105, 21);
			this.tbKooperation.TabIndex = 34;
			this.tbKooperation.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbKooperation.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// label136
			//
			this.label136.Location = new System.Drawing.Point(144, 64);
			this.label136.Name = "label136";
			this.label136.Size = new System.Drawing.Size(15, 21);
			this.label136.TabIndex = 28;
			this.label136.Text = "%";
			this.label136.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label137
			//
			this.label137.Location = new System.Drawing.Point(10, 40);
			this.label137.Name = "label137";
			this.label137.Size = new System.Drawing.Size(50, 21);
			this.label137.TabIndex = 16;
			this.label137.Text = "Quartal";
			this.label137.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label138
			//
			this.label138.Location = new System.Drawing.Point(10, 16);
			this.label138.Name = "label138";
			this.label138.Size = new System.Drawing.Size(33, 21);
			this.label138.TabIndex = 12;
			this.label138.Text = "Jahr";
			this.label138.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbQuartalP
			//
			this.tbQuartalP.BackColor = System.Drawing.SystemColors.Window;
			this.tbQuartalP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbQuartalP.Format = null;
			this.tbQuartalP.Location = new System.Drawing.Point(115, 40);
			this.tbQuartalP.MaxValue = 2147483647M;
			this.tbQuartalP.MinValue = -2147483647M;
			this.tbQuartalP.Name = "tbQuartalP";
			this.tbQuartalP.Size = new System.Drawing.Size(29, 21);
			this.tbQuartalP.TabIndex = 39;
			this.tbQuartalP.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbQuartalP.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// label139
			//
			this.label139.Location = new System.Drawing.Point(144, 40);
			this.label139.Name = "label139";
			this.label139.Size = new System.Drawing.Size(15, 21);
			this.label139.TabIndex = 28;
			this.label139.Text = "%";
			this.label139.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label140
			//
			this.label140.Location = new System.Drawing.Point(10, 88);
			this.label140.Name = "label140";
			this.label140.Size = new System.Drawing.Size(81, 21);
			this.label140.TabIndex = 24;
			this.label140.Text = "Werbekosten";
			this.label140.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label141
			//
			this.label141.Location = new System.Drawing.Point(144, 88);
			this.label141.Name = "label141";
			this.label141.Size = new System.Drawing.Size(15, 21);
			this.label141.TabIndex = 28;
			this.label141.Text = "%";
			this.label141.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbJahr
			//
			this.tbJahr.BackColor = System.Drawing.SystemColors.Window;
			this.tbJahr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbJahr.Format = "n";
			this.tbJahr.Location = new System.Drawing.Point(173, 16);
			this.tbJahr.MaxValue = 9999999999M;
			this.tbJahr.MinValue = -999999999M;
			this.tbJahr.Name = "tbJahr";
			this.tbJahr.Size = new System.Drawing.Size(105, 21);
			this.tbJahr.TabIndex = 38;
			this.tbJahr.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbJahr.TextChanged += new System.EventHandler(this.ZuschüsseSumme_TextChanged);
			//
			// label143
			//
			this.label143.Location = new System.Drawing.Point(10, 64);
			this.label143.Name = "label143";
			this.label143.Size = new System.Drawing.Size(76, 21);
			this.label143.TabIndex = 20;
			this.label143.Text = "Kooperation";
			this.label143.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbQuartal
			//
			this.tbQuartal.BackColor = System.Drawing.SystemColors.Window;
			this.tbQuartal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbQuartal.Format = "n";
			this.tbQuartal.Location = new System.Drawing.Point(173, 40);
			this.tbQuartal.MaxValue = 9999999999M;
			this.tbQuartal.MinValue = -999999999M;
			this.tbQuartal.Name = "tbQuartal";
			this.tbQuartal.Size = new System.Drawing.Size(105, 21);
			this.tbQuartal.TabIndex = 36;
		}
	}
}

#pragma warning restore  // 1591
