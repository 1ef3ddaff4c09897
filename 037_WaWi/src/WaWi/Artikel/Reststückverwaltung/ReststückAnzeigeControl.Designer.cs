using System.Windows.Forms;
namespace WaWi.Artikel.Reststückverwaltung
{
    partial class ReststückAnzeigeControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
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
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.plAnzeige = new System.Windows.Forms.Panel();
            this.cbArchiv = new System.Windows.Forms.CheckBox();
            this.plListview = new System.Windows.Forms.Panel();
            this.chReststücknummer = new System.Windows.Forms.ColumnHeader();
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
            this.lvReststücke = new WaWi.Artikel.Reststückverwaltung.ReststückAnzeigeListView();
            this.plAnzeige.SuspendLayout();
            this.plListview.SuspendLayout();
            this.SuspendLayout();
            // 
            // plAnzeige
            // 
            this.plAnzeige.Controls.Add(this.cbArchiv);
            this.plAnzeige.Dock = System.Windows.Forms.DockStyle.Top;
            this.plAnzeige.Location = new System.Drawing.Point(0, 0);
            this.plAnzeige.Name = "plAnzeige";
            this.plAnzeige.Size = new System.Drawing.Size(543, 82);
            this.plAnzeige.TabIndex = 7;

            // 
            // cbArchiv
            // 
            this.cbArchiv.Location = new System.Drawing.Point(3, 3);
            this.cbArchiv.Name = "cbArchiv";
            this.cbArchiv.Size = new System.Drawing.Size(143, 18);
            this.cbArchiv.TabIndex = 0;
            this.cbArchiv.Text = "archivierte anzeigen";
            this.cbArchiv.UseVisualStyleBackColor = true;
            this.cbArchiv.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // plListview
            // 
            this.plListview.Controls.Add(this.lvReststücke);
            this.plListview.Controls.Add(this.plAnzeige);
            this.plListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plListview.Location = new System.Drawing.Point(0, 0);
            this.plListview.Name = "plListview";
            this.plListview.Size = new System.Drawing.Size(543, 187);
            this.plListview.TabIndex = 9;
            // 
            // chReststücknummer
            // 
            this.chReststücknummer.Text = "Reststücknr.";
            this.chReststücknummer.Width = 120;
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
            // lvReststücke
            // 
            this.lvReststücke.AllowColumnReorder = true;
            this.lvReststücke.BackColor = System.Drawing.SystemColors.Window;
            this.lvReststücke.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvReststücke.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvReststücke.FullRowSelect = true;
            this.lvReststücke.GridLines = true;
            this.lvReststücke.HideSelection = false;
            this.lvReststücke.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.None;
            this.lvReststücke.Location = new System.Drawing.Point(0, 82);
            this.lvReststücke.Name = "lvReststücke";
            this.lvReststücke.Protected = false;
            this.lvReststücke.Size = new System.Drawing.Size(543, 105);
            this.lvReststücke.TabIndex = 9;
            this.lvReststücke.UseCompatibleStateImageBehavior = false;
            this.lvReststücke.View = System.Windows.Forms.View.Details;
            this.lvReststücke.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvReststücke_ItemChecked);
            this.lvReststücke.SelectedIndexChanged += new System.EventHandler(this.lvReststücke_SelectedIndexChanged);
            // 
            // ReststückAnzeigeControl
            // 
            this.Controls.Add(this.plListview);
            this.Name = "ReststückAnzeigeControl";
            this.Size = new System.Drawing.Size(689, 187);
            this.plAnzeige.ResumeLayout(false);
            this.plListview.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private CheckBox cbArchiv;
        private Panel plAnzeige;
        private Panel plListview;
        private ReststückAnzeigeListView lvReststücke;
        private ColumnHeader chReststücknummer;
        private ColumnHeader chArtikelnummer;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chMenge;
        private ColumnHeader chMengePPS;
        private ColumnHeader chLänge;
        private ColumnHeader chBreite;
        private ColumnHeader chHöhe;
        private ColumnHeader chTyp;
        private ColumnHeader chSeriennummer;
        private ColumnHeader chChargennummer;
        private ColumnHeader chZeichnungsnummer;
        private ColumnHeader chEinkauf;
        private ColumnHeader chLagerNummer;
        private ColumnHeader chLagerBezeichnung;
    }
}
