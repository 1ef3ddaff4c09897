/*
 * Edits work areas (Werkbereich records), each attached to a node of an area tree in the search
 * panel, and manages the resources assigned to them. Selecting a tree node loads a Bereich by the
 * node's Tag id, MaskenLaden copies the Bereich and its Werkbereich into the Stammdaten controls,
 * and Speichern writes them back. The fields aktBereich, geladen, VerwerfenWerkbereich and the
 * base edit mode flag link the handlers, and UpdateButtons plus UpdateDragDrop recompute the tool
 * bar and drag-drop state after each change. Verwerfen uses the Werkbereich kept by Bearbeiten, or
 * by a refused Speichern, to restore or delete the linked Werkbereich row.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PersonalModul.Unternehmensstruktur;
using PPS;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.ZephirEinrichtung;
namespace PPS.Organisationseinheiten
{
	/// <summary>
	/// The base form calls the overrides below (Neu, Bearbeiten, Löschen, Speichern, Verwerfen,
	/// MaskenLaden, UpdateButtons) from its tool bar and menus. They all act on aktBereich.
	/// </summary>
	public class WerkbereichFormular : ZephirBaseForm3
	{
		/// <summary>
		/// Exposes the current Bereich to the base form. treeBereiche_BeforeSelect also reads its
		/// Modified flag here to block leaving unsaved changes.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return this.aktBereich;
			}
		}

		/// <summary>
		/// Plain editing use: not a search dialog and not terminal mode.
		/// </summary>
		public WerkbereichFormular() : this(false, false)
		{
		}

		public WerkbereichFormular(bool suche, bool terminal) : base((CallaTia.LizenzTyp)196649, "5A")
		{
			this.InitializeComponent();

            // Without a logged-in user the constructor stops right after the layout is built, so
            // user, dbConn and every tree and list event handler stay unset.
            if (User.Current == null)
            {
                return;
 			}

		    this.user = User.Current;
            this.dbConn = this.user.Datenbankverbindung;
		    this.suche = suche;
            base.SecurityLevel = 2;
			this.InitZephirBaseClass(this.ucSuchPanel, this.tabControl2, suche);
            this.ucSuchPanel.Terminal = terminal;
			this.ucSuchPanel.treeBereiche.User = this.user;
			this.ucSuchPanel.User = this.user;
			this.ucSuchPanel.treeBereiche.PPSmodul = true;
			this.ucSuchPanel.treeBereiche.Init(0);
			// Starts with an empty mask until an area is picked.
			LeereMaskeLaden(this.tabControl2);
			this.UpdateButtons();
			this.ucSuchPanel.treeBereiche.AfterLabelEdit += new NodeLabelEditEventHandler(this.BereicheTreeView_AfterLabelEdit);
			this.ucSuchPanel.treeBereiche.BeforeSelect += new TreeViewCancelEventHandler(this.treeBereiche_BeforeSelect);
			this.ucSuchPanel.treeBereiche.AfterSelect += new TreeViewEventHandler(this.BereicheTreeView_AfterSelect);
			this.ucSuchPanel.treeBereiche.Click += new EventHandler(this.treeBereiche_Click);
			this.ucSuchPanel.treeBereiche.DoubleClick += new EventHandler(this.treeBereiche_DoubleClick);
			this.ucSuchPanel.treeBereiche.NeuerHauptbereich += new EventHandler(this.treeBereiche_NeuerHauptbereich);
			this.ucSuchPanel.treeBereiche.NeuerUnterbereich += new EventHandler(this.treeBereiche_NeuerUnterbereich);
			// Opens read-only. Editiermodus also locks both date pickers, which only show stored
			// values.
			this.Editiermodus(false);
			this.ucSuchPanel.LvRessourcen.GotFocus += new EventHandler(this.LvRessourcen_GotFocus);
			this.ucSuchPanel.treeBereiche.GotFocus += new EventHandler(this.WerkbereichTreeView_GotFocus);
			base.ChangedHandlerInstallieren(this.tabControl2);
			// The suffix is added only in the fallback branch. With WKZ "EUR" the label reads
			// "EUR"; with an empty WKZ and Kurzbez "€" it reads "€ / m²".
			this.label3.Text = ((this.user.Mandant.Währung.WKZ != "") ? this.user.Mandant.Währung.WKZ : (this.user.Mandant.Währung.Kurzbez + " / m²"));
			this.einrichtung = ZephirEinrichtung.GetEinrichtung();
			// Builds a standard numeric format string from the configured decimal places, e.g. 2
			// gives "n2", so area costs show two decimals.
			this.tbFlächenkosten.Format = "n" + this.einrichtung.EinzelpreiseNKS_PPS;
			this.tsÄnderungen.Visible = true;
            // Terminal mode hides the Erweitern button and the tab control, leaving only the
            // search panel.
            if (terminal)
			{
				this.buErweitern.Visible = false;
				this.SetTabControlAnzeigen(false);
			}
            // Replaces the third separator with a plain one and adds "Verschieben", which moves
            // every listed resource (miVerschiebenAll_Click). OnContextMenuAnpassen removes
            // miSeparator3 again if it has come back.
            this.itemMenu.MenuItems.Remove(this.miSeparator3);
			this.itemMenu.MenuItems.Add("-");
			this.itemMenu.MenuItems.Add("Verschieben", new EventHandler(this.miVerschiebenAll_Click));
		}

		/// <summary>
		/// While the resource list has focus, Löschen is disabled. ProcessCmdKey's Delete key then
		/// reaches Löschen, which returns at once because tsLöschen is off.
		/// </summary>
		private void LvRessourcen_GotFocus(object sender, EventArgs e)
		{
			this.tsLöschen.Enabled = false;
			this.ucSuchPanel.treeBereiche.löschbar = false;
		}

		/// <summary>
		/// For the resource list the item menu keeps only the entries not removed here, among them
		/// the Verschieben entry added in the constructor.
		/// </summary>
		protected override void OnContextMenuAnpassen(ZephirListView lv)
		{
			if (lv == this.ucSuchPanel.LvRessourcen)
			{
				this.itemMenu.MenuItems.Remove(this.miNeu);
				this.itemMenu.MenuItems.Remove(this.miSeparator1);
				this.itemMenu.MenuItems.Remove(this.miLöschen);
				this.itemMenu.MenuItems.Remove(this.miBearbeiten);
				this.itemMenu.MenuItems.Remove(this.miSeparator2);
				if (this.itemMenu.MenuItems.Contains(this.miSeparator3))
					this.itemMenu.MenuItems.Remove(this.miSeparator3);
				// Löschen and the tree's delete key act on the picked area again (off with none), as on the tree's focus.
				this.tsLöschen.Enabled = this.ucSuchPanel.treeBereiche.SelectedNode != null;
				this.ucSuchPanel.treeBereiche.löschbar = this.tsLöschen.Enabled && base.PermSet.Delete;
			}
		}

		/// <summary>
		/// Asks first, with No as the default button. Each item's Tag must hold a boxed int, and a
		/// Werkbereich must be loaded. Only ApplicationException is caught, so a failed cast or a
		/// null Werkbereich propagates.
		/// </summary>
		private void miVerschiebenAll_Click(object sender, EventArgs e)
		{
            var list = new ArrayList();
            var result = MessageBox.Show(this, Sprachtools.Translate("Wollen Sie alle Ressourcen aus der Zuordnung in einen anderen Werkbereich verschieben?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			
			if (result == DialogResult.Yes)
			{
				try
				{
					// Copies the items into an array so the dialog gets a snapshot of the list
					// rather than the live collection.
					var oList = new ListViewItem[this.ucSuchPanel.LvRessourcen.Items.Count];
					this.ucSuchPanel.LvRessourcen.Items.CopyTo(oList, 0);
					foreach (ListViewItem item in oList)
					{
						list.Add((int)item.Tag);
					}
					using (var werkbereichsverschiebung = new Werkbereichsverschiebung(list, oList, this.aktBereich.Werkbereich.ID))
					{
						werkbereichsverschiebung.ShowDialog(this);
					}
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
				}
			}
		}

		/// <summary>
		/// Same flow as miVerschiebenAll_Click, but without the confirmation prompt and limited to
		/// the selected resources.
		/// </summary>
		private void miVerschieben_Click(object sender, EventArgs e)
		{
            var list = new ArrayList();
		    try
			{
				var array = new ListViewItem[this.ucSuchPanel.LvRessourcen.SelectedItems.Count];
				this.ucSuchPanel.LvRessourcen.SelectedItems.CopyTo(array, 0);
				foreach (ListViewItem item in array)
				{
					list.Add((int)item.Tag);
				}
				using (var werkbereichsverschiebung = new Werkbereichsverschiebung(list, array, this.aktBereich.Werkbereich.ID))
				{
					werkbereichsverschiebung.ShowDialog(this);
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Shows the change history of the current Bereich by its ID; with no Bereich loaded it
		/// does nothing.
		/// </summary>
		protected override void ÄnderungsHistorie()
		{
			if (this.aktBereich == null)
			{
				return;
			}
			using (var phistoryAnzeigeDialog = new PPSHistoryAnzeigeDialog(HistoryTables.Werkbereich, this.aktBereich.ID, ""))
			{
				phistoryAnzeigeDialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// Shows the change overview for the whole Werkbereich table, independent of the selection.
		/// </summary>
		protected override void ÄnderungsÜbersicht()
		{
			using (var você = new PPSÄnderungsübersichtFormular(HistoryTables.Werkbereich))
			{
				você.ShowDialog(this);
			}
		}

		/// <summary>
		/// With a node selected, edit, copy and delete are offered and Neu is not; with none, only
		/// Neu. A later UpdateButtons call turns tsKopieren off again.
		/// </summary>
		private void WerkbereichTreeView_GotFocus(object sender, EventArgs e)
		{
			if (this.ucSuchPanel.treeBereiche.SelectedNode != null)
			{
				this.tsKopieren.Enabled = true;
				this.tsBearbeiten.Enabled = true;
				this.tsNeu.Enabled = false;
				this.tsLöschen.Enabled = true;
				// the tree's own "Löschen" deletes at once: only with the right the tool bar's Löschen asks
				this.ucSuchPanel.treeBereiche.löschbar = base.PermSet.Delete;
				return;
			}
			this.tsKopieren.Enabled = false;
			this.tsBearbeiten.Enabled = false;
			this.tsNeu.Enabled = true;
			this.tsLöschen.Enabled = false;
			this.ucSuchPanel.treeBereiche.löschbar = false;
		}

		/// <summary>
		/// The Bezeichnung box stays disabled for a locked (Gesperrt) Bereich even in edit mode.
		/// The dates stay protected in both modes.
		/// </summary>
		protected override void Editiermodus(bool editable)
		{
			base.Editiermodus(editable);
			if (this.aktBereich != null)
			{
				this.tbBezeichnung.Enabled = !this.aktBereich.Gesperrt;
			}
			this.dateAngelegtAm.Protected = true;
			this.dateLetzteAenderung.Protected = true;
		}

		/// <summary>
		/// Fills the mask from aktBereich and does nothing without one. The Werkbereich fields and
		/// the resource list are filled only when a Werkbereich is linked; otherwise they are
		/// cleared.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (this.aktBereich == null)
			{
				return;
			}
			try
			{
				// The mode is saved because the Editiermodus(false) call below would overwrite it;
				// it is restored after filling, so the controls change while read-only.
				var editiermodus = this.editiermodus;
				this.Editiermodus(false);
				this.tbBezeichnung.Enabled = !this.aktBereich.Gesperrt;
				// geladen keeps Bezeichnung and Beschreibung from being refilled on repeated
				// calls, so text typed after the first load survives. BereichLaden, Neu, Verwerfen
				// and AfterSelect reset it.
				if (!this.geladen)
				{
					this.UpdateButtons();
					this.tbBezeichnung.Text = this.aktBereich.Bezeichnung;
					this.riBeschreibung.Text = this.aktBereich.Bemerkung;
					this.geladen = true;
				}
				// WerkbereichID 0 means the Bereich has no Werkbereich, so the casts below are
				// done only when one exists.
				if (this.aktBereich.WerkbereichID != 0)
				{
					this.tbNummer.Text = ((Werkbereich)this.aktBereich.Werkbereich).Nummer;
					this.tbMatchCode.Text = ((Werkbereich)this.aktBereich.Werkbereich).MatchCode;
					this.tbFlächenkosten.Value = ((Werkbereich)this.aktBereich.Werkbereich).FlächenKostenProQm;
					this.cbStandardwerkbereich.Checked = ((Werkbereich)this.aktBereich.Werkbereich).Standardwerkbereich;
					this.dateAngelegtAm.Value = ((Werkbereich)this.aktBereich.Werkbereich).AngelegtAm;
					this.dateLetzteAenderung.ZephirValue = ((Werkbereich)this.aktBereich.Werkbereich).LetzteÄnderung;
					this.ucSuchPanel.Fill_lvRessourcen(this.aktBereich.WerkbereichID);
				}
				else
				{
					this.dateAngelegtAm.ZephirValue = null;
					this.dateLetzteAenderung.ZephirValue = null;
					this.tbNummer.Text = "";
					this.tbMatchCode.Text = "";
					this.tbFlächenkosten.Value = 0m;
					this.cbStandardwerkbereich.Checked = false;
					this.ucSuchPanel.LvRessourcen.Items.Clear();
				}
				this.Editiermodus(editiermodus);
				this.UpdateDragDrop();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// isEdited means unsaved or new data; calVorhanden means a Werkbereich is linked. Saving,
		/// discarding, Neu, OK and history all need calVorhanden. For example, a modified Bereich
		/// with WerkbereichID 0 can be neither saved nor discarded.
		/// </summary>
		protected override void UpdateButtons()
		{
			var isEdited = this.aktBereich != null && (this.aktBereich.Modified || this.aktBereich.IsNew);
			var calVorhanden = this.aktBereich != null && this.aktBereich.WerkbereichID != 0;
			
			this.tsVerwerfen.Enabled = (isEdited && calVorhanden);
			this.tsSpeichern.Enabled = (isEdited && calVorhanden);
			this.tsNeu.Enabled = calVorhanden;
			this.tsBearbeiten.Enabled = !(this.aktBereich == null || this.editiermodus || !calVorhanden);
			// Deleting needs a stored Bereich (nonzero BereichID, not new), no edit in progress
			// and a linked Werkbereich.
			this.tsLöschen.Enabled = (this.aktBereich != null && this.aktBereich.BereichID != 0 && !this.aktBereich.IsNew && !this.editiermodus && calVorhanden);
			this.ucSuchPanel.treeBereiche.löschbar = this.tsLöschen.Enabled && base.PermSet.Delete;
			// Copy and print stay off because Kopieren, Drucken and Schnelldrucken do nothing.
			this.tsKopieren.Enabled = false;
			this.tsDrucken.Enabled = false;
			this.tsÄnderungen.Enabled = calVorhanden;
			this.buOK.Enabled = calVorhanden;
			this.UpdateDragDrop();
			base.PrepareButtons(this.suche);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// While a field is being edited, or a tree label is in rename mode, the configured
			// delete key goes to normal text handling. Otherwise it deletes the area and is
			// consumed.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Delete))
			{
				if (this.editiermodus || (this.ucSuchPanel.treeBereiche.SelectedNode != null && this.ucSuchPanel.treeBereiche.SelectedNode.IsEditing))
				{
					return base.ProcessCmdKey(ref msg, keyData);
				}
				this.Löschen();
				return true;
			}
			else
			{
				// Ctrl+F7 forces Save on so Speicherabfrage and Speichern can act. It then clears
				// the selection, so Neu inserts a top-level area. It stops early only when
				// Speicherabfrage returns true, the save fails and a Bereich is loaded.
				if (keyData == (Keys.F7 | Keys.Control))
				{
					this.tsSpeichern.Enabled = true;
					if (this.Speicherabfrage() && !this.Speichern() && this.aktBereich != null)
					{
						return true;
					}
					this.selectedNode = null;
					this.ucSuchPanel.treeBereiche.SelectedNode = null;
					this.Neu();
					return true;
				}
				else
				{
					// Return in the tree records the node but still passes the key to the base
					// form.
					if (keyData == Keys.Return && this.ucSuchPanel.treeBereiche.Focused)
					{
						this.selectedNode = this.ucSuchPanel.treeBereiche.SelectedNode;
					}
					return base.ProcessCmdKey(ref msg, keyData);
				}
			}
		}

		/// <summary>
		/// Needs the New right, an enabled Neu button and a positive Speicherabfrage. When the
		/// resource list has focus and a node is selected, it assigns resources to the current
		/// Werkbereich instead of creating an area.
		/// </summary>
		protected override void Neu()
		{
			if (!base.PermSet.New || !this.tsNeu.Enabled || !this.Speicherabfrage())
			{
				return;
			}
			this.geladen = false;
			try
			{
				if (this.ucSuchPanel.LvRessourcen.Focused && this.ucSuchPanel.treeBereiche.SelectedNode != null)
				{
					using (var ressourcenZuordnungDialog = new RessourcenZuordnungDialog((Werkbereich)this.aktBereich.Werkbereich))
					{
						ressourcenZuordnungDialog.Text = Sprachtools.Translate("Zuordnung von Ressourcen zu einem bestimmten Werkbereich");
						if (ressourcenZuordnungDialog.ShowDialog(this) == DialogResult.OK)
						{
							this.ucSuchPanel.Fill_lvRessourcen(this.aktBereich.WerkbereichID);
						}
						return;
					}
				}
				// With no selection the new Bereich is a root named "Neuer Bereich" under parent
				// 0. Otherwise it goes under the selected node, whose Tag is the parent Bereich
				// id.
				if (this.ucSuchPanel.treeBereiche.SelectedNode == null)
				{
					this.aktBereich = this.ucSuchPanel.treeBereiche.InsertBereich("Neuer Bereich", 0);
				}
				else
				{
					this.selectedNode = this.ucSuchPanel.treeBereiche.SelectedNode;
					this.aktBereich = this.ucSuchPanel.treeBereiche.InsertBereich(Kategorie.NeueGruppe, (int)this.selectedNode.Tag);
				}
				if (this.aktBereich == null)
				{
					return;
				}
                // Looks up the type id by the type's name. With no matching row it returns,
                // leaving the inserted Bereich without a typID and the mask unchanged.
                var objBereichstypID = this.dbConn.getSingleColumn("Select BereicheTypID from bereichetyp where aBezeichnung = \"Werkbereich\"");
                if (objBereichstypID.Count == 0)
				{
					return;
				}
				this.aktBereich.typID = Convert.ToInt32(objBereichstypID[0]);
				// A Werkbereich is built for the new Bereich; of its values only Nummer is shown
				// here.
				var werkbereich = new Werkbereich(this.aktBereich);
				this.tbNummer.Text = werkbereich.Nummer;
				this.tbBezeichnung.Text = this.aktBereich.Bezeichnung;
				this.Editiermodus(true);
				this.geladen = true;
				this.tbBezeichnung.Focus();
				this.UpdateDragDrop();
			}
			catch (ApplicationException ex)
			{
				// ApplicationException is reported as an input error, any other exception as a
				// general error.
				ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
			}
			catch (Exception ex2)
			{
				ZephirEvents.Notification(ex2, Sprachtools.S_Fehler);
			}
		}

		/// <summary>
		/// Needs the Edit right and a Bereich with a linked Werkbereich. If QueryEditmode throws,
		/// edit mode is not entered, and the finally block still refreshes the buttons.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (!base.PermSet.Edit || this.Datensatz == null)
			{
				return;
			}
			if (this.aktBereich == null || this.aktBereich.WerkbereichID == 0)
			{
				return;
			}
			try
			{
				this.aktBereich.QueryEditmode();
				this.Editiermodus(true);
				this.tbBezeichnung.Focus();
				this.geladen = true;
				// Keeps the linked Werkbereich for Verwerfen, which compares its ID with the
				// Bereich's after Reject.
				if (this.aktBereich.Werkbereich != null)
				{
					this.VerwerfenWerkbereich = (Werkbereich)this.aktBereich.Werkbereich;
				}
				else
				{
					this.VerwerfenWerkbereich = null;
				}
				this.UpdateDragDrop();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.S_Fehler);
			}
			finally
			{
				this.UpdateButtons();
			}
		}

		/// <summary>
		/// Deletes through the tree's DeleteSelected. A failure is reported, but the mask and
		/// buttons are still refreshed. When the tree is left empty, aktBereich is cleared, so
		/// MaskenLaden returns at once.
		/// </summary>
		protected override void Löschen()
		{
			if (!base.PermSet.Delete || this.aktBereich == null || !this.tsLöschen.Enabled)
			{
				return;
			}
			try
			{
				if (this.ucSuchPanel.treeBereiche.SelectedNode != null)
				{
					this.ucSuchPanel.treeBereiche.DeleteSelected();
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
			}
			if (this.ucSuchPanel.treeBereiche.Nodes.Count == 0)
			{
				this.aktBereich = null;
			}
			this.MaskenLaden();
			this.UpdateButtons();
		}

		/// <summary>
		/// Returns false without saving when Save is disabled, a control fails validation or no
		/// Bereich is loaded. Otherwise it writes the Werkbereich first (if linked), then the
		/// Bereich, then renames the selected node, which must exist.
		/// </summary>
		protected override bool Speichern()
		{
			if (!this.tsSpeichern.Enabled || !base.ValidateAllControls(this) || this.aktBereich == null)
			{
				return false;
			}
			try
			{
				if (this.VerwerfenWerkbereich != null)
				{
					this.VerwerfenWerkbereich = null;
				}
				// The default flag may only move, never be dropped. Unchecking it on the current
				// default throws; the exception is caught below, Speichern returns false, and the
				// Werkbereich stays kept for Verwerfen. Checking it clears the flag on every row
				// before this row is saved with it.
				if (this.aktBereich.WerkbereichID != 0)
				{
					if (((Werkbereich)this.aktBereich.Werkbereich).Standardwerkbereich != this.cbStandardwerkbereich.Checked)
					{
						if (!this.cbStandardwerkbereich.Checked)
						{
							this.VerwerfenWerkbereich = (Werkbereich)this.aktBereich.Werkbereich;
							throw new ApplicationException(Sprachtools.Translate("Sie müssen voher einen neuen Standardwerkbereich zuteilen!"));
						}
						this.dbConn.nonquery("UPDATE werkbereich SET bStandardwerkbereich = 0 WHERE bStandardwerkbereich =1");
					}
					((Werkbereich)this.aktBereich.Werkbereich).Nummer = this.tbNummer.Text;
					((Werkbereich)this.aktBereich.Werkbereich).MatchCode = this.tbMatchCode.Text;
					((Werkbereich)this.aktBereich.Werkbereich).FlächenKostenProQm = this.tbFlächenkosten.Value;
					((Werkbereich)this.aktBereich.Werkbereich).BeschreibungRTF = this.riBeschreibung.Text;
					((Werkbereich)this.aktBereich.Werkbereich).Standardwerkbereich = this.cbStandardwerkbereich.Checked;
					((Werkbereich)this.aktBereich.Werkbereich).Save();
				}
				// Beschreibung goes to both the Werkbereich's BeschreibungRTF and the Bereich's
				// Bemerkung.
				this.aktBereich.Bezeichnung = this.tbBezeichnung.Text;
				this.aktBereich.Bemerkung = this.riBeschreibung.Text;
				this.aktBereich.Save();
				this.ucSuchPanel.treeBereiche.SelectedNode.Text = this.tbBezeichnung.Text;
				this.UpdateButtons();
				this.UpdateDragDrop();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
				return false;
			}
			catch (Exception ex2)
			{
				ZephirEvents.Notification(ex2, Sprachtools.S_Fehler);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Leaves edit mode even when there is nothing to discard. When the Bereich reports
		/// IsDeleted after Reject, its Werkbereich and tree node are removed and the mask is
		/// emptied.
		/// </summary>
		protected override void Verwerfen()
		{
			this.Editiermodus(false);
			if (!this.tsVerwerfen.Enabled)
			{
				return;
			}
			try
			{
				this.aktBereich.Reject();
				this.Editiermodus(false);
				this.geladen = false;
				if (this.aktBereich.IsDeleted)
				{
					if (this.aktBereich.Werkbereich != null)
					{
						this.Werkbereichlöschen();
					}
					this.ucSuchPanel.treeBereiche.SelectedNode.Remove();
					this.aktBereich = null;
					LeereMaskeLaden(this.tabControl2);
					this.UpdateButtons();
				}
				else
				{
					// When the kept Werkbereich's ID differs from the linked one, the current
					// Werkbereich is deleted and the kept one is inserted again. Without a kept
					// Werkbereich, any linked one is deleted.
					if (this.VerwerfenWerkbereich != null)
					{
						if (this.aktBereich.WerkbereichID != this.VerwerfenWerkbereich.ID)
						{
							if (this.aktBereich.WerkbereichID != 0)
							{
								this.Werkbereichlöschen();
							}
							this.aktBereich.Werkbereich = this.VerwerfenWerkbereich;
							this.aktBereich.WerkbereichID = this.VerwerfenWerkbereich.ID;
							((Werkbereich)this.aktBereich.Werkbereich).SaveInsert();
							// The ID is read again after SaveInsert, and the Bereich is updated to
							// point at the inserted row.
							this.aktBereich.WerkbereichID = this.aktBereich.Werkbereich.ID;
							this.aktBereich.update();
						}
					}
					else
					{
						if (this.aktBereich.Werkbereich != null)
						{
							this.Werkbereichlöschen();
						}
					}
					this.MaskenLaden();
					this.tsBearbeiten.Enabled = true;
				}
				this.VerwerfenWerkbereich = null;
				this.UpdateDragDrop();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.S_Fehler);
			}
		}

		/// <summary>
		/// First stores the Bereich with WerkbereichID 0, so it no longer points at the row being
		/// deleted. It then sets the ID back for the Delete call and finally clears both the ID and
		/// the object in memory. A linked Werkbereich is required.
		/// </summary>
		private void Werkbereichlöschen()
		{
			var iD = this.aktBereich.Werkbereich.ID;
			this.aktBereich.WerkbereichID = 0;
			this.aktBereich.update();
			this.aktBereich.WerkbereichID = iD;
			((Werkbereich)this.aktBereich.Werkbereich).Delete();
			this.aktBereich.WerkbereichID = 0;
			this.aktBereich.Werkbereich = null;
		}

		private void UpdateDragDrop()
		{
			// Dragging resources is blocked while editing, so assignments cannot change under
			// unsaved data; a Bereich dropped onto another moves at once: only with the right
			// the tool bar's Bearbeiten asks.
			this.ucSuchPanel.CanDragDrop = !this.editiermodus && base.PermSet.Edit;
		}

		/// <summary>
		/// Printing and copying are empty, and UpdateButtons keeps their buttons disabled.
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

		protected override void Drucken()
		{
		}

		protected override void Kopieren()
		{
		}

		/// <summary>
		/// Loads the Bereich with the given id. Without a Werkbereich the mask and resource list
		/// are emptied instead of filled. If the Bereich constructor throws, aktBereich keeps its
		/// previous value and edit mode is switched off.
		/// </summary>
		private void BereichLaden(int id)
		{
			try
			{
				this.geladen = false;
				this.aktBereich = new Bereich(id);
				if (this.aktBereich.WerkbereichID == 0)
				{
					LeereMaskeLaden(this.tabControl2);
					this.ucSuchPanel.LvRessourcen.Items.Clear();
				}
				else
				{
					this.MaskenLaden();
					// pageflag comes from the base form; when it is set, loading a Bereich also
					// requests edit mode for it.
					if (this.pageflag)
					{
						this.aktBereich.QueryEditmode();
					}
				}
			}
			catch (ApplicationException ex)
			{
				this.Editiermodus(false);
				ZephirEvents.Notification(ex, Sprachtools.S_Fehler);
			}
		}

		/// <summary>
		/// After a node is renamed, the Bereich is reloaded (if Speicherabfrage allows it and a
		/// node is selected), then edit mode is requested and the mask refilled.
		/// </summary>
		private void BereicheTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (this.Speicherabfrage() && this.ucSuchPanel.treeBereiche.SelectedNode != null)
			{
				this.BereichLaden((int)this.ucSuchPanel.treeBereiche.SelectedNode.Tag);
			}
			this.Bearbeiten();
			this.MaskenLaden();
		}

		/// <summary>
		/// Cancels moving to another node while the current record has unsaved changes, so they
		/// cannot be lost by a click in the tree.
		/// </summary>
		private void treeBereiche_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			if (this.Datensatz != null && this.Datensatz.Modified)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Also returns while changes are pending. The node's Tag must hold the Bereich id as a
		/// boxed int.
		/// </summary>
		private void BereicheTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (this.aktBereich != null && this.aktBereich.Modified)
			{
				return;
			}
			this.Editiermodus(false);
			this.BereichLaden((int)this.ucSuchPanel.treeBereiche.SelectedNode.Tag);
			// Reset after loading so the next MaskenLaden call fills Bezeichnung and Beschreibung
			// again.
			this.geladen = false;
		}

		/// <summary>
		/// In a non-extended search dialog, a double click picks the node's Bereich and presses OK;
		/// otherwise it starts editing.
		/// </summary>
		private void treeBereiche_DoubleClick(object sender, EventArgs e)
		{
			if (this.suche && !base.Extended)
			{
				this.aktBereich = new Bereich((int)this.ucSuchPanel.treeBereiche.SelectedNode.Tag);
				this.buOK.PerformClick();
				return;
			}
			this.Bearbeiten();
		}

		/// <summary>
		/// Clicking the node that is already selected does nothing, and so does a negative
		/// Speicherabfrage. A click on empty space clears the Bereich, the remembered node and the
		/// mask.
		/// </summary>
		private void treeBereiche_Click(object sender, EventArgs e)
		{
			MouseEventArgs eMouse = (MouseEventArgs)e;
            if (this.ucSuchPanel.treeBereiche.GetNodeAt(eMouse.X, eMouse.Y) == this.ucSuchPanel.treeBereiche.SelectedNode || !this.Speicherabfrage())
			{
				return;
			}
			if (e.GetType() == typeof(MouseEventArgs))
			{
				this.ucSuchPanel.treeBereiche.SelectedNode = this.ucSuchPanel.treeBereiche.GetNodeAt(eMouse.X, eMouse.Y);
				this.ucSuchPanel.treeBereiche.Select();
			}
			if (this.ucSuchPanel.treeBereiche.SelectedNode == null)
			{
				this.aktBereich = null;
				this.selectedNode = null;
				this.Editiermodus(false);
				this.geladen = false;
				LeereMaskeLaden(this.tabControl2);
				this.UpdateButtons();
				return;
			}
			this.ucSuchPanel.treeBereiche.Select();
			this.selectedNode = this.ucSuchPanel.treeBereiche.SelectedNode;
		}

		/// <summary>
		/// Clearing the selection first makes Neu insert a root area; the sub-area variant keeps
		/// the selection as parent.
		/// </summary>
		private void treeBereiche_NeuerHauptbereich(object sender, EventArgs e)
		{
			this.ucSuchPanel.treeBereiche.SelectedNode = null;
			this.Neu();
		}

		private void treeBereiche_NeuerUnterbereich(object sender, EventArgs e)
		{
			this.Neu();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the Stammdaten tab with groupBox1 and groupBox3 docked at the top and groupBox2
		/// filling the rest, next to the search panel on the left.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(WerkbereichFormular));
			tabControl2 = new ZephirTabControl();
			tabPageStammdaten = new TabPage();
			groupBox2 = new GroupBox();
			label3 = new ZephirLabel();
			tbFlächenkosten = new DecimalTextBox();
			label1 = new ZephirLabel();
			groupBox3 = new GroupBox();
			label10 = new ZephirLabel();
			dateLetzteAenderung = new ZephirDatePicker();
			dateAngelegtAm = new ZephirDatePicker();
			label9 = new ZephirLabel();
			label12 = new ZephirLabel();
			riBeschreibung = new ZephirRichTextBox();
			groupBox1 = new GroupBox();
			cbStandardwerkbereich = new ZephirCheckBox();
			labBezeichnung = new ZephirLabel();
			tbMatchCode = new ZephirTextBox();
			label5 = new ZephirLabel();
			tbNummer = new ZephirTextBox();
			label2 = new ZephirLabel();
			tbBezeichnung = new ZephirTextBox();
			ucSuchPanel = new WerkbereichSuchPanel();
			tabControl2.SuspendLayout();
			tabPageStammdaten.SuspendLayout();
			groupBox2.SuspendLayout();
			groupBox3.SuspendLayout();
			groupBox1.SuspendLayout();
			base.SuspendLayout();
			buAbbrechen.Location = new Point(256, 600);
			imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
			imageList.Images.SetKeyName(0, "");
			imageList.Images.SetKeyName(1, "");
			imageList.Images.SetKeyName(2, "");
			imageList.Images.SetKeyName(3, "");
			imageList.Images.SetKeyName(4, "");
			imageList.Images.SetKeyName(5, "");
			imageList.Images.SetKeyName(6, "");
			imageList.Images.SetKeyName(7, "");
			imageList.Images.SetKeyName(8, "");
			imageList.Images.SetKeyName(9, "");
			imageList.Images.SetKeyName(10, "");
			imageList.Images.SetKeyName(11, "");
			imageList.Images.SetKeyName(12, "");
			imageList.Images.SetKeyName(13, "");
			imageList.Images.SetKeyName(14, "");
			imageList.Images.SetKeyName(15, "");
			imageList.Images.SetKeyName(16, "");
			imageList.Images.SetKeyName(17, "");
			imageList.Images.SetKeyName(18, "");
			imageList.Images.SetKeyName(19, "");
			imageList.Images.SetKeyName(20, "");
			buErweitern.Location = new Point(344, 600);
			buOK.Location = new Point(168, 600);
			tabControl2.Anchor = (AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Top);
			tabControl2.ControlGuid = new Guid("83d2591f-4dc7-49aa-888b-b75883e043b9");
			tabControl2.Controls.Add(tabPageStammdaten);
			tabControl2.Location = new Point(390, 56);
			tabControl2.Name = "tabControl2";
			tabControl2.SelectedIndex = 0;
			tabControl2.Size = new Size(554, 573);
			tabControl2.TabIndex = 51;
			tabPageStammdaten.Controls.Add(groupBox2);
			tabPageStammdaten.Controls.Add(groupBox3);
			tabPageStammdaten.Controls.Add(groupBox1);
			tabPageStammdaten.Location = new Point(4, 24);
			tabPageStammdaten.Name = "tabPageStammdaten";
			tabPageStammdaten.Size = new Size(546, 545);
			tabPageStammdaten.TabIndex = 0;
			tabPageStammdaten.Text = "Stammdaten";
			groupBox2.Controls.Add(label3);
			groupBox2.Controls.Add(tbFlächenkosten);
			groupBox2.Controls.Add(label1);
			groupBox2.Dock = DockStyle.Fill;
			groupBox2.Location = new Point(0, 219);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new Size(546, 326);
			groupBox2.TabIndex = 17;
			groupBox2.TabStop = false;
			groupBox2.Text = "Kosten";
			label3.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
			label3.Location = new Point(303, 24);
			label3.Name = "label3";
			label3.Size = new Size(40, 16);
			label3.TabIndex = 25;
			label3.Text = "? / m²";
			label3.TextAlign = ContentAlignment.MiddleLeft;
			tbFlächenkosten.Location = new Point(199, 24);
			tbFlächenkosten.MaxValue = 9999999999999m;
			tbFlächenkosten.MinValue = -9999999999999m;
			tbFlächenkosten.Name = "tbFlächenkosten";
			tbFlächenkosten.Size = new Size(100, 21);
			tbFlächenkosten.TabIndex = 24;
			tbFlächenkosten.Value = 0m;
			label1.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
			label1.Location = new Point(8, 24);
			label1.Name = "label1";
			label1.Size = new Size(185, 21);
			label1.TabIndex = 23;
			label1.Text = "Raumkostensatz pro Monat";
			label1.TextAlign = ContentAlignment.MiddleLeft;
			groupBox3.Controls.Add(label10);
			groupBox3.Controls.Add(dateLetzteAenderung);
			groupBox3.Controls.Add(dateAngelegtAm);
			groupBox3.Controls.Add(label9);
			groupBox3.Controls.Add(label12);
			groupBox3.Controls.Add(riBeschreibung);
			groupBox3.Dock = DockStyle.Top;
			groupBox3.Location = new Point(0, 99);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new Size(546, 120);
			groupBox3.TabIndex = 16;
			groupBox3.TabStop = false;
			groupBox3.Text = "Historie";
			label10.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			label10.Location = new Point(277, 24);
			label10.Name = "label10";
			label10.Size = new Size(168, 20);
			label10.TabIndex = 20;
			label10.Text = "letzte Änderung am";
			label10.TextAlign = ContentAlignment.MiddleRight;
			dateLetzteAenderung.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			dateLetzteAenderung.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			dateLetzteAenderung.Location = new Point(450, 24);
			dateLetzteAenderung.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
			dateLetzteAenderung.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
			dateLetzteAenderung.Name = "dateLetzteAenderung";
			dateLetzteAenderung.Protected = true;
			dateLetzteAenderung.Size = new Size(88, 20);
			dateLetzteAenderung.TabIndex = 19;
			dateLetzteAenderung.TabStop = false;
			dateAngelegtAm.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			dateAngelegtAm.Location = new Point(112, 24);
			dateAngelegtAm.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
			dateAngelegtAm.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
			dateAngelegtAm.Name = "dateAngelegtAm";
			dateAngelegtAm.Protected = true;
			dateAngelegtAm.Size = new Size(88, 20);
			dateAngelegtAm.TabIndex = 18;
			dateAngelegtAm.TabStop = false;
			label9.Location = new Point(8, 24);
			label9.Name = "label9";
			label9.Size = new Size(98, 20);
			label9.TabIndex = 17;
			label9.Text = "angelegt am";
			label9.TextAlign = ContentAlignment.MiddleLeft;
			label12.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
			label12.Location = new Point(8, 56);
			label12.Name = "label12";
			label12.Size = new Size(98, 24);
			label12.TabIndex = 22;
			label12.Text = "Beschreibung";
			label12.TextAlign = ContentAlignment.MiddleLeft;
			riBeschreibung.AcceptsTab = true;
			riBeschreibung.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			riBeschreibung.Font = new Font("Arial", 8.85f);
			riBeschreibung.ForeColor = SystemColors.ControlText;
			riBeschreibung.HideSelection = false;
			riBeschreibung.Location = new Point(112, 56);
			riBeschreibung.Name = "riBeschreibung";
			riBeschreibung.Protected = false;
			riBeschreibung.Size = new Size(426, 56);
			riBeschreibung.TabIndex = 22;
			riBeschreibung.TabStop = false;
			riBeschreibung.Text = "zephirRichTextBox2";
			groupBox1.Controls.Add(cbStandardwerkbereich);
			groupBox1.Controls.Add(labBezeichnung);
			groupBox1.Controls.Add(tbMatchCode);
			groupBox1.Controls.Add(label5);
			groupBox1.Controls.Add(tbNummer);
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(tbBezeichnung);
			groupBox1.Dock = DockStyle.Top;
			groupBox1.Location = new Point(0, 0);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(546, 99);
			groupBox1.TabIndex = 14;
			groupBox1.TabStop = false;
			cbStandardwerkbereich.Location = new Point(11, 75);
			cbStandardwerkbereich.Name = "cbStandardwerkbereich";
			cbStandardwerkbereich.Size = new Size(259, 19);
			cbStandardwerkbereich.TabIndex = 14;
			cbStandardwerkbereich.Text = "Standardwerkbereich";
			cbStandardwerkbereich.UseVisualStyleBackColor = true;
			labBezeichnung.Location = new Point(8, 48);
			labBezeichnung.Name = "labBezeichnung";
			labBezeichnung.Size = new Size(98, 21);
			labBezeichnung.TabIndex = 11;
			labBezeichnung.Text = "Bezeichnung";
			labBezeichnung.TextAlign = ContentAlignment.MiddleLeft;
			tbMatchCode.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			tbMatchCode.BackColor = SystemColors.Window;
			tbMatchCode.ForeColor = SystemColors.ControlText;
			tbMatchCode.Location = new Point(378, 16);
			tbMatchCode.Name = "tbMatchCode";
			tbMatchCode.Size = new Size(160, 21);
			tbMatchCode.TabIndex = 12;
			tbMatchCode.Text = "zephirTextBox4";
			label5.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			label5.Location = new Point(304, 16);
			label5.Name = "label5";
			label5.Size = new Size(68, 21);
			label5.TabIndex = 13;
			label5.Text = "Matchcode";
			label5.TextAlign = ContentAlignment.MiddleRight;
			tbNummer.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			tbNummer.BackColor = SystemColors.Window;
			tbNummer.ForeColor = SystemColors.ControlText;
			tbNummer.Location = new Point(112, 16);
			tbNummer.Name = "tbNummer";
			tbNummer.Size = new Size(186, 21);
			tbNummer.TabIndex = 0;
			tbNummer.Text = "zephirTextBox1";
			label2.Location = new Point(8, 16);
			label2.Name = "label2";
			label2.Size = new Size(98, 21);
			label2.TabIndex = 7;
			label2.Text = "Nummer";
			label2.TextAlign = ContentAlignment.MiddleLeft;
			tbBezeichnung.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			tbBezeichnung.BackColor = SystemColors.Window;
			tbBezeichnung.ForeColor = SystemColors.ControlText;
			tbBezeichnung.Location = new Point(112, 48);
			tbBezeichnung.Name = "tbBezeichnung";
			tbBezeichnung.Size = new Size(426, 21);
			tbBezeichnung.TabIndex = 9;
			tbBezeichnung.Text = "zephirTextBox2";
			ucSuchPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
			ucSuchPanel.AutomatischeSuche = true;
			ucSuchPanel.CanDragDrop = true;
			ucSuchPanel.Location = new Point(0, 56);
			ucSuchPanel.Name = "ucSuchPanel";
			ucSuchPanel.ProtectedSperre = true;
			ucSuchPanel.Size = new Size(384, 573);
			ucSuchPanel.SucheBeimStart = true;
			ucSuchPanel.TabIndex = 50;
			ucSuchPanel.Terminal = false;
			AutoScaleBaseSize = new Size(6, 14);
			ClientSize = new Size(944, 629);
			Controls.Add(tabControl2);
			Controls.Add(ucSuchPanel);
			Name = "WerkbereichFormular";
			Text = "Werkbereich";
			Controls.SetChildIndex(buErweitern, 0);
			Controls.SetChildIndex(buOK, 0);
			Controls.SetChildIndex(buAbbrechen, 0);
			Controls.SetChildIndex(ucSuchPanel, 0);
			Controls.SetChildIndex(tabControl2, 0);
			tabControl2.ResumeLayout(false);
			tabPageStammdaten.ResumeLayout(false);
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			groupBox3.ResumeLayout(false);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// The Bereich shown in the mask. In search mode a double click sets it before OK is
		/// pressed; null means an empty mask.
		/// </summary>
		public Bereich aktBereich;

		/// <summary>
		/// Node remembered by Neu, Click and the Return key; Ctrl+F7 and a click on empty space
		/// clear it.
		/// </summary>
		private TreeNode selectedNode;

		/// <summary>
		/// Werkbereich kept by Bearbeiten, or by Speichern when unsetting the default is refused.
		/// Verwerfen uses it, and Speichern and Verwerfen clear it.
		/// </summary>
		private Werkbereich VerwerfenWerkbereich;

		/// <summary>
		/// True when the form was opened as a search dialog; it changes double-click handling and
		/// button preparation.
		/// </summary>
		private bool suche;

		/// <summary>
		/// True once Bezeichnung and Beschreibung have been filled for the current Bereich.
		/// </summary>
		private bool geladen;

		/// <summary>
		/// Read in the constructor for the number of decimal places of the area cost box.
		/// </summary>
		private ZephirEinrichtung einrichtung;

		private IContainer components;

		private WerkbereichSuchPanel ucSuchPanel;

		private ZephirTabControl tabControl2;

		private TabPage tabPageStammdaten;

		private GroupBox groupBox2;

		private ZephirLabel label3;

		private DecimalTextBox tbFlächenkosten;

		private ZephirLabel label1;

		private GroupBox groupBox3;

		private ZephirLabel label10;

		private ZephirDatePicker dateLetzteAenderung;

		private ZephirDatePicker dateAngelegtAm;

		private ZephirLabel label9;

		private ZephirLabel label12;

		private ZephirRichTextBox riBeschreibung;

		private GroupBox groupBox1;

		private ZephirCheckBox cbStandardwerkbereich;

		private ZephirLabel labBezeichnung;

		private ZephirTextBox tbMatchCode;

		private ZephirLabel label5;

		private ZephirTextBox tbNummer;

		private ZephirLabel label2;

		private ZephirTextBox tbBezeichnung;
	}
}
