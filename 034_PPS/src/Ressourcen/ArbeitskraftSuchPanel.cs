/*
 * Provides a search panel that lists labour resources (Arbeitskraft records) in lvArbeitskraft.
 * The search text, the field selector and the optional extended filters all feed AbfrageBeginnnen,
 * which builds an SQL query, reads the rows and fills the list. Each filter control's change event
 * starts a new query, either directly or through SucheBeginnen. ErweiterungAbfragen appends the
 * extended conditions to the shared query field after the field-specific condition. In the mode
 * switched by NichtzugeordneteAnzeigen, only resources without a team are listed and several can
 * be selected; GewählteArbeitskräfte returns their IDs.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;

namespace PPS.Ressourcen
{

	/// <summary>
	/// The members isLoading, user, dbConn and Extended used below are inherited from SuchPanel.
	/// </summary>
	public class ArbeitskraftSuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// These four texts are both the combo box entries and the switch cases in
		/// AbfrageBeginnnen, which compares cobSuchArt.Text against them, so changing one text
		/// changes both the display and the match.
		/// </summary>
		private const string AlleFelder  = "Alle Felder";
		private const string Bezeichnung = "Bezeichnung";
		private const string Kürzel = "Kürzel";
		private const string Nummer = "Nummer";
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbSuche;
		private ZephirComboBox cobSuchArt;
		private ZephirTextBox tbSuche;
		private ZephirLabel laSuche;
		private GroupBox groupBox1;
		private Button buErweitern;
		private ImageList imageList1;
		private ZephirLabel labelTyp;
		private ZephirLabel label1;
		private ZephirLabel label2;
		private ZephirTextBox tbNummerBis;
		private ZephirTextBox tbNummerVon;
		private StrukturenPicker ucTypVon;
		private ZephirCheckBox cbNichtzugeordnete;
		private ZephirListView lvArbeitskraft;
		private ColumnHeader chNummer;
		private ColumnHeader chName;
		private ColumnHeader chMatchcode;
		private ColumnHeader chUnterTyp;
		private ColumnHeader chKapMax;
		private ColumnHeader chKapFrei;
		private ZephirCheckBox cbAusgeschieden;
		private ZephirLabel zephirLabel1;
		private ZephirLabel lbDatensätze;

		/// <summary>
		/// When true, AbfrageBeginnnen uses the base query restricted to TeamID IS NULL; it is set
		/// by the checkbox handler and by NichtzugeordneteAnzeigen.
		/// </summary>
		private bool nichtzugeordnete = false;

		/// <summary>
		/// Holds the condition part of the last query. Each AbfrageBeginnnen run resets it, then
		/// fills it with the field search and then with the extended conditions.
		/// </summary>
		public string query;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbeitskraftSuchPanel));
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.lbDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbAusgeschieden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbNichtzugeordnete = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.ucTypVon = new WindowsControlLibrary.Strukturen.StrukturenPicker();
			this.tbNummerBis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbNummerVon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.labelTyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buErweitern = new System.Windows.Forms.Button();
			this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvArbeitskraft = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chMatchcode = new System.Windows.Forms.ColumnHeader();
			this.chUnterTyp = new System.Windows.Forms.ColumnHeader();
			this.chKapMax = new System.Windows.Forms.ColumnHeader();
			this.chKapFrei = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.lbDatensätze);
			this.gbSuche.Controls.Add(this.zephirLabel1);
			this.gbSuche.Controls.Add(this.cbAusgeschieden);
			this.gbSuche.Controls.Add(this.cbNichtzugeordnete);
			this.gbSuche.Controls.Add(this.ucTypVon);
			this.gbSuche.Controls.Add(this.tbNummerBis);
			this.gbSuche.Controls.Add(this.tbNummerVon);
			this.gbSuche.Controls.Add(this.label2);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.labelTyp);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(800, 104);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// lbDatensätze
			// 
			this.lbDatensätze.AutoSize = true;
			this.lbDatensätze.Location = new System.Drawing.Point(148, 80);
			this.lbDatensätze.Name = "lbDatensätze";
			this.lbDatensätze.Size = new System.Drawing.Size(14, 15);
			this.lbDatensätze.TabIndex = 14;
			this.lbDatensätze.Text = "0";
			this.lbDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(8, 80);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(136, 15);
			this.zephirLabel1.TabIndex = 13;
			this.zephirLabel1.Text = "Gefundene Datensätze:";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbAusgeschieden
			// 
			this.cbAusgeschieden.AutoSize = true;
			this.cbAusgeschieden.Location = new System.Drawing.Point(88, 56);
			this.cbAusgeschieden.Name = "cbAusgeschieden";
			this.cbAusgeschieden.Size = new System.Drawing.Size(176, 19);
			this.cbAusgeschieden.TabIndex = 11;
			this.cbAusgeschieden.Text = "nur ehemalige Arbeitskräfte";
			this.cbAusgeschieden.CheckedChanged += new System.EventHandler(this.cbAusgeschieden_CheckedChanged);
			// 
			// cbNichtzugeordnete
			// 
			this.cbNichtzugeordnete.AutoSize = true;
			this.cbNichtzugeordnete.Location = new System.Drawing.Point(456, 80);
			this.cbNichtzugeordnete.Name = "cbNichtzugeordnete";
			this.cbNichtzugeordnete.Size = new System.Drawing.Size(272, 19);
			this.cbNichtzugeordnete.TabIndex = 12;
			this.cbNichtzugeordnete.Text = "(Nur nicht zugeordnete Datensätze anzeigen)";
			this.cbNichtzugeordnete.Visible = false;
			this.cbNichtzugeordnete.CheckedChanged += new System.EventHandler(this.cbNichtzugeordnete_CheckedChanged);
			// 
			// ucTypVon
			// 
			this.ucTypVon.Location = new System.Drawing.Point(456, 24);
			this.ucTypVon.Name = "ucTypVon";
			this.ucTypVon.Protected = false;
			this.ucTypVon.Size = new System.Drawing.Size(290, 20);
			this.ucTypVon.TabIndex = 10;
			this.ucTypVon.AuswahlGeändert += new System.EventHandler(this.ucTypVon_AuswahlGeändert);
			// 
			// tbNummerBis
			// 
			this.tbNummerBis.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummerBis.Location = new System.Drawing.Point(632, 52);
			this.tbNummerBis.Name = "tbNummerBis";
			this.tbNummerBis.Size = new System.Drawing.Size(112, 21);
			this.tbNummerBis.TabIndex = 8;
			this.tbNummerBis.TextChanged += new System.EventHandler(this.tbNummerBis_TextChanged);
			// 
			// tbNummerVon
			// 
			this.tbNummerVon.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummerVon.Location = new System.Drawing.Point(456, 52);
			this.tbNummerVon.Name = "tbNummerVon";
			this.tbNummerVon.Size = new System.Drawing.Size(112, 21);
			this.tbNummerVon.TabIndex = 7;
			this.tbNummerVon.TextChanged += new System.EventHandler(this.tbNummerVon_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(584, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(45, 15);
			this.label2.TabIndex = 6;
			this.label2.Text = "Nr. bis:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(408, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 15);
			this.label1.TabIndex = 5;
			this.label1.Text = "Nr. von:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTyp
			// 
			this.labelTyp.AutoSize = true;
			this.labelTyp.Location = new System.Drawing.Point(408, 28);
			this.labelTyp.Name = "labelTyp";
			this.labelTyp.Size = new System.Drawing.Size(25, 15);
			this.labelTyp.TabIndex = 4;
			this.labelTyp.Text = "Typ";
			this.labelTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buErweitern
			// 
			this.buErweitern.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buErweitern.Location = new System.Drawing.Point(280, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(96, 21);
			this.buErweitern.TabIndex = 2;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(280, 24);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
			this.cobSuchArt.TabIndex = 1;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 24);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(184, 21);
			this.tbSuche.TabIndex = 0;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// laSuche
			// 
			this.laSuche.AutoSize = true;
			this.laSuche.Location = new System.Drawing.Point(8, 28);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(76, 15);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvArbeitskraft);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 104);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(800, 512);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Arbeitskräfte";
			// 
			// lvArbeitskraft
			// 
			this.lvArbeitskraft.AllowColumnReorder = true;
			this.lvArbeitskraft.BackColor = System.Drawing.SystemColors.Window;
			this.lvArbeitskraft.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chName,
            this.chMatchcode,
            this.chUnterTyp,
            this.chKapMax,
            this.chKapFrei});
			this.lvArbeitskraft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvArbeitskraft.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvArbeitskraft.FullRowSelect = true;
			this.lvArbeitskraft.GridLines = true;
			this.lvArbeitskraft.HideSelection = false;
			this.lvArbeitskraft.Location = new System.Drawing.Point(3, 17);
			this.lvArbeitskraft.Name = "lvArbeitskraft";
			this.lvArbeitskraft.Protected = false;
			this.lvArbeitskraft.Size = new System.Drawing.Size(794, 492);
			this.lvArbeitskraft.TabIndex = 1;
			this.lvArbeitskraft.UseCompatibleStateImageBehavior = false;
			this.lvArbeitskraft.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr.";
			// 
			// chName
			// 
			this.chName.Text = "Bezeichnung";
			this.chName.Width = 150;
			// 
			// chMatchcode
			// 
			this.chMatchcode.Text = "Kürzel";
			this.chMatchcode.Width = 50;
			// 
			// chUnterTyp
			// 
			this.chUnterTyp.Text = "Typ";
			// 
			// chKapMax
			// 
			this.chKapMax.Text = "Kapazität max.";
			// 
			// chKapFrei
			// 
			this.chKapFrei.Text = "Kap. frei";
			// 
			// ArbeitskraftSuchPanel
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Name = "ArbeitskraftSuchPanel";
			this.Size = new System.Drawing.Size(800, 616);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public ArbeitskraftSuchPanel() : base()
		{
			// While isLoading is true, the handlers of the type picker, the number boxes and the
			// former-staff checkbox start no query during setup.
			isLoading = true;
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();

			// den Suchen-Combo-Box vorausfüllen
			this.cobSuchArt.Items.Add(AlleFelder);
			this.cobSuchArt.Items.Add(Bezeichnung);
			this.cobSuchArt.Items.Add(Kürzel);
			this.cobSuchArt.Items.Add(Nummer);
			// Selecting index 0 raises SelectedIndexChanged, which queries only if user is already
			// set.
			this.cobSuchArt.SelectedIndex = 0;

			lvArbeitskraft.SetColumnTypes(
				ZephirColumnTypes.Standard, 
				ZephirColumnTypes.Standard, 
				ZephirColumnTypes.Standard, 
				ZephirColumnTypes.Standard, 
				ZephirColumnTypes.Standard, 
				ZephirColumnTypes.Standard);

			ucTypVon.StrukturTyp = StrukturTyp.Arbeitskraft;
			ucTypVon.User = User.Current;

			this.tbNummerBis.Text = "";
			this.tbNummerVon.Text = "";

			// user is assigned only after the combo box and text boxes are initialised, so their
			// handlers, which require a non-null user, run no query before this unless the base
			// class set user earlier.
			user = User.Current;
			isLoading = false;
		}

		public void VorauswahlSetzen(string nummer)
		{
			
			// A null number clears the search box; either assignment raises TextChanged and so
			// starts a new query once user is set.
			if(nummer != null)
			{

				tbSuche.Text = nummer;
			}
			else
			{
				tbSuche.Text = "";
			}
		}

		public override User User
		{
			set
			{
				// The assigned value is not used; user always becomes User.Current, and dbConn
				// comes from its connection.
				user = User.Current;
				dbConn = user.Datenbankverbindung;
			}
		}

		//Änderung in Suchfeld
		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			if(user != null)
			{
				// Runs on every keystroke, so each change of the text rebuilds and reruns the
				// whole query.
				this.AbfrageBeginnnen(tbSuche.Text, cobSuchArt.Text);
			}
		}

		//Suchfeld wurde gewechselt
		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		public override void SucheBeginnen()
		{
			if(user != null)
			{
				AbfrageBeginnnen(tbSuche.Text, cobSuchArt.Text);
			}
		}

		//Suchfeld wird fokussiert
		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
			tbSuche.Select();
		}

		//Überwechseln in die Liste
		public override void Listenwechsel()
		{
			// Only when the list has rows: focuses it and selects the first item.
			if(ActiveListView.Items.Count > 0)
			{
				ActiveListView.Focus();
				ActiveListView.Items[0].Selected = true;
			}
		}

		//Referenzierung zum ListView
		public override ZephirListView ActiveListView
		{
			get
			{
				return this.lvArbeitskraft;
			}
		}

		private void AbfrageBeginnnen(string search, string Art)
		{
			this.query = "";
			string sql = "";
			if(!nichtzugeordnete)
			{//Abfrage aller Daten
				// Entry and exit dates come from Personal when PersID is set and otherwise from
				// Leiharbeiter. The active-staff condition sits in the ON clause of the Personal
				// join, so it limits which Personal rows match and unmatched rows keep null
				// Personal columns. The text ends with " AND ", so a search condition must follow.
				sql = "Select l.Nummer as LNummer,l.aVname as LVName,l.aname as lname,p.bMitarbeiternochaktiv, k.aFirm1,k.Nummer as KundenNummer, a.TeamID,a.leiharbeiterID,a.LieferantID,a.ArbeitskraftID,a.PersID,a.UnterTypID, h.aMatchCode,p.aVname as PVName,p.aName as PName,ts.lft,ts.rgt,ts.root,h.anummer,ts.StrukturTypID,ts.aBezeichnung as UnterTypBezeichnung,IF (a.persid IS NULL, l.dateEintritt, p.dateEintritt) AS dateEintritt, IF (a.persid IS NULL, l.dateAustritt, p.dateAustritt) AS dateAustritt from Arbeitskraft a " + 
					" left join StrukturTyp ts on a.UnterTypID = ts.StrukturTypID left join Personal p on a.PersID = p.PersID " +
					
					(this.cbAusgeschieden.Checked ? "" : "AND p.bMitarbeiternochaktiv=1 ") +

					" left join Kunden k on a.LieferantID = k.KundenID left join Leiharbeiter l on a.LeiharbeiterID = l.LeiharbID " +
					"LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID "
					+ " where 1=1 and h.TypID = " + (int)RessourcenTypen.ARBEITSKRAFT + " AND ";
				}
			else
			{//Abfrage nach nichtzugeordneten Arbeitskräften
				// Same columns and joins as above, but only Arbeitskraft rows with TeamID IS NULL
				// are selected.
				sql = "Select l.Nummer as LNummer,l.aVname as LVName,l.aname as lname,p.bMitarbeiternochaktiv, k.aFirm1,k.Nummer as KundenNummer,a.ArbeitskraftID, a.TeamID,a.leiharbeiterID,a.LieferantID,a.PersID,a.UnterTypID, h.aMatchCode,p.aVname as PVNAme,p.aName as PNAme,ts.lft,ts.rgt,ts.root,h.anummer,ts.StrukturTypID,ts.aBezeichnung as UnterTypBezeichnung,IF (a.persid IS NULL, l.dateEintritt, p.dateEintritt) AS dateEintritt, IF (a.persid IS NULL, l.dateAustritt, p.dateAustritt) AS dateAustritt from Arbeitskraft a " +
					" left join StrukturTyp ts on a.UnterTypID = ts.StrukturTypID left join Personal p on a.PersID = p.PersID " +
					
					(this.cbAusgeschieden.Checked ? "" : "AND p.bMitarbeiternochaktiv=1 ") +
					
					" left join Kunden k on a.LieferantID = k.KundenID left join Leiharbeiter l on a.LeiharbeiterID = l.LeiharbID" +
					" LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID " +
					" where TeamID IS NULL and h.TypID = " + (int)RessourcenTypen.ARBEITSKRAFT + " AND ";
			}
		
			// An empty term becomes "*", the same term NichtzugeordneteAnzeigen passes.
			if(search == "")
			{
				search = "*";
			}

			switch(Art)
			{
				case AlleFelder:
					// Searches both matchcode and number plus the names of both Personal and
					// Leiharbeiter, then sorts by number.
					query += SucheToolkit.GetSuchString("h.aMatchCode", "h.aNummer", "p.aName", "p.aVName", "l.Nummer", "l.aVname", "l.aname" ,search);
					lvArbeitskraft.SortBy(chNummer.Index, true);
					break;
				case Bezeichnung:
					query += SucheToolkit.GetSuchString("p.aName", "p.aVName", "l.aVname", "l.aname", search);
					lvArbeitskraft.SortBy(chName.Index, true);
					break;
				case Kürzel:
					query += SucheToolkit.GetSuchString("h.aMatchCode", search);
					lvArbeitskraft.SortBy(chMatchcode.Index, true);
					break;
				case Nummer:
					query += SucheToolkit.GetSuchString("h.aNummer", search);
					lvArbeitskraft.SortBy(chNummer.Index, true);
					break;
			}
			// Must run after the switch, since its conditions start with " and " and extend the
			// field condition.
			ErweiterungAbfragen();
			lvArbeitskraft.Items.Clear();
			string sqlCheck;
			// The query above is wrapped as a derived table to filter on the computed dates.
			// Checked: a row whose exit was yesterday or whose entry is tomorrow is kept.
			// Unchecked: only rows with entry before now and no exit or a future exit remain.
			if (this.cbAusgeschieden.Checked)
			{
				sqlCheck = "SELECT * FROM (" + sql + query + ") AS t WHERE (t.dateAustritt IS NOT NULL AND t.dateAustritt < NOW()) OR t.dateEintritt > NOW()";
			}
			else
			{
				sqlCheck = "SELECT * FROM (" + sql + query + ") AS t WHERE (t.dateAustritt IS NULL OR t.dateAustritt > NOW()) AND t.dateEintritt < NOW()";
			}
			using(IDataReaderEx myReader = dbConn.getResultReaderEx(sqlCheck))
			{
				while(myReader.Read())
				{
					// Unless former staff are shown, a row is skipped only when
					// bMitarbeiterNochAktiv is present and false; a null value, as for rows
					// without a Personal match, passes.
					if(this.cbAusgeschieden.Checked || myReader.IsDBNull("bMitarbeiterNochAktiv") || myReader.GetBoolean("bMitarbeiterNochAktiv"))
					{
						ListViewItem item = new ListViewItem(new string[lvArbeitskraft.Columns.Count]);
				
						item.SubItems[chNummer.Index].Text = myReader.GetString("aNummer");
						item.SubItems[chMatchcode.Index].Text = myReader.GetString("aMatchCode");
						item.SubItems[chUnterTyp.Index].Text = myReader.GetString("UntertypBezeichnung");
				
						//unterscheidung ob Leiharbeiter, Mitarbeiter oder Leihfirma
						if(myReader.GetNullsafeInt("PersID") != 0)
						{
							// Staff are shown as "Name, Vorname", temporary workers as "Vorname
							// Name", and rows with neither ID show the firm name aFirm1.
							item.SubItems[chName.Index].Text = Sprachtools.Translate("{0}, {1}", myReader.GetString("PName"), myReader.GetString("PVName"));
						}
						else if(myReader.GetNullsafeInt("LeiharbeiterID") != 0)
						{
							item.SubItems[chName.Index].Text = Sprachtools.Translate("{0} {1}", myReader.GetString("LVName"), myReader.GetString("LName"));
						}
						else //Leihfirma
						{
							item.SubItems[chName.Index].Text = myReader.GetString("aFirm1");
						}
						// The Tag holds the ArbeitskraftID that GewählteArbeitskräfte returns for
						// selected rows.
						item.Tag = myReader.GetInt32("ArbeitskraftID");

						lvArbeitskraft.Items.AddOptimiert(item);
					}
				}			
				lvArbeitskraft.Items.ShowAddedListViewItems();		
				// The count is read after ShowAddedListViewItems, once the rows added with
				// AddOptimiert have been shown.
				this.lbDatensätze.Text = lvArbeitskraft.Items.Count.ToString();
			}
		}

		//Abfrage wegen erweiterter Suche ändern
		public void ErweiterungAbfragen()
		{
			// Adds conditions only while the extended search area is active.
			if(this.Extended)
			{
				if(ucTypVon.StrukturIstAusgewählt)
				{
					// Nested-set test: keeps subtypes whose lft..rgt interval lies inside the
					// selected structure's interval within the same root, that is, the selected
					// type and everything below it.
					query += " and ts.lft >= '" + ucTypVon.Struktur.Left + "' and ts.rgt <= '" + 
						ucTypVon.Struktur.Right + "' and ts.root ='" + ucTypVon.Struktur.Root + "'"; 
				}
					
				// An empty box sets no bound; the text is compared as a quoted string literal
				// after SqlText.
				if(tbNummerVon.Text != "")
				{
					// Both bounds compare h.aNummer, the number shown in the list.
					query += ( " and h.aNummer >= '" + SqlText(tbNummerVon.Text) + "'");
				}
					
				if(tbNummerBis.Text != "")
				{
					query += ( " and h.aNummer <= '" + SqlText(tbNummerBis.Text) + "'");
				}
			}
		}

		//Text für ein SQL-Stringliteral maskieren
		private static string SqlText(string text)
		{
			if(text == null)
			{
				return "";
			}
			// Doubles backslashes and single quotes, for example O'Neil becomes O''Neil and a\b
			// becomes a\\b; null yields "".
			return text.Replace("\\", "\\\\").Replace("'", "''");
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		public override void Erweitern()
		{
			// Passes the button to the base class's OnErweitern.
			base.OnErweitern(this.buErweitern);
		}

		//weitere Funktionen:

		// Wechsel "nichtzugeordnete"
		private void cbNichtzugeordnete_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only stores the flag and sets the colour; no query runs here, and the next search
			// picks up the flag.
			if(cbNichtzugeordnete.Checked)
			{
				this.nichtzugeordnete = true;
				cbNichtzugeordnete.ForeColor = System.Drawing.Color.Blue;
			}
			else
			{
				this.nichtzugeordnete = false;
				cbNichtzugeordnete.ForeColor = System.Drawing.Color.Black;
			}
		}

		/// <summary>
		/// Setzt die AbfrageFunktion auf nichtzugeordnete Arbeitskräfte, löscht die Suche und füllt die ListView.
		/// </summary>
		public bool NichtzugeordneteAnzeigen
		{
			set
			{
				this.nichtzugeordnete = value;
				if(nichtzugeordnete)
				{
					// Checking the box raises its CheckedChanged handler, which sets the flag
					// again and colours the box blue.
					this.cbNichtzugeordnete.Checked = true;
					this.cbNichtzugeordnete.Enabled = true;
					AbfrageBeginnnen("*", AlleFelder);
					// Assigning the text raises TextChanged, which can run the query a second time
					// using the combo box's current field.
					this.tbSuche.Text = Sprachtools.Translate("*");
					this.lvArbeitskraft.MultiSelect = true;
				}
				else
				{
					// Leaving the mode disables the checkbox but does not uncheck it.
					this.cbNichtzugeordnete.Enabled = false;
					this.lvArbeitskraft.MultiSelect = false;
				}
			}
			get{return nichtzugeordnete;}
		}

		/// <summary>
		/// Liefert eine Liste mit den angewählten Arbeitskräften.
		/// </summary>
		/// <returns>Liste mit den IDs der gewählten Arbeitskräfte</returns>
		public ArrayList GewählteArbeitskräfte()
		{
			ArrayList teams = new ArrayList();
			// Returns the boxed ArbeitskraftID Tags of all selected rows; the list is empty when
			// nothing is selected.
			if(this.lvArbeitskraft.SelectedItems.Count > 0)
			{
				for(int i = 0; i < this.lvArbeitskraft.SelectedItems.Count; i++)
				{
					teams.Add(this.lvArbeitskraft.SelectedItems[i].Tag);	
				}
			}
			return teams;
		}



		private void ucTypVon_AuswahlGeändert(object sender, EventArgs e)
		{
			// Skipped while the constructor is still setting up the controls.
			if (!isLoading)
			{
				SucheBeginnen();
			}
		}

		private void tbNummerVon_TextChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				SucheBeginnen();
			}
		}

		private void tbNummerBis_TextChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				SucheBeginnen();
			}
		}

		private void cbAusgeschieden_CheckedChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				SucheBeginnen();
			}
		}
		/// <summary>
		/// Setting a different value raises CheckedChanged and, outside loading, starts a new
		/// search.
		/// </summary>
		internal bool CbAusgeschiedenChecked
		{
			get
			{
				return this.cbAusgeschieden.Checked;
			}
			set
			{
				this.cbAusgeschieden.Checked = value;
			}
		}
	}
}
