/*
 * A search panel that lists warehouses (LagerOrt) in lvLager, filtered by a search text and a
 * chosen field. Typing starts a delay timer, and changing the field combo or the archive checkbox
 * searches at once; all of these end in SucheBeginnen. Choosing the storage-place field first
 * looks up places by exact number in GetLagerplatzInfo. That lookup stores the matching warehouse
 * IDs in loIDs and sets lagerplatzsuche and eindeutigesuche, which the following list query then
 * reads. Rows can also be narrowed to the warehouses of an assigned article, and the helper
 * warehouse is hidden depending on ZulässigeLagerTypen.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Artikel.Lagerverwaltung
{
	public class LagerSuchPanel : SuchPanel
	{
		/// <summary>
		/// When this list is empty (the default) or holds only LagerTyp.Normal, the warehouse of
		/// hilfslagerplatz is hidden from the results. Null or any other content shows it.
		/// </summary>
		public List<LagerTyp> ZulässigeLagerTypen = new List<LagerTyp>();
		Artikelstamm.Artikel artikel;
		public LagerPlatz Standardlagerplatz;
		public bool Artikellagersuche = true;
		/// <summary>
		/// Default place of the Lieferantenkonsignationslager type. Its warehouse ID is excluded
		/// from the place lookup and drives the hiding and translation of that warehouse's row.
		/// </summary>
		LagerPlatz hilfslagerplatz;

		/// <summary>
		/// Holds a SQL list such as "(3,7)" built by GetLagerplatzInfo and appended to the list
		/// query as an IN filter.
		/// </summary>
		StringBuilder loIDs = new StringBuilder();
		public List<int> lbIDs = new List<int>();
		public List<int> lpIDs = new List<int>();
		public int lpID = -1;
		public bool lagerplatzsuche;
		public bool eindeutigesuche;
		int selectTag;

		/// <summary>
		/// These translated captions are both the combo items and the values compared in
		/// SucheBeginnen, so branch selection depends on the exact same strings.
		/// </summary>
		string AlleFelder = Sprachtools.Translate("Alle Felder");
		string Bearbeiter = Sprachtools.Translate("Bearbeiter");
		string Bezeichnung = Sprachtools.Translate("Bezeichnung");
		string Nummer = Sprachtools.Translate("Nummer");
		string Lagerplatz = Sprachtools.Translate("Lagerplatz");


		/// <summary>
		/// Without a current user the constructor returns early, leaving the combo empty and
		/// hilfslagerplatz null.
		/// </summary>
		public LagerSuchPanel()
		{
			InitializeComponent();
			User usr = User.Current;
			if (usr == null)
				return;
			hilfslagerplatz = LagerManager.Get_LagerDefaultPlatz(LagerTyp.Lieferantenkonsignationslager);
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Nummer);
			cobSuchFelder.Items.Add(Bezeichnung);
			cobSuchFelder.Items.Add(Bearbeiter);
			cobSuchFelder.Items.Add(Lagerplatz);
			cobSuchFelder.Text = AlleFelder;
			lvLager.Load_CustomSortColumn(usr.Datenbankverbindung);
			lvBereiche.Load_CustomSortColumn(usr.Datenbankverbindung);
		}

		
		/// <summary>
		/// Returns the warehouse list while its group box is activated, otherwise the areas list.
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get
			{
				if (LagerGroupBox.Activated)
					return LagerListView;
				return BereicheListView;
			}
		}

		public ZephirListView BereicheListView
		{
			get
			{
				return lvBereiche;
			}
		}

		public ZephirListView LagerListView
		{
			get
			{
				return lvLager;
			}
		}


		public Artikelstamm.Artikel Artikel
		{
			get { return artikel; }
			set { artikel = value; }
		}


		int displayMax = 5000;

		/// <summary>
		/// Die maximal anzuzeigenden Datensätze
		/// </summary>
		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		public CheckBox cbArchiveinbeziehen
		{
			get { return cbArchivEinbeziehen; }
		}

		/// <summary>
		/// Gibt das Ergebnis der Suche an den Kunden weiter
		/// </summary>
		public void DisplayResultStatus(int Count)
		{
			// Count is the total number of matches, not the number displayed, so 6000 matches with
			// DisplayMax 5000 report both numbers.
			if (Count > DisplayMax)
			{
				tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", Count, DisplayMax);
				return;
			}
			if (Count == 0)
			{
				tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
				return;
			}
			tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", Count);
		}

		/// <summary>
		/// Toggles focus: moves to the warehouse list unless it already has focus, in which case it
		/// moves to the areas list.
		/// </summary>
		public override void Listenwechsel()
		{
			if (!LagerListView.Focused)
				LagerListView.Focus();
			else
				BereicheListView.Focus();
		}

        public override void SucheBeginnen()
        {
            // A storage-place search needs the ID lookup first, which then runs the list query
            // itself.
            if (cobSuchFelder.Text == Lagerplatz)
            {
                GetLagerplatzInfo(tbSuchText.Text, cbArchivEinbeziehen.Checked);
                return;
            }
            else
            {
                // Resetting both flags keeps an earlier place lookup from auto-selecting or
                // filtering this search.
                eindeutigesuche = false;
                lagerplatzsuche = false;
            }
            SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text, cbArchivEinbeziehen.Checked);
        }

        private void GetLagerplatzInfo(string lagerplatznummer, bool archiviert)
        {
            // With no text (or no connection) this falls back to an all-fields search.
            if (dbConn == null || string.IsNullOrEmpty(lagerplatznummer))
            {
                SucheBeginnen(tbSuchText.Text, AlleFelder, cbArchivEinbeziehen.Checked);
                return;
            }
            // Matches the place number exactly, skips default places and areas and the helper
            // warehouse, and skips archived place, area and warehouse unless archived is
            // requested.
            using (DataReaderEx r = dbConn.getResultReaderEx("SELECT p.LagerortID,p.LagerbereichID,p.LagerplatzID  FROM lagerplatz p LEFT JOIN lagerbereich b ON p.LagerbereichID=b.LagerbereichID " +
                "LEFT JOIN lagerort o ON o.LagerortID=p.LagerortID WHERE p.Nummer = @Nummer" + (archiviert ? "" : " AND p.bArchiv=0  AND b.bArchiv=0  AND o.barchiv=0 ") +
                " AND p.bDefault=0 AND b.bDefault=0 AND o.LagerortID!=" + hilfslagerplatz.Lager.ID.ToString(), new Parameter("@Nummer", lagerplatznummer)))
            {
                lagerplatzsuche = false;
                lpIDs.Clear();
                lbIDs.Clear();
                loIDs.Clear();
                loIDs.Append("(");
                while (r.Read())
                {
                    // Each row adds a trailing comma, and lbIDs and lpIDs grow in step, one entry
                    // per matching row.
                    loIDs.Append(r.GetInt32("LagerortID").ToString() + ",");
                    lbIDs.Add(r.GetInt32("LagerbereichID"));
                    lpIDs.Add(r.GetInt32("LagerplatzID"));
                    lagerplatzsuche = true;
                }
                if (lagerplatzsuche)
                {
                    // Drops the last comma: "(3,7," becomes "(3,7)".
                    loIDs.Remove(loIDs.Length - 1, 1);
                    loIDs.Append(")");
                    // Auto-selection later is wanted only when exactly one place matched.
                    eindeutigesuche = r.Rows == 1;
                    // Called with the Lagerplatz field, so the WHERE falls to " 1=1 " and only the
                    // IN filter on loIDs restricts the warehouses, not the search text.
                    SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text, cbArchivEinbeziehen.Checked);
                }
                else
                {
                    // No matching place empties only the warehouse list and reports zero results.
                    lvLager.Items.Clear();
                    DisplayResultStatus(0);
                }
            }
        }

        private void SucheBeginnen(string Search, string Location, bool Archiv)
        {
            if (dbConn == null)
                return;
            string sql = " FROM LagerOrt l LEFT JOIN Personal p ON l.PersIDSachbearbeiter=p.PersID LEFT JOIN Anschrift a ON l.AnschriftID=a.AnschriftID WHERE ";
            if (Location == AlleFelder)
            {
                sql += SucheToolkit.GetSuchString(new string[] { "l.aNummer", "l.aBez", "p.aVName", "p.aName" }, Search);
            }
            else if (Location == Bezeichnung)
            {
                sql += SucheToolkit.GetSuchString(new string[] { "l.aBez" }, Search);
            }
            else if (Location == Nummer)
            {
                sql += SucheToolkit.GetSuchString(new string[] { "l.aNummer" }, Search);
            }
            else if (Location == Bearbeiter)
            {
                sql += SucheToolkit.GetSuchString(new string[] { "p.aVName", "p.aName" }, Search);
            }
            else
            {
                sql += " 1=1 ";
            }            
            if (!cbArchivEinbeziehen.Checked)
                sql += " AND bArchiv = 0 ";

            // The ID filter applies only when a lookup found places and both the combo and the
            // requested field are the storage-place field. The all-fields fallback therefore never
            // uses it.
            if(lagerplatzsuche&&cobSuchFelder.Text==Lagerplatz&&Lagerplatz==Location&&!string.IsNullOrWhiteSpace(loIDs.ToString()))
            {
                sql += "AND l.LagerOrtID in " + loIDs.ToString();
            }

            lvLager.Items.Clear();
            lvBereiche.Items.Clear();

            int x = 0;
            using (IDataReaderEx r = dbConn.getResultReaderEx("Select l.LagerOrtID,l.aNummer,l.aBez,a.aOrt,p.aVName,p.aName " + sql))
            {
                while (r.Read())
                {
                    // With an article set, a warehouse is kept only if one of the article's
                    // variants is stored there or it is the warehouse of Standardlagerplatz.
                    if (this.Artikel != null && Artikellagersuche)
                    {
                        bool AuswahlArtikellager = false;
                        foreach (LagerVariante l in Artikel.LagerVarianten)
                        {
                            if (l.LagerPlatz.Lager.ID == r.GetInt32("LagerOrtID"))
                                AuswahlArtikellager = true;
                        }
                        if (Standardlagerplatz == null || Standardlagerplatz.Lager.ID != r.GetInt32("LagerOrtID"))
                        {
                            if (!AuswahlArtikellager)
                                continue;
                        }
                        
                    }
                    // Example: with an empty ZulässigeLagerTypen all three tests fail for the
                    // helper warehouse's row, so it is skipped. Every other warehouse passes
                    // through the last test.
                    if (ZulässigeLagerTypen == null || (ZulässigeLagerTypen.Count != 0 && !(ZulässigeLagerTypen.Count == 1 && ZulässigeLagerTypen[0] == LagerTyp.Normal)) || r.GetInt32("LagerOrtID") != hilfslagerplatz.Lager.ID)
                    {
                        ListViewItem li = new ListViewItem(new string[lvLager.Columns.Count]);
                        li.SubItems[chLagerNummer.Index].Text = r.GetString("aNummer");
                        li.SubItems[chLagerBezeichnung.Index].Text = r.GetInt32("LagerOrtID") == hilfslagerplatz.Lager.ID ? Sprachtools.TranslateVar(r.GetString("aBez")) : r.GetString("aBez");
                        li.SubItems[chLagerOrt.Index].Text = r.GetString("aOrt");
                        li.SubItems[chLagerBearbeiter.Index].Text = Sprachtools.Translate("{0} {1}", r.GetString("aVName"), r.GetString("aName"));
                        // The tag carries the LagerOrtID so a selected item identifies its
                        // warehouse.
                        li.Tag = r.GetInt32("LagerOrtID");
                        if ((int)li.Tag == 1)
                        {
                            li.ForeColor = Color.Blue;
                        }
                        // x counts every kept row, but only the first DisplayMax are added, so the
                        // status can report the true total.
                        if (x < DisplayMax)
                            lvLager.Items.Add(li);
                        x++;
                    }
                }
            }
            DisplayResultStatus(x);
            // Rows arrive in reader order, so the list's current sort column and direction are
            // re-applied.
            lvLager.SortBy(lvLager.SortiereSpalte, lvLager.SortierungAufsteigend);
            // Selects and scrolls to the single row only after a unique place lookup. Otherwise
            // the list just gets focus.
            if (eindeutigesuche && lvLager.Items.Count == 1)
            {
                lvLager.Select();
                lvLager.Items[0].Focused = true;
                lvLager.Items[0].EnsureVisible();
                lvLager.Items[0].Selected = true;
            }
            else
                lvLager.Select();
        }

        public override void SuchfeldFokussieren()
        {
            tbSuchText.Focus();
        }


        private void cbArchivEinbeziehen_CheckedChanged(object sender, EventArgs e)
        {
            // Search errors from the checkbox are shown as a notification instead of propagating
            // out of the event.
            try
            {
                SucheBeginnen();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex.Message);
            }
        }



		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes the timer fire once per burst of typing.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			tbSearchResult.Text = "";
			// The timer is not restarted by later keystrokes. The search runs SuchIntervall
			// milliseconds after the first change of a burst, using whatever text is current then.
			if (!suchVerzögerungsTimer.Enabled)
			{
                suchVerzögerungsTimer.Interval = user.Konfig.SuchIntervall;
				suchVerzögerungsTimer.Start();
			}
		}


		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.BereicheGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvBereiche = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chLagerBereich = new System.Windows.Forms.ColumnHeader();
            this.chBemerkung = new System.Windows.Forms.ColumnHeader();
            this.splitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.LagerGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvLager = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chLagerNummer = new System.Windows.Forms.ColumnHeader();
            this.chLagerBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chLagerOrt = new System.Windows.Forms.ColumnHeader();
            this.chLagerBearbeiter = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new WindowsControlLibrary.FocusableGroupBox();
            this.cbArchivEinbeziehen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.BereicheGroupBox.SuspendLayout();
            this.LagerGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.BereicheGroupBox);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.LagerGroupBox);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 504);
            this.panel1.TabIndex = 18;
            // 
            // BereicheGroupBox
            // 
            this.BereicheGroupBox.Controls.Add(this.lvBereiche);
            this.BereicheGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BereicheGroupBox.ForeColor = System.Drawing.Color.Black;
            this.BereicheGroupBox.Location = new System.Drawing.Point(0, 351);
            this.BereicheGroupBox.Name = "BereicheGroupBox";
            this.BereicheGroupBox.Size = new System.Drawing.Size(400, 153);
            this.BereicheGroupBox.TabIndex = 3;
            this.BereicheGroupBox.TabStop = false;
            this.BereicheGroupBox.Text = "Bereiche";
            // 
            // lvBereiche
            // 
            this.lvBereiche.AllowColumnReorder = true;
            this.lvBereiche.BackColor = System.Drawing.SystemColors.Window;
            this.lvBereiche.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chLagerBereich,
            this.chBemerkung});
            this.lvBereiche.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBereiche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBereiche.FullRowSelect = true;
            this.lvBereiche.GridLines = true;
            this.lvBereiche.HideSelection = false;
            this.lvBereiche.Location = new System.Drawing.Point(3, 17);
            this.lvBereiche.Name = "lvBereiche";
            this.lvBereiche.Protected = false;
            this.lvBereiche.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvBereiche.RecoverConditions = new bool[5];
            this.lvBereiche.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvBereiche.RecoverText = "";
            this.lvBereiche.Size = new System.Drawing.Size(394, 133);
            this.lvBereiche.SpalteAnpassen = true;
            this.lvBereiche.SpaltenGeschützt = new int[] {
        0,
        0,
        0};
            this.lvBereiche.TabIndex = 0;
            this.lvBereiche.UseCompatibleStateImageBehavior = false;
            this.lvBereiche.View = System.Windows.Forms.View.Details;
            // 
            // chLagerBereich
            // 
            this.chLagerBereich.Text = "Bezeichnung";
            this.chLagerBereich.Width = 140;
            // 
            // chBemerkung
            // 
            this.chBemerkung.Text = "Beschreibung";
            this.chBemerkung.Width = 200;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 336);
            this.splitter1.MinExtra = 50;
            this.splitter1.MinSize = 50;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(400, 15);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // LagerGroupBox
            // 
            this.LagerGroupBox.Controls.Add(this.lvLager);
            this.LagerGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.LagerGroupBox.ForeColor = System.Drawing.Color.Black;
            this.LagerGroupBox.Location = new System.Drawing.Point(0, 80);
            this.LagerGroupBox.Name = "LagerGroupBox";
            this.LagerGroupBox.Size = new System.Drawing.Size(400, 256);
            this.LagerGroupBox.TabIndex = 1;
            this.LagerGroupBox.TabStop = false;
            this.LagerGroupBox.Text = "Lager";
            // 
            // lvLager
            // 
            this.lvLager.AllowColumnReorder = true;
            this.lvLager.BackColor = System.Drawing.SystemColors.Window;
            this.lvLager.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLagerNummer,
            this.chLagerBezeichnung,
            this.chLagerOrt,
            this.chLagerBearbeiter});
            this.lvLager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLager.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLager.FullRowSelect = true;
            this.lvLager.GridLines = true;
            this.lvLager.HideSelection = false;
            this.lvLager.Location = new System.Drawing.Point(3, 17);
            this.lvLager.Name = "lvLager";
            this.lvLager.Protected = false;
            this.lvLager.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvLager.RecoverConditions = new bool[5];
            this.lvLager.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvLager.RecoverText = "";
            this.lvLager.Size = new System.Drawing.Size(394, 236);
            this.lvLager.SpalteAnpassen = true;
            this.lvLager.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvLager.TabIndex = 0;
            this.lvLager.UseCompatibleStateImageBehavior = false;
            this.lvLager.View = System.Windows.Forms.View.Details;
            // 
            // chLagerNummer
            // 
            this.chLagerNummer.Text = "Nr";
            // 
            // chLagerBezeichnung
            // 
            this.chLagerBezeichnung.Text = "Bezeichnung";
            this.chLagerBezeichnung.Width = 140;
            // 
            // chLagerOrt
            // 
            this.chLagerOrt.Text = "Ort";
            // 
            // chLagerBearbeiter
            // 
            this.chLagerBearbeiter.Text = "Kontakt";
            this.chLagerBearbeiter.Width = 140;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbArchivEinbeziehen);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(400, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // cbArchivEinbeziehen
            // 
            this.cbArchivEinbeziehen.AutoSize = true;
            this.cbArchivEinbeziehen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbArchivEinbeziehen.Location = new System.Drawing.Point(266, 55);
            this.cbArchivEinbeziehen.Name = "cbArchivEinbeziehen";
            this.cbArchivEinbeziehen.ProtectedHelperMessage = null;
            this.cbArchivEinbeziehen.Size = new System.Drawing.Size(128, 19);
            this.cbArchivEinbeziehen.TabIndex = 18;
            this.cbArchivEinbeziehen.Text = "Archiv einbeziehen";
            this.cbArchivEinbeziehen.UseVisualStyleBackColor = true;
            this.cbArchivEinbeziehen.CheckedChanged += new System.EventHandler(this.cbArchivEinbeziehen_CheckedChanged);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(376, 16);
            this.tbSearchResult.TabIndex = 12;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(88, 24);
            this.tbSuchText.MaxLength = 32767;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(192, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.SelectedID = 0;
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr";
            this.chNummer.Width = 40;
            // 
            // LagerSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(240, 320);
            this.Name = "LagerSuchPanel";
            this.Size = new System.Drawing.Size(400, 504);
            this.panel1.ResumeLayout(false);
            this.BereicheGroupBox.ResumeLayout(false);
            this.LagerGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		private IContainer components;
		private Panel panel1;
		private ZephirSplitter splitter1;
		private ZephirListView lvLager;
		private FocusableGroupBox groupBox1;
		private SuchergebnisLabel tbSearchResult;
		private ZephirTextBox tbSuchText;
		private ZephirLabel label1;
		private ColumnHeader chLagerNummer;
		private ColumnHeader chLagerBezeichnung;
		private ColumnHeader chLagerOrt;
		private ZephirComboBox cobSuchFelder;
		private ZephirListView lvBereiche;
		private Timer suchVerzögerungsTimer;
		/// <summary>
		/// Public, and read by ActiveListView to decide which list is active.
		/// </summary>
		public FocusableGroupBox BereicheGroupBox;
		public FocusableGroupBox LagerGroupBox;
		ColumnHeader chLagerBereich;
		ColumnHeader chLagerBearbeiter;
		ColumnHeader chBemerkung;
		
        private ColumnHeader chNummer;
        private ZephirCheckBox cbArchivEinbeziehen;
    }
}
