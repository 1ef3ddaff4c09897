using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
namespace WaWi.Artikel.Gebindeverwaltung
{
    partial class GebindeAnzeigeControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.plAnzeige = new System.Windows.Forms.Panel();
            this.buGebindedefinitionen = new ZephirButton();
            this.cbArchiv = new System.Windows.Forms.CheckBox();
            this.plListview = new System.Windows.Forms.Panel();
            this.lvGebinde = new WaWi.Artikel.Gebindeverwaltung.GebindeAnzeigeListView();
            this.chGebindenummer = new System.Windows.Forms.ColumnHeader();
            this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chMengePPS = new System.Windows.Forms.ColumnHeader();
            this.chLänge = new System.Windows.Forms.ColumnHeader();
            this.chBreite = new System.Windows.Forms.ColumnHeader();
            this.chHöhe = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
            this.chChargennummer = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chEinkauf = new System.Windows.Forms.ColumnHeader();
            this.chLagerNummer = new System.Windows.Forms.ColumnHeader();
            this.chLagerBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.plAnzeige.SuspendLayout();
            this.plListview.SuspendLayout();
            this.SuspendLayout();
            // 
            // plAnzeige
            // 
            this.plAnzeige.Controls.Add(this.buGebindedefinitionen);
            this.plAnzeige.Controls.Add(this.cbArchiv);
            this.plAnzeige.Dock = System.Windows.Forms.DockStyle.Top;
            this.plAnzeige.Location = new System.Drawing.Point(0, 0);
            this.plAnzeige.Name = "plAnzeige";
            this.plAnzeige.Size = new System.Drawing.Size(689, 82);
            this.plAnzeige.TabIndex = 7;
            // 
            // buGebindedefinitionen
            // 
            this.buGebindedefinitionen.Location = new System.Drawing.Point(153, 0);
            this.buGebindedefinitionen.Name = "buGebindedefinitionen";
            this.buGebindedefinitionen.Size = new System.Drawing.Size(178, 23);
            this.buGebindedefinitionen.TabIndex = 1;
            this.buGebindedefinitionen.Text = "Gebindedefinitionen";
            this.buGebindedefinitionen.UseVisualStyleBackColor = true;
            this.buGebindedefinitionen.Click += new System.EventHandler(this.buGebindedefinitionen_Click);
            // 
            // cbArchiv
            // 
            this.cbArchiv.Location = new System.Drawing.Point(3, 3);
            this.cbArchiv.Name = "cbArchiv";
            this.cbArchiv.Size = new System.Drawing.Size(143, 18);
            this.cbArchiv.TabIndex = 0;
            this.cbArchiv.Text = "archivierte anzeigen";
            this.cbArchiv.UseVisualStyleBackColor = true;
            this.cbArchiv.Visible = false;
            this.cbArchiv.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // plListview
            // 
            this.plListview.Controls.Add(this.lvGebinde);
            this.plListview.Controls.Add(this.plAnzeige);
            this.plListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plListview.Location = new System.Drawing.Point(0, 0);
            this.plListview.Name = "plListview";
            this.plListview.Size = new System.Drawing.Size(689, 187);
            this.plListview.TabIndex = 9;
            // 
            // lvGebinde
            // 
            this.lvGebinde.AllowColumnReorder = true;
            this.lvGebinde.Archiv = false;
            this.lvGebinde.BackColor = System.Drawing.SystemColors.Window;
            this.lvGebinde.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvGebinde.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvGebinde.FullRowSelect = true;
            this.lvGebinde.GridLines = true;
            this.lvGebinde.HideSelection = false;
            this.lvGebinde.Location = new System.Drawing.Point(0, 82);
            this.lvGebinde.Name = "lvGebinde";
            this.lvGebinde.Protected = false;
            this.lvGebinde.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvGebinde.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvGebinde.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvGebinde.RecoverText = "";
            this.lvGebinde.SekundärSortierung = null;
            this.lvGebinde.Size = new System.Drawing.Size(689, 105);
            this.lvGebinde.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvGebinde.SpalteAnpassen = true;
            this.lvGebinde.SpaltenGeschützt = new int[0];
            this.lvGebinde.TabIndex = 9;
            this.lvGebinde.UseCompatibleStateImageBehavior = false;
            this.lvGebinde.View = System.Windows.Forms.View.Details;
            this.lvGebinde.VirtualItemActivateAktion = WindowsControlLibrary.SpecialControls.VirtualItemActivateAktion.Keine;
            this.lvGebinde.ZweiteSortierungZulassen = true;
            this.lvGebinde.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvGebinde_ItemChecked);
            // 
            // chGebindenummer
            // 
            this.chGebindenummer.Text = "Gebindenr.";
            this.chGebindenummer.Width = 120;
            // 
            // chArtikelnummer
            // 
            this.chArtikelnummer.Text = "Artikelnr.";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 100;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            // 
            // chMengePPS
            // 
            this.chMengePPS.Text = "Menge in PPS-Einheit";
            // 
            // chLänge
            // 
            this.chLänge.Text = "Länge";
            // 
            // chBreite
            // 
            this.chBreite.Text = "Breite";
            // 
            // chHöhe
            // 
            this.chHöhe.Text = "Höhe";
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 120;
            // 
            // chSeriennummer
            // 
            this.chSeriennummer.Text = "Seriennr.";
            this.chSeriennummer.Width = 120;
            // 
            // chChargennummer
            // 
            this.chChargennummer.Text = "Chargennr.";
            this.chChargennummer.Width = 120;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnr.";
            this.chZeichnungsnummer.Width = 120;
            // 
            // chEinkauf
            // 
            this.chEinkauf.Text = "Lagereingangsdatum";
            // 
            // chLagerNummer
            // 
            this.chLagerNummer.Text = "Lager-Nr.";
            // 
            // chLagerBezeichnung
            // 
            this.chLagerBezeichnung.Text = "Lager";
            this.chLagerBezeichnung.Width = 150;
            // 
            // GebindeAnzeigeControl
            // 
            this.Controls.Add(this.plListview);
            this.Name = "GebindeAnzeigeControl";
            this.Size = new System.Drawing.Size(689, 187);
            this.plAnzeige.ResumeLayout(false);
            this.plListview.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.CheckBox cbArchiv;
        private System.Windows.Forms.Panel plAnzeige;
        private System.Windows.Forms.Panel plListview;
        public GebindeAnzeigeListView lvGebinde;
        private System.Windows.Forms.ColumnHeader chGebindenummer;
        private System.Windows.Forms.ColumnHeader chArtikelnummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chMengePPS;
        private System.Windows.Forms.ColumnHeader chLänge;
        private System.Windows.Forms.ColumnHeader chBreite;
        private System.Windows.Forms.ColumnHeader chHöhe;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chSeriennummer;
        private System.Windows.Forms.ColumnHeader chChargennummer;
        private System.Windows.Forms.ColumnHeader chZeichnungsnummer;
        private System.Windows.Forms.ColumnHeader chEinkauf;
        private System.Windows.Forms.ColumnHeader chLagerNummer;
        private System.Windows.Forms.ColumnHeader chLagerBezeichnung;
        public ZephirButton buGebindedefinitionen;
        #endregion
    }
}
