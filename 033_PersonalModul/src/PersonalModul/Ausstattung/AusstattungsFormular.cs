/*
 * Edits equipment items and their loans to staff or temporary workers: a search panel lists the
 * items and, for the selected item, its loans. Picking an item loads it through AusstattungLaden
 * and MaskenLaden, which also rebuilds the loan list, and picking a loan fills the loan tab
 * through AusleiheLaden. The toolbar actions Neu, Löschen, Speichern and Drucken branch on or
 * depend on the selected tab, so the tab decides whether they act on the item or on the loan.
 * aktAusstattung and ausleihe hold the current records for all handlers, and the inserting flags
 * keep the selection handlers from reloading while a new row is added. Ausbuchen and Rückgabe call
 * Save on item and loan directly, outside Speichern.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using PersonalModul.Leiharbeiter;
using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace PersonalModul.Ausstattung
{
	public partial class AusstattungsFormular : ZephirBaseForm3
	{
		/// <summary>
		/// Item rows carry the item ID (an int) as Tag, while loan rows carry the Ausleihe object
		/// itself, as the casts in the handlers below expect.
		/// </summary>
		private AusstattungsSuchPanel ucSuchPanel;
		private System.Windows.Forms.ImageList ImageList1;
		private ZephirTabControl tcFormular;
		private System.Windows.Forms.TabPage tabAusstattung;
		private System.Windows.Forms.GroupBox AusstattungGroupBox;
		private ZephirDatePicker ucKaufdatum;
		private ZephirLabel label16;
		private ZephirRichTextBox riBeschreibung;
		private ZephirLabel label11;
		private ZephirLabel label7;
		private DecimalTextBox tbLagermenge;
		private DecimalTextBox tbGesamtmenge;
		private ZephirLabel label5;
		private ZephirTextBox tbSerienNr;
		private ZephirTextBox tbBezeichnung;
		private ZephirLabel label3;
		private ZephirLabel label2;
		private ZephirLabel label1;
		private ZephirTextBox tbInventarNr;
		private System.Windows.Forms.TabPage tabAusleihe;
		private System.Windows.Forms.GroupBox AusleiheGroupBox;
		private ZephirComboBox cobPersLeih;
		private PersonalModul.Leiharbeiter.LeiharbeiterPicker ucLeiharbeiter;
		private PersonalPicker ucPersonal;
		private System.Windows.Forms.Button buRückgabe;
		private System.Windows.Forms.Button buAusbuchen;
		private ZephirDatePicker ucdateRückgabefrist;
		private ZephirDatePicker ucdateRückgabe;
		private ZephirDatePicker ucdateAusleihe;
		private DecimalTextBox tbRestmenge;
		private DecimalTextBox tbAusgebucht;
		private DecimalTextBox tbGesamt;
		private ZephirLabel lbMenge;
		private DecimalTextBox tbMenge;
		private ZephirLabel label15;
		private ZephirLabel label14;
		private ZephirRichTextBox riBemerkungen;
		private ZephirLabel label9;
		private ZephirLabel label8;
		private ZephirLabel label13;
		private ZephirLabel label12;
		private ZephirLabel label10;
		/// <summary>
		/// Current item, or null when nothing is selected; most actions return early on null, and
		/// Datensatz hands this record to the base form.
		/// </summary>
		private Ausstattung aktAusstattung = null;
		/// <summary>
		/// Current loan, or null after KeineAusleiheAusgewählt or Neu on the item tab; printing and
		/// deleting on the loan tab are enabled only while it is set.
		/// </summary>
		private Ausleihe ausleihe = null;
		/// <summary>
		/// True only while AusleiheNeu adds and selects its new row, so
		/// AusleiheListView_SelectedIndexChanged ignores the selection events this raises.
		/// </summary>
		private bool insertingAusleihe = false;
		/// <summary>
		/// True only while Neu or Kopieren add and select a new item row, so
		/// AusstattungListView_SelectedIndexChanged does not reload during that.
		/// </summary>
		private bool insertingAusstattung = false;
		/// <summary>
		/// When set, the next item selection change that has a selected row only clears this flag
		/// and returns without loading anything.
		/// </summary>
		private bool speichernFehlgeschlagen = false;
		private readonly string LeiharbeiterNr = "";
		private readonly string PersonalNr = "";


		#region Konstruktoren
		/// <summary>
		/// Opens the form at one loan: it loads the loan and its item, searches for that item,
		/// selects the item row and the matching loan row, then switches to the loan tab and enters
		/// edit mode.
		/// </summary>
		public AusstattungsFormular(User User, int ID)
			: this(User)
		{
			ausleihe = new Ausleihe(User, ID);
			aktAusstattung = ausleihe.Ausstattung;
			// The search must run first, because FindByTag looks the item ID up among the rows it
			// produced; if no row is found, nothing is selected, but the tab switch and Bearbeiten
			// still follow.
			ucSuchPanel.SucheBeginnen(aktAusstattung.AusstattungsID);
			ListViewItem item = ucSuchPanel.AusstattungListView.FindByTag(aktAusstattung.AusstattungsID);
			if (item != null)
			{
				item.Selected = true;
				item.Focused = true;
				// Rows are matched by AusleiheID, so the right row is found even when its Tag is
				// another object for the same loan.
				foreach(ListViewItem result in ucSuchPanel.AusleiheListView.Items)
				{
					if (((Ausleihe)result.Tag).AusleiheID == ausleihe.AusleiheID)
					{
						result.Selected = true;
						result.Focused = true;
						break;
					}
				}
			}
			tcFormular.SelectedTab = tabAusleihe;
			ucSuchPanel.Nichtsuchen = true;
			Bearbeiten();
		}

		#endregion


		#region Funktionen

		/// <summary>
		/// Datensatz muss an diese Property übergeben werden.
		/// 
		/// <para>Sind mehrere TabPages vorhanden, muss der Datensatz der Form übergeben werden, der zum Speichern benützt wird.</para>
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get { return aktAusstattung; } 
		}

		/// <summary>
		/// Makes the loan group editable only if some quantity is still open and edit mode is on,
		/// and read-only for a settled loan (Restmenge 0); with an open loan outside edit mode the
		/// group keeps its state. The totals and borrower controls are then locked, so for an
		/// existing loan only the booking quantity, dates and remarks stay open.
		/// </summary>
		private void AusleiheBearbeiten()
		{
			if (ausleihe.Restmenge == 0)
				SetEditable(AusleiheGroupBox, false);
			else if (editiermodus)
				SetEditable(AusleiheGroupBox, true);

			ActiveControl = tbMenge;
			tbMenge.SelectAll();
			tbGesamt.Protected = true;
			tbAusgebucht.Protected = true;
			tbRestmenge.Protected = true;
			ucPersonal.Protected = true;
			ucLeiharbeiter.Protected = true;
			cobPersLeih.Protected = true;
		}

		/// <summary>
		/// The confirmation defaults to No (Button2). The database delete comes before removing the
		/// row, so a failing Delete leaves the row in place; the ausleihe field keeps pointing at
		/// the loan afterwards.
		/// </summary>
		public void AusleiheLöschen()
		{
			if (ausleihe == null)
				return;
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Ausleihe wirklich löschen?"), Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				try
				{
					// löschen in der DB
					ausleihe.Delete();
					// löschen in der Liste
					ucSuchPanel.AusleiheListView.DeleteItem(ausleihe);
				}
				catch (ApplicationException exc)
				{
					ZephirEvents.Notification(exc, Sprachtools.Translate("Löschen"));
				}
			}
		}

		/// <summary>
		/// Takes the first selected row's Tag as the current loan; with no selection it returns and
		/// leaves ausleihe unchanged.
		/// </summary>
		private void AusleiheLaden()
		{
			if (ucSuchPanel.AusleiheListView.SelectedItems.Count == 0)
				return;
			ausleihe = (Ausleihe)ucSuchPanel.AusleiheListView.SelectedItems[0].Tag;

			isLoading = true;
			if (ausleihe.PersID != 0)
			{
				ucPersonal.Visible = true;
				ucLeiharbeiter.Visible = false;
				// Resetting to -1 before the target index makes SelectedIndexChanged fire even
				// when the combo already shows that index, since WinForms raises no event for an
				// unchanged index.
				cobPersLeih.SelectedIndex = -1;
				cobPersLeih.SelectedIndex = 0;
				ucPersonal.PersID = ausleihe.PersID;
			}
			else if (ausleihe.LeiharbID != 0)
			{
				ucPersonal.Visible = false;
				ucLeiharbeiter.Visible = true;
				cobPersLeih.SelectedIndex = -1;
				cobPersLeih.SelectedIndex = 1;
				ucLeiharbeiter.LeihArbID = ausleihe.LeiharbID;
			}
			// The quantity field is prefilled with the open quantity, so a Rückgabe without
			// editing returns everything: Restmenge 3 puts 3 here, and Rückgabe then leaves 0 and
			// sets the return date.
			tbMenge.Value = ausleihe.Restmenge;
			tbGesamt.Value = ausleihe.Gesamtmenge; 
			tbAusgebucht.Value = ausleihe.Ausgebucht;
			tbRestmenge.Value = ausleihe.Restmenge;
			ucdateAusleihe.ZephirValue = ausleihe.dateAusleihe;
			ucdateRückgabe.ZephirValue = ausleihe.dateRueckgabe;
			ucdateRückgabefrist.ZephirValue = ausleihe.dateRückgabefrist;
			riBemerkungen.Text = ausleihe.Bemerkungen;
			isLoading = false;

			// A settled loan hides the booking buttons and the quantity field, because there is
			// nothing left to book out or return.
			if (ausleihe.Restmenge == 0)
			{
				buRückgabe.Visible = false;
				buAusbuchen.Visible = false;
				lbMenge.Visible = false;
				tbMenge.Visible = false;
			}
			else
			{
				buRückgabe.Visible = true;
				buAusbuchen.Visible = true;
				tbMenge.Visible = true;
				lbMenge.Visible = true;
			}

			AusleiheBearbeiten();
		}

		/// <summary>
		/// Refuses when there is no item or no stock left (Lagermenge &lt;= 0), the same rule
		/// UpdateButtons uses to enable tsNeu on this tab.
		/// </summary>
		private void AusleiheNeu()
		{
			if (aktAusstattung == null || aktAusstattung.Lagermenge <= 0)
				return;

			try
			{
				// auf dem Combo Personal oder Leiharbeiter setzen, 
				// damit dieser auch gespeichert wird, falls er nicht geändert wurde
				cobPersLeih.SelectedIndex = -1;
				cobPersLeih.SelectedIndex = 0;

				ausleihe = new Ausleihe(aktAusstattung);

				// The row starts without text; UpdateAusleiheItem fills it once AusleiheSpeichern
				// runs.
				ListViewItem item = new ListViewItem();
				item.Tag = ausleihe;
				insertingAusleihe = true;
				ucSuchPanel.AusleiheListView.Items.Add(item);
				ucSuchPanel.AusleiheListView.EnsureVisible(item.Index);
				item.Selected = true;
				item.Focused = true;
				insertingAusleihe = false;


				// Both pickers are cleared so the new loan starts without a borrower;
				// AusleiheSpeichern then demands one in whichever picker is visible.
				ucPersonal.Mitarbeiter = null;
				ucLeiharbeiter.Leiharbeiter = null;

				tbMenge.Value = ausleihe.Restmenge;
				tbAusgebucht.Value = ausleihe.Ausgebucht;
				tbGesamt.Value = ausleihe.Gesamtmenge;
				// The loan date defaults to the date reported by the loan's database connection,
				// while the other dates and the remarks come from the new object.
				ucdateAusleihe.ZephirValue = new ZephirDate(ausleihe.dbConn.GetDate());
				ucdateRückgabe.ZephirValue = ausleihe.dateRueckgabe;
				ucdateRückgabefrist.ZephirValue = ausleihe.dateRückgabefrist;
				riBemerkungen.Text = ausleihe.Bemerkungen;


				//wenn eine neue Ausleihe angelegt wird, soll die Aktion als ungespeichert angesehen werden
				Bearbeiten();
				DatensatzWurdeVerändert();
				Editiermodus(true);
				// This must follow Bearbeiten, whose call to AusleiheBearbeiten locks tbGesamt
				// again; for a new loan the total lent quantity is the one field the user has to
				// enter.
				tbGesamt.Protected = false;
				


				// Rückgabe erst mal ausblenden
				buRückgabe.Visible = false;
				buAusbuchen.Visible = false;
				lbMenge.Visible = false;
				tbMenge.Visible = false;

				// Menge ist schon die Restmenge
				tbRestmenge.Protected = true;
				tbAusgebucht.Protected = true;
				// A new loan cannot get a return date here, so it is saved with the value loaded
				// from the new object.
				ucdateRückgabe.Protected = true;

			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Fehler beim Erstellen"));
			}
		}

		/// <summary>
		/// Validates the loan tab and copies it into the loan object in this order: borrower,
		/// stock, total, dates. Any failure throws ApplicationException, which is reported and
		/// rethrown so Speichern stops before AusstattungSpeichern. Without a current loan it does
		/// nothing. It calls no Save on the loan itself.
		/// </summary>
		private void AusleiheSpeichern()
		{
			try
			{

			if (ausleihe != null)
			{
				if(ucPersonal.Visible && ucPersonal.PersID == 0)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Personalnummer ein."));
				}
				else if(ucLeiharbeiter.Visible && ucLeiharbeiter.LeihArbID == 0)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Leiharbeiternummer ein."));
				}


				// A negative Lagermenge means more is lent than the item holds, and the loan is
				// then refused.
				if (aktAusstattung.Lagermenge < 0)
					throw new ApplicationException(Sprachtools.Translate("Die Lagermenge ist überschritten!\nDie Ausleihe wird nicht gespeichert."));

                if (ausleihe.Gesamtmenge == 0)
                    throw new ApplicationException(Sprachtools.Translate("Ungültige Eingabe bitte korrigieren Sie die Gesamtmenge."));


                // The dates are copied onto the loan before the date checks below, so a rejected
                // input stays on the object until Verwerfen rejects it.
                ausleihe.dateAusleihe = ucdateAusleihe.ZephirValue;
				ausleihe.dateRueckgabe = ucdateRückgabe.ZephirValue;
				ausleihe.dateRückgabefrist = ucdateRückgabefrist.ZephirValue;
				// Only applies when both dates are set: a loan date earlier than the purchase date
				// is rejected, and the message shows the purchase date.
				if (ucKaufdatum.ZephirValue != null && ucdateAusleihe.ZephirValue != null && 
					ucdateAusleihe.ZephirValue < ucKaufdatum.ZephirValue)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\n" +
						"Das Ausleihdatum ist kleiner als das Kaufdatum ({0}).", ucKaufdatum.ZephirValue.Date.ToShortDateString()));
				}
                
                // This check must stay ahead of the next two, which read
                // ucdateAusleihe.ZephirValue.Date and need a loan date.
                if (ucdateAusleihe.ZephirValue == null)
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Ausleihdatum ein."));
                }

                // Return date and deadline are each compared by their Date parts, so both may fall
                // on the loan day itself.
                if (ucdateRückgabe.ZephirValue != null && ucdateRückgabe.ZephirValue.Date < ucdateAusleihe.ZephirValue.Date)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\n" +
						"Das Ausleihdatum ist größer als das Rückgabedatum."));
				}
				if(ucdateRückgabefrist.ZephirValue != null && ucdateRückgabefrist.ZephirValue.Date < ucdateAusleihe.ZephirValue.Date)
				{
					throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\n" +
						"Das Ausleihdatum ist größer als die Rückgabefrist."));
				}


				// Only the visible picker's borrower is copied; the fields for the other kind of
				// borrower keep whatever the loan already held.
				if(ucPersonal.Visible)
				{
					ausleihe.PersNummer = ucPersonal.Mitarbeiter.Nummer;
					ausleihe.PersID = ucPersonal.Mitarbeiter.PersID;
					ausleihe.Nachname = ucPersonal.Mitarbeiter.Name;
					ausleihe.Vorname = ucPersonal.Mitarbeiter.Vorname;
				}
				else if(ucLeiharbeiter.Visible)
				{
					ausleihe.LeiharbNummer = ucLeiharbeiter.Leiharbeiter.Nummer;
					ausleihe.LeiharbID = ucLeiharbeiter.Leiharbeiter.ID;
					ausleihe.Nachname = ucLeiharbeiter.Leiharbeiter.Name;
					ausleihe.Vorname = ucLeiharbeiter.Leiharbeiter.Vorname;
				}

				tbMenge.Focus();
				// For a new loan the open quantity starts equal to the lent total: 5 lent gives
				// Restmenge 5, with nothing booked out yet.
				if (ausleihe.IsNew)
				{
					ausleihe.Gesamtmenge = this.tbGesamt.Value;
					ausleihe.Restmenge = ausleihe.Gesamtmenge;
					tbGesamt.Focus();
				}
				ausleihe.Bemerkungen = riBemerkungen.Text;
				ucSuchPanel.UpdateAusleiheItem(ausleihe);
			}

			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Eingabefehler"));
				// Exception durchreichen, damit Verwerfen nicht ausgeführt wird
				throw exc;
			}
		}

		/// <summary>
		/// Rejects the loan's changes; if the loan then reports Deleted, its row is removed. The
		/// ausleihe field itself is left set.
		/// </summary>
		private void AusleiheVerwerfen()
		{
			if (ausleihe == null)
				return;

			ausleihe.Reject();
			if (ausleihe.Deleted)
			{
				// löschen in der Liste
				ucSuchPanel.AusleiheListView.DeleteItem(ausleihe);
			}
			Editiermodus(false);
		}

		/// <summary>
		/// If the constructor throws, aktAusstattung keeps the previous item and only a
		/// notification is shown.
		/// </summary>
		private void AusstattungLaden(int ID)
		{
			try
			{
				// entity laden
				aktAusstattung = new Ausstattung(user, ID);
				MaskenLaden();
			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Fehler beim Laden"));
			}
		}

		/// <summary>
		/// Copies the form into the item first and validates afterwards, so a rejected input is
		/// already on the entity until Verwerfen. The checks run in this order: total above zero,
		/// the lent bound, inventory number present, inventory number unique; then the item is
		/// saved and its row refreshed.
		/// </summary>
		private void AusstattungSpeichern()
		{
			try
			{

				aktAusstattung.Inventarnummer = tbInventarNr.Text;
				aktAusstattung.Seriennummer = tbSerienNr.Text;
				aktAusstattung.Bezeichnung = tbBezeichnung.Text;
				aktAusstattung.Beschreibung = riBeschreibung.Text;
				aktAusstattung.Gesamtmenge = tbGesamtmenge.Value;
				aktAusstattung.dateKauf = ucKaufdatum.ZephirValue;

				if (tbGesamtmenge.Value <= 0)
					throw new ApplicationException(Sprachtools.Translate("Ungültige Eingabe. Bitte korrigieren Sie die Gesamtmenge."));
				// The bound uses Gesamtmenge and Lagermenge as the entity reports them after the
				// assignment at the top of this method.
				if (tbGesamtmenge.Value > 0 && tbGesamtmenge.Value < (aktAusstattung.Gesamtmenge - aktAusstattung.Lagermenge))
					throw new ApplicationException(Sprachtools.Translate("Die Ausleihmenge darf die aktuelle Lagermenge nicht überschreiten.\n" +
						"Bitte korrigieren Sie die Eingabe in Feld Ausleihmenge."));
				if (tbInventarNr.Text == "")
					throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Inventarnummer ein."));
				if(!aktAusstattung.CheckInventarnummer(tbInventarNr.Text))
					throw new ApplicationException(Sprachtools.Translate("Diese Inventarnummer exisitert bereits."));

				// The stock field is refreshed from the entity before Save, so it matches the
				// total just entered.
				tbLagermenge.Value = aktAusstattung.Lagermenge;
				aktAusstattung.Save();
				ucSuchPanel.UpdateListViewItem(aktAusstattung);

			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Eingabefehler"));
				throw exc;
			}
		}

		/// <summary>
		/// Works only with an item and with write permission for the current role, which the tab
		/// Enter handlers set to BE for the item tab and BF for the loan tab. Derived quantities
		/// are always locked, and the loan group is opened only when a loan is selected.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (aktAusstattung == null || !User.Current.RolePermission(AktRolle, RoleAccess.Write))
				return;

			Editiermodus(true);
			tbLagermenge.Protected = true;
			tbGesamt.Protected = true;
			tbAusgebucht.Protected = true;
			tbRestmenge.Protected = true;


			if (ausleihe != null)
				AusleiheBearbeiten();
			else
				SetEditable(AusleiheGroupBox, false);


			UpdateButtons();
		}

		/// <summary>
		/// Prints the current loan; the toolbar enables printing only while ausleihe is set.
		/// </summary>
		protected override void Drucken()
		{
			try
			{
				AusleiheDruck druck = new AusleiheDruck();
				druck.Drucken(ausleihe);
			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc);
			}
		}

		/// <summary>
		/// Clears and locks the loan group and drops the current loan.
		/// </summary>
		private void KeineAusleiheAusgewählt()
		{
			LeereMaskeLaden(AusleiheGroupBox);
			SetEditable(AusleiheGroupBox, false);
			ausleihe = null;
			UpdateButtons();
		}

		/// <summary>
		/// Leaves edit mode before clearing both tabs and the loan list; ausleihe is not reset
		/// here.
		/// </summary>
		private void KeineAusstattungAusgewählt()
		{
			Editiermodus(false);
			LeereMaskeLaden(tcFormular);
			ucSuchPanel.AusleiheListView.Items.Clear();
			aktAusstattung = null;
			UpdateButtons();
		}

		/// <summary>
		/// Copies the current item into a new entity and adds and selects its row. Save and discard
		/// are enabled directly, so the copy can be stored right away. On the loan tab
		/// UpdateButtons disables tsKopieren, so the first guard ends the call there.
		/// </summary>
		protected override void Kopieren()
		{
			if (!tsKopieren.Enabled)
				return;
			if (!Speicherabfrage())
				return;

			try
			{
				// aktuelle entity kopieren
				aktAusstattung = new Ausstattung(aktAusstattung);

				ListViewItem item = new ListViewItem(aktAusstattung.AusstattungsID.ToString());
				item.Tag = aktAusstattung.AusstattungsID;
				insertingAusstattung = true;
				ucSuchPanel.AusstattungListView.Items.Add(item);
				item.Focused = true;
				item.Selected = true;
				insertingAusstattung = false;
				ucSuchPanel.UpdateListViewItem(aktAusstattung);
				tsSpeichern.Enabled = true;
				tsVerwerfen.Enabled = true;

			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Kopierfehler"));
			}
		}

		/// <summary>
		/// On the loan tab it delegates to AusleiheLöschen. Otherwise it refuses while any loan has
		/// no return date or one later than the connection's current date, so a return date of
		/// tomorrow still blocks. The outer catch reports that refusal and any other exception.
		/// </summary>
		protected override void Löschen()
		{
			if (!tsLöschen.Enabled)
				return;
	
			try
			{
				if (tcFormular.SelectedTab == tabAusleihe)
				{
					AusleiheLöschen();
					return;
				}
			
				// falls noch Ausleihen vorhanden sind, können Sie nicht gelöscht werden
				foreach (Ausleihe tempEntity in aktAusstattung.Ausleihen)
				{
					if (tempEntity.dateRueckgabe == null || tempEntity.dateRueckgabe > dbConn.GetDate())
					{
						throw new ApplicationException(Sprachtools.Translate("Diese Ausstattung kann nicht gelöscht werden.\n" +
							"Es sind noch offene Ausleihen vorhanden."));
					}
				}
				if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Ausstattung wirklich löschen?"),
					Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					try
					{
						// löschen in der DB
						aktAusstattung.Delete();
						// löschen in der Liste
						ucSuchPanel.AusstattungListView.DeleteItem(aktAusstattung.AusstattungsID);
					}
					catch (ApplicationException exc)
					{
						ZephirEvents.Notification(exc, Sprachtools.Translate("Löschen"));
					}
					UpdateButtons();
				}

			}
			catch (Exception exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Löschen"));
			}
			
		}

		/// <summary>
		/// Fills the item tab and rebuilds the loan list, with editiermodus switched off while
		/// filling and restored at the end. Each loan row is silver when settled, red with image 0
		/// when the deadline has passed, and blue otherwise. If the list ends up empty, the loan
		/// tab is cleared.
		/// </summary>
		protected override void MaskenLaden()
		{
			
			bool editflag = editiermodus;
			editiermodus = false;
			if (aktAusstattung == null)
				LeereMaskeLaden(tabAusstattung);
			else
			{
				tbInventarNr.Text = aktAusstattung.Inventarnummer;
				tbSerienNr.Text = aktAusstattung.Seriennummer;
				tbBezeichnung.Text = aktAusstattung.Bezeichnung;
				riBeschreibung.Text = aktAusstattung.Beschreibung;
				tbGesamtmenge.Value = aktAusstattung.Gesamtmenge;
				tbLagermenge.Value = aktAusstattung.Lagermenge;
				ucKaufdatum.ZephirValue = aktAusstattung.dateKauf;

				ucSuchPanel.AusleiheListView.Items.Clear();
				foreach (Ausleihe tempEntity in aktAusstattung.Ausleihen)
				{
					// wenn noch Ausstattungsgegenstände vorhanden sind, soll diese in der Listview angezeigt werden.
					ListViewItem item = new ListViewItem(tempEntity.Nachname);
					item.Tag = tempEntity;
					// Booking controls are hidden whenever any settled loan is listed;
					// AusleiheLaden shows them again when an open loan is selected.
					if (tempEntity.Restmenge == 0)
					{
						item.ForeColor = Color.Silver;
						buRückgabe.Visible = false;
						buAusbuchen.Visible = false;
						lbMenge.Visible = false;
						tbMenge.Visible = false;
					}
					else if (tempEntity.dateRückgabefrist != null && tempEntity.dbConn.GetDate() > tempEntity.dateRückgabefrist.Date)
					{
						// Ausleihe ist nicht zurückgegeben worden
						item.ForeColor = Color.Red;
						item.ImageIndex = 0;
					}
					else
					{
						item.ForeColor = Color.Blue;
					}

					ucSuchPanel.UpdateAusleiheItem(item);

					// wenn die Checkbox nicht aktiv ist, alles anzeigen in die Liste legen
					// bei der Anzeige der überzogenen ausstattungsgegenstände werden nur diese angezeigt
					if (ucSuchPanel.cbRückgabefrist.Checked == false)
						ucSuchPanel.AusleiheListView.Items.Add(item);
					else if ((tempEntity.dateRückgabefrist != null && 
						tempEntity.dateRückgabefrist.Date < tempEntity.dbConn.GetDate() && tempEntity.Restmenge != 0))
						ucSuchPanel.AusleiheListView.Items.Add(item);
				}
			}
			if (ucSuchPanel.AusleiheListView.Items.Count == 0)
				KeineAusleiheAusgewählt();
			editiermodus = editflag;
		}

		/// <summary>
		/// On the loan tab it delegates to AusleiheNeu; otherwise it creates an empty item, adds
		/// and selects its row, and enters edit mode. MaskenLaden then fills the fields from the
		/// new entity and empties the loan list. DatensatzWurdeVerändert marks the record as
		/// unsaved, and the stock field is locked again after the reload.
		/// </summary>
		protected override void Neu()
		{
			if (!tsNeu.Enabled)
				return;
			if (!Speicherabfrage())
				return;
			if (tcFormular.SelectedTab == tabAusleihe)
			{
				AusleiheNeu();
				return;
			}

			try
			{
				// neue entity erstellen
				ausleihe = null;
				aktAusstattung = new Ausstattung(user);

				ListViewItem item = new ListViewItem(aktAusstattung.AusstattungsID.ToString());
				item.Tag = aktAusstattung.AusstattungsID;
				insertingAusstattung = true;
				ucSuchPanel.AusstattungListView.Items.Add(item);
				ucSuchPanel.AusstattungListView.EnsureVisible(item.Index);
				item.Focused = true;
				item.Selected = true;
				insertingAusstattung = false;

				Bearbeiten();
				tcFormular.SelectedTab = tabAusstattung;
				tbInventarNr.Focus();
				ucSuchPanel.UpdateListViewItem(aktAusstattung);
				UpdateButtons();
				MaskenLaden();
				DatensatzWurdeVerändert();
				tbLagermenge.Protected = true;
				tbInventarNr.Focus();

			}
			catch (ApplicationException exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Fehler beim Erstellen"));
			}
			
		}

		/// <summary>
		/// Saves the loan tab first and then the item. An ApplicationException was already reported
		/// by the method that threw it, so it only leads to false, while any other exception is
		/// reported here. Only AusstattungSpeichern calls Save.
		/// </summary>
		protected override bool Speichern()
		{
			if (aktAusstattung == null)
				return false;

			if (!ValidateAllControls(this))
				return false;

			try
			{
				// Ausleihe
				AusleiheSpeichern();
				// Ausstattung
				AusstattungSpeichern();
			}
			catch (ApplicationException)
			{
				return false;
			}
			catch (Exception exc)
			{
				ZephirEvents.Notification(exc, Sprachtools.Translate("Speichern"));
				return false;
			}

			UpdateButtons();
			return true;
		}

		/// <summary>
		/// Refreshes the buttons; the loan fields are locked only when the current role lacks write
		/// permission, and this method never unlocks anything.
		/// </summary>
		private void tabAusleiheSchreibgeschützt()
		{
			// Buttons ausblenden
			ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
			if (!User.Current.RolePermission(AktRolle, RoleAccess.Write))
			{
				cobPersLeih.Protected = true;
				ucLeiharbeiter.Protected = true;
				ucdateAusleihe.Protected = true;
				ucdateRückgabefrist.Protected = true;
				ucdateRückgabe.Protected = true;
				tbGesamt.Protected = true;
				tbAusgebucht.Protected = true;
				tbRestmenge.Protected = true;
				riBemerkungen.Protected = true;
				tbMenge.Protected = true;
				ucSuchPanel.AusleiheListView.Protected = true;
			}
		}

		/// <summary>
		/// Same pattern for the item fields: it locks them without write permission and never
		/// unlocks.
		/// </summary>
		private void tabAusstattungSchreibgeschützt()
		{
			ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
			if (!User.Current.RolePermission(AktRolle, RoleAccess.Write))
			{
				tbInventarNr.Protected = true;
				tbSerienNr.Protected = true;
				tbBezeichnung.Protected = true;
				tbGesamtmenge.Protected = true;;
				tbLagermenge.Protected = true;
				ucKaufdatum.Protected = true;
				riBeschreibung.Protected = true;
			}
		}

		/// <summary>
		/// Save and discard follow only the item's Modified or IsNew state. On the loan tab, Neu
		/// needs stock, copying is always off, and delete and edit need a selected loan.
		/// PrepareButtons and ButtonsAnpassen run after these flags are set.
		/// </summary>
		protected override void UpdateButtons()
		{
			bool entityMod = (aktAusstattung != null) ? (aktAusstattung.Modified || aktAusstattung.IsNew) : false;

			tsVerwerfen.Enabled = entityMod;
			tsSpeichern.Enabled = entityMod;
			tsDrucken.Enabled = (ausleihe != null) ? true : false;
			if (tcFormular.SelectedTab == tabAusleihe)
			{
				if (aktAusstattung == null || aktAusstattung.Lagermenge <= 0)
					tsNeu.Enabled = false;
				else
					tsNeu.Enabled = true;
				tsLöschen.Enabled = (ausleihe != null) ? true : false;
				tsKopieren.Enabled = false;
				tsBearbeiten.Enabled = (ausleihe != null && !editiermodus) ? true : false;
			}
			else
			{
				tsNeu.Enabled = true;
				tsLöschen.Enabled = (aktAusstattung != null) ? true : false;
				tsKopieren.Enabled = (aktAusstattung != null) ? true : false;
				tsBearbeiten.Enabled = (aktAusstattung != null && !editiermodus) ? true : false;
			}

			//Buttons in der Toolbar können (de)aktiviert werden.
			//In Abhängigkeit von Rolle und Durchführungsrecht.
			PrepareButtons(false);
			ButtonsAnpassen(ucSuchPanel.ActiveListView, tsBearbeiten);
			// Ausbuchen and Rückgabe store item and loan at once: only with the right their handlers ask
			buAusbuchen.Enabled = buRückgabe.Enabled = PermSet.Edit;
		}

		/// <summary>
		/// Rejects the item's changes; an item that reports Deleted afterwards loses its row,
		/// otherwise the loan's changes are rejected as well. The fields are then reloaded from the
		/// entity.
		/// </summary>
		protected override void Verwerfen()
		{
			if (aktAusstattung == null)
				return;

			aktAusstattung.Reject();
			
			if (aktAusstattung.Deleted)
			{
				// löschen in der Liste
				ucSuchPanel.AusstattungListView.DeleteItem(aktAusstattung.AusstattungsID);
			}
			else
			{
				AusleiheVerwerfen();
			}

			Editiermodus(false);
			UpdateButtons();
			MaskenLaden();

		}

		
		#endregion


		#region Events

		/// <summary>
		/// Works only with an item. Setting SelectedTab raises tcFormular_SelectedIndexChanged,
		/// which calls this method again; the second call selects the tab that is already current,
		/// which raises no further event.
		/// </summary>
		private void AusleiheGroupFocused(object sender, EventArgs e)
		{
			if (aktAusstattung != null)
			{
				ucSuchPanel.AusstattungGroupBox.Activated = false;
				ucSuchPanel.AusleiheGroupBox.Activated = true;
				tcFormular.SelectedTab = tabAusleihe;
				UpdateButtons();
			}
		}

		private void AusleiheListView_ItemActivate(object sender, System.EventArgs e)
		{
			if (tsBearbeiten.Enabled)
				Bearbeiten();
		}

		/// <summary>
		/// Needs read permission on the BF role, is skipped during AusleiheNeu's insertion, and
		/// stops if Speicherabfrage returns false. An empty selection clears the loan tab unless
		/// pageflag is set.
		/// </summary>
		private void AusleiheListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!User.Current.RolePermission("BF", RoleAccess.Read) || insertingAusleihe || !Speicherabfrage())
				return;

			if (ucSuchPanel.AusleiheListView.SelectedIndices.Count > 0)
				AusleiheLaden();
			else if (!pageflag)
				KeineAusleiheAusgewählt();
			UpdateButtons();
		}

		/// <summary>
		/// Unlike AusleiheGroupFocused, this runs without an item as well.
		/// </summary>
		private void AusstattungGroupFocused(object sender, System.EventArgs e)
		{
			
				ucSuchPanel.AusstattungGroupBox.Activated = true;
				ucSuchPanel.AusleiheGroupBox.Activated = false;
				tcFormular.SelectedTab = tabAusstattung;
				UpdateButtons();
		}

		private void AusstattungsListView_ItemActivate(object sender, System.EventArgs e)
		{
			if (tsBearbeiten.Enabled)
				Bearbeiten();
		}

		/// <summary>
		/// The finally block refreshes the buttons on every exit, including the early returns.
		/// </summary>
		private void AusstattungListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				//Wenn das Speichern fehlgeschlagen ist müssen der Eintrag nochmal geladen
				//und das Flag zurückgesetzt werden
				if (speichernFehlgeschlagen && ucSuchPanel.AusstattungListView.SelectedIndices.Count > 0)
				{
					speichernFehlgeschlagen = false;
					return;
				}
				if (insertingAusstattung)
					return;
				if (!Speicherabfrage())
					return;

				if (ucSuchPanel.AusstattungListView.SelectedIndices.Count > 0)
				{
					try
					{
						// Daten der neuen Stite anzeigen
						AusstattungLaden((int)ucSuchPanel.AusstattungListView.SelectedItems[0].Tag);
						if (!pageflag)
							Editiermodus(false);
					}
					catch (ApplicationException exc)
					{
						ZephirEvents.Notification(exc, Sprachtools.Translate("Fehler beim Laden"));
					}
				}
				else if (!pageflag)
					KeineAusstattungAusgewählt();
				
			}
			finally
			{
				UpdateButtons();
			}
		}

		/// <summary>
		/// Books part of the open quantity out. With Restmenge 5, Ausgebucht 0 and 2 entered,
		/// Ausgebucht becomes 2, Restmenge 3, and the item's Gesamtmenge drops by 2; entering 5
		/// instead sets the return date. The item is saved before the loan, and AusleiheLaden then
		/// refills the quantity field with the new open quantity.
		/// </summary>
		private void buAusbuchen_Click(object sender, System.EventArgs e)
		{
			// Item and loan are stored at once: only with the right Bearbeiten asks (also in the edit mode that
			// the constructor with a loan's ID enters by the role alone).
			if (!PermSet.Edit || !ValidateAllControls(this))
				return;

			// Zero passes the check, so that case saves both records unchanged.
			if (tbMenge.Value >= 0 && tbMenge.Value <= ausleihe.Restmenge)
			{
				ausleihe.Ausgebucht += tbMenge.Value;
				ausleihe.Restmenge -= tbMenge.Value;

				if (ausleihe.Restmenge == 0)
				{
					ausleihe.dateRueckgabe = new ZephirDate(ausleihe.dbConn.GetDate());
				}

				aktAusstattung.Gesamtmenge -= tbMenge.Value;

				aktAusstattung.Save();
				ausleihe.Save();
				
				ucSuchPanel.UpdateListViewItem(aktAusstattung);
				ucSuchPanel.UpdateAusleiheItem(ausleihe);
				AusleiheLaden();
			}
			else
			{
				ZephirEvents.Notification(Sprachtools.Translate("Die ausgeliehene Menge wurde überschritten!\nBitte korrigieren Sie die auszubuchende Menge."));
				tbMenge.Focus();
			}
		}
		
		/// <summary>
		/// Returns part of the open quantity without changing the item's total. With Restmenge 3
		/// and 1 entered, 2 stay open, and the return date is set only if one was entered. A full
		/// return without an entered date takes the connection's current date.
		/// </summary>
		private void buRückgabe_Click(object sender, System.EventArgs e)
		{
			// As buAusbuchen_Click: only with the right Bearbeiten asks.
			if (!PermSet.Edit || !ValidateAllControls(this))
				return;

			if (tbMenge.Value >= 0 && tbMenge.Value <= ausleihe.Restmenge)
			{
			ausleihe.Restmenge = ausleihe.Restmenge - tbMenge.Value;
			tbMenge.Value = ausleihe.Restmenge;
			if (ucdateRückgabe.ZephirValue != null)
				ausleihe.dateRueckgabe = ucdateRückgabe.ZephirValue;
			if(ausleihe.Restmenge == 0 && ucdateRückgabe.ZephirValue == null)
				ausleihe.dateRueckgabe = new ZephirDate(ausleihe.dbConn.GetDate());

			aktAusstattung.Save();
			ausleihe.Save();

			ucSuchPanel.UpdateListViewItem(aktAusstattung);
			ucSuchPanel.UpdateAusleiheItem(ausleihe);
			AusleiheLaden();
			}
			else
			{
				MessageBox.Show(this, Sprachtools.Translate("Die ausgeliehene Menge wurde überschritten!\nBitte korrigieren Sie die zurückgegebene Menge."),
					Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				tbMenge.Focus();
			}
		}

		/// <summary>
		/// Index 0 shows the staff picker and index 1 the temporary-worker picker. Index -1 changes
		/// nothing, which is what the reset to -1 elsewhere relies on.
		/// </summary>
		private void cobPersLeih_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cobPersLeih.SelectedIndex == 0)
			{
				ucPersonal.Visible = true;
				ucLeiharbeiter.Visible = false;
				ucPersonal.Focus();

			}
			else if (cobPersLeih.SelectedIndex == 1)
			{
				ucPersonal.Visible = false;
				ucLeiharbeiter.Visible = true;

				ucLeiharbeiter.Focus();
			}
		}
		
		/// <summary>
		/// Switches the role to BF before locking fields and refreshing the buttons, because both
		/// checks read the current role.
		/// </summary>
		private void tabAusleihe_Enter(object sender, System.EventArgs e)
		{
			aktRolle = "BF";
			tabAusleiheSchreibgeschützt();
			UpdateButtons();
		}

		/// <summary>
		/// Switches the role to BE; the buttons are refreshed by AusstattungGroupFocused when the
		/// tab change comes through tcFormular.
		/// </summary>
		private void tabAusstattung_Enter(object sender, System.EventArgs e)
		{
			aktRolle = "BE";
			tabAusstattungSchreibgeschützt();
		}

		/// <summary>
		/// Refreshes the item's row once the total passes validation, before any save.
		/// </summary>
		private void tbGesamtmenge_Validated(object sender, System.EventArgs e)
		{
			if (aktAusstattung != null)
				ucSuchPanel.UpdateListViewItem(aktAusstattung);
		}

		private void tbMengeChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}
		
		/// <summary>
		/// Activates the group for the new tab. Then, in edit mode, it leaves editing only if
		/// Speicherabfrage returns true.
		/// </summary>
		private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (tcFormular.SelectedTab == tabAusleihe)
				AusleiheGroupFocused(null, null);
			else if (tcFormular.SelectedTab == tabAusstattung)
				AusstattungGroupFocused(null, null);

			if (editiermodus && Speicherabfrage())
				BearbeitenVerlassen(true);
		}

		#endregion


		#region Automatisch generierter Code

		/// <summary>
		/// Disposes the designer container, and with it ImageList1, which was created inside it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AusstattungsFormular));
			this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabAusstattung = new System.Windows.Forms.TabPage();
			this.AusstattungGroupBox = new System.Windows.Forms.GroupBox();
			this.ucKaufdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.riBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbLagermenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbGesamtmenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSerienNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbInventarNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tabAusleihe = new System.Windows.Forms.TabPage();
			this.AusleiheGroupBox = new System.Windows.Forms.GroupBox();
			this.cobPersLeih = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.buRückgabe = new System.Windows.Forms.Button();
			this.buAusbuchen = new System.Windows.Forms.Button();
			this.ucdateRückgabefrist = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.ucdateRückgabe = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.ucdateAusleihe = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.tbRestmenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAusgebucht = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbGesamt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.lbMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.riBemerkungen = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSuchPanel = new PersonalModul.Ausstattung.AusstattungsSuchPanel();
			this.ucLeiharbeiter = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();
			this.ucPersonal = new PersonalModul.PersonalPicker();
			this.panelDetails.SuspendLayout();
			this.splitterDetails.SuspendLayout();
			this.buttonpanel.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tabAusstattung.SuspendLayout();
			this.AusstattungGroupBox.SuspendLayout();
			this.tabAusleihe.SuspendLayout();
			this.AusleiheGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelDetails
			// 
			this.panelDetails.Controls.Add(this.tcFormular);
			this.panelDetails.Location = new System.Drawing.Point(405, 45);
			this.panelDetails.Size = new System.Drawing.Size(603, 684);
			// 
			// splitterDetails
			// 
			this.splitterDetails.Location = new System.Drawing.Point(384, 45);
			this.splitterDetails.MinExtra = 384;
			this.splitterDetails.MinSize = 603;
			this.splitterDetails.Size = new System.Drawing.Size(21, 684);
			// 
			// buttonD
			// 
			this.buttonD.Location = new System.Drawing.Point(0, 652);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(291, 6);
			this.buAbbrechen.Size = new System.Drawing.Size(85, 25);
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
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(199, 6);
			this.buOK.Size = new System.Drawing.Size(86, 25);
			this.buOK.TabIndex = 3;
			// 
			// buttonpanel
			// 
			this.buttonpanel.Location = new System.Drawing.Point(0, 692);
			this.buttonpanel.Size = new System.Drawing.Size(384, 37);
			// 
			// ImageList1
			// 
			this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
			this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.ImageList1.Images.SetKeyName(0, "");
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid("f59a4f9d-fa3d-4970-8ea8-16718ff6d9cd");
			this.tcFormular.Controls.Add(this.tabAusstattung);
			this.tcFormular.Controls.Add(this.tabAusleihe);
			this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcFormular.Location = new System.Drawing.Point(0, 0);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(603, 684);
			this.tcFormular.TabIndex = 3;
			this.tcFormular.TabStop = false;
			this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
			// 
			// tabAusstattung
			// 
			this.tabAusstattung.Controls.Add(this.AusstattungGroupBox);
			this.tabAusstattung.Location = new System.Drawing.Point(4, 24);
			this.tabAusstattung.Name = "tabAusstattung";
			this.tabAusstattung.Size = new System.Drawing.Size(595, 656);
			this.tabAusstattung.TabIndex = 0;
			this.tabAusstattung.Text = "Ausstattung";
			this.tabAusstattung.Enter += new System.EventHandler(this.tabAusstattung_Enter);
			// 
			// AusstattungGroupBox
			// 
			this.AusstattungGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.AusstattungGroupBox.Controls.Add(this.ucKaufdatum);
			this.AusstattungGroupBox.Controls.Add(this.label16);
			this.AusstattungGroupBox.Controls.Add(this.riBeschreibung);
			this.AusstattungGroupBox.Controls.Add(this.label11);
			this.AusstattungGroupBox.Controls.Add(this.label7);
			this.AusstattungGroupBox.Controls.Add(this.tbLagermenge);
			this.AusstattungGroupBox.Controls.Add(this.tbGesamtmenge);
			this.AusstattungGroupBox.Controls.Add(this.label5);
			this.AusstattungGroupBox.Controls.Add(this.tbSerienNr);
			this.AusstattungGroupBox.Controls.Add(this.tbBezeichnung);
			this.AusstattungGroupBox.Controls.Add(this.label3);
			this.AusstattungGroupBox.Controls.Add(this.label2);
			this.AusstattungGroupBox.Controls.Add(this.label1);
			this.AusstattungGroupBox.Controls.Add(this.tbInventarNr);
			this.AusstattungGroupBox.ForeColor = System.Drawing.Color.Black;
			this.AusstattungGroupBox.Location = new System.Drawing.Point(0, 0);
			this.AusstattungGroupBox.Name = "AusstattungGroupBox";
			this.AusstattungGroupBox.Size = new System.Drawing.Size(593, 650);
			this.AusstattungGroupBox.TabIndex = 0;
			this.AusstattungGroupBox.TabStop = false;
			this.AusstattungGroupBox.Text = "Allgemein";
			// 
			// ucKaufdatum
			// 
			this.ucKaufdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucKaufdatum.Location = new System.Drawing.Point(112, 161);
			this.ucKaufdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucKaufdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.ucKaufdatum.Name = "ucKaufdatum";
			this.ucKaufdatum.Size = new System.Drawing.Size(88, 21);
			this.ucKaufdatum.TabIndex = 5;
			this.ucKaufdatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.ucKaufdatum.Uhrzeitmöglich = false;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 160);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(69, 21);
			this.label16.TabIndex = 7;
			this.label16.Text = "Kaufdatum";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// riBeschreibung
			// 
			this.riBeschreibung.AcceptsTab = true;
			this.riBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.riBeschreibung.BilderNichtMöglich = true;
			this.riBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.riBeschreibung.HideSelection = false;
			this.riBeschreibung.Location = new System.Drawing.Point(112, 194);
			this.riBeschreibung.Maxspeicherplatz = 0;
			this.riBeschreibung.Name = "riBeschreibung";
			this.riBeschreibung.Palette = null;
			this.riBeschreibung.PreviousTextLenght = 0;
			this.riBeschreibung.Protected = false;
			this.riBeschreibung.SelectionFontName = "Arial";
			this.riBeschreibung.Size = new System.Drawing.Size(463, 440);
			this.riBeschreibung.TabIndex = 6;
			this.riBeschreibung.Text = "";
			this.riBeschreibung.Voreinstellung = null;
			// 
			// label11
			// 
			this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label11.Location = new System.Drawing.Point(353, 129);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(133, 21);
			this.label11.TabIndex = 4;
			this.label11.Text = "Lagermenge";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 128);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(93, 21);
			this.label7.TabIndex = 3;
			this.label7.Text = "Gesamtmenge";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbLagermenge
			// 
			this.tbLagermenge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbLagermenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbLagermenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLagermenge.Location = new System.Drawing.Point(489, 129);
			this.tbLagermenge.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
			this.tbLagermenge.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbLagermenge.Name = "tbLagermenge";
			this.tbLagermenge.Size = new System.Drawing.Size(86, 21);
			this.tbLagermenge.TabIndex = 4;
			this.tbLagermenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// tbGesamtmenge
			// 
			this.tbGesamtmenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbGesamtmenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamtmenge.Location = new System.Drawing.Point(112, 129);
			this.tbGesamtmenge.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
			this.tbGesamtmenge.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbGesamtmenge.Name = "tbGesamtmenge";
			this.tbGesamtmenge.Size = new System.Drawing.Size(88, 21);
			this.tbGesamtmenge.TabIndex = 3;
			this.tbGesamtmenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbGesamtmenge.Validated += new System.EventHandler(this.tbGesamtmenge_Validated);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 192);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(85, 21);
			this.label5.TabIndex = 5;
			this.label5.Text = "Beschreibung";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSerienNr
			// 
			this.tbSerienNr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSerienNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbSerienNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSerienNr.Location = new System.Drawing.Point(112, 67);
			this.tbSerienNr.MaxLength = 100;
			this.tbSerienNr.Name = "tbSerienNr";
			this.tbSerienNr.Size = new System.Drawing.Size(463, 21);
			this.tbSerienNr.TabIndex = 1;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(112, 99);
			this.tbBezeichnung.MaxLength = 100;
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(463, 21);
			this.tbBezeichnung.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(85, 21);
			this.label3.TabIndex = 2;
			this.label3.Text = "Bezeichnung:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(93, 21);
			this.label2.TabIndex = 1;
			this.label2.Text = "Seriennummer";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Inventar-Nr.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbInventarNr
			// 
			this.tbInventarNr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbInventarNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbInventarNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbInventarNr.Location = new System.Drawing.Point(112, 35);
			this.tbInventarNr.MaxLength = 100;
			this.tbInventarNr.Name = "tbInventarNr";
			this.tbInventarNr.Size = new System.Drawing.Size(463, 21);
			this.tbInventarNr.TabIndex = 0;
			// 
			// tabAusleihe
			// 
			this.tabAusleihe.Controls.Add(this.AusleiheGroupBox);
			this.tabAusleihe.Location = new System.Drawing.Point(4, 24);
			this.tabAusleihe.Name = "tabAusleihe";
			this.tabAusleihe.Size = new System.Drawing.Size(595, 656);
			this.tabAusleihe.TabIndex = 1;
			this.tabAusleihe.Text = "Ausleihe";
			this.tabAusleihe.Enter += new System.EventHandler(this.tabAusleihe_Enter);
			// 
			// AusleiheGroupBox
			// 
			this.AusleiheGroupBox.Controls.Add(this.cobPersLeih);
			this.AusleiheGroupBox.Controls.Add(this.ucLeiharbeiter);
			this.AusleiheGroupBox.Controls.Add(this.ucPersonal);
			this.AusleiheGroupBox.Controls.Add(this.buRückgabe);
			this.AusleiheGroupBox.Controls.Add(this.buAusbuchen);
			this.AusleiheGroupBox.Controls.Add(this.ucdateRückgabefrist);
			this.AusleiheGroupBox.Controls.Add(this.ucdateRückgabe);
			this.AusleiheGroupBox.Controls.Add(this.ucdateAusleihe);
			this.AusleiheGroupBox.Controls.Add(this.tbRestmenge);
			this.AusleiheGroupBox.Controls.Add(this.tbAusgebucht);
			this.AusleiheGroupBox.Controls.Add(this.tbGesamt);
			this.AusleiheGroupBox.Controls.Add(this.lbMenge);
			this.AusleiheGroupBox.Controls.Add(this.tbMenge);
			this.AusleiheGroupBox.Controls.Add(this.label15);
			this.AusleiheGroupBox.Controls.Add(this.label14);
			this.AusleiheGroupBox.Controls.Add(this.riBemerkungen);
			this.AusleiheGroupBox.Controls.Add(this.label9);
			this.AusleiheGroupBox.Controls.Add(this.label8);
			this.AusleiheGroupBox.Controls.Add(this.label13);
			this.AusleiheGroupBox.Controls.Add(this.label12);
			this.AusleiheGroupBox.Controls.Add(this.label10);
			this.AusleiheGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AusleiheGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AusleiheGroupBox.ForeColor = System.Drawing.Color.Black;
			this.AusleiheGroupBox.Location = new System.Drawing.Point(0, 0);
			this.AusleiheGroupBox.Name = "AusleiheGroupBox";
			this.AusleiheGroupBox.Size = new System.Drawing.Size(595, 656);
			this.AusleiheGroupBox.TabIndex = 0;
			this.AusleiheGroupBox.TabStop = false;
			this.AusleiheGroupBox.Text = "Ausleihe";
			// 
			// cobPersLeih
			// 
			this.cobPersLeih.BackColor = System.Drawing.SystemColors.Window;
			this.cobPersLeih.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobPersLeih.Location = new System.Drawing.Point(8, 32);
			this.cobPersLeih.Name = "cobPersLeih";
			this.cobPersLeih.SelectedID = 0;
			this.cobPersLeih.Size = new System.Drawing.Size(107, 23);
			this.cobPersLeih.TabIndex = 1;
			this.cobPersLeih.SelectedIndexChanged += new System.EventHandler(this.cobPersLeih_SelectedIndexChanged);
			// 
			// buRückgabe
			// 
			this.buRückgabe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buRückgabe.Location = new System.Drawing.Point(491, 440);
			this.buRückgabe.Name = "buRückgabe";
			this.buRückgabe.Size = new System.Drawing.Size(88, 23);
			this.buRückgabe.TabIndex = 10;
			this.buRückgabe.Text = "Rückgabe";
			this.buRückgabe.Visible = false;
			this.buRückgabe.Click += new System.EventHandler(this.buRückgabe_Click);
			// 
			// buAusbuchen
			// 
			this.buAusbuchen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAusbuchen.Location = new System.Drawing.Point(391, 440);
			this.buAusbuchen.Name = "buAusbuchen";
			this.buAusbuchen.Size = new System.Drawing.Size(94, 23);
			this.buAusbuchen.TabIndex = 9;
			this.buAusbuchen.Text = "Ausbuchen";
			this.buAusbuchen.Visible = false;
			this.buAusbuchen.Click += new System.EventHandler(this.buAusbuchen_Click);
			// 
			// ucdateRückgabefrist
			// 
			this.ucdateRückgabefrist.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucdateRückgabefrist.Location = new System.Drawing.Point(133, 104);
			this.ucdateRückgabefrist.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucdateRückgabefrist.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.ucdateRückgabefrist.Name = "ucdateRückgabefrist";
			this.ucdateRückgabefrist.Size = new System.Drawing.Size(88, 21);
			this.ucdateRückgabefrist.TabIndex = 5;
			// 
			// ucdateRückgabe
			// 
			this.ucdateRückgabe.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucdateRückgabe.Location = new System.Drawing.Point(133, 136);
			this.ucdateRückgabe.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucdateRückgabe.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.ucdateRückgabe.Name = "ucdateRückgabe";
			this.ucdateRückgabe.Size = new System.Drawing.Size(88, 21);
			this.ucdateRückgabe.TabIndex = 6;
			// 
			// ucdateAusleihe
			// 
			this.ucdateAusleihe.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucdateAusleihe.Location = new System.Drawing.Point(133, 72);
			this.ucdateAusleihe.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucdateAusleihe.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.ucdateAusleihe.Name = "ucdateAusleihe";
			this.ucdateAusleihe.Size = new System.Drawing.Size(88, 21);
			this.ucdateAusleihe.TabIndex = 3;
			// 
			// tbRestmenge
			// 
			this.tbRestmenge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbRestmenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbRestmenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRestmenge.Location = new System.Drawing.Point(499, 136);
			this.tbRestmenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbRestmenge.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbRestmenge.Name = "tbRestmenge";
			this.tbRestmenge.Size = new System.Drawing.Size(80, 21);
			this.tbRestmenge.TabIndex = 21;
			this.tbRestmenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// tbAusgebucht
			// 
			this.tbAusgebucht.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAusgebucht.BackColor = System.Drawing.SystemColors.Window;
			this.tbAusgebucht.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAusgebucht.Location = new System.Drawing.Point(499, 104);
			this.tbAusgebucht.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbAusgebucht.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbAusgebucht.Name = "tbAusgebucht";
			this.tbAusgebucht.Size = new System.Drawing.Size(80, 21);
			this.tbAusgebucht.TabIndex = 20;
			this.tbAusgebucht.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// tbGesamt
			// 
			this.tbGesamt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbGesamt.BackColor = System.Drawing.SystemColors.Window;
			this.tbGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamt.Location = new System.Drawing.Point(499, 72);
			this.tbGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbGesamt.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbGesamt.Name = "tbGesamt";
			this.tbGesamt.Size = new System.Drawing.Size(80, 21);
			this.tbGesamt.TabIndex = 4;
			this.tbGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// lbMenge
			// 
			this.lbMenge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lbMenge.Location = new System.Drawing.Point(133, 400);
			this.lbMenge.Name = "lbMenge";
			this.lbMenge.Size = new System.Drawing.Size(355, 21);
			this.lbMenge.TabIndex = 25;
			this.lbMenge.Text = "Menge, die ausgebucht/zurückgegeben wird:";
			this.lbMenge.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbMenge.Visible = false;
			// 
			// tbMenge
			// 
			this.tbMenge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.tbMenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMenge.Format = null;
			this.tbMenge.Location = new System.Drawing.Point(491, 400);
			this.tbMenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbMenge.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbMenge.Name = "tbMenge";
			this.tbMenge.Size = new System.Drawing.Size(88, 21);
			this.tbMenge.TabIndex = 8;
			this.tbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbMenge.Visible = false;
			// 
			// label15
			// 
			this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label15.Location = new System.Drawing.Point(368, 72);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(128, 21);
			this.label15.TabIndex = 22;
			this.label15.Text = "Ausleihe";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label14
			// 
			this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label14.Location = new System.Drawing.Point(368, 136);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(128, 21);
			this.label14.TabIndex = 21;
			this.label14.Text = "Restmenge";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// riBemerkungen
			// 
			this.riBemerkungen.AcceptsTab = true;
			this.riBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.riBemerkungen.BilderNichtMöglich = true;
			this.riBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.riBemerkungen.HideSelection = false;
			this.riBemerkungen.Location = new System.Drawing.Point(133, 168);
			this.riBemerkungen.Maxspeicherplatz = 0;
			this.riBemerkungen.Name = "riBemerkungen";
			this.riBemerkungen.Palette = null;
			this.riBemerkungen.PreviousTextLenght = 0;
			this.riBemerkungen.Protected = false;
			this.riBemerkungen.SelectionFontName = "Arial";
			this.riBemerkungen.Size = new System.Drawing.Size(446, 226);
			this.riBemerkungen.TabIndex = 7;
			this.riBemerkungen.Text = "";
			this.riBemerkungen.Voreinstellung = null;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 136);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(104, 21);
			this.label9.TabIndex = 4;
			this.label9.Text = "Rückgabedatum";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 72);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(86, 21);
			this.label8.TabIndex = 2;
			this.label8.Text = "Ausleihdatum";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 104);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(112, 21);
			this.label13.TabIndex = 5;
			this.label13.Text = "Rückgabetermin";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label12.Location = new System.Drawing.Point(368, 104);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(128, 21);
			this.label12.TabIndex = 3;
			this.label12.Text = "Ausgebucht";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 168);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(78, 21);
			this.label10.TabIndex = 6;
			this.label10.Text = "Bemerkung";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.Nichtsuchen = false;
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(384, 647);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 1;
			// 
			// ucLeiharbeiter
			// 
			this.ucLeiharbeiter.Leiharbeiter = null;
			this.ucLeiharbeiter.Location = new System.Drawing.Point(133, 33);
			this.ucLeiharbeiter.Name = "ucLeiharbeiter";
			this.ucLeiharbeiter.Size = new System.Drawing.Size(267, 21);
			this.ucLeiharbeiter.TabIndex = 2;
			// 
			// ucPersonal
			// 
			this.ucPersonal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ucPersonal.BewerberAusblenden = false;
			this.ucPersonal.Location = new System.Drawing.Point(133, 33);
			this.ucPersonal.Mitarbeiter = null;
			this.ucPersonal.Name = "ucPersonal";
			this.ucPersonal.Size = new System.Drawing.Size(446, 21);
			this.ucPersonal.TabIndex = 28;
			// 
			// AusstattungsFormular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.ClientSize = new System.Drawing.Size(1008, 729);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "AusstattungsFormular";
			this.Text = "Ausstattung";
			this.Controls.SetChildIndex(this.panelDetails, 0);
			this.Controls.SetChildIndex(this.splitterDetails, 0);
			this.Controls.SetChildIndex(this.buttonpanel, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.panelDetails.ResumeLayout(false);
			this.splitterDetails.ResumeLayout(false);
			this.buttonpanel.ResumeLayout(false);
			this.tcFormular.ResumeLayout(false);
			this.tabAusstattung.ResumeLayout(false);
			this.AusstattungGroupBox.ResumeLayout(false);
			this.AusstattungGroupBox.PerformLayout();
			this.tabAusleihe.ResumeLayout(false);
			this.AusleiheGroupBox.ResumeLayout(false);
			this.AusleiheGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion //Automatisch generierter Code

    }
}
