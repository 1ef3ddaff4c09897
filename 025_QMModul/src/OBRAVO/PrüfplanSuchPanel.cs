/*
 * A search panel that lists Prüfpläne matching a search text. The constructor translates the three
 * search-mode captions, fills the mode combo box with them, turns on AutomatischeSuche and wires
 * text changes to OnBenutzereingabe. SucheBeginnen clears the list and, when a user is set, calls
 * AbfrageBeginnen. AbfrageBeginnen builds a SQL condition from the chosen mode, reads only rows
 * with kopienNummer 0, and adds one list item per plan with its pruefplanID in Tag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

namespace QMModul.OBRAVO
{
	/// <summary>
	/// Summary description for PrüfplanSuchPanel.
	/// </summary>
	public class PrüfplanSuchPanel : WindowsControlLibrary.SuchPanel
	{
		#region Variablen
		/// <summary>
		/// The translated captions are kept because AbfrageBeginnen picks the search columns by
		/// comparing the combo box text against them. They must be set before the items are added
		/// to the combo box.
		/// </summary>
		private string AlleFelder;
		private string Nummer;
		private string Bezeichnung;
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPrüfpläne;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chGültigVon;
		private System.Windows.Forms.ColumnHeader chGültigBis;
		private System.Windows.Forms.ColumnHeader chVersion;
		private WindowsControlLibrary.BaseControls.ZephirLabel lblDatensätze;
		private WindowsControlLibrary.BaseControls.ZephirButton buErweitern;

		public PrüfplanSuchPanel()
		{
			// sprachabhängige Initialisierung
			AlleFelder = Sprachtools.Translate("Alle Felder");
			Nummer = Sprachtools.Translate("Nummer");
			Bezeichnung = Sprachtools.Translate("Bezeichnung");

			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Box mit Suchwörtern füllen
			cobSuchArt.Items.AddRange(new string [] {AlleFelder, Nummer, Bezeichnung});
			cobSuchArt.SelectedItem = AlleFelder;

			 // Automatische Suche aktiviert?
			AutomatischeSuche = true;

			tbSuche.TextChanged += new EventHandler(OnBenutzereingabe);
		}

		#region Methoden

		/// <summary>
		/// Startet die Suche mit der gewählten Vorauswahl.
		/// </summary>
		/// <param name="nummer">Gewählter Prüfplan</param>
		public void VorauswahlSetzen(string nummer)
		{
			// A null number becomes an empty search text. Changing Text raises TextChanged, which
			// is wired to OnBenutzereingabe.
			if (nummer != null)
			{
				tbSuche.Text = nummer;
			}
			else
			{
				tbSuche.Text = "";
			}
		}

		public override void SucheBeginnen()
		{
			lvPrüfpläne.Items.Clear();

            if (user != null)
			{
				AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
			}
		}

		private void AbfrageBeginnen(string search, string art)
		{
			string filter = "";
			// The query ends with WHERE, so filter supplies the whole condition: a column match
			// from SucheToolkit, or 1=1 for an unrecognised mode so that the appended AND still
			// follows a condition.
			string sql = "SELECT * FROM Pruefplan WHERE ";
			if (art != null)
			{
				// Modes are matched against the translated captions, so they are recognised in any
				// language; for example, choosing the Nummer caption searches only
				// aPruefplanNummer.
				if (art == AlleFelder)
				{
					filter += SucheToolkit.GetSuchString(new string[] {"aPruefplanNummer","aBezeichnung"},search);
				}
				else if (art == Nummer)
				{
					filter += SucheToolkit.GetSuchString(new string[] {"aPruefplanNummer"}, search);
				}
				else if (art == Bezeichnung)
				{
					filter += SucheToolkit.GetSuchString(new string[] {"aBezeichnung"},search);
				}
                else
				{
					filter += " 1=1 ";
				}
			}
			filter += " AND kopienNummer=0";

			using (IDataReaderEx reader = dbConn.getResultReaderEx(sql + filter))
			{
				while (reader.Read())
				{
					// The item starts with one empty subitem per column, so each cell can be
					// addressed through its header's Index. The Status column is not written here
					// and stays empty.
					ListViewItem item = new ListViewItem(new string[lvPrüfpläne.Columns.Count]);
					item.SubItems[chNummer.Index].Text = reader.GetString("aPruefplanNummer");
					item.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");

					//Gültig von-bis
					ZephirDate von = reader.GetZephirDate("dateGueltigVon");
					ZephirDate bis = reader.GetZephirDate("dateGueltigBis");
					// A null date leaves its cell empty.
					if (von != null)
					{
						item.SubItems[chGültigVon.Index].Text = von.Date.ToShortDateString();
					}
					if (bis != null)
					{
						item.SubItems[chGültigBis.Index].Text = bis.Date.ToShortDateString();
					}
					item.SubItems[chVersion.Index].Text = reader.GetString("vers");

					// Tag carries the plan ID, so users of the list can load the selected plan.
					item.Tag = reader.GetInt32("pruefplanID");
					lvPrüfpläne.Items.Add(item);
				}
			}
			// The count covers only this query's rows, because SucheBeginnen cleared the list
			// before the query ran.
			lblDatensätze.Text = Sprachtools.Translate("Datensätze: ") + lvPrüfpläne.Items.Count.ToString();
		}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
			tbSuche.Select();
		}

		public override ZephirListView ActiveListView
		{
			get
			{
				return lvPrüfpläne;
			}
		}
		#endregion

		#region Component Designer generated code
		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			OnErweitern(buErweitern);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.lblDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvPrüfpläne = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chGültigVon = new System.Windows.Forms.ColumnHeader();
			this.chGültigBis = new System.Windows.Forms.ColumnHeader();
			this.chVersion = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.lblDatensätze);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(768, 82);
			this.gbSuche.TabIndex = 1;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 48);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(96, 23);
			this.buErweitern.TabIndex = 3;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.UseVisualStyleBackColor = true;
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// lblDatensätze
			// 
			this.lblDatensätze.Location = new System.Drawing.Point(8, 48);
			this.lblDatensätze.Name = "lblDatensätze";
			this.lblDatensätze.Size = new System.Drawing.Size(82, 21);
			this.lblDatensätze.TabIndex = 2;
			this.lblDatensätze.Text = "Datensätze: 0";
			this.lblDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(280, 20);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
			this.cobSuchArt.TabIndex = 1;
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 20);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(184, 21);
			this.tbSuche.TabIndex = 0;
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 20);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(80, 21);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvPrüfpläne);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 82);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(768, 534);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Prüfpläne";
			// 
			// lvPrüfpläne
			// 
			this.lvPrüfpläne.AllowColumnReorder = true;
			this.lvPrüfpläne.BackColor = System.Drawing.SystemColors.Window;
			this.lvPrüfpläne.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chStatus,
            this.chGültigVon,
            this.chGültigBis,
            this.chVersion});
			this.lvPrüfpläne.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPrüfpläne.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPrüfpläne.FullRowSelect = true;
			this.lvPrüfpläne.GridLines = true;
			this.lvPrüfpläne.HideSelection = false;
			this.lvPrüfpläne.Location = new System.Drawing.Point(3, 17);
			this.lvPrüfpläne.Name = "lvPrüfpläne";
			this.lvPrüfpläne.Protected = false;
			this.lvPrüfpläne.Size = new System.Drawing.Size(762, 514);
			this.lvPrüfpläne.TabIndex = 1;
			this.lvPrüfpläne.UseCompatibleStateImageBehavior = false;
			this.lvPrüfpläne.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr.";
			this.chNummer.Width = 61;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 180;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 88;
			// 
			// chGültigVon
			// 
			this.chGültigVon.Text = "Gültig von";
			this.chGültigVon.Width = 77;
			// 
			// chGültigBis
			// 
			this.chGültigBis.Text = "Gültig bis";
			this.chGültigBis.Width = 73;
			// 
			// chVersion
			// 
			this.chVersion.Text = "Version";
			// 
			// PrüfplanSuchPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Name = "PrüfplanSuchPanel";
			this.Size = new System.Drawing.Size(768, 616);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
