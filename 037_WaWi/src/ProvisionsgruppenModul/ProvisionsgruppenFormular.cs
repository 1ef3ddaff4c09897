/*
 * Lets a user browse commission groups in a search panel, edit a group's number and label, and
 * maintain its commission rates in an editable list, with a separate rate dialog editing single
 * rates. Selecting a row in the search list reads the group ID from the row's Tag, loads the group
 * into provisionsgruppen, and MaskenLaden fills the fields and rebuilds the rate list. Speichern
 * writes the fields back and saves. The toolbar overrides Neu, Bearbeiten and Löschen act on rates
 * instead of the group when the rates box holds focus or is activated. The flag
 * insertingProvisionsgruppen and the base form's editiermodus and pageflag steer how selection
 * changes are handled.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using WindowsControlLibrary.SpecialControls;

namespace ProvisionsgruppenModul
{
	/// <summary>
	/// Zusammenfassung für Provisionsgruppen.
	/// </summary>
	public class ProvisionsgruppenFormular : FenvitoBaseForm
	{
		#region Felder
		/// <summary>
		/// Set while rows are added and selected in code, because selecting a row raises
		/// SelectedIndexChanged. The handler then returns early instead of asking to save and
		/// loading a group mid-insert.
		/// </summary>
		private bool insertingProvisionsgruppen = false;
		/// <summary>
		/// The group currently shown. Null means nothing is selected: UpdateButtons then disables
		/// most buttons, and Speichern, Löschen and MaskenLaden return without doing anything.
		/// </summary>
		public Provisionsgruppen provisionsgruppen = null;
		/// <summary>
		/// The rate most recently created, loaded for editing or deleted. It is passed by ref to
		/// the rate dialog.
		/// </summary>
		public ProvisionsgruppenEintrag provisionsgruppenEintrag = null;

		System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tabPage1;
		private WindowsControlLibrary.FenvitoTabControl tcFormular;
		private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbNummer;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoTextBox tbBezeichnung;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FocusableGroupBox grpProvisionsgruppen;
		private WindowsControlLibrary.FocusableGroupBox grpProvisionsgruppenEintrag;
		private System.Windows.Forms.ColumnHeader chBasis;
		private System.Windows.Forms.ColumnHeader chvon;
		private System.Windows.Forms.ColumnHeader chbis;
		private System.Windows.Forms.ColumnHeader chVerkn;
		private System.Windows.Forms.ColumnHeader chProvision;
		private ProvisionsgruppenSuchPanel ucSuchPanel;
		/// <summary>
		/// Each row's Tag holds a rate ID, which the edit and delete paths cast back to int.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.EditableListView lvProvisionsgruppenEintrag;
		#endregion

		///<summary>
		/// Standard - Konstruktor
		/// </summary>
		public ProvisionsgruppenFormular(Benutzerverwaltung.User user) : this(user, false, null)
		{
		}

		// Variablen statt der Const ProvisionsgruppenFormular.Umsatz usw. , damit die Übersetzung funktioniert:

		public string Umsatz= "Umsatz" ;

		/// <summary>
		/// Update_lvProvisionsgruppenEintrag uses these two strings as Basis column text. The full
		/// rebuild in ProvisionsgruppenEinträgeAuflisten uses the basis's Bezeichnung instead.
		/// </summary>
		public string Rohgewinn="Rohertrag";

		/// <summary>
		/// Standard - Konstruktor
		/// </summary>
		public ProvisionsgruppenFormular(Benutzerverwaltung.User user, bool suche, string nummer) : base(user, CallaTia.LizenzTyp.ProvisionsgruppenVerwalten, "1C")
		{
			try
			{
				InitializeComponent();
				// Hands the search panel and tab control to the base form, with suche passed
				// through. It must follow InitializeComponent, which creates both controls.
				InitFenvitoBaseClass(ucSuchPanel, tcFormular, suche);

				this.ChangedHandlerInstallieren(this.tcFormular);

				// A selection change loads the chosen group; activating a row starts Bearbeiten.
				ucSuchPanel.ProvisionsgruppenListView.SelectedIndexChanged += new EventHandler(this.ProvisionsgruppenListView_SelectedIndexChanged);
				ucSuchPanel.ProvisionsgruppenListView.ItemActivate +=new EventHandler(ProvisionsgruppenListView_ItemActivate);
				// Starts with an empty mask, no group, read-only mode and no-selection buttons,
				// before any preselection is applied.
				this.KeinProvisionsgruppeAusgewählt();

				// The one-argument constructor passes null here.
				ucSuchPanel.VorauswahlSetzen(nummer);
			}
			catch (System.ApplicationException exp)
			{
				// A failure during setup rolls back the base form's database connection before the
				// exception reaches the caller.
				dbConn.Rollback();
				throw exp;
			}
		}



		/// <summary>
		/// Gibt die aktuale gewählte Provisionsgruppe zurück
		/// </summary>
		public Provisionsgruppen GewählteProvisionsgruppe
		{
			get
			{			
				return provisionsgruppen;
			}
		}

		/// <summary>
		/// Gibt den aktuell gewählten Provisionsgruppeneintrag zurück
		/// </summary>
		public ProvisionsgruppenEintrag GewählterProvisionsgruppenEintrag
		{
			get
			{
				return provisionsgruppenEintrag;
			}
		}


		#region Methoden		
		/// <summary>
		/// The base form works on the record through this property, which is null while no group is
		/// selected.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get { return provisionsgruppen; }
		}

		/// <summary>
		/// Die Buttons werden entsprechend Editier- und Datenstatus aktualisiert
		/// </summary>		
		protected override void UpdateButtons()
		{
			buNeu.Enabled = true;

			if (provisionsgruppen != null)
			{
				buLöschen.Enabled = true;
				buKopieren.Enabled = true;
				// Discard and save are enabled only for a changed or not yet stored group.
				buVerwerfen.Enabled = (provisionsgruppen.Modified || provisionsgruppen.IsNew);
				buSpeichern.Enabled = (provisionsgruppen.Modified || provisionsgruppen.IsNew);
				buBearbeiten.Enabled = (!editiermodus);
				buDrucken.Enabled = true;

				// In edit mode with a rate row selected, copying is off. Delete and edit then
				// require the selected row to carry a Tag (a rate ID).
				if (editiermodus)
				{
					if (lvProvisionsgruppenEintrag.SelectedItems.Count > 0)
					{
						buKopieren.Enabled = false;
						buLöschen.Enabled = !(lvProvisionsgruppenEintrag.SelectedItems[0].Tag == null);
						buBearbeiten.Enabled = !(lvProvisionsgruppenEintrag.SelectedItems[0].Tag == null);
					}
				}
			}
			else
			{
				buLöschen.Enabled = false;
				buKopieren.Enabled = false;
				buBearbeiten.Enabled = false;
				buVerwerfen.Enabled = false;
				buSpeichern.Enabled = false;
				buDrucken.Enabled = false;
			}
		}

		/// <summary>
		/// Im Editiermodus können Provisionssätze angelegt, bearbeitet und gelöscht werden.
		/// </summary>
		protected override void Editiermodus(bool Modus)
		{
			base.Editiermodus(Modus);
			// The rate list accepts edits only in edit mode; leaving edit mode protects it again.
			lvProvisionsgruppenEintrag.Protected = !Modus;
		}

		/// <summary>
		/// Setzt den aktuellen Provisionsgruppensatz zurück
		/// </summary>
		private void KeinProvisionsgruppeAusgewählt()
		{
			// Leaves edit mode, clears the fields through the base form, drops the group and sets
			// buttons for the empty state. The rate list is emptied last.
			Editiermodus(false);
			LeereMaskeLaden(this);
			provisionsgruppen = null;
			UpdateButtons();
			lvProvisionsgruppenEintrag.Items.Clear();
		}



		/// <summary>
		/// Ein neues Element wird angelegt. Dazu wird vorher die Möglichkeit geboten das aktuelle zu speichern.
		/// Der neue Datensatz ist im Änderungsmodus.
		/// </summary>
		protected override void Neu()
		{
			// Returns at once when the New button is disabled, so every caller follows the button
			// state.
			if (!buNeu.Enabled)
				return;

			// While the rates box is activated, New adds a rate to the current group rather than
			// creating a group.
			if (grpProvisionsgruppenEintrag.Activated)
			{
				this.NeuerProvisionsgruppenEintrag();
				return;
			}

			// Continues only when Speicherabfrage returns true; otherwise the current group stays
			// loaded.
			if (Speicherabfrage())
			{
				try
				{
					this.provisionsgruppenEintrag = null;
					this.provisionsgruppen = new Provisionsgruppen(this.user);

					ListViewItem li = new ListViewItem(provisionsgruppen.Nummer.ToString());
					// The flag brackets the Add and the Selected assignment, so the selection
					// change does not run Speicherabfrage or try to load the still unsaved group.
					insertingProvisionsgruppen = true;
					ucSuchPanel.ProvisionsgruppenListView.Items.Add(li);
					li.Selected = true;
					li.Focused = true;
					li.Tag = provisionsgruppen.ID;
					li.EnsureVisible();
					insertingProvisionsgruppen = false;

					this.Editiermodus(true);

					// UpdateListViewItem finds the new row by the Tag set above and writes Nummer
					// and Bezeichnung into it. MaskenLaden leaves tbNummer unprotected for a new
					// group, so the number can be typed.
					this.UpdateListViewItem();
					this.MaskenLaden();

					tbNummer.Focus();
					UpdateButtons();
				}
				catch (Exception exp)
				{
					FenvitoEvents.Notification(exp);
				}
			}
		}

		/// <summary>
		/// Returns silently without a group and refuses an unsaved group with a translated notice.
		/// Otherwise it appends a rate and an empty row, opens the rate dialog, and removes the
		/// rate from the collection on Cancel.
		/// </summary>
		private void NeuerProvisionsgruppenEintrag()
		{
			if (provisionsgruppen == null)
				return;

			if (provisionsgruppen.IsNew)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte speichern Sie erst die Provisionsgruppe bevor Sie einen neuen Provisionssatz anlegen!"), Sprachtools.Translate("Achtung!"));
				return;
			}

			try
			{
				this.provisionsgruppenEintrag = new ProvisionsgruppenEintrag(provisionsgruppen);
				provisionsgruppen.Provisionsgruppeneinträge.Add(provisionsgruppenEintrag);

				ListViewItem li = new ListViewItem();
				li.Tag = provisionsgruppenEintrag.ID;

				insertingProvisionsgruppen = true;
				lvProvisionsgruppenEintrag.Items.Add(li);
				li.Selected = true;
				li.Focused = true;

				// Turns on edit mode, which unprotects the rate list, before the dialog opens.
				this.Editiermodus(true);
				insertingProvisionsgruppen = false;

				// Both references go by ref, so the dialog works on the same group and rate
				// objects held in these fields.
				using (ProvisionsgruppenEintragFormular f = new ProvisionsgruppenEintragFormular(user, ref provisionsgruppen, ref provisionsgruppenEintrag))
				{
					if (f.ShowDialog() == DialogResult.Cancel)
					{
						provisionsgruppen.Provisionsgruppeneinträge.Remove(provisionsgruppenEintrag);
					}
				}
			}
			catch (System.ApplicationException exp)
			{
				FenvitoEvents.Notification(exp);
			}

			// Also runs after a caught ApplicationException. The rebuild replaces the empty
			// placeholder row and drops it again after Cancel.
			ProvisionsgruppenEinträgeAuflisten();
		}

		/// <summary>
		/// Der Eintrag der aktuellen Provisionsgruppe in der Suchliste wird aktualisiert
		/// </summary>
		private void UpdateListViewItem()
		{
			try
			{
				// FindByTag matches the row whose Tag equals the group ID.
				ListViewItem li = ucSuchPanel.ProvisionsgruppenListView.FindByTag(provisionsgruppen.ID);

				if (li != null)
				{
					ucSuchPanel.ProvisionsgruppenListView.BeginUpdate();

					// Pads the row so indexes 0 and 1 exist. For example, a row built from one
					// text in Neu has one subitem and gets one empty subitem per missing column.
					while (li.SubItems.Count < ucSuchPanel.ProvisionsgruppenListView.Columns.Count)
						li.SubItems.Add("");

					li.SubItems[0].Text = provisionsgruppen.Nummer;
					li.SubItems[1].Text = provisionsgruppen.Bezeichnung;

					ucSuchPanel.ProvisionsgruppenListView.EndUpdate();
				}
			}
			catch
			{}
		}


		/// <summary>
		/// Returns without a group. Otherwise it rebuilds all rows from the group's collection: one
		/// row per rate, with each cell placed by its header's Index. Amounts use "n2", so 1234.5
		/// shows two decimals with culture-dependent separators, such as 1.234,50 under German
		/// settings.
		/// </summary>
		private void ProvisionsgruppenEinträgeAuflisten()
		{
			if (provisionsgruppen == null)
				return;

			lvProvisionsgruppenEintrag.BeginUpdate();
			lvProvisionsgruppenEintrag.Empty();

			foreach (ProvisionsgruppenEintrag provGppEn in provisionsgruppen.Provisionsgruppeneinträge)
			{
				// A string array sized to the column count gives the row that many subitems, so
				// every header Index used below is valid.
				ListViewItem li = new ListViewItem(new string[lvProvisionsgruppenEintrag.Columns.Count]);
				li.SubItems[chBasis.Index].Text = provGppEn.ProvisionBasis.Bezeichnung;
				li.SubItems[chVerkn.Index].Text = provGppEn.Eintragverkn.ToString();
				li.SubItems[chvon.Index].Text = provGppEn.BetragVon.ToString("n2");
				li.SubItems[chbis.Index].Text = provGppEn.BetragBis.ToString("n2");
				li.SubItems[chProvision.Index].Text = provGppEn.ProvisionSatz.ToString("n2"); 

				li.Tag = provGppEn.ID;
				lvProvisionsgruppenEintrag.Items.Add(li);
			}
			lvProvisionsgruppenEintrag.EndUpdate();
		}

		/// <summary>
		/// Refreshes only the row of provisionsgruppenEintrag. Only Rohgewinn and Umsatz set the
		/// Basis cell; any other basis value leaves that cell as it was.
		/// </summary>
		private void Update_lvProvisionsgruppenEintrag()
		{
			ListViewItem li = lvProvisionsgruppenEintrag.FindByTag(provisionsgruppenEintrag.ID);
			if (li != null)
			{
				lvProvisionsgruppenEintrag.BeginUpdate();
				while (li.SubItems.Count < lvProvisionsgruppenEintrag.Columns.Count)
					li.SubItems.Add("");

				if (provisionsgruppenEintrag.ProvisionBasis == ProvisionBasis.Rohgewinn)
					li.SubItems[chBasis.Index].Text = this.Rohgewinn;
				else if (provisionsgruppenEintrag.ProvisionBasis == ProvisionBasis.Umsatz)
					li.SubItems[chBasis.Index].Text = this.Umsatz;

				li.SubItems[chVerkn.Index].Text = provisionsgruppenEintrag.Eintragverkn.ToString();
				li.SubItems[chvon.Index].Text = provisionsgruppenEintrag.BetragVon.ToString("n2");
				li.SubItems[chbis.Index].Text = provisionsgruppenEintrag.BetragBis.ToString("n2");
				li.SubItems[chProvision.Index].Text = provisionsgruppenEintrag.ProvisionSatz.ToString("n2"); 

				lvProvisionsgruppenEintrag.EndUpdate();
			}

		}


		/// <summary>
		/// Speichert Änderungen am Provisionsgruppensatz.
		/// </summary>
		/// <returns>true wenn das Speichern erfolgreich verlaufen ist</returns>
		protected override bool Speichern()
		{
			if (provisionsgruppen == null)
				return false;

			// Control validation across the tab control runs first; a failure returns false
			// without touching the record.
			if (!this.ValidateAllControls(tcFormular))
				return false;

			// Eine Provisionsgruppe braucht eine Bezeichnung.
			if (tbBezeichnung.Text.Trim() == "")
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben Sie eine Bezeichnung ein."), Sprachtools.Translate("Achtung!"));
				tbBezeichnung.Focus();
				return false;
			}

			// The fields are copied into the record only after all checks pass.
			provisionsgruppen.Bezeichnung = tbBezeichnung.Text;
			provisionsgruppen.Nummer = tbNummer.Text;

			try
			{
				// On ApplicationException the notice is shown, false is returned, and tbNummer
				// stays editable.
				provisionsgruppen.Save();
				UpdateListViewItem();
				UpdateButtons();
			}
			catch(System.ApplicationException e)
			{
				FenvitoEvents.Notification(e);
				return false;
			}
			// Once stored, the number is locked, just as MaskenLaden locks it for any stored
			// group.
			tbNummer.Protected = true;
			return true;
		}

		/// <summary>
		/// Bearbeitet die gewählte Provisionsgruppe bzw. den gewählten Provisionssatz.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (!buBearbeiten.Enabled)
				return;

			// Edit mode is turned on before choosing the target. A rate is edited only when the
			// rates box has focus and a row is selected; otherwise focus goes to the label field.
			Editiermodus(true);

			try
			{
				if ((grpProvisionsgruppenEintrag.Focused) && (lvProvisionsgruppenEintrag.SelectedItems.Count > 0))
					this.ProvisionsgruppenEintragBearbeiten();
				else
					tbBezeichnung.Focus();
			}
			catch (System.ApplicationException exp)
			{
				FenvitoEvents.Notification(exp);
			}

			UpdateButtons();
			// The number stays editable only while the group has never been stored.
			if (!provisionsgruppen.IsNew) tbNummer.Protected = true;
		}

		private void ProvisionsgruppenEintragBearbeiten()
		{
			// Precondition: a selected row whose Tag is an int rate ID. The rate is loaded fresh
			// from that ID, and only an OK result refreshes its row.
			int provisionsgruppenEintragsID = (int)(lvProvisionsgruppenEintrag.SelectedItems[0].Tag);

			provisionsgruppenEintrag = new ProvisionsgruppenEintrag(provisionsgruppen, provisionsgruppenEintragsID);
			using (ProvisionsgruppenEintragFormular f = new ProvisionsgruppenEintragFormular(user, ref provisionsgruppen, ref provisionsgruppenEintrag))
			{
				if (f.ShowDialog() == DialogResult.OK)
				{
					this.Update_lvProvisionsgruppenEintrag();
				}
			}
		}


		/// <summary>
		/// Löscht das aktuell gewählte Element
		/// </summary>
		protected override void Löschen()
		{
			if (provisionsgruppen == null)
				return;

			// With the rates box focused and a row selected, a rate is deleted; otherwise the
			// whole group is deleted after a Yes/No confirmation.
			if ((grpProvisionsgruppenEintrag.Focused) && (lvProvisionsgruppenEintrag.SelectedItems.Count > 0))
			{
				ProvisionsgruppenEintragLöschen();
			}
			else
			{
				try
				{
					if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese Provisionsgruppe löschen wollen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						// The ID is read before Delete and then used to remove the matching search
						// row.
						int positionsnr = provisionsgruppen.ID;
						provisionsgruppen.Delete();
						ucSuchPanel.ProvisionsgruppenListView.DeleteItem(positionsnr);
					}
				}
				catch (System.ApplicationException exp)
				{
					FenvitoEvents.Notification(exp);
				}
			}
		}


		protected override void Kopieren()
		{
			try
			{
				if (Speicherabfrage())
				{
					// The rates are collected first because provisionsgruppen is replaced by a new
					// group on the next step.
					System.Collections.ArrayList arr = new ArrayList();
					foreach (ProvisionsgruppenEintrag provGppE in provisionsgruppen.Provisionsgruppeneinträge)
					{
						arr.Add(provGppE);
					}
					//Provisionsgruppen neu//
					provisionsgruppen = new Provisionsgruppen(this.user);

					foreach (ProvisionsgruppenEintrag provGppE in arr)
					{
						//Provisionsgruppeneintrag//
						ProvisionsgruppenEintrag newProvGppE = new ProvisionsgruppenEintrag(provisionsgruppen);
						newProvGppE.ProvisionBasis  = provGppE.ProvisionBasis;
						newProvGppE.Eintragverkn = provGppE.Eintragverkn;
						newProvGppE.BetragVon = provGppE.BetragVon;
						newProvGppE.BetragBis = provGppE.BetragBis;
						newProvGppE.ProvisionSatz = provGppE.ProvisionSatz;

						// Each copied rate is saved at once, while the new group itself is stored
						// later through Speichern.
						newProvGppE.Save();
						provisionsgruppen.Provisionsgruppeneinträge.Add(newProvGppE);
					}

					//Erzeugte Provisionsgruppen laden//
					this.MaskenLaden();

					//Neuen Eintrag in der Suchliste//
					ListViewItem li = new ListViewItem(new string[ucSuchPanel.ProvisionsgruppenListView.Columns.Count]);
					insertingProvisionsgruppen = true;
					// The new search row is tagged with the new group's ID. UpdateListViewItem
					// then finds it by that ID and fills its text, and the flag blocks a reload in
					// between.
					ucSuchPanel.ProvisionsgruppenListView.InsertNewItem(provisionsgruppen.ID);
					li.Selected = true;
					li.Focused = true;
					
					this.UpdateListViewItem();
					insertingProvisionsgruppen = false;

					this.Editiermodus(true);
					tbNummer.Focus();
					// Called with null sender and arguments, since no control raised this change.
					this.DatensatzWurdeVerändert(null,null);
				}
			}
			catch (Exception exp)
			{
				FenvitoEvents.Notification(exp);
			}
		}

		private void ProvisionsgruppenEintragLöschen()
		{
			// Rates are deleted only in edit mode, after a Yes/No confirmation.
			if (!editiermodus) return;

			if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diesen Eintrag löschen wollen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				int provisionsgruppenEintragID = (int)(lvProvisionsgruppenEintrag.SelectedItems[0].Tag);

				// The rate is loaded by the row's ID and deleted. On failure a notice is shown,
				// and both the collection and the row are kept.
				provisionsgruppenEintrag = new ProvisionsgruppenEintrag(provisionsgruppen, provisionsgruppenEintragID);
				try
				{
					provisionsgruppenEintrag.Delete();
				}
				catch (Exception exp)
				{
					FenvitoEvents.Notification(exp);
					return;
				}
				// Counts the rates before the matching ID. For example, with IDs 7, 9 and 12,
				// deleting 9 gives i = 1, which is then removed.
				int i = 0;
				foreach (ProvisionsgruppenEintrag provGppE in provisionsgruppen.Provisionsgruppeneinträge)
				{
					if (provGppE.ID == provisionsgruppenEintragID)
						break;
					i++;
				} 
				provisionsgruppen.Provisionsgruppeneinträge.RemoveAt(i);
			
				// The row is removed only after the database delete has succeeded.
				lvProvisionsgruppenEintrag.DeleteItem(provisionsgruppenEintragID);
			}
		}

		/// <summary>
		/// Änderungen am aktuellen Element werden verworfen.
		/// </summary>
		protected override void Verwerfen()
		{			
			// After Reject, the Deleted state alone decides whether the search row goes and
			// whether the group is reloaded by ID.
			provisionsgruppen.Reject();
			if (provisionsgruppen.Deleted) ucSuchPanel.ProvisionsgruppenListView.DeleteItem(provisionsgruppen.ID);
			// Edit mode ends first, so the emptied or reloaded fields do not mark the group as changed;
			// a stored group is shown again as stored, a discarded new one leaves the mask empty.
			Editiermodus(false);
			if (provisionsgruppen.Deleted) KeinProvisionsgruppeAusgewählt();
			else ProvisionsgruppeLaden(provisionsgruppen.ID);
		}

		/// <summary>
		/// Überträgt die Informationen zur Provisionsgruppe in die Maske des ProvisionsgruppenFormulars
		/// </summary>
		protected override void MaskenLaden()
		{
			if (provisionsgruppen == null)
				return;

			// Copies the record into the fields. A stored group gets its number locked, and the
			// rate list is rebuilt from the loaded group.
			tbNummer.Text = provisionsgruppen.Nummer;
			tbBezeichnung.Text = provisionsgruppen.Bezeichnung;

			if (!provisionsgruppen.IsNew) tbNummer.Protected  = true;
			ProvisionsgruppenEinträgeAuflisten();
		}

		/// <summary>
		/// Läd einen Provisionsgruppensatz
		/// </summary>
		/// <param name="ID">ProvisionsgruppensatzsID</param>
		private void ProvisionsgruppeLaden(int ID)
		{
			try
			{
				// Builds a fresh object from the ID, so any unsaved in-memory changes are dropped.
				// If loading throws ApplicationException, the previous object stays and a notice
				// is shown.
				provisionsgruppen = new Provisionsgruppen(user, ID);
				this.MaskenLaden();
			}
			catch(System.ApplicationException exp)
			{
				FenvitoEvents.Notification(exp);
			}
		}
    #endregion

		#region Ereignisse

		private void Escape()
		{
			// In edit mode with either box activated, a modified group goes through
			// Speicherabfrage, while an unmodified one leaves edit mode and focuses the search
			// list. Outside edit mode the form closes.
			if (editiermodus)
			{
				if (this.grpProvisionsgruppen.Activated || this.grpProvisionsgruppenEintrag.Activated)
				{
					if (provisionsgruppen.Modified)
					{
						Speicherabfrage();
					}
					else
					{
						Editiermodus(false);
						ucSuchPanel.ProvisionsgruppenListView.Focus();
					}
				}
			}
			else Close();
		}

		private bool PageUp()
		{
			// Only acts in edit mode while the search list lacks focus, and returns true when it
			// moved the selection. pageflag stays set during the move, so the selection handler
			// keeps edit mode and skips the empty-selection reset.
			if (!ucSuchPanel.ProvisionsgruppenListView.Focused && editiermodus)
			{
				pageflag = true;
				ucSuchPanel.ProvisionsgruppenListView.SelectPrevItem();
				pageflag = false;
				return true;
			}
			return false;
		}
		private bool PageDown()
		{
			if (!ucSuchPanel.ProvisionsgruppenListView.Focused && editiermodus)
			{
				pageflag = true;
				ucSuchPanel.ProvisionsgruppenListView.SelectNextItem();
				pageflag = false;
				return true;
			}
			return false;
		}

		private void grp_FocusEnter(object sender, System.EventArgs e)
		{
			// Activated is read by Neu and Escape to decide which box an action targets.
			if (sender == this.grpProvisionsgruppen)
			{
				this.grpProvisionsgruppen.Activated = true;
			}
			if (sender == this.grpProvisionsgruppenEintrag)
			{
				this.grpProvisionsgruppenEintrag.Activated = true;

				// In edit mode the group-level buttons are switched off while the rates box has
				// focus, so toolbar actions apply to rates through the list's own commands;
				// Speichern and Verwerfen stay available for the group.
				if (lvProvisionsgruppenEintrag.SelectedItems.Count == 0 && editiermodus)
				{
					buBearbeiten.Enabled = false;
					buDrucken.Enabled = false;
					buLöschen.Enabled = false;
				}
				else if (editiermodus)
				{
					buBearbeiten.Enabled = false;
					buLöschen.Enabled = false;
				}

				if (lvProvisionsgruppenEintrag.SelectedItems.Count != 0 && editiermodus)
				{
					buBearbeiten.Enabled = false;
					buLöschen.Enabled = false;
				}
			}
		}
		private void grp_FocusLeave(object sender, System.EventArgs e)
		{
			// Clearing the flag on Leave keeps Neu and Escape tied to the box that actually holds
			// focus.
			if (sender == this.grpProvisionsgruppen)
				this.grpProvisionsgruppen.Activated = false;

			if (sender == this.grpProvisionsgruppenEintrag)
				this.grpProvisionsgruppenEintrag.Activated = false;
		}

		/// <summary>
		/// The rate list's own edit, add and delete commands reach the same methods as the toolbar.
		/// </summary>
		private void lvProvisionsgruppenEintrag_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			ProvisionsgruppenEintragBearbeiten();
		}
		private void lvProvisionsgruppenEintrag_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			NeuerProvisionsgruppenEintrag();
		}
		private void lvProvisionsgruppenEintrag_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			ProvisionsgruppenEintragLöschen();
		}
		private void lvProvisionsgruppenEintrag_ItemActivate(object sender, System.EventArgs e)
		{
		
		}


		/// <summary>
		/// Provisionsgruppenformular wird neu geladen wenn ein anderes Element in der ListView gewählt wird.
		/// </summary>
		public void ProvisionsgruppenListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Programmatic inserts are ignored here.
			if (insertingProvisionsgruppen)
				return;

			// If Speicherabfrage returns false, the previous group stays loaded even though the
			// selection moved. UpdateButtons runs in either case.
			if (Speicherabfrage())
			{
				if (ucSuchPanel.ProvisionsgruppenListView.SelectedItems.Count != 0)
				{ 
					if (!pageflag) Editiermodus(false);
					// The Tag of a search row holds the group ID as an int.
					ProvisionsgruppeLaden((int)ucSuchPanel.ProvisionsgruppenListView.SelectedItems[0].Tag);
				}
				else if (!pageflag) KeinProvisionsgruppeAusgewählt();
			}
			UpdateButtons();
		}

		private void ProvisionsgruppenListView_ItemActivate(object sender, System.EventArgs e)
		{
			// Goes through Bearbeiten, which returns at once while the edit button is disabled.
			Bearbeiten();
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			// The designer components are disposed only on explicit disposal, before the base form
			// cleans up.
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form - Designer generierter Code

		/// <summary>
		/// Erforderliche Methode f?r die Designerunterst?tzung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge?ndert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProvisionsgruppenFormular));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.grpProvisionsgruppenEintrag = new WindowsControlLibrary.FocusableGroupBox();
			this.lvProvisionsgruppenEintrag = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chBasis = new System.Windows.Forms.ColumnHeader();
			this.chvon = new System.Windows.Forms.ColumnHeader();
			this.chbis = new System.Windows.Forms.ColumnHeader();
			this.chVerkn = new System.Windows.Forms.ColumnHeader();
			this.chProvision = new System.Windows.Forms.ColumnHeader();
			this.grpProvisionsgruppen = new WindowsControlLibrary.FocusableGroupBox();
			this.tbNummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.ucSuchPanel = new ProvisionsgruppenModul.ProvisionsgruppenSuchPanel();
			this.tcFormular.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.grpProvisionsgruppenEintrag.SuspendLayout();
			this.grpProvisionsgruppen.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(248, 416);
			this.buAbbrechen.TabIndex = 4;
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
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(872, 50);
			this.toolBar.TabIndex = 2;
			// 
			// buKopieren
			// 
			this.buKopieren.Visible = true;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(328, 416);
			this.buErweitern.TabIndex = 5;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(168, 416);
			this.buOK.TabIndex = 3;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			this.imageList1.Images.SetKeyName(8, "");
			this.imageList1.Images.SetKeyName(9, "");
			this.imageList1.Images.SetKeyName(10, "");
			this.imageList1.Images.SetKeyName(11, "");
			this.imageList1.Images.SetKeyName(12, "");
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcFormular.ControlGuid = new System.Guid("117e49c9-1098-486f-85f3-4c224f77a805");
			this.tcFormular.Controls.Add(this.tabPage1);
			this.tcFormular.Location = new System.Drawing.Point(368, 56);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(504, 384);
			this.tcFormular.TabIndex = 1;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.grpProvisionsgruppenEintrag);
			this.tabPage1.Controls.Add(this.grpProvisionsgruppen);
			this.tabPage1.Location = new System.Drawing.Point(4, 24);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(496, 356);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Provisionsgruppen";
			// 
			// grpProvisionsgruppenEintrag
			// 
			this.grpProvisionsgruppenEintrag.Controls.Add(this.lvProvisionsgruppenEintrag);
			this.grpProvisionsgruppenEintrag.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpProvisionsgruppenEintrag.ForeColor = System.Drawing.Color.Black;
			this.grpProvisionsgruppenEintrag.Location = new System.Drawing.Point(0, 64);
			this.grpProvisionsgruppenEintrag.Name = "grpProvisionsgruppenEintrag";
			this.grpProvisionsgruppenEintrag.Size = new System.Drawing.Size(496, 292);
			this.grpProvisionsgruppenEintrag.TabIndex = 1;
			this.grpProvisionsgruppenEintrag.TabStop = false;
			this.grpProvisionsgruppenEintrag.Text = "Provisionssätze";
			this.grpProvisionsgruppenEintrag.Leave += new System.EventHandler(this.grp_FocusLeave);
			this.grpProvisionsgruppenEintrag.Enter += new System.EventHandler(this.grp_FocusEnter);
			// 
			// lvProvisionsgruppenEintrag
			// 
			this.lvProvisionsgruppenEintrag.AllowColumnReorder = true;
			this.lvProvisionsgruppenEintrag.BackColor = System.Drawing.Color.Beige;
			this.lvProvisionsgruppenEintrag.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																										  this.chBasis,
																										  this.chvon,
																										  this.chbis,
																										  this.chVerkn,
																										  this.chProvision});
			this.lvProvisionsgruppenEintrag.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvProvisionsgruppenEintrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvProvisionsgruppenEintrag.FullRowSelect = true;
			this.lvProvisionsgruppenEintrag.GridLines = true;
			this.lvProvisionsgruppenEintrag.HideSelection = false;
			this.lvProvisionsgruppenEintrag.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.lvProvisionsgruppenEintrag.Location = new System.Drawing.Point(3, 17);
			this.lvProvisionsgruppenEintrag.Name = "lvProvisionsgruppenEintrag";
			this.lvProvisionsgruppenEintrag.Protected = true;
			this.lvProvisionsgruppenEintrag.Size = new System.Drawing.Size(490, 272);
			this.lvProvisionsgruppenEintrag.TabIndex = 0;
			this.lvProvisionsgruppenEintrag.UseCompatibleStateImageBehavior = false;
			this.lvProvisionsgruppenEintrag.View = System.Windows.Forms.View.Details;
			this.lvProvisionsgruppenEintrag.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvProvisionsgruppenEintrag_ItemLöschen);
			this.lvProvisionsgruppenEintrag.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvProvisionsgruppenEintrag_ItemHinzufügen);
			this.lvProvisionsgruppenEintrag.ItemActivate += new System.EventHandler(this.lvProvisionsgruppenEintrag_ItemActivate);
			this.lvProvisionsgruppenEintrag.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvProvisionsgruppenEintrag_ItemBearbeiten);
			// 
			// chBasis
			// 
			this.chBasis.Text = "Basis";
			this.chBasis.Width = 100;
			// 
			// chvon
			// 
			this.chvon.Text = "Betrag von";
			this.chvon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chvon.Width = 100;
			// 
			// chbis
			// 
			this.chbis.Text = "Betrag bis";
			this.chbis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chbis.Width = 100;
			// 
			// chVerkn
			// 
			this.chVerkn.Text = "Verknüpfung";
			this.chVerkn.Width = 100;
			// 
			// chProvision
			// 
			this.chProvision.Text = "Provision %";
			this.chProvision.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chProvision.Width = 94;
			// 
			// grpProvisionsgruppen
			// 
			this.grpProvisionsgruppen.Controls.Add(this.tbNummer);
			this.grpProvisionsgruppen.Controls.Add(this.label1);
			this.grpProvisionsgruppen.Controls.Add(this.tbBezeichnung);
			this.grpProvisionsgruppen.Controls.Add(this.label2);
			this.grpProvisionsgruppen.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpProvisionsgruppen.ForeColor = System.Drawing.Color.Black;
			this.grpProvisionsgruppen.Location = new System.Drawing.Point(0, 0);
			this.grpProvisionsgruppen.Name = "grpProvisionsgruppen";
			this.grpProvisionsgruppen.Size = new System.Drawing.Size(496, 64);
			this.grpProvisionsgruppen.TabIndex = 0;
			this.grpProvisionsgruppen.TabStop = false;
			this.grpProvisionsgruppen.Text = "Allgemein";
			this.grpProvisionsgruppen.Leave += new System.EventHandler(this.grp_FocusLeave);
			this.grpProvisionsgruppen.Enter += new System.EventHandler(this.grp_FocusEnter);
			// 
			// tbNummer
			// 
			this.tbNummer.BackColor = System.Drawing.Color.Beige;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(72, 24);
			this.tbNummer.MaxLength = 5;
			this.tbNummer.MaxValue = 99999;
			this.tbNummer.MinValue = 1;
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Protected = true;
			this.tbNummer.ReadOnly = true;
			this.tbNummer.Size = new System.Drawing.Size(48, 21);
			this.tbNummer.TabIndex = 0;
			this.tbNummer.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 24);
			this.label1.TabIndex = 5;
			this.label1.Text = "Nummer";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.Color.Beige;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(216, 24);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Protected = true;
			this.tbBezeichnung.ReadOnly = true;
			this.tbBezeichnung.Size = new System.Drawing.Size(272, 21);
			this.tbBezeichnung.TabIndex = 1;
			this.tbBezeichnung.TabStop = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(136, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 24);
			this.label2.TabIndex = 4;
			this.label2.Text = "Bezeichnung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(360, 360);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 0;
			// 
			// ProvisionsgruppenFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(872, 445);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Name = "ProvisionsgruppenFormular";
			this.Text = "Provisionsgruppen";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.grpProvisionsgruppenEintrag.ResumeLayout(false);
			this.grpProvisionsgruppen.ResumeLayout(false);
			this.grpProvisionsgruppen.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
