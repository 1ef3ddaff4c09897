/*
 * Provides a revenue analysis view that hands filter values to an UmsatzAnalyse engine and lists
 * the query results in a virtual list view. Init must run first: it fills the purchase/sales
 * choice and creates the engine. Without it, starting the analysis returns without doing anything.
 * Aktualisieren raises the hidden start button's handler, which calls AnalyseStarten and then
 * reloads the list from the engine's Query. The list fills each row through the QueryItem event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WaWi.Artikel.Artikelstamm;

namespace WaWi.Artikel.Auswertung.Umsatzanalyse
{
	/// <summary>
	/// Zusammenfassende Beschreibung für UmsatzAnalyseMaske.
	/// </summary>
	public class UmsatzAnalyseMaske : UserControl
	{
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvBelege;
		private System.Windows.Forms.ColumnHeader chArtikelNummer;
		private System.Windows.Forms.ColumnHeader chArtkikelbezeichnung;
		private UmsatzAnalyse ua; // Die eigentliche Analysemaschine 
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobBelegArt;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
		private System.Windows.Forms.ColumnHeader chSumme;
		private System.Windows.Forms.GroupBox gbUmsatzanalyse;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbUmsatzAb;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private System.Windows.Forms.Button buStarten;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbUmsatzBis;
		private ArtikelPicker ucArtikelVon;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private ArtikelPicker ucArtikelBis;
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public UmsatzAnalyseMaske()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			DatabaseLibrary.User user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
		}

		/// <summary>
		/// Stays null until Init has run.
		/// </summary>
		public UmsatzAnalyse UmsatzAnalyse
		{
			get{return ua;}
		}

		public void Aktualisieren()
		{
			// The start button is hidden, so this is the way callers run the analysis.
			buStarten_Click(null , new EventArgs());
		}

		public void Init()
		{
			// Schnittstellenfuellen
			cobBelegArt.Items.Clear();
			cobBelegArt.Items.Add("Verkauf");
			cobBelegArt.Items.Add("Einkauf");
			// The item order matters: index 0 (Verkauf) becomes the false flag in buStarten_Click,
			// and any other index becomes true.
			cobBelegArt.SelectedIndex = 0;
			// Each call replaces the engine, so a later Aktualisieren uses the new one.
			ua = new UmsatzAnalyse(WindowsControlLibrary.Benutzerverwaltung.User.Current);
			tbUmsatzBis.Text = "";
			tbUmsatzAb.Text = "";
		}

		/// <summary>
		/// Clears only the list and keeps the engine and the filter values.
		/// </summary>
		public void Leeren()
		{
			this.lvBelege.Empty();
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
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
			this.gbUmsatzanalyse = new System.Windows.Forms.GroupBox();
			this.ucArtikelBis = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucArtikelVon = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbUmsatzBis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.buStarten = new System.Windows.Forms.Button();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbUmsatzAb = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cobBelegArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lvBelege = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			this.chArtikelNummer = new System.Windows.Forms.ColumnHeader();
			this.chArtkikelbezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chSumme = new System.Windows.Forms.ColumnHeader();
			this.gbUmsatzanalyse.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbUmsatzanalyse
			// 
			this.gbUmsatzanalyse.Controls.Add(this.ucArtikelBis);
			this.gbUmsatzanalyse.Controls.Add(this.label7);
			this.gbUmsatzanalyse.Controls.Add(this.label6);
			this.gbUmsatzanalyse.Controls.Add(this.ucArtikelVon);
			this.gbUmsatzanalyse.Controls.Add(this.label3);
			this.gbUmsatzanalyse.Controls.Add(this.tbUmsatzBis);
			this.gbUmsatzanalyse.Controls.Add(this.buStarten);
			this.gbUmsatzanalyse.Controls.Add(this.label1);
			this.gbUmsatzanalyse.Controls.Add(this.tbUmsatzAb);
			this.gbUmsatzanalyse.Controls.Add(this.cobBelegArt);
			this.gbUmsatzanalyse.Controls.Add(this.label4);
			this.gbUmsatzanalyse.Controls.Add(this.dateVon);
			this.gbUmsatzanalyse.Controls.Add(this.label5);
			this.gbUmsatzanalyse.Controls.Add(this.dateBis);
			this.gbUmsatzanalyse.Controls.Add(this.label2);
			this.gbUmsatzanalyse.Controls.Add(this.lvBelege);
			this.gbUmsatzanalyse.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbUmsatzanalyse.Location = new System.Drawing.Point(0, 0);
			this.gbUmsatzanalyse.Name = "gbUmsatzanalyse";
			this.gbUmsatzanalyse.Size = new System.Drawing.Size(848, 464);
			this.gbUmsatzanalyse.TabIndex = 0;
			this.gbUmsatzanalyse.TabStop = false;
			this.gbUmsatzanalyse.Text = "Umsatzanalyse";
			// 
			// ucArtikelBis
			// 
			this.ucArtikelBis.Artikel = null;
			this.ucArtikelBis.ArtikelNummer = "";
			this.ucArtikelBis.ArtikelValidieren = true;
			this.ucArtikelBis.BezeichnungVisible = false;
			this.ucArtikelBis.Location = new System.Drawing.Point(232, 56);
			this.ucArtikelBis.Name = "ucArtikelBis";
			this.ucArtikelBis.Size = new System.Drawing.Size(104, 21);
			this.ucArtikelBis.TabIndex = 2;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(197, 56);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(32, 21);
			this.label7.TabIndex = 17;
			this.label7.Text = "bis";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 55);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 24);
			this.label6.TabIndex = 16;
			this.label6.Text = "Artikel von";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucArtikelVon
			// 
			this.ucArtikelVon.Artikel = null;
			this.ucArtikelVon.ArtikelNummer = "";
			this.ucArtikelVon.ArtikelValidieren = true;
			this.ucArtikelVon.BezeichnungVisible = false;
			this.ucArtikelVon.Location = new System.Drawing.Point(88, 56);
			this.ucArtikelVon.Name = "ucArtikelVon";
			this.ucArtikelVon.Size = new System.Drawing.Size(104, 21);
			this.ucArtikelVon.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(597, 55);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 21);
			this.label3.TabIndex = 14;
			this.label3.Text = "bis";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbUmsatzBis
			// 
			this.tbUmsatzBis.BackColor = System.Drawing.SystemColors.Window;
			this.tbUmsatzBis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUmsatzBis.Location = new System.Drawing.Point(632, 56);
			this.tbUmsatzBis.MaxValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			0});
			this.tbUmsatzBis.MinValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			-2147483648});
			this.tbUmsatzBis.Name = "tbUmsatzBis";
			this.tbUmsatzBis.Size = new System.Drawing.Size(88, 20);
			this.tbUmsatzBis.TabIndex = 6;
			this.tbUmsatzBis.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			// 
			// buStarten
			// 
			this.buStarten.Location = new System.Drawing.Point(736, 24);
			this.buStarten.Name = "buStarten";
			this.buStarten.Size = new System.Drawing.Size(104, 23);
			this.buStarten.TabIndex = 4;
			this.buStarten.Text = "Analyse starten";
			this.buStarten.Visible = false;
			this.buStarten.Click += new System.EventHandler(this.buStarten_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(361, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 21);
			this.label1.TabIndex = 12;
			this.label1.Text = "ab Umsatz";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbUmsatzAb
			// 
			this.tbUmsatzAb.BackColor = System.Drawing.SystemColors.Window;
			this.tbUmsatzAb.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUmsatzAb.Location = new System.Drawing.Point(496, 56);
			this.tbUmsatzAb.MaxValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			0});
			this.tbUmsatzAb.MinValue = new decimal(new int[] {
			1316134911,
			2328,
			0,
			-2147483648});
			this.tbUmsatzAb.Name = "tbUmsatzAb";
			this.tbUmsatzAb.Size = new System.Drawing.Size(88, 20);
			this.tbUmsatzAb.TabIndex = 5;
			this.tbUmsatzAb.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			// 
			// cobBelegArt
			// 
			this.cobBelegArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobBelegArt.Location = new System.Drawing.Point(88, 24);
			this.cobBelegArt.Name = "cobBelegArt";
			this.cobBelegArt.SelectedID = 0;
			this.cobBelegArt.Size = new System.Drawing.Size(248, 21);
			this.cobBelegArt.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(361, 23);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 21);
			this.label4.TabIndex = 2;
			this.label4.Text = "Analysezeitraum von";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateVon
			// 
			this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateVon.Location = new System.Drawing.Point(496, 24);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Size = new System.Drawing.Size(88, 21);
			this.dateVon.TabIndex = 3;
			this.dateVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateVon.Uhrzeitmöglich = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(597, 23);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(32, 21);
			this.label5.TabIndex = 3;
			this.label5.Text = "bis";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dateBis
			// 
			this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateBis.Location = new System.Drawing.Point(632, 24);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Size = new System.Drawing.Size(88, 21);
			this.dateBis.TabIndex = 4;
			this.dateBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateBis.Uhrzeitmöglich = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 24);
			this.label2.TabIndex = 3;
			this.label2.Text = "EK / VK";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvBelege
			// 
			this.lvBelege.AllowColumnReorder = true;
			this.lvBelege.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
			this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chArtikelNummer,
			this.chArtkikelbezeichnung,
			this.chSumme});
			this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBelege.FullRowSelect = true;
			this.lvBelege.GridLines = true;
			this.lvBelege.HideSelection = false;
			this.lvBelege.Location = new System.Drawing.Point(8, 88);
			this.lvBelege.Name = "lvBelege";
			this.lvBelege.Protected = false;
			this.lvBelege.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvBelege.RecoverConditions = new bool[] {
			false,
			false,
			false,
			false,
			false};
			this.lvBelege.RecoverIndexes = new int[] {
			-1,
			-1};
			this.lvBelege.RecoverText = "";
			this.lvBelege.SekundärSortierung = null;
			this.lvBelege.Size = new System.Drawing.Size(832, 368);
			this.lvBelege.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvBelege.SpalteAnpassen = true;
			this.lvBelege.SpaltenGeschützt = new int[] {
			0,
			0,
			0};
			this.lvBelege.TabIndex = 3;
			this.lvBelege.UseCompatibleStateImageBehavior = false;
			this.lvBelege.View = System.Windows.Forms.View.Details;
			this.lvBelege.ZweiteSortierungZulassen = true;
			this.lvBelege.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvBelege_QueryItem);
			this.lvBelege.SelectedIndexChanged += new System.EventHandler(this.lvBelege_SelectedIndexChanged);
			// 
			// chArtikelNummer
			// 
			this.chArtikelNummer.Text = "Artikelnummer";
			this.chArtikelNummer.Width = 159;
			// 
			// chArtkikelbezeichnung
			// 
			this.chArtkikelbezeichnung.Text = "Bezeichnung";
			this.chArtkikelbezeichnung.Width = 219;
			// 
			// chSumme
			// 
			this.chSumme.Text = "Summe";
			this.chSumme.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSumme.Width = 97;
			// 
			// UmsatzAnalyseMaske
			// 
			this.Controls.Add(this.gbUmsatzanalyse);
			this.Name = "UmsatzAnalyseMaske";
			this.Size = new System.Drawing.Size(848, 464);
			this.gbUmsatzanalyse.ResumeLayout(false);
			this.gbUmsatzanalyse.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void UpdateListView()
		{
			this.Cursor = Cursors.WaitCursor;
			this.lvBelege.Empty();
			// Sets the sort column before Init loads data, so the loaded rows follow it.
			lvBelege.SetSortingColumn("Summe" , false);
			// Needs a logged-in user for the connection, and the engine's query must return a
			// BasisArtikelID column as its key.
			lvBelege.Init(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung , this.ua.Query , "BasisArtikelID" , 500);
			this.Cursor = Cursors.Default;
		}

		private void buStarten_Click(object sender, System.EventArgs e)
		{
			if (ua == null)
				return;

			// A SelectedIndex of -1 also takes the else branch and runs as Einkauf.
			if (cobBelegArt.SelectedIndex == 0) 
			{
				// The amount boxes pass their raw text, so an empty box arrives as an empty
				// string.
				ua.AnalyseStarten(false , tbUmsatzAb.Text , tbUmsatzBis.Text , dateVon.ZephirValue , dateBis.ZephirValue , ucArtikelVon.Text , ucArtikelBis.Text); // Verkauf
			}
			else
			{
				ua.AnalyseStarten(true , tbUmsatzAb.Text , tbUmsatzBis.Text , dateVon.ZephirValue , dateBis.ZephirValue , ucArtikelVon.Text , ucArtikelBis.Text); // Einkauf
			}
			UpdateListView();
		}

		private void lvBelege_QueryItem(System.Windows.Forms.ListViewItem lvi, DatabaseLibrary.DataRecordEx dr)
		{
			// Subitems are addressed by each column's Index, and the query must supply
			// ArtikelNummer, Bezeichnung and Summe.
			lvi.SubItems[chArtikelNummer.Index].Text = dr.GetString("ArtikelNummer");
			lvi.SubItems[chArtkikelbezeichnung.Index].Text = dr.GetString("Bezeichnung");
			// "n2" gives two decimals with group separators, for example 1234.5 becomes "1.234,50"
			// under German culture.
			lvi.SubItems[chSumme.Index].Text = dr.GetDecimal("Summe").ToString("n2");

		}

		private void lvBelege_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
	}
}
