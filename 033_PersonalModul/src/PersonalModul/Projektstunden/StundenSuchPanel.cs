/*
 * Shows a read-only list of recorded project hours, filtered by a date range and two checkboxes.
 * The constructor hides the editing toolbar buttons, takes the current user's database connection
 * and runs a first search. StarteSuchen builds a SQL statement from the stored start and end
 * dates, an optional AND condition and an optional HAVING condition, then passes it to the virtual
 * list view, whose QueryItem handler fills each row. The stored dates change only on refresh
 * (button or F5). Toggling a checkbox searches again with the dates already stored.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace PersonalModul.Projektstunden
{
	/// <summary>
	/// Übersicht der erfassten Projektstunden.
	/// </summary>
	public class StundenSuchPanel : ZephirBaseForm2
	{

		#region Main

		/// <summary>
		/// Date bounds used by the query. They are copied from the pickers only on refresh, so both
		/// stay null until the first refresh.
		/// </summary>
		private ZephirDate start;
		private ZephirDate end;

		#endregion

		#region Konstruktoren / Destruktoren / Deklarationen
		public StundenSuchPanel() : base(CallaTia.LizenzTyp.All, "60")
		{
			InitializeComponent();
			InitZephirBaseClass(null, null, false);


			// Without a current user the constructor stops here, before the connection is taken
			// and before the first search runs.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;

			dpVon.ZephirValue = null;
			dpBis.ZephirValue = null;

			tsNeu.Enabled = false;
			tsNeu.Visible = false;
			tsLöschen.Enabled = false;
			tsLöschen.Visible = false ;
			tsSpeichern.Enabled = false ;
			tsSpeichern.Visible = false ;
			tsVerwerfen.Enabled = false ;
			tsVerwerfen.Visible = false ;
			tsBearbeiten.Enabled = false ;
			tsBearbeiten.Visible = false ;
			tsRefresh.Visible = true ;
			tsDrucken.Visible = false ;
			dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
			// At this point start and end are still null and neither checkbox is set in the
			// designer. The date condition therefore becomes 1=1 and no further filter is added.
			StarteSuchen( );
			UpdateToolTip(tsRefresh,"F5");
					

		}
		#endregion
		#region Properties
		protected override IDatensatz Datensatz => null;

		#endregion

		#region Methoden

		public void StarteSuchen()
		{

			if (dbConn == null) return;

			// The statement ends in WHERE, so every branch below must append a condition. The 1=1
			// fallback keeps the SQL valid and lets " AND " follow. 'aktive' is a SELECT alias,
			// not a table column, which is why it is filtered with HAVING further down.
			string s = @" SELECT 
				s.ProjektstundenID, 
				s.aBemerkungen AS bemerkung , 
				s.dateDatum, 
				s.bBerechnet,
				s.fpStunden ,
				p.aName, 
				j.aBezeichnung , 
				j.Nummer,
				j.dateStart,
				j.dateAbschluss ,
				j.dateStart < CAST(CURRENT_DATE() AS DATE) && j.dateAbschluss < CAST(CURRENT_DATE() AS DATE) AS 'aktive' 
			FROM 
				projektstunden s
			LEFT JOIN 
				projektressourcen r 
			ON 
			s.ProjektRessourcenID = r.ProjektRessourcenID
			LEFT JOIN 
				personal p 
			ON 
				r.PersID = p.PersID
			LEFT JOIN 
				projekte j 
			ON 
				r.ProjektID = j.ProjektID  
			WHERE";

			

			// This compares the current picker values, not the stored start and end fields. On a
			// reversed range a message is shown and the list is left as it was.
			if (dpVon.ZephirValue > dpBis.ZephirValue)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie einen richtigen Datumsbereich an"));
				return;
			}

            // With both bounds set, BETWEEN includes both ends. For example, a range of 1 to 31
            // March keeps rows dated on the 1st and on the 31st.
            if (start != null && end != null) 
            {
                string stringStart = DbTools.DateTimeToDBValueApostr(start.Date);
                string EndString = DbTools.DateTimeToDBValueApostr(end.Date);
                s += "  s.dateDatum BETWEEN " + stringStart + " AND " + EndString;

            }
			else if(start != null)
			{
                s += " s.dateDatum >= " + DbTools.DateTimeToDBValueApostr( start.Date);
            }
			else if(end != null)
			{
                s += " s.dateDatum <= " + DbTools.DateTimeToDBValueApostr( end.Date);
            }
			else
			{
				s += " 1=1 ";
			}

			if (cbBerechnet.Checked)
			{
				s += " AND ";
				s += SucheToolkit.GetSuchString(new string[] { "bBerechnet" }, "0");
			}

			// HAVING must follow the WHERE and AND parts in SQL, so it is appended last, just
			// before the statement is handed on.
			if (cbAbgeschlossen.Checked)
			{
                s += " HAVING ";
                s += SucheToolkit.GetSuchString(new string[] { "aktive" }, "0");
            }
			vlvSuche.Init(dbConn, s, "Nummer", 100);
		}

		public void SucheBeginnen()
		{
			StarteSuchen();
		}


		#endregion
		#region Ereignisbehandlungen

		protected override void UpdateButtons()
		{

		}
		private void cbAbgeschlossen_CheckedChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void cbBerechnet_CheckedChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		
		/// <summary>
		/// Only the refresh button is handled here. It copies the picker values into start and end
		/// before searching, so newly picked dates take effect only now. A LicenseException raised
		/// while refreshing is ignored. One raised by the base call is outside the try.
		/// </summary>
		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			base.OnToolstripItemClick(e);

			try
			{
				if (e.ClickedItem == tsRefresh)
				{
					start = dpVon.ZephirValue;
					end = dpBis.ZephirValue;
					SucheBeginnen();
				}
			}
			catch (CallaTia.LicenseException)
			{ }

		}


		/// <summary>
		/// F5 goes through the refresh button's click, so it follows the same path, including
		/// copying the dates. Returning true marks the key as handled.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
		if(keyData == Keys.F5)
			{
				tsRefresh.PerformClick();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);

		}

		/// <summary>
		/// Cells are set through each header's Index, so the mapping follows the designer's column
		/// order. chBerechnet and chStatus are not in the list's columns and get no text. The
		/// handler adds the item to Items itself and stores the ProjektstundenID in Tag.
		/// </summary>
		private void vlvSuche_QueryItem(ListViewItem lvi, DataRecordEx dr)
		{
			lvi.SubItems[chProjektNr.Index].Text = dr.GetNullsafeString("Nummer");
			lvi.SubItems[chProjektName.Index].Text = dr.GetNullsafeString("aBezeichnung");
			lvi.SubItems[chBemerkung.Index].Text = dr.GetNullsafeString("bemerkung");
			lvi.SubItems[chDatum.Index].Text = dr.GetDateTime("dateDatum").ToShortDateString();
			lvi.SubItems[chName.Index].Text = dr.GetNullsafeString("aName");
			lvi.SubItems[chStunden.Index].Text = dr.GetNullsafeString("fpStunden");
	
			lvi.Tag = dr.GetInt32("ProjektstundenID");
			vlvSuche.Items.Add(lvi);
		}

		#endregion
		#region ZephirBaseClass

		/// <summary>
		/// Der Windows Forms Designer benötigt diese Variable.
		/// </summary>
		private IContainer components = null;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView vlvSuche;
		private System.Windows.Forms.ColumnHeader chProjektNr;
		private System.Windows.Forms.ColumnHeader chProjektName;
		private System.Windows.Forms.ColumnHeader chBemerkung;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chStunden;
		private System.Windows.Forms.ColumnHeader chBerechnet;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dpBis;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dpVon;
		private System.Windows.Forms.CheckBox cbBerechnet;
		private System.Windows.Forms.CheckBox cbAbgeschlossen;
		private System.Windows.Forms.ColumnHeader chStatus;

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StundenSuchPanel));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbAbgeschlossen = new System.Windows.Forms.CheckBox();
            this.cbBerechnet = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dpBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dpVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.vlvSuche = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chProjektNr = new System.Windows.Forms.ColumnHeader();
            this.chProjektName = new System.Windows.Forms.ColumnHeader();
            this.chBemerkung = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chStunden = new System.Windows.Forms.ColumnHeader();
            this.chBerechnet = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(102, 526);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(180, 526);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(24, 526);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbAbgeschlossen);
            this.groupBox1.Controls.Add(this.cbBerechnet);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dpBis);
            this.groupBox1.Controls.Add(this.dpVon);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 45);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(820, 87);
            this.groupBox1.TabIndex = 48;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filter";
            // 
            // cbAbgeschlossen
            // 
            this.cbAbgeschlossen.AutoSize = true;
            this.cbAbgeschlossen.Location = new System.Drawing.Point(164, 56);
            this.cbAbgeschlossen.Name = "cbAbgeschlossen";
            this.cbAbgeschlossen.Size = new System.Drawing.Size(105, 19);
            this.cbAbgeschlossen.TabIndex = 5;
            this.cbAbgeschlossen.Text = "Aktive Projekte";
            this.cbAbgeschlossen.UseVisualStyleBackColor = true;
            this.cbAbgeschlossen.CheckedChanged += new System.EventHandler(this.cbAbgeschlossen_CheckedChanged);
            // 
            // cbBerechnet
            // 
            this.cbBerechnet.AutoSize = true;
            this.cbBerechnet.Location = new System.Drawing.Point(15, 56);
            this.cbBerechnet.Name = "cbBerechnet";
            this.cbBerechnet.Size = new System.Drawing.Size(130, 19);
            this.cbBerechnet.TabIndex = 4;
            this.cbBerechnet.Text = "nur offene Stunden";
            this.cbBerechnet.UseVisualStyleBackColor = true;
            this.cbBerechnet.CheckedChanged += new System.EventHandler(this.cbBerechnet_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(152, 21);
            this.label2.TabIndex = 3;
            this.label2.Text = "Gearbeitete Stunden von";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(258, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 21);
            this.label1.TabIndex = 2;
            this.label1.Text = "bis";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dpBis
            // 
            this.dpBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dpBis.Location = new System.Drawing.Point(299, 26);
            this.dpBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dpBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dpBis.Name = "dpBis";
            this.dpBis.Size = new System.Drawing.Size(88, 21);
            this.dpBis.TabIndex = 1;
            this.dpBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dpBis.Uhrzeitmöglich = false;
            // 
            // dpVon
            // 
            this.dpVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dpVon.Location = new System.Drawing.Point(164, 26);
            this.dpVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dpVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dpVon.Name = "dpVon";
            this.dpVon.Size = new System.Drawing.Size(88, 21);
            this.dpVon.TabIndex = 0;
            this.dpVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dpVon.Uhrzeitmöglich = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.vlvSuche);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 132);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(820, 429);
            this.groupBox2.TabIndex = 49;
            this.groupBox2.TabStop = false;
            // 
            // vlvSuche
            // 
            this.vlvSuche.BackColor = System.Drawing.SystemColors.Window;
            this.vlvSuche.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chProjektNr,
            this.chProjektName,
            this.chBemerkung,
            this.chDatum,
            this.chName,
            this.chStunden});
            this.vlvSuche.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vlvSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.vlvSuche.HideSelection = false;
            this.vlvSuche.Location = new System.Drawing.Point(3, 17);
            this.vlvSuche.Name = "vlvSuche";
            this.vlvSuche.Protected = false;
            this.vlvSuche.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.vlvSuche.RecoverConditions = new bool[5];
            this.vlvSuche.RecoverIndexes = new int[] {
        -1,
        -1};
            this.vlvSuche.RecoverText = "";
            this.vlvSuche.SekundärSortierung = null;
            this.vlvSuche.Size = new System.Drawing.Size(814, 409);
            this.vlvSuche.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.vlvSuche.SpalteAnpassen = true;
            this.vlvSuche.SpaltenGeschützt = new int[8];
            this.vlvSuche.TabIndex = 0;
            this.vlvSuche.UseCompatibleStateImageBehavior = false;
            this.vlvSuche.View = System.Windows.Forms.View.Details;
            this.vlvSuche.ZweiteSortierungZulassen = true;
            this.vlvSuche.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.vlvSuche_QueryItem);
            // 
            // chProjektNr
            // 
            this.chProjektNr.Text = "Projekt No.";
            // 
            // chProjektName
            // 
            this.chProjektName.Text = "Projektname";
            // 
            // chBemerkung
            // 
            this.chBemerkung.Text = "Bemerkung";
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            // 
            // chName
            // 
            this.chName.Text = "Name ";
            // 
            // chStunden
            // 
            this.chStunden.Text = "Stunden";
            // 
            // chBerechnet
            // 
            this.chBerechnet.Text = "Nicht berechnet";
            this.chBerechnet.Width = 113;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            // 
            // StundenSuchPanel
            // 
            this.ClientSize = new System.Drawing.Size(820, 561);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "StundenSuchPanel";
            this.Text = "Stundenauswertung";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
