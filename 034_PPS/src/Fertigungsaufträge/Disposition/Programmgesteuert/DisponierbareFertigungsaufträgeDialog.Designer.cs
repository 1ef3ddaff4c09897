using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert;

partial class DisponierbareFertigungsaufträgeDialog
{
	private IContainer components;

	private ZephirListView lvUmgeplanteAufträge;

	private FocusableGroupBox gbAufträge;

	private ColumnHeader chTyp;

	private ColumnHeader chAuftragsNummer;

	private ColumnHeader chBezeichnung;

	private ColumnHeader chBezeichnung2;

	private ColumnHeader chTechnologieNummer;

	private ColumnHeader chFertigZum;

	private ColumnHeader chFaStart;

	private ColumnHeader chFaEnde;

	private ColumnHeader chLiefertermin;

	private ColumnHeader chBearbeiter;

	private ZephirButton buAutomatisch;

	private ZephirButton buManuell;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.lvUmgeplanteAufträge = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
		this.chTyp = new System.Windows.Forms.ColumnHeader();
		this.chAuftragsNummer = new System.Windows.Forms.ColumnHeader();
		this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
		this.chBezeichnung2 = new System.Windows.Forms.ColumnHeader();
		this.chTechnologieNummer = new System.Windows.Forms.ColumnHeader();
		this.chFertigZum = new System.Windows.Forms.ColumnHeader();
		this.chFaStart = new System.Windows.Forms.ColumnHeader();
		this.chFaEnde = new System.Windows.Forms.ColumnHeader();
		this.chLiefertermin = new System.Windows.Forms.ColumnHeader();
		this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
		this.gbAufträge = new WindowsControlLibrary.FocusableGroupBox();
		this.buAutomatisch = new WindowsControlLibrary.BaseControls.ZephirButton();
		this.buManuell = new WindowsControlLibrary.BaseControls.ZephirButton();
		((System.Windows.Forms.Control)this.gbAufträge).SuspendLayout();
		base.SuspendLayout();
		((System.Windows.Forms.ListView)this.lvUmgeplanteAufträge).AllowColumnReorder = true;
		((System.Windows.Forms.Control)this.lvUmgeplanteAufträge).BackColor = SystemColors.Window;
		((System.Windows.Forms.ListView)this.lvUmgeplanteAufträge).Columns.AddRange(new System.Windows.Forms.ColumnHeader[10] { this.chTyp, this.chAuftragsNummer, this.chBezeichnung, this.chBezeichnung2, this.chTechnologieNummer, this.chFertigZum, this.chFaStart, this.chFaEnde, this.chLiefertermin, this.chBearbeiter });
		((System.Windows.Forms.Control)this.lvUmgeplanteAufträge).Dock = DockStyle.Fill;
		((System.Windows.Forms.Control)this.lvUmgeplanteAufträge).ForeColor = SystemColors.ControlText;
		((System.Windows.Forms.ListView)this.lvUmgeplanteAufträge).FullRowSelect = true;
		((System.Windows.Forms.ListView)this.lvUmgeplanteAufträge).GridLines = true;
		((ColorListView)this.lvUmgeplanteAufträge).HideSelection = false;
		((System.Windows.Forms.Control)this.lvUmgeplanteAufträge).Location = new Point(3, 17);
		this.lvUmgeplanteAufträge.Name = "lvUmgeplanteAufträge";
		((ColorListView)this.lvUmgeplanteAufträge).Protected = false;
		((System.Windows.Forms.Control)this.lvUmgeplanteAufträge).Size = new Size(856, 207);
		((System.Windows.Forms.Control)this.lvUmgeplanteAufträge).TabIndex = 0;
		((System.Windows.Forms.ListView)this.lvUmgeplanteAufträge).UseCompatibleStateImageBehavior = false;
		((System.Windows.Forms.ListView)this.lvUmgeplanteAufträge).View = View.Details;
		((System.Windows.Forms.ListView)this.lvUmgeplanteAufträge).SelectedIndexChanged += new EventHandler(lvUmgeplanteAufträge_SelectedIndexChanged);
		this.chTyp.Text = "Typ";
		this.chTyp.Width = 33;
		this.chAuftragsNummer.Text = "Auftrag Nr.";
		this.chAuftragsNummer.Width = 90;
		this.chBezeichnung.Text = "Bezeichnung";
		this.chBezeichnung.Width = 100;
		this.chBezeichnung2.Text = "Bezeichnung 2";
		this.chBezeichnung2.Width = 100;
		this.chTechnologieNummer.Text = "Technologie Nr.";
		this.chTechnologieNummer.Width = 100;
		this.chFertigZum.Text = "fertig zum";
		this.chFertigZum.Width = 80;
		this.chFaStart.Text = "FA-Start";
		this.chFaStart.Width = 80;
		this.chFaEnde.Text = "FA-Ende";
		this.chFaEnde.Width = 80;
		this.chLiefertermin.Text = "Liefertermin";
		this.chLiefertermin.Width = 80;
		this.chBearbeiter.Text = "?";
		this.chBearbeiter.Width = 100;
		((System.Windows.Forms.Control)this.gbAufträge).Controls.Add((System.Windows.Forms.Control)this.lvUmgeplanteAufträge);
		((System.Windows.Forms.Control)this.gbAufträge).Location = new Point(12, 12);
		((System.Windows.Forms.Control)this.gbAufträge).Name = "gbAufträge";
		((System.Windows.Forms.Control)this.gbAufträge).Size = new Size(862, 227);
		((System.Windows.Forms.Control)this.gbAufträge).TabIndex = 1;
		((System.Windows.Forms.GroupBox)this.gbAufträge).TabStop = false;
		((System.Windows.Forms.Control)this.gbAufträge).Text = "Umgeplante Aufträge";
		((System.Windows.Forms.Control)this.buAutomatisch).Location = new Point(211, 245);
		((System.Windows.Forms.Control)this.buAutomatisch).Name = "buAutomatisch";
		((System.Windows.Forms.Control)this.buAutomatisch).Size = new Size(169, 23);
		((System.Windows.Forms.Control)this.buAutomatisch).TabIndex = 2;
		((System.Windows.Forms.Control)this.buAutomatisch).Text = "Automatisch disponieren";
		((System.Windows.Forms.ButtonBase)this.buAutomatisch).UseVisualStyleBackColor = true;
		((System.Windows.Forms.Control)this.buAutomatisch).Click += new EventHandler(buAutomatisch_Click);
		((System.Windows.Forms.Control)this.buManuell).Location = new Point(503, 245);
		((System.Windows.Forms.Control)this.buManuell).Name = "buManuell";
		((System.Windows.Forms.Control)this.buManuell).Size = new Size(169, 23);
		((System.Windows.Forms.Control)this.buManuell).TabIndex = 3;
		((System.Windows.Forms.Control)this.buManuell).Text = "Manuell disponieren";
		((System.Windows.Forms.ButtonBase)this.buManuell).UseVisualStyleBackColor = true;
		((System.Windows.Forms.Control)this.buManuell).Click += new EventHandler(buManuell_Click);
		base.AutoScaleDimensions = new SizeF(7f, 15f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new Size(886, 280);
		base.Controls.Add((System.Windows.Forms.Control)this.buManuell);
		base.Controls.Add((System.Windows.Forms.Control)this.buAutomatisch);
		base.Controls.Add((System.Windows.Forms.Control)this.gbAufträge);
		base.Name = "DisponierbareFertigungsaufträgeDialog";
		this.Text = "Disponierbare Aufträge";
		((System.Windows.Forms.Control)this.gbAufträge).ResumeLayout(false);
		base.ResumeLayout(false);
	}
}
