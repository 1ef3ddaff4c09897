using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Base of the program's record masks (Stammdaten, Belege, …): a tool bar with Neu, Bearbeiten, Speichern,
	/// Verwerfen, Löschen, Kopieren, Drucken and Schnelldrucken, and the editing cycle behind it. Outside the
	/// edit mode every protectable control of the mask is protected; Neu and Bearbeiten start the edit mode,
	/// Speichern and Verwerfen end it. A change in a control (ContentChanged) marks the record as modified,
	/// and closing the mask or leaving the record asks whether to save it (Speicherabfrage).
	/// Subclasses override the steps (MaskenLaden, Neu, Bearbeiten, Speichern, …) and UpdateButtons.
	/// The record (Datensatz) is in ZephirBaseForm.Datensatz.cs.
	/// </summary>
	public partial class ZephirBaseForm : Form
	{
		protected ToolBar toolBar;
		protected ToolBarButton buNeu;
		protected ToolBarButton buBearbeiten;
		protected ToolBarButton buSpeichern;
		protected ToolBarButton buVerwerfen;
		protected ToolBarButton buLöschen;
		protected ToolBarButton buKopieren;
		protected ToolBarButton buDrucken;
		protected ToolBarButton buSchnelldrucken;
		protected ToolBarButton buRefresh;
		protected ToolBarButton buÄnderungen;
		protected ToolBarButton buHilfe;
		protected ToolBarButton buBeenden;

		/// <summary>
		/// True while the mask is in edit mode (a new or an opened record is being edited).
		/// </summary>
		protected bool editiermodus = false;

		/// <summary>Neu's state before the edit mode, given back when it ends.</summary>
		private bool? neuVorDemEditiermodus;

		/// <summary>
		/// True once a control of the mask was changed in the current edit.
		/// </summary>
		protected bool geändert = false;

		/// <summary>
		/// Images of the tool bar / tool strip and of the mask.
		/// </summary>
		protected ImageList imageList;
		protected ToolTip toolTip;

		/// <summary>
		/// Context menu of the mask's lists (OnContextMenuAnpassen adds the mask's entries).
		/// </summary>
		protected ContextMenu itemMenu;

		/// <summary>
		/// Right part of the mask with the details of the record, the splitter before it and the panel with
		/// the buttons below the details. Shown when the subclass puts controls into them.
		/// </summary>
		protected Panel panelDetails;
		protected ZephirSplitter splitterDetails;
		protected Panel buttonpanel;

		/// <summary>
		/// The search panel (record list) and the tab control of the mask, as InitZephirBaseClass got them.
		/// </summary>
		protected Control suchPanel;
		protected TabControl tcBasis;
		protected bool mitSuche;

		private bool steuerelementeVerbunden = false;
		private bool einstellungenGeladen = false;

		public ZephirBaseForm()
		{
			this.BasisAufbauen();
		}

		/// <summary>
		/// A mask of the product (licence type) LizenzTyp whose rights the user's role Rolle (code "00"…"FF")
		/// grants: without the right the buttons Neu, Bearbeiten and Löschen stay disabled.
		/// </summary>
		public ZephirBaseForm(CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: this(User.Current, LizenzTyp, Rolle)
		{
		}

		/// <summary>
		/// Like ZephirBaseForm(LizenzTyp, Rolle), for the given user (user and dbConn are his).
		/// </summary>
		public ZephirBaseForm(User User, CallaTia.LizenzTyp LizenzTyp, string Rolle)
			: this(User, new CallaTia.LizenzTyp[] { LizenzTyp }, Rolle)
		{
		}

		/// <summary>
		/// A mask that belongs to several products (licence types).
		/// </summary>
		public ZephirBaseForm(CallaTia.LizenzTyp[] LizenzTypen, string Rolle)
			: this(User.Current, LizenzTypen, Rolle)
		{
		}

		protected ZephirBaseForm(User User, CallaTia.LizenzTyp[] LizenzTypen, string Rolle)
		{
			this.user = User;
			this.dbConn = User != null ? User.Datenbankverbindung : null;
			this.lizenzTypen = LizenzTypen ?? new CallaTia.LizenzTyp[0];
			this.rolle = Rolle;
			this.BasisAufbauen();
			this.RollenRechteAnlegen();
			// the base's buttons start with the rights of the role and licence, so that a mask whose UpdateButtons leaves
			// one of them alone does not offer it without the right
			this.SchaltflächeAktivieren("Neu", this.HatRecht(RoleAccess.New));
			this.SchaltflächeAktivieren("Kopieren", this.HatRecht(RoleAccess.New));
			this.SchaltflächeAktivieren("Bearbeiten", this.HatRecht(RoleAccess.Edit));
			this.SchaltflächeAktivieren("Löschen", this.HatRecht(RoleAccess.Delete));
		}

		partial void RollenRechteAnlegen();

		private void BasisAufbauen()
		{
			this.KeyPreview = true;
			this.imageList = new ImageList();
			this.imageList.ColorDepth = ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(24, 24);
			this.toolTip = new ToolTip();
			this.itemMenu = new ContextMenu();
			this.buttonpanel = new Panel();
			this.buttonpanel.Dock = DockStyle.Bottom;
			this.buttonpanel.Height = 40;
			this.buttonpanel.Visible = false;
			this.panelDetails = new Panel();
			this.panelDetails.Dock = DockStyle.Right;
			this.panelDetails.Visible = false;
			this.splitterDetails = new ZephirSplitter();
			this.splitterDetails.Dock = DockStyle.Right;
			this.splitterDetails.Width = 5;
			this.splitterDetails.Visible = false;
			this.Controls.Add(this.panelDetails);
			this.Controls.Add(this.splitterDetails);
			this.Controls.Add(this.buttonpanel);
			this.ErstelleLeiste();
			this.SuchSchaltflächenAnlegen();
		}

		/// <summary>
		/// Registers the search panel (list of records; null: none) and the tab control of the mask (null:
		/// none), hooks the mask's controls for change detection and loads the user's settings
		/// (BenutzereinstellungenLaden), which the masks' constructors read right after this call.
		/// Suche: the mask starts with the search.
		/// </summary>
		protected void InitZephirBaseClass(Control SuchPanel, TabControl Formular, bool Suche)
		{
			this.suchPanel = SuchPanel;
			this.tcBasis = Formular;
			this.mitSuche = Suche;
			this.SuchmodusEinrichten(Suche);
			this.ChangedHandlerInstallieren(Formular != null ? Formular : this);
			if (!this.einstellungenGeladen)
			{
				this.einstellungenGeladen = true;
				this.BenutzereinstellungenLaden();
			}
			if (Suche && SuchPanel != null && SuchPanel.CanFocus)
				SuchPanel.Focus();
		}

		/// <summary>
		/// For masks of one record without search panel and tab control (settings masks).
		/// </summary>
		protected void InitZephirBaseClass()
		{
			this.InitZephirBaseClass(null, null, false);
		}

		/// <summary>
		/// Makes the controls below the given one editable or protected.
		/// </summary>
		protected void SetEditable(Control Container, bool Editierbar)
		{
			if (Container == null)
				return;
			IProtectableControl p = Container as IProtectableControl;
			if (p != null && Container != this)
				p.Protected = !Editierbar;
			else
				this.Schützen(Container, !Editierbar);
		}

		/// <summary>
		/// Checks every validatable control below the given one; false when one refused its input (it
		/// then gets the focus).
		/// </summary>
		protected bool ValidateAllControls(Control Container)
		{
			return this.ValidateAllControls(Container, false);
		}

		/// <summary>As above; NurSichtbare: only the controls the user sees.</summary>
		private bool ValidateAllControls(Control Container, bool NurSichtbare)
		{
			if (Container == null)
				return true;
			foreach (Control c in Container.Controls)
			{
				if (NurSichtbare && !c.Visible)
					continue;
				IValidatableControl v = c as IValidatableControl;
				if (v != null && c.Enabled && !v.ValidateAndAcceptChanges())
				{
					// where the user types in it, it keeps the focus as it is: Mono's focus selected the text that code had
					// set (a picker's number), so the next key of a mask that checks at each change replaced what was typed
					if (c.CanFocus && !c.ContainsFocus)
						c.Focus();
					return false;
				}
				if (v == null && !this.ValidateAllControls(c, NurSichtbare))
					return false;
			}
			return true;
		}

		private static readonly System.Reflection.MethodInfo validating = typeof(Control).GetMethod("OnValidating",
			System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		private static readonly System.Reflection.MethodInfo validated = typeof(Control).GetMethod("OnValidated",
			System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		/// <summary>
		/// The field the user is in (outside the search panel) is taken as on leaving it: Validating, then Validated, of it
		/// and of the controls around it (a picker's number field and the picker), as .NET's ContainerControl.Validate does
		/// for the active control before a save (Mono's does nothing); false when one refused.
		/// </summary>
		private bool FeldVerlassen()
		{
			if (this.suchPanel != null && this.suchPanel.ContainsFocus)
				return true;
			System.Collections.Generic.List<Control> kette = new System.Collections.Generic.List<Control>();
			for (Control c = this; c != null && c.ContainsFocus; )
			{
				Control innen = null;
				foreach (Control k in c.Controls)
					if (k.ContainsFocus)
						innen = k;
				if (innen != null)
					kette.Insert(0, innen);
				c = innen;
			}
			CancelEventArgs e = new CancelEventArgs();
			foreach (Control c in kette)
				if (c.CausesValidation && !(c is TabPage || c is TabControl))
				{
					validating.Invoke(c, new object[] { e });
					if (e.Cancel)
						return false;
				}
			foreach (Control c in kette)
				if (c.CausesValidation && !(c is TabPage || c is TabControl))
					validated.Invoke(c, new object[] { EventArgs.Empty });
			return true;
		}

		/// <summary>
		/// Hooks the controls below the given one so that a change of their content marks the record as
		/// modified (DatensatzWurdeVerändert).
		/// </summary>
		public void ChangedHandlerInstallieren(Control Container)
		{
			if (Container != null)
				this.Verbinden(Container);
		}

		/// <summary>
		/// Undoes ChangedHandlerInstallieren for the controls below the given one: their changes no longer
		/// mark the record as modified.
		/// </summary>
		public void ChangedHandlerDeinstallieren(Control Container)
		{
			if (Container == null)
				return;
			foreach (Control c in Container.Controls)
			{
				IContentchangeableControl cc = c as IContentchangeableControl;
				if (cc != null)
					cc.ContentChanged -= this.Steuerelement_ContentChanged;
				if (cc == null || !(c is UserControl))
					this.ChangedHandlerDeinstallieren(c);
			}
		}

		/// <summary>
		/// Like Speicherabfrage, but answering No keeps the edit as it is (nothing is thrown away); true when
		/// the mask may go on.
		/// </summary>
		protected virtual bool SpeicherabfrageOhneVerwerfen()
		{
			if (!this.editiermodus || !this.geändert)
				return true;
			switch (MessageBox.Show(this, "Sollen die Änderungen gespeichert werden?", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
			{
				case DialogResult.Yes:
					return this.SpeichernAusführen();
				case DialogResult.No:
					return true;
				default:
					return false;
			}
		}

		#region Leiste

		/// <summary>
		/// Builds the tool bar of the mask. ZephirBaseForm2 builds a tool strip instead.
		/// </summary>
		protected virtual void ErstelleLeiste()
		{
			this.toolBar = new ZephirToolBar();
			this.toolBar.Appearance = ToolBarAppearance.Flat;
			this.toolBar.ButtonSize = new System.Drawing.Size(60, 40);
			this.toolBar.Dock = DockStyle.Top;
			this.toolBar.DropDownArrows = true;
			this.toolBar.ShowToolTips = true;
			this.toolBar.TextAlign = ToolBarTextAlign.Underneath;
			this.toolBar.Wrappable = false;
			this.buNeu = Knopf("Neu", "Neuen Datensatz anlegen (F7, Strg+N)");
			this.buBearbeiten = Knopf("Bearbeiten", "Datensatz bearbeiten (F4)");
			this.buSpeichern = Knopf("Speichern", "Änderungen speichern (F2, Strg+S)");
			this.buVerwerfen = Knopf("Verwerfen", "Änderungen verwerfen");
			this.buLöschen = Knopf("Löschen", "Datensatz löschen");
			this.buKopieren = Knopf("Kopieren", "Datensatz kopieren");
			this.buDrucken = Knopf("Drucken", "Drucken (Strg+P)");
			this.buSchnelldrucken = Knopf("Schnelldruck", "Ohne Druckdialog drucken");
			this.buRefresh = Knopf("Neu laden", "Daten neu laden (F5)");
			this.buÄnderungen = Knopf("Änderungen", "Änderungen des Datensatzes anzeigen");
			// its drop-down as the tool strip's (ZephirBaseForm2): the masks enable its first entry with a record
			this.buÄnderungen.Style = ToolBarButtonStyle.DropDownButton;
			this.buÄnderungen.DropDownMenu = new ContextMenu(new MenuItem[] { new MenuItem("Änderungsübersicht", delegate { this.ÄnderungsÜbersicht(); }), new MenuItem("Änderungshistorie", delegate { this.ÄnderungsHistorie(); }) });
			this.buHilfe = Knopf("Hilfe", "Hilfe (F1)");
			this.buBeenden = Knopf("Beenden", "Maske schließen");
			// shown by the masks that offer them
			this.buRefresh.Visible = false;
			this.buÄnderungen.Visible = false;
			this.toolBar.Buttons.AddRange(new ToolBarButton[] {
				this.buNeu, this.buBearbeiten, this.buSpeichern, this.buVerwerfen, this.buLöschen, this.buKopieren,
				new ToolBarButton() { Style = ToolBarButtonStyle.Separator },
				this.buDrucken, this.buSchnelldrucken, this.buRefresh, this.buÄnderungen, this.buHilfe, this.buBeenden });
			this.toolBar.ImageList = this.imageList;
			this.toolBar.ButtonClick += this.ToolBar_ButtonClick;
			this.Controls.Add(this.toolBar);
		}

		/// <summary>
		/// The mask's bar (tool bar or tool strip); it docks before the controls the mask adds after it, so that it
		/// spans the mask's top above the search panel and the tabs.
		/// </summary>
		protected virtual Control Leiste
		{
			get { return this.toolBar; }
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			Control leiste = this.Leiste;
			if (leiste != null && e.Control != leiste && leiste.Parent == this)
				leiste.SendToBack();
		}

		private static ToolBarButton Knopf(string Text, string ToolTip)
		{
			ToolBarButton b = new ToolBarButton(Text);
			b.ToolTipText = ToolTip;
			return b;
		}

		private void ToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			this.OnToolbarButtonClick(e);
		}

		/// <summary>
		/// Runs the step of the clicked button. Subclasses handle their own buttons and call the base.
		/// </summary>
		protected virtual void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			this.Schaltfläche(e.Button);
		}

		/// <summary>
		/// Runs the step that belongs to one of the base buttons (false: not a base button).
		/// </summary>
		protected bool Schaltfläche(object Knopf)
		{
			if (Knopf == null)
				return false;
			if (Knopf == this.buNeu) this.NeuAusführen();
			else if (Knopf == this.buBearbeiten) this.BearbeitenAusführen();
			else if (Knopf == this.buSpeichern) this.SpeichernAusführen();
			else if (Knopf == this.buVerwerfen) this.VerwerfenAusführen();
			else if (Knopf == this.buLöschen) this.Löschen();
			else if (Knopf == this.buKopieren) this.Kopieren();
			else if (Knopf == this.buDrucken) this.Drucken();
			else if (Knopf == this.buSchnelldrucken) this.Schnelldrucken();
			else if (Knopf == this.buRefresh) this.Neuladen();
			else if (Knopf == this.buÄnderungen) this.ÄnderungsÜbersicht();
			else if (Knopf == this.buHilfe) this.OnHilfe();
			else if (Knopf == this.buBeenden) this.Close();
			else return false;
			return true;
		}

		/// <summary>
		/// Sets the Enabled state of a base button (tool bar or tool strip).
		/// </summary>
		protected virtual void SchaltflächeAktivieren(string Name, bool Aktiv)
		{
			ToolBarButton b = this.Knopf(Name);
			if (b != null)
				b.Enabled = Aktiv;
		}

		/// <summary>
		/// Whether the base button of that name is enabled (as the mask's UpdateButtons set it).
		/// </summary>
		protected virtual bool SchaltflächeAktiv(string Name)
		{
			ToolBarButton b = this.Knopf(Name);
			return b != null && b.Enabled;
		}

		/// <summary>
		/// A shortcut: runs the base button of that name as a click would, when it is shown and enabled (true: it ran).
		/// </summary>
		protected virtual bool SchaltflächeDrücken(string Name)
		{
			ToolBarButton b = this.Knopf(Name);
			if (b == null || !b.Visible || !b.Enabled || !this.toolBar.Visible || b.Parent != this.toolBar)
				return false;
			this.OnToolbarButtonClick(new ToolBarButtonClickEventArgs(b));
			return true;
		}

		private ToolBarButton Knopf(string Name)
		{
			ToolBarButton b = null;
			switch (Name)
			{
				case "Neu": b = this.buNeu; break;
				case "Bearbeiten": b = this.buBearbeiten; break;
				case "Speichern": b = this.buSpeichern; break;
				case "Verwerfen": b = this.buVerwerfen; break;
				case "Löschen": b = this.buLöschen; break;
				case "Kopieren": b = this.buKopieren; break;
				case "Drucken": b = this.buDrucken; break;
				case "Schnelldrucken": b = this.buSchnelldrucken; break;
				case "Neuladen": b = this.buRefresh; break;
				case "Änderungen": b = this.buÄnderungen; break;
			}
			return b;
		}

		#endregion

		#region Ablauf

		[Browsable(false)]
		public bool IstImEditiermodus
		{
			get { return this.editiermodus; }
		}

		/// <summary>
		/// The list the mask's record is chosen in (for Nächster/Voriger and the list's context menu), or null.
		/// </summary>
		public virtual ZephirListView ActiveListView
		{
			get { return this.suchPanel is SuchPanel ? ((SuchPanel)this.suchPanel).ActiveListView : null; }
		}

		/// <summary>
		/// The active list as the base logic sees it; FenvitoBaseForm answers with its own list here.
		/// </summary>
		protected virtual ZephirListView AktiveListe
		{
			get { return this.ActiveListView; }
		}

		/// <summary>
		/// Whether a record is loaded (the record-dependent buttons are enabled).
		/// </summary>
		protected virtual bool HatDatensatz
		{
			get
			{
				bool vorhanden = true;
				this.PrüfeDatensatz(ref vorhanden);
				return vorhanden;
			}
		}

		partial void PrüfeDatensatz(ref bool Vorhanden);

		/// <summary>
		/// Shows the current record in the controls.
		/// </summary>
		protected virtual void MaskenLaden()
		{
		}

		/// <summary>
		/// Starts a new record: subclasses create it and call the base, which starts the edit mode.
		/// </summary>
		protected virtual void Neu()
		{
			this.Editiermodus(true);
		}

		/// <summary>
		/// Opens the current record for editing.
		/// </summary>
		protected virtual void Bearbeiten()
		{
			this.Editiermodus(true);
		}

		/// <summary>
		/// Writes the record; true when it was saved (the edit mode then ends).
		/// </summary>
		protected virtual bool Speichern()
		{
			return true;
		}

		/// <summary>
		/// Throws the edit away: ends the edit mode and shows the record as stored.
		/// </summary>
		protected virtual void Verwerfen()
		{
			this.Editiermodus(false);
			this.MaskenLaden();
		}

		protected virtual void Verwerfenabfrage()
		{
			if (MessageBox.Show(this, "Sollen die Änderungen verworfen werden?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				this.VerwerfenAusführen();
		}

		protected virtual void Löschen()
		{
		}

		protected virtual void Kopieren()
		{
		}

		protected virtual void Drucken()
		{
		}

		protected virtual void Schnelldrucken()
		{
			this.Drucken();
		}

		/// <summary>
		/// Loads the data of the mask again (after others changed it): the search panel searches again (a record
		/// saved or renamed since is listed), and outside the edit mode the record chosen in the list (or the mask's
		/// record) is chosen there again, as a click on it does, so the mask reads it anew (its MaskenLaden alone showed
		/// no record or the one it held: Inventur's box, Ausschussgründe's emptied texts); a record the list does not
		/// show is shown again, a mask with none stays as it is.
		/// </summary>
		protected virtual void Neuladen()
		{
			ZephirListView liste = this.SuchListe;
			int id = liste != null && !liste.VirtualMode && liste.SelectedItems.Count > 0 ? ListenID(liste.SelectedItems[0]) : this.Record != null ? this.Record.ID : 0;
			this.ReloadSearchPanel();
			if (this.editiermodus)
				return;
			ListViewItem gewählt = id == 0 || liste == null || liste.VirtualMode ? null : liste.Items.Cast<ListViewItem>().FirstOrDefault(i => ListenID(i) == id);
			if (gewählt != null)
				liste.SelectItem(gewählt);
			else if (liste == null || this.HatDatensatz)
				this.MaskenLaden();
		}

		public virtual void MaskeNeuladen()
		{
			this.Neuladen();
		}

		public virtual void Archivieren()
		{
		}

		protected virtual void ÄnderungsÜbersicht()
		{
		}

		protected virtual void ÄnderungsHistorie()
		{
		}

		/// <summary>
		/// F1 / the help button: raises HilfeAngefordert with the mask's help topic (SprungMarkeAuslesen).
		/// </summary>
		protected virtual void OnHilfe()
		{
			if (this.HilfeAngefordert != null)
				this.HilfeAngefordert(this, new HelpEventArgs(System.Drawing.Point.Empty));
		}

		public event HelpEventHandler HilfeAngefordert;

		/// <summary>
		/// The help topic of the mask (null: the mask's type name).
		/// </summary>
		protected virtual string SprungMarkeAuslesen()
		{
			return null;
		}

		public virtual void UpdateButtonLocation()
		{
		}

		protected virtual void BenutzereinstellungenLaden()
		{
		}

		protected virtual void BenutzereinstellungenSpeichern()
		{
		}

		/// <summary>
		/// Lets the mask add its entries to the context menu of a list.
		/// </summary>
		protected virtual void OnContextMenuAnpassen(ZephirListView ListView)
		{
		}

		protected virtual void BeforeShowContextMenu(ZephirListView ListView)
		{
		}

		/// <summary>
		/// Before the context menu of a list of the search panel opens: the mask adjusts itemMenu (OnContextMenuAnpassen,
		/// BeforeShowContextMenu); ZephirBaseForm3 first gives its standard entries the state of their buttons.
		/// </summary>
		protected virtual void KontextmenüVorbereiten(ZephirListView Liste)
		{
			this.OnContextMenuAnpassen(Liste);
			this.BeforeShowContextMenu(Liste);
		}

		/// <summary>The entries of itemMenu when a list's menu first opened: each opening starts from them again.</summary>
		private MenuItem[] standardEinträge;

		/// <summary>
		/// The lists of the search panel show the mask's entries (itemMenu) before their own ("Spalten anpassen").
		/// </summary>
		private void KontextmenüsVerbinden(Control Container)
		{
			foreach (Control c in Container.Controls)
			{
				ZephirListView lv = c as ZephirListView;
				if (lv != null && lv.ContextMenu != null)
				{
					System.Collections.Generic.List<MenuItem> einträge = new System.Collections.Generic.List<MenuItem>();
					lv.ContextMenu.Popup += delegate { this.KontextmenüZeigen(lv, einträge); };
					lv.KontextmenüVerbinden(this.itemMenu);
				}
				else
					this.KontextmenüsVerbinden(c);
			}
		}

		/// <summary>Einträge: the entries this list's menu got from itemMenu at its last opening.</summary>
		private void KontextmenüZeigen(ZephirListView Liste, System.Collections.Generic.List<MenuItem> Einträge)
		{
			ContextMenu menü = Liste.ContextMenu;
			foreach (MenuItem m in Einträge)
				menü.MenuItems.Remove(m);
			Einträge.Clear();
			if (this.standardEinträge == null)
				this.standardEinträge = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<MenuItem>(this.itemMenu.MenuItems));
			this.itemMenu.MenuItems.Clear();
			this.itemMenu.MenuItems.AddRange(this.standardEinträge);
			this.KontextmenüVorbereiten(Liste);
			if (Liste.ContextMenu != menü)
			{
				// the mask showed its own menu on the list in place of the list's (FertigungsauftragFormular.BeforeShowContextMenu):
				// the list's menu, whose opening runs this, keeps no entries, so it does not open after it (a second menu); they are
				// back once it has closed
				MenuItem[] eigene = new MenuItem[menü.MenuItems.Count];
				menü.MenuItems.CopyTo(eigene, 0);
				menü.MenuItems.Clear();
				EventHandler zurück = null;
				zurück = delegate { menü.Collapse -= zurück; menü.MenuItems.AddRange(eigene); };
				menü.Collapse += zurück;
				return;
			}
			foreach (MenuItem m in this.itemMenu.MenuItems)
				Einträge.Add(Eintrag(m));
			if (Einträge.Count > 0 && Einträge[Einträge.Count - 1].Text != "-")
				Einträge.Add(new MenuItem("-"));
			for (int i = 0; i < Einträge.Count; i++)
				menü.MenuItems.Add(i, Einträge[i]);
		}

		/// <summary>An entry of the list's menu that runs the mask's entry, with its text, state and sub-entries.</summary>
		private static MenuItem Eintrag(MenuItem Vorlage)
		{
			MenuItem e = new MenuItem(Vorlage.Text, delegate { Vorlage.PerformClick(); });
			e.Enabled = Vorlage.Enabled;
			e.Visible = Vorlage.Visible;
			e.Checked = Vorlage.Checked;
			foreach (MenuItem u in Vorlage.MenuItems)
				e.MenuItems.Add(Eintrag(u));
			return e;
		}

		/// <summary>
		/// Registers a list of the mask: it keeps the column widths, order and visibility the user chose.
		/// </summary>
		protected void RegisterListView(ZephirListView ListView)
		{
			ListView.AutoSaveUserSettings = true;
		}

		/// <summary>
		/// Called when the mask left the edit mode on its own (e.g. another record was chosen), and when the form closes:
		/// the mask frees what it holds beside its record (the document form its documents' locks).
		/// </summary>
		protected virtual void OnAutoLeaveEditmode()
		{
		}

		/// <summary>
		/// Leaves the edit mode, neither saving nor throwing away anything: the masks call it after they have asked
		/// (Speicherabfrage) or thrown the changes away (Reject) themselves, and before they load another record. The
		/// fields are protected in either case, as Editiermodus(false) does (setprotected, the flag the masks' overrides
		/// hand on, changes nothing here); the record's lock is given back.
		/// </summary>
		protected virtual void BearbeitenVerlassen(bool setprotected)
		{
			if (!this.editiermodus)
				return;
			this.Editiermodus(false);
			this.SperreFreigeben();
			this.OnAutoLeaveEditmode();
		}

		/// <summary>
		/// A control of the mask was changed by the user.
		/// </summary>
		protected virtual void DatensatzWurdeVerändert()
		{
			if (!this.editiermodus || this.isLoading || this.verwirft)
				return;
			this.geändert = true;
			if (this.Datensatz != null)
				this.Datensatz.SetModified();
			this.UpdateButtons();
		}

		/// <summary>
		/// The same as a change-event handler of the mask's controls (ContentChanged, Load …).
		/// </summary>
		public void DatensatzWurdeVerändert(object sender, EventArgs e)
		{
			this.DatensatzWurdeVerändert();
		}

		/// <summary>
		/// Switches the edit mode: outside it the mask's controls are protected.
		/// </summary>
		protected virtual void Editiermodus(bool Modus)
		{
			if (Modus && !this.editiermodus)
				this.neuVorDemEditiermodus = this.SchaltflächeAktiv("Neu");
			this.editiermodus = Modus;
			if (!Modus)
				this.geändert = false;
			this.Schützen(this, !Modus);
			// entering the edit mode turns Neu off, leaving it gives Neu back as it was before (right, licence, the mask's
			// own setting); a mask's UpdateButtons turns it on or off where it sets Neu itself
			if (Modus)
				this.SchaltflächeAktivieren("Neu", false);
			else if (this.neuVorDemEditiermodus.HasValue)
			{
				this.SchaltflächeAktivieren("Neu", this.neuVorDemEditiermodus.Value);
				this.neuVorDemEditiermodus = null;
			}
			this.UpdateButtons();
		}

		/// <summary>
		/// Enables the buttons for the state of the mask.
		/// </summary>
		protected virtual void UpdateButtons()
		{
			this.SchaltflächeAktivieren("Neu", !this.editiermodus);
			this.PrepareButtons(this.mitSuche);
		}

		/// <summary>
		/// Asks whether to save the edit before the mask goes on; true when it may go on (saved or thrown
		/// away), false when the user stays in the edit. A discard under way is its own answer (a mask's Verwerfen that
		/// removes the new record's list row asks again through the row's selection handler).
		/// </summary>
		protected virtual bool Speicherabfrage()
		{
			if (!this.editiermodus || this.verwirft)
				return true;
			if (!this.geändert)
			{
				this.VerwerfenAusführen();
				return true;
			}
			switch (MessageBox.Show(this, "Sollen die Änderungen gespeichert werden?", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
			{
				case DialogResult.Yes:
					return this.SpeichernAusführen();
				case DialogResult.No:
					this.VerwerfenAusführen();
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Clears the controls of the mask (text fields, lists, …) below the given control.
		/// </summary>
		protected virtual void LeereMaskeLaden(Control Container)
		{
			if (Container == null)
				return;
			foreach (Control c in Container.Controls)
			{
				if (c is IEmptyableControl)
					((IEmptyableControl)c).Empty();
				else if (c is TextBoxBase)
					c.Text = "";
				else if (c is CheckBox)
					((CheckBox)c).Checked = false;
				else if (c is ComboBox)
					((ComboBox)c).SelectedIndex = -1;
				if (!(c is UserControl) && c.HasChildren)
					this.LeereMaskeLaden(c);
			}
		}

		/// <summary>
		/// Selects the next record of the active list (after asking to save the edit).
		/// </summary>
		protected virtual bool Nächster()
		{
			ZephirListView lv = this.AktiveListe;
			return lv != null && this.Speicherabfrage() && lv.SelectNextItem();
		}

		protected virtual bool Voriger()
		{
			ZephirListView lv = this.AktiveListe;
			if (lv == null || lv.Items.Count == 0 || !this.Speicherabfrage())
				return false;
			bool amAnfang = lv.SelectedItems.Count > 0 && lv.SelectedItems[0].Index == 0;
			lv.SelectPrevItem();
			return !amAnfang;
		}

		protected virtual void miNeu_Click(object sender, EventArgs e)
		{
			this.NeuAusführen();
		}

		protected void NeuAusführen()
		{
			if (this.Speicherabfrage())
				this.Neu();
		}

		protected void BearbeitenAusführen()
		{
			// in the edit mode where the mask enables its Bearbeiten (a chosen row of its lists)
			if (!this.editiermodus || this.SchaltflächeAktiv("Bearbeiten"))
				this.Bearbeiten();
		}

		protected bool SpeichernAusführen()
		{
			// outside the edit mode only a record the mask marked changed (the import dialog edits a new profile so) or where
			// the mask lit Speichern itself (the EDIFACT mapping editor, which has no record)
			if (!this.editiermodus && (this.Datensatz == null || !this.Datensatz.Modified) && !this.SchaltflächeAktiv("Speichern"))
				return true;
			// only the fields the mask shows on its shown tab, through their own check (ValidateAllControls), without the
			// Validating/Validated reactions of every control (the search panel's new search, a field's template): a
			// hidden field (another tab, the currency of a booking in the client's currency) is checked by the mask's
			// own Speichern where it needs it
			if (!this.FeldVerlassen() || !this.ValidateAllControls(this.tcBasis != null ? (Control)this.tcBasis.SelectedTab : this, true))
				return false;
			if (!this.Speichern())
				return false;
			this.Editiermodus(false);
			this.SperreFreigeben();
			return true;
		}

		/// <summary>true: Verwerfen lässt die Maske im Editiermodus (Masken, die jede Änderung gleich speichern).</summary>
		protected bool IgnoreVerwerfenLeaveEditmode { get; set; }

		protected void VerwerfenAusführen()
		{
			if (!this.editiermodus && (this.Datensatz == null || !this.Datensatz.Modified))
				return;
			// the masks reload the stored record while still in the edit mode: that reload is no change of it
			this.verwirft = true;
			try
			{
				this.Verwerfen();
			}
			finally
			{
				this.verwirft = false;
			}
			if (this.editiermodus && !this.IgnoreVerwerfenLeaveEditmode)
				this.Editiermodus(false);
			if (!this.editiermodus)
				this.SperreFreigeben();
			// a new record thrown away is no record (FormularVerwerfen kept it for the mask's own Verwerfen)
			if (!this.editiermodus && this.FormularDatensatz != null && this.FormularDatensatz.IsNew)
				this.FormularDatensatz = null;
		}

		/// <summary>True while VerwerfenAusführen runs the mask's Verwerfen.</summary>
		private bool verwirft;

		/// <summary>
		/// Gives the lock of the record (ILockableDatensatz) back once its edit has ended; the buttons then follow the
		/// record's state (Bearbeiten is offered again).
		/// </summary>
		private void SperreFreigeben()
		{
			DatabaseLibrary.Base.ILockableDatensatz d = this.Datensatz as DatabaseLibrary.Base.ILockableDatensatz;
			if (d != null && d.Editiermodus)
			{
				d.LeaveEditmode();
				this.UpdateButtons();
			}
		}

		#endregion

		#region Steuerelemente

		/// <summary>
		/// Protects (or frees) every protectable input control below the given one. Lists, buttons, the tool
		/// bar, the button panel and the search panels stay usable (the masks enable their buttons in
		/// UpdateButtons); a SuchPanel is known by its type also before InitZephirBaseClass names it.
		/// </summary>
		protected void Schützen(Control Container, bool Geschützt)
		{
			foreach (Control c in Container.Controls)
			{
				if (c is ZephirListView || c is Button || c is ToolBar || c is ToolStrip || c == this.buttonpanel || c == this.suchPanel || c is SuchPanel)
					continue;
				IProtectableControl p = c as IProtectableControl;
				if (p != null)
					p.Protected = Geschützt;
				if (p == null || !(c is UserControl))
					this.Schützen(c, Geschützt);
			}
		}

		private void Verbinden(Control Container)
		{
			foreach (Control c in Container.Controls)
			{
				// a search changes no record, as Schützen spares the search panels
				if (c == this.suchPanel || c is SuchPanel)
					continue;
				IContentchangeableControl cc = c as IContentchangeableControl;
				if (cc != null)
				{
					cc.ContentChanged -= this.Steuerelement_ContentChanged;
					cc.ContentChanged += this.Steuerelement_ContentChanged;
				}
				if (cc == null || !(c is UserControl))
					this.Verbinden(c);
			}
		}

		private void Steuerelement_ContentChanged(object sender, EventArgs e)
		{
			this.DatensatzWurdeVerändert();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (this.DesignMode)
				return;
			this.panelDetails.Visible = this.panelDetails.Controls.Count > 0;
			this.splitterDetails.Visible = this.panelDetails.Visible;
			this.buttonpanel.Visible = this.buttonpanel.Controls.Count > 0;
			if (!this.steuerelementeVerbunden)
			{
				this.steuerelementeVerbunden = true;
				this.Verbinden(this);
				if (this.suchPanel != null)
					this.KontextmenüsVerbinden(this.suchPanel);
			}
			if (!this.einstellungenGeladen)
			{
				this.einstellungenGeladen = true;
				this.BenutzereinstellungenLaden();
			}
			this.Schützen(this, !this.editiermodus);
			// then the mask's own Editiermodus: what it frees outside the edit mode (Inventur's "ohne Nulldifferenzen") stays free
			this.Editiermodus(this.editiermodus);
			this.UpdateButtons();
		}

		private bool schließenPrüfen;

		/// <summary>
		/// Mono's Form checks every control of the form before it closes (ValidateChildren on WM_CLOSE), .NET only the
		/// active one (Validate): empty fields of a tab the user never opened kept the mask open. The check of WM_CLOSE
		/// is therefore the one of .NET.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			this.schließenPrüfen = m.Msg == 0x0010; // WM_CLOSE
			base.WndProc(ref m);
		}

		public override bool ValidateChildren()
		{
			if (!this.schließenPrüfen)
				return base.ValidateChildren();
			this.schließenPrüfen = false;
			return this.Validate(true);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// an error of the save or discard the question runs (EDIFACT's Speichern without a frame) keeps the mask open
			// with the program's error box: out of OnClosing it left Mono's form half-closed (a dialog's main window disabled)
			try
			{
				if (!e.Cancel && this.editiermodus && !this.Speicherabfrage())
					e.Cancel = true;
			}
			catch (Exception ex)
			{
				e.Cancel = true;
				Application.OnThreadException(ex);
			}
			base.OnClosing(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			// closed in edit mode, also where the mask's Speicherabfrage answered without saving or discarding: the changes
			// are discarded (a record the mask shares keeps none of them) and no lock stays
			if (this.editiermodus)
				try
				{
					this.VerwerfenAusführen();
				}
				finally
				{
					this.SperreFreigeben();
				}
			if (!this.DesignMode)
				this.OnAutoLeaveEditmode();
			if (!this.DesignMode && this.einstellungenGeladen)
				this.BenutzereinstellungenSpeichern();
			// Mono keeps a tool strip whose drop-down was opened as the owner of the keys and clicks after Escape closed the
			// drop-down; closed with its mask, the strip was asked for its handle at the next click, which ended the program
			ToolStrip besitzer = tastaturBesitzer != null ? tastaturBesitzer.GetValue(null, null) as ToolStrip : null;
			if (besitzer != null && this.Contains(besitzer))
				tastaturBesitzer.SetValue(null, null, null);
			base.OnClosed(e);
		}

		/// <summary>Mono's Application.KeyboardCapture (internal; null on .NET): the tool strip that takes the keys and clicks.</summary>
		private static readonly System.Reflection.PropertyInfo tastaturBesitzer = typeof(Application).GetProperty("KeyboardCapture",
			System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// the shortcuts the buttons' tool tips and the masks' captions name ("Buchen-F2", "Bearbeiten-F4", "Neu-F7") do
			// what the button does, when it is enabled
			string knopf = null;
			switch (keyData)
			{
				case Keys.Control | Keys.N: knopf = "Neu"; break;
				case Keys.F7: knopf = "Neu"; break;
				case Keys.F4: knopf = "Bearbeiten"; break;
				case Keys.F2: knopf = "Speichern"; break;
				case Keys.Control | Keys.S: knopf = "Speichern"; break;
				case Keys.Control | Keys.P: knopf = "Drucken"; break;
				case Keys.F5:
					if (this.editiermodus)
						break;
					try
					{
						this.Neuladen();
					}
					catch (Exception ex)
					{
						// as the other keys' errors: the program's handler of the window thread's exceptions reports it
						Application.OnThreadException(ex);
					}
					return true;
				case Keys.F1:
					this.OnHilfe();
					return true;
			}
			try
			{
				if (knopf != null && this.SchaltflächeDrücken(knopf))
					return true;
			}
			catch (Exception ex)
			{
				// as a click on the button: the program's handler of the window thread's exceptions reports it
				Application.OnThreadException(ex);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion
	}
}
