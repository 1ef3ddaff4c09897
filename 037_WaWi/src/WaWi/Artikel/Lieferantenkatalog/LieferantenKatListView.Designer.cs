using System.ComponentModel;
using System.Drawing;

using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;


namespace WaWi.Artikel.Lieferantenkatalog {
      partial class LieferantenKatListView {

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lvKatalogartikel = new EditableListView();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chLieferantenartikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chEinzelpreis = new System.Windows.Forms.ColumnHeader();
            this.chPreisPro = new System.Windows.Forms.ColumnHeader();
            this.chAbMenge = new System.Windows.Forms.ColumnHeader();
            this.chRabatt = new System.Windows.Forms.ColumnHeader();
            this.chGebinde = new System.Windows.Forms.ColumnHeader();
            this.chPreisVom = new System.Windows.Forms.ColumnHeader();
            this.chPreisGültigBis = new System.Windows.Forms.ColumnHeader();
            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.chEKP = new System.Windows.Forms.ColumnHeader();
            this.chLieferfrist = new System.Windows.Forms.ColumnHeader();
            this.chWährung = new System.Windows.Forms.ColumnHeader();
            this.chVorschlagspreis = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvKatalogartikel
            // 
            this.lvKatalogartikel.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.BearbeiteAktuellenEintrag;
            this.lvKatalogartikel.AllowColumnReorder = true;
            this.lvKatalogartikel.BackColor = System.Drawing.SystemColors.Window;
            this.lvKatalogartikel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLieferant,
            this.chBezeichnung,
            this.chLieferantenartikelnummer,
            this.chEinzelpreis,
            this.chPreisPro,
            this.chAbMenge,
            this.chRabatt,
            this.chGebinde,
            this.chPreisVom,
            this.chPreisGültigBis,
            this.chEinheit,
            this.chEKP,
            this.chLieferfrist,
            this.chWährung,
            this.chVorschlagspreis});
            this.lvKatalogartikel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvKatalogartikel.EnableColorListView = true;
            this.lvKatalogartikel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKatalogartikel.FullRowSelect = true;
            this.lvKatalogartikel.GridLines = true;
            this.lvKatalogartikel.HideSelection = false;
            this.lvKatalogartikel.Location = new System.Drawing.Point(0, 0);
            this.lvKatalogartikel.Name = "lvKatalogartikel";
            this.lvKatalogartikel.Protected = false;
            this.lvKatalogartikel.Size = new System.Drawing.Size(1000, 312);
            this.lvKatalogartikel.TabIndex = 0;
            this.lvKatalogartikel.UseCompatibleStateImageBehavior = false;
            this.lvKatalogartikel.View = System.Windows.Forms.View.Details;
            this.lvKatalogartikel.RequestToolTip += new WindowsControlLibrary.RequestToolTipEventHandler(this.lvKatalogartikel_RequestToolTip);
            this.lvKatalogartikel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvKatalogartikel_MouseMove);
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            this.chLieferant.Width = 100;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 100;
            // 
            // chLieferantenartikelnummer
            // 
            this.chLieferantenartikelnummer.Text = "Bestellnummer";
            this.chLieferantenartikelnummer.Width = 100;
            // 
            // chEinzelpreis
            // 
            this.chEinzelpreis.Text = "Einzelpreis";
            this.chEinzelpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEinzelpreis.Width = 77;
            // 
            // chPreisPro
            // 
            this.chPreisPro.Text = "Preis Pro";
            this.chPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPreisPro.Width = 66;
            // 
            // chAbMenge
            // 
            this.chAbMenge.Text = "Ab Menge";
            this.chAbMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAbMenge.Width = 70;
            // 
            // chRabatt
            // 
            this.chRabatt.Text = "Rabatt";
            this.chRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chRabatt.Width = 55;
            // 
            // chGebinde
            // 
            this.chGebinde.Text = "Gebinde";
            this.chGebinde.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chGebinde.Width = 65;
            // 
            // chPreisVom
            // 
            this.chPreisVom.Text = "vom";
            // 
            // chPreisGültigBis
            // 
            this.chPreisGültigBis.Text = "Gültig bis";
            this.chPreisGültigBis.Width = 68;
            // 
            // chEinheit
            // 
            this.chEinheit.Text = "Einheit";
            // 
            // chEKP
            // 
            this.chEKP.Text = "EK-Preis";
            this.chEKP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEKP.Width = 67;
            // 
            // chLieferfrist
            // 
            this.chLieferfrist.Text = "Lieferzeit";
            this.chLieferfrist.Width = 66;
            // 
            // chWährung
            // 
            this.chWährung.Text = "Währung";
            this.chWährung.Width = 65;
            // 
            // chVorschlagspreis
            // 
            this.chVorschlagspreis.Text = "Vorschlagspreis";
            this.chVorschlagspreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chVorschlagspreis.Width = 126;
            // 
            // LieferantenKatListView
            // 
            this.Controls.Add(this.lvKatalogartikel);
            this.Name = "LieferantenKatListView";
            this.Size = new System.Drawing.Size(1000, 312);
            this.ResumeLayout(false);

		}
		#endregion

        private EditableListView lvKatalogartikel;
        private System.Windows.Forms.ColumnHeader chLieferant;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chEinzelpreis;
        private System.Windows.Forms.ColumnHeader chGebinde;
        private System.Windows.Forms.ColumnHeader chPreisVom;
        private System.Windows.Forms.ColumnHeader chEinheit;
        private System.Windows.Forms.ColumnHeader chPreisPro;
        private System.Windows.Forms.ColumnHeader chRabatt;
        private System.Windows.Forms.ColumnHeader chEKP;
        private System.Windows.Forms.ColumnHeader chLieferfrist;
        private System.Windows.Forms.ColumnHeader chWährung;
        private System.Windows.Forms.ColumnHeader chVorschlagspreis;
        private System.Windows.Forms.ColumnHeader chPreisGültigBis;
        private System.Windows.Forms.ColumnHeader chLieferantenartikelnummer;
        private System.Windows.Forms.ColumnHeader chAbMenge;
    }
  }
