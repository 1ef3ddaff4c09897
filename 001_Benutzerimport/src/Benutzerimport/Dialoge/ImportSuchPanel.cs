/*
 * Provides a search panel that finds import profiles in the database and lists them, with a second
 * list showing the scripts of the current profile. Typing in the search box or calling
 * SucheBeginnen runs SucheNach, which builds an SQL query from the search term and the chosen
 * field, reads the rows and replaces the whole profile list. Callers add, update and remove list
 * entries through the public methods, and each entry keeps its numeric ID in Tag, which ProfilID
 * and SkriptID read back. The aktprofil field is shared state set by the profile methods and
 * written to by UpdateSkriptItem, so a profile must be set before a script is updated. Modus
 * decides whether the script list shows import checkboxes.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Benutzerimport.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using System.Data;
using WindowsControlLibrary.Base;
using static WindowsControlLibrary.Globalization.Sprachtools;

namespace Benutzerimport.Dialoge
{
	/// <summary>
	/// Summary description for ImportSuchPanel.
	/// </summary>
	public class ImportSuchPanel : SuchPanel
	{
		/// <summary>
		/// Suchmgl
		/// </summary>
		private const string alle   = "Alle Felder";
		/// <summary>
		/// These texts are both the combo choices and the profile column headers, and SucheNach
		/// compares the combo selection against them, so renaming one changes both.
		/// </summary>
		private const string name   = "Name";
		private const string datum  = "Datum";

		/// <summary>
		/// platzhalter
		/// </summary>
		public const string Profilkürzel = "&$§";

		/// <summary>
		/// aktprofil holds the profile last passed to the add, update or list methods, and
		/// UpdateSkriptItem stores the edited script on it.
		/// </summary>
		ImportModus          modus;
		Profil               aktprofil;
		private ColumnHeader chKommentar;
		int                  selectedindex;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components;
		private GroupBox groupBox4;
		private TextBox tbSuchbegriff;
		private Label label19;
		private Label lbErgebnis;
		private ZephirListView lvProfile;
		private ColumnHeader chNr;
		private ColumnHeader chName;
		private ColumnHeader chDatum;
		private ComboBox cbAuswahl;
		private GroupBox gbProfil;
		private GroupBox gbSkript;
		private ZephirListView lvSkripte;
		private ColumnHeader chSNr;
		private ColumnHeader chTyp;
		private ColumnHeader chFormat;

		public ImportSuchPanel()
		{
			InitializeComponent();

			// In the designer no user is logged in, so the combo stays empty and the initial
			// layout is skipped.
			if (User.Current == null)
				return; // Designer


			cbAuswahl.Items.Add(alle);
			cbAuswahl.Items.Add(name);
			cbAuswahl.Items.Add(datum);
			// Index 0 makes "Alle Felder" the default, so searches cover all three columns until
			// the user picks another field.
			cbAuswahl.SelectedIndex = 0;
			// Applies the split layout once for the starting size, since no Resize event has fired
			// yet.
			ImportSuchPanel_Resize(null, null);
		}

		public ZephirListView ProfilListView { get { return lvProfile; } }
		public ZephirListView SkriptListView { get { return lvSkripte; } }

		public ImportModus Modus
		{
			get { return modus; }
			set
			{
				modus             = value;
				// Checkboxes appear only in Daten mode, where SkripteAuflisten uses them to show
				// each script's import flag.
				lvSkripte.CheckBoxes = modus == ImportModus.Daten;
			}
		}

		public int ProfilID
		{
			get
			{
				// An entry counts as chosen only if the list has a focused item and a selection,
				// and -1 means none.
				if (lvProfile.FocusedItem != null && lvProfile.SelectedItems.Count > 0)
					return (int) lvProfile.SelectedItems[0].Tag;
				else
					return -1;
			}
		}

		public int SkriptID
		{
			get
			{
				// With no selection this falls back to the first script, so -1 is returned only
				// when the list is empty.
				if (lvSkripte.FocusedItem != null && lvSkripte.SelectedItems.Count > 0)
					return (int) lvSkripte.SelectedItems[0].Tag;
				else if (lvSkripte.Items.Count > 0)
					return (int) lvSkripte.Items[0].Tag;
				else
					return -1;
			}
		}

		public void ColorGB(bool betrifftSkript)
		{
			// The group the current action concerns turns blue and the other turns black.
			gbProfil.ForeColor = !betrifftSkript ? Color.Blue : Color.Black;
			gbSkript.ForeColor = betrifftSkript  ? Color.Blue : Color.Black;
		}

		public bool ProfilFocused { get { return lvProfile.Focused; } }
		public bool SkriptFocused { get { return lvSkripte.Focused; } }

		public void ProfilEntfernen(int Pos)
		{
			lvProfile.Items.RemoveAt(Pos);
		}

		public void SkriptEntfernen(int Pos)
		{
			lvSkripte.Items.RemoveAt(Pos);
		}

		public void ProfilHinzufügen(Profil profil)
		{
			aktprofil = profil;
			ListViewItem lvi = new ListViewItem();
			// hinzufügen
			lvProfile.Items.Add(lvi);
			// Werte setzen
			lvi.SubItems[0].Text = profil.ID.ToString();
			// These blank subitems give the entry one cell per column, so UpdateProfiltItem can
			// later fill them after finding the entry by its Tag.
			lvi.SubItems.Add("");
			lvi.SubItems.Add("");
			lvi.Tag      = profil.ID;
			// Focusing and selecting the new entry makes ProfilID return its ID.
			lvi.Focused  = true;
			lvi.Selected = true;
		}

		public void ProfilAusProfildateiHinzufügen(Benutzerimport.Base.Profil profil)
		{
			aktprofil = profil;
			ListViewItem lvi = new ListViewItem();
			// hinzufügen
			lvProfile.Items.Add(lvi);
			// Werte setzen
			lvi.SubItems[0].Text = profil.ID.ToString();
			lvi.SubItems.Add(profil.Name);
			lvi.SubItems.Add(profil.Erstellungsdatum.Date.ToShortDateString());
			lvi.Tag      = profil.ID;
			lvi.Focused  = true;
			lvi.Selected = true;
		}

		public void SkriptHinzufügen(Benutzerimport.Base.ImportSkript skript)
		{
			ListViewItem lvi = new ListViewItem();
			lvSkripte.Items.Add(lvi);
			lvi.SubItems[0].Text = skript.ID.ToString();

			lvi.SubItems.Add("");
			lvi.SubItems.Add("");
			lvi.SubItems.Add("");
			lvi.Tag      = skript.ID;
			lvi.Focused  = true;
			lvi.Selected = true;
			// A new script starts checked, which marks it for import in Daten mode.
			lvi.Checked  = true;
		}

		public void UpdateSkriptItem(Benutzerimport.Base.ImportSkript skript, bool isnew)
		{
			ListViewItem lvi = null;
			if (isnew)
			{
				// A new script reuses the entry tagged 0 or appends a fresh one, then takes the
				// real ID. For example, an entry added with ID 0 becomes tagged 12 once the script
				// is saved as 12.
				lvi = lvSkripte.FindByTag(0);
				if (lvi == null)
				{
					lvi = new ListViewItem(new string[lvSkripte.Columns.Count]);
					lvSkripte.Items.Add(lvi);
				}
				lvi.Tag = skript.ID;
			}
			else
				lvi = lvSkripte.FindByTag(skript.ID);

			if (lvi != null)
			{
				// Entries built elsewhere may have fewer cells than columns, so padding keeps the
				// column-index writes below from throwing.
				while (lvi.SubItems.Count < lvSkripte.Columns.Count)
					lvi.SubItems.Add("");

				lvi.SubItems[chSNr.Index].Text    = skript.ID.ToString();
				lvi.SubItems[chTyp.Index].Text     = skript.Importtyp.ToString();
				lvi.SubItems[chFormat.Index].Text = skript.Dateiformat.ToString();

				// The edited script also becomes the current script of aktprofil, which must
				// already be set.
				aktprofil.AktuellesSkript            = skript;
				aktprofil.AktuellesSkript.Importtyp  = skript.Importtyp;
				aktprofil.AktuellesSkript.Dateiformat = skript.Dateiformat;
			}
		}

		public void UpdateProfiltItem(Profil profil, bool isnew)
		{
			aktprofil = profil;
			ListViewItem lvi = null;
			if (isnew)
			{
				// Same placeholder handling as for scripts: an entry tagged 0 is reused and
				// retagged with the saved profile ID.
				lvi     = lvProfile.FindByTag(0);
				if (lvi == null)
				{
					lvi = new ListViewItem(new string[lvProfile.Columns.Count]);
					lvProfile.Items.Add(lvi);
				}
				lvi.Tag = profil.ID;
			}
			else
				lvi = lvProfile.FindByTag(profil.ID);

			if (lvi != null)
			{
				while (lvi.SubItems.Count < lvProfile.Columns.Count)
					lvi.SubItems.Add("");

				lvi.SubItems[chNr.Index].Text   = profil.ID.ToString();
				lvi.SubItems[chName.Index].Text = profil.Name;
				lvi.SubItems[chDatum.Index].Text = profil.Erstellungsdatum.Date.ToShortDateString();
				// Only focus is set here, so the existing selection stays unchanged.
				lvi.Focused = true;
			}
		}

		public override void SuchfeldFokussieren()
		{
		}

		/// <summary>
		/// The base panel always treats the profile list as the active list.
		/// </summary>
		public override ZephirListView ActiveListView { get { return lvProfile; } }

		public override void SucheBeginnen()
		{
			SucheNach(tbSuchbegriff.Text, Convert.ToString(cbAuswahl.SelectedItem));
		}

		private void tbSuchbegriff_TextChanged(object sender, EventArgs e)
		{
			// Each keystroke runs a new database query.
			SucheNach(tbSuchbegriff.Text, cbAuswahl.SelectedItem.ToString());
		}

		void SucheNach(string suchString, string felder)
		{
			// The query ends at WHERE, and the condition comes from GetSuchString below.
			string sql = "SELECT p.aName, p.dateDatum, p.aBearbeiter, p.ProfilID FROM Profile p WHERE";

			// An empty search box is treated as the wildcard, so clearing it lists every profile.
			if (suchString == "")
				suchString = "*";

			// "Name" and "Datum" limit the search to one column, and any other choice, including
			// "Alle Felder", searches name, date and editor.
			if (felder == name)
				sql += SucheToolkit.GetSuchString(new[] { " p.aName"                      }, suchString);
			else if (felder == datum)
				sql += SucheToolkit.GetSuchString(new[] { " p.dateDatum"                    }, suchString);
			else
				sql += SucheToolkit.GetSuchString(new[] { "p.aName", "p.dateDatum", "p.aBearbeiter" }, suchString);

			// Rows are collected first and added in one batch between BeginUpdate and EndUpdate,
			// so the list redraws only once.
			ArrayList items = new ArrayList(100);

			using (IDataReaderEx reader = dbConn.getResultReaderEx(sql))
				while (reader.Read())
				{
					ListViewItem lvi = new ListViewItem(new string[lvProfile.Columns.Count]);
					lvi.SubItems[chNr  .Index].Text = reader.GetString     ("ProfilID");
					lvi.SubItems[chName.Index].Text = reader.GetString     ("aName"  );
					// A missing date leaves the cell empty instead of throwing.
					lvi.SubItems[chDatum.Index].Text = reader.GetZephirDate("dateDatum")?.Date.ToShortDateString();
					// The Tag holds the integer ID that ProfilID casts back.
					lvi.Tag      = reader.GetInt32("ProfilID");
					items.Add(lvi);
				}
			DisplayResultStatus(lbErgebnis, items.Count);

			lvProfile.Items.Clear();
			lvProfile.BeginUpdate();
			lvProfile.Items.AddRange((ListViewItem[]) items.ToArray(typeof(ListViewItem)));
			lvProfile.EndUpdate();
		}

		public void SkripteAuflisten(Benutzerimport.Base.Profil aktprofil)
		{
			this.aktprofil = aktprofil;
			lvSkripte.Items.Clear();

			// um ZeileEinfügen-Anfrage zu unterdrücken
			lvSkripte.Visible = !lvSkripte.Visible;
			foreach (Benutzerimport.Base.ImportSkript skript in aktprofil.Skripte)
			{
				if (skript.Importtyp.ToString() != "-1") // Import-Skripte für Profildaten ausblenden
				{
					ListViewItem lvi     = new ListViewItem(new string[lvSkripte.Columns.Count]);
					lvi.SubItems[chSNr.Index].Text    = skript.ID.ToString();
					lvi.SubItems[chTyp.Index].Text     = skript.Importtyp.ToString();
					lvi.SubItems[chFormat.Index].Text = skript.Dateiformat.ToString();
					// The text is cut to 56 characters, and tabs and line breaks become spaces so
					// it fits on one row. An 80-character text shows its first 56 characters
					// followed by "...".
					string kommentar = skript.Kommentar.Substring(0, Math.Min(56, skript.Kommentar.Length)).Replace("\t", " ").Replace("\r", " ").Replace("\n", " ");
					if (skript.Kommentar.Length > 56)
						kommentar += "...";

					lvi.SubItems[chKommentar.Index].Text = kommentar;

					lvSkripte.Items.Add(lvi);
					lvi.Tag = skript.ID;
					// In Daten mode the checkbox follows SkriptImportieren, and scripts not marked
					// for import are shown in gray.
					if (Modus == ImportModus.Daten)
					{
						if (lvi.Checked != skript.SkriptImportieren)
							lvi.Checked = skript.SkriptImportieren;
						lvi.ForeColor = lvi.Checked ? Color.Black : Color.Gray;
					}
				}
			}
			// The second toggle restores the visibility the list had before filling.
			lvSkripte.Visible = !lvSkripte.Visible;
		}

		private void SkripteAuflisten(ArrayList skripte)
		{
			// This overload shows only number, type and format, with no filtering and no comment
			// text, and it does not change aktprofil.
			lvSkripte.Items.Clear();
			foreach (Benutzerimport.Base.ImportSkript skript in skripte)
			{
				ListViewItem lvi     = new ListViewItem(new string[lvSkripte.Columns.Count]);
				lvi.SubItems[chSNr.Index].Text    = skript.ID.ToString();
				lvi.SubItems[chTyp.Index].Text     = skript.Importtyp.ToString();
				lvi.SubItems[chFormat.Index].Text = skript.Dateiformat.ToString();
				lvSkripte.Items.Add(lvi);
				lvi.Tag = skript.ID;
			}
		}

		private void lvSkripte_SelectedIndexChanged(object sender, EventArgs e)
		{
			// This records the position of the focused script.
			if (lvSkripte.FocusedItem != null)
				selectedindex = lvSkripte.FocusedItem.Index;
		}

		private void ImportSuchPanel_Resize(object sender, EventArgs e)
		{
			// Below 301 pixels the layout is left as it is. At a height of 589, h is 500, so each
			// group gets 250 and the script group starts at y 338, just below the 88-pixel search
			// box.
			if (Height > 300)
			{
				int h = Height - 89;
				gbProfil.Height  = h / 2;
				gbSkript.Height  = h - gbProfil.Height;
				gbSkript.Location = new Point(0, 88 + gbProfil.Height);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// This disposes the designer's component container before the base class cleans up.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The search box gets "*" before its TextChanged handler is attached, so building the
		/// panel runs no query.
		/// </summary>
		private void InitializeComponent()
		{
			groupBox4     = new GroupBox();
			cbAuswahl     = new ComboBox();
			tbSuchbegriff = new TextBox();
			label19       = new Label();
			lbErgebnis    = new Label();
			gbProfil      = new GroupBox();
			lvProfile     = new ZephirListView();
			chNr          = new ColumnHeader();
			chName        = new ColumnHeader();
			chDatum       = new ColumnHeader();
			gbSkript      = new GroupBox();
			lvSkripte     = new ZephirListView();
			chSNr         = new ColumnHeader();
			chTyp         = new ColumnHeader();
			chFormat      = new ColumnHeader();
			chKommentar   = new ColumnHeader();
			groupBox4.SuspendLayout();
			gbProfil.SuspendLayout();
			gbSkript.SuspendLayout();
			SuspendLayout();

			// groupBox4
			groupBox4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			groupBox4.Controls.Add(cbAuswahl);
			groupBox4.Controls.Add(tbSuchbegriff);
			groupBox4.Controls.Add(label19);
			groupBox4.Controls.Add(lbErgebnis);
			groupBox4.Location = new Point(0, 0);
			groupBox4.Name     = "groupBox4";
			groupBox4.Size     = new Size(416, 88);
			groupBox4.TabIndex = 49;
			groupBox4.TabStop  = false;
			groupBox4.Text     = "Suche";

			// cbAuswahl
			cbAuswahl.Anchor        = AnchorStyles.Top | AnchorStyles.Right;
			cbAuswahl.DropDownStyle = ComboBoxStyle.DropDownList;
			cbAuswahl.Location      = new Point(288, 31);
			cbAuswahl.Name          = "cbAuswahl";
			cbAuswahl.Size          = new Size(121, 23);
			cbAuswahl.TabIndex      = 0;

			// tbSuchbegriff
			tbSuchbegriff.Anchor   = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbSuchbegriff.Location = new Point(96, 32);
			tbSuchbegriff.Name     = "tbSuchbegriff";
			tbSuchbegriff.Size     = new Size(176, 21);
			tbSuchbegriff.TabIndex = 2;
			tbSuchbegriff.Text     = "*";
			tbSuchbegriff.TextChanged += new EventHandler(tbSuchbegriff_TextChanged);

			// label19
			label19.Location = new Point(8, 35);
			label19.Name     = "label19";
			label19.Size     = new Size(80, 23);
			label19.TabIndex = 1;
			label19.Text     = "Suchbegriff";

			// lbErgebnis
			lbErgebnis.BackColor = SystemColors.Info;
			lbErgebnis.Location  = new Point(8, 64);
			lbErgebnis.Name      = "lbErgebnis";
			lbErgebnis.Size      = new Size(264, 16);
			lbErgebnis.TabIndex  = 0;
			lbErgebnis.Text      = "Kein Profil gefunden";

			// gbProfil
			gbProfil.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			gbProfil.Controls.Add(lvProfile);
			gbProfil.Location = new Point(0, 88);
			gbProfil.Name     = "gbProfil";
			gbProfil.Size     = new Size(416, 200);
			gbProfil.TabIndex = 50;
			gbProfil.TabStop  = false;
			gbProfil.Text     = "Profile";

			// lvProfile
			lvProfile.AllowColumnReorder = true;
			lvProfile.Anchor    = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvProfile.BackColor = SystemColors.Window;
			lvProfile.Columns.AddRange(new ColumnHeader[] { chNr, chName, chDatum });
			lvProfile.ForeColor     = SystemColors.ControlText;
			lvProfile.FullRowSelect = true;
			lvProfile.GridLines     = true;
			lvProfile.HideSelection = false;
			lvProfile.Location      = new Point(6, 14);
			lvProfile.Name          = "lvProfile";
			lvProfile.Protected     = false;
			lvProfile.Size          = new Size(404, 180);
			lvProfile.TabIndex      = 47;
			lvProfile.UseCompatibleStateImageBehavior = false;
			lvProfile.View          = View.Details;

			// Spalten Profile
			chNr.Text     = "Nr.";
			chName.Text   = name;
			chName.Width  = 187;
			chDatum.Text  = datum;
			chDatum.Width = 148;

			// gbSkript
			gbSkript.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gbSkript.Controls.Add(lvSkripte);
			gbSkript.Location = new Point(0, 288);
			gbSkript.Name     = "gbSkript";
			gbSkript.Size     = new Size(416, 303);
			gbSkript.TabIndex = 57;
			gbSkript.TabStop  = false;
			gbSkript.Text     = "Skript";

			// lvSkripte
			lvSkripte.AllowColumnReorder = true;
			lvSkripte.AllowDrop  = true;
			lvSkripte.Anchor     = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvSkripte.BackColor  = SystemColors.Window;
			lvSkripte.CheckBoxes = true;
			lvSkripte.Columns.AddRange(new ColumnHeader[] { chSNr, chTyp, chFormat, chKommentar });
			lvSkripte.ForeColor     = SystemColors.ControlText;
			lvSkripte.FullRowSelect = true;
			lvSkripte.GridLines     = true;
			lvSkripte.HideSelection = false;
			lvSkripte.Location      = new Point(6, 14);
			lvSkripte.Name          = "lvSkripte";
			lvSkripte.Protected     = false;
			lvSkripte.Size          = new Size(404, 283);
			lvSkripte.TabIndex      = 54;
			lvSkripte.UseCompatibleStateImageBehavior = false;
			lvSkripte.View          = View.Details;
			lvSkripte.SelectedIndexChanged += new EventHandler(lvSkripte_SelectedIndexChanged);

			// Spalten Skripte
			chSNr.Text        = "Nr.";
			chTyp.Text        = "Typ";
			chTyp.Width       = 155;
			chFormat.Text     = "Format";
			chFormat.Width    = 82;
			chKommentar.Text  = "Beschreibung";

			// ImportSuchPanel
			Controls.Add(gbSkript);
			Controls.Add(groupBox4);
			Controls.Add(gbProfil);
			Name = "ImportSuchPanel";
			Size = new Size(416, 592);
			Resize += new EventHandler(ImportSuchPanel_Resize);
			groupBox4.ResumeLayout(false);
			groupBox4.PerformLayout();
			gbProfil.ResumeLayout(false);
			gbSkript.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
