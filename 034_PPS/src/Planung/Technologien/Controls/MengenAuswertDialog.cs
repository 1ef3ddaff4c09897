/*
 * Shows a production order's material data in a dialog with four tabs, each holding its own
 * MengenAuswertControl that is handed the order together with a different MengenAuswertArt. A
 * tab's content is loaded only when that tab is first selected: the tab-change handler checks a
 * per-tab flag, sets it and asks the tab's control to display the order. The order-taking
 * constructor must set the order before running the handler once by hand, so that the tab already
 * open is filled.
 */
namespace PPS.Planung.Technologien.Controls
{
	#region using
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DatabaseLibrary;
	using WindowsControlLibrary.Globalization;
	using PPS.Fertigungsaufträge;
	using PPS.Enumerations;
	using WindowsControlLibrary.Base;
	#endregion

	public class MengenAuswertDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		#region Membervariablen

		private System.ComponentModel.IContainer components = null;

		private WindowsControlLibrary.BaseControls.ZephirTabControl tcMengen;
		private System.Windows.Forms.TabPage tabStrukturstückliste;
		private MengenAuswertControl ucStrukturstückliste;
		private System.Windows.Forms.TabPage tabMengenstückliste;
		private PPS.Planung.Technologien.Controls.MengenAuswertControl ucMengenstückliste;
		private System.Windows.Forms.TabPage tabLagerübersicht;
		private PPS.Planung.Technologien.Controls.MengenAuswertControl ucLagerübersicht;
		private System.Windows.Forms.TabPage tabLagerstrukturübersicht;
		private PPS.Planung.Technologien.Controls.MengenAuswertControl ucLagerstrukturübersicht;

		/// <summary>
		/// One flag per tab; once true, that tab is never loaded again while the dialog is open.
		/// </summary>
		private bool geladenStrukturstückliste = false;
		private bool geladenMengenstückliste = false;
		private bool geladenLagerübersicht = false;
		private bool geladenLagerstrukturübersicht = false;
		private PPS.Fertigungsaufträge.Fertigungsauftrag auftrag;
		#endregion

		#region Konstruktor

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="auftrag"></param>
		public MengenAuswertDialog(PPS.Fertigungsaufträge.Fertigungsauftrag auftrag)
		{
			InitializeComponent();

			// Must be set before the handler call below, since the handler passes this order to
			// the tab controls.
			this.auftrag = auftrag;

			// The title reads auftrag.VolleNummer and auftrag.Status, so a null order throws here.
			this.Text = Sprachtools.Translate("Materialübersicht") + " " + auftrag.VolleNummer + " (" + auftrag.Status.Bezeichnung + ")";

			this.OkButton.Visible = false;
			this.AbbrechenButton.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Schließen");

			this.tcMengen.SelectedIndexChanged += new EventHandler(tcMengen_SelectedIndexChanged);

			// The designer selects tab 0 before the handler is attached, so no event reports it;
			// this direct call loads that first tab.
			this.tcMengen_SelectedIndexChanged(null, null);
		}

		#endregion

		/// <summary>
		/// Leaves the order null and attaches no handler, so no tab ever loads.
		/// </summary>
		public MengenAuswertDialog()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		#region Events
		/// <summary>
		/// Loads at most one tab per call, the one now selected, and does nothing if that tab was
		/// already loaded.
		/// </summary>
		private void tcMengen_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(this.tcMengen.SelectedTab == this.tabStrukturstückliste && !this.geladenStrukturstückliste)
			{
				// The flag is set before loading, so if loading throws, the tab is not retried on
				// later selections.
				this.geladenStrukturstückliste = true;
				this.ucStrukturstückliste.FertigungsauftragAnzeigen(this.auftrag, MengenAuswertArt.StrukturStückliste);
			}
			else if(this.tcMengen.SelectedTab == this.tabMengenstückliste && !this.geladenMengenstückliste)
			{
				this.geladenMengenstückliste = true;
				this.ucMengenstückliste.FertigungsauftragAnzeigen(this.auftrag, MengenAuswertArt.MengenStückliste);
			}
			else if(this.tcMengen.SelectedTab == this.tabLagerübersicht && !this.geladenLagerübersicht)
			{
				this.geladenLagerübersicht = true;
				this.ucLagerübersicht.FertigungsauftragAnzeigen(this.auftrag, MengenAuswertArt.LagerÜbersicht);
			}
			else if(this.tcMengen.SelectedTab == this.tabLagerstrukturübersicht && !this.geladenLagerstrukturübersicht)
			{
				this.geladenLagerstrukturübersicht = true;
				this.ucLagerstrukturübersicht.FertigungsauftragAnzeigen(this.auftrag, MengenAuswertArt.LagerStrukturÜbersicht);
			}
		}
		#endregion

		#region interne Methoden
		/// <summary>
		/// Bereinigt alle verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MengenAuswertDialog));
			this.tcMengen = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabStrukturstückliste = new System.Windows.Forms.TabPage();
			this.ucStrukturstückliste = new PPS.Planung.Technologien.Controls.MengenAuswertControl();
			this.tabMengenstückliste = new System.Windows.Forms.TabPage();
			this.ucMengenstückliste = new PPS.Planung.Technologien.Controls.MengenAuswertControl();
			this.tabLagerübersicht = new System.Windows.Forms.TabPage();
			this.ucLagerübersicht = new PPS.Planung.Technologien.Controls.MengenAuswertControl();
			this.tabLagerstrukturübersicht = new System.Windows.Forms.TabPage();
			this.ucLagerstrukturübersicht = new PPS.Planung.Technologien.Controls.MengenAuswertControl();
			this.tcMengen.SuspendLayout();
			this.tabStrukturstückliste.SuspendLayout();
			this.tabMengenstückliste.SuspendLayout();
			this.tabLagerübersicht.SuspendLayout();
			this.tabLagerstrukturübersicht.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcMengen
			// 
			this.tcMengen.ControlGuid = new System.Guid("53b57418-5692-4080-8eb1-20e3907ae8ee");
			this.tcMengen.Controls.Add(this.tabStrukturstückliste);
			this.tcMengen.Controls.Add(this.tabMengenstückliste);
			this.tcMengen.Controls.Add(this.tabLagerübersicht);
			this.tcMengen.Controls.Add(this.tabLagerstrukturübersicht);
			this.tcMengen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcMengen.Location = new System.Drawing.Point(0, 0);
			this.tcMengen.Name = "tcMengen";
			this.tcMengen.SelectedIndex = 0;
			this.tcMengen.Size = new System.Drawing.Size(748, 401);
			this.tcMengen.TabIndex = 1001;
			// 
			// tabStrukturstückliste
			// 
			this.tabStrukturstückliste.Controls.Add(this.ucStrukturstückliste);
			this.tabStrukturstückliste.Location = new System.Drawing.Point(4, 24);
			this.tabStrukturstückliste.Name = "tabStrukturstückliste";
			this.tabStrukturstückliste.Padding = new System.Windows.Forms.Padding(3);
			this.tabStrukturstückliste.Size = new System.Drawing.Size(740, 373);
			this.tabStrukturstückliste.TabIndex = 0;
			this.tabStrukturstückliste.Text = "Strukturstückliste";
			// 
			// ucStrukturstückliste
			// 
			this.ucStrukturstückliste.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucStrukturstückliste.Location = new System.Drawing.Point(3, 3);
			this.ucStrukturstückliste.Name = "ucStrukturstückliste";
			this.ucStrukturstückliste.Protected = false;
			this.ucStrukturstückliste.Size = new System.Drawing.Size(734, 367);
			this.ucStrukturstückliste.TabIndex = 0;
			// 
			// tabMengenstückliste
			// 
			this.tabMengenstückliste.Controls.Add(this.ucMengenstückliste);
			this.tabMengenstückliste.Location = new System.Drawing.Point(4, 24);
			this.tabMengenstückliste.Name = "tabMengenstückliste";
			this.tabMengenstückliste.Padding = new System.Windows.Forms.Padding(3);
			this.tabMengenstückliste.Size = new System.Drawing.Size(740, 373);
			this.tabMengenstückliste.TabIndex = 1;
			this.tabMengenstückliste.Text = "Mengenstückliste";
			// 
			// ucMengenstückliste
			// 
			this.ucMengenstückliste.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucMengenstückliste.Location = new System.Drawing.Point(3, 3);
			this.ucMengenstückliste.Name = "ucMengenstückliste";
			this.ucMengenstückliste.Protected = false;
			this.ucMengenstückliste.Size = new System.Drawing.Size(734, 367);
			this.ucMengenstückliste.TabIndex = 0;
			// 
			// tabLagerübersicht
			// 
			this.tabLagerübersicht.Controls.Add(this.ucLagerübersicht);
			this.tabLagerübersicht.Location = new System.Drawing.Point(4, 24);
			this.tabLagerübersicht.Name = "tabLagerübersicht";
			this.tabLagerübersicht.Padding = new System.Windows.Forms.Padding(3);
			this.tabLagerübersicht.Size = new System.Drawing.Size(740, 373);
			this.tabLagerübersicht.TabIndex = 2;
			this.tabLagerübersicht.Text = "Lagerübersicht";
			// 
			// ucLagerübersicht
			// 
			this.ucLagerübersicht.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucLagerübersicht.Location = new System.Drawing.Point(3, 3);
			this.ucLagerübersicht.Name = "ucLagerübersicht";
			this.ucLagerübersicht.Protected = false;
			this.ucLagerübersicht.Size = new System.Drawing.Size(734, 367);
			this.ucLagerübersicht.TabIndex = 0;
			// 
			// tabLagerstrukturübersicht
			// 
			this.tabLagerstrukturübersicht.Controls.Add(this.ucLagerstrukturübersicht);
			this.tabLagerstrukturübersicht.Location = new System.Drawing.Point(4, 24);
			this.tabLagerstrukturübersicht.Name = "tabLagerstrukturübersicht";
			this.tabLagerstrukturübersicht.Padding = new System.Windows.Forms.Padding(3);
			this.tabLagerstrukturübersicht.Size = new System.Drawing.Size(740, 373);
			this.tabLagerstrukturübersicht.TabIndex = 3;
			this.tabLagerstrukturübersicht.Text = "Lagerstrukturübersicht";
			// 
			// ucLagerstrukturübersicht
			// 
			this.ucLagerstrukturübersicht.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucLagerstrukturübersicht.Location = new System.Drawing.Point(3, 3);
			this.ucLagerstrukturübersicht.Name = "ucLagerstrukturübersicht";
			this.ucLagerstrukturübersicht.Protected = false;
			this.ucLagerstrukturübersicht.Size = new System.Drawing.Size(734, 367);
			this.ucLagerstrukturübersicht.TabIndex = 0;
			// 
			// MengenAuswertDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(748, 441);
			this.Controls.Add(this.tcMengen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(1492, 1150);
			this.MinimumSize = new System.Drawing.Size(559, 219);
			this.Name = "MengenAuswertDialog";
			this.Text = "Materialübersicht";
			this.Controls.SetChildIndex(this.tcMengen, 0);
			this.tcMengen.ResumeLayout(false);
			this.tabStrukturstückliste.ResumeLayout(false);
			this.tabMengenstückliste.ResumeLayout(false);
			this.tabLagerübersicht.ResumeLayout(false);
			this.tabLagerstrukturübersicht.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
