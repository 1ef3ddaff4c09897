/*
 * Lets the user search stored import profiles and view the scripts of one profile in two sortable
 * list views. Typing in the search box or changing the field choice runs SucheNach, which queries
 * the profile table and replaces the profile rows. The script list is filled only through
 * SkripteAuflisten, SkriptHinzufügen and UpdateSkriptItem. Rows store their ID as an int in Tag,
 * which ProfilID, SkriptID and FindByTag read back, and the Update methods called with IsNew look
 * for a row whose Tag is 0 and give it the real ID. The field aktprofil is set by the profile
 * methods and by SkripteAuflisten and is read by UpdateSkriptItem, so one of those must run first.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using AsciiImport.Base;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Drawing;
using System.Data;

namespace AsciiImport.Dialoge
{
    /// <summary>
    /// Profilsuchpanel
    /// </summary>
    public class ImportSuchPanel : WindowsControlLibrary.SuchPanel
    {
        #region Deklarationen

        /// <summary>
        /// Der Suchmodus (Profile oder Skripte suchen)
        /// </summary>
        private ImportModus modus;
	
        public const string Profilkürzel = "&$§";

        /// <summary>
        /// Das aktuelle Profil
        /// </summary>
        private Profil aktprofil;

        private ColumnHeader chKommentar;

        /// <summary>
        /// Wert des ausgewählten Profil-Indexes
        /// </summary>
        private int selectedindex;

        private System.ComponentModel.Container components;
        private GroupBox groupBox4;
        private TextBox tbSuchbegriff;
        private Label label19;
        private Label lbErgebnis;
        private ColumnHeader chNr;
        private ColumnHeader chName;
        private ColumnHeader chDatum;
        /// <summary>
        /// Holds the three translated labels; SucheNach compares the selected text against them to
        /// choose the search columns.
        /// </summary>
        private ComboBox cbAuswahl;
        private GroupBox gbProfil;
        private GroupBox gbSkript;

        /// <summary>
        /// Beschriftungsvariablen
        /// </summary>
        private string alle = Sprachtools.Translate("Alle Felder"),
            datum = Sprachtools.Translate("Datum"),
             name = Sprachtools.Translate("Name");
		private ColumnHeader chSNr;
		private ColumnHeader chTyp;
		private ColumnHeader chFormat;
		private ZephirListView lvProfile;
		private ZephirListView lvSkripte;

		#endregion

		#region Konstruktor

		public ImportSuchPanel()
        {			
			this.InitializeComponent();
			
			// Without a current user the panel keeps an empty field choice and no column sort
			// types, and the first search from SelectedIndex never runs.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
			
			this.ActiveControl = this.tbSuchbegriff;
			this.cbAuswahl.Items.Add(this.alle);
			this.cbAuswahl.Items.Add(this.name);
			this.cbAuswahl.Items.Add(this.datum);
			// Setting the index raises SelectedIndexChanged, which runs the first search with the
			// designer's "*" text; that search does nothing while dbConn is null.
			this.cbAuswahl.SelectedIndex = 0;

			// ZephirListView-Sortierung einrichten
			ZephirColumnTypes[] ColTypProfil = new ZephirColumnTypes[lvProfile.Columns.Count];
			// The arrays are indexed by each header's Index, so the types follow the column order
			// set in InitializeComponent.
			ColTypProfil[chNr.Index] = ZephirColumnTypes.AlphaFloatingPointer;
			ColTypProfil[chName.Index] = ZephirColumnTypes.AlphaNoInt;
			ColTypProfil[chDatum.Index] = ZephirColumnTypes.DateTime;
			lvProfile.SetColumnTypes(ColTypProfil);
			ZephirColumnTypes[] ColTypSkripte = new ZephirColumnTypes[lvSkripte.Columns.Count];
			ColTypSkripte[chSNr.Index] = ZephirColumnTypes.AlphaFloatingPointer;
			ColTypSkripte[chTyp.Index] = ZephirColumnTypes.AlphaNoInt;
			ColTypSkripte[chFormat.Index] = ZephirColumnTypes.AlphaNoInt;
			ColTypSkripte[chKommentar.Index] = ZephirColumnTypes.AlphaNoInt;
			lvSkripte.SetColumnTypes(ColTypSkripte);
			
			// Runs the height split once for the designer size, because the Resize handler was
			// attached only after that size was set.
			this.ImportSuchPanel_Resize(null, null);
		}

		#endregion

		#region Events

		/// <summary>
		/// Returns the profile list no matter which list has the focus.
		/// </summary>
		public override ZephirListView ActiveListView => ProfilListView;
		public ZephirListView ProfilListView => lvProfile;
		public ZephirListView SkriptListView => lvSkripte;

		public ImportModus Modus
        {
            get { return this.modus; }    
            set
            {
                this.modus = value;
                // Script checkboxes show only in Teste mode; the designer turns them on, so they
                // stay visible until Modus is first set.
                this.lvSkripte.CheckBoxes = modus == ImportModus.Teste;
            }
        }
        
        public bool ProfilFocused => lvProfile.Focused;

		public bool SkriptFocused => lvSkripte.Focused;

		/// <summary>
		/// die aktuelle Profil-ID
		/// </summary>
		public int ProfilID
        {
            get
            {
                // Needs both a focused row and a selection; the first selected row's Tag is
                // returned, otherwise -1. The cast throws if that Tag is not a boxed int.
                return (lvProfile.FocusedItem != null && lvProfile.SelectedItems.Count > 0) ? 
                    (int)lvProfile.SelectedItems[0].Tag :
                    -1;
            }
        }

        /// <summary>
        ///  die aktuelle Skript-ID
        /// </summary>
        public int SkriptID
        {
            get
            {
                // Unlike ProfilID, falls back to the first script row when nothing is focused or
                // selected, so -1 here means the list is empty.
                if (lvSkripte.FocusedItem != null && lvSkripte.SelectedItems.Count > 0)
                {
                    return (int)lvSkripte.SelectedItems[0].Tag;
                }
                else if (lvSkripte.Items.Count > 0)
                {
                    return (int)lvSkripte.Items[0].Tag;
                }
                else return -1;
            }
        }
        #endregion

        #region Dialogmethoden

        /// <summary>
        /// Hebt die aktiven Such-GroupBox durch einfärben beim zurückschicken hervor
        /// </summary>
        /// <param name="BetrifftSkript"></param>
        public void ColorGB(bool BetrifftSkript)
        {
            // The group being worked on turns blue and the other black; false highlights the
            // profile group.
            this.gbProfil.ForeColor = BetrifftSkript ?
				Color.Black : Color.Blue;

			this.gbSkript.ForeColor = BetrifftSkript ?
				Color.Blue : Color.Black;
        }

        /// <summary>
        /// aktuelles Profil der Suche hinzufügen
        /// </summary>
        /// <param name="Profil"></param>
        public void ProfilAusProfildateiHinzufügen(Profil Profil)
        {
            // Sets aktprofil, which UpdateSkriptItem needs later.
            this.aktprofil = Profil;
            ListViewItem ProfilItem = new ListViewItem
            {
                Tag = Profil.ID,
                Focused = true,
                Selected = true
            };
            // SubItems[0] is the item's own text, the Nr column; Name and the date part of
            // Erstellungsdatum, in the current culture's short format, are appended in column
            // order.
            ProfilItem.SubItems[0].Text = Profil.ID.ToString();       // Nr
            ProfilItem.SubItems.Add(Profil.Name);                     // Name
            ProfilItem.SubItems.Add(Profil.Erstellungsdatum.Date.ToShortDateString()); // Erstellungsdatum
            this.lvProfile.Items.Add(ProfilItem);
            // Focus is set once more after the item belongs to the list view.
            ProfilItem.Focused = true;
        }

		/// <summary>
		/// Einträgen aus der Profil-ListView holen und entfernen
		/// </summary>
        public void ProfilEntfernen(int Pos)
        {
            // Throws if Pos is outside the current row range.
            this.lvProfile.Items.RemoveAt(Pos);
        }

        /// <summary>
        /// "leeres" Profil in ListView hinzufügen
        /// </summary>
        /// <param name="Profil">Profil</param>
        public void ProfilHinzufügen(Profil Profil)
        {
            // Adds a row with only the ID; Name and Datum stay empty until UpdateProfiltItem fills
            // them.
            this.aktprofil = Profil;
            ListViewItem ProfilItem = new ListViewItem
            {
                Tag = Profil.ID,
                Focused = true,
                Selected = true
            };
            ProfilItem.SubItems[0].Text = Profil.ID.ToString();
            ProfilItem.SubItems.Add("");
            ProfilItem.SubItems.Add("");
            this.lvProfile.Items.Add(ProfilItem);
        }

        /// <summary>
        /// Skriptliste neu erstellen
        /// </summary>
        /// <param name="Aktprofil"></param>
        public void SkripteAuflisten(Profil Aktprofil)
        {
            this.aktprofil = Aktprofil;
            this.lvSkripte.Items.Clear();
            // This toggle and the one after the loop flip the list's visibility while it is
            // refilled and then restore its original state.
            this.lvSkripte.Visible = !this.lvSkripte.Visible;
            
            foreach (ImportSkript Skr in this.aktprofil.Skripte)
            {
                // Scripts whose Importtyp renders as "-1" are left out.
                if (Skr.Importtyp.ToString() != "-1")
                {
                    ListViewItem Skript = new ListViewItem(new string[lvSkripte.Columns.Count]);
                    Skript.SubItems[this.chSNr.Index].Text = Skr.ID.ToString();
                    Skript.SubItems[this.chTyp.Index].Text = Skr.Importtyp.ToString();
                    Skript.SubItems[this.chFormat.Index].Text = Skr.Dateiformat.ToString();
					// The comment column shows at most 56 characters, with tabs and line breaks
					// turned into spaces; a 70-character comment shows its first 56 characters
					// plus "...", while one of 56 or fewer is shown whole.
					string k = Skr.Kommentar.Substring(0, Math.Min(56, Skr.Kommentar.Length))
						.Replace("\t", " ")
						.Replace("\r", " ")
						.Replace("\n", " ");
					if (Skr.Kommentar.Length > 56) k += "...";
					Skript.SubItems[this.chKommentar.Index].Text = k;
					this.lvSkripte.Items.Add(Skript);

					// The Tag is set after adding; SkriptID and FindByTag rely on it.
					Skript.Tag = Skr.ID;

					// In Teste mode the checkbox mirrors SkriptImportieren and unchecked rows are
					// drawn gray; in other modes check state and color are left unchanged.
					if (this.Modus == ImportModus.Teste)
                    {
						// Skript im Such-Panel aktivieren o. deaktivieren
						if (Skript.Checked != Skr.SkriptImportieren)
						{
							Skript.Checked = Skr.SkriptImportieren;
						}
						// Skript-Anzeige einfärben
						Skript.ForeColor = (Skript.Checked ? 
							Color.Black : Color.Gray);
					}
                }
            }
            this.lvSkripte.Visible = !this.lvSkripte.Visible;
        }

        /// <summary>
        /// Skriptliste neu erstellen
        /// </summary>
        /// <param name="Skripte"></param>
        private void SkripteAuflisten(List<ImportSkript> Skripte)
        {
            // Unlike the public overload, this one leaves aktprofil alone, skips no Importtyp and
            // sets neither the comment column nor the check state.
            this.lvSkripte.Items.Clear();
            foreach (ImportSkript skr in Skripte)
            {
                ListViewItem Skript = new ListViewItem(new string[lvSkripte.Columns.Count])
                {
                    Tag = skr.ID
                };
                Skript.SubItems[this.chSNr.Index].Text = skr.ID.ToString();
                Skript.SubItems[this.chTyp.Index].Text = skr.Importtyp.ToString();
                Skript.SubItems[this.chFormat.Index].Text = skr.Dateiformat.ToString();
                this.lvSkripte.Items.Add(Skript);
            }
        }

		/// <summary>
		/// Eintrag aus Ergebnislist holen und entfernen
		/// </summary>
        public void SkriptEntfernen(int Pos)
        {
            this.lvSkripte.Items.RemoveAt(Pos);
        }
        
        /// <summary>
        /// einfach Skript in Skriptliste hinzufügen
        /// </summary>
        /// <param name="Skript">Skriptpfad</param>
        public void SkriptHinzufügen(ImportSkript Skript)
        {
            // Writes by SubItem position, which matches Nr, Typ and Format in the designer's
            // column order; Nr stays empty and Typ shows "..." until UpdateSkriptItem fills the
            // row.
            ListViewItem Skr = new ListViewItem(new string[lvSkripte.Columns.Count]);
            Skr.SubItems[0].Text = "";
            Skr.SubItems[1].Text = "...";
            Skr.SubItems[2].Text = Sprachtools.Translate("unbekannt");
            this.lvSkripte.Items.Add(Skr);
            Skr.Tag = Skript.ID;
            Skr.Focused = true;
            Skr.Selected = true;
            // The new row starts checked, selected and focused.
            Skr.Checked = true;
        }

        #endregion

		#region Suchmethoden
		
		/// <summary>
		/// Löst eine neue Suche aus
		/// </summary>
		public override void SucheBeginnen()
        {
            // Makes the same call as the text and combo handlers; a null selection searches all
            // fields.
            SucheNach(this.tbSuchbegriff.Text, this.cbAuswahl.SelectedItem?.ToString());
        }

        /// <summary>
        /// Kommandos nach denen gesucht wird
        /// </summary>
        /// <param name="SuchString"></param>
        /// <param name="Felder"></param>
        private void SucheNach(string SuchString, string Felder)
        {
            // Without a database connection nothing happens and the lists keep their rows.
            if (dbConn == null) return;
            // Empty input becomes "*", the same text the search box starts with.
            if (SuchString == "") SuchString = "*";
            string strExecute = "SELECT aName,dateDatum,aBearbeiter,ProfilID" +
				" FROM profile WHERE ";
			// The selection is compared to the translated labels, so "Name" searches aName only,
			// "Datum" searches dateDatum only, and "Alle Felder" or a null selection searches
			// aName, dateDatum and aBearbeiter; aBearbeiter is searched but never shown.
			if (Felder == name)
                strExecute += SucheToolkit.GetSuchString(new string[]{"aName"},
					SuchString);
			else if (Felder == datum)
                strExecute += SucheToolkit.GetSuchString(new string[]{"dateDatum"},
					SuchString);
			else
                strExecute += SucheToolkit.GetSuchString(new string[]{"aName",
					"dateDatum", "aBearbeiter"}, SuchString);


			// Rows are collected while the reader is open; then the list is cleared and refilled
			// in one BeginUpdate/EndUpdate block. ProfilID is read as an int for the Tag and as
			// text for the Nr column.
			List<ListViewItem> Items = new List<ListViewItem>();
			using (IDataReaderEx Reader = dbConn.getResultReaderEx(strExecute))
			{
				while (Reader.Read())
				{
					ListViewItem lvItem = new ListViewItem(new string[lvProfile.Columns.Count])
					{
						Tag = Reader.GetInt32("ProfilID")
					};
					lvItem.SubItems[this.chNr.Index].Text = Reader.GetString("ProfilID");
					lvItem.SubItems[this.chName.Index].Text = Reader.GetString("aName");
					lvItem.SubItems[this.chDatum.Index].Text =
						Reader.GetZephirDate("dateDatum").Date.ToShortDateString();
					Items.Add(lvItem);
				}
			}
			// The result count label is updated before the list is refilled.
			DisplayResultStatus(lbErgebnis, Items.Count);
			lvProfile.Items.Clear();
			lvProfile.BeginUpdate();
			lvProfile.Items.AddRange(Items.ToArray());
            lvProfile.EndUpdate();
		}

		/// <summary>
		/// Suchtextbox fokussieren
		/// </summary>
		public override void SuchfeldFokussieren()
        {
            
        }

        #endregion
        
        #region Profil und Skriptlistenmethoden

        /// <summary>
        /// Profilezeile aktualisieren
        /// </summary>
        /// <param name="Profil">aktuelles Profil</param>
        /// <param name="IsNew">Neues Profil</param>
        public void UpdateProfiltItem(Profil Profil, bool IsNew)
        {
            // aktprofil is set even when no matching row is found.
            this.aktprofil = Profil;
            ListViewItem lvItem;

            // With IsNew the row whose Tag is 0 is taken and gets the real ID; otherwise the row
            // is looked up by Profil.ID. If neither lookup finds a row, only aktprofil changes.
            if (IsNew)
            {
                lvItem = lvProfile.FindByTag(0);
				if (lvItem != null) lvItem.Tag = Profil.ID;
            }
            else lvItem = lvProfile.FindByTag(Profil.ID);
            
            if (lvItem != null)
            {
                // Pads short rows so that the column indexes below stay valid.
                while (lvItem.SubItems.Count < lvProfile.Columns.Count)
                {
                    lvItem.SubItems.Add("");
                }
                lvItem.SubItems[this.chNr.Index].Text = Profil.ID.ToString();
                lvItem.SubItems[this.chName.Index].Text = Profil.Name;
                lvItem.SubItems[this.chDatum.Index].Text = Profil.Erstellungsdatum.Date.ToShortDateString();
                lvItem.Focused = true;
            }
        }

        /// <summary>
        /// Skriptzelle aktualisieren
        /// </summary>
        /// <param name="Skript"></param>
        /// <param name="IsNew"></param>
        public void UpdateSkriptItem(ImportSkript Skript, bool IsNew)
        {
            ListViewItem lvItem;
            
            // With IsNew a row whose Tag is 0 is reused, or a new one is appended if none exists,
            // so this branch always yields a row; without IsNew a missing row leaves everything
            // unchanged.
            if (IsNew)
			{
				// Falls keine Zeile ohne ID vorhanden ist,
				// eine neue Zeile anlegen.
				lvItem = lvSkripte.FindByTag(0);
				if (lvItem == null)
                {
					lvItem = new ListViewItem(new string[lvSkripte.Columns.Count]);
					lvSkripte.Items.Add(lvItem);
                }
                lvItem.Tag = Skript.ID;
            }
			else
				lvItem = lvSkripte.FindByTag(Skript.ID);

			if (lvItem != null)
            {
                while (lvItem.SubItems.Count < lvSkripte.Columns.Count)
                {
                    lvItem.SubItems.Add("");
                }
                lvItem.SubItems[this.chSNr.Index].Text = Skript.ID.ToString();
                lvItem.SubItems[this.chTyp.Index].Text = Skript.Importtyp.ToString();
                lvItem.SubItems[this.chFormat.Index].Text = Skript.Dateiformat.ToString();

                // Requires aktprofil to have been set by a profile method or SkripteAuflisten; the
                // updated script becomes that profile's current script.
                aktprofil.AktuellesSkript = Skript;
                aktprofil.AktuellesSkript.Importtyp = Skript.Importtyp;
                aktprofil.AktuellesSkript.Dateiformat = Skript.Dateiformat;
            }
        }
        #endregion

        #region Klasseneigene Methoden

        /// <summary>
        /// Die Höhe der Anzeigelisten verändert sich nach der Höhe des Dialogs
        /// </summary>
        private void ImportSuchPanel_Resize(object sender, EventArgs e)
        {

            // At 300 pixels or less the group boxes keep their sizes. Otherwise the 88-pixel
            // search group plus one pixel is reserved and the rest is split between the two
            // groups: at the designer height 592, h = 503, the profile group gets 251, the script
            // group gets 252 and starts at y = 339. Any odd pixel goes to the script group.
            if (Height > 300)
            {
				int h = Height - 89;
				gbProfil.Height = (h) / 2;
				gbSkript.Height = h - gbProfil.Height;
				gbSkript.Location = new Point(0, 88 + gbProfil.Height);
            }
        }

        /// <summary>
        /// Wechsel zu einem anderen Skript
        /// </summary>
        private void lvSkripte_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Records the focused row's index whenever the selection changes.
            if (lvSkripte.FocusedItem != null)
                selectedindex = lvSkripte.FocusedItem.Index;
        }

        /// <summary>
        /// Suchstring neu übergeben, wenn das Suchfeld verändert wird
        /// </summary>
        private void tbSuchbegriff_TextChanged(object sender, EventArgs e)
        {
            // Each edit of the search text runs a full database query.
            SucheNach(this.tbSuchbegriff.Text, this.cbAuswahl.SelectedItem?.ToString());
        }

        /// <summary>
        /// Suchmuster-Optionen verändert
        /// </summary>
        private void cbAuswahl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also fires for the constructor's SelectedIndex = 0, which starts the first search.
            SucheNach(this.tbSuchbegriff.Text, this.cbAuswahl.SelectedItem.ToString());
        }
        #endregion

        #region Vom Windows Form Designer generierter Code
        /// <summary>
        /// Verwendete Ressourcen freigeben
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The text box and combo handlers are attached after their initial values are set, so no
        /// search runs here; the columns are added in the order that the Index-based code relies
        /// on.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbAuswahl = new System.Windows.Forms.ComboBox();
            this.tbSuchbegriff = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.lbErgebnis = new System.Windows.Forms.Label();
            this.gbProfil = new System.Windows.Forms.GroupBox();
            this.lvProfile = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.gbSkript = new System.Windows.Forms.GroupBox();
            this.lvSkripte = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chSNr = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chFormat = new System.Windows.Forms.ColumnHeader();
            this.chKommentar = new System.Windows.Forms.ColumnHeader();
            this.groupBox4.SuspendLayout();
            this.gbProfil.SuspendLayout();
            this.gbSkript.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.cbAuswahl);
            this.groupBox4.Controls.Add(this.tbSuchbegriff);
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Controls.Add(this.lbErgebnis);
            this.groupBox4.Location = new System.Drawing.Point(0, 0);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(416, 88);
            this.groupBox4.TabIndex = 49;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Suche";
            // 
            // cbAuswahl
            // 
            this.cbAuswahl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAuswahl.Location = new System.Drawing.Point(288, 31);
            this.cbAuswahl.Name = "cbAuswahl";
            this.cbAuswahl.Size = new System.Drawing.Size(121, 23);
            this.cbAuswahl.TabIndex = 0;
            this.cbAuswahl.SelectedIndexChanged += new System.EventHandler(this.cbAuswahl_SelectedIndexChanged);
            // 
            // tbSuchbegriff
            // 
            this.tbSuchbegriff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSuchbegriff.Location = new System.Drawing.Point(96, 32);
            this.tbSuchbegriff.Name = "tbSuchbegriff";
            this.tbSuchbegriff.Size = new System.Drawing.Size(176, 21);
            this.tbSuchbegriff.TabIndex = 2;
            this.tbSuchbegriff.Text = "*";
            this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSuchbegriff_TextChanged);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 35);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(80, 23);
            this.label19.TabIndex = 1;
            this.label19.Text = "Suchbegriff";
            // 
            // lbErgebnis
            // 
            this.lbErgebnis.BackColor = System.Drawing.SystemColors.Info;
            this.lbErgebnis.Location = new System.Drawing.Point(8, 64);
            this.lbErgebnis.Name = "lbErgebnis";
            this.lbErgebnis.Size = new System.Drawing.Size(264, 16);
            this.lbErgebnis.TabIndex = 0;
            this.lbErgebnis.Text = "Kein Profil gefunden";
            // 
            // gbProfil
            // 
            this.gbProfil.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbProfil.Controls.Add(this.lvProfile);
            this.gbProfil.Location = new System.Drawing.Point(0, 88);
            this.gbProfil.Name = "gbProfil";
            this.gbProfil.Size = new System.Drawing.Size(416, 200);
            this.gbProfil.TabIndex = 50;
            this.gbProfil.TabStop = false;
            this.gbProfil.Text = "Profile";
            // 
            // lvProfile
            // 
            this.lvProfile.AllowColumnReorder = true;
            this.lvProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvProfile.BackColor = System.Drawing.SystemColors.Window;
            this.lvProfile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chName,
            this.chDatum});
            this.lvProfile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvProfile.FullRowSelect = true;
            this.lvProfile.GridLines = true;
            this.lvProfile.HideSelection = false;
            this.lvProfile.Location = new System.Drawing.Point(6, 14);
            this.lvProfile.Name = "lvProfile";
            this.lvProfile.Protected = false;
            this.lvProfile.Size = new System.Drawing.Size(404, 180);
            this.lvProfile.TabIndex = 47;
            this.lvProfile.UseCompatibleStateImageBehavior = false;
            this.lvProfile.View = System.Windows.Forms.View.Details;
            // 
            // chNr
            // 
            this.chNr.Text = "Nr.";
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 187;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 148;
            // 
            // gbSkript
            // 
            this.gbSkript.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSkript.Controls.Add(this.lvSkripte);
            this.gbSkript.Location = new System.Drawing.Point(0, 288);
            this.gbSkript.Name = "gbSkript";
            this.gbSkript.Size = new System.Drawing.Size(416, 303);
            this.gbSkript.TabIndex = 57;
            this.gbSkript.TabStop = false;
            this.gbSkript.Text = "Skript";
            // 
            // lvSkripte
            // 
            this.lvSkripte.AllowColumnReorder = true;
            this.lvSkripte.AllowDrop = true;
            this.lvSkripte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSkripte.BackColor = System.Drawing.SystemColors.Window;
            this.lvSkripte.CheckBoxes = true;
            this.lvSkripte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSNr,
            this.chTyp,
            this.chFormat,
            this.chKommentar});
            this.lvSkripte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSkripte.FullRowSelect = true;
            this.lvSkripte.GridLines = true;
            this.lvSkripte.HideSelection = false;
            this.lvSkripte.Location = new System.Drawing.Point(6, 14);
            this.lvSkripte.Name = "lvSkripte";
            this.lvSkripte.Protected = false;
            this.lvSkripte.Size = new System.Drawing.Size(404, 283);
            this.lvSkripte.TabIndex = 54;
            this.lvSkripte.UseCompatibleStateImageBehavior = false;
            this.lvSkripte.View = System.Windows.Forms.View.Details;
            this.lvSkripte.SelectedIndexChanged += new System.EventHandler(this.lvSkripte_SelectedIndexChanged);
            // 
            // chSNr
            // 
            this.chSNr.Text = "Nr.";
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 155;
            // 
            // chFormat
            // 
            this.chFormat.Text = "Format";
            this.chFormat.Width = 82;
            // 
            // chKommentar
            // 
            this.chKommentar.Text = "Beschreibung";
            // 
            // ImportSuchPanel
            // 
            this.Controls.Add(this.gbSkript);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.gbProfil);
            this.Name = "ImportSuchPanel";
            this.Size = new System.Drawing.Size(416, 592);
            this.Resize += new System.EventHandler(this.ImportSuchPanel_Resize);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.gbProfil.ResumeLayout(false);
            this.gbSkript.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
