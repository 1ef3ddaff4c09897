namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
{
	public partial class MaschinenstundensatzrechnungFormular : WindowsControlLibrary.Base.ZephirDialog
	{
        private void InitializeComponentPart2()
        {
            this.groupBox18.Controls.Add(this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbInstandhaltungskostenBilanziellGesamt);
            this.groupBox18.Controls.Add(this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbInstandhaltungskostenKalkulatorischGesamt);
            this.groupBox18.Controls.Add(this.LaInstandhaltungskostenProJahrMandantenwährung);
            this.groupBox18.Controls.Add(this.InstandhaltungskostenProJahr);
            this.groupBox18.Controls.Add(this.tbInstandhaltungskostenProJahr);
            this.groupBox18.Controls.Add(this.Instandhaltungskosten);
            this.groupBox18.Controls.Add(this.groupBox7);
            this.groupBox18.Controls.Add(this.LaZinskostenBilanziellGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbZinskostenBilanziellGesamt);
            this.groupBox18.Controls.Add(this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbZinskostenKalkulatorischGesamt);
            this.groupBox18.Controls.Add(this.Zinssatz);
            this.groupBox18.Controls.Add(this.LaZinssatzProzent);
            this.groupBox18.Controls.Add(this.tbZinssatz);
            this.groupBox18.Controls.Add(this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbAbschreibungBilanziellGesamt);
            this.groupBox18.Controls.Add(this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit);
            this.groupBox18.Controls.Add(this.tbAbschreibungKalkulatorischGesamt);
            this.groupBox18.Controls.Add(this.LaSchrottwertMandantenwährung);
            this.groupBox18.Controls.Add(this.tbSchrottwert);
            this.groupBox18.Controls.Add(this.Schrottwert);
            this.groupBox18.Controls.Add(this.RestabschreibungsdauerBilanziell);
            this.groupBox18.Controls.Add(this.LaRestabschreibungsdauerBilanziellJahre);
            this.groupBox18.Controls.Add(this.tbRestnutzungsdauerBilanziell);
            this.groupBox18.Controls.Add(this.LaAnschaffungskostenMandantenwährung);
            this.groupBox18.Controls.Add(this.Wiederbeschaffungskosten);
            this.groupBox18.Controls.Add(this.tbWiederbeschaffungskosten);
            this.groupBox18.Controls.Add(this.LaWiederbeschaffungskostenMandantenwährung);
            this.groupBox18.Controls.Add(this.Anschaffungsjahr);
            this.groupBox18.Controls.Add(this.tbAnschaffungskosten);
            this.groupBox18.Controls.Add(this.tbAnschaffungsjahr);
            this.groupBox18.Controls.Add(this.Anschaffungskosten);
            this.groupBox18.Controls.Add(this.tbNutzungsdauerBilanziell);
            this.groupBox18.Controls.Add(this.LaAbschreibungsdauerKalkulatorischJahre);
            this.groupBox18.Controls.Add(this.Kalkulatorisch);
            this.groupBox18.Controls.Add(this.tbNutzungsdauerKalkulatorisch);
            this.groupBox18.Controls.Add(this.Bilanziell);
            this.groupBox18.Controls.Add(this.LaAbschreibungsdauerBilanziellJahre);
            this.groupBox18.Controls.Add(this.groupBox11);
            this.groupBox18.Controls.Add(this.groupBox12);
          
            this.groupBox18.Location = new System.Drawing.Point ( 8, 8 );
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size ( 776, 528 );
            this.groupBox18.TabIndex = 125 ;
            this.groupBox18.TabStop = false ;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point ( 24, 56 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size ( 160, 20 );
            this.label4.TabIndex = 200 ;
            this.label4.Text = "Nutzungsdauer";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point ( 24, 200 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size ( 160, 20 );
            this.label2.TabIndex = 199 ;
            this.label2.Text = "Abschreibung";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // Zinskosten
            // 
            this.Zinskosten.AutoSize = true ;
            this.Zinskosten.Location = new System.Drawing.Point ( 16, 232 );
            this.Zinskosten.Name = "Zinskosten";
            this.Zinskosten.Size = new System.Drawing.Size ( 68, 15 );
            this.Zinskosten.TabIndex = 156 ;
            this.Zinskosten.Text = "Zinskosten";
            this.Zinskosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // Abschreibung
            // 
            this.Abschreibung.AutoSize = true ;
            this.Abschreibung.Location = new System.Drawing.Point ( 16, 24 );
            this.Abschreibung.Name = "Abschreibung";
            this.Abschreibung.Size = new System.Drawing.Size ( 83, 15 );
            this.Abschreibung.TabIndex = 137 ;
            this.Abschreibung.Text = "Abschreibung";
            this.Abschreibung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // groupBox5
            // 
            this.groupBox5.Location = new System.Drawing.Point ( 8, 32 );
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size ( 760, 3 );
            this.groupBox5.TabIndex = 197 ;
            this.groupBox5.TabStop = false ;
            // 
            // groupBox6
            // 
            this.groupBox6.Location = new System.Drawing.Point ( 8, 240 );
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size ( 760, 3 );
            this.groupBox6.TabIndex = 198 ;
            this.groupBox6.TabStop = false ;
            // 
            // LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit
            // 
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 704, 496 );
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.Name = "LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit";
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.TabIndex = 193 ;
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbSonstigeKostenBilanziellGesamt
            // 
            this.tbSonstigeKostenBilanziellGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbSonstigeKostenBilanziellGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbSonstigeKostenBilanziellGesamt.Location = new System.Drawing.Point ( 584, 496 );
            this.tbSonstigeKostenBilanziellGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSonstigeKostenBilanziellGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbSonstigeKostenBilanziellGesamt.Name = "tbSonstigeKostenBilanziellGesamt";
            this.tbSonstigeKostenBilanziellGesamt.Protected = true;
            this.tbSonstigeKostenBilanziellGesamt.ReadOnly = true;
            this.tbSonstigeKostenBilanziellGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbSonstigeKostenBilanziellGesamt.TabIndex = 30 ;
            this.tbSonstigeKostenBilanziellGesamt.TabStop = false ;
            this.tbSonstigeKostenBilanziellGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit
            // 
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 496, 496 );
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.Name = "LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit";
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.TabIndex = 191 ;
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbSonstigeKostenKalkulatorischGesamt
            // 
            this.tbSonstigeKostenKalkulatorischGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbSonstigeKostenKalkulatorischGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbSonstigeKostenKalkulatorischGesamt.Location = new System.Drawing.Point ( 376, 496 );
            this.tbSonstigeKostenKalkulatorischGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSonstigeKostenKalkulatorischGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbSonstigeKostenKalkulatorischGesamt.Name = "tbSonstigeKostenKalkulatorischGesamt";
            this.tbSonstigeKostenKalkulatorischGesamt.Protected = true;
            this.tbSonstigeKostenKalkulatorischGesamt.ReadOnly = true;
            this.tbSonstigeKostenKalkulatorischGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbSonstigeKostenKalkulatorischGesamt.TabIndex = 22 ;
            this.tbSonstigeKostenKalkulatorischGesamt.TabStop = false ;
            this.tbSonstigeKostenKalkulatorischGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaSonstigeKostenProJahrMandantenwährung
            // 
            this.LaSonstigeKostenProJahrMandantenwährung.Location = new System.Drawing.Point ( 320, 496 );
            this.LaSonstigeKostenProJahrMandantenwährung.Name = "LaSonstigeKostenProJahrMandantenwährung";
            this.LaSonstigeKostenProJahrMandantenwährung.Size = new System.Drawing.Size ( 40, 20 );
            this.LaSonstigeKostenProJahrMandantenwährung.TabIndex = 189 ;
            this.LaSonstigeKostenProJahrMandantenwährung.Text = "€";
            this.LaSonstigeKostenProJahrMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbSonstigeKostenProJahr
            // 
            this.tbSonstigeKostenProJahr.Location = new System.Drawing.Point ( 192, 496 );
            this.tbSonstigeKostenProJahr.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSonstigeKostenProJahr.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSonstigeKostenProJahr.Name = "tbSonstigeKostenProJahr";
            this.tbSonstigeKostenProJahr.Size = new System.Drawing.Size ( 120, 21 );
            this.tbSonstigeKostenProJahr.TabIndex = 16 ;
            this.tbSonstigeKostenProJahr.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbSonstigeKostenProJahr.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // SonstigeKostenProJahr
            // 
            this.SonstigeKostenProJahr.Location = new System.Drawing.Point ( 24, 496 );
            this.SonstigeKostenProJahr.Name = "SonstigeKostenProJahr";
            this.SonstigeKostenProJahr.Size = new System.Drawing.Size ( 160, 20 );
            this.SonstigeKostenProJahr.TabIndex = 187 ;
            this.SonstigeKostenProJahr.Text = "Sonstige Kosten pro Jahr";
            this.SonstigeKostenProJahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // label1
            // 
            this.label1.AutoSize = true ;
            this.label1.Location = new System.Drawing.Point ( 16, 456 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size ( 98, 15 );
            this.label1.TabIndex = 186 ;
            this.label1.Text = "Sonstige Kosten";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // groupBox9
            // 
            this.groupBox9.Location = new System.Drawing.Point ( 8, 464 );
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size ( 760, 3 );
            this.groupBox9.TabIndex = 185 ;
            this.groupBox9.TabStop = false ;
            // 
            // LaRaumkostenBilanziellGesamtMandantenwährungProZeit
            // 
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 704, 424 );
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit.Name = "LaRaumkostenBilanziellGesamtMandantenwährungProZeit";
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit.TabIndex = 184 ;
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaRaumkostenBilanziellGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbRaumkostenBilanziellGesamt
            // 
            this.tbRaumkostenBilanziellGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbRaumkostenBilanziellGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbRaumkostenBilanziellGesamt.Location = new System.Drawing.Point ( 584, 424 );
            this.tbRaumkostenBilanziellGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRaumkostenBilanziellGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbRaumkostenBilanziellGesamt.Name = "tbRaumkostenBilanziellGesamt";
            this.tbRaumkostenBilanziellGesamt.Protected = true;
            this.tbRaumkostenBilanziellGesamt.ReadOnly = true;
            this.tbRaumkostenBilanziellGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbRaumkostenBilanziellGesamt.TabIndex = 29 ;
            this.tbRaumkostenBilanziellGesamt.TabStop = false ;
            this.tbRaumkostenBilanziellGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit
            // 
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 496, 424 );
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.Name = "LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit";
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.TabIndex = 182 ;
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbRaumkostenKalkulatorischGesamt
            // 
            this.tbRaumkostenKalkulatorischGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbRaumkostenKalkulatorischGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbRaumkostenKalkulatorischGesamt.Location = new System.Drawing.Point ( 376, 424 );
            this.tbRaumkostenKalkulatorischGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRaumkostenKalkulatorischGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbRaumkostenKalkulatorischGesamt.Name = "tbRaumkostenKalkulatorischGesamt";
            this.tbRaumkostenKalkulatorischGesamt.Protected = true;
            this.tbRaumkostenKalkulatorischGesamt.ReadOnly = true;
            this.tbRaumkostenKalkulatorischGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbRaumkostenKalkulatorischGesamt.TabIndex = 21 ;
            this.tbRaumkostenKalkulatorischGesamt.TabStop = false ;
            this.tbRaumkostenKalkulatorischGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaMietpreisMandantenwährungProFlächeneinheit
            // 
            this.LaMietpreisMandantenwährungProFlächeneinheit.Location = new System.Drawing.Point ( 320, 424 );
            this.LaMietpreisMandantenwährungProFlächeneinheit.Name = "LaMietpreisMandantenwährungProFlächeneinheit";
            this.LaMietpreisMandantenwährungProFlächeneinheit.Size = new System.Drawing.Size ( 40, 20 );
            this.LaMietpreisMandantenwährungProFlächeneinheit.TabIndex = 180 ;
            this.LaMietpreisMandantenwährungProFlächeneinheit.Text = "€ / m²";
            this.LaMietpreisMandantenwährungProFlächeneinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbRaumkostensatzProMonat
            // 
            this.tbRaumkostensatzProMonat.BackColor = System.Drawing.Color.Beige;
            this.tbRaumkostensatzProMonat.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbRaumkostensatzProMonat.Location = new System.Drawing.Point ( 192, 424 );
            this.tbRaumkostensatzProMonat.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRaumkostensatzProMonat.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbRaumkostensatzProMonat.Name = "tbRaumkostensatzProMonat";
            this.tbRaumkostensatzProMonat.Protected = true;
            this.tbRaumkostensatzProMonat.ReadOnly = true;
            this.tbRaumkostensatzProMonat.Size = new System.Drawing.Size ( 120, 21 );
            this.tbRaumkostensatzProMonat.TabIndex = 15 ;
            this.tbRaumkostensatzProMonat.TabStop = false ;
            this.tbRaumkostensatzProMonat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbRaumkostensatzProMonat.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // Raumkostensatz
            // 
            this.Raumkostensatz.Location = new System.Drawing.Point ( 24, 424 );
            this.Raumkostensatz.Name = "Raumkostensatz";
            this.Raumkostensatz.Size = new System.Drawing.Size ( 160, 20 );
            this.Raumkostensatz.TabIndex = 178 ;
            this.Raumkostensatz.Text = "Raumkostensatz pro Monat";
            this.Raumkostensatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // LaFlächenbedarfFlächeneinheit
            // 
            this.LaFlächenbedarfFlächeneinheit.Location = new System.Drawing.Point ( 320, 400 );
            this.LaFlächenbedarfFlächeneinheit.Name = "LaFlächenbedarfFlächeneinheit";
            this.LaFlächenbedarfFlächeneinheit.Size = new System.Drawing.Size ( 40, 20 );
            this.LaFlächenbedarfFlächeneinheit.TabIndex = 177 ;
            this.LaFlächenbedarfFlächeneinheit.Text = "m²";
            this.LaFlächenbedarfFlächeneinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbFlächenbedarf
            // 
            this.tbFlächenbedarf.BackColor = System.Drawing.SystemColors.Window;
            this.tbFlächenbedarf.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbFlächenbedarf.Location = new System.Drawing.Point ( 192, 400 );
            this.tbFlächenbedarf.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbFlächenbedarf.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbFlächenbedarf.Name = "tbFlächenbedarf";
            this.tbFlächenbedarf.Size = new System.Drawing.Size ( 120, 21 );
            this.tbFlächenbedarf.TabIndex = 14 ;
            this.tbFlächenbedarf.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbFlächenbedarf.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // Flächenbedarf
            // 
            this.Flächenbedarf.Location = new System.Drawing.Point ( 24, 400 );
            this.Flächenbedarf.Name = "Flächenbedarf";
            this.Flächenbedarf.Size = new System.Drawing.Size ( 160, 20 );
            this.Flächenbedarf.TabIndex = 175 ;
            this.Flächenbedarf.Text = "Flächenbedarf";
            this.Flächenbedarf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // Raumkosten
            // 
            this.Raumkosten.AutoSize = true ;
            this.Raumkosten.Location = new System.Drawing.Point ( 16, 368 );
            this.Raumkosten.Name = "Raumkosten";
            this.Raumkosten.Size = new System.Drawing.Size ( 78, 15 );
            this.Raumkosten.TabIndex = 174 ;
            this.Raumkosten.Text = "Raumkosten";
            this.Raumkosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // groupBox8
            // 
            this.groupBox8.Location = new System.Drawing.Point ( 8, 376 );
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size ( 760, 3 );
            this.groupBox8.TabIndex = 173 ;
            this.groupBox8.TabStop = false ;
            // 
            // LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit
            // 
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 704, 328 );
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.Name = "LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit";
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.TabIndex = 172 ;
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbInstandhaltungskostenBilanziellGesamt
            // 
            this.tbInstandhaltungskostenBilanziellGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbInstandhaltungskostenBilanziellGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbInstandhaltungskostenBilanziellGesamt.Location = new System.Drawing.Point ( 584, 328 );
            this.tbInstandhaltungskostenBilanziellGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbInstandhaltungskostenBilanziellGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbInstandhaltungskostenBilanziellGesamt.Name = "tbInstandhaltungskostenBilanziellGesamt";
            this.tbInstandhaltungskostenBilanziellGesamt.Protected = true;
            this.tbInstandhaltungskostenBilanziellGesamt.ReadOnly = true;
            this.tbInstandhaltungskostenBilanziellGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbInstandhaltungskostenBilanziellGesamt.TabIndex = 28 ;
            this.tbInstandhaltungskostenBilanziellGesamt.TabStop = false ;
            this.tbInstandhaltungskostenBilanziellGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit
            // 
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 496, 328 );
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.Name = "LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit";
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.TabIndex = 170 ;
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbInstandhaltungskostenKalkulatorischGesamt
            // 
            this.tbInstandhaltungskostenKalkulatorischGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbInstandhaltungskostenKalkulatorischGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbInstandhaltungskostenKalkulatorischGesamt.Location = new System.Drawing.Point ( 376, 328 );
            this.tbInstandhaltungskostenKalkulatorischGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbInstandhaltungskostenKalkulatorischGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbInstandhaltungskostenKalkulatorischGesamt.Name = "tbInstandhaltungskostenKalkulatorischGesamt";
            this.tbInstandhaltungskostenKalkulatorischGesamt.Protected = true;
            this.tbInstandhaltungskostenKalkulatorischGesamt.ReadOnly = true;
            this.tbInstandhaltungskostenKalkulatorischGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbInstandhaltungskostenKalkulatorischGesamt.TabIndex = 20 ;
            this.tbInstandhaltungskostenKalkulatorischGesamt.TabStop = false ;
            this.tbInstandhaltungskostenKalkulatorischGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaInstandhaltungskostenProJahrMandantenwährung
            // 
            this.LaInstandhaltungskostenProJahrMandantenwährung.Location = new System.Drawing.Point ( 320, 328 );
            this.LaInstandhaltungskostenProJahrMandantenwährung.Name = "LaInstandhaltungskostenProJahrMandantenwährung";
            this.LaInstandhaltungskostenProJahrMandantenwährung.Size = new System.Drawing.Size ( 40, 20 );
            this.LaInstandhaltungskostenProJahrMandantenwährung.TabIndex = 168 ;
            this.LaInstandhaltungskostenProJahrMandantenwährung.Text = "€";
            this.LaInstandhaltungskostenProJahrMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // InstandhaltungskostenProJahr
            // 
            this.InstandhaltungskostenProJahr.Location = new System.Drawing.Point ( 24, 328 );
            this.InstandhaltungskostenProJahr.Name = "InstandhaltungskostenProJahr";
            this.InstandhaltungskostenProJahr.Size = new System.Drawing.Size ( 160, 20 );
            this.InstandhaltungskostenProJahr.TabIndex = 167 ;
            this.InstandhaltungskostenProJahr.Text = "Instandhaltungskosten p.a.";
            this.InstandhaltungskostenProJahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbInstandhaltungskostenProJahr
            // 
            this.tbInstandhaltungskostenProJahr.BackColor = System.Drawing.SystemColors.Window;
            this.tbInstandhaltungskostenProJahr.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbInstandhaltungskostenProJahr.Location = new System.Drawing.Point ( 192, 328 );
            this.tbInstandhaltungskostenProJahr.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbInstandhaltungskostenProJahr.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbInstandhaltungskostenProJahr.Name = "tbInstandhaltungskostenProJahr";
            this.tbInstandhaltungskostenProJahr.Size = new System.Drawing.Size ( 120, 21 );
            this.tbInstandhaltungskostenProJahr.TabIndex = 13 ;
            this.tbInstandhaltungskostenProJahr.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbInstandhaltungskostenProJahr.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // Instandhaltungskosten
            // 
            this.Instandhaltungskosten.AutoSize = true ;
            this.Instandhaltungskosten.Location = new System.Drawing.Point ( 16, 296 );
            this.Instandhaltungskosten.Name = "Instandhaltungskosten";
            this.Instandhaltungskosten.Size = new System.Drawing.Size ( 133, 15 );
            this.Instandhaltungskosten.TabIndex = 165 ;
            this.Instandhaltungskosten.Text = "Instandhaltungskosten";
            this.Instandhaltungskosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // groupBox7
            // 
            this.groupBox7.Location = new System.Drawing.Point ( 8, 304 );
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size ( 760, 3 );
            this.groupBox7.TabIndex = 164 ;
            this.groupBox7.TabStop = false ;
            // 
            // LaZinskostenBilanziellGesamtMandantenwährungProZeit
            // 
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 704, 264 );
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit.Name = "LaZinskostenBilanziellGesamtMandantenwährungProZeit";
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit.TabIndex = 163 ;
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaZinskostenBilanziellGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbZinskostenBilanziellGesamt
            // 
            this.tbZinskostenBilanziellGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbZinskostenBilanziellGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbZinskostenBilanziellGesamt.Location = new System.Drawing.Point ( 584, 264 );
            this.tbZinskostenBilanziellGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbZinskostenBilanziellGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbZinskostenBilanziellGesamt.Name = "tbZinskostenBilanziellGesamt";
            this.tbZinskostenBilanziellGesamt.Protected = true;
            this.tbZinskostenBilanziellGesamt.ReadOnly = true;
            this.tbZinskostenBilanziellGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbZinskostenBilanziellGesamt.TabIndex = 27 ;
            this.tbZinskostenBilanziellGesamt.TabStop = false ;
            this.tbZinskostenBilanziellGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaZinskostenKalkulatorischGesamtMandantenwährungProZeit
            // 
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 496, 264 );
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.Name = "LaZinskostenKalkulatorischGesamtMandantenwährungProZeit";
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.TabIndex = 161 ;
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbZinskostenKalkulatorischGesamt
            // 
            this.tbZinskostenKalkulatorischGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbZinskostenKalkulatorischGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbZinskostenKalkulatorischGesamt.Location = new System.Drawing.Point ( 376, 264 );
            this.tbZinskostenKalkulatorischGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbZinskostenKalkulatorischGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbZinskostenKalkulatorischGesamt.Name = "tbZinskostenKalkulatorischGesamt";
            this.tbZinskostenKalkulatorischGesamt.Protected = true;
            this.tbZinskostenKalkulatorischGesamt.ReadOnly = true;
            this.tbZinskostenKalkulatorischGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbZinskostenKalkulatorischGesamt.TabIndex = 19 ;
            this.tbZinskostenKalkulatorischGesamt.TabStop = false ;
            this.tbZinskostenKalkulatorischGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // Zinssatz
            // 
            this.Zinssatz.Location = new System.Drawing.Point ( 24, 264 );
            this.Zinssatz.Name = "Zinssatz";
            this.Zinssatz.Size = new System.Drawing.Size ( 160, 20 );
            this.Zinssatz.TabIndex = 159 ;
            this.Zinssatz.Text = "Zinssatz";
            this.Zinssatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // LaZinssatzProzent
            // 
            this.LaZinssatzProzent.Location = new System.Drawing.Point ( 320, 264 );
            this.LaZinssatzProzent.Name = "LaZinssatzProzent";
            this.LaZinssatzProzent.Size = new System.Drawing.Size ( 40, 20 );
            this.LaZinssatzProzent.TabIndex = 158 ;
            this.LaZinssatzProzent.Text = "%";
            this.LaZinssatzProzent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbZinssatz
            // 
            this.tbZinssatz.Location = new System.Drawing.Point ( 192, 264 );
            this.tbZinssatz.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbZinssatz.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbZinssatz.Name = "tbZinssatz";
            this.tbZinssatz.Size = new System.Drawing.Size ( 120, 21 );
            this.tbZinssatz.TabIndex = 12 ;
            this.tbZinssatz.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbZinssatz.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // LaAbschreibungBilanziellGesamtMandantenwährungProZeit
            // 
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 704, 208 );
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.Name = "LaAbschreibungBilanziellGesamtMandantenwährungProZeit";
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.TabIndex = 155 ;
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaAbschreibungBilanziellGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbAbschreibungBilanziellGesamt
            // 
            this.tbAbschreibungBilanziellGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbAbschreibungBilanziellGesamt.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.tbAbschreibungBilanziellGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbAbschreibungBilanziellGesamt.Location = new System.Drawing.Point ( 584, 208 );
            this.tbAbschreibungBilanziellGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAbschreibungBilanziellGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbAbschreibungBilanziellGesamt.Name = "tbAbschreibungBilanziellGesamt";
            this.tbAbschreibungBilanziellGesamt.Protected = true;
            this.tbAbschreibungBilanziellGesamt.ReadOnly = true;
            this.tbAbschreibungBilanziellGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbAbschreibungBilanziellGesamt.TabIndex = 26 ;
            this.tbAbschreibungBilanziellGesamt.TabStop = false ;
            this.tbAbschreibungBilanziellGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit
            // 
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.Location = new System.Drawing.Point ( 496, 208 );
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.Name = "LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit";
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.Size = new System.Drawing.Size ( 64, 20 );
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.TabIndex = 153 ;
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.Text = "€ / Stunde";
            this.LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbAbschreibungKalkulatorischGesamt
            // 
            this.tbAbschreibungKalkulatorischGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbAbschreibungKalkulatorischGesamt.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.tbAbschreibungKalkulatorischGesamt.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbAbschreibungKalkulatorischGesamt.Location = new System.Drawing.Point ( 376, 208 );
            this.tbAbschreibungKalkulatorischGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAbschreibungKalkulatorischGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbAbschreibungKalkulatorischGesamt.Name = "tbAbschreibungKalkulatorischGesamt";
            this.tbAbschreibungKalkulatorischGesamt.Protected = true;
            this.tbAbschreibungKalkulatorischGesamt.ReadOnly = true;
            this.tbAbschreibungKalkulatorischGesamt.Size = new System.Drawing.Size ( 112, 21 );
            this.tbAbschreibungKalkulatorischGesamt.TabIndex = 18 ;
            this.tbAbschreibungKalkulatorischGesamt.TabStop = false ;
            this.tbAbschreibungKalkulatorischGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // LaSchrottwertMandantenwährung
            // 
            this.LaSchrottwertMandantenwährung.Location = new System.Drawing.Point ( 320, 176 );
            this.LaSchrottwertMandantenwährung.Name = "LaSchrottwertMandantenwährung";
            this.LaSchrottwertMandantenwährung.Size = new System.Drawing.Size ( 40, 20 );
            this.LaSchrottwertMandantenwährung.TabIndex = 151 ;
            this.LaSchrottwertMandantenwährung.Text = "€";
            this.LaSchrottwertMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbSchrottwert
            // 
            this.tbSchrottwert.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.tbSchrottwert.Location = new System.Drawing.Point ( 192, 176 );
            this.tbSchrottwert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSchrottwert.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbSchrottwert.Name = "tbSchrottwert";
            this.tbSchrottwert.Size = new System.Drawing.Size ( 120, 21 );
            this.tbSchrottwert.TabIndex = 11 ;
            this.tbSchrottwert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbSchrottwert.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // Schrottwert
            // 
            this.Schrottwert.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
            this.Schrottwert.Location = new System.Drawing.Point ( 24, 176 );
            this.Schrottwert.Name = "Schrottwert";
            this.Schrottwert.Size = new System.Drawing.Size ( 160, 20 );
            this.Schrottwert.TabIndex = 149 ;
            this.Schrottwert.Text = "Schrottwert";
            this.Schrottwert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // RestabschreibungsdauerBilanziell
            // 
            this.RestabschreibungsdauerBilanziell.Location = new System.Drawing.Point ( 24, 80 );
            this.RestabschreibungsdauerBilanziell.Name = "RestabschreibungsdauerBilanziell";
            this.RestabschreibungsdauerBilanziell.Size = new System.Drawing.Size ( 160, 20 );
            this.RestabschreibungsdauerBilanziell.TabIndex = 148 ;
            this.RestabschreibungsdauerBilanziell.Text = "Restnutzungsdauer";
            this.RestabschreibungsdauerBilanziell.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // LaRestabschreibungsdauerBilanziellJahre
            // 
            this.LaRestabschreibungsdauerBilanziellJahre.Location = new System.Drawing.Point ( 704, 80 );
            this.LaRestabschreibungsdauerBilanziellJahre.Name = "LaRestabschreibungsdauerBilanziellJahre";
            this.LaRestabschreibungsdauerBilanziellJahre.Size = new System.Drawing.Size ( 64, 20 );
            this.LaRestabschreibungsdauerBilanziellJahre.TabIndex = 147 ;
            this.LaRestabschreibungsdauerBilanziellJahre.Text = "Jahre";
            this.LaRestabschreibungsdauerBilanziellJahre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbRestnutzungsdauerBilanziell
            // 
            this.tbRestnutzungsdauerBilanziell.BackColor = System.Drawing.Color.Beige;
            this.tbRestnutzungsdauerBilanziell.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbRestnutzungsdauerBilanziell.Format = "";
            this.tbRestnutzungsdauerBilanziell.Location = new System.Drawing.Point ( 584, 80 );
            this.tbRestnutzungsdauerBilanziell.MaxLength = 10;
            this.tbRestnutzungsdauerBilanziell.MinValue = 0;
            this.tbRestnutzungsdauerBilanziell.Name = "tbRestnutzungsdauerBilanziell";
            this.tbRestnutzungsdauerBilanziell.Protected = true;
            this.tbRestnutzungsdauerBilanziell.ReadOnly = true;
            this.tbRestnutzungsdauerBilanziell.Size = new System.Drawing.Size ( 112, 21 );
            this.tbRestnutzungsdauerBilanziell.TabIndex = 25 ;
            this.tbRestnutzungsdauerBilanziell.TabStop = false ;
            // 
            // LaAnschaffungskostenMandantenwährung
            // 
            this.LaAnschaffungskostenMandantenwährung.Location = new System.Drawing.Point ( 320, 128 );
            this.LaAnschaffungskostenMandantenwährung.Name = "LaAnschaffungskostenMandantenwährung";
            this.LaAnschaffungskostenMandantenwährung.Size = new System.Drawing.Size ( 40, 20 );
            this.LaAnschaffungskostenMandantenwährung.TabIndex = 142 ;
            this.LaAnschaffungskostenMandantenwährung.Text = "€";
            this.LaAnschaffungskostenMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // Wiederbeschaffungskosten
            // 
            this.Wiederbeschaffungskosten.Location = new System.Drawing.Point ( 24, 152 );
            this.Wiederbeschaffungskosten.Name = "Wiederbeschaffungskosten";
            this.Wiederbeschaffungskosten.Size = new System.Drawing.Size ( 160, 20 );
            this.Wiederbeschaffungskosten.TabIndex = 143 ;
            this.Wiederbeschaffungskosten.Text = "Wiederbeschaffungskosten";
            this.Wiederbeschaffungskosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbWiederbeschaffungskosten
            // 
            this.tbWiederbeschaffungskosten.Location = new System.Drawing.Point ( 192, 152 );
            this.tbWiederbeschaffungskosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbWiederbeschaffungskosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbWiederbeschaffungskosten.Name = "tbWiederbeschaffungskosten";
            this.tbWiederbeschaffungskosten.Size = new System.Drawing.Size ( 120, 21 );
            this.tbWiederbeschaffungskosten.TabIndex = 10 ;
            this.tbWiederbeschaffungskosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbWiederbeschaffungskosten.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // LaWiederbeschaffungskostenMandantenwährung
            // 
            this.LaWiederbeschaffungskostenMandantenwährung.Location = new System.Drawing.Point ( 320, 152 );
            this.LaWiederbeschaffungskostenMandantenwährung.Name = "LaWiederbeschaffungskostenMandantenwährung";
            this.LaWiederbeschaffungskostenMandantenwährung.Size = new System.Drawing.Size ( 40, 20 );
            this.LaWiederbeschaffungskostenMandantenwährung.TabIndex = 145 ;
            this.LaWiederbeschaffungskostenMandantenwährung.Text = "€";
            this.LaWiederbeschaffungskostenMandantenwährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // Anschaffungsjahr
            // 
            this.Anschaffungsjahr.Location = new System.Drawing.Point ( 24, 104 );
            this.Anschaffungsjahr.Name = "Anschaffungsjahr";
            this.Anschaffungsjahr.Size = new System.Drawing.Size ( 160, 20 );
            this.Anschaffungsjahr.TabIndex = 138 ;
            this.Anschaffungsjahr.Text = "Anschaffungsjahr";
            this.Anschaffungsjahr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbAnschaffungskosten
            // 
            this.tbAnschaffungskosten.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnschaffungskosten.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbAnschaffungskosten.Location = new System.Drawing.Point ( 192, 128 );
            this.tbAnschaffungskosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbAnschaffungskosten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbAnschaffungskosten.Name = "tbAnschaffungskosten";
            this.tbAnschaffungskosten.Size = new System.Drawing.Size ( 120, 21 );
            this.tbAnschaffungskosten.TabIndex = 9 ;
            this.tbAnschaffungskosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbAnschaffungskosten.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // tbAnschaffungsjahr
            // 
            this.tbAnschaffungsjahr.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnschaffungsjahr.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbAnschaffungsjahr.Location = new System.Drawing.Point ( 192, 104 );
            this.tbAnschaffungsjahr.MaxLength = 10;
            this.tbAnschaffungsjahr.MinValue = 0;
            this.tbAnschaffungsjahr.Name = "tbAnschaffungsjahr";
            this.tbAnschaffungsjahr.Size = new System.Drawing.Size ( 120, 21 );
            this.tbAnschaffungsjahr.TabIndex = 8 ;
            this.tbAnschaffungsjahr.Validating += new System.ComponentModel.CancelEventHandler ( this.tbGesamt_TextboxÄndern );
            // 
            // Anschaffungskosten
            // 
            this.Anschaffungskosten.Location = new System.Drawing.Point ( 24, 128 );
            this.Anschaffungskosten.Name = "Anschaffungskosten";
            this.Anschaffungskosten.Size = new System.Drawing.Size ( 160, 20 );
            this.Anschaffungskosten.TabIndex = 141 ;
            this.Anschaffungskosten.Text = "Anschaffungskosten";
            this.Anschaffungskosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            // 
            // tbNutzungsdauerBilanziell
            // 
            this.tbNutzungsdauerBilanziell.ForeColor = System.Drawing.SystemColors.ControlText ;
            this.tbNutzungsdauerBilanziell.Format = "";
        }
    }

} // namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
