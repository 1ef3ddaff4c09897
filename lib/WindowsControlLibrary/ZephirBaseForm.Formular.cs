using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The record cycle of the masks whose record is a ZephirLockableDatenklasse (ZephirFormular,
	/// ZephirFormular2, ZephirFormular3): the subclass makes, loads and copies the record
	/// (DatensatzErstellen, DatensatzLaden, DatensatzKopieren), takes the controls into it (DatenÜbernehmen)
	/// and shows it in its list (UpdateListViewItem); the steps Formular… below run Neu, Bearbeiten (with the
	/// record's lock), Speichern, Verwerfen, Löschen and Kopieren with them. The tabs are filled lazily
	/// through TabLoader.
	/// </summary>
	public partial class ZephirBaseForm
	{
		private ZephirLockableDatenklasse formularDatensatz;
		private TabLoader tabLoader;

		/// <summary>
		/// The record of the mask (null: none chosen).
		/// </summary>
		protected ZephirLockableDatenklasse FormularDatensatz
		{
			get { return this.formularDatensatz; }
			set { this.formularDatensatz = value; }
		}

		/// <summary>
		/// Fills the tabs of the mask the first time they are shown for a record.
		/// </summary>
		[Browsable(false)]
		protected TabLoader TabLoader
		{
			get
			{
				if (this.tabLoader == null)
				{
					this.tabLoader = new TabLoader();
					this.tabLoader.Verbinden(this.tcBasis);
				}
				return this.tabLoader;
			}
		}

		/// <summary>
		/// True when the mask was opened as a selection dialog (Suche).
		/// </summary>
		[Browsable(false)]
		public bool SuchDialogModus
		{
			get { return this.mitSuche; }
		}

		protected virtual ZephirLockableDatenklasse DatensatzErstellen()
		{
			return null;
		}

		protected virtual ZephirLockableDatenklasse DatensatzLaden(int id)
		{
			return null;
		}

		protected virtual ZephirLockableDatenklasse DatensatzKopieren()
		{
			return null;
		}

		/// <summary>
		/// Takes the content of the controls into the record (before it is saved).
		/// </summary>
		protected virtual void DatenÜbernehmen()
		{
		}

		/// <summary>
		/// Called after a new record was started (e.g. to put the cursor into the first field).
		/// </summary>
		protected virtual void AktionenBeiNeu()
		{
		}

		/// <summary>
		/// Called after the record was opened for editing.
		/// </summary>
		protected virtual void AktionenBeiBearbeiten()
		{
		}

		/// <summary>
		/// Shows the record in its item of the list (after it was saved).
		/// </summary>
		protected virtual void UpdateListViewItem(ListViewItem item)
		{
		}

		/// <summary>
		/// Called when no record is chosen any more (the mask is emptied).
		/// </summary>
		protected virtual void DatensatzAufNullSetzen()
		{
		}

		/// <summary>
		/// Enables the buttons for the state of the mask and the rights of its role; SuchDialogModus: the
		/// mask is a selection dialog.
		/// </summary>
		protected virtual void PrepareButtons(bool SuchDialogModus)
		{
			bool satz = this.HatDatensatz;
			// in the edit mode Neu stays as the mask's UpdateButtons set it (Neu of its lists; the base's UpdateButtons turns it off)
			this.SchaltflächeAktivieren("Neu", (!this.editiermodus || this.SchaltflächeAktiv("Neu")) && this.HatRecht(Benutzerverwaltung.RoleAccess.New));
			this.SchaltflächeAktivieren("Bearbeiten", !this.editiermodus && satz && this.HatRecht(Benutzerverwaltung.RoleAccess.Edit));
			this.SchaltflächeAktivieren("Speichern", this.editiermodus);
			this.SchaltflächeAktivieren("Verwerfen", this.editiermodus);
			this.SchaltflächeAktivieren("Löschen", !this.editiermodus && satz && this.HatRecht(Benutzerverwaltung.RoleAccess.Delete));
			this.SchaltflächeAktivieren("Kopieren", !this.editiermodus && satz && this.HatRecht(Benutzerverwaltung.RoleAccess.New));
			this.SchaltflächeAktivieren("Drucken", !this.editiermodus && satz);
			this.SchaltflächeAktivieren("Schnelldrucken", !this.editiermodus && satz);
			this.SchaltflächeAktivieren("Neuladen", !this.editiermodus);
			this.SchaltflächeAktivieren("Änderungen", !this.editiermodus && satz);
			if (this.buOK != null)
				this.buOK.Enabled = !SuchDialogModus || satz;
		}

		/// <summary>
		/// The list of the search panel, if there is one.
		/// </summary>
		private ZephirListView SuchListe
		{
			get
			{
				ZephirListView lv = this.AktiveListe;
				if (lv == null && this.suchPanel is SuchPanel)
					lv = ((SuchPanel)this.suchPanel).ActiveListView;
				return lv;
			}
		}

		private static int ListenID(ListViewItem Item)
		{
			if (Item == null || Item.Tag == null)
				return 0;
			if (Item.Tag is int)
				return (int)Item.Tag;
			IDatabaseRow row = Item.Tag as IDatabaseRow;
			if (row != null)
				return row.ID;
			int id;
			return int.TryParse(Item.Tag.ToString(), out id) ? id : 0;
		}

		/// <summary>
		/// Shows the record that was chosen: the tabs are filled again and the controls show it.
		/// </summary>
		private void FormularAnzeigen()
		{
			bool warLaden = this.isLoading;
			this.isLoading = true;
			try
			{
				if (this.formularDatensatz == null)
				{
					this.LeereMaskeLaden(this.tcBasis != null ? (Control)this.tcBasis : this);
					this.TabLoader.Aktiv = false;
					this.DatensatzAufNullSetzen();
				}
				else
				{
					this.TabLoader.Aktiv = true;
					this.TabLoader.Zurücksetzen();
					this.MaskenLaden();
				}
			}
			finally
			{
				this.isLoading = warLaden;
			}
		}

		/// <summary>
		/// The chosen item of the list changed: after asking to save the edit, the record of the chosen
		/// item is loaded and shown (none chosen: the mask is emptied).
		/// </summary>
		protected virtual void ActiveListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.isLoading)
				return;
			ListView lv = sender as ListView ?? this.SuchListe;
			if (lv == null)
				return;
			if (this.editiermodus && !this.Speicherabfrage())
				return;
			ListViewItem item = lv.SelectedItems.Count > 0 ? lv.SelectedItems[0] : null;
			int id = ListenID(item);
			try
			{
				this.formularDatensatz = id != 0 ? this.DatensatzLaden(id) : null;
			}
			catch (ApplicationException ex)
			{
				this.formularDatensatz = null;
				ZephirEvents.Notification(ex);
			}
			this.FormularAnzeigen();
			this.UpdateButtons();
		}

		protected void FormularNeu()
		{
			ZephirLockableDatenklasse d = this.DatensatzErstellen();
			if (d == null)
			{
				this.Editiermodus(true);
				return;
			}
			this.formularDatensatz = d;
			bool warLaden = this.isLoading;
			this.isLoading = true;
			try
			{
				this.LeereMaskeLaden(this.tcBasis != null ? (Control)this.tcBasis : this);
				this.TabLoader.Aktiv = true;
				this.TabLoader.Zurücksetzen();
				this.MaskenLaden();
			}
			finally
			{
				this.isLoading = warLaden;
			}
			this.Editiermodus(true);
			this.AktionenBeiNeu();
		}

		protected void FormularBearbeiten()
		{
			ZephirLockableDatenklasse d = this.formularDatensatz;
			if (d == null)
				return;
			try
			{
				if (!d.IsNew && !d.Editiermodus && !d.QueryEditmode())
				{
					MessageBox.Show(this, Globalization.Sprachtools.Translate("Der Datensatz wird gerade von einem anderen Benutzer bearbeitet."), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return;
			}
			this.Editiermodus(true);
			this.AktionenBeiBearbeiten();
		}

		protected bool FormularSpeichern()
		{
			ZephirLockableDatenklasse d = this.formularDatensatz;
			if (d == null)
				return true;
			bool neu = d.IsNew;
			try
			{
				this.DatenÜbernehmen();
				d.Save();
				if (d.Editiermodus)
					d.LeaveEditmode();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			ZephirListView lv = this.SuchListe;
			if (lv != null && !lv.VirtualMode)
			{
				ListViewItem item = null;
				foreach (ListViewItem i in lv.Items)
					if (ListenID(i) == d.ID)
					{
						item = i;
						break;
					}
				bool warLaden = this.isLoading;
				this.isLoading = true;
				try
				{
					if (item == null && neu)
					{
						item = new ListViewItem(new string[Math.Max(1, lv.Columns.Count)]);
						item.Tag = d.ID;
						lv.Items.Add(item);
						lv.SelectedItems.Clear();
						item.Selected = true;
						item.Focused = true;
						item.EnsureVisible();
					}
					if (item != null)
						this.UpdateListViewItem(item);
				}
				finally
				{
					this.isLoading = warLaden;
				}
			}
			return true;
		}

		protected void FormularVerwerfen()
		{
			ZephirLockableDatenklasse d = this.formularDatensatz;
			if (d != null)
			{
				try
				{
					if (d.Editiermodus)
						d.LeaveEditmode();
					if (d.IsNew)
						this.formularDatensatz = null;
					else
					{
						d.Reject();
						this.formularDatensatz = this.DatensatzLaden(d.ID) ?? d;
					}
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
				}
			}
			this.Editiermodus(false);
			this.FormularAnzeigen();
			// a new record stays the record until the mask's own Verwerfen has ended its edit too (EDIFACT's transactions:
			// base.Verwerfen(); TA.LeaveEditmode()); VerwerfenAusführen then drops it
			if (d != null && d.IsNew)
				this.formularDatensatz = d;
		}

		protected void FormularLöschen()
		{
			ZephirLockableDatenklasse d = this.formularDatensatz;
			if (d == null || d.IsNew)
				return;
			if (MessageBox.Show(this, Globalization.Sprachtools.Translate("Soll der Datensatz wirklich gelöscht werden?"), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			int id = d.ID;
			try
			{
				d.Delete();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return;
			}
			this.formularDatensatz = null;
			ZephirListView lv = this.SuchListe;
			if (lv != null && !lv.VirtualMode)
			{
				bool warLaden = this.isLoading;
				this.isLoading = true;
				try
				{
					foreach (ListViewItem i in lv.Items)
						if (ListenID(i) == id)
						{
							lv.Items.Remove(i);
							break;
						}
				}
				finally
				{
					this.isLoading = warLaden;
				}
			}
			this.FormularAnzeigen();
			this.UpdateButtons();
		}

		protected void FormularKopieren()
		{
			ZephirLockableDatenklasse kopie = this.DatensatzKopieren();
			if (kopie == null)
				return;
			this.formularDatensatz = kopie;
			this.FormularAnzeigen();
			this.Editiermodus(true);
			this.AktionenBeiNeu();
		}
	}
}
