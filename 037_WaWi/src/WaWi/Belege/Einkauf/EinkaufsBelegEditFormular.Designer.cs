namespace WaWi.Belege.Einkauf
{
    partial class EinkaufsBelegEditFormular
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem miPreisanfrage;
        private System.Windows.Forms.ToolStripMenuItem miBestellung;
        private System.Windows.Forms.ToolStripMenuItem miWareneingang;
        private System.Windows.Forms.ToolStripMenuItem miEinlagerung;
        private System.Windows.Forms.ToolStripMenuItem miProformarechnung;
        private System.Windows.Forms.ToolStripMenuItem miEingangsrechnung;
        private System.Windows.Forms.ToolStripMenuItem miRückgabeauftrag;
        private System.Windows.Forms.ToolStripMenuItem miRüstscheinWR;
        private System.Windows.Forms.ToolStripMenuItem miRüstscheinLBS;
        private System.Windows.Forms.ToolStripMenuItem miWarenrückgabe;
        private System.Windows.Forms.ToolStripMenuItem miGutschrift;
        private System.Windows.Forms.ToolStripMenuItem miVerschrottung;
        private System.Windows.Forms.ToolStripMenuItem miAbrufbestellung;
        private System.Windows.Forms.ToolStripMenuItem miBeistelllieferschein;
        private System.Windows.Forms.ToolStripMenuItem miVerbrauchsmeldungLBS;
        private System.Windows.Forms.ToolStripMenuItem miStornierungEK;



        private System.Windows.Forms.ToolStripMenuItem miVerbrauchsmeldungLKL;

        private System.Windows.Forms.ToolStripSeparator separator1;


        private System.Windows.Forms.ToolStripSeparator separator2;


        private System.Windows.Forms.ToolStripSeparator separator3;


        private System.Windows.Forms.ToolStripSeparator separator4;
        

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaWi.Belege.Einkauf.EinkaufsBelegEditFormular));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.miPreisanfrage = new System.Windows.Forms.ToolStripMenuItem();
            this.miBestellung = new System.Windows.Forms.ToolStripMenuItem();
            this.miStornierungEK = new System.Windows.Forms.ToolStripMenuItem();
            this.miWareneingang = new System.Windows.Forms.ToolStripMenuItem();
            this.miEinlagerung = new System.Windows.Forms.ToolStripMenuItem();
            this.miProformarechnung = new System.Windows.Forms.ToolStripMenuItem();
            this.miRückgabeauftrag = new System.Windows.Forms.ToolStripMenuItem();
            this.miRüstscheinWR = new System.Windows.Forms.ToolStripMenuItem();
            this.miRüstscheinLBS = new System.Windows.Forms.ToolStripMenuItem();
            this.miWarenrückgabe = new System.Windows.Forms.ToolStripMenuItem();
            this.miGutschrift = new System.Windows.Forms.ToolStripMenuItem();
            this.miVerschrottung = new System.Windows.Forms.ToolStripMenuItem();
            this.miAbrufbestellung = new System.Windows.Forms.ToolStripMenuItem();
            this.miBeistelllieferschein = new System.Windows.Forms.ToolStripMenuItem();
            this.miVerbrauchsmeldungLBS = new System.Windows.Forms.ToolStripMenuItem();
            this.miEingangsrechnung = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miVerbrauchsmeldungLKL = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(196, 687);
            this.buAbbrechen.Size = new System.Drawing.Size(115, 26);
            this.buAbbrechen.TabIndex = 4;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(323, 687);
            this.buErweitern.Size = new System.Drawing.Size(45, 26);
            this.buErweitern.TabIndex = 5;
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(70, 687);
            this.buOK.Size = new System.Drawing.Size(115, 26);
            this.buOK.TabIndex = 3;
            // 
            // miPreisanfrage
            // 
            this.miPreisanfrage.Name = "miPreisanfrage";
            this.miPreisanfrage.Size = new System.Drawing.Size(100, 22);
            this.miPreisanfrage.Text = "Preisanfrage";
            this.miPreisanfrage.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miPreisanfrage.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                            | System.Windows.Forms.Keys.ShiftKey)
                            | System.Windows.Forms.Keys.Space)));
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(209, 6);
            // 
            // miBestellung
            // 
            this.miBestellung.Name = "miBestellung";
            this.miBestellung.Size = new System.Drawing.Size(100, 22);
            this.miBestellung.Text = "Bestellung";
            this.miBestellung.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miBestellung.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.LButton) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space)));
            // 
            // miStornierungEK
            // 
            this.miStornierungEK.Name = "miStornierungEK";
            this.miStornierungEK.Size = new System.Drawing.Size(100, 22);
            this.miStornierungEK.Text = "Stornierung";
            this.miStornierungEK.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miStornierungEK.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.S)));
            // 

            // miWareneingang
            // 
            this.miWareneingang.Name = "miWareneingang";
            this.miWareneingang.Size = new System.Drawing.Size(100, 22);
            this.miWareneingang.Text = "Wareneingang";
            this.miWareneingang.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miWareneingang.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space)));
            // 
            // miEinlagerung
            // 
            this.miEinlagerung.Name = "miEinlagerung";
            this.miEinlagerung.Size = new System.Drawing.Size(100, 22);
            this.miEinlagerung.Text = "Einlagerung";
            this.miEinlagerung.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miEinlagerung.ShortcutKeys = ((System.Windows.Forms.Keys)((((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.LButton) 
            | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space)));
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            this.separator2.Size = new System.Drawing.Size(209, 6);
            // 
            // miProformarechnung
            // 
            this.miProformarechnung.Name = "miProformarechnung";
            this.miProformarechnung.Size = new System.Drawing.Size(100, 22);
            this.miProformarechnung.Text = "Proformarechnung";
            this.miProformarechnung.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miProformarechnung.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space)));
            // 
            // miEingangsrechnung
            // 
            this.miEingangsrechnung.Name = "miEingangsrechnung";
            this.miEingangsrechnung.Size = new System.Drawing.Size(100, 22);
            this.miEingangsrechnung.Text = "Rechnung";
            this.miEingangsrechnung.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miEingangsrechnung.ShortcutKeys = ((System.Windows.Forms.Keys)((((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.LButton) 
            | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space)));
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            this.separator3.Size = new System.Drawing.Size(209, 6);
            // 
            // miRückgabeauftrag
            // 
            this.miRückgabeauftrag.Name = "miRückgabeauftrag";
            this.miRückgabeauftrag.Size = new System.Drawing.Size(100, 22);
            this.miRückgabeauftrag.Text = "Rückgabeauftrag";
            this.miRückgabeauftrag.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miRückgabeauftrag.ShortcutKeys = ((System.Windows.Forms.Keys)((((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space)));
            // 
            // miRüstscheinWR
            // 
            this.miRüstscheinWR.Name = "miRüstscheinWR";
            this.miRüstscheinWR.Size = new System.Drawing.Size(100, 22);
            this.miRüstscheinWR.Text = "Rüstschein WG";
            this.miRüstscheinWR.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miRüstscheinWR.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.R)));
            // 
            // miRüstscheinLBS
            // 
            this.miRüstscheinLBS.Name = "miRüstscheinLBS";
            this.miRüstscheinLBS.Size = new System.Drawing.Size(100, 22);
            this.miRüstscheinLBS.Text = "Rüstschein LB";
            this.miRüstscheinLBS.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miRüstscheinLBS.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.L)));
            // 
            // miWarenrückgabe
            // 
            this.miWarenrückgabe.Name = "miWarenrückgabe";
            this.miWarenrückgabe.Size = new System.Drawing.Size(100, 22);
            this.miWarenrückgabe.Text = "Warenrückgabe";
            this.miWarenrückgabe.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miWarenrückgabe.ShortcutKeys = ((System.Windows.Forms.Keys)(((((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.LButton) 
            | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space)));
            // 
            // miGutschrift
            // 
            this.miGutschrift.Name = "miGutschrift";
            this.miGutschrift.Size = new System.Drawing.Size(100, 22);
            this.miGutschrift.Text = "Gutschrift";
            this.miGutschrift.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miGutschrift.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space)));
            // 
            // miVerschrottung
            // 
            this.miVerschrottung.Name = "miVerschrottung";
            this.miVerschrottung.Size = new System.Drawing.Size(100, 22);
            this.miVerschrottung.Text = "Verschrottung";
            this.miVerschrottung.Click += new System.EventHandler(this.überführungsMenu_Click);
            // 
            // separator4
            // 
            this.separator4.Name = "separator4";
            this.separator4.Size = new System.Drawing.Size(209, 6);
            // 
            // miAbrufbestellung
            // 
            this.miAbrufbestellung.Name = "miAbrufbestellung";
            this.miAbrufbestellung.Size = new System.Drawing.Size(100, 22);
            this.miAbrufbestellung.Text = "Abrufbestellung";
            this.miAbrufbestellung.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miAbrufbestellung.ShortcutKeys = ((System.Windows.Forms.Keys)((((((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.LButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space)));
            // 
            // miBeistelllieferschein
            // 
            this.miBeistelllieferschein.Name = "miBeistelllieferschein";
            this.miBeistelllieferschein.Size = new System.Drawing.Size(100, 22);
            this.miBeistelllieferschein.Text = "Beistelllieferschein";
            this.miBeistelllieferschein.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miBeistelllieferschein.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.B)));
            // 
            // miVerbrauchsmeldungLBS
            // 
            this.miVerbrauchsmeldungLBS.Name = "miVerbrauchsmeldungLBS";
            this.miVerbrauchsmeldungLBS.Size = new System.Drawing.Size(100, 22);
            this.miVerbrauchsmeldungLBS.Text = "Verbrauchsmeldung";
            this.miVerbrauchsmeldungLBS.Click += new System.EventHandler(this.überführungsMenu_Click);
            this.miVerbrauchsmeldungLBS.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.M)));
            //
            // miVerbrauchsmeldungLKL
            // 
            this.miVerbrauchsmeldungLKL.Name = "miVerbrauchsmeldungLKL";
            this.miVerbrauchsmeldungLKL.Text = "Konsignationsverbrauch";
            this.miVerbrauchsmeldungLKL.Click += new System.EventHandler(this.überführungsMenu_Click);

            // 
            // EinkaufsBelegEditFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1008, 560);
            this.Name = "EinkaufsBelegEditFormular";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
