/*
 * Provides a search panel that lists tools (Werkzeug rows) matching a search term, an optional
 * subtype, a number range and a decommission filter. Every input change leads to AbfrageBeginnen,
 * but only when this.user is set. AbfrageBeginnen builds a base SQL select with its fixed WHERE
 * conditions and resets the public query field. It then fills query with a field filter chosen
 * from the combo text, and ErweiterungAbfragen appends the extended filters. It then runs base SQL
 * plus query and refills lvWerkzeuge, one row per result.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung; 
using WindowsControlLibrary; 
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.SpecialControls; 
using System.Collections.Generic;
using PPS.Enumerations;
using DatabaseLibrary;


namespace PPS.Ressourcen
{	
	public class WerkzeugeSuchPanel : SuchPanel
	{		
		// Liste alle mögliche Felder welche durch die Suche aufgelistet werden können //
		private const string AlleFelder = "Alle Felder"; 
		/// <summary>
		/// These strings are both the entries of cobSuchArt and the case labels in AbfrageBeginnen,
		/// which switches on the combo text, so both must stay identical. Bezeichnung and MatchCode
		/// also serve as column header texts.
		/// </summary>
		private const string Bezeichnung = "Bezeichnung"; 
		private const string MatchCode = "Matchcode";
		private const string Nummer = "Nummer";
		private const string Typ = "Typ";
		// Liste alle mögliche Felder welche durch die Suche aufgelistet werden können // 

		private System.ComponentModel.IContainer components;
		private GroupBox gbSuche;
		private FenvitoComboBox cobSuchArt;
		private FenvitoTextBox tbSuche;
		private FenvitoLabel laSuche;
		private GroupBox groupBox1;
		private Button buErweitern;
		private ImageList imageList1;
		private FenvitoLabel labelTyp;
		private FenvitoLabel label1;
		private FenvitoLabel label2;
		private FenvitoTextBox tbNummerBis;
		private FenvitoTextBox tbNummerVon;
		private StrukturenPicker ucUnterTypVon;
		private FenvitoListView lvWerkzeuge;
		private ColumnHeader chNr;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chMatchCode;
		private ColumnHeader chStatus;
		private ColumnHeader chUntertyp;
		private FenvitoLabel lbDatensätze;
		private FenvitoLabel fenvitoLabel1;
		private FenvitoCheckBox cbStillgelegteAnzeigen;

		/// <summary>
		/// Holds the filter tail appended to the base SQL. It is reset at the start of each
		/// AbfrageBeginnen and extended by the field switch and ErweiterungAbfragen.
		/// </summary>
		public string query = "";

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}			
			base.Dispose(disposing);
		}							

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WerkzeugeSuchPanel));
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.lbDatensätze = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.cbStillgelegteAnzeigen = new WindowsControlLibrary.FenvitoCheckBox();
			this.ucUnterTypVon = new WindowsControlLibrary.Strukturen.StrukturenPicker();
			this.tbNummerBis = new WindowsControlLibrary.FenvitoTextBox();
			this.tbNummerVon = new WindowsControlLibrary.FenvitoTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.labelTyp = new WindowsControlLibrary.FenvitoLabel();
			this.buErweitern = new System.Windows.Forms.Button();
			this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuche = new WindowsControlLibrary.FenvitoLabel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvWerkzeuge = new WindowsControlLibrary.FenvitoListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chMatchCode = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chUntertyp = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();

			this.gbSuche.Controls.Add(this.lbDatensätze);
			this.gbSuche.Controls.Add(this.fenvitoLabel1);
			this.gbSuche.Controls.Add(this.cbStillgelegteAnzeigen);
			this.gbSuche.Controls.Add(this.ucUnterTypVon);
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
			this.gbSuche.Size = new System.Drawing.Size(808, 112);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			//
			// lbDatensätze
			//
			this.lbDatensätze.AutoSize = true;
			this.lbDatensätze.Location = new System.Drawing.Point(152, 88);
			this.lbDatensätze.Name = "lbDatensätze";
			this.lbDatensätze.Size = new System.Drawing.Size(14, 15);
			this.lbDatensätze.TabIndex = 14;
			this.lbDatensätze.Text = "0";
			this.lbDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// fenvitoLabel1
			//
			this.fenvitoLabel1.AutoSize = true;
			this.fenvitoLabel1.Location = new System.Drawing.Point(8, 88);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(133, 15);
			this.fenvitoLabel1.TabIndex = 13;
			this.fenvitoLabel1.Text = "Gefundene Datensätze";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cbStillgelegteAnzeigen
			//
			this.cbStillgelegteAnzeigen.AutoSize = true;
			this.cbStillgelegteAnzeigen.Location = new System.Drawing.Point(88, 60);
			this.cbStillgelegteAnzeigen.Name = "cbStillgelegteAnzeigen";
			this.cbStillgelegteAnzeigen.Size = new System.Drawing.Size(171, 19);
			this.cbStillgelegteAnzeigen.TabIndex = 12;
			this.cbStillgelegteAnzeigen.Text = "nur stillgelegte Werkzeuge";
			this.cbStillgelegteAnzeigen.UseVisualStyleBackColor = true;
			this.cbStillgelegteAnzeigen.CheckedChanged += new System.EventHandler(this.cbStillgelegteAnzeigen_CheckedChanged);
			//
			// ucUnterTypVon
			//
			this.ucUnterTypVon.Location = new System.Drawing.Point(472, 24);
			this.ucUnterTypVon.Name = "ucUnterTypVon";
			this.ucUnterTypVon.Protected = false;
			this.ucUnterTypVon.Size = new System.Drawing.Size(290, 24);
			this.ucUnterTypVon.TabIndex = 9;
			this.ucUnterTypVon.AuswahlGeändert += new System.EventHandler(this.ucUnterTypVon_AuswahlGeändert);
			//
			// tbNummerBis
			//
			this.tbNummerBis.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummerBis.Location = new System.Drawing.Point(648, 56);
			this.tbNummerBis.Name = "tbNummerBis";
			this.tbNummerBis.Size = new System.Drawing.Size(112, 21);
			this.tbNummerBis.TabIndex = 8;
			this.tbNummerBis.TextChanged += new System.EventHandler(this.tbNummerBis_TextChanged);
			//
			// tbNummerVon
			//
			this.tbNummerVon.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummerVon.Location = new System.Drawing.Point(472, 56);
			this.tbNummerVon.Name = "tbNummerVon";
			this.tbNummerVon.Size = new System.Drawing.Size(112, 21);
			this.tbNummerVon.TabIndex = 7;
			this.tbNummerVon.TextChanged += new System.EventHandler(this.tbNummerVon_TextChanged);
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(600, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(45, 15);
			this.label2.TabIndex = 6;
			this.label2.Text = "Nr. bis:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(408, 60);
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
			this.labelTyp.Size = new System.Drawing.Size(52, 15);
			this.labelTyp.TabIndex = 4;
			this.labelTyp.Text = "Untertyp";
			this.labelTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// buErweitern
			//
			this.buErweitern.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buErweitern.ImageIndex = 0;
			this.buErweitern.Location = new System.Drawing.Point(280, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(96, 21);
			this.buErweitern.TabIndex = 2;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			//
			// cobSuchArt
			//
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(280, 24);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
			this.cobSuchArt.TabIndex = 1;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged_1);
			//
			// tbSuche
			//
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 24);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(184, 21);
			this.tbSuche.TabIndex = 0;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged_1);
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
			this.groupBox1.Controls.Add(this.lvWerkzeuge);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 112);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(808, 504);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Werkzeuge";
			//
			// lvWerkzeuge
			//
			this.lvWerkzeuge.AllowColumnReorder = true;
			this.lvWerkzeuge.BackColor = System.Drawing.SystemColors.Window;
			this.lvWerkzeuge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.chNr,
																						  this.chBezeichnung,
																						  this.chMatchCode,
																						  this.chStatus,
																						  this.chUntertyp});
			this.lvWerkzeuge.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvWerkzeuge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvWerkzeuge.FullRowSelect = true;
			this.lvWerkzeuge.GridLines = true;
			this.lvWerkzeuge.HideSelection = false;
			this.lvWerkzeuge.Location = new System.Drawing.Point(3, 17);
			this.lvWerkzeuge.MultiSelect = true;
			this.lvWerkzeuge.Name = "lvWerkzeuge";
			this.lvWerkzeuge.Protected = false;
			this.lvWerkzeuge.Size = new System.Drawing.Size(802, 484);
			this.lvWerkzeuge.TabIndex = 1;
			this.lvWerkzeuge.UseCompatibleStateImageBehavior = false;
			this.lvWerkzeuge.View = System.Windows.Forms.View.Details;
			//
			// ColumnHeader
			//
			this.chNr.Text = "Nr.:";
			this.chNr.Width = 80;
			//
			// ColumnHeader
			//
			this.chBezeichnung.Text = Bezeichnung;
			this.chBezeichnung.Width = 190;
			//
			// ColumnHeader
			//
			this.chMatchCode.Text = MatchCode;
			this.chMatchCode.Width = 75;
			//
			// ColumnHeader
			//
			this.chStatus.Text = "Status";
			this.chStatus.Width = 50;
			//
			// ColumnHeader
			//
			this.chUntertyp.Text = "Untertyp";

			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Name = "WerkzeugeSuchPanel";
			this.Size = new System.Drawing.Size(808, 616);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		public WerkzeugeSuchPanel()
		{
			InitializeComponent();

			//Combobox Suche füllen
			this.cobSuchArt.Items.Add(AlleFelder);
			this.cobSuchArt.Items.Add(Bezeichnung);
			this.cobSuchArt.Items.Add(MatchCode);
			this.cobSuchArt.Items.Add(Nummer);
			this.cobSuchArt.Items.Add(Typ);
			// Selecting the first entry raises SelectedIndexChanged. That handler searches only if
			// this.user is already set, and it is assigned two lines below.
			this.cobSuchArt.SelectedIndex = 0;

			this.lvWerkzeuge.SetColumnTypes(new FenvitoColumnTypes[] {
				FenvitoColumnTypes.AlphaNumerisch,
				FenvitoColumnTypes.AlphaNumerisch,
				FenvitoColumnTypes.AlphaNumerisch, 
				FenvitoColumnTypes.AlphaNumerisch,
				FenvitoColumnTypes.AlphaNumerisch
			});		
			this.User = User.Current;
			this.user = User.Current;
			//Combobox Unterypen befüllen
			this.ucUnterTypVon.StrukturTyp = WindowsControlLibrary.Strukturen.StrukturTyp.WerkzeugTyp;
			this.ucUnterTypVon.User = User.Current;

			//Textbox Nummer von und bis füllen
			tbNummerBis.Text = "";
			tbNummerVon.Text = "";
		}

		/// <summary>
		/// Changing tbSuche raises TextChanged, which runs a new search. A null argument clears the
		/// field.
		/// </summary>
		public void VorauswahlSetzen(string nummer)
		{
			if(nummer != null)
			{
				this.tbSuche.Text = nummer;
			}
			else
			{
				this.tbSuche.Text = string.Empty;
			}
		}

		/// <summary>
		/// Both accessors ignore any stored or passed value and use User.Current. Every get also
		/// refreshes this.user and dbConn. The setter updates dbConn only when a current user
		/// exists.
		/// </summary>
		public override Benutzerverwaltung.User User
		{
			get  
			{ 
				this.user = User.Current; 
				this.dbConn = User.Current.Datenbankverbindung; 
				return User.Current;			
			}
			set 
			{
				base.User = User.Current;				
				this.user = User.Current;
				if(User.Current != null)
					this.dbConn = User.Current.Datenbankverbindung; 
			}
		}

		public override void SuchfeldFokussieren()
		{
			this.tbSuche.Focus(); 
			this.tbSuche.Select(); 
		}

		/// <summary>
		/// Moves focus into the list and selects the first row. An empty list is left untouched.
		/// </summary>
		public override void Listenwechsel()
		{
			if (this.ActiveListView.Items.Count>0)
			{
				this.ActiveListView.Focus();
				this.ActiveListView.Items[0].Selected = true;
			}  					  
		}

		public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get 
			{
				return lvWerkzeuge;
			}
		}

		private void AbfrageBeginnen(string search, string Art) 
		{
			this.query = "";
			
			// rt joins the header's type and rt2 the tool's own subtype, both used by the filters
			// later. The text ends with WHERE, so a condition must always follow.
			string SSQL = "select wz.WerkzeugID,h.aNummer,h.aBezeichnung as WerkzeugeBezeichnung,h.aMatchCode,rt.StrukturTypID,rt2.aBezeichnung as UnterTypBezeichnung,rs.RessourcenDetailID,h.eStatus as WerkzeugeStatus " +
						"FROM Werkzeug wz " +
						"LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = wz.RessourcenHeaderID " +
						"LEFT JOIN RessourcenDetailDatensatz rs ON wz.DetailID = rs.RessourcenDetailID " +
						"LEFT JOIN StrukturTyp rt ON h.TypID = rt.StrukturTypID " +
						"LEFT JOIN StrukturTyp rt2 ON wz.UnterTypID = rt2.StrukturTypID " +
						"WHERE ";

			// With the decommission column, the checkbox selects either tools decommissioned on or
			// before the database date, or tools with no date or a later one. Without it, 1=1
			// keeps the following AND valid.
			if(Werkzeug.HatDateStillgelegt)
			{
				if(this.cbStillgelegteAnzeigen.Checked)
					SSQL += "wz.datestillgelegt<=" + DbTools.DateToDBValue(User.Current.Datenbankverbindung.GetDate());
				else
					SSQL += "(wz.datestillgelegt IS NULL OR wz.datestillgelegt>" + DbTools.DateToDBValue(User.Current.Datenbankverbindung.GetDate()) + ")";
			}
			else
			{
				SSQL += "1=1";
			}

			SSQL += " AND h.TypID = 2 AND ";

			// An empty term is replaced by "*" before it reaches SucheToolkit.GetSuchString.
			if(search == "")
				search = "*";

			switch(Art)
			{
				// Each case builds the condition over its listed columns and sorts the list by the
				// number column.
				case AlleFelder:
					this.query += SucheToolkit.GetSuchString(new string[] {"h.aMatchCode", "h.aBezeichnung", "h.aNummer", "rt.aBezeichnung"}, search);
					lvWerkzeuge.SortBy(chNr.Index,true);
					break;

				case Bezeichnung:
					this.query += SucheToolkit.GetSuchString(new string[] {"h.aBezeichnung"}, search);
					lvWerkzeuge.SortBy(chNr.Index,true);
					break;

				case MatchCode:
					this.query += SucheToolkit.GetSuchString(new string[] {"h.aMatchCode"}, search);
					lvWerkzeuge.SortBy(chNr.Index,true);
					break;

				case Nummer:
					this.query += SucheToolkit.GetSuchString(new string[] {"h.aNummer"}, search);
					lvWerkzeuge.SortBy(chNr.Index,true);
					break;

				case Typ:
					this.query += SucheToolkit.GetSuchString(new string[] {"rt.aBezeichnung"}, search);
					lvWerkzeuge.SortBy(chNr.Index,true);
					break;
      
			}

			// Must run after the switch, because it appends to the query string the switch just
			// built.
			ErweiterungAbfragen();  
   
			lvWerkzeuge.Items.Clear();

			using (IDataReaderEx reader = dbConn.getResultReaderEx(SSQL + query))
			{
				ListViewItem item;
				while (reader.Read())
				{
					// The item starts with one empty subitem per column, so each field can be
					// placed by its column index. The status text stays empty when
					// RessourcenStatus.GetByID finds no entry. Tag keeps the WerkzeugID for the
					// selected row.
					item = new ListViewItem(new string[lvWerkzeuge.Columns.Count]);
					item.SubItems[chNr.Index].Text = reader.GetString("aNummer");
					item.SubItems[chMatchCode.Index].Text = reader.GetString("aMatchCode");
					item.SubItems[chBezeichnung.Index].Text = reader.GetString("WerkzeugeBezeichnung");
					item.SubItems[chUntertyp.Index].Text = reader.GetString("UnterTypBezeichnung");
					if(RessourcenStatus.GetByID(reader.GetInt32("WerkzeugeStatus")) != null)
						item.SubItems[chStatus.Index].Text = RessourcenStatus.GetByID(reader.GetInt32("WerkzeugeStatus")).Bezeichnung;
					item.Tag = reader.GetInt32("WerkzeugID");
					lvWerkzeuge.Items.AddOptimiert(item);
				}
				// Rows added with AddOptimiert are displayed together here. The label then shows
				// the total row count.
				lvWerkzeuge.Items.ShowAddedListViewItems();
				lbDatensätze.Text = lvWerkzeuge.Items.Count.ToString();
			}
		}		
    
		/// <summary>
		/// Only acts in extended mode. The subtype filter keeps a row if either the header type rt
		/// or the subtype rt2 lies inside the selected structure's range with the same root. For
		/// example, Left 4 and Right 9 accept lft 5 and rgt 6. The number bounds compare aNummer as
		/// text, with single quotes doubled.
		/// </summary>
		public void ErweiterungAbfragen()
		{
			//Wenn die erweiterte Suche aktiv ist
			if (Extended)
			{
				if (ucUnterTypVon.StrukturIstAusgewählt)
				{	
					query = query + 
						" and ((rt.lft >= '" + 
						ucUnterTypVon.Struktur.Left + 
						"' and rt.rgt <= '" + 
						ucUnterTypVon.Struktur.Right + 
						"' and rt.root ='" + 
						ucUnterTypVon.Struktur.Root + 
						"') or (rt2.lft >= '" + 
						ucUnterTypVon.Struktur.Left + 
						"' and rt2.rgt <= '" + 
						ucUnterTypVon.Struktur.Right + 
						"' and rt2.root ='" + 
						ucUnterTypVon.Struktur.Root + 
						"'))";
				}

				//Wenn Nummer von gefüllt wurde
				if (tbNummerVon.Text != "")
				{
					query = query + " and h.aNummer >= '" + tbNummerVon.Text.Replace("'", "''") + "'";
				}

				//Wenn Nummer bis gefüllt wurde
				if (tbNummerBis.Text != "")
				{
					query = query + " and h.aNummer <= '" + tbNummerBis.Text.Replace("'", "''") + "'";
				}
			}	
		}
		
		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		/// <summary>
		/// Passes the button to the base class, which handles switching to extended mode.
		/// </summary>
		public override void Erweitern()
		{
			base.OnErweitern(buErweitern);
		}

		/// <summary>
		/// Reads the current combo text as the search field, so the field and term always come from
		/// the controls.
		/// </summary>
		private void tbSuche_TextChanged_1(object sender, System.EventArgs e)
		{
			if (this.user != null)
				this.AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
		}

		private void cobSuchArt_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			this.SucheBeginnen();
		}

		/// <summary>
		/// Does nothing until a user has been assigned, which also keeps searches from running
		/// during construction.
		/// </summary>
		public override void SucheBeginnen()
		{
			if(this.user != null)
				this.AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
		}
		
		/// <summary>
		/// A subtype change re-runs the full search so the extended filter takes effect at once.
		/// </summary>
		private void ucUnterTypVon_AuswahlGeändert(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void tbNummerVon_TextChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void tbNummerBis_TextChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		/// <summary>
		/// Toggling the checkbox changes the decommission condition, so the list is rebuilt.
		/// </summary>
		private void cbStillgelegteAnzeigen_CheckedChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}
	}
}
