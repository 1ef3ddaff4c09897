/*
 * Cash book maintenance window. A search panel on the left lists the cash books, and selecting one
 * creates a Kassenbuch record in aktKassenbuch. MaskeLaden then copies that record into the fields
 * of the Kassenbuch tab. The toolbar actions (new, edit, save, discard, delete, print and the
 * extra Abschließen button) all work on that one record. After a change, the actions reload the
 * mask and then call UpdateListView, which copies the mask controls, not the record, into the
 * matching search list row. The Zugang list below the fields shows the users attached to the book,
 * and each user added or removed there is saved or deleted at once.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using FiBuModul;
using CallaTia;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

using ReWeModul.Kassenbuch;

namespace BuchungModul
{
	public class KassenbuchFormular : ZephirBaseForm
	{
		/// <summary>
		/// The record shown in the mask, or null when no book is selected. Every action method
		/// returns early or warns when it is null.
		/// </summary>
		private Kassenbuch aktKassenbuch;
		/// <summary>
		/// Set to true while rows are inserted by code, so that
		/// KassenbuchListView_SelectedIndexChanged ignores the selection events this causes.
		/// </summary>
		private bool inserting;
		private System.ComponentModel.IContainer components;

		private ZephirTabControl tcFormular;
		private WindowsControlLibrary.KassenbuchSuchPanel ucSuchPanel;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton buAbschliessen;
		private System.Windows.Forms.GroupBox gbKassenbuch;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		private FiBuModul.Sachkonto.SachKontoPicker ucSachkonto;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobStatus;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAusgaben;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEndbestand;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEinnahmen;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAnfangsbestand;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKassenbuch;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKassenbuchZeitA;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbDatumKassenbuchA;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBearbeiterA;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKassenbuchZeitE;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbDatumKassenbuchE;
		private WindowsControlLibrary.BaseControls.ZephirLabel label30;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKassenbuchBez;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBearbeiterE;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private System.Windows.Forms.TabPage tabKassenbuch;
		private FocusableGroupBox gbZugang;
		private WindowsControlLibrary.SpecialControls.EditableListView lvUser;
		private ColumnHeader chUser;
		private ColumnHeader chRechte;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobEinnahmeAusgabe;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private KontoPicker ucGegenkonto;
		private WindowsControlLibrary.BaseControls.ZephirLabel laGegenKonto;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMinBestand;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMaxBestand;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobJahr;
		protected System.Windows.Forms.ErrorProvider error;

		/// <summary>
		/// Construktor
		/// </summary>
		public KassenbuchFormular(Benutzerverwaltung.User user) : this(user, false) { }

		/// <summary>
		/// Untranslated warning text, inserted as {0} into the confirmation message in Speichern.
		/// </summary>
		string warnung = "Bitte beachten Sie, dass der Kassenbuchbestand durch diesen Vorgang negativ wird!";

		/// <summary>
		/// Constructor
		/// </summary>
		public KassenbuchFormular(Benutzerverwaltung.User user, bool suche) : base(user, (LizenzTyp)131093, "2A")
		{
			// If no current user is set, the form stays a bare designer layout: no search panel
			// setup, pickers, handlers or toolbar changes are applied.
			InitializeComponent();
			if (Benutzerverwaltung.User.Current == null) return;
			InitZephirBaseClass(ucSuchPanel, tcFormular, suche);
			ucSuchPanel.User = user;

			// Preselects the open-books filter of the search panel.
			ucSuchPanel.raOffeneBücher.Checked = true;

			ucSachkonto.User = this.user;
			// The Gegenkonto picker gets the global current user, while the Sachkonto picker above
			// gets the user passed to the constructor.
			ucGegenkonto.user = Benutzerverwaltung.User.Current;
			ucGegenkonto.SetKontoArt();
			// Fills the year list from Geschaeftsjahr with JahrID as key and "begin - end" as
			// text, leaving out years whose closing status equals Jahresabschluss.Endgültig.
			cobJahr.SetContent("Jahr", dbConn, "Geschaeftsjahr", "JahrID", "ConCat(dateBeginn,' - ',dateEnde)", "where eJahresabschluss <>" + Jahresabschluss.Endgültig.ID);
			
			cobEinnahmeAusgabe.Items.AddRange(EinnahmeAusgabeTyp.GetValues());

			ChangedHandlerInstallieren(tabKassenbuch);

			// Starts read-only. ButtonStart then replaces the toolbar buttons and sets their
			// initial enabled states.
			Editiermodus(false);
			ButtonStart();

			// The list handlers are attached only after setup, so the initial empty mask load does
			// not run the selection logic.
			ucSuchPanel.KassenbuchListView.SelectedIndexChanged += new System.EventHandler(this.KassenbuchListView_SelectedIndexChanged);
			ucSuchPanel.KassenbuchListView.ItemActivate += new System.EventHandler(this.KassenbuchListView_ItemActivated);
			ucSachkonto.AuswahlGeändert += new System.EventHandler(this.ucSachkonto_AuswahlGeändert);

			LeereMaskeLaden(tcFormular);

			// In search mode the panel switches its list. Otherwise the form itself takes the
			// focus.
			if (suche)
			{
				ucSuchPanel.Listenwechsel();
			}
			else
			{
				this.Focus();
			}
		}

		#region overrides

		/// <summary>
		/// Gives the base form the current record, or null, for its generic handling.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get { return aktKassenbuch; }
		}

		public Kassenbuch GewählteKassenbuch
		{
			get
			{
				return aktKassenbuch;
			}
		}

		/// <summary>
		/// In the first branch buNeu keeps its previous state. Abschließen needs a saved, open book
		/// that is not being edited and has at least one Kassenblatt. For example, a freshly
		/// created book (IsNew) can be saved or discarded but not deleted or closed.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (aktKassenbuch != null)
			{				
				buBearbeiten.Enabled = !aktKassenbuch.Abgeschlossen && !editiermodus;
				buVerwerfen.Enabled = aktKassenbuch.Modified || aktKassenbuch.IsNew;
				buSpeichern.Enabled = aktKassenbuch.Modified || aktKassenbuch.IsNew;
				buLöschen.Enabled = !aktKassenbuch.IsNew && !aktKassenbuch.Abgeschlossen;
				buAbschliessen.Enabled = !aktKassenbuch.Abgeschlossen && !editiermodus && !aktKassenbuch.IsNew && aktKassenbuch.Kassenblätter().Count > 0;
				buOK.Enabled = !aktKassenbuch.Abgeschlossen;
				buDrucken.Enabled = true;
			}
			else
			{
				buNeu.Enabled = true;
				buBearbeiten.Enabled = false;
				buVerwerfen.Enabled = false;
				buSpeichern.Enabled = false;
				buLöschen.Enabled = false;
				buAbschliessen.Enabled = false;
				buDrucken.Enabled = false;
				buOK.Enabled = false;
			}
		}

		/// <summary>
		/// All pages are set editable, then the whole gbKassenbuch group is locked again. Only the
		/// listed input fields are unlocked individually. The book number, the totals, the dates,
		/// the status and the Bearbeiter fields therefore stay read-only even in edit mode.
		/// </summary>
		protected override void Editiermodus(bool editable)
		{
			editiermodus = editable;
			foreach (TabPage page in tcFormular.TabPages)
			{
				SetEditable(page, editable);
			}
			SetEditable(gbKassenbuch, false);
			tbKassenbuch.Protected = true;

			tbKassenbuchBez.Protected = !editable;
			ucSachkonto.Protected = !editable;
			tbAnfangsbestand.Protected = !editable;
			cobJahr.Protected = !editable;
			cobEinnahmeAusgabe.Protected = !editable;
			tbMinBestand.Protected = !editable;
			tbMaxBestand.Protected = !editable;
			ucGegenkonto.Protected = !editable;
			// Button states depend on editiermodus, so they are refreshed after it changes.
			UpdateButtons();
		}

		#endregion

		#region Masken

		/// <summary>
		/// Leaves edit mode and clears the mask unless pageflag is set. It also empties the
		/// Kassenblätter list (id 0) and only then drops the record.
		/// </summary>
		private void KeinKassenbuchAusgewählt()
		{
			BearbeitenVerlassen(true);
			if (!pageflag)
				LeereMaskeLaden(tcFormular);
			ucSuchPanel.KassenblätterFüllen(0);
			aktKassenbuch = null;
		}

		/// <summary>
		/// If a book was already shown, it is first fully deselected. Otherwise only edit mode is
		/// left. The record is then reloaded by id, so any unsaved changes in the old instance are
		/// lost. Load errors end in read-only mode with a notification.
		/// </summary>
		private void KassenbuchAusgewählt(int id)
		{
			try
			{
				if (aktKassenbuch != null)
				{
					KeinKassenbuchAusgewählt();
				}
				else
				{
					BearbeitenVerlassen(false);
				}
				aktKassenbuch = new Kassenbuch(user, id);
				ucSuchPanel.KassenblätterFüllen(aktKassenbuch.ID);
				MaskeLaden(aktKassenbuch);
				// With pageflag set, QueryEditmode is called right after loading.
				if (pageflag)
					aktKassenbuch.QueryEditmode();
			}
			catch (ApplicationException ex)
			{
				Editiermodus(false);
				ZephirEvents.Notification(ex);
			}
		}

		private void MaskeLaden(Kassenbuch aktKassenbuch)
		{
			if (aktKassenbuch == null) return;
			// isLoading is true while the fields are being filled. It is reset to false at the end
			// of this method.
			isLoading = true;
			tbKassenbuch.Value = aktKassenbuch.Nummer;
			tbKassenbuchBez.Text = aktKassenbuch.Bezeichnung;
			ucSachkonto.Konto = aktKassenbuch.Sachkonto;
			cobJahr.SetSelectedValueDBKey(aktKassenbuch.JahrID);
			tbDatumKassenbuchA.Text = aktKassenbuch.DateEroeffnet.Date.ToShortDateString();
			tbKassenbuchZeitA.Text = aktKassenbuch.DateEroeffnet.Date.ToShortTimeString();
			tbAnfangsbestand.Value = aktKassenbuch.Anfangsbestand;
			tbEinnahmen.Value = aktKassenbuch.EinnahmenBetrag;
			tbAusgaben.Value = aktKassenbuch.AusgabenBetrag;
			tbEndbestand.Value = aktKassenbuch.Endbestand;
			tbMinBestand.Value = aktKassenbuch.MinBestand;
			tbMaxBestand.Value = aktKassenbuch.MaxBestand;
			ucGegenkonto.Konto = aktKassenbuch.GegenKonto;
			cobEinnahmeAusgabe.SelectedItem = aktKassenbuch.EinnahmeAusgabeTyp;
			// An unset close date (null or DateTime.MinValue) leaves both close date and close
			// time empty.
			tbDatumKassenbuchE.Text = ((aktKassenbuch.DateAbgeschlossen != null && aktKassenbuch.DateAbgeschlossen.Date != DateTime.MinValue) ?
				aktKassenbuch.DateAbgeschlossen.Date.ToShortDateString() : "");
			tbKassenbuchZeitE.Text = ((aktKassenbuch.DateAbgeschlossen != null && aktKassenbuch.DateAbgeschlossen.Date != DateTime.MinValue) ?
				aktKassenbuch.DateAbgeschlossen.Date.ToShortTimeString() : "");
			// Shows first and last name separated by two spaces, or an empty text when no
			// Bearbeiter is set.
			tbBearbeiterA.Text = aktKassenbuch.GeoeffnetBearbeiter != null ? aktKassenbuch.GeoeffnetBearbeiter.Vorname
				+ "  " + aktKassenbuch.GeoeffnetBearbeiter.Nachname : "";
			tbBearbeiterE.Text = aktKassenbuch.AbgeschlossenBearbeiter != null ? aktKassenbuch.AbgeschlossenBearbeiter.Vorname
				+ "  " + aktKassenbuch.AbgeschlossenBearbeiter.Nachname : "";
			cobStatus.Text = (aktKassenbuch.Abgeschlossen ? "Abgeschlossen" : "Offen");

			// Only one error is shown, checked in this order. With MinBestand 0, a balance of -5
			// reports the minimum message rather than the negative one. With MinBestand -100 and
			// MaxBestand 1000, a balance of -5 passes both limit checks and gets the negative
			// message.
			if (tbEndbestand.Value < this.aktKassenbuch.MinBestand)
			{
				error.SetError(tbEndbestand, Sprachtools.Translate("Der Minimalbestand wurde unterschritten!"));
			}
			else if (tbEndbestand.Value > this.aktKassenbuch.MaxBestand)
			{
				error.SetError(tbEndbestand, Sprachtools.Translate("Der Maximalbestand wurde überschritten!"));
			}
			else if (tbEndbestand.Value < 0)
			{
				error.SetError(tbEndbestand, Sprachtools.Translate("DerBestand ist negativ!"));
			}
			else
			{
				error.SetError(tbEndbestand, "");
			}

			UpdateUser();
			isLoading = false;
		}

		/// <summary>
		/// Rebuilds the toolbar in a fixed order with Abschließen added. Drucken is not in this
		/// set.
		/// </summary>
		private void ButtonStart()
		{
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[]{buNeu, 
															buBearbeiten, buSpeichern, buVerwerfen,buLöschen,
															buAbschliessen,buHilfe,buBeenden});
			// Copies image 10 of imageList1 into the toolbar image list and uses the index it is
			// stored under.
			buAbschliessen.ImageIndex = AddImageToImageList(imageList1.Images[10]);

			buNeu.Enabled = true;
			buBearbeiten.Enabled = false;
			buBeenden.Enabled = true;
			buDrucken.Enabled = false;
			buVerwerfen.Enabled = false;
			buAbschliessen.Enabled = false;
			buSpeichern.Enabled = false;
			buLöschen.Enabled = false;
		}

		#endregion

		#region Aktionsmethoden

		/// <summary>
		/// Permission check first. Then the action is dropped when the button is disabled or the
		/// user cancels the save prompt for pending changes.
		/// </summary>
		protected override void Neu()
		{
			Benutzerverwaltung.User.Current.RolePermissionEx("49", RoleAccess.Add);

			if (!buNeu.Enabled) return;
			if (!Speicherabfrage()) return;

			try
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte beachten Sie, dass Sie grundsätzlich alle Kassenbuchungen \n" +
					"im Menüpunkt <Kassenbuchung> vornehmen müssen!"), Sprachtools.Translate("Achtung"));
				BearbeitenVerlassen(true);
				aktKassenbuch = new Kassenbuch(user);
				// The inserting flag keeps the new list row from triggering a reload through the
				// selection handler.
				inserting = true;
				ucSuchPanel.KassenbuchListView.InsertNewItem(aktKassenbuch.ID);
				inserting = false;
				// Mask first, then UpdateListView, because the list row is filled from the mask
				// controls. Bearbeiten then switches to edit mode.
				MaskeLaden(aktKassenbuch);
				UpdateListView();
				Bearbeiten();
				DatensatzWurdeVerändert();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Edit mode is entered only when Extended is true and a record exists.
		/// </summary>
		protected override void Bearbeiten()
		{
			Benutzerverwaltung.User.Current.RolePermissionEx("49", RoleAccess.Edit);
			if (!Extended) return;
			if (aktKassenbuch == null) return;

			try
			{
				// When QueryEditmode returns true, the mask is reloaded from the record before
				// editing.
				if (aktKassenbuch.QueryEditmode())
				{
					MaskeLaden(aktKassenbuch);
				}
				// A closed book throws here, and the catch below turns it into a notification, so
				// edit mode is never entered.
				if (aktKassenbuch.Abgeschlossen)
				{
					throw new ApplicationException(Sprachtools.Translate("Dieses Kassenbuch kann nicht bearbeitet werden da es bereits von {0} abgeschlossen wurde.",
						aktKassenbuch.AbgeschlossenBearbeiter.Username));
				}
				Editiermodus(true);
				tbKassenbuchBez.Focus();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Reject is called after leaving edit mode. A book that is still new afterwards has its
		/// list row removed. A saved book has its stored values reloaded into the mask.
		/// </summary>
		protected override void Verwerfen()
		{
			if (!buVerwerfen.Enabled || aktKassenbuch == null) return;
			try
			{
				BearbeitenVerlassen(true);
				aktKassenbuch.Reject();
				if (aktKassenbuch.IsNew)
				{
					ucSuchPanel.KassenbuchListView.DeleteItem(aktKassenbuch.ID);
				}
				else
				{
					MaskeLaden(aktKassenbuch);
				}
				ucSuchPanel.KassenbuchListView.Focus();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Checks run in order: button enabled, record present, control validation in gbKassenbuch,
		/// Sachkonto is a Geldkonto, year chosen. The first failing check ends the save with false
		/// and no changes to the record.
		/// </summary>
		protected override bool Speichern()
		{
			if (!buSpeichern.Enabled) return false;
			if (aktKassenbuch == null) return false;
			if (!ValidateAllControls(gbKassenbuch)) return false;

			if (!SachKontoPrüfen()) return false;
			if (string.IsNullOrEmpty(cobJahr.Text))
			{
				ZephirEvents.Notification(Sprachtools.Translate("Wählen Sie bitte ein Geschäftsjahr aus!"), Sprachtools.Translate("Achtung"));
				cobJahr.Focus();
				return false;
			}

			// For an existing book, a changed opening balance only triggers an information
			// message; the save still continues.
			if (aktKassenbuch.IsNew == false && aktKassenbuch.Anfangsbestand != tbAnfangsbestand.Value)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte beachten Sie dass der Vortrag des Anfangsbestandes\n" +
					"für evtl. enthaltene Kassenblätter nicht automatisch erfolgt."), Sprachtools.Translate("Achtung"));
			}

			try
			{
				aktKassenbuch.Nummer = tbKassenbuch.Value;
				aktKassenbuch.Bezeichnung = tbKassenbuchBez.Text;
				aktKassenbuch.Sachkonto = ucSachkonto.Konto;
				aktKassenbuch.JahrID = cobJahr.GetSelectedValueDBKey();
				aktKassenbuch.Anfangsbestand = tbAnfangsbestand.Value;
				aktKassenbuch.MinBestand = tbMinBestand.Value;
				aktKassenbuch.MaxBestand = tbMaxBestand.Value;
				aktKassenbuch.GegenKonto = ucGegenkonto.Konto;
				aktKassenbuch.EinnahmeAusgabeTyp = (EinnahmeAusgabeTyp)cobEinnahmeAusgabe.SelectedItem;

				// Worked example: 100 opening balance + 50 income - 30 expenses gives an end
				// balance of 120. With 10 + 0 - 30 = -20, the confirmation dialog below appears.
				aktKassenbuch.Endbestand = tbAnfangsbestand.Value + tbEinnahmen.Value - tbAusgaben.Value;
				// The same confirmation is shown when BeständePrüfen fails, even though its text
				// speaks only of a negative balance. Answering No returns false without saving and
				// focuses the opening balance.
				if (aktKassenbuch.Endbestand < 0 || (!aktKassenbuch.BeständePrüfen()))
				{
					if (MessageBox.Show(Sprachtools.Translate("{0}\n" + "Wollen Sie Ihre Änderungen trotzdem speichern?", warnung), Sprachtools.Translate("Speichern"),
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
					{
						aktKassenbuch.Save();
					}
					else
					{
						tbAnfangsbestand.Focus();
						return false;
					}
				}
				else
				{
					aktKassenbuch.Save();
				}
				// After a successful save, the mask is reloaded from the record and the list row
				// is updated from the mask.
				MaskeLaden(aktKassenbuch);
				UpdateListView();
				return true;
			}
			catch (FormatException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
		}

		/// <summary>
		/// Permission check first. The list row is removed only when the record reports Deleted
		/// after Delete. Renumbering runs whether or not the user confirmed.
		/// </summary>
		protected override void Löschen()
		{
			Benutzerverwaltung.User.Current.RolePermissionEx("49", RoleAccess.Delete);
			if (!buLöschen.Enabled) return;
			if (aktKassenbuch == null) return;
			try
			{
				if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie dieses Kassenbuch löschen wollen?"),
					Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					aktKassenbuch.Delete();
					if (aktKassenbuch.Deleted)
					{
						ucSuchPanel.KassenbuchListView.DeleteItem(aktKassenbuch.ID);
					}
				}
				UpdateKassenbuchNummer();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Achtung"));
			}
		}

		protected override void Drucken()
		{
			try
			{
				if (aktKassenbuch != null)
				{
					System.Collections.ArrayList fparam;
					fparam = new ArrayList();
					// Report parameters: company name from the Mandant, book id, and flags to
					// print the date and time.
					fparam.Add(new FormularModul.FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
					fparam.Add(new FormularModul.FormParam("KassenbuchID", aktKassenbuch.ID));
					fparam.Add(new FormularModul.FormParam("Druckdatum", true));
					fparam.Add(new FormularModul.FormParam("Druckzeit", true));
					FormularModul.PreviewForm form = new FormularModul.PreviewForm(user, 101, 1, 16, 0, fparam);
					form.Caption = "Kassenbuch Nr. : " + aktKassenbuch.Nummer;
					MdiHelper.AddChild(form, this);
				}
				else
				{
					ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie ein Kassenbuch aus!"), Sprachtools.Translate("Achtung"));
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override void Schnelldrucken()
		{
		}
		protected override void Kopieren()
		{
		}

		/// <summary>
		/// Lets the record recompute its totals, copies income, expenses and end balance into the
		/// mask, then refreshes the list row.
		/// </summary>
		private void Ausrechnen_Kassenbuch()
		{
			if (aktKassenbuch == null) return;
			aktKassenbuch.Ausrechnen_Kassenbuch();
			tbEinnahmen.Value = aktKassenbuch.EinnahmenBetrag;
			tbAusgaben.Value = aktKassenbuch.AusgabenBetrag;
			tbEndbestand.Value = aktKassenbuch.Endbestand;
			UpdateListView();
		}

		/// <summary>
		/// Rewrites the first column of the search list as a running count, e.g. three rows become
		/// "1", "2", "3". It reselects the row whose Tag matched the selection before, or 0 when
		/// nothing was selected.
		/// </summary>
		private void UpdateKassenbuchNummer()
		{
			int index = 0;
			int selectedTag = 0;
			if (ucSuchPanel.KassenbuchListView.SelectedItems.Count > 0)
			{
				selectedTag = (int)ucSuchPanel.KassenbuchListView.SelectedItems[0].Tag;
			}
			foreach (ListViewItem item in ucSuchPanel.KassenbuchListView.Items)
			{
				index++;
				item.SubItems[0].Text = index.ToString();
				if ((int)item.Tag == selectedTag) { item.Selected = true; }
			}
		}

		/// <summary>
		/// The checks run in order and each one stops with its own message: already closed, not all
		/// entries booked, Kassenblätter still open, sessions still open.
		/// </summary>
		private void KassenbuchAbschließen()
		{
			Benutzerverwaltung.User.Current.RolePermissionEx("49", RoleAccess.Delete);
			if (!buAbschliessen.Enabled || aktKassenbuch == null) return;

			if (aktKassenbuch.Abgeschlossen)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Das Kassenbuch ist bereits abgeschlossen!"), Sprachtools.Translate("Achtung"));
				return;
			}
			if (!aktKassenbuch.AlleBelegeVerbucht)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Buchen Sie bitte zuerst alle Kassenbucheinträge."), Sprachtools.Translate("Achtung"));
				return;
			}
			if (!aktKassenbuch.KassenblätterAbgeschlossen)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Schließen Sie bitte zuerst alle Kassenblätter ab."), Sprachtools.Translate("Achtung"));
				return;
			}
			if (!aktKassenbuch.SitzungenAbgeschlossen)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Die Buchungen befinden sich im Stapel.\nBeenden Sie bitte die Sitzung(en)."),
					Sprachtools.Translate("Achtung"));
				return;
			}

			// The AnfangsbestandSoll text of the record is placed in front of the confirmation
			// question.
			DialogResult dr = MessageBox.Show(this, Sprachtools.Translate("{0}Wollen Sie das Kassenbuch abschließen?", aktKassenbuch.AnfangsbestandSoll),
				Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (dr == DialogResult.Yes)
			{
				try
				{
					// The static Abschließen does the closing. Mask, list row and buttons are then
					// refreshed so that the closed status and the disabled edit buttons are shown.
					Kassenbuch.Abschließen(user, aktKassenbuch);
					MaskeLaden(aktKassenbuch);
					UpdateListView();
					UpdateButtons();
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
				}
			}
		}

		/// <summary>
		/// Base class hook: reloads the current record, or shows an empty mask when there is none.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (aktKassenbuch != null)
				MaskeLaden(aktKassenbuch);
			else
				LeereMaskeLaden(tcFormular);
		}
		#endregion

		#region Listview

		/// <summary>
		/// Finds the row by the current book's id. Missing sub-items are added first so that
		/// indexes 0 to 11 exist. All texts come from the mask controls; the amounts are formatted
		/// with "n2".
		/// </summary>
		private void UpdateListView()
		{
			try
			{
				ListViewItem lvItem = ucSuchPanel.KassenbuchListView.FindByTag(aktKassenbuch.ID);
				if (lvItem != null)
				{
					while (lvItem.SubItems.Count < ucSuchPanel.KassenbuchListView.Columns.Count)
					{
						lvItem.SubItems.Add("");
					}
					lvItem.SubItems[0].Text = tbKassenbuch.Text;
					lvItem.SubItems[1].Text = tbKassenbuchBez.Text;
					lvItem.SubItems[2].Text = ucSachkonto.Konto != null ?
						ucSachkonto.Konto.KontoArt.Bezeichnung + ucSachkonto.Konto.KontoNr.ToString() : "";
					lvItem.SubItems[3].Text = tbAnfangsbestand.Value.ToString("n2");
					lvItem.SubItems[4].Text = tbEinnahmen.Value.ToString("n2");
					lvItem.SubItems[5].Text = tbAusgaben.Value.ToString("n2");
					lvItem.SubItems[6].Text = tbEndbestand.Value.ToString("n2");
					lvItem.SubItems[7].Text = cobStatus.Text;
					lvItem.SubItems[8].Text = tbDatumKassenbuchA.Text;
					lvItem.SubItems[9].Text = tbBearbeiterA.Text;
					lvItem.SubItems[10].Text = tbDatumKassenbuchE.Text;
					lvItem.SubItems[11].Text = tbBearbeiterE.Text;

				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Clears the Zugang list and adds one row per Kassenbuchuser that the record returns.
		/// </summary>
		private void UpdateUser()
		{
			if (aktKassenbuch == null) return;
			IList kbuser = aktKassenbuch.GetKBUser();
			lvUser.Empty();
			foreach (Kassenbuchuser user in kbuser)
			{
				AddUserItem(user);
			}
		}

		private void AddUserItem(Kassenbuchuser kbUser)
		{
			inserting = true;
			// The item starts with one empty sub-item per column, so the column indexes of chUser
			// and chRechte can be written directly. The Kassenbuchuser is kept in Tag for
			// deletion.
			ListViewItem item = new ListViewItem(new string[lvUser.Columns.Count]);
			item.Tag = kbUser;
			item.SubItems[chUser.Index].Text = kbUser.KBUser.VollName;
			item.SubItems[chRechte.Index].Text = Kassenbuch.Rechte2String("2A", kbUser.KBUser);
			lvUser.Items.Add(item);
			inserting = false;
		}

		#endregion

		#region Events

		//+++++++++++Event Definitionen++++++++++++++++++++++++
		private void KassenbuchListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Skipped while rows are inserted by code. Cancelling the save prompt for pending
			// changes also stops the selection change from loading another book.
			if (inserting) return;
			if (!Speicherabfrage()) return;
			if (ucSuchPanel.KassenbuchListView.SelectedItems.Count > 0)
			{
				// Edit mode is left only when pageflag is false. The first selected row's Tag
				// holds the book id.
				if (pageflag == false)
					Editiermodus(false);
				KassenbuchAusgewählt((int)ucSuchPanel.KassenbuchListView.SelectedItems[0].Tag);
			}
			else
			{
				KeinKassenbuchAusgewählt();
			}
			UpdateButtons();
		}

		/// <summary>
		/// Activating a row, for example by double-click, starts editing the selected book.
		/// </summary>
		private void KassenbuchListView_ItemActivated(object sender, System.EventArgs e)
		{
			Bearbeiten();
		}

		/// <summary>
		/// Checks the new account only while editing an existing record, and only when an account
		/// was actually chosen.
		/// </summary>
		private void ucSachkonto_AuswahlGeändert(object sender, EventArgs e)
		{
			if (aktKassenbuch == null) return;
			if (!editiermodus) return;
			if (ucSachkonto.Konto == null) return;

			if (!SachKontoPrüfen())
				ucSachkonto.Focus();
		}

		/// <summary>
		/// Accepts only accounts with Funktion Geldkonto. For a new book whose opening balance is
		/// still 0, the balance is taken as the negated current account balance, e.g. a
		/// SaldoAktuell of -250 gives 250. Both failure paths warn, focus the picker and return
		/// false.
		/// </summary>
		private bool SachKontoPrüfen()
		{
			if (ucSachkonto.Konto == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Wählen Sie bitte ein Geldkonto aus!"), Sprachtools.Translate("Achtung"));
				ucSachkonto.Focus();
				return false;
			}

			if (ucSachkonto.Konto.Funktion == KontoFunktion.Geldkonto)
			{
				if (aktKassenbuch.IsNew && tbAnfangsbestand.Value == 0)
				{
					tbAnfangsbestand.Value = -ucSachkonto.Konto.SaldoAktuell;
				}
				return true;
			}

			ZephirEvents.Notification(Sprachtools.Translate("Wählen Sie bitte ein Geldkonto aus!"), Sprachtools.Translate("Achtung"));
			ucSachkonto.Focus();
			return false;
		}

		#endregion

		/// <summary>
		/// The base class handles the standard buttons. Only the Abschließen button is dispatched
		/// here.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			base.OnToolbarButtonClick(e);
			if (e.Button == buAbschliessen) KassenbuchAbschließen();
		}

		private void lvUser_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// the rows are stored at once: outside the edit mode (also for a closed book) only with the right
			if (aktKassenbuch == null || !editiermodus && !PermSet.Edit)
				return;
			// A new book must be saved first. If the user declines or Speichern returns false,
			// nothing is added.
			DialogResult dr;
			if (aktKassenbuch.IsNew)
			{
				dr = MessageBox.Show(Sprachtools.Translate("Um Benutzer für dieses Kassenbuch anlegen zu können muss " +
					"zuerst das Kassenbuch gespeichert werden. Soll dies jetzt getan werden?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo);
				if (dr != DialogResult.Yes || !Speichern()) return;
			}
			Benutzerverwaltung.BenutzerverwaltungsFormular userformular = new Benutzerverwaltung.BenutzerverwaltungsFormular(this.user, true);
			if (userformular.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// Only the first selected user is used. When none was selected, the method
					// returns without changes.
					Benutzerverwaltung.User auser = userformular.SelectedUserIds.Length > 0 ? new Benutzerverwaltung.User(this.user, userformular.SelectedUserIds[0]) : null;
					if (auser == null) return;
					// A user without the required rights only gets a warning; the assignment is
					// still saved and listed.
					if (!aktKassenbuch.IsKBUser(auser))
					{
						MessageBox.Show(Sprachtools.Translate("Der User {0} hat nicht die benötigten Rechte oder Rolle um das Kassenbuch " +
							"später einsehen zu können. Um das zu Ändern geben Sie Ihm zumindest die Rolle Fibu_Kassenbuch in der Benutzerverwaltung.",
							auser.Username),
							Sprachtools.Translate("Achtung"));
					}
					Kassenbuchuser kbauser = new Kassenbuchuser(user, aktKassenbuch, auser);
					kbauser.Save();
					AddUserItem(kbauser);
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex, Sprachtools.Translate("Achtung"));
				}
			}
		}

		/// <summary>
		/// Same edit-mode and permission gate as adding. The confirmation defaults to No. The
		/// Kassenbuchuser in the first selected row's Tag is deleted from storage, and the row from
		/// the event is removed from the list.
		/// </summary>
		private void lvUser_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit)
				return;
			if (lvUser.SelectedItems.Count > 0 && lvUser.SelectedItems[0].Tag != null)
			{
				Kassenbuchuser kbuser = (Kassenbuchuser)lvUser.SelectedItems[0].Tag;
				DialogResult dr = MessageBox.Show(Sprachtools.Translate("Möchten Sie den User {0} wirklich aus dem Kassenbuch {1} ausschließen?",
					kbuser.KBUser.Username, aktKassenbuch.Bezeichnung),
					Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (dr == DialogResult.Yes)
				{
					kbuser.Delete();
					lvUser.Items.Remove(e.Item);
				}
			}
		}

		/// <summary>
		/// Active only in edit mode. Choosing a valid year whose status is Vorläufig shows a hint.
		/// Errors from the status lookup refocus the year list and are shown.
		/// </summary>
		private void cobJahr_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!editiermodus) return;
			try
			{
				int jahrid = cobJahr.GetSelectedValueDBKey();
				if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(jahrid) &&
					FiBuModul.FiBuEinrichtung.GeschaeftsJahr.GetJahrStatus(jahrid) == Jahresabschluss.Vorläufig)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Wenn Sie bereits eine UStVA abgegeben haben müssen Sie eine " +
						"'Berichtigte Anmeldung' nachreichen!"),
						Sprachtools.Translate("Achtung"));
				}
			}
			catch (ApplicationException ex)
			{
				cobJahr.Focus();
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Disposes the designer components container when disposing, then passes the call on to
		/// the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KassenbuchFormular));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabKassenbuch = new System.Windows.Forms.TabPage();
			this.gbZugang = new WindowsControlLibrary.FocusableGroupBox();
			this.lvUser = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chUser = new System.Windows.Forms.ColumnHeader();
			this.chRechte = new System.Windows.Forms.ColumnHeader();
			this.gbKassenbuch = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbMaxBestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbMinBestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laGegenKonto = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobEinnahmeAusgabe = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobJahr = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSachkonto = new FiBuModul.Sachkonto.SachKontoPicker();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbAusgaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEndbestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEinnahmen = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAnfangsbestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKassenbuch = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbKassenbuchZeitA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbDatumKassenbuchA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBearbeiterA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKassenbuchZeitE = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbDatumKassenbuchE = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbKassenbuchBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBearbeiterE = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buAbschliessen = new System.Windows.Forms.ToolBarButton();
			this.error = new System.Windows.Forms.ErrorProvider(this.components);
			this.ucSuchPanel = new WindowsControlLibrary.KassenbuchSuchPanel();
			this.ucGegenkonto = new FiBuModul.KontoPicker();
			this.tcFormular.SuspendLayout();
			this.tabKassenbuch.SuspendLayout();
			this.gbZugang.SuspendLayout();
			this.gbKassenbuch.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(240, 632);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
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
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.buAbschliessen});
			this.toolBar.Size = new System.Drawing.Size(976, 42);
			this.toolBar.TabIndex = 2;
			// 
			// buBearbeiten
			// 
			this.buBearbeiten.ToolTipText = "Bearbeiten der  ausgewählten Kassenbuch";
			// 
			// buDrucken
			// 
			this.buDrucken.ToolTipText = "Ausdrucken des ausgewählten Kassenbuches";
			this.buDrucken.Visible = true;
			// 
			// buHilfe
			// 
			this.buHilfe.ToolTipText = "F1 - Ruft die Hilfe zu diesem Modul auf";
			// 
			// buLöschen
			// 
			this.buLöschen.ToolTipText = "Löschen des ausgewählten Kassenbuchs";
			// 
			// buNeu
			// 
			this.buNeu.ToolTipText = "Erstellen eines neuen Kassenbuchs";
			// 
			// buSpeichern
			// 
			this.buSpeichern.ToolTipText = "Speichern des ausgewählten Kassenbuches";
			// 
			// buVerwerfen
			// 
			this.buVerwerfen.ToolTipText = "Verwerfen aller Änderungen seit dem letzten Speichern";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(344, 632);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(136, 632);
			this.buOK.Size = new System.Drawing.Size(96, 25);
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
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tcFormular.ControlGuid = new System.Guid("f3f7792c-3ca6-4e6e-9190-371bffa6229e");
			this.tcFormular.Controls.Add(this.tabKassenbuch);
			this.tcFormular.Location = new System.Drawing.Point(424, 48);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(552, 610);
			this.tcFormular.TabIndex = 1;
			// 
			// tabKassenbuch
			// 
			this.tabKassenbuch.Controls.Add(this.gbZugang);
			this.tabKassenbuch.Controls.Add(this.gbKassenbuch);
			this.tabKassenbuch.Location = new System.Drawing.Point(4, 24);
			this.tabKassenbuch.Name = "tabKassenbuch";
			this.tabKassenbuch.Size = new System.Drawing.Size(544, 582);
			this.tabKassenbuch.TabIndex = 1;
			this.tabKassenbuch.Text = "Kassenbuch";
			// 
			// gbZugang
			// 
			this.gbZugang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gbZugang.Controls.Add(this.lvUser);
			this.gbZugang.ForeColor = System.Drawing.Color.Black;
			this.gbZugang.Location = new System.Drawing.Point(0, 312);
			this.gbZugang.Name = "gbZugang";
			this.gbZugang.Size = new System.Drawing.Size(544, 262);
			this.gbZugang.TabIndex = 1;
			this.gbZugang.TabStop = false;
			this.gbZugang.Text = "Zugang";
			// 
			// lvUser
			// 
			this.lvUser.AllowColumnReorder = true;
			this.lvUser.BackColor = System.Drawing.SystemColors.Window;
			this.lvUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.chUser,
																					 this.chRechte});
			this.lvUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvUser.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvUser.FullRowSelect = true;
			this.lvUser.GridLines = true;
			this.lvUser.HideSelection = false;
			this.lvUser.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.lvUser.Location = new System.Drawing.Point(3, 17);
			this.lvUser.Name = "lvUser";
			this.lvUser.Protected = false;
			this.lvUser.Size = new System.Drawing.Size(538, 242);
			this.lvUser.TabIndex = 0;
			this.lvUser.UseCompatibleStateImageBehavior = false;
			this.lvUser.View = System.Windows.Forms.View.Details;
			this.lvUser.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvUser_ItemLöschen);
			this.lvUser.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvUser_ItemHinzufügen);
			// 
			// chUser
			// 
			this.chUser.Text = "User";
			this.chUser.Width = 374;
			// 
			// chRechte
			// 
			this.chRechte.Text = "Rechte";
			this.chRechte.Width = 153;
			// 
			// gbKassenbuch
			// 
			this.gbKassenbuch.Controls.Add(this.groupBox1);
			this.gbKassenbuch.Controls.Add(this.tbMaxBestand);
			this.gbKassenbuch.Controls.Add(this.tbMinBestand);
			this.gbKassenbuch.Controls.Add(this.ucGegenkonto);
			this.gbKassenbuch.Controls.Add(this.laGegenKonto);
			this.gbKassenbuch.Controls.Add(this.cobEinnahmeAusgabe);
			this.gbKassenbuch.Controls.Add(this.label18);
			this.gbKassenbuch.Controls.Add(this.cobJahr);
			this.gbKassenbuch.Controls.Add(this.label13);
			this.gbKassenbuch.Controls.Add(this.ucSachkonto);
			this.gbKassenbuch.Controls.Add(this.label2);
			this.gbKassenbuch.Controls.Add(this.cobStatus);
			this.gbKassenbuch.Controls.Add(this.label10);
			this.gbKassenbuch.Controls.Add(this.tbAusgaben);
			this.gbKassenbuch.Controls.Add(this.label12);
			this.gbKassenbuch.Controls.Add(this.tbEndbestand);
			this.gbKassenbuch.Controls.Add(this.label1);
			this.gbKassenbuch.Controls.Add(this.tbEinnahmen);
			this.gbKassenbuch.Controls.Add(this.tbAnfangsbestand);
			this.gbKassenbuch.Controls.Add(this.label11);
			this.gbKassenbuch.Controls.Add(this.label6);
			this.gbKassenbuch.Controls.Add(this.tbKassenbuch);
			this.gbKassenbuch.Controls.Add(this.tbKassenbuchZeitA);
			this.gbKassenbuch.Controls.Add(this.tbDatumKassenbuchA);
			this.gbKassenbuch.Controls.Add(this.label4);
			this.gbKassenbuch.Controls.Add(this.tbBearbeiterA);
			this.gbKassenbuch.Controls.Add(this.label5);
			this.gbKassenbuch.Controls.Add(this.tbKassenbuchZeitE);
			this.gbKassenbuch.Controls.Add(this.tbDatumKassenbuchE);
			this.gbKassenbuch.Controls.Add(this.tbKassenbuchBez);
			this.gbKassenbuch.Controls.Add(this.label8);
			this.gbKassenbuch.Controls.Add(this.tbBearbeiterE);
			this.gbKassenbuch.Controls.Add(this.label3);
			this.gbKassenbuch.Controls.Add(this.label14);
			this.gbKassenbuch.Controls.Add(this.label7);
			this.gbKassenbuch.Controls.Add(this.label9);
			this.gbKassenbuch.Controls.Add(this.label30);
			this.gbKassenbuch.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbKassenbuch.Location = new System.Drawing.Point(0, 0);
			this.gbKassenbuch.Name = "gbKassenbuch";
			this.gbKassenbuch.Size = new System.Drawing.Size(544, 312);
			this.gbKassenbuch.TabIndex = 0;
			this.gbKassenbuch.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Location = new System.Drawing.Point(8, 172);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(528, 8);
			this.groupBox1.TabIndex = 57;
			this.groupBox1.TabStop = false;
			// 
			// tbMaxBestand
			// 
			this.tbMaxBestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbMaxBestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMaxBestand.Location = new System.Drawing.Point(316, 112);
			this.tbMaxBestand.MaxValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.tbMaxBestand.MinValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
			this.tbMaxBestand.Name = "tbMaxBestand";
			this.tbMaxBestand.Size = new System.Drawing.Size(120, 21);
			this.tbMaxBestand.TabIndex = 7;
			this.tbMaxBestand.Value = new decimal(new int[] {
																0,
																0,
																0,
																131072});
			// 
			// tbMinBestand
			// 
			this.tbMinBestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbMinBestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMinBestand.Location = new System.Drawing.Point(104, 112);
			this.tbMinBestand.MaxValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.tbMinBestand.MinValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
			this.tbMinBestand.Name = "tbMinBestand";
			this.tbMinBestand.Size = new System.Drawing.Size(120, 21);
			this.tbMinBestand.TabIndex = 6;
			this.tbMinBestand.Value = new decimal(new int[] {
																0,
																0,
																0,
																131072});
			// 
			// laGegenKonto
			// 
			this.laGegenKonto.Location = new System.Drawing.Point(8, 80);
			this.laGegenKonto.Name = "laGegenKonto";
			this.laGegenKonto.Size = new System.Drawing.Size(88, 21);
			this.laGegenKonto.TabIndex = 52;
			this.laGegenKonto.Text = "Gegenkonto";
			this.laGegenKonto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobEinnahmeAusgabe
			// 
			this.cobEinnahmeAusgabe.BackColor = System.Drawing.SystemColors.Window;
			this.cobEinnahmeAusgabe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobEinnahmeAusgabe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobEinnahmeAusgabe.Location = new System.Drawing.Point(316, 80);
			this.cobEinnahmeAusgabe.Name = "cobEinnahmeAusgabe";
			this.cobEinnahmeAusgabe.Size = new System.Drawing.Size(216, 23);
			this.cobEinnahmeAusgabe.Sorted = true;
			this.cobEinnahmeAusgabe.TabIndex = 5;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(232, 80);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(64, 21);
			this.label18.TabIndex = 46;
			this.label18.Text = "Typ";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobJahr
			// 
			this.cobJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobJahr.IsReadOnly = false;
			this.cobJahr.Location = new System.Drawing.Point(316, 48);
			this.cobJahr.Name = "cobJahr";
			this.cobJahr.Size = new System.Drawing.Size(216, 23);
			this.cobJahr.Sorted = true;
			this.cobJahr.TabIndex = 3;
			this.cobJahr.SelectedIndexChanged += new System.EventHandler(this.cobJahr_SelectedIndexChanged);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(232, 48);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(84, 21);
			this.label13.TabIndex = 28;
			this.label13.Text = "Jahr";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSachkonto
			// 
			this.ucSachkonto.Location = new System.Drawing.Point(104, 48);
			this.ucSachkonto.Name = "ucSachkonto";
			this.ucSachkonto.Size = new System.Drawing.Size(89, 21);
			this.ucSachkonto.TabIndex = 2;
			this.ucSachkonto.TextBoxVisible = false;
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(232, 216);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 21);
			this.label2.TabIndex = 6;
			this.label2.Text = "Status";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobStatus
			// 
			this.cobStatus.BackColor = System.Drawing.SystemColors.Window;
			this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.cobStatus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobStatus.ItemHeight = 15;
			this.cobStatus.Items.AddRange(new object[] {
														   "Gebucht",
														   "Abgeschlossen"});
			this.cobStatus.Location = new System.Drawing.Point(316, 216);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cobStatus.Size = new System.Drawing.Size(120, 23);
			this.cobStatus.TabIndex = 12;
			// 
			// label10
			// 
			this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label10.Location = new System.Drawing.Point(232, 184);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 21);
			this.label10.TabIndex = 14;
			this.label10.Text = "Ausgaben";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAusgaben
			// 
			this.tbAusgaben.BackColor = System.Drawing.SystemColors.Window;
			this.tbAusgaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAusgaben.Location = new System.Drawing.Point(316, 184);
			this.tbAusgaben.MaxValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 65536});
			this.tbAusgaben.MinValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 -2147418112});
			this.tbAusgaben.Name = "tbAusgaben";
			this.tbAusgaben.Size = new System.Drawing.Size(120, 21);
			this.tbAusgaben.TabIndex = 10;
			this.tbAusgaben.Value = new decimal(new int[] {
															  0,
															  0,
															  0,
															  131072});
			// 
			// label12
			// 
			this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label12.Location = new System.Drawing.Point(8, 216);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(88, 21);
			this.label12.TabIndex = 10;
			this.label12.Text = "akt. Bestand";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEndbestand
			// 
			this.tbEndbestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbEndbestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEndbestand.Location = new System.Drawing.Point(104, 216);
			this.tbEndbestand.MaxValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.tbEndbestand.MinValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
			this.tbEndbestand.Name = "tbEndbestand";
			this.tbEndbestand.Size = new System.Drawing.Size(120, 21);
			this.tbEndbestand.TabIndex = 11;
			this.tbEndbestand.Value = new decimal(new int[] {
																0,
																0,
																0,
																131072});
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(8, 184);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 21);
			this.label1.TabIndex = 12;
			this.label1.Text = "Einnahmen";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEinnahmen
			// 
			this.tbEinnahmen.BackColor = System.Drawing.SystemColors.Window;
			this.tbEinnahmen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEinnahmen.Location = new System.Drawing.Point(104, 184);
			this.tbEinnahmen.MaxValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  65536});
			this.tbEinnahmen.MinValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  -2147418112});
			this.tbEinnahmen.Name = "tbEinnahmen";
			this.tbEinnahmen.Size = new System.Drawing.Size(120, 21);
			this.tbEinnahmen.TabIndex = 9;
			this.tbEinnahmen.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   131072});
			// 
			// tbAnfangsbestand
			// 
			this.tbAnfangsbestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnfangsbestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnfangsbestand.Location = new System.Drawing.Point(104, 144);
			this.tbAnfangsbestand.MaxValue = new decimal(new int[] {
																	   1316134902,
																	   2328,
																	   0,
																	   65536});
			this.tbAnfangsbestand.MinValue = new decimal(new int[] {
																	   1316134902,
																	   2328,
																	   0,
																	   -2147418112});
			this.tbAnfangsbestand.Name = "tbAnfangsbestand";
			this.tbAnfangsbestand.Size = new System.Drawing.Size(120, 21);
			this.tbAnfangsbestand.TabIndex = 8;
			this.tbAnfangsbestand.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 48);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(84, 21);
			this.label11.TabIndex = 4;
			this.label11.Text = "Sachkonto";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(232, 280);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 21);
			this.label6.TabIndex = 24;
			this.label6.Text = "Bearbeiter";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKassenbuch
			// 
			this.tbKassenbuch.BackColor = System.Drawing.SystemColors.Window;
			this.tbKassenbuch.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassenbuch.Location = new System.Drawing.Point(104, 16);
			this.tbKassenbuch.MaxLength = 11;
			this.tbKassenbuch.Name = "tbKassenbuch";
			this.tbKassenbuch.Size = new System.Drawing.Size(120, 21);
			this.tbKassenbuch.TabIndex = 0;
			// 
			// tbKassenbuchZeitA
			// 
			this.tbKassenbuchZeitA.BackColor = System.Drawing.SystemColors.Window;
			this.tbKassenbuchZeitA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassenbuchZeitA.Location = new System.Drawing.Point(176, 248);
			this.tbKassenbuchZeitA.Name = "tbKassenbuchZeitA";
			this.tbKassenbuchZeitA.Size = new System.Drawing.Size(48, 21);
			this.tbKassenbuchZeitA.TabIndex = 14;
			// 
			// tbDatumKassenbuchA
			// 
			this.tbDatumKassenbuchA.BackColor = System.Drawing.SystemColors.Window;
			this.tbDatumKassenbuchA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatumKassenbuchA.Location = new System.Drawing.Point(104, 248);
			this.tbDatumKassenbuchA.Name = "tbDatumKassenbuchA";
			this.tbDatumKassenbuchA.Size = new System.Drawing.Size(77, 21);
			this.tbDatumKassenbuchA.TabIndex = 13;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(232, 248);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 21);
			this.label4.TabIndex = 19;
			this.label4.Text = "Bearbeiter";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBearbeiterA
			// 
			this.tbBearbeiterA.BackColor = System.Drawing.SystemColors.Window;
			this.tbBearbeiterA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiterA.Location = new System.Drawing.Point(316, 248);
			this.tbBearbeiterA.Name = "tbBearbeiterA";
			this.tbBearbeiterA.Size = new System.Drawing.Size(216, 21);
			this.tbBearbeiterA.TabIndex = 15;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 248);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(84, 21);
			this.label5.TabIndex = 16;
			this.label5.Text = "Geöffnet am";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKassenbuchZeitE
			// 
			this.tbKassenbuchZeitE.BackColor = System.Drawing.SystemColors.Window;
			this.tbKassenbuchZeitE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassenbuchZeitE.Location = new System.Drawing.Point(176, 280);
			this.tbKassenbuchZeitE.Name = "tbKassenbuchZeitE";
			this.tbKassenbuchZeitE.Size = new System.Drawing.Size(48, 21);
			this.tbKassenbuchZeitE.TabIndex = 17;
			// 
			// tbDatumKassenbuchE
			// 
			this.tbDatumKassenbuchE.BackColor = System.Drawing.SystemColors.Window;
			this.tbDatumKassenbuchE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatumKassenbuchE.Location = new System.Drawing.Point(104, 280);
			this.tbDatumKassenbuchE.Name = "tbDatumKassenbuchE";
			this.tbDatumKassenbuchE.Size = new System.Drawing.Size(77, 21);
			this.tbDatumKassenbuchE.TabIndex = 16;
			// 
			// tbKassenbuchBez
			// 
			this.tbKassenbuchBez.BackColor = System.Drawing.SystemColors.Window;
			this.tbKassenbuchBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassenbuchBez.Location = new System.Drawing.Point(316, 16);
			this.tbKassenbuchBez.Name = "tbKassenbuchBez";
			this.tbKassenbuchBez.Size = new System.Drawing.Size(216, 21);
			this.tbKassenbuchBez.TabIndex = 1;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(84, 21);
			this.label8.TabIndex = 0;
			this.label8.Text = "Nummer";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBearbeiterE
			// 
			this.tbBearbeiterE.BackColor = System.Drawing.SystemColors.Window;
			this.tbBearbeiterE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiterE.Location = new System.Drawing.Point(316, 280);
			this.tbBearbeiterE.Name = "tbBearbeiterE";
			this.tbBearbeiterE.Size = new System.Drawing.Size(216, 21);
			this.tbBearbeiterE.TabIndex = 18;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 280);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 21);
			this.label3.TabIndex = 21;
			this.label3.Text = "Beendet am";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label14.Location = new System.Drawing.Point(232, 112);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(84, 21);
			this.label14.TabIndex = 56;
			this.label14.Text = "max. Bestand";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label7.Location = new System.Drawing.Point(8, 112);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(96, 21);
			this.label7.TabIndex = 54;
			this.label7.Text = "min. Bestand";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label9.Location = new System.Drawing.Point(8, 144);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(99, 21);
			this.label9.TabIndex = 8;
			this.label9.Text = "Anfangsbestand";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(232, 16);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(80, 21);
			this.label30.TabIndex = 2;
			this.label30.Text = "Bezeichnung";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buAbschliessen
			// 
			this.buAbschliessen.ImageIndex = 13;
			this.buAbschliessen.Name = "buAbschliessen";
			this.buAbschliessen.Text = "Abschließen";
			this.buAbschliessen.ToolTipText = "Abschließen des Kassenbuches - F12";
			// 
			// error
			// 
			this.error.ContainerControl = this;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(416, 576);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 0;
			// 
			// ucGegenkonto
			// 
			this.ucGegenkonto.BezeichnungVisible = false;
			this.ucGegenkonto.Konto = null;
			this.ucGegenkonto.Location = new System.Drawing.Point(104, 80);
			this.ucGegenkonto.Name = "ucGegenkonto";
			this.ucGegenkonto.ShowComboBox = false;
			this.ucGegenkonto.Sichtbar = true;
			this.ucGegenkonto.Size = new System.Drawing.Size(89, 21);
			this.ucGegenkonto.TabIndex = 4;
			this.ucGegenkonto.user = null;
			// 
			// KassenbuchFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(976, 662);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "KassenbuchFormular";
			this.Text = "Kassenbücher";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabKassenbuch.ResumeLayout(false);
			this.gbZugang.ResumeLayout(false);
			this.gbKassenbuch.ResumeLayout(false);
			this.gbKassenbuch.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
