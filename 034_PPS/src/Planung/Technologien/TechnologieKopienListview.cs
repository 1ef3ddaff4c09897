/*
 * Shows, for one technology, the assemblies in other technologies that are copies of it, each with
 * its last-change time, plus a leading row for the master technology when ShowStammTechnologie is
 * true. Init builds the columns, so it must run before FillListview, which looks up the column
 * indices. Each row's Tag holds a technology ID as an int. Activating a row opens that technology
 * in a modal edit form unless it is the technology being shown or has ID 0. When CheckBoxes is
 * already on at Init time, select-all and deselect-all entries are put at the top of the context
 * menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace PPS.Planung.Technologien {
	public class TechnologieKopienListview : ZephirListView {
		public TechnologieKopienListview() {
			InitializeComponent();
		}
		//=====================
		//Membervariables
		//=====================

		/// <summary>
		/// Anzuzeigende Spalten
		/// </summary>
		ColumnHeader chKopien;
		ColumnHeader chKopienGeändert;

		/// <summary>
		/// aktuelle Technologie
		/// </summary>
		Technologie aktTechnologie;

		/// <summary>
		/// The master row is listed by default; false limits the list to the copies.
		/// </summary>
		bool bshowstammtechnologie = true;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Initialisiert die Listview
		/// </summary>
		public void Init() {
			// Headers are created here rather than in the constructor, so calling FillListview
			// before Init would fail on chKopien.Index.
			chKopien = new ColumnHeader();
			chKopienGeändert = new ColumnHeader();

			// 
			// lvTechnologiekopien
			// 
      AllowColumnReorder = true;
      BackColor = System.Drawing.SystemColors.Window;
			// FillListview fills cells through each header's Index, so the order of this array
			// only decides where each column appears.
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            chKopien,
			chKopienGeändert});
			
			ForeColor = System.Drawing.SystemColors.ControlText;
			FullRowSelect = true;
			GridLines = true;
			HideSelection = false;
			Protected = false;
			Size = new System.Drawing.Size(980, 182);
			UseCompatibleStateImageBehavior = false;
			View = System.Windows.Forms.View.Details;
			ItemActivate += new System.EventHandler(this.lvKopien_ItemActivate);

			// 
			// chKopien
			// 
			chKopien.Text = Sprachtools.Translate("Kopien dieser Technologie (Baugruppen)");
			// 816 plus the 160 below gives 976, which just fits the control width of 980.
			chKopien.Width = 816;

			// 
			// chKopienGeändert
			// 
			chKopienGeändert.Text = Sprachtools.Translate("letzte Änderung");
			chKopienGeändert.Width = 160;

			aktTechnologie = null;

			// The check uses the value CheckBoxes has at this moment, so a host must switch
			// checkboxes on before calling Init to get these menu entries.
			if (CheckBoxes) {
				MenuItem miAlleMarkieren = new MenuItem(Sprachtools.Translate("alle auswählen"), new EventHandler(this.miAlleMarkieren_Click));
				this.ContextMenu.MenuItems.Add(0, miAlleMarkieren);

				MenuItem miAlleDemarkieren = new MenuItem(Sprachtools.Translate("alle abwählen"), new EventHandler(this.miAlleDemarkieren_Click));
				this.ContextMenu.MenuItems.Add(1, miAlleDemarkieren);
			}
		}

		#region bool propertys

        public bool ShowStammTechnologie
        {
            get { return bshowstammtechnologie; }
            set { bshowstammtechnologie = value; }
        }

		#endregion
		/// <summary>
		/// Befüllt den Inhalt der Listview
		/// </summary>
		/// <param name="technologie"></param>
		public void FillListview(Technologie technologie) {
			// Kept even when null, because item activation later compares the chosen row against
			// this technology.
			aktTechnologie = technologie;
			// Clearing first makes repeated calls replace the rows instead of adding to them; a
			// null technology leaves the list empty.
			Items.Clear();

			if (technologie != null) {
				List<BaugruppenTechnologieEntry> VerwendeteBaugruppen = technologie.GetVerwandeBaugruppen();
                if (ShowStammTechnologie)
                {
                    // A master ID of 0 means there is no master, and no master row is added.
                    int StammtechnologieId = technologie.GetStammtechnologieID();
                    //Stammtechnologie eintragen
                    if(StammtechnologieId != 0)
                    {
                        // The array has one empty string per column, so SubItems can be indexed by
                        // any column's Index.
                        ListViewItem item = new ListViewItem(new string[this.Columns.Count]);
                        // Blue marks the case where the shown technology is itself the master.
                        if (technologie.ID == StammtechnologieId)
                        {
                            item.ForeColor = Color.Blue;
                        }
                        item.Tag = StammtechnologieId;
                        item.SubItems[chKopien.Index].Text = Sprachtools.Translate("Stammtechnologie");
                        item.SubItems[chKopienGeändert.Index].Text = technologie.GetStammtechnologieGeändertAm().ToString();
                        this.Items.Add(item);
                    }
                    
                    
                }
                //VerwendeteBaugruppen eintragen
				foreach (BaugruppenTechnologieEntry entry in VerwendeteBaugruppen) {
					ListViewItem item = new ListViewItem(new string[this.Columns.Count]);
					// An entry that points back to the shown technology is left out, so it never
					// appears as its own copy.
					if (technologie.ID != entry.TechnologieID) {
						item.Tag = entry.TechnologieID;
						item.SubItems[chKopien.Index].Text = Sprachtools.Translate("Baugruppe {0}", new object[] { entry.Pfad });
						item.SubItems[chKopienGeändert.Index].Text = entry.GeändertAm.ToString();

						this.Items.Add(item);
					}
				}
			}
		}
		/// <summary>
		/// Zeigt die angegebene Technologie zur Bearbeitung an
		/// </summary>
		/// <param name="tech">zu bearbeitende Technologie</param>
		private void TechnologieInNeuemEditFormÖffnen(Technologie tech) {
			// Errors are shown as a notification and not rethrown, and the finally block leaves
			// edit mode on every path.
			try {
				tech.QueryEditmode();
				if (tech != null) {
					using (TechnologieEditForm technologieEditForm = new TechnologieEditForm(tech)) {
						technologieEditForm.ShowDialog(this);
					}
				}
			}
			catch (Exception ex) {
				tech.LeaveEditmode();
				ZephirEvents.Notification(ex.Message);
			}
			finally {
				tech.LeaveEditmode();
			}
		}
		/// <summary>
		/// Gewählte Technologie als Einzelformular öffnen
		/// </summary>
		private void lvKopien_ItemActivate(object sender, EventArgs e) {
			// Activation with no selection does nothing.
			if (SelectedItems.Count <= 0) return;
			// The cast holds because FillListview stores an int ID in the Tag of every row.
			int technologieID = (int)SelectedItems[0].Tag;
			//nicht öffnen, wenn die aktuell in Bearbeitung befindliche Technologie gewählt wurde
            if (aktTechnologie.ID == technologieID || technologieID == 0) return;
			// Inside a ZephirBaseForm that is neither in edit mode nor grants edit permission,
			// nothing opens; any other host form lets the item open.
			if (FindForm() is WindowsControlLibrary.ZephirBaseForm maske && !maske.IstImEditiermodus && !maske.PermSet.Edit) return;

			TechnologieInNeuemEditFormÖffnen(new Technologie(technologieID));
		}

		private void miAlleMarkieren_Click(object sender, EventArgs e) {
			// Each change raises ItemChecked, so listeners such as the dialog's button update run
			// once per row.
			foreach (ListViewItem item in Items) {
				item.Checked = true;
			}
		}

		private void miAlleDemarkieren_Click(object sender, EventArgs e) {
			foreach (ListViewItem item in Items) {
				item.Checked = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
