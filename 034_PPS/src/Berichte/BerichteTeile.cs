/*
 * Holds helper types for the reports: a row for a list view that flattens to a string array, a
 * small work-step record whose ID can only be set through its constructor, and a dialog that shows
 * an existing BerichtPanel full size with only a close button.
 */
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using DatabaseLibrary.Base;

using WaWi.Artikel.Artikelstamm;
using WaWi.Berichtsgenerator.SpezialBerichte;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;


namespace PPS.Berichte
{
	/// <summary>
	/// The two ID fields are kept for lookups and are not part of ToStringArray.
	/// </summary>
	internal class NullFixkostenAGListViewEntry
	{
		internal string TechnologieNummer;
		internal string TechnologieBezeichnung;
		internal string Position;
		internal string ArbeitsgangNummer;
		internal string ArbeitsgangBezeichnung;
		internal int TechnologieID = 0;
		internal int LetzteOberTechnologieID = 0;
		/// <summary>
		/// Baugruppenpfad defaults to an empty string while the other text fields start as null, so
		/// only the last array element is never null by default.
		/// </summary>
		internal string Baugruppenpfad = "";

		internal string[] ToStringArray()
		{
			// This order fixes the column order in the list view: two technology columns,
			// position, two work-step columns, then the assembly path.
			return new string[] {    TechnologieNummer, 
																TechnologieBezeichnung, 
																Position, 
																ArbeitsgangNummer, 
																ArbeitsgangBezeichnung, 
																Baugruppenpfad
													 };
		}
	}

	#region Light Objectliste

	internal class LightWeightArbeitsgang
	{
		/// <summary>
		/// The ID has no setter, so it can only be set by the constructor.
		/// </summary>
		private int agID;

		public int ID
		{
			get
			{ 
				return agID;
			}
		}

		public int TechnologieID;
		public int TechposID;

		public int fapID;
		
		public WertEinheit Sollmenge;
		public WertEinheit IstMenge;
		public WertEinheit Ausschuss;

		public string AgNummer = "";
		public string AgBezeichnung = "";
		public string gemeldetVon = "";
		public string PositionsNr = "";
		public string auftragNr = "";
		public string TechnologieBez = "";
		public string Kürzel;

		public LightWeightArbeitsgang(int id)
		{
			this.agID = id;
		}
	}

	#endregion

	#region Großansicht Dialog

	/// <summary>
	/// Summary description for GrossAnsichtDialog.
	/// </summary>
	public class GrossAnsichtDialog : ZephirDialog
	{
		private BerichtPanel berichtPanel;
		private Panel panelAnsicht;

		private System.ComponentModel.IContainer components;

		public GrossAnsichtDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Owner comes from the panel's form before the panel is moved, because adding the panel to
		/// panelAnsicht takes it out of its previous parent.
		/// </summary>
		public GrossAnsichtDialog(BerichtPanel panel)
		{
			//Einige Eigenschaften setzen
			this.Owner = panel.FindForm();

			InitializeComponent();

			this.berichtPanel = panel;

			this.OkButton.Visible = false;

			this.FormBorderStyle = FormBorderStyle.Sizable;

			this.AbbrechenButton.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Schließen");

			this.panelAnsicht.Controls.Add(this.berichtPanel);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never creates components, so it is often null here.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// panelAnsicht ends at child index 0, ahead of buttonPanel, so the Fill panel is docked
		/// last and gets the space left over; 476 plus the 40-pixel button row makes up the
		/// 516-pixel client height.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelAnsicht = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 476);
			this.buttonPanel.Size = new System.Drawing.Size(974, 40);
			// 
			// panelAnsicht
			// 
			this.panelAnsicht.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelAnsicht.Location = new System.Drawing.Point(0, 0);
			this.panelAnsicht.Name = "panelAnsicht";
			this.panelAnsicht.Size = new System.Drawing.Size(974, 476);
			this.panelAnsicht.TabIndex = 1001;
			// 
			// GrossAnsichtDialog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(974, 516);
			this.Controls.Add(this.panelAnsicht);
			this.Name = "GrossAnsichtDialog";
			this.Text = "Großansicht: Spezialbericht";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.panelAnsicht, 0);
			this.ResumeLayout(false);

		}
	}
	#endregion
}
