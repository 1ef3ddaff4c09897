/*
 * Shows the project resources of one employee or temp worker in an upper list and their logged
 * project hours in a lower list. Laden fetches both collections, and Neuladen fills the resource
 * list and then the hours list. Selecting a resource limits the hours list to that resource; with
 * no selection every loaded hour is shown. Edits, additions and deletions go through dialogs or
 * Delete calls on the records, then the affected rows and the Soll, Ist and Saldo figures are
 * redrawn and Änderung is raised. Laden must run before any list event, since the handlers read
 * ressourcen and stunden.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

using PersonalModul;
using WindowsControlLibrary.SpecialControls;

namespace ProjektModul.Ressourcen
{
	/// <summary>
	/// Die Mitarbeiter-Ressourcen des Projekts
	/// </summary>
	public class MitarbeiterRessourcenListView : ZephirUserControl
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.SpecialControls.EditableListView lvRessourcen;
		private System.Windows.Forms.GroupBox groupBox1;
        private ColumnHeader chMASoll;
        private ColumnHeader chMAIst;
        private ColumnHeader chMASaldo;
		private EditableListView lvProjektstunden;
		private ColumnHeader chStunden;
		private ColumnHeader chDatum;
		private ColumnHeader chBemerkungen;
		private GroupBox groupBox3;
		/// <summary>
		/// Filled by Laden and null until then; Neuladen builds the upper list from it and
		/// RessourcenLöschen removes entries from it.
		/// </summary>
		private RessourcenCollection ressourcen;
		/// <summary>
		/// Holds the hours of every loaded resource, unfiltered; ProjektstundenLaden picks the rows
		/// to show from it on each call.
		/// </summary>
		private ProjektstundenCollection stunden;
		private ColumnHeader chProjektName;
		private ColumnHeader chProjektNummer;
		private ZephirSplitter splRessourcenUndStunden;
		
		// Speicher für die aktuell geöffnete Projektzuordnung
		private int persID;			
		private int leihArbID;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.lvRessourcen = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chProjektNummer = new System.Windows.Forms.ColumnHeader();
            this.chProjektName = new System.Windows.Forms.ColumnHeader();
            this.chMASoll = new System.Windows.Forms.ColumnHeader();
            this.chMAIst = new System.Windows.Forms.ColumnHeader();
            this.chMASaldo = new System.Windows.Forms.ColumnHeader();
            this.lvProjektstunden = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chStunden = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.splRessourcenUndStunden = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvRessourcen
            // 
            this.lvRessourcen.AllowColumnReorder = true;
            this.lvRessourcen.AllowNew = false;
            this.lvRessourcen.BackColor = System.Drawing.SystemColors.Window;
            this.lvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chProjektNummer,
            this.chProjektName,
            this.chMASoll,
            this.chMAIst,
            this.chMASaldo});
            this.lvRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvRessourcen.FullRowSelect = true;
            this.lvRessourcen.GridLines = true;
            this.lvRessourcen.HideSelection = false;
            this.lvRessourcen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvRessourcen.Location = new System.Drawing.Point(3, 17);
            this.lvRessourcen.Name = "lvRessourcen";
            this.lvRessourcen.Protected = false;
            this.lvRessourcen.Size = new System.Drawing.Size(522, 268);
            this.lvRessourcen.TabIndex = 1;
            this.lvRessourcen.UseCompatibleStateImageBehavior = false;
            this.lvRessourcen.View = System.Windows.Forms.View.Details;
            this.lvRessourcen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvRessourcen_ItemLöschen);
            this.lvRessourcen.SelectedIndexChanged += new System.EventHandler(this.lvRessourcen_SelectedIndexChanged);
            this.lvRessourcen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvRessourcen_ItemBearbeiten);
            // 
            // chProjektNummer
            // 
            this.chProjektNummer.Text = "Projektnr.";
            this.chProjektNummer.Width = 74;
            // 
            // chProjektName
            // 
            this.chProjektName.Text = "Projekt";
            this.chProjektName.Width = 185;
            // 
            // chMASoll
            // 
            this.chMASoll.Text = "Soll";
            this.chMASoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMASoll.Width = 80;
            // 
            // chMAIst
            // 
            this.chMAIst.Text = "Ist";
            this.chMAIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMAIst.Width = 91;
            // 
            // chMASaldo
            // 
            this.chMASaldo.Text = "Saldo";
            this.chMASaldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMASaldo.Width = 86;
            // 
            // lvProjektstunden
            // 
            this.lvProjektstunden.AllowColumnReorder = true;
            this.lvProjektstunden.BackColor = System.Drawing.SystemColors.Window;
            this.lvProjektstunden.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chStunden,
            this.chDatum,
            this.chBemerkungen});
            this.lvProjektstunden.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvProjektstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvProjektstunden.FullRowSelect = true;
            this.lvProjektstunden.GridLines = true;
            this.lvProjektstunden.HideSelection = false;
            this.lvProjektstunden.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvProjektstunden.Location = new System.Drawing.Point(3, 17);
            this.lvProjektstunden.Name = "lvProjektstunden";
            this.lvProjektstunden.Protected = false;
            this.lvProjektstunden.Size = new System.Drawing.Size(522, 276);
            this.lvProjektstunden.TabIndex = 3;
            this.lvProjektstunden.UseCompatibleStateImageBehavior = false;
            this.lvProjektstunden.View = System.Windows.Forms.View.Details;
            this.lvProjektstunden.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvProjektstunden_ItemLöschen);
            this.lvProjektstunden.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvProjektstunden_ItemHinzufügen);
            this.lvProjektstunden.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvProjektstunden_ItemBearbeiten);
            // 
            // chStunden
            // 
            this.chStunden.Text = "Stunden";
            this.chStunden.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chStunden.Width = 67;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 243;
            // 
            // chBemerkungen
            // 
            this.chBemerkungen.Text = "Bemerkungen";
            this.chBemerkungen.Width = 347;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvRessourcen);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(528, 288);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ressourcen";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lvProjektstunden);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 304);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(528, 296);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Zeiterfassung";
            // 
            // splRessourcenUndStunden
            // 
            this.splRessourcenUndStunden.Dock = System.Windows.Forms.DockStyle.Top;
            this.splRessourcenUndStunden.Location = new System.Drawing.Point(0, 288);
            this.splRessourcenUndStunden.MinExtra = 50;
            this.splRessourcenUndStunden.MinSize = 50;
            this.splRessourcenUndStunden.Name = "splRessourcenUndStunden";
            this.splRessourcenUndStunden.Size = new System.Drawing.Size(528, 16);
            this.splRessourcenUndStunden.TabIndex = 10;
            this.splRessourcenUndStunden.TabStop = false;
            // 
            // MitarbeiterRessourcenListView
            // 
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.splRessourcenUndStunden);
            this.Controls.Add(this.groupBox1);
            this.Name = "MitarbeiterRessourcenListView";
            this.Size = new System.Drawing.Size(528, 600);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Wird ausgelöst, wenn die Ressourcenliste geändert wurde (neue Ressourcen hinzugefügt
		/// bzw. gelöscht, neue Projektstunden hinzugefügt bzw. gelöscht/geändert).
		/// </summary>
		public event EventHandler Änderung;
		/// <summary>
		/// Raised after each confirmed edit, addition or deletion in either list; a cancelled
		/// dialog or a No answer raises nothing.
		/// </summary>
		private void OnÄnderung()
		{
			if (Änderung != null)
			{
				Änderung(this, EventArgs.Empty);
			}
		}
		
		public MitarbeiterRessourcenListView()
		{
			InitializeComponent();

			// The order matches the columns added in InitializeComponent: number, name, then Soll,
			// Ist and Saldo as two-decimal figures.
			lvRessourcen.SetColumnTypes(new ZephirColumnTypes[] {
																					ZephirColumnTypes.String,
																					ZephirColumnTypes.bString,
																					ZephirColumnTypes.float2End,
																					ZephirColumnTypes.float2End,
																					ZephirColumnTypes.float2End
																				});

			// The order matches chStunden, chDatum and chBemerkungen.
			lvProjektstunden.SetColumnTypes(new ZephirColumnTypes[] {
																							ZephirColumnTypes.float2End,
																							ZephirColumnTypes.Date,
																							ZephirColumnTypes.bString
																					});
		}

		/// <summary>
		/// Lädt die Ressourcenliste für einen Mitarbeiter aus der Datenbank.
		/// </summary>
		/// <param name="persID">Die ID des Mitarbeiters.</param>
		public void Laden(int persID, int leihArbID)
		{
			this.persID = persID;
			this.leihArbID = leihArbID;

			// Both collections are fetched again with the same ID pair, replacing earlier ones,
			// before the display is rebuilt.
			ressourcen = RessourcenListen.GetPersonalRessourcenListe(persID, leihArbID);
			stunden = ProjektStundenListen.GetPersonalStundenListe(persID, leihArbID);
			Neuladen();
		}

		/// <summary>
		/// Zeigt die geladene Ressourcenliste neu an.
		/// </summary>
		private void Neuladen()
		{
			lvRessourcen.Empty();
			foreach (Ressource r in ressourcen)
			{
                // One empty string per column gives SubItems an entry at every column index, which
                // the update methods write to by index.
                ListViewItem lvi = new ListViewItem(new string[lvRessourcen.Columns.Count]);
				lvi.Tag = r;
				UpdateRessourcenItem(lvi);
				lvRessourcen.Items.Add(lvi);
			}
			// The new items are unselected, so the hours list then shows all hours of the loaded
			// collection.
			ProjektstundenLaden();
		}

		/// <summary>
		/// Aktualisiert die Werte für die angezeigten SollStunden und IstStunden für alle Ressourcen in der
		/// Liste.
		/// </summary>
		private void RessourcenAktualisieren()
		{
			foreach (ListViewItem lvi in lvRessourcen.Items)
			{
				UpdateRessourcenItem(lvi);
			}
		}

		private void lvRessourcen_ItemBearbeiten(Object sender, ListViewEditEventArgs e)
		{
			RessourcenBearbeiten();
		}

		private void lvRessourcen_ItemLöschen(Object sender, ListViewEditEventArgs e)
		{
			RessourcenLöschen();
		}
        
		/// <summary>
		/// Diese Methode aktualisiert die Werte in den einzelnen SubItems.
		/// </summary>
		/// <param name="lvi">Das zu aktualisierende ListViewItem</param>
		private void UpdateRessourcenItem(ListViewItem lvi)
		{
			Ressource r = lvi.Tag as Ressource;

            if (null == r) return;
            // A resource tied to a project shows the project's number and name; otherwise the
            // Aufgabe is shown and must then be set.
            if (null != r.Projekt)
            {
                lvi.SubItems[chProjektNummer.Index].Text = r.Projekt.Nummer;
                lvi.SubItems[chProjektName.Index].Text = r.Projekt.Bezeichnung;
            }
            else
            {
                lvi.SubItems[chProjektNummer.Index].Text = r.Aufgabe.Nummer.ToString();
                lvi.SubItems[chProjektName.Index].Text = r.Aufgabe.Bezeichnung;
            }
			lvi.SubItems[chMASoll.Index].Text = r.SollStunden.ToString("n2");
            lvi.SubItems[chMAIst.Index].Text = r.IstStunden.ToString("n2");
			// Saldo is Soll minus Ist, e.g. Soll 40.00 and Ist 42.50 give -2.50, which is shown in
			// bold red.
			decimal saldo = r.SollStunden - r.IstStunden;
			lvi.SubItems[chMASaldo.Index].Text = saldo.ToString("n2");
			
			if (saldo < 0)
			{
				lvi.UseItemStyleForSubItems = false;
				lvi.SubItems[chMASaldo.Index].Font = new Font(lvi.Font, FontStyle.Bold);
				lvi.SubItems[chMASaldo.Index].ForeColor = Color.Red;
			}
			else
			{
				// The non-negative branch resets font and colour so a row that was red returns to
				// normal when redrawn.
				lvi.UseItemStyleForSubItems = false;
				lvi.SubItems[chMASaldo.Index].Font = lvi.Font;
				lvi.SubItems[chMASaldo.Index].ForeColor = lvi.ForeColor;
			}
		}

		/// <summary>
		/// Diese Methode editiert den Datensatz aus der Ressourcen-List-View
		/// </summary>
		private void RessourcenBearbeiten()
		{
			if (lvRessourcen.SelectedItems.Count == 0) return;
			if (lvRessourcen.SelectedItems[0].Tag == null) return;
			Ressource r = (Ressource) lvRessourcen.SelectedItems[0].Tag;

			// The using statement covers the following if, so the dialog is disposed once its
			// result is handled; on OK the row is redrawn from r.
			using (RessourcenDialog dlg = new RessourcenDialog(r))

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				UpdateRessourcenItem(lvRessourcen.SelectedItems[0]);
				OnÄnderung();
			}
		}

		/// <summary>
		/// Diese Methode löscht den ausgewählten Datensatz aus der Datenbank
		/// und aus der List-View.
		/// </summary>
		private void RessourcenLöschen()
		{
			if (lvRessourcen.SelectedItems.Count == 0) return;
			if (lvRessourcen.SelectedItems[0].Tag == null) return;
			try
			{
				Ressource r = (Ressource) lvRessourcen.SelectedItems[0].Tag;

				if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diesen Mitarbeiter wirklich aus dem Projekt entfernen und seine Projektstunden löschen?"),
					Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// The database delete runs first; if it throws, the catch shows a notification
					// and the collections and list stay as they were.
					r.Delete();
					ressourcen.Remove(r);
					// Matching hours are gathered first and removed afterwards, so stunden is not
					// changed while it is being enumerated.
					System.Collections.ArrayList entfernteStunden = new System.Collections.ArrayList();
					foreach (Projektstunde ps in stunden)
						if (ps.Ressource.ID == r.ID) entfernteStunden.Add(ps);
					foreach (Projektstunde ps in entfernteStunden)
						stunden.Remove(ps);
					lvRessourcen.DeleteItem(r);
					// The hours list is rebuilt because the deleted resource's rows must disappear
					// and the selection has changed.
					ProjektstundenLaden();
					OnÄnderung();
				}             
			}
			catch(Exception x)
			{
				ZephirEvents.Notification(x,Sprachtools.Translate("Löschen"));
			}
		}

		private void lvRessourcen_SelectedIndexChanged(object sender, EventArgs e)
		{
			ProjektstundenLaden();
		}

		private Ressource GewählteRessource
		{
			get
			{
				// Only the first selected item counts; null means no selection, which shows all
				// hours and disables adding.
				if (lvRessourcen.SelectedItems.Count != 0)
				{
					return (Ressource) lvRessourcen.SelectedItems[0].Tag;
				}
				return null;
			}
		}

		/// <summary>
		/// Lädt die Projektstunden für die aktuell gewählte Ressource
		/// und zeigt sie in der Liste an
		/// </summary>
		private void ProjektstundenLaden()
		{
			lvProjektstunden.Empty();

			Ressource ressource = GewählteRessource;
			// Adding is only offered with a selected resource, because a new hour entry is created
			// for GewählteRessource.
			lvProjektstunden.AllowNew = ressource != null;

			foreach (Projektstunde ps in stunden)
			{
				// With no selection every hour passes; otherwise only hours whose resource ID
				// equals the selected one.
				if (ressource == null || ressource.ID == ps.Ressource.ID)
				{
					ListViewItem lvi = new ListViewItem(new string[lvProjektstunden.Columns.Count]);

					lvi.Tag = ps;
					UpdateProjektstundenItem(lvi);
					lvProjektstunden.Items.Add(lvi);
				}
			}
		}

		/// <summary>
		/// Diese Methode aktualisiert die Werte in den einzelnen SubItems.
		/// </summary>
		/// <param name="lvi">Das zu aktualisierende ListViewItem</param>
		private void UpdateProjektstundenItem(ListViewItem lvi)
		{
			Projektstunde ps = (Projektstunde) lvi.Tag;

			lvi.SubItems[chBemerkungen.Index].Text = ps.Bemerkungen;
			lvi.SubItems[chDatum.Index].Text = Fenvito.Format.Date(ps.Datum);
			lvi.SubItems[chStunden.Index].Text = Fenvito.Format.Menge(ps.Stunden);
		}
		/// <summary>
		/// Diese Methode editiert den Datensatz aus der Projektstunden-List-View.
		/// </summary>
		private void lvProjektstunden_ItemBearbeiten(Object sender, ListViewEditEventArgs e)
		{
			if (lvProjektstunden.SelectedItems.Count == 0) return;
			if (lvProjektstunden.SelectedItems[0].Tag == null) return;
			Projektstunde ps = (Projektstunde) lvProjektstunden.SelectedItems[0].Tag;

			using (ProjektstundenDialog dlg = new ProjektstundenDialog(ps))

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				UpdateProjektstundenItem(lvProjektstunden.SelectedItems[0]);
				// After an hour change every resource row is redrawn so the displayed Soll, Ist
				// and Saldo are read again.
				RessourcenAktualisieren();
				OnÄnderung();
			}
		}
		/// <summary>
		/// Diese Methode erfasst einen neuen Datensatz in der Datenbank
		/// und zeigt ihn im List-View an.
		/// </summary>
		private void lvProjektstunden_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// The entry is added to the collection before the dialog runs and is removed again if
			// the dialog is cancelled.
			Projektstunde ps = new Projektstunde(GewählteRessource);
			stunden.Add(ps);

			using (ProjektstundenDialog dlg = new ProjektstundenDialog(ps))

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// The whole hours list is rebuilt so the new entry appears under the current
				// resource filter.
				ProjektstundenLaden();
				RessourcenAktualisieren();
				OnÄnderung();
			}
			else
			{
				stunden.Remove(ps);
			}
		}

		/// <summary>
		/// Diese Methode löscht den ausgewählten Datensatz aus der Datenbank
		/// und aus der List-View.
		/// </summary>
		private void lvProjektstunden_ItemLöschen(Object sender, ListViewEditEventArgs e)
		{
			if (lvProjektstunden.SelectedItems.Count == 0) return;
			if (lvProjektstunden.SelectedItems[0].Tag == null) return;
			try
			{
				Projektstunde ps = (Projektstunde) lvProjektstunden.SelectedItems[0].Tag;

				if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diese Projektstundenzuordnung wirklich löschen?"),
					Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// The database delete comes before removal from memory and the list; a failure
					// leaves both untouched and shows a notification.
					ps.Delete();

					stunden.Remove(ps);
					lvProjektstunden.DeleteItem(ps);

					RessourcenAktualisieren();
					OnÄnderung();
				}             
			}
			catch(Exception x)
			{
				ZephirEvents.Notification(x,Sprachtools.Translate("Löschen"));
			}
		}

		/// <summary>
		/// Setzt die Listviews ins Schreibgeschützte Format
		/// </summary>
		public void SetEdit(bool edit)
		{
			// The flag is passed through unchanged, so true sets both lists to Protected.
			lvRessourcen.Protected = edit;
			lvProjektstunden.Protected = edit;
		}
	}
}
