/*
 * Maintains the tax return positions of one kind and the ledger accounts assigned to them. The
 * search panel lists positions, and selecting one loads it into aktPosition. MaskenLaden then
 * fills the fields and reads the assigned accounts from the sachkonto table. Neu and Löschen work
 * on the account list when an account row is selected (Neu only in edit mode), and otherwise on
 * the position itself. Assignments are stored on the account record: in a position ID column for
 * the declaration and both annex kinds, and as a row and column pair for every other kind, as
 * chosen by the panel's PositionsTyp.
 */
using DatabaseLibrary.Base;
using FiBuModul.AuswertungsAufbau.Umsatzsteuer;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace FiBuModul
{
	/// <summary>
	/// Zusammenfassung für UStAufbauFormular.
	/// </summary>
	public class UStAufbauFormular : WindowsControlLibrary.ZephirBaseForm
	{
		private System.ComponentModel.Container components = null;
		#region Felder
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		private System.Windows.Forms.TabPage tabKonten;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private WindowsControlLibrary.FocusableGroupBox fgbKonten;
		private WindowsControlLibrary.SpecialControls.EditableListView lvKonten;
		private FiBuModul.UStSuchPanel ucSuchPanel;
		private System.Windows.Forms.GroupBox gbAllgemein;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKZ;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbZeile;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbSpalte;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox tbBezeichnung;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobPosition;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		#endregion

		#region Eigene Felder
		/// <summary>
		/// Position shown in the mask; null means none is selected, which disables every button but
		/// Neu and makes MaskenLaden clear the mask. Both Datensatz and AusgewähltePosition return
		/// it.
		/// </summary>
		private UStPosition aktPosition = null;
		private UStVoranmeldungArt typ;
		/// <summary>
		/// True only while Neu adds the new row to the search list, so that
		/// UStListView_SelectedIndexChanged ignores the selection change this may raise instead of
		/// asking to save and reloading aktPosition from its ID.
		/// </summary>
		private bool inserting;
		#endregion

		#region Konstruktor
		/// <summary>
		/// Same as the full constructor with suche set to false.
		/// </summary>
		public UStAufbauFormular(User user, UStVoranmeldungArt typ) : this(user, false, typ)
		{
		}
		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="UStAufbauFormular"/>-Klasse.
		/// </summary>
		/// <param name="user">Der aktuelle Benutzer.</param>
		public UStAufbauFormular(User user, bool suche, UStVoranmeldungArt typ)
			: base(user, CallaTia.LizenzTyp.UStFormular, "27")
		{
			// dbConn must be set before cobPosition.SetContent below, which reads its entries
			// through it.
			this.user = user;
			dbConn = user.Datenbankverbindung;
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
			
			// Comes after InitializeComponent, because the panel and tab control it binds are
			// created there.
			InitZephirBaseClass(ucSuchPanel, tcFormular, suche);

			this.typ = typ;

			// Printing is taken off the toolbar; Drucken itself only shows a message.
			toolBar.Buttons.Remove(buDrucken);
			buErweitern.Visible = false;

			// The combo lists names from the UStPositionen table; unknown text is accepted without
			// prompting, overriding the designer setting of true.
			cobPosition.SetContent("UstPositionen", dbConn, "UStPositionen",
				"UStPosition", "aBezeichnung");
			cobPosition.FragenObHinzufügen = false;

			// The panel gets the kind before the first search starts.
			ucSuchPanel.Typ = typ;
			ucSuchPanel.SucheBeginnen();
			UpdateButtons();
			// Handlers are attached only after the first search, so selections made while it fills
			// the list do not yet reach PositionAusgewählt.
			ucSuchPanel.UStListView.SelectedIndexChanged +=
				new EventHandler(UStListView_SelectedIndexChanged);
			ucSuchPanel.UStListView.ItemActivate +=
				new EventHandler(UStListView_ItemActivate);
			ChangedHandlerInstallieren(tcFormular);
			// The form starts read-only; UpdateButtons runs again because it reads the
			// editiermodus flag that this call sets.
			Editiermodus(false);
			UpdateButtons();
		}
		#endregion

		protected override IDatensatz Datensatz
		{
			get { return aktPosition; }
		}

		public UStPosition AusgewähltePosition
		{
			get { return aktPosition; }
		}

		/// <summary>
		/// Only ApplicationException is caught and reported; other exceptions reach the caller.
		/// </summary>
		protected override void MaskenLaden()
		{
			try
			{
				if (aktPosition == null)
				{
					LeereMaskeLaden(tcFormular);
					return;
				}

				tbBezeichnung.Text = aktPosition.Detailliert;
				tbKZ.Value = aktPosition.Kennzahl;
				tbZeile.Value = aktPosition.Zeile;
				tbSpalte.Value = aktPosition.Spalte;
				cobPosition.Text = aktPosition.Bezeichnung;
				UpdateKontenListView();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Save and discard are enabled only for a modified or new position. In edit mode with an
		/// account row selected, copy and edit are disabled, and delete depends on the row's Tag,
		/// which holds the sachkontoID for rows built by UpdateKontenListView. With a position but
		/// no account row, buLöschen keeps its previous state.
		/// </summary>
		protected override void UpdateButtons()
		{
			buNeu.Enabled = true;
			if (aktPosition != null)
			{
				buKopieren.Enabled = true;
				buVerwerfen.Enabled = aktPosition.Modified || aktPosition.IsNew;
				buSpeichern.Enabled = aktPosition.Modified || aktPosition.IsNew;
				buBearbeiten.Enabled = !editiermodus;
				if (editiermodus)
				{
					if (lvKonten.SelectedItems.Count > 0)
					{
						buKopieren.Enabled = false;
						buLöschen.Enabled = (lvKonten.SelectedItems[0].Tag != null);
						buBearbeiten.Enabled = false;
					}
				}
			}
			else
			{
				buBearbeiten.Enabled = false;
				buLöschen.Enabled = false;
				buKopieren.Enabled = false;
				buVerwerfen.Enabled = false;
				buSpeichern.Enabled = false;
			}
		}

		protected override void Neu()
		{
			if (!buNeu.Enabled) return;
			if (!Speicherabfrage()) return;
			try
			{
				// Adds an account only in edit mode with an account row selected; otherwise a new
				// position is created.
				if (lvKonten.SelectedItems.Count > 0 && editiermodus)
				{
					KontoHinzufügen();
				}
				else
				{
					// The new position uses the panel's kind, the year of the fiscal year start
					// date from the FiBu parameters, and the chart of accounts from the same
					// parameters.
					aktPosition = new UStPosition(user, ucSuchPanel.PositionsTyp, FiBuParameter.GetFibuParameter(user).DateBeginnJahr.Year, FiBuParameter.GetFibuParameter(user).SKR);
					inserting = true;
					ucSuchPanel.ActiveListView.InsertNewItem(aktPosition.ID);
					inserting = false;
					LeereMaskeLaden(tcFormular);
					Editiermodus(true);
					// A fresh position has nothing to delete yet, so this overrides whatever
					// Editiermodus enabled.
					buLöschen.Enabled = false;
					tbKZ.Focus();
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override void Bearbeiten()
		{
			if ((Datensatz == null)) return;
			try
			{
				// Reloads the mask only when the position could enter edit mode; the mask is
				// switched to edit mode either way.
				if (aktPosition.QueryEditmode())
				{
					MaskenLaden();
				}
				Editiermodus(true);
				tbKZ.Focus();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override void Löschen()
		{
			if (!buLöschen.Enabled) return;
			if (aktPosition == null) return;
			try
			{
				// With an account row selected, only that account's link is removed. The finally
				// block still calls LeaveEditmode on the position after this early return.
				if (lvKonten.SelectedItems.Count > 0)
				{
					KontoEntfernen();
					return;
				}
				// The default button is No, so pressing Enter does not delete.
				DialogResult dr = MessageBox.Show(this, Sprachtools.Translate(
					"Wollen Sie diese Position wirklich löschen?"), Sprachtools.Translate("Achtung"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (dr == DialogResult.Yes)
				{
					aktPosition.Delete();
					// The row is removed from the search list only if Delete actually marked the
					// position deleted. aktPosition itself is kept and reloaded into the mask.
					if (aktPosition.Deleted)
						ucSuchPanel.UStListView.DeleteItem(aktPosition.ID);
				}
				MaskenLaden();
				UpdateButtons();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
			finally
			{
				if (aktPosition != null) aktPosition.LeaveEditmode();
			}
		}

		/// <summary>
		/// Returns false without saving if the button is disabled (always so with no position) or
		/// if any control fails validation.
		/// </summary>
		protected override bool Speichern()
		{
			if (!buSpeichern.Enabled) return false;
			if (!ValidateAllControls(this))
				return false;
			try
			{
				aktPosition.Detailliert = tbBezeichnung.Text;
				aktPosition.Kennzahl = tbKZ.Value;
				aktPosition.Zeile = tbZeile.Value;
				aktPosition.Spalte = tbSpalte.Value;
				aktPosition.Bezeichnung = cobPosition.Text;
				// Besides the typed name, the database key of the chosen main position is stored.
				aktPosition.UstPosition = cobPosition.GetSelectedValueDBKey();

				aktPosition.Save();

				// Only the row of the search list is refreshed; the mask keeps its values.
				UpdateListView();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			finally
			{
				// Runs on success and on failure, so the position never stays in edit mode after a
				// save attempt.
				aktPosition.LeaveEditmode();
			}
			return true;
		}

		protected override void Verwerfen()
		{
			if (!buVerwerfen.Enabled) return;
			try
			{
				// Edit mode is left before Reject. A position that is still new afterwards came
				// from Neu, so its placeholder row is removed from the search list.
				BearbeitenVerlassen(true);
				aktPosition.Reject();
				if (aktPosition.IsNew)
					ucSuchPanel.UStListView.DeleteItem(aktPosition.ID);
				MaskenLaden();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override void Drucken()
		{
			MessageBox.Show(Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\n" +
				"Bitte wenden Sie sich an Ihren Fachhändler."), Sprachtools.Translate("Hilfe"),
				MessageBoxButtons.OK);
		}

		protected override void Schnelldrucken()
		{
		}

		protected override void Kopieren()
		{
			// intentionally left blank 
		}

		/// <summary>
		/// Always null for this form.
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get { return null;}
		}

		/// <summary>
		/// Aktualisiert den Eintrag des aktuellen Vorgangs im Ergebnistableau.
		/// </summary>
		public void UpdateListView()
		{
			// The search list row is found by the position ID in its Tag. Padding the sub items to
			// the column count lets the fixed indices below work, but only if that list has at
			// least four columns: Kennzahl, Detailliert, Zeile, Spalte.
			ListViewItem currentRow = ucSuchPanel.UStListView.FindByTag(aktPosition.ID);
			// eventuelle Änderungen in die ListView übernehmen
			if (currentRow != null)
			{
				while (currentRow.SubItems.Count < ucSuchPanel.UStListView.Columns.Count)
				{
					currentRow.SubItems.Add("");
				}
				currentRow.SubItems[0].Text = aktPosition.Kennzahl.ToString();
				currentRow.SubItems[1].Text = aktPosition.Detailliert;
				currentRow.SubItems[2].Text = aktPosition.Zeile.ToString();
				currentRow.SubItems[3].Text = aktPosition.Spalte.ToString();
			}
		}

		/// <summary>
		/// Aktualisiert die Kontoliste für die aktuelle Umsatzsteuerposition
		/// </summary>
		private void UpdateKontenListView()
		{
			try
			{
				lvKonten.Empty();
				ZephirDataTable dt;
				// Declaration and both annex types link accounts through a position ID column of their own
				// (the one KontoHinzufügen writes); every other type links them through the row and column
				// pair, so changing Zeile or Spalte changes which accounts are shown.
				if (ucSuchPanel.PositionsTyp == PositionsTyp.Erklärung ||
					ucSuchPanel.PositionsTyp == PositionsTyp.AnlageUN ||
					ucSuchPanel.PositionsTyp == PositionsTyp.AnlageUR)
				dt = new ZephirDataTable(user.Datenbankverbindung, "select * from " +
					"sachkonto where SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
					" and " + (ucSuchPanel.PositionsTyp == PositionsTyp.AnlageUN ? "AnlageUN" : ucSuchPanel.PositionsTyp == PositionsTyp.AnlageUR ? "AnlageUR" : "UStEID") +
					" =" + aktPosition.ID + " order by nummer");
				else
					dt = new ZephirDataTable(user.Datenbankverbindung, "select * from sachkonto " +
					"where SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID +
					" and UStZeile =" + aktPosition.Zeile + " and UStSpalte =" + aktPosition.Spalte +
					" order by nummer");
				// Each row holds one empty string per column, so SubItems can be addressed by
				// column header index. The Tag holds the sachkontoID that KontoEntfernen and
				// UpdateButtons read.
				dt.First();
				while (!dt.EOF)
				{
					ListViewItem lvi = new ListViewItem(new string[lvKonten.Columns.Count]);
					lvi.Tag = dt.GetInt32("sachkontoID");
					lvKonten.Items.Add(lvi);
					lvi.SubItems[chNummer.Index].Text = dt.GetString("nummer");
					lvi.SubItems[chBezeichnung.Index].Text = dt.GetString("aBezeichnung");
					dt.Next();
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Fügt ein Konto aus der Kontenliste hinzu.
		/// </summary>
		private void KontoHinzufügen()
		{
			// Declared outside the try so that finally can take the account out of edit mode even
			// after an exception.
			SachKonto sk = null;
			try
			{
				// Opens the account form in selection mode; on cancel nothing is saved, and only
				// the mask is reloaded.
				SachKontoFormular skf = new SachKontoFormular(User.Current, true, "");
				if (skf.ShowDialog() == DialogResult.OK)
				{
					sk = skf.AusgewähltesSachKonto;
					// Returning here skips MaskenLaden, but finally still runs.
					if (sk == null) return;
					// The setters below write the link at once; Save needs the account in edit mode.
					sk.TryQueryEditmode();
					// For the three ID-linked kinds, an account already linked to a different
					// position asks before being moved. An account with no valid link, or one
					// already linked to this position, is linked without asking.
					if (ucSuchPanel.PositionsTyp == PositionsTyp.Erklärung)
					{
						if (DatensatzToolkit.IsValidID(sk.UStEID) && (sk.UStEID != aktPosition.ID))
						{
							if (MessageBox.Show(Sprachtools.Translate("Das Konto ist bereits der Position \"{0}\"" +
								" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", aktPosition.Detailliert),
								Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) ==
								DialogResult.Yes)
							{
								sk.UStEID = aktPosition.ID;
								sk.Save();
							}
						}
						else
						{
							sk.UStEID = aktPosition.ID;
							sk.Save();
						}
					}
					else if (ucSuchPanel.PositionsTyp == PositionsTyp.AnlageUN)
					{
						if (DatensatzToolkit.IsValidID(sk.AnlageUN) && (sk.AnlageUN != aktPosition.ID))
						{
							if (MessageBox.Show(Sprachtools.Translate("Das Konto ist bereits der Position \"{0}\"" +
								" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", aktPosition.Detailliert),
								Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) ==
								DialogResult.Yes)
							{
								sk.AnlageUN = aktPosition.ID;
								sk.Save();
							}
						}
						else
						{
							sk.AnlageUN = aktPosition.ID;
							sk.Save();
						}
					}
					else if (ucSuchPanel.PositionsTyp == PositionsTyp.AnlageUR)
					{
						if (DatensatzToolkit.IsValidID(sk.AnlageUR) && (sk.AnlageUR != aktPosition.ID))
						{
							if (MessageBox.Show(Sprachtools.Translate("Das Konto ist bereits der Position \"{0}\"" +
								" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", aktPosition.Detailliert),
								Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) ==
								DialogResult.Yes)
							{
								sk.AnlageUR = aktPosition.ID;
								sk.Save();
							}
						}
						else
						{
							sk.AnlageUR = aktPosition.ID;
							sk.Save();
						}
					}
					else
					{
						// A prompt appears only when both stored values are valid IDs and the pair
						// differs. For example, an account at row 41, column 2 and a position at
						// row 41, column 3 share the row but not the column, so the user is asked.
						if (DatensatzToolkit.IsValidID(sk.UStZeile) &&
							DatensatzToolkit.IsValidID(sk.UStSpalte) &&
							(sk.UStZeile != aktPosition.Zeile ||
							sk.UStSpalte != aktPosition.Spalte))
						{
							if (MessageBox.Show(Sprachtools.Translate("Das Konto ist bereits der Position \"{0}\"" +
								" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", aktPosition.Detailliert),
								Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) ==
								DialogResult.Yes)
							{
								sk.UStSpalte = aktPosition.Spalte;
								sk.UStZeile = aktPosition.Zeile;
								sk.Save();
							}
						}
						else
						{
							sk.UStSpalte = aktPosition.Spalte;
							sk.UStZeile = aktPosition.Zeile;
							sk.Save();
						}
					}
				}
				// Reloads the fields and the account list so that a new or moved assignment
				// appears.
				MaskenLaden();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
			finally
			{
				if (sk != null) sk.LeaveEditmode();
			}
		}

		/// <summary>
		/// Entfernt das ausgewählte Konto aus der Kontenliste.
		/// </summary>
		private void KontoEntfernen()
		{
			// The question comes before the try, so a No still refreshes the buttons. The selected
			// row's Tag must hold a sachkontoID, because it is unboxed to int.
			DialogResult dr = MessageBox.Show(Sprachtools.Translate("Möchten Sie dieses Konto wirklich aus " +
				"der Umsatzsteuerposition löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo);
			SachKonto sk = null;
			try
			{
				if (dr == DialogResult.Yes)
				{
					sk = new SachKonto((int)lvKonten.SelectedItems[0].Tag);
					sk.TryQueryEditmode();
					// Clears only the link column used by the current kind; for row and column
					// kinds both values are reset to 0.
					if (ucSuchPanel.PositionsTyp == PositionsTyp.Erklärung)
						sk.UStEID = 0;
					else if (ucSuchPanel.PositionsTyp == PositionsTyp.AnlageUN)
						sk.AnlageUN = 0;
					else if (ucSuchPanel.PositionsTyp == PositionsTyp.AnlageUR)
						sk.AnlageUR = 0;
					else
					{
						sk.UStZeile = 0;
						sk.UStSpalte = 0;
					}
					sk.Save();
					// The row is removed from the list directly instead of reloading the whole
					// list.
					lvKonten.DeleteItem(sk.ID);
				}
				UpdateButtons();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
			finally
			{
				if (sk != null) sk.LeaveEditmode();
			}
		}
		/// <summary>
		/// Lädt die Position mit der übergebenen ID.
		/// </summary>
		/// <param name="id">Die ID der zu ladenden Position.</param>
		private void PositionAusgewählt(int id)
		{
			// An invalid ID clears the position, so MaskenLaden shows an empty mask.
			if (DatensatzToolkit.IsValidID(id))
			{
				aktPosition = new UStPosition(user, id);
			}
			else
				aktPosition = null;
			MaskenLaden();
		}

		/// <summary>
		/// Only clears the position; the mask keeps its last contents until the next MaskenLaden.
		/// </summary>
		private void KeinePositionAusgewählt()
		{
			aktPosition = null;
		}

		#region Ereignisbehandlung
		private void lvKonten_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			// Returns only when the form is neither in edit mode nor the user has edit permission;
			// either one is enough to proceed.
			if (!editiermodus && !PermSet.Edit) return;
			KontoHinzufügen();
		}

		private void lvKonten_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			KontoEntfernen();
		}

		private void lvKonten_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		#region restl. Ereignisbehandlung
		public void UStListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// During Neu's insert the selection change is ignored entirely.
			if (inserting) return;
			// If the user declines the save prompt, the current position and mask stay as they
			// are.
			if (Speicherabfrage())
			{
				if (ucSuchPanel.UStListView.SelectedItems.Count != 0)
				{
					// Edit mode is left before another position is loaded, unless pageflag is set.
					if (!this.pageflag)
					{
						Editiermodus(false);
					}
					PositionAusgewählt((int)ucSuchPanel.UStListView.SelectedItems[0].Tag);
				}
				else
				{
					KeinePositionAusgewählt();
				}
				UpdateButtons();
			}
		}

		public void UStListView_ItemActivate(object sender, EventArgs e)
		{
			// Activating a row in the search list starts editing the position just loaded.
			Bearbeiten();
		}
		#endregion
		#endregion
	//<ÜCWizard>

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only when disposing managed resources and only if
			// it exists.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Places the search panel on the left and the tab with the position fields and account
		/// list on the right. lvKonten maps item activation to its delete event, and its three edit
		/// events are wired to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UStAufbauFormular));
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabKonten = new System.Windows.Forms.TabPage();
			this.gbAllgemein = new System.Windows.Forms.GroupBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobPosition = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSpalte = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbZeile = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbKZ = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.fgbKonten = new WindowsControlLibrary.FocusableGroupBox();
			this.lvKonten = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.ucSuchPanel = new FiBuModul.UStSuchPanel();
			this.tcFormular.SuspendLayout();
			this.tabKonten.SuspendLayout();
			this.gbAllgemein.SuspendLayout();
			this.fgbKonten.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.toolBar.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(992, 44);
			this.toolBar.TabIndex = 2;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(128, 488);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(72, 488);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(40, 24);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(232, 488);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(32, 24);
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.tcFormular.Controls.Add(this.tabKonten);
			this.tcFormular.Location = new System.Drawing.Point(464, 48);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(520, 568);
			this.tcFormular.TabIndex = 1;
			// 
			// tabKonten
			// 
			this.tabKonten.Controls.Add(this.gbAllgemein);
			this.tabKonten.Controls.Add(this.fgbKonten);
			this.tabKonten.Location = new System.Drawing.Point(4, 24);
			this.tabKonten.Name = "tabKonten";
			this.tabKonten.Size = new System.Drawing.Size(512, 540);
			this.tabKonten.TabIndex = 1;
			this.tabKonten.Text = "USt - Position";
			this.tabKonten.Visible = false;
			// 
			// gbAllgemein
			// 
			this.gbAllgemein.Controls.Add(this.label5);
			this.gbAllgemein.Controls.Add(this.cobPosition);
			this.gbAllgemein.Controls.Add(this.tbBezeichnung);
			this.gbAllgemein.Controls.Add(this.label4);
			this.gbAllgemein.Controls.Add(this.label3);
			this.gbAllgemein.Controls.Add(this.label2);
			this.gbAllgemein.Controls.Add(this.label1);
			this.gbAllgemein.Controls.Add(this.tbSpalte);
			this.gbAllgemein.Controls.Add(this.tbZeile);
			this.gbAllgemein.Controls.Add(this.tbKZ);
			this.gbAllgemein.Location = new System.Drawing.Point(0, 0);
			this.gbAllgemein.Name = "gbAllgemein";
			this.gbAllgemein.Size = new System.Drawing.Size(512, 160);
			this.gbAllgemein.TabIndex = 0;
			this.gbAllgemein.TabStop = false;
			this.gbAllgemein.Text = "Allgemein";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 64);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 23);
			this.label5.TabIndex = 10;
			this.label5.Text = "Hauptposition";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobPosition
			// 
			this.cobPosition.AllowEmpty = true;
			this.cobPosition.FragenObHinzufügen = true;
			this.cobPosition.HinzufügenOhneFrage = false;
			this.cobPosition.Location = new System.Drawing.Point(88, 64);
			this.cobPosition.Name = "cobPosition";
			this.cobPosition.Protected = false;
			this.cobPosition.Size = new System.Drawing.Size(416, 23);
			this.cobPosition.Sorted = true;
			this.cobPosition.SortInteger = false;
			this.cobPosition.TabIndex = 3;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.AcceptsTab = true;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.HideSelection = false;
			this.tbBezeichnung.Location = new System.Drawing.Point(88, 96);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Protected = false;
			this.tbBezeichnung.Size = new System.Drawing.Size(416, 56);
			this.tbBezeichnung.TabIndex = 4;
			this.tbBezeichnung.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(376, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 23);
			this.label4.TabIndex = 7;
			this.label4.Text = "Spalte";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(232, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 23);
			this.label3.TabIndex = 6;
			this.label3.Text = "Zeile";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Position";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 4;
			this.label1.Text = "Kennzahl";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSpalte
			// 
			this.tbSpalte.BackColor = System.Drawing.SystemColors.Window;
			this.tbSpalte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSpalte.Format = null;
			this.tbSpalte.Location = new System.Drawing.Point(424, 32);
			this.tbSpalte.MaxLength = 11;
			this.tbSpalte.MaxValue = 2147483647;
			this.tbSpalte.MinValue = -2147483647;
			this.tbSpalte.Name = "tbSpalte";
			this.tbSpalte.Protected = false;
			this.tbSpalte.Size = new System.Drawing.Size(80, 21);
			this.tbSpalte.TabForwardHandling = true;
			this.tbSpalte.TabIndex = 2;
			// 
			// tbZeile
			// 
			this.tbZeile.BackColor = System.Drawing.SystemColors.Window;
			this.tbZeile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZeile.Format = null;
			this.tbZeile.Location = new System.Drawing.Point(280, 32);
			this.tbZeile.MaxLength = 11;
			this.tbZeile.MaxValue = 2147483647;
			this.tbZeile.MinValue = -2147483647;
			this.tbZeile.Name = "tbZeile";
			this.tbZeile.Protected = false;
			this.tbZeile.Size = new System.Drawing.Size(80, 21);
			this.tbZeile.TabForwardHandling = true;
			this.tbZeile.TabIndex = 1;
			// 
			// tbKZ
			// 
			this.tbKZ.BackColor = System.Drawing.SystemColors.Window;
			this.tbKZ.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKZ.Format = null;
			this.tbKZ.Location = new System.Drawing.Point(88, 32);
			this.tbKZ.MaxLength = 11;
			this.tbKZ.MaxValue = 2147483647;
			this.tbKZ.MinValue = -2147483647;
			this.tbKZ.Name = "tbKZ";
			this.tbKZ.Protected = false;
			this.tbKZ.Size = new System.Drawing.Size(80, 21);
			this.tbKZ.TabForwardHandling = true;
			this.tbKZ.TabIndex = 0;
			// 
			// fgbKonten
			// 
			this.fgbKonten.Activated = false;
			this.fgbKonten.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.fgbKonten.Controls.Add(this.lvKonten);
			this.fgbKonten.ForeColor = System.Drawing.Color.Black;
			this.fgbKonten.Location = new System.Drawing.Point(0, 160);
			this.fgbKonten.Name = "fgbKonten";
			this.fgbKonten.Size = new System.Drawing.Size(512, 376);
			this.fgbKonten.TabIndex = 1;
			this.fgbKonten.TabStop = false;
			this.fgbKonten.Text = "Sachkonten";
			// 
			// lvKonten
			// 
			this.lvKonten.AllowColumnReorder = true;
			this.lvKonten.BackColor = System.Drawing.SystemColors.Window;
			this.lvKonten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung});
			this.lvKonten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKonten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKonten.FullRowSelect = true;
			this.lvKonten.GridLines = true;
			this.lvKonten.HideSelection = false;
			this.lvKonten.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Löschen;
			this.lvKonten.Location = new System.Drawing.Point(3, 17);
			this.lvKonten.MultiSelect = false;
			this.lvKonten.Name = "lvKonten";
			this.lvKonten.Protected = false;
			this.lvKonten.Size = new System.Drawing.Size(506, 356);
			this.lvKonten.TabIndex = 0;
			this.lvKonten.View = System.Windows.Forms.View.Details;
			this.lvKonten.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKonten_ItemLöschen);
			this.lvKonten.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKonten_ItemHinzufügen);
			this.lvKonten.SelectedIndexChanged += new System.EventHandler(this.lvKonten_SelectedIndexChanged);
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 61;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 377;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Extended = true;
			this.ucSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.Size = new System.Drawing.Size(456, 568);
			this.ucSuchPanel.TabIndex = 46;
			this.ucSuchPanel.Typ = null;
			// 
			// UStAufbauFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(992, 653);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "UStAufbauFormular";
			this.Text = "Umsatzsteuer";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabKonten.ResumeLayout(false);
			this.gbAllgemein.ResumeLayout(false);
			this.fgbKonten.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	//</ÜCWizard>
	}
}
