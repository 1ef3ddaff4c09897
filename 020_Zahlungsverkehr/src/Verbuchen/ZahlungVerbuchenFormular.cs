/*
 * Lets the user review payments from a search panel and post, delete, print or re-rate them. The
 * panel has lists of open and posted payments and of their positions. Selecting rows fires
 * handlers that set the shared state aktZahlung and aktPosition. MaskenLaden fills the detail mask
 * from that state, and UpdateButtons enables toolbar actions from it. Speichern posts the selected
 * open payments through a dialog, Löschen deletes them, Drucken opens protocol previews, and
 * KursAktualisieren changes exchange rates. The constructor must run InitializeComponent before
 * touching any panel, and it wires the list handlers only after the blank start state is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;
using static FormularModul.Formular;
using FormularModul;
using FiBuModul.Base;
using ReWeModul.Buchung.Data;
using Stammdaten;
using WaWi;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using CallaTia;

namespace Zahlungsverkehr.Verbuchen
{
	/// <summary>
	/// Form for posting payments. Toolbar items, edit mode, isLoading, pageflag and the save prompt
	/// Speicherabfrage come from the base form.
	/// </summary>
	public class ZahlungVerbuchenFormular : ZephirBaseForm3
	{
		#region private Variablen
		
		/// <summary>
		/// The payment the mask and buttons refer to, or null when none is selected. Loops over
		/// several selected rows overwrite it, so afterwards it holds the last row's payment.
		/// </summary>
		private Zahlung aktZahlung= null;
		/// <summary>
		/// The position shown in gbPosition. The position list handlers set it and
		/// KeinePositionAusgewählt clears it.
		/// </summary>
		private Zahlungsposition aktPosition = null;
		
		#endregion

		#region Designervariablen

		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		private Zahlungsverkehr.ZahlungSuchPanel ucSuchPanel;
		private WindowsControlLibrary.BaseControls.ZephirLabel label15;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		private System.Windows.Forms.TabPage tabZahlung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label25;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbVZ4;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbVZ3;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbVZ2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbVZ1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobZahlungsart;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private Verbuchen.OPZahlungSuchPanel opSuchPanel;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbFirmaBetrag;
		private ZephirTextBox tbZahlungNr;
		private ZephirDatePicker dateErstellt;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamtbetrag;
		private ZephirTextBox tbBearbeiter;
		private ZephirTextBox tbFirma1;
		private GroupBox gbPosition;
		private GroupBox gbZahlung;
		private GroupBox gbSepa;
		private ZephirDatePicker dateFällig;
		private ZephirLabel label12;
		private ZephirTextBox tbDateiname;
		private ZephirLabel label18;
		private ZephirLabel label9;
		private ZephirLabel laWährung;
		private ZephirLabel laWährung1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKurs;
		private ImageList imageList2;
		private ToolStripButton tsKurs;
		private ZephirLabel lIBANPosition;
        private ZephirTextBox tbSWIFTPosition;
        private ZephirLabel lSWIFTPosition;
        private ZephirTextBox tbIBANPosition;
        private ZephirLabel lIBANMandant;
        private ZephirTextBox tbSWIFTMandant;
        private ZephirLabel lSWIFTMandant;
        private ZephirTextBox tbIBANMandant;
        #endregion

		#region Konstruktor

		/// <summary>
		/// Chains to the main constructor with Suche set to false.
		/// </summary>
		public ZahlungVerbuchenFormular(User User) : this (User, false)
		{
		}
		/// <summary>
		/// When User is null, only the designer controls are built and no panel, handler or toolbar
		/// setup happens.
		/// </summary>
		public ZahlungVerbuchenFormular(User User, bool Suche) : base (User, LizenzTyp.ZahlungsverkehrVerbuchung, "25")
		{
			InitializeComponent();

			if (User == null)
				return;

			ActiveControl = ucSuchPanel;
			
			InitZephirBaseClass(ucSuchPanel, this.tcFormular, Suche);
			WindowState = FormWindowState.Maximized;

			// Setup runs only when a global current user exists, although the values below are
			// read from the form's own user field.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
			{
				// Both currency labels show the client currency code WKZ, falling back to Kurzbez
				// when WKZ is empty. MaskenLaden later replaces them with the payment's currency.
				laWährung.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
				laWährung1.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
				
				ucSuchPanel.User = user;
				opSuchPanel.User = user;

				cobZahlungsart.Items.AddRange(ZahlungsArt.GetValues());
				
				// Every tab page gets change tracking and starts read-only.
				foreach (TabPage t in tcFormular.TabPages)
				{
					ChangedHandlerInstallieren(t);
					SetEditable(t, false);
				}

				LoadDefaultButtons();

				// Starts from an empty mask with all actions disabled before any list handler is
				// attached.
				KeineZahlungAusgewählt();
				
				// The handlers are attached before SucheBeginnen, so selection changes after the
				// first search reach this form.
				ucSuchPanel.ZahlungListView.SelectedIndexChanged += ZahlungListView_SelectedIndexChanged;
				ucSuchPanel.PositionListView.SelectedIndexChanged += PositionListView_SelectedIndexChanged;
				ucSuchPanel.VerbZahlungListView.SelectedIndexChanged += VerbZahlungListView_SelectedIndexChanged;
				ucSuchPanel.VerbPositionListView.SelectedIndexChanged += VerbPositionListView_SelectedIndexChanged;
				
				ucSuchPanel.SuchfeldFokussieren();

				ucSuchPanel.SucheBeginnen();
			}
		}
		
		#endregion

		#region IZephirForm Implementierung

		/// <summary>
		/// Base-class logic sees the current payment here, and sees null when nothing is selected.
		/// </summary>
		protected override IDatensatz Datensatz => aktZahlung;
		protected override void Bearbeiten()
		{
		}

		/// <summary>
		/// Opens one preview window per selected row in both the open and the posted payment list.
		/// Each preview is filtered by currency code, payment ID and payment type ID and captioned
		/// with the payment number. As a side effect aktZahlung ends up as the last printed
		/// payment.
		/// </summary>
		protected override void Drucken()
		{
			foreach(ListViewItem lvi in ucSuchPanel.ZahlungListView.SelectedItems)
			{
				aktZahlung = new Zahlung(user, (int) lvi.Tag);

				System.Collections.ArrayList FilterListe = new System.Collections.ArrayList(2);
				FilterListe.Add(new FormParam("Währung", aktZahlung.Währung.WKZ != "" ? aktZahlung.Währung.WKZ : aktZahlung.Währung.Kurzbez));
				FilterListe.Add(new FormParam("Zahlung", aktZahlung.ID));
				FilterListe.Add(new FormParam("Zahlungsart", aktZahlung.ZahlungsArt.ID));

				MdiHelper.AddChild(new PreviewForm(user, ModulNummer.Zahlungsverkehr, Maske.AnsprechpartnerFormular, SubMaske.Detail, 0, null, -1, FilterListe) { Caption = Sprachtools.Translate("Zahlungsverkehr / Protokoll:") + aktZahlung.Nummer.Nummer }, this);
			}
			foreach(ListViewItem lvi in ucSuchPanel.VerbZahlungListView.SelectedItems)
			{
				aktZahlung = new Zahlung(user, (int) lvi.Tag);

				System.Collections.ArrayList FilterListe = new System.Collections.ArrayList(2);
				FilterListe.Add(new FormParam("Währung", aktZahlung.Währung.WKZ != "" ? aktZahlung.Währung.WKZ : aktZahlung.Währung.Kurzbez));
				FilterListe.Add(new FormParam("Zahlung", aktZahlung.ID));
				FilterListe.Add(new FormParam("Zahlungsart", aktZahlung.ZahlungsArt.ID));

				MdiHelper.AddChild(new PreviewForm(user, ModulNummer.Zahlungsverkehr, Maske.AnsprechpartnerFormular, SubMaske.Detail, 0, null, -1, FilterListe) { Caption = Sprachtools.Translate("Zahlungsverkehr / Protokoll:") + aktZahlung.Nummer.Nummer }, this);
			}
		}

		/// <summary>
		/// Clears only the position part of the mask and the open-items panel. The payment header
		/// stays loaded.
		/// </summary>
		private void KeinePositionAusgewählt()
		{
			LeereMaskeLaden(gbPosition);
			LeereMaskeLaden(opSuchPanel);

			Editiermodus(false);
			aktPosition = null;

			UpdateButtons();
		}
		/// <summary>
		/// Clears the position list and the whole tab control, then disables the actions through
		/// UpdateButtons.
		/// </summary>
		private void KeineZahlungAusgewählt()
		{
			ucSuchPanel.PositionListView.Items.Clear();
			LeereMaskeLaden(this.tcFormular);

			Editiermodus(false);
			aktZahlung = null;
			UpdateButtons();
		}
		protected override void Kopieren()
		{
		}
		/// <summary>
		/// Replaces the base toolbar with a fixed item set, rate button first. The save button is
		/// relabelled "Buchen", so saving on this form means posting.
		/// </summary>
		private void LoadDefaultButtons()
		{
			toolStripBase.Items.Clear();			
			toolStripBase.Items.AddRange(new ToolStripItem[] {this.tsKurs, tsSpeichern, tsLöschen, tsDrucken, tsHilfe, tsBeenden});
			tsSpeichern.Text = Sprachtools.Translate("Buchen");
		}
		
		/// <summary>
		/// Has two paths. If an open item is selected in opSuchPanel, only that item's Zahlungskurs
		/// changes. Otherwise the payment's Kurs changes and can be copied to each of its open
		/// items. ApplicationExceptions are shown as notifications instead of propagating.
		/// </summary>
		private void KursAktualisieren()
		{
			if (aktZahlung == null)
				return;
			
			if (opSuchPanel.OPListView.SelectedItems.Count > 0)
			{
				try
				{
					// The Tag of an open-items row carries the open item's ID. Only the first
					// selected row is used.
					BuchungModul.OffenePosten aktOffenePosten = new BuchungModul.OffenePosten(User.Current, (int)opSuchPanel.OPListView.SelectedItems[0].Tag);

					aktOffenePosten.QueryEditmode();
					try
					{
					using (var dlg = new KursDialog(aktOffenePosten.Kurs))
					{
						if (dlg.ShowDialog(this) == DialogResult.OK)
						{
							aktOffenePosten.Zahlungskurs = dlg.Kurs;
									
							aktOffenePosten.Save();

							opSuchPanel.SucheBeginnen();
						}
								
					}
					}
					finally
					{
						// Edit mode is left whether the dialog was confirmed or cancelled, and
						// also when Save throws.
						aktOffenePosten.LeaveEditmode();
					}
				}
				catch (System.ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
				}
			}
			else
			{
				try
				{
					aktZahlung.QueryEditmode();

					using (var dlg = new KursDialog(aktZahlung.Kurs))
					{
						if (dlg.ShowDialog(this) == DialogResult.OK)
						{
							aktZahlung.Kurs = dlg.Kurs;
									
							aktZahlung.Save();
							aktZahlung.LeaveEditmode();

							// The question comes only after the payment itself is saved. Answering
							// No leaves every open item's Zahlungskurs unchanged.
							if (MessageBox.Show(this, Sprachtools.Translate("Sollen die Änderungen für jeden offenen Posten der Zahlung übernommen werden?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
								foreach (BuchungModul.OffenePosten op in aktZahlung.OPListe)
								{
									// Each open item gets its own edit mode, released in finally
									// even if Save throws. An exception ends the loop, so later
									// items keep their old rate.
									op.QueryEditmode();
									try
									{
										op.Zahlungskurs = aktZahlung.Kurs;
										op.Save();
									}
									finally
									{
										op.LeaveEditmode();
									}
								}

								opSuchPanel.SucheBeginnen();
							}

							// Reloads the mask so tbKurs shows the new rate.
							MaskenLaden();
						}
					}
				}
				catch (System.ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
				}
				finally
				{
					// Releases the payment's edit mode on every exit from this branch, including a
					// cancelled dialog.
					aktZahlung.LeaveEditmode();
				}
			}
		}
		/// <summary>
		/// Does nothing while the delete button is disabled. The confirmation text is singular for
		/// one selected row and plural otherwise, and No is the default button.
		/// </summary>
		protected override void Löschen()
		{
			if (!tsLöschen.Enabled) return;

			DialogResult res;
			if (ucSuchPanel.ZahlungListView.SelectedItems.Count == 1)
				res = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Zahlung wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			else
				res = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Zahlungen wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

			try
			{
				if (res == DialogResult.Yes)
				{
					foreach (ListViewItem lvi in ucSuchPanel.ZahlungListView.SelectedItems)
					{
						// Each row's payment is loaded fresh from the ID in its Tag before it is
						// deleted.
						aktZahlung = new Zahlung(user, (int) lvi.Tag);
						aktZahlung.QueryEditmode();
						aktZahlung.Delete();
						// A row is removed from the list only when Delete really marked the
						// payment as deleted. Otherwise the row stays and its edit mode is
						// released right away.
						if (aktZahlung.Deleted)
						{
							aktZahlung.LeaveEditmode();
							ucSuchPanel.PositionListView.Items.Clear();
							ucSuchPanel.ZahlungListView.DeleteItem(aktZahlung.ID);
						}
						else
							aktZahlung.LeaveEditmode();
					}
				}
				// Clears the detail mask once the open list is empty. This check also runs when
				// the user answered No.
				if (ucSuchPanel.ZahlungListView.Items.Count == 0)
				{
					LeereMaskeLaden(this.tcFormular);
				}
			}
			catch (System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
			finally
			{
				// The null-conditional call covers the case where no payment was ever loaded.
				aktZahlung?.LeaveEditmode();
			}
		}
		/// <summary>
		/// With exactly one row selected in either list, fills the header from aktZahlung and lists
		/// its positions. Otherwise it clears the mask and sums GesamtBetrag over the rows selected
		/// in the open list, adding each payment's positions. Selecting payments of 100.00 and
		/// 250.50 shows 350.50. isLoading stays true while the fields are set.
		/// </summary>
		protected override void MaskenLaden()
		{
			isLoading = true;

			try
			{
				if (ucSuchPanel.ZahlungListView.SelectedItems.Count == 1 || ucSuchPanel.VerbZahlungListView.SelectedItems.Count == 1)
				{
					// Loads the payment's processor by BearbeiterID and shows it as first name, a
					// space and last name.
					User Bearbeiter = new User(user, aktZahlung.BearbeiterID);

					this.tbBearbeiter.Text = Sprachtools.Translate("{0} {1}", Bearbeiter.Vorname, Bearbeiter.Nachname);

					tbIBANMandant.Text = aktZahlung.IBAN;
					tbSWIFTMandant.Text = aktZahlung.SWIFT;
					tbDateiname.Text = aktZahlung.Dateiname;
					tbGesamtbetrag.Value = aktZahlung.GesamtBetrag;
					cobZahlungsart.SelectedItem = aktZahlung.ZahlungsArt;
					dateErstellt.ZephirValue = aktZahlung.DatumErstellt;
					dateFällig.ZephirValue = aktZahlung.DatumFällig;
					tbZahlungNr.Text = aktZahlung.Nummer.Nummer;
					this.tbKurs.Value = aktZahlung.Kurs;
					laWährung.Text = aktZahlung.Währung.WKZ != "" ? aktZahlung.Währung.WKZ : aktZahlung.Währung.Kurzbez;
					laWährung1.Text = aktZahlung.Währung.WKZ != "" ? aktZahlung.Währung.WKZ : aktZahlung.Währung.Kurzbez;

					// alle Positionen einer Zahlung
					ucSuchPanel.FillZahlungPositionListView(aktZahlung.ID);
				}
				else
				{
					decimal gesamt = 0;
					
					LeereMaskeLaden(this.tcFormular);
					foreach (ListViewItem lvi in ucSuchPanel.ZahlungListView.SelectedItems)
					{
						aktZahlung = new Zahlung(user, (int) lvi.Tag);
						gesamt += aktZahlung.GesamtBetrag;
						ucSuchPanel.FillZahlungPositionListView(aktZahlung.ID);
					}

					tbGesamtbetrag.Value = gesamt;
				}
			}
			catch (System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}

			isLoading = false;
		}
		/// <summary>
		/// The fields are read from the aktPosition field; both callers pass that same object.
		/// </summary>
		protected void MaskenLaden(Zahlungsposition AktPosition)
		{
			isLoading = true;

			try
			{
				// Joins Firmenname with Firmenname2 and Firmenname3, adding a space before each
				// part only when it is non-empty. So "A", "" and "C" give "A C".
				this.tbFirma1.Text = aktPosition.Firmenname + (String.IsNullOrEmpty(aktPosition.Firmenname2) ? "" : " " + aktPosition.Firmenname2) + (String.IsNullOrEmpty(aktPosition.Firmenname3) ? "" : " " + aktPosition.Firmenname3);
				tbFirmaBetrag.Value = aktPosition.Betrag;
				this.tbIBANPosition.Text = aktPosition.IBAN;
				this.tbSWIFTPosition.Text = aktPosition.SWIFT;
				this.tbVZ1.Text = aktPosition.VZweck1;
				this.tbVZ2.Text = aktPosition.VZweck2;
				this.tbVZ3.Text = aktPosition.VZweck3;
				this.tbVZ4.Text = aktPosition.VZweck4;
				// Hands the position ID to opSuchPanel.
				opSuchPanel.PositionID = aktPosition.ID;
			}
			catch (System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}

			isLoading = false;
		}
		protected override void Neu()
		{
		}
		protected override void Schnelldrucken()
		{
		}

		/// <summary>
		/// Returns false while the button is disabled or no payment is current. The dialog opens
		/// preset with the current payment's due date and number. On OK, each row selected in the
		/// open list is posted with the dialog's session, collective account, document date,
		/// document number and text. Cancel only focuses the list and still returns true.
		/// </summary>
		protected override bool Speichern()
		{
			if (!tsSpeichern.Enabled || aktZahlung == null)
				return false;

			try
			{
				using (ZahlungVerbuchenVerwaltung Verwaltung = new ZahlungVerbuchenVerwaltung(user, aktZahlung.DatumFällig.Date, aktZahlung.Nummer.Nummer))
				{
					if (Verwaltung.ShowDialog(this) == DialogResult.OK)
					{
						// Rejects a missing session, an inactive session, or a session whose
						// current period is locked. The exception is caught below and shown as a
						// warning.
						if (Verwaltung.Sitzung==null || Verwaltung.Sitzung != null && (!Verwaltung.Sitzung.Aktiv || Verwaltung.Sitzung.AktPeriode.Gesperrt))
							throw new ApplicationException(Sprachtools.Translate("Die Sitzung oder die Buchungsperiode nicht zulässig"));

						//Verbuchen
						foreach (ListViewItem lvi in ucSuchPanel.ZahlungListView.SelectedItems)
						{
							aktZahlung = new Zahlung(user, (int) lvi.Tag);
							aktZahlung.QueryEditmode();
							aktZahlung.Verbuchen(Verwaltung.Sitzung, Verwaltung.SammelKonto, Verwaltung.Belegdatum, Verwaltung.BelegNr, Verwaltung.BuchText);
							aktZahlung.LeaveEditmode();

						// A row leaves the list only if posting actually set Verbucht. Unposted
						// rows stay visible.
						if (aktZahlung.Verbucht)
							ucSuchPanel.ZahlungListView.DeleteItem(aktZahlung.ID);
						}

						// When every payment has been posted, the form returns to its empty start
						// state.
						if (ucSuchPanel.ZahlungListView.Items.Count == 0)
						{
							KeineZahlungAusgewählt();
						}
					}
					else
						ucSuchPanel.ZahlungListView.Focus();
				}
				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			finally
			{
				if (aktZahlung != null)
					aktZahlung.LeaveEditmode();
			}
		}
		/// <summary>
		/// For a current payment, delete and post are enabled only while it is unposted, and print
		/// is always enabled. The rate button also needs exactly one selected open row whose
		/// currency differs from the client's. With a EUR client, one selected USD payment enables
		/// it, but two selected rows or a EUR payment do not.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (aktZahlung != null)
			{
				tsLöschen.Enabled	= !aktZahlung.Verbucht;
				tsSpeichern.Enabled = !aktZahlung.Verbucht;
				tsDrucken.Enabled = true;

				this.editiermodus = !aktZahlung.Verbucht;
				tsKurs.Enabled = ucSuchPanel.ZahlungListView.SelectedItems.Count == 1 && !(aktZahlung.Währung.ID == User.Current.Mandant.WährungID);
			}
			else
			{
				this.tsLöschen.Enabled = false;
				this.tsSpeichern.Enabled = false;
				this.tsDrucken.Enabled = false;
				this.tsKurs.Enabled = false;
				this.editiermodus = false;
			}
		}
		protected override void Verwerfen()
		{
		}

		/// <summary>
		/// Routes the rate button to KursAktualisieren and every other toolbar click to the base
		/// form.
		/// </summary>
		protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == tsKurs)
				KursAktualisieren();
			else
				base.OnToolstripItemClick(e);
		}

		/// <summary>
		/// Nothing changes if Speicherabfrage returns false. Leaving edit mode and clearing the
		/// position are skipped while pageflag is set, and only the first selected position is
		/// loaded.
		/// </summary>
		private void PositionListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Speicherabfrage())
			{
				if (ucSuchPanel.PositionListView.SelectedItems.Count > 0)
				{
					if (!pageflag)
						Editiermodus(false);

					aktPosition = new Zahlungsposition(user, (int)ucSuchPanel.PositionListView.SelectedItems[0].Tag);
					MaskenLaden(aktPosition);
				}
				else
				{
					if (!pageflag)
						KeinePositionAusgewählt();
				}

				UpdateButtons();
			}
		}
		/// <summary>
		/// Same flow as the open position list, but for positions of posted payments.
		/// </summary>
		private void VerbPositionListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Speicherabfrage())
			{
				if (ucSuchPanel.VerbPositionListView.SelectedItems.Count > 0)
				{
					if (!pageflag)
						Editiermodus(false);

					aktPosition = new Zahlungsposition(user, (int)ucSuchPanel.VerbPositionListView.SelectedItems[0].Tag);
					MaskenLaden(aktPosition);
				}
				else
				{
					if (!pageflag)
						KeinePositionAusgewählt();
				}

				UpdateButtons();
			}
		}

		/// <summary>
		/// After the save prompt, it lists the positions of every selected posted payment, leaving
		/// aktZahlung as the last one. It then reloads the header and clears the position box.
		/// </summary>
		private void VerbZahlungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Speicherabfrage())
			{
				if (ucSuchPanel.VerbZahlungListView.SelectedItems.Count > 0)
				{
					if (!pageflag)
						Editiermodus(false);

					aktZahlung = new Zahlung(user, (int) ucSuchPanel.VerbZahlungListView.SelectedItems[0].Tag);

					// Zuerst müssen alle alten Zahlungspositionen gelöscht werden falls es welche gibt.
					ucSuchPanel.PositionListView.Items.Clear();

					foreach(ListViewItem lvi in ucSuchPanel.VerbZahlungListView.SelectedItems)
					{
						aktZahlung = new Zahlung(user, (int) lvi.Tag);
						ucSuchPanel.FillVerbPositionListView(aktZahlung.ID);
					}

					MaskenLaden();
					KeinePositionAusgewählt();
				}
				else
				{
					if (!pageflag)
						KeineZahlungAusgewählt();
				}

				UpdateButtons();
			}
		}
		/// <summary>
		/// Unlike the other handlers, there is no save prompt here. aktZahlung is replaced only for
		/// a single selection; with several rows selected, MaskenLaden's summing branch loads them
		/// itself.
		/// </summary>
		private void ZahlungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ucSuchPanel.ZahlungListView.SelectedItems.Count > 0)
			{
				if (!pageflag)
					Editiermodus(false);

				// Zuerst müssen alle alten Zahlungspositionen gelöscht werden falls es welche gibt.
				ucSuchPanel.PositionListView.Items.Clear();

				if (ucSuchPanel.ZahlungListView.SelectedItems.Count == 1)
					aktZahlung = new Zahlung(user, (int) ucSuchPanel.ZahlungListView.SelectedItems[0].Tag);

				MaskenLaden();
				KeinePositionAusgewählt();
			}
			else
			{
				if (!pageflag)
					KeineZahlungAusgewählt();
			}

			UpdateButtons();
		}
		/// <summary>
		/// Disposes the designer components before the base form's resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the layout. The search panel fills the left side. The tab page stacks, from the
		/// top, the payment header, the Sepa box and the position box, and opSuchPanel fills the
		/// rest. tsKurs is created here but placed on the toolbar by LoadDefaultButtons.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZahlungVerbuchenFormular));
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabZahlung = new System.Windows.Forms.TabPage();
			this.opSuchPanel = new Verbuchen.OPZahlungSuchPanel();
			this.gbPosition = new System.Windows.Forms.GroupBox();
			this.lIBANPosition = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSWIFTPosition = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lSWIFTPosition = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbIBANPosition = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laWährung1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbFirma1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbFirmaBetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVZ4 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbVZ3 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbVZ2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVZ1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.gbSepa = new System.Windows.Forms.GroupBox();
			this.dateFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbDateiname = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbZahlung = new System.Windows.Forms.GroupBox();
			this.lIBANMandant = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSWIFTMandant = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.lSWIFTMandant = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbIBANMandant = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laWährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKurs = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBearbeiter = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobZahlungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbZahlungNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateErstellt = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbGesamtbetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.tsKurs = new System.Windows.Forms.ToolStripButton();
			this.ucSuchPanel = new Zahlungsverkehr.ZahlungSuchPanel();
			this.panelDetails.SuspendLayout();
			this.splitterDetails.SuspendLayout();
			this.buttonpanel.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tabZahlung.SuspendLayout();
			this.gbPosition.SuspendLayout();
			this.gbSepa.SuspendLayout();
			this.gbZahlung.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelDetails
			// 
			this.panelDetails.Controls.Add(this.tcFormular);
			this.panelDetails.Location = new System.Drawing.Point(412, 45);
			this.panelDetails.Size = new System.Drawing.Size(596, 650);
			// 
			// splitterDetails
			// 
			this.splitterDetails.Location = new System.Drawing.Point(391, 45);
			this.splitterDetails.MinExtra = 382;
			this.splitterDetails.MinSize = 528;
			this.splitterDetails.Size = new System.Drawing.Size(21, 650);
			// 
			// buttonD
			// 
			this.buttonD.Location = new System.Drawing.Point(0, 1554);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(277, 6);
			this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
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
			this.buOK.Location = new System.Drawing.Point(180, 6);
			this.buOK.Size = new System.Drawing.Size(86, 25);
			// 
			// buttonpanel
			// 
			this.buttonpanel.Location = new System.Drawing.Point(0, 658);
			this.buttonpanel.Size = new System.Drawing.Size(391, 37);
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid("23ee5576-daa2-45f1-b0af-01a656e37b89");
			this.tcFormular.Controls.Add(this.tabZahlung);
			this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcFormular.Location = new System.Drawing.Point(0, 0);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(596, 650);
			this.tcFormular.TabIndex = 47;
			// 
			// tabZahlung
			// 
			this.tabZahlung.Controls.Add(this.opSuchPanel);
			this.tabZahlung.Controls.Add(this.gbPosition);
			this.tabZahlung.Controls.Add(this.gbSepa);
			this.tabZahlung.Controls.Add(this.gbZahlung);
			this.tabZahlung.Location = new System.Drawing.Point(4, 24);
			this.tabZahlung.Name = "tabZahlung";
			this.tabZahlung.Size = new System.Drawing.Size(588, 622);
			this.tabZahlung.TabIndex = 0;
			this.tabZahlung.Text = "Zahlung";
			// 
			// opSuchPanel
			// 
			this.opSuchPanel.DisplayMax = 5000;
			this.opSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.opSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.opSuchPanel.Location = new System.Drawing.Point(0, 377);
			this.opSuchPanel.Name = "opSuchPanel";
			this.opSuchPanel.PositionID = 0;
			this.opSuchPanel.Size = new System.Drawing.Size(588, 245);
			this.opSuchPanel.TabIndex = 5;
			this.opSuchPanel.User = null;
			// 
			// gbPosition
			// 
			this.gbPosition.BackColor = System.Drawing.SystemColors.Control;
			this.gbPosition.Controls.Add(this.lIBANPosition);
			this.gbPosition.Controls.Add(this.tbSWIFTPosition);
			this.gbPosition.Controls.Add(this.lSWIFTPosition);
			this.gbPosition.Controls.Add(this.tbIBANPosition);
			this.gbPosition.Controls.Add(this.laWährung1);
			this.gbPosition.Controls.Add(this.label3);
			this.gbPosition.Controls.Add(this.tbFirma1);
			this.gbPosition.Controls.Add(this.tbFirmaBetrag);
			this.gbPosition.Controls.Add(this.label25);
			this.gbPosition.Controls.Add(this.tbVZ4);
			this.gbPosition.Controls.Add(this.tbVZ3);
			this.gbPosition.Controls.Add(this.tbVZ2);
			this.gbPosition.Controls.Add(this.label7);
			this.gbPosition.Controls.Add(this.tbVZ1);
			this.gbPosition.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbPosition.Location = new System.Drawing.Point(0, 194);
			this.gbPosition.Name = "gbPosition";
			this.gbPosition.Size = new System.Drawing.Size(588, 183);
			this.gbPosition.TabIndex = 4;
			this.gbPosition.TabStop = false;
			this.gbPosition.Text = "Zahlungsposition";
			// 
			// lIBANPosition
			// 
			this.lIBANPosition.Location = new System.Drawing.Point(8, 56);
			this.lIBANPosition.Name = "lIBANPosition";
			this.lIBANPosition.Size = new System.Drawing.Size(104, 24);
			this.lIBANPosition.TabIndex = 84;
			this.lIBANPosition.Text = "IBAN";
			this.lIBANPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSWIFTPosition
			// 
			this.tbSWIFTPosition.BackColor = System.Drawing.SystemColors.Window;
			this.tbSWIFTPosition.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSWIFTPosition.Location = new System.Drawing.Point(421, 56);
			this.tbSWIFTPosition.MaxLength = 32767;
			this.tbSWIFTPosition.Name = "tbSWIFTPosition";
			this.tbSWIFTPosition.Size = new System.Drawing.Size(163, 21);
			this.tbSWIFTPosition.TabIndex = 82;
			// 
			// lSWIFTPosition
			// 
			this.lSWIFTPosition.Location = new System.Drawing.Point(373, 56);
			this.lSWIFTPosition.Name = "lSWIFTPosition";
			this.lSWIFTPosition.Size = new System.Drawing.Size(45, 21);
			this.lSWIFTPosition.TabIndex = 83;
			this.lSWIFTPosition.Text = "SWIFT";
			this.lSWIFTPosition.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbIBANPosition
			// 
			this.tbIBANPosition.BackColor = System.Drawing.SystemColors.Window;
			this.tbIBANPosition.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbIBANPosition.Location = new System.Drawing.Point(112, 56);
			this.tbIBANPosition.MaxLength = 32767;
			this.tbIBANPosition.Name = "tbIBANPosition";
			this.tbIBANPosition.Size = new System.Drawing.Size(254, 21);
			this.tbIBANPosition.TabIndex = 81;
			// 
			// laWährung1
			// 
			this.laWährung1.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.laWährung1.Location = new System.Drawing.Point(211, 88);
			this.laWährung1.Name = "laWährung1";
			this.laWährung1.Size = new System.Drawing.Size(16, 21);
			this.laWährung1.TabIndex = 64;
			this.laWährung1.Text = "?";
			this.laWährung1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 17);
			this.label3.TabIndex = 56;
			this.label3.Text = "Name";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbFirma1
			// 
			this.tbFirma1.BackColor = System.Drawing.SystemColors.Window;
			this.tbFirma1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tbFirma1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFirma1.Location = new System.Drawing.Point(112, 24);
			this.tbFirma1.MaxLength = 32767;
			this.tbFirma1.Name = "tbFirma1";
			this.tbFirma1.Size = new System.Drawing.Size(472, 21);
			this.tbFirma1.TabIndex = 55;
			// 
			// tbFirmaBetrag
			// 
			this.tbFirmaBetrag.BackColor = System.Drawing.SystemColors.Window;
			this.tbFirmaBetrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFirmaBetrag.Location = new System.Drawing.Point(112, 88);
			this.tbFirmaBetrag.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbFirmaBetrag.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbFirmaBetrag.Name = "tbFirmaBetrag";
			this.tbFirmaBetrag.Size = new System.Drawing.Size(96, 21);
			this.tbFirmaBetrag.TabIndex = 37;
            this.tbFirmaBetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(8, 88);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(100, 21);
			this.label25.TabIndex = 33;
			this.label25.Text = "Betrag";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVZ4
			// 
			this.tbVZ4.BackColor = System.Drawing.SystemColors.Window;
			this.tbVZ4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVZ4.Location = new System.Drawing.Point(312, 152);
			this.tbVZ4.MaxLength = 32767;
			this.tbVZ4.Name = "tbVZ4";
			this.tbVZ4.Size = new System.Drawing.Size(201, 21);
			this.tbVZ4.TabIndex = 16;
			// 
			// tbVZ3
			// 
			this.tbVZ3.BackColor = System.Drawing.SystemColors.Window;
			this.tbVZ3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVZ3.Location = new System.Drawing.Point(112, 152);
			this.tbVZ3.MaxLength = 32767;
			this.tbVZ3.Name = "tbVZ3";
			this.tbVZ3.Size = new System.Drawing.Size(201, 21);
			this.tbVZ3.TabIndex = 14;
			// 
			// tbVZ2
			// 
			this.tbVZ2.BackColor = System.Drawing.SystemColors.Window;
			this.tbVZ2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tbVZ2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVZ2.Location = new System.Drawing.Point(312, 120);
			this.tbVZ2.MaxLength = 32767;
			this.tbVZ2.Name = "tbVZ2";
			this.tbVZ2.Size = new System.Drawing.Size(201, 21);
			this.tbVZ2.TabIndex = 12;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 120);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 21);
			this.label7.TabIndex = 11;
			this.label7.Text = "Verw.-Zweck";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVZ1
			// 
			this.tbVZ1.BackColor = System.Drawing.SystemColors.Window;
			this.tbVZ1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVZ1.Location = new System.Drawing.Point(112, 120);
			this.tbVZ1.MaxLength = 32767;
			this.tbVZ1.Name = "tbVZ1";
			this.tbVZ1.Size = new System.Drawing.Size(201, 21);
			this.tbVZ1.TabIndex = 10;
			// 
			// gbSepa
			// 
			this.gbSepa.Controls.Add(this.dateFällig);
			this.gbSepa.Controls.Add(this.label12);
			this.gbSepa.Controls.Add(this.tbDateiname);
			this.gbSepa.Controls.Add(this.label18);
			this.gbSepa.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSepa.Location = new System.Drawing.Point(0, 143);
			this.gbSepa.Name = "gbSepa";
			this.gbSepa.Size = new System.Drawing.Size(588, 51);
			this.gbSepa.TabIndex = 56;
			this.gbSepa.TabStop = false;
			this.gbSepa.Text = "Sepa";
			// 
			// dateFällig
			// 
			this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateFällig.Location = new System.Drawing.Point(112, 16);
			this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateFällig.Name = "dateFällig";
			this.dateFällig.Size = new System.Drawing.Size(88, 21);
			this.dateFällig.TabIndex = 73;
			this.dateFällig.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateFällig.Uhrzeitmöglich = false;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 16);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(98, 21);
			this.label12.TabIndex = 72;
			this.label12.Text = "Fällig am";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbDateiname
			// 
			this.tbDateiname.BackColor = System.Drawing.SystemColors.Window;
			this.tbDateiname.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDateiname.Location = new System.Drawing.Point(383, 16);
			this.tbDateiname.MaxLength = 32767;
			this.tbDateiname.Name = "tbDateiname";
			this.tbDateiname.Size = new System.Drawing.Size(201, 21);
			this.tbDateiname.TabIndex = 66;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(287, 16);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(96, 21);
			this.label18.TabIndex = 67;
			this.label18.Text = "Dateiname";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// gbZahlung
			// 
			this.gbZahlung.BackColor = System.Drawing.SystemColors.Control;
			this.gbZahlung.Controls.Add(this.lIBANMandant);
			this.gbZahlung.Controls.Add(this.tbSWIFTMandant);
			this.gbZahlung.Controls.Add(this.lSWIFTMandant);
			this.gbZahlung.Controls.Add(this.tbIBANMandant);
			this.gbZahlung.Controls.Add(this.laWährung);
			this.gbZahlung.Controls.Add(this.label9);
			this.gbZahlung.Controls.Add(this.tbKurs);
			this.gbZahlung.Controls.Add(this.label2);
			this.gbZahlung.Controls.Add(this.tbBearbeiter);
			this.gbZahlung.Controls.Add(this.label6);
			this.gbZahlung.Controls.Add(this.cobZahlungsart);
			this.gbZahlung.Controls.Add(this.label8);
			this.gbZahlung.Controls.Add(this.tbZahlungNr);
			this.gbZahlung.Controls.Add(this.label15);
			this.gbZahlung.Controls.Add(this.dateErstellt);
			this.gbZahlung.Controls.Add(this.label13);
			this.gbZahlung.Controls.Add(this.tbGesamtbetrag);
			this.gbZahlung.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbZahlung.Location = new System.Drawing.Point(0, 0);
			this.gbZahlung.Name = "gbZahlung";
			this.gbZahlung.Size = new System.Drawing.Size(588, 143);
			this.gbZahlung.TabIndex = 3;
			this.gbZahlung.TabStop = false;
			this.gbZahlung.Text = "Zahlung";
			// 
			// lIBANMandant
			// 
			this.lIBANMandant.Location = new System.Drawing.Point(8, 112);
			this.lIBANMandant.Name = "lIBANMandant";
			this.lIBANMandant.Size = new System.Drawing.Size(98, 21);
			this.lIBANMandant.TabIndex = 84;
			this.lIBANMandant.Text = "IBAN";
			this.lIBANMandant.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSWIFTMandant
			// 
			this.tbSWIFTMandant.BackColor = System.Drawing.SystemColors.Window;
			this.tbSWIFTMandant.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSWIFTMandant.Location = new System.Drawing.Point(419, 112);
			this.tbSWIFTMandant.MaxLength = 32767;
			this.tbSWIFTMandant.Name = "tbSWIFTMandant";
			this.tbSWIFTMandant.Size = new System.Drawing.Size(165, 21);
			this.tbSWIFTMandant.TabIndex = 82;
			// 
			// lSWIFTMandant
			// 
			this.lSWIFTMandant.Location = new System.Drawing.Point(369, 112);
			this.lSWIFTMandant.Name = "lSWIFTMandant";
			this.lSWIFTMandant.Size = new System.Drawing.Size(47, 21);
			this.lSWIFTMandant.TabIndex = 83;
			this.lSWIFTMandant.Text = "SWIFT";
			this.lSWIFTMandant.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbIBANMandant
			// 
			this.tbIBANMandant.BackColor = System.Drawing.SystemColors.Window;
			this.tbIBANMandant.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbIBANMandant.Location = new System.Drawing.Point(112, 112);
			this.tbIBANMandant.MaxLength = 32767;
			this.tbIBANMandant.Name = "tbIBANMandant";
			this.tbIBANMandant.Size = new System.Drawing.Size(254, 21);
			this.tbIBANMandant.TabIndex = 81;
			// 
			// laWährung
			// 
			this.laWährung.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.laWährung.Location = new System.Drawing.Point(219, 48);
			this.laWährung.Name = "laWährung";
			this.laWährung.Size = new System.Drawing.Size(34, 21);
			this.laWährung.TabIndex = 54;
			this.laWährung.Text = "?";
			this.laWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(322, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(94, 21);
			this.label9.TabIndex = 53;
			this.label9.Text = "Kurs";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbKurs
			// 
			this.tbKurs.BackColor = System.Drawing.SystemColors.Window;
			this.tbKurs.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKurs.Format = "n8";
			this.tbKurs.Location = new System.Drawing.Point(419, 48);
			this.tbKurs.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbKurs.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbKurs.Name = "tbKurs";
			this.tbKurs.Size = new System.Drawing.Size(165, 21);
			this.tbKurs.TabIndex = 52;
            this.tbKurs.Value = new decimal(new int[] {
            0,
            0,
            0,
            393216});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(322, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(94, 21);
			this.label2.TabIndex = 51;
			this.label2.Text = "Bearbeiter";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbBearbeiter
			// 
			this.tbBearbeiter.BackColor = System.Drawing.SystemColors.Window;
			this.tbBearbeiter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiter.Location = new System.Drawing.Point(419, 80);
			this.tbBearbeiter.MaxLength = 32767;
			this.tbBearbeiter.Name = "tbBearbeiter";
			this.tbBearbeiter.Size = new System.Drawing.Size(165, 21);
			this.tbBearbeiter.TabIndex = 50;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label6.Location = new System.Drawing.Point(319, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(97, 21);
			this.label6.TabIndex = 49;
			this.label6.Text = "Zahlungsart";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cobZahlungsart
			// 
			this.cobZahlungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobZahlungsart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cobZahlungsart.ItemHeight = 15;
			this.cobZahlungsart.Location = new System.Drawing.Point(419, 16);
			this.cobZahlungsart.Name = "cobZahlungsart";
			this.cobZahlungsart.SelectedID = 0;
			this.cobZahlungsart.Size = new System.Drawing.Size(165, 23);
			this.cobZahlungsart.TabIndex = 48;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(98, 21);
			this.label8.TabIndex = 45;
			this.label8.Text = "Nummer";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbZahlungNr
			// 
			this.tbZahlungNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbZahlungNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZahlungNr.Location = new System.Drawing.Point(112, 16);
			this.tbZahlungNr.MaxLength = 32767;
			this.tbZahlungNr.Name = "tbZahlungNr";
			this.tbZahlungNr.Size = new System.Drawing.Size(104, 21);
			this.tbZahlungNr.TabIndex = 44;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 80);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(100, 21);
			this.label15.TabIndex = 27;
			this.label15.Text = "Erstellt am";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateErstellt
			// 
			this.dateErstellt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateErstellt.Location = new System.Drawing.Point(112, 80);
			this.dateErstellt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateErstellt.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateErstellt.Name = "dateErstellt";
			this.dateErstellt.Size = new System.Drawing.Size(88, 21);
			this.dateErstellt.TabIndex = 26;
			this.dateErstellt.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateErstellt.Uhrzeitmöglich = false;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 48);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(98, 21);
			this.label13.TabIndex = 23;
			this.label13.Text = "Betrag";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbGesamtbetrag
			// 
			this.tbGesamtbetrag.BackColor = System.Drawing.SystemColors.Window;
			this.tbGesamtbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamtbetrag.Location = new System.Drawing.Point(112, 48);
			this.tbGesamtbetrag.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbGesamtbetrag.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
			this.tbGesamtbetrag.Name = "tbGesamtbetrag";
			this.tbGesamtbetrag.Size = new System.Drawing.Size(104, 21);
			this.tbGesamtbetrag.TabIndex = 21;
            this.tbGesamtbetrag.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "");
			// 
			// tsKurs
			// 
			this.tsKurs.AutoSize = false;
			this.tsKurs.Image = ((System.Drawing.Image)(resources.GetObject("tsKurs.Image")));
			this.tsKurs.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsKurs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsKurs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsKurs.Name = "tsKurs";
			this.tsKurs.Size = new System.Drawing.Size(70, 36);
			this.tsKurs.Text = "Kurs akt.";
			this.tsKurs.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsKurs.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(391, 613);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 48;
			// 
			// ZahlungVerbuchenFormular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.ClientSize = new System.Drawing.Size(1008, 695);
			this.Controls.Add(this.ucSuchPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ZahlungVerbuchenFormular";
			this.Text = "Zahlungen buchen";
			this.Controls.SetChildIndex(this.panelDetails, 0);
			this.Controls.SetChildIndex(this.splitterDetails, 0);
			this.Controls.SetChildIndex(this.buttonpanel, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.panelDetails.ResumeLayout(false);
			this.splitterDetails.ResumeLayout(false);
			this.buttonpanel.ResumeLayout(false);
			this.tcFormular.ResumeLayout(false);
			this.tabZahlung.ResumeLayout(false);
			this.gbPosition.ResumeLayout(false);
			this.gbPosition.PerformLayout();
			this.gbSepa.ResumeLayout(false);
			this.gbSepa.PerformLayout();
			this.gbZahlung.ResumeLayout(false);
			this.gbZahlung.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
