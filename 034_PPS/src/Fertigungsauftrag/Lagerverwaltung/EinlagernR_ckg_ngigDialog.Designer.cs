using WindowsControlLibrary.BaseControls.ListViewControl;
using System.Windows.Forms;

namespace PPS.Fertigungsauftrag.Lagerverwaltung
{
    public partial class EinlagernRückgängigDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// ColumnHeader
        /// </summary>
        private ColumnHeader chChargennummer;
        /// <summary>
        /// ColumnHeader
        /// </summary>
        private ColumnHeader chPosition;
        /// <summary>
        /// ColumnHeader
        /// </summary>
        private ColumnHeader chMenge;
        /// <summary>
        /// ColumnHeader
        /// </summary>
        private ColumnHeader chSeriennummer;
        /// <summary>
        /// ColumnHeader
        /// </summary>
        private ColumnHeader chZeichnungsnummer;
        /// <summary>
        /// EinheitenControl
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucAuslagerungsmenge;
        /// <summary>
        /// EinheitenControl
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucBereitsEingelagerteMenge;
        /// <summary>
        /// EinheitenControl
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucGesamtMenge;
        /// <summary>
        /// EinheitenControl
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMehrMenge;
        /// <summary>
        /// EinheitenControl
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucSollMenge;
        /// <summary>
        /// EinheitenControl
        /// </summary>
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucZusatzMenge;
        /// <summary>
        /// FertigungsauftragPicker
        /// </summary>
        private PPS.Fertigungsaufträge.FertigungsauftragPicker ucAuftrag;
        /// <summary>
        /// GroupBox
        /// </summary>
        private GroupBox groupBox;
        /// <summary>
        /// GroupBox
        /// </summary>
        private GroupBox groupBoxStreifen;
        /// <summary>
        /// LagerPicker
        /// </summary>
        private LagerModul.LagerPicker ucLager;
        /// <summary>
        /// TechnologiePicker
        /// </summary>
        private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
        /// <summary>
        /// Label
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel laAuftrag;
        /// <summary>
        /// Label
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        /// <summary>
        /// Label
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        /// <summary>
        /// Label
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        /// <summary>
        /// Label
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        /// <summary>
        /// Label
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        /// <summary>
        /// Label
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        /// <summary>
        /// Label
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        /// <summary>
        /// Label
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirLabel laEinlagerungsmenge;
        /// <summary>
        /// ZephirListView
        /// </summary>
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvAuflistung;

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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.groupBoxStreifen = new System.Windows.Forms.GroupBox();
            this.ucBereitsEingelagerteMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucGesamtMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucMehrMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucZusatzMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucSollMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucLager = new LagerModul.LagerPicker();
            this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
            this.ucAuslagerungsmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laEinlagerungsmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucAuftrag = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
            this.laAuftrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lvAuflistung = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
            this.chChargennummer = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.groupBoxStreifen);
            this.groupBox.Controls.Add(this.ucBereitsEingelagerteMenge);
            this.groupBox.Controls.Add(this.label8);
            this.groupBox.Controls.Add(this.ucGesamtMenge);
            this.groupBox.Controls.Add(this.label6);
            this.groupBox.Controls.Add(this.label5);
            this.groupBox.Controls.Add(this.label4);
            this.groupBox.Controls.Add(this.label3);
            this.groupBox.Controls.Add(this.ucMehrMenge);
            this.groupBox.Controls.Add(this.ucZusatzMenge);
            this.groupBox.Controls.Add(this.ucSollMenge);
            this.groupBox.Controls.Add(this.label2);
            this.groupBox.Controls.Add(this.label1);
            this.groupBox.Controls.Add(this.ucLager);
            this.groupBox.Controls.Add(this.ucTechnologie);
            this.groupBox.Controls.Add(this.ucAuslagerungsmenge);
            this.groupBox.Controls.Add(this.laEinlagerungsmenge);
            this.groupBox.Controls.Add(this.ucAuftrag);
            this.groupBox.Controls.Add(this.laAuftrag);
            this.groupBox.Controls.Add(this.lvAuflistung);
            this.groupBox.Location = new System.Drawing.Point(2, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(748, 376);
            this.groupBox.TabIndex = 1001;
            this.groupBox.TabStop = false;
            // 
            // groupBoxStreifen
            // 
            this.groupBoxStreifen.BackColor = System.Drawing.Color.Black;
            this.groupBoxStreifen.Location = new System.Drawing.Point(421, 96);
            this.groupBoxStreifen.Name = "groupBoxStreifen";
            this.groupBoxStreifen.Size = new System.Drawing.Size(315, 2);
            this.groupBoxStreifen.TabIndex = 40;
            this.groupBoxStreifen.TabStop = false;
            // 
            // ucBereitsEingelagerteMenge
            // 
            this.ucBereitsEingelagerteMenge.ComboboxProtected = true;
            this.ucBereitsEingelagerteMenge.EinheitenListe = null;
            this.ucBereitsEingelagerteMenge.Location = new System.Drawing.Point(132, 97);
            this.ucBereitsEingelagerteMenge.Name = "ucBereitsEingelagerteMenge";
            this.ucBereitsEingelagerteMenge.Protected = true;
            this.ucBereitsEingelagerteMenge.Size = new System.Drawing.Size(271, 23);
            this.ucBereitsEingelagerteMenge.TabIndex = 39;
            this.ucBereitsEingelagerteMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBereitsEingelagerteMenge.TextboxProtected = true;
            this.ucBereitsEingelagerteMenge.TextboxProtectedSperre = false;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 97);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(127, 20);
            this.label8.TabIndex = 38;
            this.label8.Text = "bereits eingel. Menge";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucGesamtMenge
            // 
            this.ucGesamtMenge.ComboboxProtected = true;
            this.ucGesamtMenge.EinheitenListe = null;
            this.ucGesamtMenge.Location = new System.Drawing.Point(513, 103);
            this.ucGesamtMenge.Name = "ucGesamtMenge";
            this.ucGesamtMenge.Protected = true;
            this.ucGesamtMenge.Size = new System.Drawing.Size(224, 23);
            this.ucGesamtMenge.TabIndex = 37;
            this.ucGesamtMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGesamtMenge.TextboxProtected = true;
            this.ucGesamtMenge.TextboxProtectedSperre = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(418, 103);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(93, 20);
            this.label6.TabIndex = 36;
            this.label6.Text = "Gesamtmenge";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(427, 70);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(84, 20);
            this.label5.TabIndex = 35;
            this.label5.Text = "Mehrmenge";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(427, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 20);
            this.label4.TabIndex = 34;
            this.label4.Text = "Zusatzmenge";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(427, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 20);
            this.label3.TabIndex = 33;
            this.label3.Text = "Sollmenge";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMehrMenge
            // 
            this.ucMehrMenge.ComboboxProtected = true;
            this.ucMehrMenge.EinheitenListe = null;
            this.ucMehrMenge.Location = new System.Drawing.Point(513, 70);
            this.ucMehrMenge.Name = "ucMehrMenge";
            this.ucMehrMenge.Protected = true;
            this.ucMehrMenge.Size = new System.Drawing.Size(224, 23);
            this.ucMehrMenge.TabIndex = 32;
            this.ucMehrMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMehrMenge.TextboxProtected = true;
            this.ucMehrMenge.TextboxProtectedSperre = false;
            // 
            // ucZusatzMenge
            // 
            this.ucZusatzMenge.ComboboxProtected = true;
            this.ucZusatzMenge.EinheitenListe = null;
            this.ucZusatzMenge.Location = new System.Drawing.Point(513, 43);
            this.ucZusatzMenge.Name = "ucZusatzMenge";
            this.ucZusatzMenge.Protected = true;
            this.ucZusatzMenge.Size = new System.Drawing.Size(224, 23);
            this.ucZusatzMenge.TabIndex = 31;
            this.ucZusatzMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucZusatzMenge.TextboxProtected = true;
            this.ucZusatzMenge.TextboxProtectedSperre = false;
            // 
            // ucSollMenge
            // 
            this.ucSollMenge.ComboboxProtected = true;
            this.ucSollMenge.EinheitenListe = null;
            this.ucSollMenge.Location = new System.Drawing.Point(513, 16);
            this.ucSollMenge.Name = "ucSollMenge";
            this.ucSollMenge.Protected = true;
            this.ucSollMenge.Size = new System.Drawing.Size(224, 23);
            this.ucSollMenge.TabIndex = 30;
            this.ucSollMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSollMenge.TextboxProtected = true;
            this.ucSollMenge.TextboxProtectedSperre = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 20);
            this.label2.TabIndex = 29;
            this.label2.Text = "Lager";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 20);
            this.label1.TabIndex = 28;
            this.label1.Text = "Produktionsartikel";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucLager
            // 
            this.ucLager.LagerAuswahlAusInventur = false;
            this.ucLager.Location = new System.Drawing.Point(132, 70);
            this.ucLager.Name = "ucLager";
            this.ucLager.Size = new System.Drawing.Size(271, 21);
            this.ucLager.TabIndex = 27;
            this.ucLager.AuswahlGeändert += new System.EventHandler(this.ucLager_AuswahlGeändert);
            // 
            // ucTechnologie
            // 
            this.ucTechnologie.Location = new System.Drawing.Point(132, 43);
            this.ucTechnologie.Name = "ucTechnologie";
            this.ucTechnologie.Protected = true;
            this.ucTechnologie.Size = new System.Drawing.Size(271, 21);
            this.ucTechnologie.TabIndex = 26;
            this.ucTechnologie.TabStop = false;
            // 
            // ucAuslagerungsmenge
            // 
            this.ucAuslagerungsmenge.ComboboxProtected = false;
            this.ucAuslagerungsmenge.EinheitenListe = null;
            this.ucAuslagerungsmenge.Location = new System.Drawing.Point(132, 124);
            this.ucAuslagerungsmenge.Name = "ucAuslagerungsmenge";
            this.ucAuslagerungsmenge.Protected = false;
            this.ucAuslagerungsmenge.Size = new System.Drawing.Size(271, 23);
            this.ucAuslagerungsmenge.TabIndex = 24;
            this.ucAuslagerungsmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucAuslagerungsmenge.TextboxProtected = false;
            this.ucAuslagerungsmenge.TextboxProtectedSperre = false;
            // 
            // laEinlagerungsmenge
            // 
            this.laEinlagerungsmenge.Location = new System.Drawing.Point(6, 124);
            this.laEinlagerungsmenge.Name = "laEinlagerungsmenge";
            this.laEinlagerungsmenge.Size = new System.Drawing.Size(127, 20);
            this.laEinlagerungsmenge.TabIndex = 25;
            this.laEinlagerungsmenge.Text = "auszulagern";
            this.laEinlagerungsmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAuftrag
            // 
            this.ucAuftrag.Fertigungsauftrag = null;
            this.ucAuftrag.Location = new System.Drawing.Point(132, 16);
            this.ucAuftrag.Name = "ucAuftrag";
            this.ucAuftrag.Protected = true;
            this.ucAuftrag.Size = new System.Drawing.Size(271, 21);
            this.ucAuftrag.TabIndex = 23;
            this.ucAuftrag.TabStop = false;
            // 
            // laAuftrag
            // 
            this.laAuftrag.Location = new System.Drawing.Point(6, 15);
            this.laAuftrag.Name = "laAuftrag";
            this.laAuftrag.Size = new System.Drawing.Size(121, 20);
            this.laAuftrag.TabIndex = 22;
            this.laAuftrag.Text = "Fertigungsauftrag";
            this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvAuflistung
            // 
            this.lvAuflistung.AllowColumnReorder = true;
            this.lvAuflistung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvAuflistung.BackColor = System.Drawing.SystemColors.Window;
            this.lvAuflistung.CheckBoxes = true;
            this.lvAuflistung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chSeriennummer,
            this.chChargennummer,
            this.chZeichnungsnummer,
            this.chMenge});
            this.lvAuflistung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAuflistung.FullRowSelect = true;
            this.lvAuflistung.GridLines = true;
            this.lvAuflistung.HideSelection = false;
            this.lvAuflistung.Location = new System.Drawing.Point(8, 156);
            this.lvAuflistung.Name = "lvAuflistung";
            this.lvAuflistung.Protected = false;
            this.lvAuflistung.Size = new System.Drawing.Size(730, 212);
            this.lvAuflistung.TabIndex = 0;
            this.lvAuflistung.UseCompatibleStateImageBehavior = false;
            this.lvAuflistung.View = System.Windows.Forms.View.Details;
            this.lvAuflistung.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvAuflistung_ItemChecked);
            // 
            // chPosition
            // 
            this.chPosition.Text = "Position";
            this.chPosition.Width = 109;
            // 
            // chSeriennummer
            // 
            this.chSeriennummer.Text = "Seriennummer";
            this.chSeriennummer.Width = 154;
            // 
            // chChargennummer
            // 
            this.chChargennummer.Text = "Chargennummer";
            this.chChargennummer.Width = 136;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnummer";
            this.chZeichnungsnummer.Width = 154;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 114;
            // 
            // EinlagernRückgängigDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(753, 420);
            this.Controls.Add(this.groupBox);
            this.Name = "EinlagernRückgängigDialog";
            this.Text = "Einlagerung rückgängig";
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
