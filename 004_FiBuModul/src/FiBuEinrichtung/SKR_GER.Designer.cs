namespace FiBuModul.FiBuEinrichtung
{
    partial class SKR_GER
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label54 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label56 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucTransitKasse = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucAufwKurs = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucErträgeKurs = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucErlöse = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucForderungen = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucHauptkasse = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucKasse = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucKosten = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucKuSkonti = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucLiSkonti = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucMwSt = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucPosten = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucSaldenvortragKu = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucSaldenvortragLi = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucSaldenvortragSK = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucVerbindlichkeiten = new FiBuModul.Sachkonto.SachKontoPicker();
            this.ucVorsteuer = new FiBuModul.Sachkonto.SachKontoPicker();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucDurchlfKostenKasse = new FiBuModul.Sachkonto.SachKontoPicker();
            this.SuspendLayout();
            // 
            // label54
            // 
            this.label54.Location = new System.Drawing.Point(371, 192);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(253, 21);
            this.label54.TabIndex = 26;
            this.label54.Text = "Konto Aufwendungen aus Kursdifferenzen";
            this.label54.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label56
            // 
            this.label56.Location = new System.Drawing.Point(371, 224);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(253, 21);
            this.label56.TabIndex = 30;
            this.label56.Text = "Konto Erträge aus Kursdifferenzen";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(3, 192);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(253, 22);
            this.label22.TabIndex = 24;
            this.label22.Text = "Konto Kunden Saldenvortrag ";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(3, 224);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(253, 21);
            this.label21.TabIndex = 28;
            this.label21.Text = "Konto Lieferanten Saldenvortrag";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(3, 160);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(253, 21);
            this.label15.TabIndex = 20;
            this.label15.Text = "Konto Sachkonto Saldenvortrag";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(371, 160);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(253, 21);
            this.label16.TabIndex = 22;
            this.label16.Text = "Konto Lieferantenskonti";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(3, 32);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(253, 21);
            this.label14.TabIndex = 4;
            this.label14.Text = "Konto Verbindlichkeiten";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(3, 64);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(253, 21);
            this.label13.TabIndex = 8;
            this.label13.Text = "Konto durchlfd. Posten";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(3, 96);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(253, 21);
            this.label12.TabIndex = 12;
            this.label12.Text = "Konto Hauptkasse";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(3, 128);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(253, 21);
            this.label11.TabIndex = 16;
            this.label11.Text = "Konto Kasse 1";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(371, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(253, 21);
            this.label10.TabIndex = 2;
            this.label10.Text = "Konto Erlöse";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(371, 64);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(253, 21);
            this.label9.TabIndex = 10;
            this.label9.Text = "Konto Mehrwertsteuer";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(371, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(253, 21);
            this.label8.TabIndex = 6;
            this.label8.Text = "Konto Kosten";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(371, 128);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(253, 21);
            this.label7.TabIndex = 18;
            this.label7.Text = "Konto Kundenskonti";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(371, 96);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(253, 21);
            this.label6.TabIndex = 14;
            this.label6.Text = "Konto Vorsteuer";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(253, 21);
            this.label2.TabIndex = 0;
            this.label2.Text = "Konto Forderungen";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(3, 256);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(253, 21);
            this.zephirLabel2.TabIndex = 73;
            this.zephirLabel2.Text = "Konto Bankeinzahlung (Geldtransit)";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucTransitKasse
            // 
            this.ucTransitKasse.BezeichnungVisible = false;
            this.ucTransitKasse.Location = new System.Drawing.Point(262, 256);
            this.ucTransitKasse.Name = "ucTransitKasse";
            this.ucTransitKasse.Size = new System.Drawing.Size(70, 21);
            this.ucTransitKasse.TabIndex = 72;
            this.ucTransitKasse.TextBoxVisible = false;
            // 
            // ucAufwKurs
            // 
            this.ucAufwKurs.BezeichnungVisible = false;
            this.ucAufwKurs.Location = new System.Drawing.Point(630, 192);
            this.ucAufwKurs.Name = "ucAufwKurs";
            this.ucAufwKurs.Size = new System.Drawing.Size(70, 21);
            this.ucAufwKurs.TabIndex = 27;
            this.ucAufwKurs.TextBoxVisible = false;
            // 
            // ucErträgeKurs
            // 
            this.ucErträgeKurs.BezeichnungVisible = false;
            this.ucErträgeKurs.Location = new System.Drawing.Point(630, 224);
            this.ucErträgeKurs.Name = "ucErträgeKurs";
            this.ucErträgeKurs.Size = new System.Drawing.Size(70, 21);
            this.ucErträgeKurs.TabIndex = 31;
            this.ucErträgeKurs.TextBoxVisible = false;
            // 
            // ucErlöse
            // 
            this.ucErlöse.BezeichnungVisible = false;
            this.ucErlöse.Location = new System.Drawing.Point(630, 0);
            this.ucErlöse.Name = "ucErlöse";
            this.ucErlöse.Size = new System.Drawing.Size(70, 21);
            this.ucErlöse.TabIndex = 3;
            this.ucErlöse.TextBoxVisible = false;
            // 
            // ucForderungen
            // 
            this.ucForderungen.BezeichnungVisible = false;
            this.ucForderungen.Location = new System.Drawing.Point(262, 0);
            this.ucForderungen.Name = "ucForderungen";
            this.ucForderungen.Size = new System.Drawing.Size(70, 21);
            this.ucForderungen.TabIndex = 1;
            this.ucForderungen.TextBoxVisible = false;
            // 
            // ucHauptkasse
            // 
            this.ucHauptkasse.BezeichnungVisible = false;
            this.ucHauptkasse.Location = new System.Drawing.Point(262, 96);
            this.ucHauptkasse.Name = "ucHauptkasse";
            this.ucHauptkasse.Size = new System.Drawing.Size(70, 21);
            this.ucHauptkasse.TabIndex = 13;
            this.ucHauptkasse.TextBoxVisible = false;
            // 
            // ucKasse
            // 
            this.ucKasse.BezeichnungVisible = false;
            this.ucKasse.Location = new System.Drawing.Point(262, 128);
            this.ucKasse.Name = "ucKasse";
            this.ucKasse.Size = new System.Drawing.Size(70, 21);
            this.ucKasse.TabIndex = 17;
            this.ucKasse.TextBoxVisible = false;
            // 
            // ucKosten
            // 
            this.ucKosten.BezeichnungVisible = false;
            this.ucKosten.Location = new System.Drawing.Point(630, 32);
            this.ucKosten.Name = "ucKosten";
            this.ucKosten.Size = new System.Drawing.Size(70, 21);
            this.ucKosten.TabIndex = 7;
            this.ucKosten.TextBoxVisible = false;
            // 
            // ucKuSkonti
            // 
            this.ucKuSkonti.BezeichnungVisible = false;
            this.ucKuSkonti.Location = new System.Drawing.Point(630, 128);
            this.ucKuSkonti.Name = "ucKuSkonti";
            this.ucKuSkonti.Size = new System.Drawing.Size(70, 21);
            this.ucKuSkonti.TabIndex = 19;
            this.ucKuSkonti.TextBoxVisible = false;
            // 
            // ucLiSkonti
            // 
            this.ucLiSkonti.BezeichnungVisible = false;
            this.ucLiSkonti.Location = new System.Drawing.Point(630, 160);
            this.ucLiSkonti.Name = "ucLiSkonti";
            this.ucLiSkonti.Size = new System.Drawing.Size(70, 21);
            this.ucLiSkonti.TabIndex = 23;
            this.ucLiSkonti.TextBoxVisible = false;
            // 
            // ucMwSt
            // 
            this.ucMwSt.BezeichnungVisible = false;
            this.ucMwSt.Location = new System.Drawing.Point(630, 64);
            this.ucMwSt.Name = "ucMwSt";
            this.ucMwSt.Size = new System.Drawing.Size(70, 21);
            this.ucMwSt.TabIndex = 11;
            this.ucMwSt.TextBoxVisible = false;
            // 
            // ucPosten
            // 
            this.ucPosten.BezeichnungVisible = false;
            this.ucPosten.Location = new System.Drawing.Point(262, 64);
            this.ucPosten.Name = "ucPosten";
            this.ucPosten.Size = new System.Drawing.Size(70, 21);
            this.ucPosten.TabIndex = 9;
            this.ucPosten.TextBoxVisible = false;
            // 
            // ucSaldenvortragKu
            // 
            this.ucSaldenvortragKu.BezeichnungVisible = false;
            this.ucSaldenvortragKu.Location = new System.Drawing.Point(262, 192);
            this.ucSaldenvortragKu.Name = "ucSaldenvortragKu";
            this.ucSaldenvortragKu.Size = new System.Drawing.Size(70, 21);
            this.ucSaldenvortragKu.TabIndex = 25;
            this.ucSaldenvortragKu.TextBoxVisible = false;
            // 
            // ucSaldenvortragLi
            // 
            this.ucSaldenvortragLi.BezeichnungVisible = false;
            this.ucSaldenvortragLi.Location = new System.Drawing.Point(262, 224);
            this.ucSaldenvortragLi.Name = "ucSaldenvortragLi";
            this.ucSaldenvortragLi.Size = new System.Drawing.Size(70, 21);
            this.ucSaldenvortragLi.TabIndex = 29;
            this.ucSaldenvortragLi.TextBoxVisible = false;
            // 
            // ucSaldenvortragSK
            // 
            this.ucSaldenvortragSK.BezeichnungVisible = false;
            this.ucSaldenvortragSK.Location = new System.Drawing.Point(262, 160);
            this.ucSaldenvortragSK.Name = "ucSaldenvortragSK";
            this.ucSaldenvortragSK.Size = new System.Drawing.Size(70, 21);
            this.ucSaldenvortragSK.TabIndex = 21;
            this.ucSaldenvortragSK.TextBoxVisible = false;
            // 
            // ucVerbindlichkeiten
            // 
            this.ucVerbindlichkeiten.BezeichnungVisible = false;
            this.ucVerbindlichkeiten.Location = new System.Drawing.Point(262, 32);
            this.ucVerbindlichkeiten.Name = "ucVerbindlichkeiten";
            this.ucVerbindlichkeiten.Size = new System.Drawing.Size(70, 21);
            this.ucVerbindlichkeiten.TabIndex = 5;
            this.ucVerbindlichkeiten.TextBoxVisible = false;
            // 
            // ucVorsteuer
            // 
            this.ucVorsteuer.BezeichnungVisible = false;
            this.ucVorsteuer.Location = new System.Drawing.Point(630, 96);
            this.ucVorsteuer.Name = "ucVorsteuer";
            this.ucVorsteuer.Size = new System.Drawing.Size(70, 21);
            this.ucVorsteuer.TabIndex = 15;
            this.ucVorsteuer.TextBoxVisible = false;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(371, 256);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(253, 21);
            this.zephirLabel1.TabIndex = 74;
            this.zephirLabel1.Text = "Konto durchlfd. Posten (Kasse)";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucDurchlfKostenKasse
            // 
            this.ucDurchlfKostenKasse.BezeichnungVisible = false;
            this.ucDurchlfKostenKasse.Location = new System.Drawing.Point(630, 256);
            this.ucDurchlfKostenKasse.Name = "ucDurchlfKostenKasse";
            this.ucDurchlfKostenKasse.Size = new System.Drawing.Size(70, 21);
            this.ucDurchlfKostenKasse.TabIndex = 75;
            this.ucDurchlfKostenKasse.TextBoxVisible = false;
            // 
            // SKR_GER
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.zephirLabel1);
            this.Controls.Add(this.ucDurchlfKostenKasse);
            this.Controls.Add(this.zephirLabel2);
            this.Controls.Add(this.ucTransitKasse);
            this.Controls.Add(this.label54);
            this.Controls.Add(this.label56);
            this.Controls.Add(this.ucAufwKurs);
            this.Controls.Add(this.ucErträgeKurs);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ucErlöse);
            this.Controls.Add(this.ucForderungen);
            this.Controls.Add(this.ucHauptkasse);
            this.Controls.Add(this.ucKasse);
            this.Controls.Add(this.ucKosten);
            this.Controls.Add(this.ucKuSkonti);
            this.Controls.Add(this.ucLiSkonti);
            this.Controls.Add(this.ucMwSt);
            this.Controls.Add(this.ucPosten);
            this.Controls.Add(this.ucSaldenvortragKu);
            this.Controls.Add(this.ucSaldenvortragLi);
            this.Controls.Add(this.ucSaldenvortragSK);
            this.Controls.Add(this.ucVerbindlichkeiten);
            this.Controls.Add(this.ucVorsteuer);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "SKR_GER";
            this.Size = new System.Drawing.Size(732, 323);
            this.ResumeLayout(false);
        }

        private WindowsControlLibrary.BaseControls.ZephirLabel label54;
        private WindowsControlLibrary.BaseControls.ZephirLabel label56;
        private FiBuModul.Sachkonto.SachKontoPicker ucAufwKurs;
        private FiBuModul.Sachkonto.SachKontoPicker ucErträgeKurs;
        private WindowsControlLibrary.BaseControls.ZephirLabel label22;
        private WindowsControlLibrary.BaseControls.ZephirLabel label21;
        private WindowsControlLibrary.BaseControls.ZephirLabel label15;
        private WindowsControlLibrary.BaseControls.ZephirLabel label16;
        private WindowsControlLibrary.BaseControls.ZephirLabel label14;
        private WindowsControlLibrary.BaseControls.ZephirLabel label13;
        private WindowsControlLibrary.BaseControls.ZephirLabel label12;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private WindowsControlLibrary.BaseControls.ZephirLabel label10;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private FiBuModul.Sachkonto.SachKontoPicker ucErlöse;
        private FiBuModul.Sachkonto.SachKontoPicker ucForderungen;
        private FiBuModul.Sachkonto.SachKontoPicker ucHauptkasse;
        private FiBuModul.Sachkonto.SachKontoPicker ucKasse;
        private FiBuModul.Sachkonto.SachKontoPicker ucKosten;
        private FiBuModul.Sachkonto.SachKontoPicker ucKuSkonti;
        private FiBuModul.Sachkonto.SachKontoPicker ucLiSkonti;
        private FiBuModul.Sachkonto.SachKontoPicker ucMwSt;
        private FiBuModul.Sachkonto.SachKontoPicker ucPosten;
        private FiBuModul.Sachkonto.SachKontoPicker ucSaldenvortragKu;
        private FiBuModul.Sachkonto.SachKontoPicker ucSaldenvortragLi;
        private FiBuModul.Sachkonto.SachKontoPicker ucSaldenvortragSK;
        private FiBuModul.Sachkonto.SachKontoPicker ucVerbindlichkeiten;
        private FiBuModul.Sachkonto.SachKontoPicker ucVorsteuer;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private FiBuModul.Sachkonto.SachKontoPicker ucTransitKasse;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        private FiBuModul.Sachkonto.SachKontoPicker ucDurchlfKostenKasse;
    }
}
