/*
 * Search panel whose text box and field selector rebuild a query over Transportdienste joined with
 * Anschrift on every change and fill the upper list with at most DisplayMax services. The lower
 * list shows the transport kinds of whatever service a caller passes to TransportartenAuflisten.
 * VorauswahlSetzen stores a preselected service and kind and writes text into the search box, so
 * the next list fills select the matching rows and then clear the stored values. A connection must
 * be given through DataBase first; without one every search returns at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Sql;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
namespace Logistik.Transportdienste
{
	public class TransportdienstSuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// These strings are both the combo box items and the switch labels in SucheBeginnen, so
		/// changing one changes both.
		/// </summary>
		private const string AlleFelder="Alle Felder";
		private const string MatchCode = "Matchcode";
		private const string Bezeichnung = "Bezeichnung";
		/// <summary>
		/// Preselection from VorauswahlSetzen; the next fill of the matching list reads it and then
		/// resets it to null.
		/// </summary>
		private string transportdienst = null;
		private string transportart = null;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		public WindowsControlLibrary.FocusableGroupBox SuchgroupBox;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		public WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		private System.Windows.Forms.Panel panel1;
		private ColumnHeader chCode;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chInternet;
		private ColumnHeader chTelefon;
		public WindowsControlLibrary.FocusableGroupBox TransportdiensteGroupBox;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
		public WindowsControlLibrary.FocusableGroupBox TransportartenGroupBox;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvTransportarten;
		private ColumnHeader chMatchCode;
		private ColumnHeader chTransportart;
		private ColumnHeader chGewicht;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvTransportdienste;

		/// <summary>
		/// Focus goes to the services list unless the services group box has focus, in which case
		/// it goes to the kinds list.
		/// </summary>
		public override void Listenwechsel()
		{
			if (!TransportdiensteGroupBox.Focused)
			{
				TransportdiensteListView.Focus();
			}
			else
			{
				TransportartenListView.Focus();
			}
		}

		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				// The kinds list counts as active only while its group box is Activated; otherwise
				// the services list is returned.
				if(TransportartenGroupBox.Activated)
				{
					return TransportartenListView;
				}
				return TransportdiensteListView;
			}
		}

		/// <summary>
		/// Used both as the SQL LIMIT and as the threshold for the too-many-records message.
		/// </summary>
		private int displayMax=5000;
		public TransportdienstSuchPanel()
		{
			this.InitializeComponent();
            // Setting Text selects the first item; any search this triggers before DataBase is set
            // returns because dbConn is null.
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(MatchCode);
            cobSuchFelder.Items.Add(Bezeichnung);
            cobSuchFelder.Text = AlleFelder;
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
			ActiveControl = tbSuchText;
		}


		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			// Puts the cursor in the search box each time the panel is shown.
			if(Visible)
			{
				tbSuchText.Focus();
			}
		}

		public int DisplayMax
		{
			get{ return displayMax;}
			set{ displayMax=value;}
		}

		public DatabaseLibrary.DB_Connection DataBase
		{
			set{dbConn=value;}
		}

		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView TransportdiensteListView
		{
			get
			{
				return lvTransportdienste;
			}
		}

		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView TransportartenListView
		{
			get
			{
				return lvTransportarten;
			}
		}
		public override void SucheBeginnen()
		{
			SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
		}
		/// <summary>
		/// Zeigt den Datensatz an der Stelle an, wohin der Suchtext verweist bzw. aufs erste Element
		/// </summary>
		public void VorauswahlSetzen(string transportdienst, string transportart)
		{
			// A service name wins over a kind name; with neither, the box gets the translation of
			// "*", which, if left as "*", turns into % and matches every record.
			this.transportdienst=transportdienst;
			this.transportart=transportart;
			if(transportdienst!= null && transportdienst!="")
			{
				this.tbSuchText.Focus();
				this.tbSuchText.Text=transportdienst;
			}
			else if(transportart!=null && transportart!="")
			{
				this.tbSuchText.Focus();
				this.tbSuchText.Text=transportart;
			}
			else
			{
				this.tbSuchText.Focus();
				this.tbSuchText.Text=Sprachtools.Translate("*");
			}
		}

		private void SucheBeginnen(string search, string searchLocation)
		{
			if(this.dbConn==null)
				return;
			// Backslash is escaped first so backslashes added by later steps stay single; literal
			// _ and % are escaped before * and ? become the LIKE wildcards, so "A*_1" ends as
			// "A%\_1".
			search=search.Replace("\\","\\\\");
			search=search.Replace("_","\\_");
			search=search.Replace("%","\\%");
			search=search.Replace("'","''");
			search=search.Replace("\"","\\\"");
			search=search.Replace('*','%');
			search= search.Replace('?','_');

			// ListView füllen
			lvTransportdienste.Items.Clear();
			// Both lists are cleared, so the kinds list is emptied by every new search.
			lvTransportarten.Items.Clear();
			System.Collections.IList iLstDS=null;
			string from =" FROM Transportdienste t, Anschrift a  WHERE t.glAnschriftID=a.AnschriftID ";
			// Each space-separated term adds its own AND group, so all terms must match as
			// prefixes; "DHL Ex" under Alle Felder needs both "DHL%" and "Ex%" on matchcode or
			// name. An empty search yields one empty term, i.e. LIKE '%', which matches
			// everything.
			string[] strSubstrings=search.Split(' ');
			foreach(string substr in strSubstrings)
			{
				 from+=" AND (";
				// The field-specific cases close their group and continue to the next term; Alle
				// Felder, or any text not listed, falls through to the OR clause below.
				switch(searchLocation)
				{
					case AlleFelder:
						break;
					case MatchCode:
						from+="t.aMatchCode LIKE '"+substr+"%')";
						continue;
					case Bezeichnung:
						from+="t.aBezeichnung LIKE '"+substr+"%')";
						continue;
				}
				from+=@"t.aMatchCode LIKE '"+substr+@"%' OR t.aBezeichnung "+
					@" LIKE '"+substr+@"%'";

				from+=")";
			}
			// Counted without the limit so the status line can report the full number of matches.
			int count=int.Parse(dbConn.gettext(" SELECT COUNT(DISTINCT t.glTransportdienstID) "+from));
			DisplayResultStatus(count);
			// Column order matters: 0 ID, 1 matchcode, 2 name, 3 homepage, 4 area code and phone
			// joined by a space; GROUP BY keeps one row per service.
			iLstDS = dbConn.getmore(@" SELECT glTransportdienstID, aMatchCode,"+
				@"aBezeichnung,aHomepage,CONCAT(aVorw,' ',aTel) "+from+" GROUP BY glTransportdienstID LIMIT "+DisplayMax);

            foreach (IList record in iLstDS)
            {
                ListViewItem lviListItem = new ListViewItem(record[1].ToString());
                lviListItem.SubItems.Add(record[2].ToString());
                lviListItem.SubItems.Add(record[3].ToString());
                lviListItem.SubItems.Add(record[4].ToString());

                // Tag holds the service ID as an int; a row with ID 0 is drawn blue.
                lviListItem.Tag = int.Parse(record[0].ToString());

                if ((int)lviListItem.Tag == 0)
                {
                    lviListItem.ForeColor = Color.Blue;
                }

                lvTransportdienste.Items.Add(lviListItem);

                // Case-insensitive match of the code column against the preselected service;
                // several equal codes would all be selected.
                if (String.Compare(lviListItem.SubItems[this.chCode.Index].Text, transportdienst, true) == 0)
                {
                    lviListItem.Selected = true;
                }
            }
            transportdienst = null;

		}

		private void DisplayResultStatus(int count)
		{
			// With the default limit, 6000 hits report 6000 found and 5000 shown.
			if(count > DisplayMax)
			{
				tbSearchResult.Text= Sprachtools.Translate("Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.",this.DisplayMax);
			}
			else if(count==0)
			{
				tbSearchResult.Text= Sprachtools.Translate("Keine Datensätze gefunden.");
			}
			else
			{
				tbSearchResult.Text= Sprachtools.Translate("Datensätze: {0}",count);
			}
		}

		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			// Runs both queries on every keystroke; the status text is cleared first.
			tbSearchResult.Text=Sprachtools.Translate("");
			SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
		}

		public void TransportartenAuflisten(Transportdienst aktTransportdienst)
		{
			lvTransportarten.Items.Clear();
			foreach(Transportart transportart in aktTransportdienst.Transportarten)
			{
				// Each item starts with one empty subitem per column, so texts can be set by
				// column index whatever the column order.
				ListViewItem listItem=new ListViewItem(new String[lvTransportarten.Columns.Count]);
				listItem.SubItems[chBezeichnung.Index].Text=transportart.Bezeichnung;
				listItem.SubItems[chMatchCode.Index].Text=transportart.MatchCode;
				listItem.SubItems[chGewicht.Index].Text=transportart.Gewicht.ToString();
				lvTransportarten.Items.Add(listItem);
				listItem.Tag=transportart;
				// Exact, case-sensitive comparison with the preselected kind, unlike the service
				// match in SucheBeginnen.
				if(transportart.Bezeichnung==this.transportart)
				{
					listItem.Selected=true;
				}

			}
			// The kind preselection is used once, then cleared before SelectNextItem runs.
			this.transportart=null;
			lvTransportarten.SelectNextItem();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when called from Dispose; the base class
			// handles the rest.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.TransportdiensteGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvTransportdienste = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chCode = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chInternet = new System.Windows.Forms.ColumnHeader();
			this.chTelefon = new System.Windows.Forms.ColumnHeader();
			this.SuchgroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.TransportartenGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvTransportarten = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chMatchCode = new System.Windows.Forms.ColumnHeader();
			this.chTransportart = new System.Windows.Forms.ColumnHeader();
			this.chGewicht = new System.Windows.Forms.ColumnHeader();
			this.TransportdiensteGroupBox.SuspendLayout();
			this.SuchgroupBox.SuspendLayout();
			this.panel1.SuspendLayout();
			this.TransportartenGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// TransportdiensteGroupBox
			// 
			this.TransportdiensteGroupBox.Controls.Add(this.lvTransportdienste);
			this.TransportdiensteGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TransportdiensteGroupBox.ForeColor = System.Drawing.Color.Black;
			this.TransportdiensteGroupBox.Location = new System.Drawing.Point(0, 80);
			this.TransportdiensteGroupBox.Name = "TransportdiensteGroupBox";
			this.TransportdiensteGroupBox.Size = new System.Drawing.Size(336, 232);
			this.TransportdiensteGroupBox.TabIndex = 1;
			this.TransportdiensteGroupBox.TabStop = false;
			this.TransportdiensteGroupBox.Text = "Transportdienste";
			// 
			// lvTransportdienste
			// 
			this.lvTransportdienste.AllowColumnReorder = true;
			this.lvTransportdienste.BackColor = System.Drawing.SystemColors.Window;
			this.lvTransportdienste.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chCode,
            this.chBezeichnung,
            this.chInternet,
            this.chTelefon});
			this.lvTransportdienste.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvTransportdienste.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvTransportdienste.FullRowSelect = true;
			this.lvTransportdienste.GridLines = true;
			this.lvTransportdienste.HideSelection = false;
            this.lvTransportdienste.Location = new System.Drawing.Point(3, 17);
			this.lvTransportdienste.Name = "lvTransportdienste";
            this.lvTransportdienste.Protected=false;
			this.lvTransportdienste.Size = new System.Drawing.Size(330, 212);
			this.lvTransportdienste.TabIndex = 0;
			this.lvTransportdienste.UseCompatibleStateImageBehavior = false;
			this.lvTransportdienste.View = System.Windows.Forms.View.Details;
			// 
			// chCode
			// 
			this.chCode.Text = "Code";
			this.chCode.Width = 95;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 100;
			// 
			// chInternet
			// 
			this.chInternet.Text = "Internet";
			this.chInternet.Width = 100;
			// 
			// chTelefon
			// 
			this.chTelefon.Text = "Telefon";
			this.chTelefon.Width = 95;
			// 
			// SuchgroupBox
			// 
			this.SuchgroupBox.Controls.Add(this.tbSuchText);
			this.SuchgroupBox.Controls.Add(this.label1);
			this.SuchgroupBox.Controls.Add(this.cobSuchFelder);
			this.SuchgroupBox.Controls.Add(this.tbSearchResult);
			this.SuchgroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.SuchgroupBox.Location = new System.Drawing.Point(0, 0);
			this.SuchgroupBox.Name = "SuchgroupBox";
			this.SuchgroupBox.Size = new System.Drawing.Size(336, 80);
			this.SuchgroupBox.TabIndex = 0;
			this.SuchgroupBox.TabStop = false;
			this.SuchgroupBox.Text = "Suche";
			// 
			// tbSuchText
			// 
			this.tbSuchText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(88, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(128, 21);
			this.tbSuchText.TabIndex = 1;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.ItemHeight = 15;
			this.cobSuchFelder.Location = new System.Drawing.Point(224, 25);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 2;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 60);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(320, 16);
			this.tbSearchResult.TabIndex = 3;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.TransportdiensteGroupBox);
			this.panel1.Controls.Add(this.SuchgroupBox);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(336, 312);
			this.panel1.TabIndex = 18;
			// 
			// zephirSplitter1
			// 
			this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.zephirSplitter1.Location = new System.Drawing.Point(0, 312);
			this.zephirSplitter1.MinExtra = 50;
			this.zephirSplitter1.MinSize = 50;
			this.zephirSplitter1.Name = "zephirSplitter1";
			this.zephirSplitter1.Size = new System.Drawing.Size(336, 24);
			this.zephirSplitter1.TabIndex = 0;
			this.zephirSplitter1.TabStop = false;
			// 
			// TransportartenGroupBox
			// 
			this.TransportartenGroupBox.Controls.Add(this.lvTransportarten);
			this.TransportartenGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TransportartenGroupBox.ForeColor = System.Drawing.Color.Black;
			this.TransportartenGroupBox.Location = new System.Drawing.Point(0, 336);
			this.TransportartenGroupBox.Name = "TransportartenGroupBox";
			this.TransportartenGroupBox.Size = new System.Drawing.Size(336, 112);
			this.TransportartenGroupBox.TabIndex = 1;
			this.TransportartenGroupBox.TabStop = false;
			this.TransportartenGroupBox.Text = "Transportarten";
			// 
			// lvTransportarten
			// 
			this.lvTransportarten.AllowColumnReorder = true;
			this.lvTransportarten.BackColor = System.Drawing.SystemColors.Window;
			this.lvTransportarten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMatchCode,
            this.chTransportart,
            this.chGewicht});
			this.lvTransportarten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvTransportarten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvTransportarten.FullRowSelect = true;
			this.lvTransportarten.GridLines = true;
			this.lvTransportarten.HideSelection = false;
            this.lvTransportarten.Location = new System.Drawing.Point(3, 17);
			this.lvTransportarten.Name = "lvTransportarten";
            this.lvTransportarten.Protected=false;
			this.lvTransportarten.Size = new System.Drawing.Size(330, 92);
			this.lvTransportarten.TabIndex = 0;
			this.lvTransportarten.UseCompatibleStateImageBehavior = false;
			this.lvTransportarten.View = System.Windows.Forms.View.Details;
			// 
			// chMatchCode
			// 
			this.chMatchCode.Text = "Code";
			this.chMatchCode.Width = 95;
			// 
			// chTransportart
			// 
			this.chTransportart.Text = "Bezeichnung";
			this.chTransportart.Width = 115;
			// 
			// chGewicht
			// 
			this.chGewicht.Text = "Maximalgewicht";
			this.chGewicht.Width = 111;
			// 
			// TransportdienstSuchPanel
			// 
			this.Controls.Add(this.TransportartenGroupBox);
			this.Controls.Add(this.zephirSplitter1);
			this.Controls.Add(this.panel1);
			this.Name = "TransportdienstSuchPanel";
			this.Size = new System.Drawing.Size(336, 448);
			this.TransportdiensteGroupBox.ResumeLayout(false);
			this.SuchgroupBox.ResumeLayout(false);
			this.SuchgroupBox.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.TransportartenGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
