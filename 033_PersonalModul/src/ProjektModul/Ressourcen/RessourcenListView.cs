/*
 * A Windows Forms user control that shows two linked list views. The upper list shows project
 * resources with target, actual and balance hours. The lower list shows project hours, filtered to
 * the resource selected above. Laden stores the project and task IDs and the two collections, then
 * rebuilds both lists, and changing the upper selection reloads the lower list. Add, edit and
 * delete actions in either list open a dialog or a confirmation, change the shared collections,
 * redraw the affected rows and raise Änderung. Two flags record which list was last clicked or
 * selected, so the public Löschen deletes from that list.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace ProjektModul.Ressourcen
{
	/// <summary>
	/// Listview für Ressourcen
	/// </summary>
	public class RessourcenListView : ZephirUserControl
	{
		private System.ComponentModel.IContainer components;
		private EditableListView lvRessourcen;
		private System.Windows.Forms.ColumnHeader chMAName;
		private System.Windows.Forms.ColumnHeader chMAVName;
		private System.Windows.Forms.ColumnHeader chMASoll;
		private System.Windows.Forms.ColumnHeader chMAIst;
		private System.Windows.Forms.ColumnHeader chMASaldo;
        private EditableListView lvProjektstunden;
        private ColumnHeader chStunden;
        private ColumnHeader chDatum;
        private ColumnHeader chBemerkungen;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private ZephirSplitter splRessourcenUndStunden;
        private ColumnHeader chVorname;
        private ColumnHeader chNachname;
        private GroupBox groupBox3;

        #region Felder
        /// <summary>
        /// Laden must assign both collections before any rebuild or add runs, because they are
        /// enumerated and modified without a null check.
        /// </summary>
        private RessourcenCollection ressourcen;
        private ProjektstundenCollection stunden;
        /// <summary>
        /// The project and task IDs are used only to construct new Ressource objects in
        /// RessourcenHinzufügen.
        /// </summary>
        private int projektID;
        private int aufgabenID;

        // Felder für die zuletzt gewählte Liste
        private bool isRessourcenLV = false;
        private bool isProjektStundenLV = false;

        #endregion


		/// <summary>
		/// benutzte Ressourcen verlassen
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Child controls such as the list views and group boxes are disposed by the base
			// Control implementation; here only the designer container is released.
			base.Dispose(disposing);

        }

        #region Komponenten-Designer Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvRessourcen = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chMAName = new System.Windows.Forms.ColumnHeader();
            this.chMAVName = new System.Windows.Forms.ColumnHeader();
            this.chMASoll = new System.Windows.Forms.ColumnHeader();
            this.chMAIst = new System.Windows.Forms.ColumnHeader();
            this.chMASaldo = new System.Windows.Forms.ColumnHeader();
            this.lvProjektstunden = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chNachname = new System.Windows.Forms.ColumnHeader();
            this.chVorname = new System.Windows.Forms.ColumnHeader();
            this.chStunden = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.splRessourcenUndStunden = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvRessourcen
            // 
            this.lvRessourcen.AllowColumnReorder = true;
            this.lvRessourcen.BackColor = System.Drawing.SystemColors.Window;
            this.lvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMAName,
            this.chMAVName,
            this.chMASoll,
            this.chMAIst,
            this.chMASaldo});
            this.lvRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvRessourcen.FullRowSelect = true;
            this.lvRessourcen.GridLines = true;
            this.lvRessourcen.HideSelection = false;
            this.lvRessourcen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.OpenProperties;
            this.lvRessourcen.Location = new System.Drawing.Point(3, 17);
            this.lvRessourcen.Name = "lvRessourcen";
            this.lvRessourcen.Protected = false;
            this.lvRessourcen.Size = new System.Drawing.Size(522, 252);
            this.lvRessourcen.TabIndex = 1;
            this.lvRessourcen.UseCompatibleStateImageBehavior = false;
            this.lvRessourcen.View = System.Windows.Forms.View.Details;
            this.lvRessourcen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvRessourcen_ItemLöschen);
            this.lvRessourcen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvRessourcen_ItemHinzufügen);
            this.lvRessourcen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvRessourcen_gewaehlt);
            this.lvRessourcen.SelectedIndexChanged += new System.EventHandler(this.lvRessourcen_SelectedIndexChanged);
            this.lvRessourcen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvRessourcen_ItemBearbeiten);
            // 
            // chMAName
            // 
            this.chMAName.Text = "Name";
            this.chMAName.Width = 130;
            // 
            // chMAVName
            // 
            this.chMAVName.Text = "Vorname";
            this.chMAVName.Width = 128;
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
            this.chNachname,
            this.chVorname,
            this.chStunden,
            this.chDatum,
            this.chBemerkungen});
            this.lvProjektstunden.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvProjektstunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvProjektstunden.FullRowSelect = true;
            this.lvProjektstunden.GridLines = true;
            this.lvProjektstunden.HideSelection = false;
            this.lvProjektstunden.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.OpenProperties;
            this.lvProjektstunden.Location = new System.Drawing.Point(3, 17);
            this.lvProjektstunden.Name = "lvProjektstunden";
            this.lvProjektstunden.Protected = false;
            this.lvProjektstunden.Size = new System.Drawing.Size(516, 288);
            this.lvProjektstunden.TabIndex = 3;
            this.lvProjektstunden.UseCompatibleStateImageBehavior = false;
            this.lvProjektstunden.View = System.Windows.Forms.View.Details;
            this.lvProjektstunden.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvProjektstunden_ItemLöschen);
            this.lvProjektstunden.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvProjektstunden_ItemHinzufügen);
            this.lvProjektstunden.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvProjektstunden_gewaehlt);
            this.lvProjektstunden.SelectedIndexChanged += new System.EventHandler(this.lvProjektstunden_SelectedIndexChanged);
            this.lvProjektstunden.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvProjektstunden_ItemBearbeiten);
            // 
            // chNachname
            // 
            this.chNachname.Text = "Name";
            this.chNachname.Width = 132;
            // 
            // chVorname
            // 
            this.chVorname.Text = "Vorname";
            this.chVorname.Width = 127;
            // 
            // chStunden
            // 
            this.chStunden.Text = "Stunden";
            this.chStunden.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 90;
            // 
            // chBemerkungen
            // 
            this.chBemerkungen.Text = "Bemerkungen";
            this.chBemerkungen.Width = 243;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvRessourcen);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(528, 272);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ressourcen";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 272);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(528, 328);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Stunden";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lvProjektstunden);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(3, 17);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(522, 308);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Zeiterfassung";
            // 
            // splRessourcenUndStunden
            // 
            this.splRessourcenUndStunden.Dock = System.Windows.Forms.DockStyle.Top;
            this.splRessourcenUndStunden.Location = new System.Drawing.Point(0, 272);
            this.splRessourcenUndStunden.MinExtra = 50;
            this.splRessourcenUndStunden.MinSize = 50;
            this.splRessourcenUndStunden.Name = "splRessourcenUndStunden";
            this.splRessourcenUndStunden.Size = new System.Drawing.Size(528, 15);
            this.splRessourcenUndStunden.TabIndex = 8;
            this.splRessourcenUndStunden.TabStop = false;
            // 
            // RessourcenListView
            // 
            this.Controls.Add(this.splRessourcenUndStunden);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "RessourcenListView";
            this.Size = new System.Drawing.Size(528, 600);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Raised after each confirmed add, edit or delete in either list, so the host can react to
        /// changed data.
        /// </summary>
        public event EventHandler Änderung;
        private void OnÄnderung()
        {
            // The delegate is null while nobody has subscribed, so it is checked before invoking.
            if (Änderung != null)
                Änderung(this, EventArgs.Empty);
        }

        #region Konstruktor
        public RessourcenListView()
        {
            InitializeComponent();

            // The type array is indexed by column position, so it must be built after
            // InitializeComponent has added the columns and fixed their Index values.
            ZephirColumnTypes[] zct = new ZephirColumnTypes[lvRessourcen.Columns.Count];
            zct[chMAName.Index] = ZephirColumnTypes.Text;
            zct[chMAVName.Index] = ZephirColumnTypes.Text;
            zct[chMASaldo.Index] = ZephirColumnTypes.Betrag;
            zct[chMAIst.Index] = ZephirColumnTypes.Betrag;
            zct[chMASoll.Index] = ZephirColumnTypes.Betrag;
            lvRessourcen.SetColumnTypes(zct);

            // The Name and Vorname slots of the hours list are not assigned and keep the enum's
            // default value.
            zct = new ZephirColumnTypes[lvProjektstunden.Columns.Count];
            zct[chStunden.Index] = ZephirColumnTypes.Betrag;
            zct[chBemerkungen.Index] = ZephirColumnTypes.Text;
            zct[chDatum.Index] = ZephirColumnTypes.Datum;
            lvProjektstunden.SetColumnTypes(zct);
        }
        #endregion

        #region Externe Funktionen
        /// <summary>
        /// Lädt das Fenster und alle benötigten Daten
        /// </summary>
        /// <param name="projektID"></param>
        /// <param name="aufgabenID"></param>
        /// <param name="ressourcen"></param>
        /// <param name="stunden"></param>
        public void Laden(int projektID, int aufgabenID, RessourcenCollection ressourcen, ProjektstundenCollection stunden)
        {
            this.ressourcen = ressourcen;
            this.stunden = stunden;
            this.projektID = projektID;
            this.aufgabenID = aufgabenID;
            // Neuladen reads the collections just assigned, so the assignments must come first.
            Neuladen();
        }

        /// <summary>
        /// lädt die Ansicht neu
        /// </summary>
        private void Neuladen()
        {
            lvRessourcen.Empty();
            foreach(Ressource res in ressourcen)
            {
                // One empty string per column creates a subitem for every column index, so
                // UpdateRessourcenItem can write each column by index.
                ListViewItem lvi = new ListViewItem(new String[lvRessourcen.Columns.Count]);
                lvi.Tag = res;
                UpdateRessourcenItem(lvi);
                lvRessourcen.Items.Add(lvi);
            }
            // The rebuilt upper list has no selected item, so the lower list then shows all hours
            // and disallows new entries.
            ProjektstundenLaden();
        }

        /// <summary>
        /// aktualisiert alle Einträge in der Ressourcenauswahl
        /// </summary>
        private void RessourcenAktualisieren()
        {
            // Rows are redrawn in place rather than rebuilt, so the current selection and the
            // filtered lower list are kept.
            foreach (ListViewItem lvi in lvRessourcen.Items)
            {
                UpdateRessourcenItem(lvi);
            }
        }
        #endregion

        #region Interne Funktionen zum Ressourcen-LV
        private void lvRessourcen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            RessourcenHinzufügen();
        }

        private void lvRessourcen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            RessourcenBearbeiten();
        }

        private void lvRessourcen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            RessourcenLöschen();
        }

        ///<summary>
        ///Ändert die Darstellung in der Ressourcenliste
        ///</summary> 
        private void UpdateRessourcenItem(ListViewItem lvi)
        {
            Ressource ressource = lvi.Tag as Ressource;
            // A row whose Tag is not a Ressource is left as it is.
            if (ressource == null)
                return;
            lvi.SubItems[chMAName.Index].Text = ressource.Mitarbeiter.Kontaktdaten.Nachname;
            lvi.SubItems[chMAVName.Index].Text = ressource.Mitarbeiter.Kontaktdaten.Vorname;
            lvi.SubItems[chMASoll.Index].Text = ressource.SollStunden.ToString("n2");
            lvi.SubItems[chMAIst.Index].Text = ressource.IstStunden.ToString("n2");
            // Balance is target minus actual hours. For example, Soll 40 and Ist 42.5 give -2.50,
            // shown bold red, while Soll 40 and Ist 38 give 2.00 in the normal style.
            decimal saldo = ressource.SollStunden - ressource.IstStunden;
            lvi.SubItems[chMASaldo.Index].Text = saldo.ToString("n2");
            if (saldo < 0)
            {
                // Per-subitem font and color only take effect with UseItemStyleForSubItems false.
                // The else branch resets the style, so a row whose balance turns non-negative
                // loses the red bold look.
                lvi.UseItemStyleForSubItems = false;
                lvi.SubItems[chMASaldo.Index].Font = new Font(lvi.Font, FontStyle.Bold);
                lvi.SubItems[chMASaldo.Index].ForeColor = Color.Red;
            }
            else
            {
                lvi.UseItemStyleForSubItems = false;
                lvi.SubItems[chMASaldo.Index].Font = lvi.Font;
                lvi.SubItems[chMASaldo.Index].ForeColor = lvi.ForeColor;
            }
        }

        /// <summary>
        /// Ressource hinzufügen, ein Dialog wird dargestellt
        /// </summary>
        private void RessourcenHinzufügen()
        {
            // The new resource joins the collection before the dialog opens. Only an OK result
            // rebuilds the lists and raises Änderung.
            Ressource ressource = new Ressource(projektID, aufgabenID);
            ressourcen.Add(ressource);
            RessourcenDialog dlg = new RessourcenDialog(ressource);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Neuladen();
                OnÄnderung();
            }
        }

        /// <summary>
        /// bearbeitet die gewählte Ressource
        /// </summary> 
        private void RessourcenBearbeiten()
        {
            // Editing needs a selected row with a Tag, and only the first selected row is used.
            if (lvRessourcen.SelectedItems.Count == 0) return;
            if (lvRessourcen.SelectedItems[0].Tag == null) return;
            Ressource ress = (Ressource)lvRessourcen.SelectedItems[0].Tag;
            RessourcenDialog dlg = new RessourcenDialog(ress);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Only the edited row is redrawn; the hours list is not reloaded here.
                UpdateRessourcenItem(lvRessourcen.SelectedItems[0]);
                OnÄnderung();
            }

        }
        #endregion

        #region externe Aufrufe aus dem ProjektlinkDetails-ListView
        /// <summary>
        /// setzt flag für Aktionen auf Ressource aus Detail-Fenster
        /// </summary>
        private void lvRessourcen_gewaehlt(object sender, MouseEventArgs e)
        {
            // A mouse click marks the resource list as the target for the next Löschen call.
            isRessourcenLV = true;
            isProjektStundenLV = false;
        }
        /// <summary>
        /// setzt flag für Aktionen auf Projektstunden aus Detail-Fenster
        /// </summary>
        private void lvProjektstunden_gewaehlt(object sender, MouseEventArgs e)
        {
            isRessourcenLV = false;
            isProjektStundenLV = true;
        }

        /// <summary>
        /// Public delete entry for the host: it deletes the selected entry of the list that was
        /// last clicked or selected. Both flags are then cleared, so a second call without a new
        /// click or selection does nothing.
        /// </summary>
        public void Löschen()
        {
            if (isRessourcenLV == true && isProjektStundenLV == false)
            {
                RessourcenLöschen();
            }
            if(isRessourcenLV == false && isProjektStundenLV == true)
            {
                ProjektstundenLöschen();
            }
            isRessourcenLV = false;
            isProjektStundenLV = false;
        }

        #endregion

        #region Interne Hilfsfunktionen

        /// <summary>
        /// Objekt aus DB anhand derRessourcenID löschen
        /// </summary> 
        private void RessourcenLöschen()
        {
            if (lvRessourcen.SelectedItems.Count == 0) return;
            if (lvRessourcen.SelectedItems[0].Tag == null) return;
            try
            {
                Ressource ress = (Ressource)lvRessourcen.SelectedItems[0].Tag;
                // Delete on the object runs before the collection and the list are changed. An
                // exception from any step is caught and reported via ZephirEvents.Notification
                // under the translated title.
                if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diesen Mitarbeiter wirklich aus dem Projekt entfernen und seine Projektstunden löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ress.Delete();
                    ressourcen.Remove(ress);
                    // DeleteItem is given the Ressource object, not the ListViewItem.
                    lvRessourcen.DeleteItem(ress);
                    OnÄnderung();
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Löschen"));
            }
        }

        private void lvRessourcen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This also fires when the selection is cleared, which reloads the lower list with all
            // hours.
            ProjektstundenLaden();
            isRessourcenLV = true;
            isProjektStundenLV = false;
        }

        private void lvProjektstunden_SelectedIndexChanged(object sender, EventArgs e)
        {
            isRessourcenLV = false;
            isProjektStundenLV = true;
        }

        #endregion

        #region Projektstunden
        /// <summary>
        /// Hilfsfunktion
        /// </summary>
        private Ressource GewählteRessource
        {
            get
            {
                // Returns the first selected row's Tag, or null when nothing is selected. A
                // selected row with a null Tag also yields null.
                if (lvRessourcen.SelectedItems.Count == 0)
                    return null;
                return (Ressource)lvRessourcen.SelectedItems[0].Tag;
            }
        }

        /// <summary>
        /// lädt die Stunden in den unteren LV
        /// </summary> 
        private void ProjektstundenLaden()
        {
            lvProjektstunden.Empty();
            Ressource r = GewählteRessource;
            // Adding hours is enabled only while a resource is selected, because
            // lvProjektstunden_ItemHinzufügen builds the new hour from the selected resource.
            lvProjektstunden.AllowNew = GewählteRessource != null;
            foreach (Projektstunde ps in stunden)
            {
                // With no selection every hour is listed; otherwise only matching IDs are, e.g.
                // selected resource ID 7 shows only hours whose Ressource.ID is 7. Each hour must
                // have a non-null Ressource.
                if(r == null || r.ID == ps.Ressource.ID)
                {
                    ListViewItem lvi = new ListViewItem(new String[lvProjektstunden.Columns.Count]);
                    lvi.Tag = ps;
                    UpdateProjektstundenItem(lvi);
                    lvProjektstunden.Items.Add(lvi);
                }
            }
        }

		///<summary>
		///Ändert die Darstellung in der Projektstundenliste
		///</summary> 
		private void UpdateProjektstundenItem(ListViewItem lvi)
		{
			// The unchecked cast requires the Tag to be a Projektstunde whose Ressource,
			// Mitarbeiter and Kontaktdaten are all set.
			Projektstunde ps = (Projektstunde)lvi.Tag;
            lvi.SubItems[chVorname.Index].Text = ps.Ressource.Mitarbeiter.Kontaktdaten.Vorname;
            lvi.SubItems[chNachname.Index].Text = ps.Ressource.Mitarbeiter.Kontaktdaten.Nachname;
            lvi.SubItems[chBemerkungen.Index].Text = ps.Bemerkungen;
            lvi.SubItems[chDatum.Index].Text = Fenvito.Format.Date(ps.Datum);
            lvi.SubItems[chStunden.Index].Text = Fenvito.Format.Menge(ps.Stunden);
        }
		/// <summary>
		/// bearbeitet die gewählte Projektstunde
		/// </summary> 
		private void lvProjektstunden_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (lvProjektstunden.SelectedItems.Count == 0) return;
			if (lvProjektstunden.SelectedItems[0].Tag == null) return;
			Projektstunde ps = (Projektstunde)lvProjektstunden.SelectedItems[0].Tag;
			ProjektstundenDialog dlg = new ProjektstundenDialog(ps);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
                UpdateProjektstundenItem(lvProjektstunden.SelectedItems[0]);
                // Hours edits can affect the resource rows, so all resource rows are redrawn from
                // their objects after the hour row.
                RessourcenAktualisieren();
                OnÄnderung();
            }
		}
		/// <summary>
		/// Projektstunde hinzufügen, ein Dialog wird dargestellt
		/// </summary>
		private void lvProjektstunden_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// The hour uses the resource selected at this moment and is added to the collection
			// before the dialog opens.
			Projektstunde ps = new Projektstunde(GewählteRessource);
			stunden.Add(ps);
			ProjektstundenDialog dlg = new ProjektstundenDialog(ps);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
                // A full reload of the lower list places the new hour under the current resource
                // filter.
                ProjektstundenLaden();
                RessourcenAktualisieren();
                OnÄnderung();
            }
		}
		/// <summary>
		/// Objekt aus DB anhand derProjektstunden-ID löschen
		/// </summary> 
		private void lvProjektstunden_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			ProjektstundenLöschen();
		}

        private void ProjektstundenLöschen()
        {
            // The same guards as in RessourcenLöschen apply: a selected row with a non-null Tag is
            // required.
            if (lvProjektstunden.SelectedItems.Count == 0) return;
            if (lvProjektstunden.SelectedItems[0].Tag == null) return;
            try
            {
                Projektstunde ps = (Projektstunde)lvProjektstunden.SelectedItems[0].Tag;
                if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diese Projektstundenzuordnung wirklich löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The object is deleted first, then removed from the collection and the list.
                    // Failures are caught below and reported without changing the list.
                    ps.Delete();
                    stunden.Remove(ps);
                    lvProjektstunden.DeleteItem(ps);
                    // Resource rows are redrawn after an hour is removed, as after adding or
                    // editing one.
                    RessourcenAktualisieren();
                    OnÄnderung();
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Löschen"));
            }
        }
		#endregion
	}
}
