/*
 * Shows Bereich records as a tree in the search panel and edits the selected one in two tabs:
 * Allgemein (name, type, leader, remarks and the Arbeitsplätze assigned to it) and Personal (the
 * staff assigned to it). Selecting a node passes the node's integer Tag to BereichLaden, which
 * builds aktBereich and calls MaskenLaden. MaskenLaden fills each tab only when it is needed,
 * guarded by the geladen and personalGeladen flags, and every path that switches record or changes
 * an assignment resets those flags. The toolbar overrides check PermSet and the button states
 * before acting. Speichern copies the Allgemein fields into aktBereich and saves it, while staff
 * and workplace assignments are saved at once through their own Save calls.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;
using PersonalModul;
using WindowsControlLibrary.SpecialControls;
namespace PersonalModul.Unternehmensstruktur
{
	using PersonalModul.Arbeitsplatz;
	using Arbeitsplatz = PersonalModul.Arbeitsplatz.Arbeitsplatz;

	/// <summary>
	/// Zusammenfassende Beschreibung für UnternehmensstrukturFormular.
	/// </summary>
	public class UnternehmensstrukturFormular: WindowsControlLibrary.ZephirBaseForm
	{
		#region variablen
		/// <summary>
		/// Written on Return in the tree, on a node click and in Neu, and cleared by Ctrl+F7. In
		/// this class it is read only in Neu, right after Neu sets it.
		/// </summary>
		private System.Windows.Forms.TreeNode selectedNode = null;
		/// <summary>
		/// The record on screen, also returned through Datensatz. It is null when no node is
		/// selected or the tree has become empty. In search mode a double click replaces it before
		/// OK is pressed.
		/// </summary>
		public Bereich aktBereich = null;
		/// <summary>
		/// Search mode flag, passed to the base initialisation and to PrepareButtons; it also
		/// decides what a double click on a node does.
		/// </summary>
		private bool suche;
		/// <summary>
		/// True while a list view is being refilled. Neu, BereicheTreeView_AfterSelect and
		/// treeBereiche_Click return early while it is set.
		/// </summary>
		private bool inserting;
		/// <summary>
		/// Set by Bearbeiten and cleared by Verwerfen. While it is set, MaskenLaden fills the
		/// Allgemein fields even when the Personal tab is selected.
		/// </summary>
		private bool bearbeiten;
		/// <summary>
		/// True once the Allgemein fields and the Arbeitsplätze list show aktBereich. Neu and
		/// Bearbeiten also set it so that MaskenLaden does not overwrite the user's input.
		/// </summary>
		private bool geladen;
		/// <summary>
		/// True once PersonalListView shows the staff of aktBereich. It is reset after every staff
		/// change so the list is reloaded the next time the Personal tab is loaded.
		/// </summary>
		private bool personalGeladen;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcUnternehmensstruktur;
		private System.Windows.Forms.TabPage tabAllgemein;
		private System.Windows.Forms.TabPage tabPersonal;
		private PersonalModul.PersonalPicker personalPicker1;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbBemerkungen;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cbTyp;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		public BereicheSuchPanel suchPanel;
		private System.Windows.Forms.GroupBox gbAllgemein;
		private System.Windows.Forms.ColumnHeader chID;
		private WindowsControlLibrary.FocusableGroupBox gbPersonal;
		private System.Windows.Forms.ColumnHeader chVorname;
		private System.Windows.Forms.ColumnHeader chName;
		private WindowsControlLibrary.FocusableGroupBox fgbArbeitsplätze;
		private WindowsControlLibrary.SpecialControls.EditableListView ArbeitsplätzeListView;
		private System.Windows.Forms.ColumnHeader chAPNr;
		private System.Windows.Forms.ColumnHeader chAPBezeichnung;
		private System.Windows.Forms.ColumnHeader chRaum;
		private WindowsControlLibrary.SpecialControls.EditableListView PersonalListView;
		private System.Windows.Forms.Panel panelArbeitsplätze;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zspAllgemein;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Gives the base form the current record. treeBereiche_BeforeSelect uses its Modified flag
		/// to block leaving a changed record.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return aktBereich;
			}
		}

		#endregion

		#region Konstruktion

		public UnternehmensstrukturFormular()
			:this(false)
		{}

		public UnternehmensstrukturFormular(bool suche, bool terminal)
			:this(suche, false, terminal)
		{}

		/// <summary>
		/// Runs the single-argument constructor first, so suchPanel exists before its two modes are
		/// set.
		/// </summary>
		public UnternehmensstrukturFormular(bool suche, bool niederlassungsmodus, bool terminal)
			:this(suche)
		{
			suchPanel.Niederlassungsmodus = niederlassungsmodus;
			suchPanel.Terminal = terminal;
		}

		/// <summary>
		/// InitializeComponent must run first because every later step uses its controls. In the
		/// designer the constructor stops before any user or database access. The tree handlers are
		/// attached only after treeBereiche.Init and UpdateButtons, so events raised during that
		/// setup are not handled by this form.
		/// </summary>
		public UnternehmensstrukturFormular(bool suche)
			:base(LizenzTyp.WaWi, "64")
		{
			InitializeComponent();

			if (this.DesignMode)
				return;

			user = User.Current;
			dbConn = user.Datenbankverbindung;
			this.suche = suche;
			SecurityLevel = 2;

			InitZephirBaseClass(suchPanel, tcUnternehmensstruktur, suche);
			personalPicker1.User = user;
			suchPanel.treeBereiche.User = user;
			suchPanel.User = user;

			// Fills the type list from table BereicheTyp, with BereicheTypID as key and
			// aBezeichnung as display text, then preselects "Geschäftsbereich" as the default.
			cbTyp.SetContent("Bereichtyp", this.dbConn, "BereicheTyp", "BereicheTypID", "aBezeichnung");
			cbTyp.SelectedText = "Geschäftsbereich";
			suchPanel.treeBereiche.Init(0);
			UpdateButtons();

			suchPanel.treeBereiche.AfterLabelEdit += new NodeLabelEditEventHandler(BereicheTreeView_AfterLabelEdit);
			suchPanel.treeBereiche.BeforeSelect += new TreeViewCancelEventHandler(treeBereiche_BeforeSelect);
			suchPanel.treeBereiche.AfterSelect += new TreeViewEventHandler(BereicheTreeView_AfterSelect);
			suchPanel.treeBereiche.Click += new EventHandler(treeBereiche_Click);
			suchPanel.treeBereiche.DoubleClick += new EventHandler(treeBereiche_DoubleClick);
			suchPanel.treeBereiche.NeuerHauptbereich += new EventHandler(treeBereiche_NeuerHauptbereich);
			suchPanel.treeBereiche.NeuerUnterbereich += new EventHandler(treeBereiche_NeuerUnterbereich);
			ChangedHandlerInstallieren(tcUnternehmensstruktur);
			// The form starts read-only; Bearbeiten or Neu switch it to edit mode.
			Editiermodus(false);
		}
		#endregion

		#region public Methods
		/// <summary>
		/// Only the staff list is exposed, and only while the Personal tab is selected. The
		/// Arbeitsplätze list is never returned.
		/// </summary>
		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				if (tcUnternehmensstruktur.SelectedTab != tabPersonal)
					return null;
				return PersonalListView;
			}
		}

		/// <summary>
		/// After the base switch in edit mode, the Personal tab is passed to SetEditable with
		/// false, and then PersonalListView's Protected flag is cleared, so the list stays usable
		/// on that otherwise read-only tab.
		/// </summary>
		protected override void Editiermodus(bool editable)
		{
			base.Editiermodus (editable);
			if (editiermodus)
			{
				SetEditable(tabPersonal, false);
				PersonalListView.Protected = false;
			}
		}
		#endregion

		#region private Methods
		/// <summary>
		/// Does nothing while no record is loaded. It remembers the edit mode, switches it off
		/// while filling the controls and restores it at the end. If an ApplicationException is
		/// thrown, the restore is skipped and the form stays read-only. Each tab is filled at most
		/// once until its flag is reset.
		/// </summary>
		protected override void MaskenLaden()
		{
			if(aktBereich == null) return;

			try
			{
				bool edit = editiermodus;
				Editiermodus(false);

				if(!geladen)
				{
					// The Allgemein tab is filled when it is visible or while Bearbeiten is
					// active, so that fields being edited from the Personal tab hold data.
					if(tcUnternehmensstruktur.SelectedTab == tabAllgemein || bearbeiten)
					{
						UpdateButtons();

						tbBezeichnung.Text = aktBereich.Bezeichnung;
						cbTyp.SetSelectedValueDBKey(aktBereich.typID);
						rtbBemerkungen.Text = aktBereich.Bemerkung;
						personalPicker1.PersID = aktBereich.leiterID;

						UpdateArbeitsplätzeListView();

						geladen = true;
					}
				}

				// Staff are loaded only when the Personal tab is selected. Switching tabs calls
				// this method again and picks them up then.
				if(tcUnternehmensstruktur.SelectedTab == tabPersonal && !personalGeladen)
				{
					UpdateButtons();
					UpdatePersonalListView();
					personalGeladen = true;
				}
				Editiermodus(edit);
			}
			catch(ApplicationException exc)
			{
				ZephirEvents.Notification(exc);
			}
		}
		protected override void UpdateButtons()
		{
			// Speichern and Verwerfen are enabled only when a record exists and is new or
			// modified. For example, a freshly loaded, unchanged record gives false and a new one
			// gives true.
			bool speichern = !(aktBereich == null || !(aktBereich.Modified || aktBereich.IsNew));
			buVerwerfen.Enabled = speichern;
			buSpeichern.Enabled = speichern;
			buNeu.Enabled = true;
			// Bearbeiten stays off while either list view has focus, because the list views handle
			// their own add and remove actions.
			buBearbeiten.Enabled = !(aktBereich == null || editiermodus
					|| PersonalListView.Focused || ArbeitsplätzeListView.Focused);
			// A record with BereichID 0 cannot be deleted.
			buLöschen.Enabled = !(aktBereich == null || aktBereich.BereichID == 0);
			buKopieren.Enabled = false;
			buDrucken.Enabled = false;
			PrepareButtons(suche);
			// the tree's own "Löschen" deletes at once: only with the right the tool bar's Löschen asks
			suchPanel.treeBereiche.löschbar = PermSet.Delete;
			// dragging a Bereich onto another moves it at once: only with the right the tool bar's Bearbeiten asks
			suchPanel.treeBereiche.CanDragDrop = PermSet.Edit;
		}

		/// <summary>
		/// Handles the module's add and delete keys, Ctrl+F7 (new Bereich) and Return in the tree,
		/// before the focused control sees them.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// hinzufügen
			if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ItemHinzufuegen))
			{
				tcUnternehmensstruktur.SelectedTab = tabPersonal;

				PersonalListView.Focus();
				PersonalListView.Select();

				return true;
			}
				// löschen - aber nur, wenn keine komplexen Eingaben stattfinden
			else if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ItemLoeschen))
			{
				// Because && binds tighter than ||, the delete key goes on to the control when the
				// Allgemein fields are being edited or a tree label is in edit mode. It then
				// deletes text instead of the record.
				if (tcUnternehmensstruktur.SelectedTab == tabAllgemein && editiermodus ||
						suchPanel.treeBereiche.SelectedNode != null && suchPanel.treeBereiche.SelectedNode.IsEditing)
					return base.ProcessCmdKey(ref msg, keyData);
				Löschen();
				return true;
			}
			else if (keyData == (Keys.F7 | Keys.Control))
			{
				// Enabling Speichern lets the button check in Speichern pass for a save triggered
				// by the query.
				buSpeichern.Enabled = true;

				// If the user chose to save and saving failed while a record exists, no new record
				// is started, so the unsaved input is kept.
				if(Speicherabfrage())
					if(!Speichern() && aktBereich != null)
						return true;

				// Clearing the selection makes Neu insert a top-level node instead of a child.
				selectedNode = null;
				suchPanel.treeBereiche.SelectedNode = null;
				Neu();
				return true;
			}
			else if (keyData == Keys.Return && suchPanel.treeBereiche.Focused)
				selectedNode = suchPanel.treeBereiche.SelectedNode;

			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// The guards run in order: the right to create, no list refill in progress, an enabled Neu
		/// button, and a passed save query. After that both load flags are reset.
		/// </summary>
		protected override void Neu()
		{
			if (!PermSet.New)
				return;

			// Wenn insertingDürfen die daraus folgenden Aktionen nicht ausgeführt werden
			if(inserting)
				return;

			if(!buNeu.Enabled)
				return;

			if(!Speicherabfrage())
				return;

			personalGeladen = false;
			geladen = false;

			// With the staff list focused on the Personal tab, "new" means adding a staff member
			// rather than a Bereich.
			if (tcUnternehmensstruktur.SelectedTab == tabPersonal && PersonalListView.Focused)
				MitarbeiterHinzufügen();
			else
			{
				try
				{
					// Wurde eine Gruppe von der aktiven Maske aus erstellt?
					if(suchPanel.treeBereiche.SelectedNode == null)
					{
						// Without a selected node the new node gets parent 0 and the text "Neuer
						// Bereich". Otherwise it becomes a child of the selected node, whose Tag
						// holds its Bereich ID.
						suchPanel.treeBereiche.InsertNode("Neuer Bereich", 0);
					}
					else
					{
						selectedNode = suchPanel.treeBereiche.SelectedNode;
						suchPanel.treeBereiche.InsertNode("Neue Gruppe", (int)selectedNode.Tag);
					}

					Editiermodus(true);
					// Marking the fields as loaded keeps MaskenLaden from refilling them over the
					// new, empty entry.
					geladen = true;
					tbBezeichnung.Focus();
					cbTyp.SelectedText = "Geschäftsbereich";
				}
				catch(ApplicationException ae)
				{
					ZephirEvents.Notification(ae, Sprachtools.Translate("Eingabefehler"));
				}
				catch(Exception exc)
				{
					ZephirEvents.Notification(exc, Sprachtools.Translate("Fehler"));
				}
			}
		}

		/// <summary>
		/// Needs the right to edit and a loaded record. It is ignored while the staff list has
		/// focus, where editing is done through the list's own events.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (!PermSet.Edit || Datensatz == null)
				return;

			if (tcUnternehmensstruktur.SelectedTab == tabPersonal && PersonalListView.Focused)
				return;

			try
			{
				Editiermodus(true);
				tbBezeichnung.Focus();

				bearbeiten = true;
				// geladen is set so that MaskenLaden does not refill the fields the user is about
				// to change.
				geladen = true;
			}
			catch(ApplicationException expection)
			{
				ZephirEvents.Notification(expection, Sprachtools.Translate("Fehler"));
			}
		}

		/// <summary>
		/// Needs the right to delete, a record and an enabled Löschen button. With the staff list
		/// focused it removes the selected staff member instead of the Bereich.
		/// </summary>
		protected override void Löschen()
		{
			if (!PermSet.Delete)
				return;

			if(aktBereich == null || !buLöschen.Enabled)
				return;

			if (tcUnternehmensstruktur.SelectedTab == tabPersonal && PersonalListView.Focused)
			{
				MitarbeiterEntfernen();
				return;
			}
			try
			{
				// The Bereich is deleted through the tree's own DeleteSelected on the selected
				// node. The staff branch applies only when no node is selected.
				if(suchPanel.treeBereiche.SelectedNode != null)
					suchPanel.treeBereiche.DeleteSelected();
				else if (tcUnternehmensstruktur.SelectedTab == tabPersonal && editiermodus)
				{
					MitarbeiterEntfernen();
					return;
				}
			}
			catch(ApplicationException exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Fehler beim Löschen"));
			}

			// Once the tree is empty there is no record left to show. MaskenLaden then returns at
			// once and only the buttons are updated.
			if(suchPanel.treeBereiche.Nodes.Count == 0)
				aktBereich = null;

			MaskenLaden();
			UpdateButtons();
		}

		protected override bool Speichern()
		{
			// a node click lights Speichern: outside the edit mode it stores only with the right to edit
			if (!editiermodus && !PermSet.Edit)
				return false;
			// Besides the button state, every control must pass validation and a record must be
			// loaded.
			if(!buSpeichern.Enabled || !ValidateAllControls(this) || aktBereich == null )
				return false;

			try
			{
				// A missing type switches to edit mode, focuses the type box and throws. The first
				// catch reports this as an input error and the method returns false.
				if(cbTyp.Text == "" && aktBereich != null)
				{
					Bearbeiten();
					cbTyp.Focus();
					throw new ApplicationException(Sprachtools.Translate("Es fehlen Angaben zum aktuellen Bereich.\n" +
						"Bitte geben Sie einen Typ an"));
				}

				aktBereich.Bezeichnung = tbBezeichnung.Text;
				aktBereich.Bemerkung = rtbBemerkungen.Text;
				aktBereich.typID = cbTyp.GetSelectedValueDBKey();
				if (personalPicker1.Mitarbeiter != null)
				{
					Personal leiter = personalPicker1.Mitarbeiter;
					aktBereich.leiterID = leiter.PersID;
					// The chosen leader is moved into this Bereich and saved immediately when they
					// belong to another or none. Their Save runs before aktBereich.Save, so it
					// stays stored even if that second save throws.
					if (leiter.Bereich == null || leiter.Bereich.ID != aktBereich.ID)
					{
						leiter.Bereich = aktBereich;
						leiter.Save();
						personalGeladen = false;
					}

				}

				aktBereich.Save();
				// The tree text follows the saved name; this line uses the selected node.
				suchPanel.treeBereiche.SelectedNode.Text = tbBezeichnung.Text;
				UpdateButtons();

			}
			catch (ApplicationException expection)
			{
				ZephirEvents.Notification (expection, Sprachtools.Translate ("Eingabefehler"));
				return false;
			}
			catch (Exception e)
			{
				ZephirEvents.Notification(e, Sprachtools.Translate("Fehler"));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Edit mode is switched off and the masks reloaded before buVerwerfen is checked, so they
		/// are refreshed even when nothing is discarded.
		/// </summary>
		protected override void Verwerfen()
		{
			Editiermodus(false);
			MaskenLaden();

			if(!buVerwerfen.Enabled)
				return;

			try
			{
				// Reject undoes the record's changes. If the record then reports IsDeleted, it is
				// deleted and its tree node removed.
				aktBereich.Reject();

				if(aktBereich.IsDeleted)
				{
					aktBereich.Delete();
					suchPanel.treeBereiche.SelectedNode.Remove();
				}

				bearbeiten = false;
				// Resetting both flags lets the following MaskenLaden refill the fields from the
				// restored values.
				geladen = false;

				// Komponenten der Felder zurücksetzen
				Editiermodus(false);
				MaskenLaden();
				buBearbeiten.Enabled = true;
			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Fehler"));
			}
		}

		/// <summary>
		/// Printing and copying do nothing here; UpdateButtons keeps their buttons disabled.
		/// </summary>
		protected override void Schnelldrucken()
		{}
		protected override void Drucken()
		{}
		protected override void Kopieren()
		{}

		/// <summary>
		/// Builds a fresh Bereich from the ID and loads the masks. With pageflag set it also calls
		/// QueryEditmode on the new record. On an ApplicationException the form is set read-only
		/// and the error is shown.
		/// </summary>
		private void BereichLaden(int id)
		{
			try
			{
				personalGeladen = false;
				geladen = false;
				aktBereich = new Bereich (id);
				MaskenLaden();
				//Wenn der Aufruf über das Seitenmenü kommt, so wird gleich die Bearbeitung erlaubt
				if(pageflag)
					aktBereich.QueryEditmode();
			}
			catch (ApplicationException expection)
			{
				Editiermodus (false);
				ZephirEvents.Notification (expection, Sprachtools.Translate ("Fehler"));
			}
		}

		/// <summary>
		/// Rufen Sie die Liste der Arbeitsplätze, die dem ausgewähtlen Bereich zugeordnet ist, ab.
		/// und zeigt es im ListView an.
		/// </summary>
		private void UpdateArbeitsplätzeListView()
		{
			//Einfügen blockieren, da es zu einem Eingabefehler führt
			inserting = true;

			// The list is emptied first, so each refill shows only what GetArbeitsplätzeListeAll
			// returns for the current ID.
			ArbeitsplätzeListView.Empty();
			TreeNode selectedTreeNode = suchPanel.treeBereiche.SelectedNode;

			IList arbeitsplätze = Bereich.GetArbeitsplätzeListeAll(aktBereich.ID);

			ListViewItem lvItem;
			foreach(Arbeitsplatz arbeitsplatz in arbeitsplätze)
			{
				// Each row starts with one empty cell per column. Cells are filled by the header's
				// Index, so Nummer, Bezeichnung and Raum land in the column order set in
				// InitializeComponent.
				lvItem = new ListViewItem(new string[ArbeitsplätzeListView.Columns.Count]);
				lvItem.Tag = arbeitsplatz;
				ArbeitsplätzeListView.Items.Add(lvItem);

				lvItem.SubItems[chAPNr.Index].Text = arbeitsplatz.Nummer.ToString();
				lvItem.SubItems[chRaum.Index].Text = arbeitsplatz.Raum;
				lvItem.SubItems[chAPBezeichnung.Index].Text = arbeitsplatz.Bezeichnung;
			}
			inserting = false;
		}

		/// <summary>
		/// Refills the staff list in the same way as the Arbeitsplätze list, but it also sets
		/// personalGeladen itself.
		/// </summary>
		private void UpdatePersonalListView()
		{
			//Einfügen blockieren, da es zu einem Eingabefehler führt
			inserting = true;

			PersonalListView.Empty();
			TreeNode selectedTreeNode = suchPanel.treeBereiche.SelectedNode;

			IList personal = Bereich.GetPersonalListeAll(aktBereich.ID);

			ListViewItem lvItem;
			foreach(Personal person in personal)
			{
				lvItem = new ListViewItem(new string[PersonalListView.Columns.Count]);
				lvItem.Tag = person;
				PersonalListView.Items.Add(lvItem);

				// The column headed "PN" shows the person's Nummer.
				lvItem.SubItems[chID.Index].Text = person.Nummer.ToString();
				lvItem.SubItems[chName.Index].Text = person.Name;
				lvItem.SubItems[chVorname.Index].Text = person.Vorname;
			}
			inserting = false;
			personalGeladen = true;
		}

		#region Operationen für Mitarbeiter
		/// <summary>
		/// Opens PersonalFormular as a modal dialog. On OK the chosen person is assigned to
		/// aktBereich and saved at once; if they already belong to another Bereich, its full path
		/// is shown and the user must confirm. Whatever the outcome, the staff list is marked for
		/// reload.
		/// </summary>
		private void MitarbeiterHinzufügen()
		{
			PersonalFormular selectMitarbeiter = new PersonalFormular(true, "");
			if (selectMitarbeiter.ShowDialog() == DialogResult.OK)
			{
				Personal mitarbeiter = selectMitarbeiter.Mitarbeiter;
				if (mitarbeiter.Bereich != null && mitarbeiter.Bereich != aktBereich)
				{
					if (MessageBox.Show(Sprachtools.Translate ("Der Mitarbeiter ist bereits dem Unternehmensbereich " +
						"\"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", Bereich.FullPath(mitarbeiter.Bereich.BereichID)),
						Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.OKCancel) == DialogResult.OK)
					{
						mitarbeiter.Bereich = aktBereich;
						mitarbeiter.Save();
					}
				}
				else
				{
					mitarbeiter.Bereich = aktBereich;
					mitarbeiter.Save();
				}
			}
			personalGeladen = false;
			MaskenLaden();
		}

		/// <summary>
		/// Only the first selected row is used. Only Yes clears the person's Bereich, saves the
		/// person and removes the row; No or Cancel change nothing.
		/// </summary>
		private void MitarbeiterEntfernen()
		{
			if (PersonalListView.SelectedItems.Count == 0)
				return;

			DialogResult result = MessageBox.Show(Sprachtools.Translate ("Möchten Sie diesen Mitarbeiter wirklich aus dem Bereich löschen?"),
					Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNoCancel);

			if(result == DialogResult.Yes)
			{
				Personal mitarbeiter = (Personal) PersonalListView.SelectedItems[0].Tag;
				try
				{
					mitarbeiter.Bereich = null;
					mitarbeiter.Save();
					PersonalListView.DeleteItem(mitarbeiter);
				}
				catch(ApplicationException exc)
				{
					ZephirEvents.Notification(exc, Sprachtools.Translate("Fehler beim Löschen"));
				}
			}
			personalGeladen = false;
			UpdateButtons();
		}

		#endregion
		#endregion

		#region Eventhandler
		/// <summary>
		/// A tab change loads the newly shown tab if its flag is still false.
		/// </summary>
		private void tcUnternehmensstruktur_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			MaskenLaden();
			UpdateButtons();
		}

		/// <summary>
		/// After a label edit the record is reloaded from the selected node when the save query
		/// passes, and then put into edit mode. The node text is written back only by Speichern,
		/// from tbBezeichnung.
		/// </summary>
		private void BereicheTreeView_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			if(Speicherabfrage() && suchPanel.treeBereiche.SelectedNode != null)
				BereichLaden((int)suchPanel.treeBereiche.SelectedNode.Tag);
			if (aktBereich == null)
				cbTyp.SelectedText = "Geschäftsbereich";

			Bearbeiten();
			MaskenLaden();
		}

		/// <summary>
		/// befehl wird durchgeführt, wenn es einen anderen Knoten auswählen will können wir vorher
		/// nicht gefragt werden
		/// </summary>
		private void treeBereiche_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Wenn aktuelle Daten geändert worden sind, dann Abbruch
			if(Datensatz != null && Datensatz.Modified)
				e.Cancel = true;
		}

		/// <summary>
		/// Does nothing during a refill or while the record has unsaved changes. The flags are
		/// reset after BereichLaden, so the next MaskenLaden call, for example on a tab change,
		/// fills the tabs again.
		/// </summary>
		private void BereicheTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if(inserting || (aktBereich != null && aktBereich.Modified))
				return;

			BereichLaden((int)suchPanel.treeBereiche.SelectedNode.Tag);
			Editiermodus(false);
			geladen = false;
			personalGeladen = false;
		}

		private void treeBereiche_DoubleClick(object sender, EventArgs e)
		{
			// In search mode without the extended view a double click picks the node's Bereich and
			// closes through OK. In all other cases it starts editing.
			if(suche && !Extended)
			{
				aktBereich = new Bereich((int)suchPanel.treeBereiche.SelectedNode.Tag);
				buOK.PerformClick();
			}
			else
				Bearbeiten();
		}

		/// <summary>
		/// Mausklick-Ereignis für die Baumansicht
		/// </summary>
		private void treeBereiche_Click(object sender, EventArgs e)
		{
			// Enabling Speichern lets the save query store pending changes; Speichern itself then
			// checks the edit right.
			buSpeichern.Enabled= true;

			// Wenn inserting gilt oder die Speicherabfrage mit "Nein" beantwortet wird,
			// darf dies nicht ausgeführt werden

			if(inserting || !Speicherabfrage())
				return;

			// Da der ContextMenüStrip sich öffnen soll, wenn es eine rechte Maustaste geklickt wird, wird es geprüft
			if(e.GetType() == typeof(MouseEventArgs))
			{
				MouseEventArgs nodeClicked = (MouseEventArgs) e;
				// Selecting the node under the pointer makes a right click act on that node before
				// the context menu opens.
				suchPanel.treeBereiche.SelectedNode = suchPanel.treeBereiche.GetNodeAt(nodeClicked.X, nodeClicked.Y);
				suchPanel.treeBereiche.Select();
			}

			// A click on empty space unloads the record, resets both flags and empties the masks.
			if(suchPanel.treeBereiche.SelectedNode == null)
			{
				aktBereich = null;
				selectedNode = null;
				Editiermodus(false);
				geladen = false;
				personalGeladen = false;

				LeereMaskeLaden(tcUnternehmensstruktur);
				UpdateButtons();
			}
			else
			{
				suchPanel.treeBereiche.Select();
				selectedNode = suchPanel.treeBereiche.SelectedNode;
			}

		}

		#region ListView-Ereignisse
		private void listView_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// Outside edit mode the list's add action needs the right to edit, and its delete
			// action needs the right to delete.
			if (!editiermodus && !PermSet.Edit) return;
			MitarbeiterHinzufügen();
		}

		private void listView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		private void listView_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Delete) return;
			MitarbeiterEntfernen();
		}
		#endregion

		private void treeBereiche_NeuerHauptbereich(object sender, EventArgs e)
		{
			// Clearing the selection makes Neu insert a top-level Bereich. NeuerUnterbereich keeps
			// the selection, so its Bereich becomes a child of the selected node.
			suchPanel.treeBereiche.SelectedNode = null;
			Neu();
		}

		private void treeBereiche_NeuerUnterbereich(object sender, EventArgs e)
		{
			Neu();
		}

		/// <summary>
		/// Picks a workplace in ArbeitsplatzFormular and assigns it to aktBereich inside
		/// QueryEditmode and LeaveEditmode. If it belongs to another Bereich, the user confirms
		/// first. Afterwards the Allgemein tab is reloaded, which also refills the workplace list.
		/// </summary>
		private void ArbeitsplätzeListView_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			try
			{
			ArbeitsplatzFormular selectArbeitsplatz = new ArbeitsplatzFormular(true, "");
			if (selectArbeitsplatz.ShowDialog() == DialogResult.OK)
			{
				Arbeitsplatz arbeitsplatz = selectArbeitsplatz.GewaehlterArbeitsplatz;
				arbeitsplatz.QueryEditmode();
				if (arbeitsplatz.Bereich != null && arbeitsplatz.Bereich != aktBereich)
				{
					if (MessageBox.Show(Sprachtools.Translate ("Der Arbeitsplatz ist bereits dem Unternehmensbereich " +
						"\"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", Bereich.FullPath(arbeitsplatz.Bereich.BereichID)),
						Sprachtools.Translate ("Zuordnung vorhanden"), MessageBoxButtons.OKCancel) == DialogResult.OK)
					{
						arbeitsplatz.Bereich = aktBereich;
						arbeitsplatz.Save();
					}
				}
				else
				{
					arbeitsplatz.Bereich = aktBereich;
					arbeitsplatz.Save();
				}
				arbeitsplatz.LeaveEditmode();
			}
			geladen = false;
			MaskenLaden();
			}
			catch(ApplicationException exc)
			{
				ZephirEvents.Notification(exc);
			}
		}

		private void ArbeitsplätzeListView_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Delete) return;
			DialogResult result = MessageBox.Show(Sprachtools.Translate ("Möchten Sie diesen Arbeitsplatz wirklich aus dem Bereich löschen?"),
					Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNoCancel);

			if(result == DialogResult.Yes)
			{
				// The first selected row's Tag holds the Arbeitsplatz. Its Bereich is cleared and
				// saved inside its own edit mode, and the row is removed without reloading the
				// list.
				Arbeitsplatz arbeitsplatz = (Arbeitsplatz) ArbeitsplätzeListView.SelectedItems[0].Tag;
				try
				{
					arbeitsplatz.QueryEditmode();
					arbeitsplatz.Bereich = null;
					arbeitsplatz.Save();
					arbeitsplatz.LeaveEditmode();
					ArbeitsplätzeListView.DeleteItem(arbeitsplatz);
				}
				catch (ApplicationException exc)
				{
					ZephirEvents.Notification(exc, Sprachtools.Translate("Fehler beim Löschen"));
				}
			}
			UpdateButtons();
		}

		private void tcUnternehmensstruktur_Resize(object sender, EventArgs e)
		{
			// Testen, ob der linke Schirm zu groß aus sich ziehen kann. Wenn zu groß, dann Resizen
			if(gbAllgemein.Height > tabAllgemein.ClientSize.Height - zspAllgemein.Height - 112)
				gbAllgemein.Height = tabAllgemein.ClientSize.Height - zspAllgemein.Height - 112;
		}
		#endregion
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit Dispose, and not when called
			// from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Builds the layout and wires the handlers for tab change, resize and both list views. It
		/// also sets suchPanel to search automatically and on start.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UnternehmensstrukturFormular));
			this.tcUnternehmensstruktur = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabAllgemein = new System.Windows.Forms.TabPage();
			this.panelArbeitsplätze = new System.Windows.Forms.Panel();
			this.fgbArbeitsplätze = new WindowsControlLibrary.FocusableGroupBox();
			this.ArbeitsplätzeListView = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chAPNr = new System.Windows.Forms.ColumnHeader();
			this.chAPBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chRaum = new System.Windows.Forms.ColumnHeader();
			this.zspAllgemein = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.gbAllgemein = new System.Windows.Forms.GroupBox();
			this.rtbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.personalPicker1 = new PersonalModul.PersonalPicker();
			this.cbTyp = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tabPersonal = new System.Windows.Forms.TabPage();
			this.gbPersonal = new WindowsControlLibrary.FocusableGroupBox();
			this.PersonalListView = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chID = new System.Windows.Forms.ColumnHeader();
			this.chVorname = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.suchPanel = new BereicheSuchPanel();
			this.tcUnternehmensstruktur.SuspendLayout();
			this.tabAllgemein.SuspendLayout();
			this.panelArbeitsplätze.SuspendLayout();
			this.fgbArbeitsplätze.SuspendLayout();
			this.gbAllgemein.SuspendLayout();
			this.tabPersonal.SuspendLayout();
			this.gbPersonal.SuspendLayout();
			this.SuspendLayout();
			//
			// buAbbrechen
			//
			this.buAbbrechen.Location = new System.Drawing.Point(176, 384);
			this.buAbbrechen.Size = new System.Drawing.Size(72, 24);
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
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			//
			// toolBar
			//
			this.toolBar.Size = new System.Drawing.Size(748, 50);
			//
			// buErweitern
			//
			this.buErweitern.Location = new System.Drawing.Point(256, 384);
			this.buErweitern.Size = new System.Drawing.Size(24, 24);
			//
			// buOK
			//
			this.buOK.Location = new System.Drawing.Point(128, 384);
			this.buOK.Size = new System.Drawing.Size(40, 24);
			//
			// tcUnternehmensstruktur
			//
			this.tcUnternehmensstruktur.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcUnternehmensstruktur.ControlGuid = new System.Guid("c06e089c-f3b2-4937-ac03-03f25c44c690");
			this.tcUnternehmensstruktur.Controls.Add(this.tabAllgemein);
			this.tcUnternehmensstruktur.Controls.Add(this.tabPersonal);
			this.tcUnternehmensstruktur.Location = new System.Drawing.Point(296, 56);
			this.tcUnternehmensstruktur.Name = "tcUnternehmensstruktur";
			this.tcUnternehmensstruktur.SelectedIndex = 0;
			this.tcUnternehmensstruktur.Size = new System.Drawing.Size(444, 352);
			this.tcUnternehmensstruktur.TabIndex = 0;
			this.tcUnternehmensstruktur.Resize += new System.EventHandler(this.tcUnternehmensstruktur_Resize);
			this.tcUnternehmensstruktur.SelectedIndexChanged += new System.EventHandler(this.tcUnternehmensstruktur_SelectedIndexChanged);
			//
			// tabAllgemein
			//
			this.tabAllgemein.Controls.Add(this.panelArbeitsplätze);
			this.tabAllgemein.Controls.Add(this.zspAllgemein);
			this.tabAllgemein.Controls.Add(this.gbAllgemein);
			this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tabAllgemein.Name = "tabAllgemein";
			this.tabAllgemein.Size = new System.Drawing.Size(436, 324);
			this.tabAllgemein.TabIndex = 0;
			this.tabAllgemein.Text = "Allgemein";
			//
			// panelArbeitsplätze
			//
			this.panelArbeitsplätze.Controls.Add(this.fgbArbeitsplätze);
			this.panelArbeitsplätze.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelArbeitsplätze.Location = new System.Drawing.Point(0, 129);
			this.panelArbeitsplätze.Name = "panelArbeitsplätze";
			this.panelArbeitsplätze.Size = new System.Drawing.Size(436, 195);
			this.panelArbeitsplätze.TabIndex = 2;
			//
			// fgbArbeitsplätze
			//
			this.fgbArbeitsplätze.Controls.Add(this.ArbeitsplätzeListView);
			this.fgbArbeitsplätze.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgbArbeitsplätze.ForeColor = System.Drawing.Color.Black;
			this.fgbArbeitsplätze.Location = new System.Drawing.Point(0, 0);
			this.fgbArbeitsplätze.Name = "fgbArbeitsplätze";
			this.fgbArbeitsplätze.Size = new System.Drawing.Size(436, 195);
			this.fgbArbeitsplätze.TabIndex = 1;
			this.fgbArbeitsplätze.TabStop = false;
			this.fgbArbeitsplätze.Text = "Arbeitsplätze";
			//
			// ArbeitsplätzeListView
			//
			this.ArbeitsplätzeListView.AllowColumnReorder = true;
			this.ArbeitsplätzeListView.BackColor = System.Drawing.SystemColors.Window;
			this.ArbeitsplätzeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this.chAPNr,
																									 this.chAPBezeichnung,
																									 this.chRaum});
			this.ArbeitsplätzeListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ArbeitsplätzeListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ArbeitsplätzeListView.FullRowSelect = true;
			this.ArbeitsplätzeListView.GridLines = true;
			this.ArbeitsplätzeListView.HideSelection = false;
			this.ArbeitsplätzeListView.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.ArbeitsplätzeListView.Location = new System.Drawing.Point(3, 17);
			this.ArbeitsplätzeListView.Name = "ArbeitsplätzeListView";
			this.ArbeitsplätzeListView.Protected = false;
			this.ArbeitsplätzeListView.Size = new System.Drawing.Size(430, 175);
			this.ArbeitsplätzeListView.TabIndex = 8;
			this.ArbeitsplätzeListView.UseCompatibleStateImageBehavior = false;
			this.ArbeitsplätzeListView.View = System.Windows.Forms.View.Details;
			this.ArbeitsplätzeListView.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.ArbeitsplätzeListView_ItemLöschen);
			this.ArbeitsplätzeListView.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.ArbeitsplätzeListView_ItemHinzufügen);
			this.ArbeitsplätzeListView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			//
			// chAPNr
			//
			this.chAPNr.Text = "Nummer";
			this.chAPNr.Width = 72;
			//
			// chAPBezeichnung
			//
			this.chAPBezeichnung.Text = "Bezeichnung";
			this.chAPBezeichnung.Width = 264;
			//
			// chRaum
			//
			this.chRaum.Text = "Raum";
			this.chRaum.Width = 94;
			//
			// zspAllgemein
			//
			this.zspAllgemein.Dock = System.Windows.Forms.DockStyle.Top;
			this.zspAllgemein.Location = new System.Drawing.Point(0, 116);
			this.zspAllgemein.MinExtra = 112;
			this.zspAllgemein.MinSize = 112;
			this.zspAllgemein.Name = "zspAllgemein";
			this.zspAllgemein.Size = new System.Drawing.Size(436, 13);
			this.zspAllgemein.TabIndex = 1;
			this.zspAllgemein.TabStop = false;
			//
			// gbAllgemein
			//
			this.gbAllgemein.Controls.Add(this.rtbBemerkungen);
			this.gbAllgemein.Controls.Add(this.personalPicker1);
			this.gbAllgemein.Controls.Add(this.cbTyp);
			this.gbAllgemein.Controls.Add(this.tbBezeichnung);
			this.gbAllgemein.Controls.Add(this.label4);
			this.gbAllgemein.Controls.Add(this.label3);
			this.gbAllgemein.Controls.Add(this.label2);
			this.gbAllgemein.Controls.Add(this.label1);
			this.gbAllgemein.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbAllgemein.Location = new System.Drawing.Point(0, 0);
			this.gbAllgemein.Name = "gbAllgemein";
			this.gbAllgemein.Size = new System.Drawing.Size(436, 116);
			this.gbAllgemein.TabIndex = 0;
			this.gbAllgemein.TabStop = false;
			//
			// rtbBemerkungen
			//
			this.rtbBemerkungen.AcceptsTab = true;
			this.rtbBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rtbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtbBemerkungen.HideSelection = false;
			this.rtbBemerkungen.Location = new System.Drawing.Point(96, 80);
			this.rtbBemerkungen.Name = "rtbBemerkungen";
			this.rtbBemerkungen.Protected = false;
			this.rtbBemerkungen.Size = new System.Drawing.Size(332, 24);
			this.rtbBemerkungen.TabIndex = 7;
			this.rtbBemerkungen.TabStop = false;
			this.rtbBemerkungen.Text = "";
			//
			// personalPicker1
			//
			this.personalPicker1.BewerberAusblenden = false;
			this.personalPicker1.Location = new System.Drawing.Point(96, 48);
			this.personalPicker1.Mitarbeiter = null;
			this.personalPicker1.Name = "personalPicker1";
			this.personalPicker1.Size = new System.Drawing.Size(328, 21);
			this.personalPicker1.TabIndex = 6;
			//
			// cbTyp
			//
			this.cbTyp.IsReadOnly = false;
			this.cbTyp.Location = new System.Drawing.Point(280, 16);
			this.cbTyp.Name = "cbTyp";
			this.cbTyp.Size = new System.Drawing.Size(144, 23);
			this.cbTyp.Sorted = true;
			this.cbTyp.TabIndex = 5;
			//
			// tbBezeichnung
			//
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(96, 16);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(144, 21);
			this.tbBezeichnung.TabIndex = 4;
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(8, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(87, 21);
			this.label4.TabIndex = 3;
			this.label4.Text = "Bemerkungen";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 21);
			this.label3.TabIndex = 2;
			this.label3.Text = "Leiter";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(246, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "Typ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Bezeichnung";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tabPersonal
			//
			this.tabPersonal.Controls.Add(this.gbPersonal);
			this.tabPersonal.Location = new System.Drawing.Point(4, 24);
			this.tabPersonal.Name = "tabPersonal";
			this.tabPersonal.Size = new System.Drawing.Size(436, 324);
			this.tabPersonal.TabIndex = 1;
			this.tabPersonal.Text = "Personal";
			//
			// gbPersonal
			//
			this.gbPersonal.Controls.Add(this.PersonalListView);
			this.gbPersonal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbPersonal.ForeColor = System.Drawing.Color.Black;
			this.gbPersonal.Location = new System.Drawing.Point(0, 0);
			this.gbPersonal.Name = "gbPersonal";
			this.gbPersonal.Size = new System.Drawing.Size(436, 324);
			this.gbPersonal.TabIndex = 0;
			this.gbPersonal.TabStop = false;
			//
			// PersonalListView
			//
			this.PersonalListView.AllowColumnReorder = true;
			this.PersonalListView.BackColor = System.Drawing.SystemColors.Window;
			this.PersonalListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.chID,
																								this.chVorname,
																								this.chName});
			this.PersonalListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PersonalListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PersonalListView.FullRowSelect = true;
			this.PersonalListView.GridLines = true;
			this.PersonalListView.HideSelection = false;
			this.PersonalListView.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.PersonalListView.Location = new System.Drawing.Point(3, 17);
			this.PersonalListView.Name = "PersonalListView";
			this.PersonalListView.Protected = false;
			this.PersonalListView.Size = new System.Drawing.Size(430, 304);
			this.PersonalListView.TabIndex = 8;
			this.PersonalListView.UseCompatibleStateImageBehavior = false;
			this.PersonalListView.View = System.Windows.Forms.View.Details;
			this.PersonalListView.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.listView_ItemLöschen);
			this.PersonalListView.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.listView_ItemHinzufügen);
			this.PersonalListView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			//
			// chID
			//
			this.chID.Text = "PN";
			//
			// chVorname
			//
			this.chVorname.Text = "Vorname";
			this.chVorname.Width = 136;
			//
			// chName
			//
			this.chName.Text = "Name";
			this.chName.Width = 216;
			//
			// suchPanel
			//
			this.suchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.suchPanel.AutomatischeSuche = true;
			this.suchPanel.Location = new System.Drawing.Point(0, 56);
			this.suchPanel.Name = "suchPanel";
			this.suchPanel.ProtectedSperre = true;
			this.suchPanel.Size = new System.Drawing.Size(288, 320);
			this.suchPanel.SucheBeimStart = true;
			this.suchPanel.TabIndex = 52;
			//
			// UnternehmensstrukturFormular
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(748, 414);
			this.Controls.Add(this.tcUnternehmensstruktur);
			this.Controls.Add(this.suchPanel);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(756, 441);
			this.Name = "UnternehmensstrukturFormular";
			this.Text = "Unternehmensstruktur";
			this.Controls.SetChildIndex(this.suchPanel, 0);
			this.Controls.SetChildIndex(this.tcUnternehmensstruktur, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcUnternehmensstruktur.ResumeLayout(false);
			this.tabAllgemein.ResumeLayout(false);
			this.panelArbeitsplätze.ResumeLayout(false);
			this.fgbArbeitsplätze.ResumeLayout(false);
			this.gbAllgemein.ResumeLayout(false);
			this.gbAllgemein.PerformLayout();
			this.tabPersonal.ResumeLayout(false);
			this.gbPersonal.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
