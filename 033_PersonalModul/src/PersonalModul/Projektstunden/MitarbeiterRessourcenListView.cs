/*
 * Shows one employee's or temporary worker's project resources in an upper list and their booked
 * project hours in a lower list. Laden fetches both collections by ID, and every handler then
 * works on those two shared collections, with each list row's Tag holding the object it shows.
 * Selecting a resource row filters the hours list to that resource and allows new hours to be
 * added for it. Resources and hours are edited, added and deleted through dialogs. After a
 * confirmed change the affected rows are redrawn and most changes raise Änderung.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Projektstunden
{
    public class MitarbeiterRessourcenListView : ZephirUserControl
    {
        /// <summary>
        /// Filled by Laden and shared by all handlers; the handlers dereference it, so Laden must
        /// run before any list action.
        /// </summary>
        private RessourcenCollection ressourcen = null;
        private ProjektstundenCollection stunden = null;
        private int leihArbID;
        private int persID;
        private IContainer components;
        public EditableListView lvRessourcen;
        private ColumnHeader chMASoll;
        private ColumnHeader chMAIst;
        private ColumnHeader chMASaldo;
        private EditableListView lvProjektstunden;
        private ColumnHeader chStunden;
        private ColumnHeader chDatum;
        private ColumnHeader chBemerkungen;
        private GroupBox groupBox1;
        private ColumnHeader chProjektName;
        private ColumnHeader chProjektNummer;
        private GroupBox groupBox3;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splRessourcenUndStunden;

        /// <summary>
        /// Raised after resource edits and deletions and after hour edits, additions and deletions;
        /// adding a resource rebuilds the list without raising it.
        /// </summary>
        public event EventHandler Änderung;

        /// <summary>
        /// When no user is logged in, the column types are left unset and only the designed layout
        /// is built.
        /// </summary>
        public MitarbeiterRessourcenListView()
        {
            InitializeComponent();
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;
            // Each array is sized to its list's column count and filled by each header's Index, so
            // the column order in InitializeComponent does not matter here.
            ZephirColumnTypes[] zephirColumnTypes1 = new ZephirColumnTypes[lvRessourcen.Columns.Count];
            zephirColumnTypes1[chProjektName.Index] = ZephirColumnTypes.Text;
            zephirColumnTypes1[chProjektNummer.Index] = ZephirColumnTypes.Int32;
            zephirColumnTypes1[chMASaldo.Index] = ZephirColumnTypes.Decimal;
            zephirColumnTypes1[chMAIst.Index] = ZephirColumnTypes.Decimal;
            zephirColumnTypes1[chMASoll.Index] = ZephirColumnTypes.Decimal;
            lvRessourcen.SetColumnTypes(zephirColumnTypes1);
            ZephirColumnTypes[] zephirColumnTypes2 = new ZephirColumnTypes[lvProjektstunden.Columns.Count];
            zephirColumnTypes2[chStunden.Index] = ZephirColumnTypes.Decimal;
            zephirColumnTypes2[chBemerkungen.Index] = ZephirColumnTypes.Text;
            zephirColumnTypes2[chDatum.Index] = ZephirColumnTypes.Date;
            lvProjektstunden.SetColumnTypes(zephirColumnTypes2);
        }

        /// <summary>
        /// First selected row's Ressource, or null when no row is selected.
        /// </summary>
        public Ressource GewählteRessource
        {
            get
            {
                if (lvRessourcen.SelectedItems.Count != 0)
                    return (Ressource) lvRessourcen.SelectedItems[0].Tag;
                return null;
            }
        }

        /// <summary>
        /// Exactly one of the two IDs is expected to identify the person; both are kept for
        /// RessourcenHinzufügen.
        /// </summary>
        public void Laden(int PersID, int LeihArbID)
        {
            this.persID = PersID;
            this.leihArbID = LeihArbID;
            this.ressourcen = RessourcenListen.GetPersonalRessourcenListe(this.persID, this.leihArbID);
            this.stunden = ProjektStundenListen.GetPersonalStundenListe(this.persID, this.leihArbID);
            this.Neuladen();
        }

        /// <summary>
        /// Rebuilds every resource row, then refills the hours list; the new rows are added
        /// unselected.
        /// </summary>
        private void Neuladen()
        {
            this.lvRessourcen.Empty();
            foreach (Ressource ressourcen in this.ressourcen)
            {
                // The row gets one empty cell per column so that UpdateRessourcenItem can write
                // cells by column index.
                ListViewItem Lvi = new ListViewItem(new string[this.lvRessourcen.Columns.Count]);
                Lvi.Tag = ressourcen;
                this.UpdateRessourcenItem(Lvi);
                this.lvRessourcen.Items.Add(Lvi);
            }
            this.ProjektstundenLaden();
        }

        private void OnÄnderung()
        {
            if (this.Änderung == null)
                return;
            this.Änderung(this, EventArgs.Empty);
        }

        private void ProjektstundenLaden()
        {
            this.lvProjektstunden.Empty();
            Ressource gewählteRessource = this.GewählteRessource;
            // New hours need a resource because the Projektstunde constructor throws on null, so
            // adding is only allowed while a row is selected.
            this.lvProjektstunden.AllowNew = this.GewählteRessource != null;
            foreach (Projektstunde stunden in this.stunden)
            {
                // With no resource selected, every loaded hour is listed; otherwise only those
                // whose resource ID matches.
                if (gewählteRessource == null || gewählteRessource.ID == stunden.Ressource.ID)
                {
                    ListViewItem Lvi = new ListViewItem(new string[this.lvProjektstunden.Columns.Count]);
                    Lvi.Tag = stunden;
                    this.UpdateProjektstundenItem(Lvi);
                    this.lvProjektstunden.Items.Add(Lvi);
                }
            }
        }

        /// <summary>
        /// Redraws every resource row from its Ressource after an hour changed, so the Soll, Ist
        /// and Saldo cells show the current values.
        /// </summary>
        private void RessourcenAktualisieren()
        {
            foreach (ListViewItem Lvi in this.lvRessourcen.Items)
                this.UpdateRessourcenItem(Lvi);
        }

        private void RessourcenBearbeiten()
        {
            if (this.lvRessourcen.SelectedItems.Count == 0 || this.lvRessourcen.SelectedItems[0].Tag == null)
                return;
            // The dialog edits the existing Ressource in place; the row is redrawn only when the
            // dialog returns OK.
            using (RessourcenDialog ressourcenDialog = new RessourcenDialog((Ressource) this.lvRessourcen.SelectedItems[0].Tag, false, null, null))
            {
                if (ressourcenDialog.ShowDialog(this) != DialogResult.OK)
                    return;
                this.UpdateRessourcenItem(this.lvRessourcen.SelectedItems[0]);
                this.OnÄnderung();
            }
        }

        private void RessourcenHinzufügen()
        {
            Personal Pers = null;
            Leiharbeiter.Leiharbeiter leiharbeiter = null;
            // A valid person ID takes precedence over the temporary worker ID; if neither is
            // valid, both are passed to the dialog as null.
            if (DatensatzToolkit.IsValidID(this.persID))
                Pers = new Personal(this.persID);
            else if (DatensatzToolkit.IsValidID(this.leihArbID))
                leiharbeiter = new Leiharbeiter.Leiharbeiter(this.leihArbID);
            using (RessourcenDialog ressourcenDialog = new RessourcenDialog(null, true, Pers, leiharbeiter))
            {
                if (DialogResult.OK != ressourcenDialog.ShowDialog(this))
                    return;
                this.ressourcen.Add(ressourcenDialog.Ressource);
                // A full rebuild is used because a new row has to be created, and the current
                // selection is lost.
                this.Neuladen();
            }
        }

        private void RessourcenLöschen()
        {
            if (this.lvRessourcen.SelectedItems.Count == 0 || this.lvRessourcen.SelectedItems[0].Tag == null)
                return;
            try
            {
                Ressource tag = (Ressource) this.lvRessourcen.SelectedItems[0].Tag;
                if (MessageBox.Show(Sprachtools.Translate("Möchten Sie diesen Mitarbeiter wirklich aus dem Projekt entfernen und seine Projektstunden löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;
                // The record is deleted first and then removed from the collection and from the
                // list.
                tag.Delete();
                this.ressourcen.Remove(tag);
                this.lvRessourcen.DeleteItem(tag);
                // Iterating over an ArrayList copy lets the loop remove entries from this.stunden
                // without changing the collection it enumerates. The resource's hours are dropped
                // only from this in-memory collection.
                foreach (Projektstunde stunde in new System.Collections.ArrayList(this.stunden))
                    if (stunde.Ressource.ID == tag.ID)
                        this.stunden.Remove(stunde);
                this.ProjektstundenLaden();
                this.OnÄnderung();
            }
            catch (Exception ex)
            {
                // Any exception from the deletion steps is shown to the user instead of being
                // rethrown; steps already done stay done.
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ex, Sprachtools.Translate("Löschen"));
            }
        }

        public void SetEdit(bool Edit)
        {
            // Passes the flag unchanged to the Protected property of both lists.
            this.lvRessourcen.Protected = Edit;
            this.lvProjektstunden.Protected = Edit;
        }

        private void UpdateProjektstundenItem(ListViewItem Lvi)
        {
            Projektstunde Tag = (Projektstunde) Lvi.Tag;
            Lvi.SubItems[this.chBemerkungen.Index].Text = Tag.Bemerkungen;
            Lvi.SubItems[this.chDatum.Index].Text = WindowsControlLibrary.Misc.Format.Date(Tag.Datum);
            Lvi.SubItems[this.chStunden.Index].Text = WindowsControlLibrary.Misc.Format.Menge(Tag.Stunden);
        }

        /// <summary>
        /// Rows without a Ressource tag are left untouched. The project's number and name are
        /// preferred, with the task's used when no project is set.
        /// </summary>
        private void UpdateRessourcenItem(ListViewItem Lvi)
        {
            Ressource tag = Lvi.Tag as Ressource;
            if (tag == null)
                return;
            if (tag.Projekt != null)
            {
                Lvi.SubItems[this.chProjektNummer.Index].Text = tag.Projekt.Nummer;
                Lvi.SubItems[this.chProjektName.Index].Text = tag.Projekt.Bezeichnung;
            }
            else
            {
                Lvi.SubItems[this.chProjektNummer.Index].Text = tag.Aufgabe.Nummer.ToString();
                Lvi.SubItems[this.chProjektName.Index].Text = tag.Aufgabe.Bezeichnung;
            }
            Lvi.SubItems[this.chMASoll.Index].Text = tag.SollStunden.ToString("n2");
            Lvi.SubItems[this.chMAIst.Index].Text = tag.IstStunden.ToString("n2");
            // Saldo is Soll minus Ist. For example, Soll 40 and Ist 42.5 give -2.50, shown bold
            // and red, while Soll 40 and Ist 30 give 10.00 in the row's normal style.
            decimal d = tag.SollStunden - tag.IstStunden;
            Lvi.SubItems[this.chMASaldo.Index].Text = d.ToString("n2");
            if (d < new decimal())
            {
                Lvi.UseItemStyleForSubItems = false;
                Lvi.SubItems[this.chMASaldo.Index].Font = new Font(Lvi.Font, FontStyle.Bold);
                Lvi.SubItems[this.chMASaldo.Index].ForeColor = Color.Red;
            }
            else
            {
                // Resetting the font and colour restores a row that was red before an edit made
                // its balance non-negative.
                Lvi.UseItemStyleForSubItems = false;
                Lvi.SubItems[this.chMASaldo.Index].Font = Lvi.Font;
                Lvi.SubItems[this.chMASaldo.Index].ForeColor = Lvi.ForeColor;
            }
        }

        private void lvProjektstunden_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (this.lvProjektstunden.SelectedItems.Count == 0 || this.lvProjektstunden.SelectedItems[0].Tag == null)
                return;
            // The dialog edits the selected Projektstunde in place. After OK the resource rows are
            // redrawn as well, because their figures may depend on the hours.
            using (ProjektstundenDialog projektstundenDialog = new ProjektstundenDialog((Projektstunde) this.lvProjektstunden.SelectedItems[0].Tag))
            {
                if (projektstundenDialog.ShowDialog(this) != DialogResult.OK)
                    return;
                this.UpdateProjektstundenItem(this.lvProjektstunden.SelectedItems[0]);
                this.RessourcenAktualisieren();
                this.OnÄnderung();
            }
        }

        private void lvProjektstunden_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // The new entry joins the collection before the dialog opens and is removed again if
            // the dialog is not confirmed with OK.
            Projektstunde projektstunde = new Projektstunde(this.GewählteRessource);
            this.stunden.Add(projektstunde);
            using (ProjektstundenDialog projektstundenDialog = new ProjektstundenDialog(projektstunde))
            {
                if (projektstundenDialog.ShowDialog(this) != DialogResult.OK)
                {
                    this.stunden.Remove(projektstunde);
                    return;
                }
                // The filtered list is rebuilt instead of adding one row, so the new entry appears
                // only if it belongs to the selected resource.
                this.ProjektstundenLaden();
                this.RessourcenAktualisieren();
                this.OnÄnderung();
            }
        }

        private void lvProjektstunden_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (this.lvProjektstunden.SelectedItems.Count == 0 || this.lvProjektstunden.SelectedItems[0].Tag == null)
                return;
            try
            {
                Projektstunde tag = (Projektstunde) this.lvProjektstunden.SelectedItems[0].Tag;
                if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Projektstundenzuordnung wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;
                // Deletes the record, then drops it from the collection and from the list;
                // failures are reported like resource deletions.
                tag.Delete();
                this.stunden.Remove(tag);
                this.lvProjektstunden.DeleteItem(tag);
                this.RessourcenAktualisieren();
                this.OnÄnderung();
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ex, Sprachtools.Translate("Löschen"));
            }
        }

        private void lvRessourcen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            this.RessourcenBearbeiten();
        }

        private void lvRessourcen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            this.RessourcenHinzufügen();
        }

        private void lvRessourcen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            this.RessourcenLöschen();
        }

        private void lvRessourcen_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ProjektstundenLaden();
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose rather than from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docked controls are laid out in reverse order of addition. groupBox1, added last, takes
        /// the top 288 pixels, the splitter sits below it, and groupBox3 fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvRessourcen = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chProjektNummer = new ColumnHeader();
            this.chProjektName = new ColumnHeader();
            this.chMASoll = new ColumnHeader();
            this.chMAIst = new ColumnHeader();
            this.chMASaldo = new ColumnHeader();
            this.lvProjektstunden = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chStunden = new ColumnHeader();
            this.chDatum = new ColumnHeader();
            this.chBemerkungen = new ColumnHeader();
            this.groupBox1 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.splRessourcenUndStunden = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            this.lvRessourcen.AllowColumnReorder = true;
            this.lvRessourcen.AllowNew = true;
            this.lvRessourcen.BackColor = SystemColors.Window;
            this.lvRessourcen.Columns.AddRange(new ColumnHeader[5]
            {
                this.chProjektNummer,
                this.chProjektName,
                this.chMASoll,
                this.chMAIst,
                this.chMASaldo
            });
            this.lvRessourcen.Dock = DockStyle.Fill;
            this.lvRessourcen.ForeColor = SystemColors.ControlText;
            this.lvRessourcen.FullRowSelect = true;
            this.lvRessourcen.GridLines = true;
            this.lvRessourcen.HideSelection = false;
            this.lvRessourcen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvRessourcen.Location = new Point(3, 17);
            this.lvRessourcen.Name = "lvRessourcen";
            this.lvRessourcen.Protected = false;
            this.lvRessourcen.Size = new Size(522, 268);
            this.lvRessourcen.TabIndex = 1;
            this.lvRessourcen.UseCompatibleStateImageBehavior = false;
            this.lvRessourcen.View = View.Details;
            this.lvRessourcen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvRessourcen_ItemLöschen);
            this.lvRessourcen.SelectedIndexChanged += new EventHandler(this.lvRessourcen_SelectedIndexChanged);
            this.lvRessourcen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvRessourcen_ItemBearbeiten);
            this.lvRessourcen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvRessourcen_ItemHinzufügen);
            this.chProjektNummer.Text = "Projektnr.";
            this.chProjektNummer.Width = 74;
            this.chProjektName.Text = "Projekt";
            this.chProjektName.Width = 185;
            this.chMASoll.Text = "Soll";
            this.chMASoll.TextAlign = HorizontalAlignment.Right;
            this.chMASoll.Width = 80;
            this.chMAIst.Text = "Ist";
            this.chMAIst.TextAlign = HorizontalAlignment.Right;
            this.chMAIst.Width = 91;
            this.chMASaldo.Text = "Saldo";
            this.chMASaldo.TextAlign = HorizontalAlignment.Right;
            this.chMASaldo.Width = 86;
            this.lvProjektstunden.AllowColumnReorder = true;
            this.lvProjektstunden.BackColor = SystemColors.Window;
            this.lvProjektstunden.Columns.AddRange(new ColumnHeader[3]
            {
                this.chStunden,
                this.chDatum,
                this.chBemerkungen
            });
            this.lvProjektstunden.Dock = DockStyle.Fill;
            this.lvProjektstunden.ForeColor = SystemColors.ControlText;
            this.lvProjektstunden.FullRowSelect = true;
            this.lvProjektstunden.GridLines = true;
            this.lvProjektstunden.HideSelection = false;
            this.lvProjektstunden.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvProjektstunden.Location = new Point(3, 17);
            this.lvProjektstunden.Name = "lvProjektstunden";
            this.lvProjektstunden.Protected = false;
            this.lvProjektstunden.Size = new Size(522, 276);
            this.lvProjektstunden.TabIndex = 3;
            this.lvProjektstunden.UseCompatibleStateImageBehavior = false;
            this.lvProjektstunden.View = View.Details;
            this.lvProjektstunden.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvProjektstunden_ItemLöschen);
            this.lvProjektstunden.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvProjektstunden_ItemHinzufügen);
            this.lvProjektstunden.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvProjektstunden_ItemBearbeiten);
            this.chStunden.Text = "Stunden";
            this.chStunden.TextAlign = HorizontalAlignment.Right;
            this.chStunden.Width = 67;
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 243;
            this.chBemerkungen.Text = "Bemerkungen";
            this.chBemerkungen.Width = 347;
            this.groupBox1.Controls.Add((Control) this.lvRessourcen);
            this.groupBox1.Dock = DockStyle.Top;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(528, 288);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ressourcen";
            this.groupBox3.Controls.Add((Control) this.lvProjektstunden);
            this.groupBox3.Dock = DockStyle.Fill;
            this.groupBox3.Location = new Point(0, 304);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(528, 296);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Zeiterfassung";
            this.splRessourcenUndStunden.Dock = DockStyle.Top;
            this.splRessourcenUndStunden.Location = new Point(0, 288);
            this.splRessourcenUndStunden.MinExtra = 50;
            this.splRessourcenUndStunden.MinSize = 50;
            this.splRessourcenUndStunden.Name = "splRessourcenUndStunden";
            this.splRessourcenUndStunden.Size = new Size(528, 16);
            this.splRessourcenUndStunden.TabIndex = 10;
            this.splRessourcenUndStunden.TabStop = false;
            this.Controls.Add((Control) this.groupBox3);
            this.Controls.Add((Control) this.splRessourcenUndStunden);
            this.Controls.Add((Control) this.groupBox1);
            this.Name = nameof (MitarbeiterRessourcenListView);
            this.Size = new Size(528, 600);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
