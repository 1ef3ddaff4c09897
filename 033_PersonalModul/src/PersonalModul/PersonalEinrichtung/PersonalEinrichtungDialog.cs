/*
 * Backs a tabbed settings dialog for the personnel module that edits one PersonalEinrichtung
 * record: month and year closings, leave types with the rule for remaining leave, holidays per
 * federal state, absence types, and database cleanup. Entering a tab sets aktRolle and locks that
 * tab's controls when the role lacks write access. MaskenLaden refills the selected tab, or every
 * tab once bearbeiten is set, and UpdateButtons then enables the toolbar from editiermodus, the
 * focused group and the list selection. Neu, Bearbeiten and Löschen dispatch by selected tab.
 * Speichern copies control values into personaleinrichtung, may rewrite the booking month, saves
 * and reloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Betriebskalender.Kalender;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PersonalModul.PersonalEinrichtung.Fehlzeitart;
using PersonalModul.PersonalEinrichtung.Jahresabschluss;
using PersonalModul.PersonalEinrichtung.Monatsabschluss;
using PersonalModul.PersonalEinrichtung.Urlaubsart;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace PersonalModul.PersonalEinrichtung
{
	/// <summary>
	/// Summary description for PersonalEinrichtung.
	/// </summary>
	public partial class PersonalEinrichtungDialog : ZephirBaseForm2
	{
		/// <summary>
		/// The record behind Datensatz; every load and save goes through it, and UpdateButtons
		/// enables Save and Discard from its Modified flag.
		/// </summary>
		private PersonalEinrichtung personaleinrichtung;
		/// <summary>
		/// Holidays with a moving date for the current state and the database year;
		/// BeweglicheFeiertageLaden replaces it, and it is handed to
		/// BenutzerdefinierteFeiertageDialog.
		/// </summary>
		public List<BeweglicherFeiertag> beweglicheFeiertage;

		/// <summary>
		/// Set once editing starts; while true, MaskenLaden loads every tab instead of only the
		/// selected one.
		/// </summary>
		private bool bearbeiten;
		/// <summary>
		/// True after a full load in edit mode; while false, each tab switch triggers MaskenLaden
		/// again.
		/// </summary>
		private bool geladen;
		/// <summary>
		/// Changed only in cobBundesland_SelectedIndexChanged; every holiday query in this class
		/// uses it, and moving holidays load only when it is 1 or more.
		/// </summary>
		private int BundeslandID;
		private IContainer components;
		private ZephirTabControl tcFormular;
		private TabPage tpFeiertage;
		private FocusableGroupBox grpFeiertage;
		private Button buBenutzerdefiniert;
		private ZephirLabel label5;
		public ZephirComboBox cobBundesland;
		private ZephirLabel label4;
		private TabPage tpUArt;
		private GroupBox groupBox2;
		private ZephirRadioButton raKeinVerfall;
		private ZephirRadioButton raVerfall;
		private ZephirDatePicker ucdateVerfallen;
		private GroupBox groupBox3;
		private Button buJaAbschluss;
		private Button buMonatsabschluss;
		private ColumnHeader chMonate;
		private ColumnHeader chJahre;
		private ZephirLabel label1;
		private ZephirLabel label2;
		private ZephirLabel label3;
		private ZephirLabel label6;
		private ZephirLabel label7;
		/// <summary>
		/// Holds the booking month as "MM/yyyy"; it is editable only while its Protected flag is
		/// cleared, which happens only when a first closing must be set.
		/// </summary>
		private IntegerTextBox tbBuchungsjahr;
		private ZephirTextBox tbBuchungsmonat;
		private TabPage tpAbschluss;
		private ZephirListView lvMonate;
		private ZephirListView lvJahre;
		private ZephirTextBox tbFolgemonat;
		private TabPage tpFehlzeiten;
		private Button buReset;
		private FocusableGroupBox grpUArt;
		private EditableListView lvUrlaubsarten;
		private ColumnHeader chNr;
		private ColumnHeader chUArt;
		private ColumnHeader chAbgezogen;
		private ColumnHeader chBezahlt;
		private ColumnHeader chBeschreibg;
		private FocusableGroupBox grpFArt;
		private EditableListView lvFehlzeiten;
		private ColumnHeader chFehlNr;
		private ColumnHeader chBez;
		private ColumnHeader chEntschuldigt;
		private ColumnHeader chBezahlung;
		private ColumnHeader chBem;
		private EditableListView lvFeiertage;
		private ColumnHeader chFeiertag;
		private ColumnHeader chDatum;
		private ColumnHeader chSystem;
        private TabPage tpDatenbank;
		private GroupBox gblöschen;
		private ZephirLabel label8;
        private ZephirComboBox cobAlter;
		private ZephirButton buBereinigen;
		private ZephirLabel laMandantenverwaltung;
		private ZephirLabel zephirLabel1;
		private Button buMandantenverwaltung;
		private ZephirCheckBox cbAusscheiden;
		private ZephirCheckBox cbAutomatischlöschen;
		private ColumnHeader chGesperrt;
		private ZephirCheckBox chbxGesperrteFT;

		/// <summary>
		/// Runs the single-argument constructor first, so the form and its controls exist before
		/// Bearbeiten can switch into edit mode.
		/// </summary>
		public PersonalEinrichtungDialog(User User, bool Bearbeiten) : this(User)
		{
			if (Bearbeiten)
				this.Bearbeiten();

		}
		
		/// <summary>
		/// Lets the base form reach the record being edited; Speichern returns true early when this
		/// is null.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get { return personaleinrichtung; }
		}

		/// <summary>
		/// Returns the leave-type or absence-type list, whichever group has focus; null when
		/// neither has focus, so the holiday list is never returned here.
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get
			{
				if (grpUArt.Activated)
					return lvUrlaubsarten;
				else if (grpFArt.Activated)
					return lvFehlzeiten;
				return null;
			}

		}
		/// <summary>
		/// Acts in two ways: when already in edit mode with a selection on the leave, absence or
		/// holiday tab, it edits that entry; otherwise it switches the whole dialog into edit mode
		/// and loads every tab. A missing write permission for aktRolle makes it do nothing.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
				return;
            try
            {
            
			// Only one of these three blocks can run, because each tests a different selected tab;
			// each returns so the general edit-mode switch below is skipped.
			if (editiermodus && tcFormular.SelectedTab == tpUArt && lvUrlaubsarten.SelectedItems.Count >0)
			{
				UrlaubsartBearbeiten();
				return;
			}

			if (editiermodus && tcFormular.SelectedTab == tpFehlzeiten && lvFehlzeiten.SelectedItems.Count >0)
			{
					FehlzeitartBearbeiten();
					return;
			}

			if (editiermodus && tcFormular.SelectedTab == tpFeiertage)
			{
				BenutzerdefFeiertagBearbeiten();
				return;
			}


			// A record already in edit mode is left alone, so a second call does not reload and
			// reset the controls.
			if (personaleinrichtung.Editiermodus)
				return;
			// When QueryEditmode reports true the masks are reloaded first; the edit-mode load
			// below then runs in either case.
			if (personaleinrichtung.QueryEditmode()) MaskenLaden();
			bearbeiten = true;
			Editiermodus(true);
			MaskenLaden();
			// The expiry date stays locked while the "no expiry" option is chosen, matching
			// ContentChange_raKeinVerfall.
			if (raKeinVerfall.Checked)
				ucdateVerfallen.Protected = true;
			// The closing tab stays read-only in edit mode; the booking month is unlocked only by
			// the first-closing block below.
			SetEditable(tpAbschluss, false);

            //Buchungsmonat Editierbar machen
            if (Monatsabschluss.Monatsabschluss.ErstabschlussFestlegen)
            {
                // Prefills the booking month from the database date, e.g. March 2024 gives
                // "03/2024", unlocks the field, focuses it and selects its text.
                DateTime D = User.Current.Datenbankverbindung.GetDate();
                
                string monat;
                // Months below 10 get a leading zero so the text matches the seven-character
                // "MM/yyyy" format that StringIsCustomFormat requires.
                if (D.Month < 10)
                    monat = "0" + D.Month.ToString() + "/" + D.Year.ToString();
                else monat = D.Month.ToString() + "/" + D.Year.ToString();
                tbBuchungsmonat.Text = monat;
                ActiveControl = tbBuchungsmonat;
                tbBuchungsmonat.SelectAll();
                tbBuchungsmonat.Protected = false;
                // Sets a default of 5 years for the cleanup age in this first-setup path.
                cobAlter.SelectedItem = 5;
                // Marks the record as changed so Save is enabled and the prefilled month can be
                // stored without further input.
                DatensatzWurdeVerändert();
            }
			// Blocks further reloads on tab switches, since all tabs were loaded above.
			geladen = true;


			UpdateButtons();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Laden"));
            }
		}

		/// <summary>
		/// Edits the selected holiday according to the type stored in its Tag: user-defined
		/// holidays open the full dialog, system and moving holidays only get a dialog that toggles
		/// their blocked status. The list is reloaded afterwards.
		/// </summary>
		private void BenutzerdefFeiertagBearbeiten()
		{
			var selItems = lvFeiertage.SelectedItems;
			if (selItems.Count > 0 && selItems[0].Tag != null)
			{
				string feiertag = selItems[0].Text;
				
				// Rows from FeiertageLaden carry a BenutzerdefinierterFeiertag; rows from
				// BeweglicheFeiertageLaden carry a BeweglicherFeiertag, which the else branch
				// handles.
				var Tag = selItems[0].Tag as BenutzerdefinierterFeiertag;
                if(Tag != null)
                {
                    // User-defined holidays open the full editor for the current state.
                    if (Tag.Benutzerdef)
                    {
						using (BenutzerdefinierteFeiertageDialog bfd = new BenutzerdefinierteFeiertageDialog(Tag, this.BundeslandID, beweglicheFeiertage))
						{
							bfd.ShowDialog(this);
						}
                    }
                    else
                    {
						// System holidays can only be switched between deaktiviert and aktiv; the
						// new status is saved only when the dialog returns OK.
						using (GesperrterFT gft = new GesperrterFT())
						{
							gft.ckbxDeaktivieren.Checked = (Tag.Status == FeiertagStatus.deaktiviert);
							if (gft.ShowDialog(this) == DialogResult.OK)
							{
								Tag.Status = (gft.ckbxDeaktivieren.Checked) ? FeiertagStatus.deaktiviert : FeiertagStatus.aktiv;
								Tag.Save();
							}
						}
                    }

                    MaskenLaden();
                }
                else
                {
                    // Moving holidays are saved per state, so Save needs BundeslandID.
                    BeweglicherFeiertag beweglicherFeiertag = selItems[0].Tag as BeweglicherFeiertag;
                    if(beweglicherFeiertag != null)
                    {
						using (GesperrterFT gft = new GesperrterFT())
						{
							gft.ckbxDeaktivieren.Checked = (beweglicherFeiertag.Status == FeiertagStatus.deaktiviert);
							if (gft.ShowDialog(this) == DialogResult.OK)
							{
								beweglicherFeiertag.Status = (gft.ckbxDeaktivieren.Checked) ? FeiertagStatus.deaktiviert : FeiertagStatus.aktiv;
								beweglicherFeiertag.Save(this.BundeslandID);
							}
						}
						MaskenLaden();
					}
                }
			}
		}

		/// <summary>
		/// Deletes the selected holiday only when its row text equals the name of a user-defined
		/// holiday of the current state; system holidays never match. With duplicate names only the
		/// first match is asked about and deleted.
		/// </summary>
		private void BenutzerdefFeiertagLöschen()
		{
			if (lvFeiertage.SelectedItems.Count > 0 && lvFeiertage.SelectedItems[0].Tag != null)
			{
				string feiertag = lvFeiertage.SelectedItems[0].Text;
				// The lookup goes by name, because the row text of a user-defined holiday is its
				// untranslated Bezeichnung, as FeiertageLaden writes it.
				foreach (BenutzerdefinierterFeiertag ft in personaleinrichtung.AlleFeiertageDiesesBundeslandes(BundeslandID))
				{
					if (ft.Bezeichnung == feiertag && ft.Benutzerdef == true)
					{
						if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher, dass Sie diesen Feiertag löschen möchten?"),  Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							// Deletes directly in the database by FeiertagID, without going
							// through the holiday object.
							dbConn.nonquery("DELETE FROM feiertage WHERE FeiertagID=" + ft.FeiertagID,Array.Empty<Parameter>());
						}

						// The list is reloaded after the question whether or not the user
						// confirmed, and the loop ends at the first match.
						MaskenLaden();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Appends the moving holidays of the current state to lvFeiertage without clearing it;
		/// FeiertageLaden empties the list first and calls this method last.
		/// </summary>
		public void BeweglicheFeiertageLaden()
		{
            beweglicheFeiertage.Clear();

            // Replaces the list object with the holidays for the state and the year of the
            // database date, e.g. every moving holiday of 2024 while the server date is in 2024.
            beweglicheFeiertage = BeweglicherFeiertag.GetBeweglicheFeiertage(BundeslandID, User.Current.Datenbankverbindung.GetDateTime().Year);

            bool gesperrte = chbxGesperrteFT.Checked;            

            foreach (var gft in beweglicheFeiertage)
            {
				// With the hide-blocked box ticked, deactivated holidays are skipped here but stay
				// in beweglicheFeiertage.
				if (gesperrte && gft.Status == FeiertagStatus.deaktiviert)
					continue;

				// Moving holidays are always marked in the System column, and blocked ones also
				// get the marker in the Gesperrt column.
				var LVI = new ListViewItem(new string[lvFeiertage.Columns.Count]);
				LVI.Tag = gft;
				LVI.SubItems[chFeiertag.Index].Text = gft.Feiertagsname;
				LVI.SubItems[chDatum.Index].Text = gft.Feiertagsdatum.ToShortDateString();
				LVI.SubItems[chSystem.Index].Text = punkt;
				if (gft.Status == FeiertagStatus.deaktiviert)
					LVI.SubItems[chGesperrt.Index].Text = punkt;

				lvFeiertage.Items.Add(LVI);
				
            }
			// Sorts the whole list by the date column, so moving and fixed holidays end up mixed.
			lvFeiertage.SortBy(chDatum.Index, true);
        }

		/// <summary>
		/// Writes the month before the entered booking month into the monthly-closing row with ID
		/// 0, and jahr − 1 (taken before any year change) into the yearly-closing row with ID 0.
		/// "03/2024" stores month 2/2024 and year 2023; "01/2024" stores month 12/2023 and year
		/// 2023.
		/// </summary>
		private void BuchungsmonatFestlegen()
		{
			// Relies on the "MM/yyyy" layout that Speichern has already checked: characters 3–6
			// are the year and 0–1 the month.
			int jahr = Int32.Parse(tbBuchungsmonat.Text.Substring(3, 4));
			int monat = Int32.Parse(tbBuchungsmonat.Text.Substring(0, 2)); 
			// Computed before the January rollover below changes jahr.
			int monat_old = jahr - 1;
			// January rolls back to December of the previous year.
			if (monat == 1)
			{
				monat = 12;
				jahr--;
			}
			else
				monat--;

			User.Current.Datenbankverbindung.UpdateValues("PMonatsabschluss", "PMonatsabschlussID=0", new Parameter("jahr", jahr), new Parameter("monat", monat));
			User.Current.Datenbankverbindung.UpdateValues("UJahresabschluss", "UJahresabschlussID=0", new Parameter("jahr", monat_old));
		}


		/// <summary>
		/// No print layout exists for this dialog, so both printing paths only show a message.
		/// </summary>
		protected override void Drucken()
		{
			MessageBox.Show(this,
				Sprachtools.Translate(
					"Es wurde leider kein passendes Formular gefunden.\n" +
					"Bitte wenden Sie sich an Ihren Fachhändler."),
					Sprachtools.Translate("Hilfe"),
				MessageBoxButtons.OK);
		}

		/// <summary>
		/// Datenfelder editierbar machen
		/// </summary>
		protected override void Editiermodus(bool Editable)
		{
			// Sets the shared flag that Bearbeiten, Löschen, UpdateButtons and the list handlers
			// test, then applies the state to every tab.
			editiermodus = Editable;
			foreach (TabPage tbp in tcFormular.TabPages)
			{
				SetEditable(tbp, Editable);
			}
		}

		/// <summary>
		/// Opens the absence-type dialog on the object in the row's Tag; the row is refreshed
		/// afterwards whatever the dialog result, so changes already made to the object show up.
		/// </summary>
		private void FehlzeitartBearbeiten()
		{
			if (lvFehlzeiten.SelectedItems.Count == 0 || lvFehlzeiten.SelectedItems[0].Tag == null)
				return;
			
			using (FehlzeitartDialog frm = new FehlzeitartDialog((Fehlzeitart.Fehlzeitart)lvFehlzeiten.SelectedItems[0].Tag))
			{
				frm.ShowDialog(this);
			}
			// Refreshing reads the object again rather than the dialog, so it shows the object's
			// current values.
			UpdateFehlzeitArtItem(lvFehlzeiten.SelectedItems[0]);
			
		}

		/// <summary>
		/// Asks for confirmation, deletes the absence type and removes its row; an
		/// ApplicationException from the delete is shown and the row stays.
		/// </summary>
		private void FehlzeitartLöschen()
		{
			if (lvFehlzeiten.SelectedItems.Count == 0 || lvFehlzeiten.SelectedItems[0].Tag == null)
				return;
			
			var fehlzeit = (Fehlzeitart.Fehlzeitart)lvFehlzeiten.SelectedItems[0].Tag;
			if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass, Sie diese Fehlzeitart löschen wollen."),  Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				try
				{
					// The row is removed only after Delete succeeds, so a failed delete leaves the
					// list unchanged.
					fehlzeit.Delete();
					lvFehlzeiten.DeleteItem(fehlzeit);
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex, Sprachtools.Translate("Löschen"));
				}
			}
		}

		/// <summary>
		/// Rebuilds the absence-type list from every stored type and sorts it.
		/// </summary>
		private void FehlzeitartLaden()
		{
			lvFehlzeiten.Empty();
			foreach (Fehlzeitart.Fehlzeitart fehlzeit in Fehlzeitart.Fehlzeitart.AlleLaden())
			{
				// The entry with ID 0 is never listed, so it cannot be edited or deleted here.
				if (fehlzeit.ID == 0) continue;
				var LVI = new ListViewItem(new string[lvFehlzeiten.Columns.Count]);
				LVI.Tag = fehlzeit;
				lvFehlzeiten.Items.Add(LVI);
				UpdateFehlzeitArtItem(LVI);
			}

			lvFehlzeiten.SortBy();
		}

        /// <summary>
        /// Adds an absence type, switching to edit mode first if needed so the toolbar and lists
        /// are usable afterwards.
        /// </summary>
        private void FehlzeitartNeu()
		{
			// When QueryEditmode reports true the masks are reloaded first, the same step that
			// Bearbeiten takes.
			if (personaleinrichtung.QueryEditmode()) MaskenLaden();
			if (!editiermodus)
			{
				Editiermodus(true);
				bearbeiten = true;
				MaskenLaden();
				geladen = true;
			}

            // The new object is created before the dialog opens; on OK it becomes a new selected
            // row, and on cancel Delete is called on it.
            var dlgFZA = new Fehlzeitart.Fehlzeitart(user);
            using (FehlzeitartDialog frmNew = new FehlzeitartDialog(dlgFZA))
            {
				// Only OK adds a row; the row is selected and focused so the toolbar reflects it
				// at once.
				if (frmNew.ShowDialog(this) == DialogResult.OK)
				{
					var LVI = new ListViewItem(new string[lvFehlzeiten.Columns.Count]);
					LVI.Tag = dlgFZA;
					lvFehlzeiten.Items.Add(LVI);
					LVI.Selected = true;
					LVI.Focused = true;
					UpdateFehlzeitArtItem(LVI);
				}
				else
					dlgFZA.Delete();
			}

		}

		/// <summary>
		/// Empties lvFeiertage and fills it from the given list, which must hold only
		/// BenutzerdefinierterFeiertag items because of the cast in the loop; moving holidays are
		/// appended after it when a state is selected.
		/// </summary>
		public void FeiertageLaden(IList HauptFeiertagsListe)
		{
            bool gesperrte = chbxGesperrteFT.Checked;
			lvFeiertage.Empty();
			// Blocked holidays are skipped only while the hide box is ticked; the underlying list
			// is not changed.
			foreach (BenutzerdefinierterFeiertag ft in HauptFeiertagsListe)
            {
                if (gesperrte && ft.Status == FeiertagStatus.deaktiviert)
                    continue;
                string strDatum = "";
                var LVI = new ListViewItem(new string[lvFeiertage.Columns.Count]);
				LVI.Tag = ft;
				// System names go through translation while user-defined names are shown as
				// stored, which keeps the name match in BenutzerdefFeiertagLöschen and
				// UpdateButtons working.
				if (ft.Benutzerdef)
					LVI.SubItems[chFeiertag.Index].Text = ft.Bezeichnung;
				else
					LVI.SubItems[chFeiertag.Index].Text = Sprachtools.TranslateVar(ft.Bezeichnung);

				if (ft.Datum.Year > 0)
					strDatum = ft.Datum.ToShortDateString();
				
				LVI.SubItems[chDatum.Index].Text = strDatum;
				// The marker in the System column is what separates fixed system holidays from
				// user-defined ones in the list.
				if (!ft.Benutzerdef)
					LVI.SubItems[chSystem.Index].Text = punkt;
                if (ft.Status == FeiertagStatus.deaktiviert)
                    LVI.SubItems[chGesperrt.Index].Text = punkt;

				lvFeiertage.Items.Add(LVI);

			}
			// Without a state (ID 0 or below) no moving holidays are added.
			if (BundeslandID >=1)
				BeweglicheFeiertageLaden();
		}

		/// <summary>
		/// Lists every yearly closing in the order AlleAbschlüsse returns them; null leaves the
		/// list empty.
		/// </summary>
		private void JahresListViewLaden()
		{
			lvJahre.Items.Clear();
			int[] abschlüsse = Jahresabschluss.Jahresabschluss.AlleAbschlüsse();
			if (abschlüsse == null)
				return;
			// The countdown still reads the array front to back: for three entries i runs 3, 2, 1
			// and the index runs 0, 1, 2.
			for (int i = abschlüsse.Length; i > 0; i--)
			{
				var LVI = new ListViewItem(new string[lvJahre.Columns.Count]);
				LVI.Tag = abschlüsse[abschlüsse.Length - i];
				LVI.SubItems[chJahre.Index].Text = abschlüsse[abschlüsse.Length - i].ToString();
				lvJahre.Items.Add(LVI);
			}
		}

        /// <summary>
        /// Deletes the selected entry of the current tab only when the toolbar delete button is
        /// enabled; each tab's branch tests a different selected tab, so at most one runs.
        /// </summary>
        protected override void Löschen()
        {
            if (!tsLöschen.Enabled)
                return;
            if (editiermodus && tcFormular.SelectedTab == tpUArt && lvUrlaubsarten.SelectedItems.Count > 0)
            {
                UrlaubsartLöschen();
            }

            if (editiermodus && tcFormular.SelectedTab == tpFehlzeiten && lvFehlzeiten.SelectedItems.Count > 0)
            {
                FehlzeitartLöschen();
            }

            if (editiermodus && tcFormular.SelectedTab == tpFeiertage)
            {
                BenutzerdefFeiertagLöschen();
            }
            UpdateButtons();
        }

        /// <summary>
        /// Fills the age list with 1 to 9 years and shows the stored cleanup settings.
        /// </summary>
        private void LöschenLaden()
        {
            cobAlter.Items.Clear();
            for (int i = 1; i < 10; i++)
                cobAlter.Items.Add(i);

            // Selects the item equal to the stored age; the setup path in Bearbeiten preselects 5.
            cobAlter.SelectedItem = personaleinrichtung.alter;
            cbAutomatischlöschen.Checked = personaleinrichtung.automatischlöschen;
            cbAusscheiden.Checked = personaleinrichtung.automatischentlassen;
        }

		/// <summary>
		/// Reloads controls for the selected tab, or for every tab when bearbeiten is set, so tabs
		/// switched to later in edit mode need no reload.
		/// </summary>
		protected override void MaskenLaden()
		{
			// editiermodus is cleared during the reload and restored at the end, so any code that
			// checks it while the lists are refilled sees non-edit mode.
			bool ed = editiermodus;
			editiermodus = false;
			// Derives the booking year, booking month and following month from the last monthly
			// closing.
			if (tcFormular.SelectedTab == tpAbschluss || bearbeiten)
			{
				Monatsabschluss.Monatsabschluss mm = Monatsabschluss.Monatsabschluss.LetzterMonatsabschluss();
				int ja = Jahresabschluss.Jahresabschluss.LetzterJahresabschluss();
				user.Datenbankverbindung.GetDate();
				MonatsListViewLaden();
				JahresListViewLaden();

				// Without any yearly closing the year field is cleared, but a monthly closing
				// below sets it again.
				if (ja == 0)
					tbBuchungsjahr.Text = "";
                if(mm.Jahr == 0)
                {
                    tbBuchungsmonat.Text = "";
                    tbFolgemonat.Text = "";
                }
				else
				{
					string aktmonat, nächsterMonat;
				    // December rolls over: a last closing of 12/2023 gives booking year 2024,
				    // month "01/2024" and following month "02/2024".
				    if (mm.Monat == 12)
				    {
				        tbBuchungsjahr.Value = mm.Jahr + 1;
				        aktmonat = String.Format("01/{0}", mm.Jahr+1);
				        nächsterMonat = String.Format("02/{0}", mm.Jahr + 1);
				    }
				    else
				    {
				        tbBuchungsjahr.Value = mm.Jahr;
				        // Otherwise the month after the last closing is current: 03/2023 gives
				        // "04/2023" and "05/2023", while 11/2023 gives "12/2023" and "01/2024".
				        aktmonat = String.Format("{0:00}/{1}", mm.Monat + 1, mm.Jahr);
				        if (mm.Monat + 1 == 12)
				            nächsterMonat = String.Format("01/{0}", mm.Jahr + 1);
				        else
                            nächsterMonat = String.Format("{0:00}/{1}", mm.Monat+2, mm.Jahr);
				    }
					tbBuchungsmonat.Text = aktmonat;
					tbFolgemonat.Text = nächsterMonat;


				}
			}
			// Loads the residual-leave rule, the expiry date and the leave types.
			if (tcFormular.SelectedTab == tpUArt || bearbeiten)
			{
				raVerfall.Checked = personaleinrichtung.RestansprücheVerfallen;
				ucdateVerfallen.ZephirValue = personaleinrichtung.dateVerfall;
				raKeinVerfall.Checked = personaleinrichtung.Restansprüche;
				UrlaubsartLaden();
			}
			if (tcFormular.SelectedTab == tpFehlzeiten || bearbeiten)
			{
				FehlzeitartLaden();
			}

			// Falls back to the client's default state when none is selected; that selection fires
			// cobBundesland_SelectedIndexChanged, which updates BundeslandID.
			if (tcFormular.SelectedTab == tpFeiertage || bearbeiten)
			{
				// Only a missing selection is replaced, so a state the user picked survives
				// reloads.
				if (cobBundesland.SelectedIndex < 0)
				{
					cobBundesland.SelectedID = user.Mandant.DefaultBundID;
				}
				// The main list is loaded for the state first, and then its holidays are shown.
				personaleinrichtung.Lade_HauptFeiertagsListe(BundeslandID);
				FeiertageLaden(personaleinrichtung.AlleFeiertageDiesesBundeslandes(BundeslandID));
			}
            if (tcFormular.SelectedTab == tpDatenbank || bearbeiten)
            {
                LöschenLaden();
            }
			// Restores the edit flag before the buttons are recomputed, so the toolbar matches the
			// actual mode.
			editiermodus = ed;
			UpdateButtons();
		}

		/// <summary>
		/// Lists the months already closed in one year, shown by month name.
		/// </summary>
		private void MonatsListViewLaden()
		{
			lvMonate.Items.Clear();
            int[] abschlüsse;
            
            // With no monthly closing the current database year is shown; otherwise the year after
            // the last yearly closing, e.g. months of 2023 after a yearly closing for 2022.
            if(Monatsabschluss.Monatsabschluss.LetzterMonatsabschluss() == null) 
            {
		        abschlüsse = Monatsabschluss.Monatsabschluss.AlleAbschlüsseDesJahres(dbConn.GetDate().Year);
            }
            else
            {
                 abschlüsse = Monatsabschluss.Monatsabschluss.AlleAbschlüsseDesJahres(Jahresabschluss.Jahresabschluss.LetzterJahresabschluss() + 1);
            }
            
			if (abschlüsse == null)
				return;
			// Same front-to-back traversal as in JahresListViewLaden.
			for (int i = abschlüsse.Length; i > 0; i--)
			{
				var LVI = new ListViewItem(new string[lvMonate.Columns.Count]);
				LVI.Tag = abschlüsse[abschlüsse.Length - i];

				// Maps 1 to 12 to month names; any other value leaves the cell empty but still
				// adds the row.
				switch (abschlüsse[abschlüsse.Length - i])
				{
					case 1:
						LVI.SubItems[chMonate.Index].Text = Monat.Januar.Bezeichnung;
						break;
					case 2:
						LVI.SubItems[chMonate.Index].Text = Monat.Februar.Bezeichnung;
						break;
					case 3:
						LVI.SubItems[chMonate.Index].Text = Monat.März.Bezeichnung;
						break;
					case 4:
						LVI.SubItems[chMonate.Index].Text = Monat.April.Bezeichnung;
						break;
					case 5:
						LVI.SubItems[chMonate.Index].Text = Monat.Mai.Bezeichnung;
						break;
					case 6:
						LVI.SubItems[chMonate.Index].Text = Monat.Juni.Bezeichnung;
						break;
					case 7:
						LVI.SubItems[chMonate.Index].Text = Monat.Juli.Bezeichnung;
						break;
					case 8:
						LVI.SubItems[chMonate.Index].Text = Monat.August.Bezeichnung;
						break;
					case 9:
						LVI.SubItems[chMonate.Index].Text = Monat.September.Bezeichnung;
						break;
					case 10:
						LVI.SubItems[chMonate.Index].Text = Monat.Oktober.Bezeichnung;
						break;
					case 11:
						LVI.SubItems[chMonate.Index].Text = Monat.November.Bezeichnung;
						break;
					case 12:
						LVI.SubItems[chMonate.Index].Text = Monat.Dezember.Bezeichnung;
						break;

				}
				lvMonate.Items.Add(LVI);
			}
		}
        /// <summary>
        /// Creates an entry for the current tab; leave and absence types also need their group to
        /// have focus, holidays only need the tab.
        /// </summary>
        protected override void Neu()
        {
            if (tcFormular.SelectedTab == tpUArt && grpUArt.Activated)
            {
                UrlaubsartNeu();
            }
            else if (tcFormular.SelectedTab == tpFehlzeiten && grpFArt.Activated)
            {
                FehlzeitartNeu();
            }
            else if (tcFormular.SelectedTab == tpFeiertage)
            {
                NeuenBenutzerdefFeiertagAnlegen();
            }
            UpdateButtons();
        }

		/// <summary>
		/// Forces edit mode and loads all tabs, adds a new user-defined holiday for the selected
		/// state and opens its editor.
		/// </summary>
		private void NeuenBenutzerdefFeiertagAnlegen()
		{
				editiermodus = true;
				bearbeiten = true;
                
                // Uses the combo box's current ID, which cobBundesland_SelectedIndexChanged has
                // already copied into BundeslandID.
                BenutzerdefinierterFeiertag vft = new BenutzerdefinierterFeiertag(user, cobBundesland.SelectedID);
                // The new holiday joins BenutzerdefFeiertagsListe before the dialog opens,
                // whatever the dialog's result.
                this.personaleinrichtung.BenutzerdefFeiertagsListe.Add(vft);

				using (BenutzerdefinierteFeiertageDialog bfd = new BenutzerdefinierteFeiertageDialog(vft, cobBundesland.SelectedID, beweglicheFeiertage))
				{
					bfd.ShowDialog(this);
				}
				
                UpdateButtons();
                // Setting bearbeiten above makes this reload cover every tab.
                MaskenLaden();
		}

		protected override void Schnelldrucken()
		{
		}
		/// <summary>
		/// Validates the controls, copies them into personaleinrichtung, optionally rewrites the
		/// booking month, saves and reloads. Returns false on a disabled Save button, a failed
		/// check or an ApplicationException, and true after a successful save.
		/// </summary>
		protected override bool Speichern()
		{
			if (!tsSpeichern.Enabled)
				return false;

			// With no record there is nothing to store, which counts as success.
			if (Datensatz == null) return true;

			// Stops on the first control that fails its own validation.
			if (!ValidateAllControls(this))
				return false;
			if (personaleinrichtung != null)
			{
				try
				{
					// The booking month is checked only when it was unlocked for the first-closing
					// setup.
					if (!tbBuchungsmonat.Protected)
					{
						// umgewandelt anhand des Buchungsmonatfelds
						string buchungsmonat = tbBuchungsmonat.Text;
						// A single-digit month is padded, e.g. "3/2024" (six characters, '/' at
						// index 1) becomes "03/2024", and the padded text is written back to the
						// field.
						if ((buchungsmonat.Length == 6) && (buchungsmonat[1] == '/'))
						{
							buchungsmonat = "0" + buchungsmonat;
							tbBuchungsmonat.Text = buchungsmonat;
						}
						// Anything else that is not MM/yyyy with a month from 1 to 12 and a year
						// of 1900 or later aborts the save with this message.
						if (!StringIsCustomFormat(tbBuchungsmonat.Text))
							throw new ApplicationException(Sprachtools.Translate(
															"Ungültiges Format.\n" +
															"Bitte geben Sie den Buchungsmonat im Format \"01/1900\" ein.\n" +
															"Der Monat darf nicht kleiner als 01 und nicht größer als 12 sein."));
					}


					// A past expiry date stops saving so the user can correct it.
					if (ucdateVerfallen.ZephirValue != null && ucdateVerfallen.ZephirValue < dbConn.GetDate())
					{
						MessageBox.Show(this, Sprachtools.Translate(
							"Das Datum wann die Restansprüche verfallen muss nach dem aktuellen Datum liegen.\n" +
							"Bitte korrigieren Sie ihre Eingabe."),
							Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return false;
					}

                    // The two radio buttons are stored as two separate flags; buJaAbschluss
                    // refuses to run while both are false.
                    personaleinrichtung.RestansprücheVerfallen = raVerfall.Checked;
					personaleinrichtung.Restansprüche = raKeinVerfall.Checked;
					personaleinrichtung.dateVerfall = ucdateVerfallen.ZephirValue;
					// An empty age selection keeps the previously stored age.
					if(cobAlter.Text != "")
						personaleinrichtung.alter = Convert.ToInt16(cobAlter.Text);
					personaleinrichtung.automatischlöschen = cbAutomatischlöschen.Checked;
					personaleinrichtung.automatischentlassen = cbAusscheiden.Checked;

					// Choosing "expires" with no date aborts the save; the values above are
					// already copied into the record at that point.
					if (raVerfall.Checked && ucdateVerfallen.ZephirValue == null)
						throw new ApplicationException(Sprachtools.Translate("Geben Sie ein Datum ein wann die Urlaubsrestansprüche verfallen sollen."));
					// Runs before personaleinrichtung.Save, and only in the unlocked first-closing
					// case.
					if (!tbBuchungsmonat.Protected)
						BuchungsmonatFestlegen();
					// Save is followed by a reload so the closing fields show the newly written
					// booking month.
					personaleinrichtung.Save();

					UpdateButtons();
					MaskenLaden();
					return true;
				}
				catch (ApplicationException aex)
				{
					ZephirEvents.Notification(aex, Sprachtools.Translate("Eingabefehler"));
					return false;
				}
			}

			return false;
		    
		}

		/// <summary>
		/// Accepts exactly "MM/yyyy" with a month from 01 to 12 and a year of at least 1900:
		/// "02/2024" passes, "13/2024", "02/1899" and "2/2024" fail, and unparsable parts return
		/// false through the catch.
		/// </summary>
		private bool StringIsCustomFormat(String S)
		{
			if (S.Length != 7)
				return false;
			if (S.Substring(2, 1) != "/")
				return false;

			try
			{
				int monat = Int32.Parse(S.Substring(0, 2));
				if (monat < 1 || monat > 12)
					return false;

				// Only the lower bound of the year is checked.
				if (Int32.Parse(S.Substring(3, 4)) < 1900)
					return false;

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Every tab's lock method first adjusts the toolbar and then protects that tab's inputs
		/// and buttons when the role set on entering the tab has no write permission.
		/// </summary>
		private void tpAbschlussSchreibgeschützt()
		{
			ButtonsAnpassen(tsBearbeiten);
			// Checks write permission for the role code set in tpAbschluss_Enter.
			if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
			{
				tbBuchungsjahr.Protected = true;
				tbBuchungsmonat.Protected = true;
				tbFolgemonat.Protected = true;
				lvMonate.Protected = true;
				lvJahre.Protected = true;
				buReset.Enabled = false;
				buMonatsabschluss.Enabled = false;
				buJaAbschluss.Enabled = false;
			}
		}

		private void tpDatenbankSchreibgeschützt()
        {
            ButtonsAnpassen(tsBearbeiten);
            if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
            {
                cbAutomatischlöschen.Protected = true;
				cbAusscheiden.Protected = true;
				cobAlter.Protected = true;
                buBereinigen.Enabled = false;
            }
        }

        private void tpFehlzeitenSchreibgeschützt()
		{
			ButtonsAnpassen(tsBearbeiten);
			if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
			{
				lvFehlzeiten.Protected = true;
			}
		}

		private void tpFeiertageSchreibgeschützt()
		{
			ButtonsAnpassen(tsBearbeiten);
			if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
			{
				cobBundesland.Protected = true;
				lvFeiertage.Protected = true;
				buBenutzerdefiniert.Enabled = false;
			}
		}

		private void tpUArtSchreibgeschützt()
		{
			ButtonsAnpassen(tsBearbeiten);
			if (!User.Current.RolePermission(aktRolle, RoleAccess.Write))
			{
				raKeinVerfall.Protected = true;
				raVerfall.Protected = true;
				lvUrlaubsarten.Protected = true;
			}
		}

		/// <summary>
		/// Recomputes the toolbar and the holiday button from the record's Modified flag,
		/// editiermodus, the focused group and the list selection.
		/// </summary>
		protected override void UpdateButtons()
		{
			// Save and Discard are enabled only while the record has unsaved changes.
			tsVerwerfen.Enabled = (personaleinrichtung != null) && personaleinrichtung.Modified;
			tsSpeichern.Enabled = (personaleinrichtung != null) && personaleinrichtung.Modified;

			// Starts with New, Delete and the holiday button disabled; the branches below enable
			// them for the active context.
			tsLöschen.Enabled = false;
			tsBearbeiten.Enabled = (personaleinrichtung != null) && !editiermodus;
			tsNeu.Enabled = false;
			buBenutzerdefiniert.Enabled = false;

			// In a focused list, Edit and Delete need a selected row that carries an object in its
			// Tag.
			if (editiermodus && grpUArt.Activated)
			{
				tsNeu.Enabled = true;
				tsLöschen.Enabled = false;

				if (lvUrlaubsarten.SelectedItems.Count > 0)
				{
					tsBearbeiten.Enabled = lvUrlaubsarten.SelectedItems[0].Tag != null;
					tsLöschen.Enabled = lvUrlaubsarten.SelectedItems[0].Tag != null;
				}
			}
			else if (editiermodus && grpFArt.Activated)
			{
				tsNeu.Enabled = true;
				tsLöschen.Enabled = false;

				if (lvFehlzeiten.SelectedItems.Count > 0)
				{
					tsBearbeiten.Enabled = lvFehlzeiten.SelectedItems[0].Tag != null;
					tsLöschen.Enabled = lvFehlzeiten.SelectedItems[0].Tag != null;
				}
			}
            else if (editiermodus && tcFormular.SelectedTab == tpFeiertage)
            {
                tsNeu.Enabled = true;
                tsLöschen.Enabled = false;
		
				// On the holiday tab, Edit and Delete are enabled only when the selected row's
				// text is the name of a user-defined holiday, using the same match as
				// BenutzerdefFeiertagLöschen.
				if(lvFeiertage.SelectedItems.Count != 0 && lvFeiertage.SelectedItems[0].Tag != null)
				{
					string feiertag = lvFeiertage.SelectedItems[0].Text;
					foreach (BenutzerdefinierterFeiertag ft in personaleinrichtung.AlleFeiertageDiesesBundeslandes(BundeslandID))
					{
						if (ft.Bezeichnung == feiertag && ft.Benutzerdef == true)
						{
							tsBearbeiten.Enabled = true;
							tsLöschen.Enabled = true;
							break;
						}

					}
				}
				// buBenutzerdefiniert is enabled only on the holiday tab in edit mode.
				buBenutzerdefiniert.Enabled = true;
			}



			// Base-form button handling runs after the rules above and can still change the
			// buttons.
			PrepareButtons(false);
			ButtonsAnpassen(tsBearbeiten);
		}

		/// <summary>
		/// Writes an absence type's number, name, remarks and its excused and paid flags as
		/// translated yes/no into the row; a null row is ignored.
		/// </summary>
		private void UpdateFehlzeitArtItem(ListViewItem LVI)
		{
			if (LVI != null)
			{
				var fehlzeit = (Fehlzeitart.Fehlzeitart)LVI.Tag;

				LVI.SubItems[chFehlNr.Index].Text = fehlzeit.ID.ToString();
				LVI.SubItems[chBem.Index].Text = fehlzeit.Bemerkungen;
				LVI.SubItems[chBez.Index].Text = fehlzeit.Name;
				if (fehlzeit.Entschuldigt)
					LVI.SubItems[chEntschuldigt.Index].Text = Sprachtools.S_Ja;
				else
					LVI.SubItems[chEntschuldigt.Index].Text = Sprachtools.S_Nein;
				if (fehlzeit.Bezahlt)
				{
					LVI.SubItems[chBezahlung.Index].Text = Sprachtools.S_Ja;
				}
				else
				{
					LVI.SubItems[chBezahlung.Index].Text = Sprachtools.S_Nein;
				}
			}
		}

		/// <summary>
		/// Writes a leave type's number, name, description and its deducted and paid flags as
		/// translated yes/no into the row; a null row is ignored.
		/// </summary>
		private void UpdateUrlaubsartItem(ListViewItem LVI)
		{
			if (LVI != null)
			{
				var UA = (Urlaubsart.Urlaubsart)LVI.Tag;
				LVI.SubItems[chNr.Index].Text = UA.UArtID.ToString();
				LVI.SubItems[chUArt.Index].Text = UA.uArt;
				LVI.SubItems[chBeschreibg.Index].Text = UA.uArtBeschreibung;
				bool abgezogen = UA.abgezogen;
				string S = Sprachtools.S_Nein;
				if (abgezogen)
					S = Sprachtools.S_Ja;

				LVI.SubItems[chAbgezogen.Index].Text = S;

				bool bezahlt = UA.bezahlt;
				S = Sprachtools.S_Nein;
				if (bezahlt)
					S = Sprachtools.S_Ja;
				LVI.SubItems[chBezahlt.Index].Text = S;
			}
		}

		/// <summary>
		/// Opens the leave-type dialog on the row's object and refreshes the row afterwards
		/// whatever the dialog result.
		/// </summary>
		private void UrlaubsartBearbeiten()
		{
			if (lvUrlaubsarten.SelectedItems.Count == 0 || lvUrlaubsarten.SelectedItems[0].Tag == null)
				return;
			using (Urlaubsart.UrlaubsartDialog frm = new Urlaubsart.UrlaubsartDialog((Urlaubsart.Urlaubsart) lvUrlaubsarten.SelectedItems[0].Tag))
			{
				frm.ShowDialog(this);
			}
			// The row is refreshed from the object, which the dialog edited directly.
			UpdateUrlaubsartItem(lvUrlaubsarten.SelectedItems[0]);
		}

		/// <summary>
		/// Asks for confirmation, deletes the leave type and removes its row; an
		/// ApplicationException is shown and the row stays.
		/// </summary>
		private void UrlaubsartLöschen()
		{
			if (lvUrlaubsarten.SelectedItems.Count == 0 || lvUrlaubsarten.SelectedItems[0].Tag == null)
				return;
			var uart = (Urlaubsart.Urlaubsart)lvUrlaubsarten.SelectedItems[0].Tag;
			if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher, dass Sie diese Urlaubsart löschen wollen."), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				try
				{
					uart.Delete();
					lvUrlaubsarten.DeleteItem(uart);
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex, Sprachtools.Translate("Löschen"));
				}
			}
		}

		/// <summary>
		/// Rebuilds the leave-type list from every stored type; unlike FehlzeitartLaden it does not
		/// sort afterwards.
		/// </summary>
		private void UrlaubsartLaden()
		{
			lvUrlaubsarten.Empty();
			foreach (Urlaubsart.Urlaubsart uart in Urlaubsart.Urlaubsart.AlleLaden())
			{
				// The entry with UArtID 0 is never listed.
				if (uart.UArtID == 0) continue;
				var LVI = new ListViewItem(new string[lvUrlaubsarten.Columns.Count]);
				LVI.Tag = uart;
				lvUrlaubsarten.Items.Add(LVI);
				UpdateUrlaubsartItem(LVI);
			}
		}


		/// <summary>
		/// Adds a leave type, entering edit mode first in the same way as FehlzeitartNeu.
		/// </summary>
		private void UrlaubsartNeu()
		{
			if (personaleinrichtung.QueryEditmode()) MaskenLaden();
			if (!editiermodus)
			{
				Editiermodus(true);
				bearbeiten = true;
				MaskenLaden();
				geladen = true;
			}
            // Created before the dialog; it is kept as a new selected row on OK, and Delete is
            // called on it otherwise.
            var Neu = new Urlaubsart.Urlaubsart(user);
			using (Urlaubsart.UrlaubsartDialog frmNew = new Urlaubsart.UrlaubsartDialog(Neu))
			{
				if (frmNew.ShowDialog(this) == DialogResult.OK)
				{
					var LVI = new ListViewItem(new string[lvUrlaubsarten.Columns.Count]);
					LVI.Tag = Neu;
					lvUrlaubsarten.Items.Add(LVI);
					LVI.Selected = true;
					LVI.Focused = true;
					UpdateUrlaubsartItem(LVI);
				}
				else
					Neu.Delete();
			}

		}

		/// <summary>
		/// Discards unsaved changes, leaves edit mode, clears bearbeiten and geladen so later tab
		/// switches load only the selected tab again, and reloads.
		/// </summary>
		protected override void Verwerfen()
		{
			if (!tsVerwerfen.Enabled)
				return;
			// Reject restores the record before the controls are reloaded from it.
			personaleinrichtung.Reject();
			BearbeitenVerlassen(true);
			bearbeiten = false;
			geladen = false;
			Editiermodus(false);
			MaskenLaden();
			UpdateButtons();
		}

        #region Control´s
        /// <summary>
        /// Creates a user-defined holiday, the same as the list's add action.
        /// </summary>
        private void buBenutzerdefiniert_Click(object sender, EventArgs e)
		{
			NeuenBenutzerdefFeiertagAnlegen();
		}

		/// <summary>
		/// After confirmation, removes old data relative to the database's current date and time.
		/// </summary>
		private void buBereinigen_Click(object sender, EventArgs e)
        {
			// The message shows the age stored in the record, not an unsaved selection in
			// cobAlter.
			if (MessageBox.Show(this, Sprachtools.Translate("Daten, die älter sind als {0} Jahr werden gelöscht!\nSind Sie sich sicher?", personaleinrichtung.alter.ToString()), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                PersonalEinrichtung.Datenbanklöschen(User.Current.Datenbankverbindung.GetDateTime(), user);
        }

		/// <summary>
		/// Runs the yearly closing after checking the residual-leave rule and, the first time only,
		/// warning that carried-over data becomes final.
		/// </summary>
		private void buJaAbschluss_Click(object sender, EventArgs e)
		{
			try
			{
				// Neither rule set: switches to the leave tab so the user can choose one, then
				// aborts through the notification below.
				if (!personaleinrichtung.Restansprüche && !personaleinrichtung.RestansprücheVerfallen)
				{
					tcFormular.SelectedTab = tpUArt;
					throw new ApplicationException(Sprachtools.Translate("Bitte legen Sie zunächst die Regelung des Anspruches auf Resturlaub fest\nbevor Sie einen Jahresabschluss durchführen."));
				}
				// The extra warning appears only when no yearly closing exists yet; answering No
				// cancels.
				if (Jahresabschluss.Jahresabschluss.AlleAbschlüsse() == null)
				{
					if (MessageBox.Show(this,
										Sprachtools.Translate(
											"Bitte beachten Sie dass die Vortragsdaten nicht mehr geändert werden können!\n" +
											"Möchten Sie fortfahren?"), Sprachtools.Translate("Jahresabschluss"),
										MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						return;
				}

				PersonalEinrichtung.AbschlussDialog(user);
				MaskenLaden();
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Jahresabschluss"));
			}
		}

		/// <summary>
		/// Opens the client management as an MDI child; BeginAddChild and EndAddChild are paired on
		/// both paths.
		/// </summary>
		private void buMandantenverwaltung_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The window is created only when BeginAddChild returns true.
				if (MdiHelper.BeginAddChild(typeof(Mandantenverwaltung), true))
					MdiHelper.EndAddChild(new Mandantenverwaltung(User.Current, true));
			}
			catch (Exception ex)
			{
				// Ends the pending child with null so a failure does not leave the Begin call
				// open.
				MdiHelper.EndAddChild(null);
				ZephirEvents.Notification(ex, Sprachtools.Translate("Mandantenverwaltung"));
			}
		}

		/// <summary>
		/// Runs the monthly closing and reloads so the closing lists and booking fields show the
		/// new state.
		/// </summary>
		private void buMonatsabschluss_Click(object sender, EventArgs e)
		{
			PersonalEinrichtung.MonatsabschlussDialog(user);
			MaskenLaden();
		}

		/// <summary>
		/// After two confirmations, clears all closings and time-recording data in one transaction
		/// and returns to the initial state.
		/// </summary>
		private void buReset_Click(object sender, EventArgs e)
		{
			// Both questions default to No and both must be answered Yes.
			if (MessageBox.Show(this, Sprachtools.Translate("Damit werden die gesamten Einträge in der Arbeitszeiterfassung gelöscht und auf Anfang gesetzt.\nMöchten Sie fortfahren?"), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes
				&& MessageBox.Show(this, Sprachtools.Translate("Sind Sie wirklich sicher, dass Sie ein Reset durchführen wollen?"), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				try
				{
					// The transaction makes all of the statements below take effect together or
					// not at all.
					dbConn.BeginTransaction();
					// Staff and temporary workers are unlinked from every closing first, before
					// the closing rows are deleted.
					dbConn.nonquery("update personal set pmonatsabschlussid=0 where pmonatsabschlussid!=0", Array.Empty<Parameter>());
					dbConn.nonquery("update personal set ujahresabschlussid=0 where ujahresabschlussid!=0", Array.Empty<Parameter>());
					dbConn.nonquery("update leiharbeiter set pmonatsabschlussid=0 where pmonatsabschlussid!=0", Array.Empty<Parameter>());
					dbConn.nonquery("update leiharbeiter set ujahresabschlussid=0 where ujahresabschlussid!=0", Array.Empty<Parameter>());

					// Closing rows with IDs above 0 are deleted; row 0 is kept and zeroed, since
					// BuchungsmonatFestlegen writes to row 0.
					dbConn.nonquery("delete from ujahresabschluss where ujahresabschlussid > 0", Array.Empty<Parameter>());
					// Zeroing row 0 makes the last closing read as year 0, which leads MaskenLaden
					// to clear the booking fields.
					dbConn.nonquery("update ujahresabschluss set jahr=0, bverfallen=0 where ujahresabschlussid=0", Array.Empty<Parameter>());

					dbConn.nonquery("delete from pmonatsabschluss where pmonatsabschlussid > 0", Array.Empty<Parameter>());
					dbConn.nonquery("update pmonatsabschluss set monat=0, jahr=0 where pmonatsabschlussid=0", Array.Empty<Parameter>());

					// Attendance, sick notes, leave, absences, time accounts and carry-over data
					// are all deleted.
					dbConn.nonquery("delete from anwesenheit", Array.Empty<Parameter>());
					dbConn.nonquery("delete from krankmeldungen", Array.Empty<Parameter>());
					dbConn.nonquery("delete from urlaub", Array.Empty<Parameter>());
					dbConn.nonquery("delete from fehlzeit", Array.Empty<Parameter>());
					dbConn.nonquery("delete from arbeitszeitkonto", Array.Empty<Parameter>());
					dbConn.nonquery("delete from pvortragsdaten", Array.Empty<Parameter>());

					// The reload runs after the commit, so the tab shows the emptied state.
					dbConn.Commit();

					MaskenLaden();
				}
				catch (Exception ex)
				{
					// Any error rolls the transaction back and is rethrown as an
					// ApplicationException carrying only the original message, so the success
					// message is skipped.
					dbConn.Rollback();
					throw new ApplicationException(ex.Message);
				}
				// Reached only when the reset block did not throw.
				MessageBox.Show(this, Sprachtools.Translate("Der Resetvorgang wurde erfolgreich abgeschlossen!"), Sprachtools.Translate("Erfolgreich"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Toggling the hide option rebuilds the holiday list for the current state.
		/// </summary>
		private void chbxGesperrteFT_CheckedChanged(object sender, EventArgs e)
		{
			FeiertageLaden(personaleinrichtung.AlleFeiertageDiesesBundeslandes(BundeslandID));
		}

		/// <summary>
		/// Reloads holidays only when the state ID actually changes, keeping BundeslandID in step
		/// with the combo box.
		/// </summary>
		private void cobBundesland_SelectedIndexChanged(object sender, EventArgs e)
		{
			int i = cobBundesland.SelectedID;
			// Selecting the same state again therefore does no database work.
			if (BundeslandID != i)
			{
				BundeslandID = i;
				personaleinrichtung.Lade_HauptFeiertagsListe(BundeslandID);
				FeiertageLaden(personaleinrichtung.AlleFeiertageDiesesBundeslandes(BundeslandID));
			}
		}

		/// <summary>
		/// Locks the expiry date whenever "no expiry" is chosen and unlocks it otherwise.
		/// </summary>
		private void ContentChange_raKeinVerfall(object sender, EventArgs e)
		{
			ucdateVerfallen.Protected = raKeinVerfall.Checked;
		}

		/// <summary>
		/// At most one of the two groups is active; the active group decides what ActiveListView
		/// returns and which branch UpdateButtons uses.
		/// </summary>
		private void grpFArt_GotFocus(object sender, EventArgs e)
		{
			grpUArt.Activated = false;
			grpFArt.Activated = true;
			UpdateButtons();
		}

		/// <summary>
		/// Losing focus clears both flags, so New, Edit and Delete for types turn off until a group
		/// has focus again.
		/// </summary>
		private void grpFArt_LostFocus(object sender, EventArgs e)
		{
			grpUArt.Activated = false;
			grpFArt.Activated = false;
			UpdateButtons();
		}

		private void grpUArt_GotFocus(object sender, EventArgs e)
		{
			grpUArt.Activated = true;
			grpFArt.Activated = false;
			UpdateButtons();
		}

		private void grpUArt_LostFocus(object sender, EventArgs e)
		{
			grpUArt.Activated = false;
			grpFArt.Activated = false;
			UpdateButtons();
		}

		/// <summary>
		/// Returns only when the dialog is not in edit mode and the permission set gives no edit
		/// right; either one lets the action run.
		/// </summary>
		private void lvFehlzeiten_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			// The same guard is used by the other absence-type and leave-type list handlers; the
			// holiday list handlers have none.
			if (!editiermodus && !PermSet.Edit) return;
			FehlzeitartBearbeiten();
		}

		private void lvFehlzeiten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			FehlzeitartNeu();
		}

		private void lvFehlzeiten_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			FehlzeitartLöschen();
		}

		private void lvFehlzeiten_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// Holiday list actions call the holiday methods directly, which check the selection
		/// themselves.
		/// </summary>
		private void lvFeiertage_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			BenutzerdefFeiertagBearbeiten();
		}

		private void lvFeiertage_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			NeuenBenutzerdefFeiertagAnlegen();
		}

		private void lvFeiertage_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
				BenutzerdefFeiertagLöschen();
		}

		private void lvFeiertage_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		private void lvUrlaubsarten_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			UrlaubsartBearbeiten();
		}

		private void lvUrlaubsarten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			UrlaubsartNeu();
		}

		private void lvUrlaubsarten_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (!editiermodus && !PermSet.Edit) return;
			UrlaubsartLöschen();
		}

		private void lvUrlaubsarten_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// Stores the hide-blocked-holidays choice for the user under a fixed key, which the Load
		/// handler reads back.
		/// </summary>
		private void PersonalEinrichtungDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			user.SetBoolValue(typeof(PersonalEinrichtungDialog), "System/Gesperrte Feiertage ausblenden", chbxGesperrteFT.Checked);
		}

		/// <summary>
		/// Restores the stored choice, defaulting to hidden, before attaching the change handler,
		/// so restoring it does not reload the holiday list.
		/// </summary>
		private void PersonalEinrichtungDialog_Load(object sender, EventArgs e)
		{
			chbxGesperrteFT.Checked = user.GetBoolValue(typeof(PersonalEinrichtungDialog), "System/Gesperrte Feiertage ausblenden", true);
            // Attached here rather than in InitializeComponent, so only user changes reload the
            // list.
            this.chbxGesperrteFT.CheckedChanged += new System.EventHandler(this.chbxGesperrteFT_CheckedChanged);
            this.chbxGesperrteFT.Protected = false;
		}

		/// <summary>
		/// The condition reduces to "not yet loaded", so after the full edit-mode load, switching
		/// tabs only updates the buttons.
		/// </summary>
		private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Outside edit mode geladen stays false, so every switch loads the newly selected tab.
			if ((bearbeiten && !geladen) || !geladen)
				MaskenLaden();
			UpdateButtons();
		}

		/// <summary>
		/// Each tab's Enter handler sets the role code that is checked for write permission and
		/// then locks that tab's controls.
		/// </summary>
		private void tpAbschluss_Enter(object sender, EventArgs e)
		{
			aktRolle = "C1";
			tpAbschlussSchreibgeschützt();
		}

		private void tpDatenbank_Enter(object sender, EventArgs e)
        {
            aktRolle = "C5";
            tpDatenbankSchreibgeschützt();
        }

		private void tpFehlzeiten_Enter(object sender, EventArgs e)
		{
			aktRolle = "C4";
			tpFehlzeitenSchreibgeschützt();
		}

		private void tpFeiertage_Enter(object sender, EventArgs e)
		{
			aktRolle = "C3";
			tpFeiertageSchreibgeschützt();
		}

		private void tpUArt_Enter(object sender, EventArgs e)
		{
			aktRolle = "C2";
			tpUArtSchreibgeschützt();
		}
		#endregion

		#region Designer-Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Marker shown in the System and Gesperrt columns of the holiday list.
		/// </summary>
		private static string punkt = "●";
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PersonalEinrichtungDialog));
            tcFormular = new ZephirTabControl();
            tpAbschluss = new TabPage();
            groupBox3 = new GroupBox();
            buReset = new Button();
            tbFolgemonat = new ZephirTextBox();
            tbBuchungsmonat = new ZephirTextBox();
            tbBuchungsjahr = new IntegerTextBox();
            label7 = new ZephirLabel();
            label6 = new ZephirLabel();
            label3 = new ZephirLabel();
            label2 = new ZephirLabel();
            label1 = new ZephirLabel();
            buMonatsabschluss = new Button();
            lvMonate = new ZephirListView();
            chMonate = new ColumnHeader();
            lvJahre = new ZephirListView();
            chJahre = new ColumnHeader();
            buJaAbschluss = new Button();
            tpUArt = new TabPage();
            grpUArt = new FocusableGroupBox();
            lvUrlaubsarten = new EditableListView();
            chNr = new ColumnHeader();
            chUArt = new ColumnHeader();
            chAbgezogen = new ColumnHeader();
            chBezahlt = new ColumnHeader();
            chBeschreibg = new ColumnHeader();
            groupBox2 = new GroupBox();
            raKeinVerfall = new ZephirRadioButton();
            raVerfall = new ZephirRadioButton();
            ucdateVerfallen = new ZephirDatePicker();
            tpFeiertage = new TabPage();
            grpFeiertage = new FocusableGroupBox();
            chbxGesperrteFT = new ZephirCheckBox();
            lvFeiertage = new EditableListView();
            chFeiertag = new ColumnHeader();
            chDatum = new ColumnHeader();
            chSystem = new ColumnHeader();
            chGesperrt = new ColumnHeader();
            laMandantenverwaltung = new ZephirLabel();
            zephirLabel1 = new ZephirLabel();
            buMandantenverwaltung = new Button();
            buBenutzerdefiniert = new Button();
            label5 = new ZephirLabel();
            cobBundesland = new ZephirComboBox();
            label4 = new ZephirLabel();
            tpFehlzeiten = new TabPage();
            grpFArt = new FocusableGroupBox();
            lvFehlzeiten = new EditableListView();
            chFehlNr = new ColumnHeader();
            chBez = new ColumnHeader();
            chEntschuldigt = new ColumnHeader();
            chBezahlung = new ColumnHeader();
            chBem = new ColumnHeader();
            tpDatenbank = new TabPage();
            gblöschen = new GroupBox();
            cbAusscheiden = new ZephirCheckBox();
            buBereinigen = new ZephirButton();
            cbAutomatischlöschen = new ZephirCheckBox();
            label8 = new ZephirLabel();
            cobAlter = new ZephirComboBox();
            tcFormular.SuspendLayout();
            tpAbschluss.SuspendLayout();
            groupBox3.SuspendLayout();
            tpUArt.SuspendLayout();
            grpUArt.SuspendLayout();
            groupBox2.SuspendLayout();
            tpFeiertage.SuspendLayout();
            grpFeiertage.SuspendLayout();
            tpFehlzeiten.SuspendLayout();
            grpFArt.SuspendLayout();
            tpDatenbank.SuspendLayout();
            gblöschen.SuspendLayout();
            SuspendLayout();
            // 
            // buAbbrechen
            // 
            buAbbrechen.Location = new Point(221, 680);
            buAbbrechen.Size = new Size(86, 25);
            // 
            // imageList
            // 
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
            // 
            // buErweitern
            // 
            buErweitern.Location = new Point(317, 680);
            buErweitern.Size = new Size(38, 25);
            // 
            // buOK
            // 
            buOK.Location = new Point(125, 680);
            buOK.Size = new Size(86, 25);
            // 
            // tcFormular
            // 
            tcFormular.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tcFormular.ControlGuid = new Guid("269e0e6b-d6d2-47c7-943b-02e02be249d2");
            tcFormular.Controls.Add(tpAbschluss);
            tcFormular.Controls.Add(tpUArt);
            tcFormular.Controls.Add(tpFeiertage);
            tcFormular.Controls.Add(tpFehlzeiten);
            tcFormular.Controls.Add(tpDatenbank);
            tcFormular.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            tcFormular.ItemSize = new Size(49, 20);
            tcFormular.Location = new Point(0, 56);
            tcFormular.Name = "tcFormular";
            tcFormular.SelectedIndex = 0;
            tcFormular.Size = new Size(685, 328);
            tcFormular.TabIndex = 0;
            tcFormular.SelectedIndexChanged += new EventHandler(tcFormular_SelectedIndexChanged);
            // 
            // tpAbschluss
            // 
            tpAbschluss.Controls.Add(groupBox3);
            tpAbschluss.Location = new Point(4, 24);
            tpAbschluss.Name = "tpAbschluss";
            tpAbschluss.Size = new Size(677, 300);
            tpAbschluss.TabIndex = 0;
            tpAbschluss.Text = "Personalabschluss";
            // 
            // groupBox3
            // 
            groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox3.Controls.Add(buReset);
            groupBox3.Controls.Add(tbFolgemonat);
            groupBox3.Controls.Add(tbBuchungsmonat);
            groupBox3.Controls.Add(tbBuchungsjahr);
            groupBox3.Controls.Add(label7);
            groupBox3.Controls.Add(label6);
            groupBox3.Controls.Add(label3);
            groupBox3.Controls.Add(label2);
            groupBox3.Controls.Add(label1);
            groupBox3.Controls.Add(buMonatsabschluss);
            groupBox3.Controls.Add(lvMonate);
            groupBox3.Controls.Add(lvJahre);
            groupBox3.Controls.Add(buJaAbschluss);
            groupBox3.Location = new Point(0, 0);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(677, 297);
            groupBox3.TabIndex = 0;
            groupBox3.TabStop = false;
            groupBox3.Text = "Abschlüsse";
            // 
            // buReset
            // 
            buReset.Location = new Point(24, 216);
            buReset.Name = "buReset";
            buReset.Size = new Size(88, 23);
            buReset.TabIndex = 37;
            buReset.TabStop = false;
            buReset.Text = "Zurücksetzen";
            buReset.Click += new EventHandler(buReset_Click);
            // 
            // tbFolgemonat
            // 
            tbFolgemonat.BackColor = Color.Beige;
            tbFolgemonat.ForeColor = SystemColors.ControlText;
            tbFolgemonat.Location = new Point(24, 187);
            tbFolgemonat.MaxLength = 32767;
            tbFolgemonat.Name = "tbFolgemonat";
            tbFolgemonat.Protected = true;
            tbFolgemonat.ReadOnly = true;
            tbFolgemonat.Size = new Size(80, 21);
            tbFolgemonat.TabIndex = 36;
            tbFolgemonat.TabStop = false;
            // 
            // tbBuchungsmonat
            // 
            tbBuchungsmonat.BackColor = Color.Beige;
            tbBuchungsmonat.ForeColor = SystemColors.ControlText;
            tbBuchungsmonat.Location = new Point(24, 120);
            tbBuchungsmonat.MaxLength = 32767;
            tbBuchungsmonat.Name = "tbBuchungsmonat";
            tbBuchungsmonat.Protected = true;
            tbBuchungsmonat.ReadOnly = true;
            tbBuchungsmonat.Size = new Size(80, 21);
            tbBuchungsmonat.TabIndex = 35;
            tbBuchungsmonat.TabStop = false;
            // 
            // tbBuchungsjahr
            // 
            tbBuchungsjahr.BackColor = Color.Beige;
            tbBuchungsjahr.ForeColor = SystemColors.ControlText;
            tbBuchungsjahr.Location = new Point(24, 56);
            tbBuchungsjahr.MaxLength = 11;
            tbBuchungsjahr.Name = "tbBuchungsjahr";
            tbBuchungsjahr.Protected = true;
            tbBuchungsjahr.ReadOnly = true;
            tbBuchungsjahr.Size = new Size(80, 21);
            tbBuchungsjahr.TabIndex = 34;
            tbBuchungsjahr.TabStop = false;
            // 
            // label7
            // 
            label7.Location = new Point(24, 24);
            label7.Name = "label7";
            label7.Size = new Size(154, 23);
            label7.TabIndex = 33;
            label7.Text = "Aktuelles Buchungsjahr";
            label7.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            label6.Location = new Point(24, 157);
            label6.Name = "label6";
            label6.Size = new Size(142, 23);
            label6.TabIndex = 32;
            label6.Text = "Aktueller Folgemonat";
            label6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            label3.Location = new Point(24, 88);
            label3.Name = "label3";
            label3.Size = new Size(154, 23);
            label3.TabIndex = 31;
            label3.Text = "Aktueller Buchungsmonat";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            label2.Location = new Point(376, 24);
            label2.Name = "label2";
            label2.Size = new Size(156, 48);
            label2.TabIndex = 30;
            label2.Text = "Bisher durchgeführte Jahresabschlüsse:";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            label1.Location = new Point(184, 24);
            label1.Name = "label1";
            label1.Size = new Size(128, 48);
            label1.TabIndex = 29;
            label1.Text = "Bisher für das aktuelle Jahr durchgeführte Monatsabschlüsse:";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buMonatsabschluss
            // 
            buMonatsabschluss.Location = new Point(184, 216);
            buMonatsabschluss.Name = "buMonatsabschluss";
            buMonatsabschluss.Size = new Size(128, 24);
            buMonatsabschluss.TabIndex = 28;
            buMonatsabschluss.Text = "Monatsabschluss";
            buMonatsabschluss.Click += new EventHandler(buMonatsabschluss_Click);
            // 
            // lvMonate
            // 
            lvMonate.AllowColumnReorder = true;
            lvMonate.BackColor = Color.Beige;
            lvMonate.Columns.AddRange(new ColumnHeader[] { chMonate });
            lvMonate.ForeColor = SystemColors.ControlText;
            lvMonate.FullRowSelect = true;
            lvMonate.GridLines = true;
            lvMonate.HideSelection = false;
            lvMonate.Location = new Point(184, 80);
            lvMonate.MultiSelect = true;
            lvMonate.Name = "lvMonate";
            lvMonate.Protected = true;
            lvMonate.RecoverBackgroundColor = Color.Empty;
            lvMonate.RecoverConditions = new bool[5];
            lvMonate.RecoverIndexes = new int[] { -1, -1 };
            lvMonate.RecoverText = "";
            lvMonate.Size = new Size(128, 128);
            lvMonate.SpalteAnpassen = true;
            lvMonate.SpaltenGeschützt = new int[1];
            lvMonate.TabIndex = 27;
            lvMonate.UseCompatibleStateImageBehavior = false;
            lvMonate.View = View.Details;
            // 
            // chMonate
            // 
            chMonate.Text = "Monate";
            chMonate.Width = 100;
            // 
            // lvJahre
            // 
            lvJahre.AllowColumnReorder = true;
            lvJahre.BackColor = Color.Beige;
            lvJahre.Columns.AddRange(new ColumnHeader[] { chJahre });
            lvJahre.ForeColor = SystemColors.ControlText;
            lvJahre.FullRowSelect = true;
            lvJahre.GridLines = true;
            lvJahre.HideSelection = false;
            lvJahre.Location = new Point(376, 80);
            lvJahre.MultiSelect = true;
            lvJahre.Name = "lvJahre";
            lvJahre.Protected = true;
            lvJahre.RecoverBackgroundColor = Color.Empty;
            lvJahre.RecoverConditions = new bool[5];
            lvJahre.RecoverIndexes = new int[] { -1, -1 };
            lvJahre.RecoverText = "";
            lvJahre.Size = new Size(128, 128);
            lvJahre.SpalteAnpassen = true;
            lvJahre.SpaltenGeschützt = new int[1];
            lvJahre.TabIndex = 26;
            lvJahre.UseCompatibleStateImageBehavior = false;
            lvJahre.View = View.Details;
            // 
            // chJahre
            // 
            chJahre.Text = "Jahre";
            chJahre.Width = 100;
            // 
            // buJaAbschluss
            // 
            buJaAbschluss.Location = new Point(376, 216);
            buJaAbschluss.Name = "buJaAbschluss";
            buJaAbschluss.Size = new Size(128, 24);
            buJaAbschluss.TabIndex = 25;
            buJaAbschluss.Text = "Jahresabschluss ";
            buJaAbschluss.Click += new EventHandler(buJaAbschluss_Click);
            // 
            // tpUArt
            // 
            tpUArt.Controls.Add(grpUArt);
            tpUArt.Controls.Add(groupBox2);
            tpUArt.Location = new Point(4, 24);
            tpUArt.Name = "tpUArt";
            tpUArt.Size = new Size(677, 300);
            tpUArt.TabIndex = 2;
            tpUArt.Text = "Urlaubseinrichtung";
            // 
            // grpUArt
            // 
            grpUArt.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grpUArt.Controls.Add(lvUrlaubsarten);
            grpUArt.ForeColor = Color.Black;
            grpUArt.Location = new Point(168, 0);
            grpUArt.Name = "grpUArt";
            grpUArt.Size = new Size(509, 297);
            grpUArt.TabIndex = 2;
            grpUArt.TabStop = false;
            grpUArt.Text = "Urlaubsarten";
            // 
            // lvUrlaubsarten
            // 
            lvUrlaubsarten.AllowColumnReorder = true;
            lvUrlaubsarten.BackColor = SystemColors.Window;
            lvUrlaubsarten.Columns.AddRange(new ColumnHeader[] { chNr, chUArt, chAbgezogen, chBezahlt, chBeschreibg });
            lvUrlaubsarten.Dock = DockStyle.Fill;
            lvUrlaubsarten.ForeColor = SystemColors.ControlText;
            lvUrlaubsarten.FullRowSelect = true;
            lvUrlaubsarten.GridLines = true;
            lvUrlaubsarten.HideSelection = false;
            lvUrlaubsarten.ItemActivateAktion = ItemActivateAktion.Edit;
            lvUrlaubsarten.Location = new Point(3, 17);
            lvUrlaubsarten.MultiSelect = true;
            lvUrlaubsarten.Name = "lvUrlaubsarten";
            lvUrlaubsarten.Protected = false;
            lvUrlaubsarten.RecoverBackgroundColor = Color.Empty;
            lvUrlaubsarten.RecoverConditions = new bool[5];
            lvUrlaubsarten.RecoverIndexes = new int[] { -1, -1 };
            lvUrlaubsarten.RecoverText = "";
            lvUrlaubsarten.Size = new Size(503, 277);
            lvUrlaubsarten.SpalteAnpassen = true;
            lvUrlaubsarten.SpaltenGeschützt = new int[5];
            lvUrlaubsarten.TabIndex = 1;
            lvUrlaubsarten.UseCompatibleStateImageBehavior = false;
            lvUrlaubsarten.View = View.Details;
            lvUrlaubsarten.ItemLöschen +=new ListViewEditEventHandler(lvUrlaubsarten_ItemLöschen);
            lvUrlaubsarten.ItemBearbeiten += new ListViewEditEventHandler(lvUrlaubsarten_ItemBearbeiten);
            lvUrlaubsarten.ItemHinzufügen += new ListViewEditEventHandler(lvUrlaubsarten_ItemHinzufügen);
            lvUrlaubsarten.SelectedIndexChanged += new EventHandler(lvUrlaubsarten_SelectedIndexChanged);
            // 
            // chNr
            // 
            chNr.Text = "Nr.";
            chNr.Width = 40;
            // 
            // chUArt
            // 
            chUArt.Text = "Urlaubsart";
            chUArt.Width = 80;
            // 
            // chAbgezogen
            // 
            chAbgezogen.Text = "Abgezogen";
            chAbgezogen.Width = 55;
            // 
            // chBezahlt
            // 
            chBezahlt.Text = "Bezahlt";
            chBezahlt.Width = 55;
            // 
            // chBeschreibg
            // 
            chBeschreibg.Text = "Beschreibung";
            chBeschreibg.Width = 150;
            // 
            // groupBox2
            // 
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            groupBox2.Controls.Add(raKeinVerfall);
            groupBox2.Controls.Add(raVerfall);
            groupBox2.Controls.Add(ucdateVerfallen);
            groupBox2.Location = new Point(0, 0);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(168, 297);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "Restansprüche";
            // 
            // raKeinVerfall
            // 
            raKeinVerfall.BackColor = SystemColors.Control;
            raKeinVerfall.Location = new Point(24, 40);
            raKeinVerfall.Name = "raKeinVerfall";
            raKeinVerfall.Size = new Size(138, 36);
            raKeinVerfall.TabIndex = 26;
            raKeinVerfall.Text = "Restansprüche verfallen nicht";
            raKeinVerfall.UseVisualStyleBackColor = false;
            raKeinVerfall.ContentChanged += new EventHandler(ContentChange_raKeinVerfall);
            // 
            // raVerfall
            // 
            raVerfall.Checked = true;
            raVerfall.Location = new Point(24, 84);
            raVerfall.Name = "raVerfall";
            raVerfall.Size = new Size(138, 36);
            raVerfall.TabIndex = 25;
            raVerfall.TabStop = true;
            raVerfall.Text = "Restansprüche verfallen am";
            // 
            // ucdateVerfallen
            // 
            ucdateVerfallen.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            ucdateVerfallen.Location = new Point(40, 128);
            ucdateVerfallen.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
            ucdateVerfallen.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
            ucdateVerfallen.Name = "ucdateVerfallen";
            ucdateVerfallen.Size = new Size(88, 21);
            ucdateVerfallen.TabIndex = 24;
            ucdateVerfallen.Uhrzeit = TimeSpan.Parse("00:00:00");
            ucdateVerfallen.Uhrzeitmöglich = false;
            // 
            // tpFeiertage
            // 
            tpFeiertage.Controls.Add(grpFeiertage);
            tpFeiertage.Location = new Point(4, 24);
            tpFeiertage.Name = "tpFeiertage";
            tpFeiertage.Size = new Size(677, 300);
            tpFeiertage.TabIndex = 1;
            tpFeiertage.Text = "Feiertage";
            // 
            // grpFeiertage
            // 
            grpFeiertage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grpFeiertage.Controls.Add(chbxGesperrteFT);
            grpFeiertage.Controls.Add(lvFeiertage);
            grpFeiertage.Controls.Add(laMandantenverwaltung);
            grpFeiertage.Controls.Add(zephirLabel1);
            grpFeiertage.Controls.Add(buMandantenverwaltung);
            grpFeiertage.Controls.Add(buBenutzerdefiniert);
            grpFeiertage.Controls.Add(label5);
            grpFeiertage.Controls.Add(cobBundesland);
            grpFeiertage.Controls.Add(label4);
            grpFeiertage.ForeColor = Color.Black;
            grpFeiertage.Location = new Point(0, 0);
            grpFeiertage.Name = "grpFeiertage";
            grpFeiertage.Size = new Size(677, 297);
            grpFeiertage.TabIndex = 0;
            grpFeiertage.TabStop = false;
            grpFeiertage.Text = "Feiertage";
            // 
            // chbxGesperrteFT
            // 
            chbxGesperrteFT.AutoSize = true;
            chbxGesperrteFT.Checked = true;
            chbxGesperrteFT.CheckState = CheckState.Checked;
            chbxGesperrteFT.Location = new Point(445, 114);
            chbxGesperrteFT.Name = "chbxGesperrteFT";
            chbxGesperrteFT.Size = new Size(205, 19);
            chbxGesperrteFT.TabIndex = 9;
            chbxGesperrteFT.Text = "Gesperrte Feiertage ausblenden";
            // 
            // lvFeiertage
            // 
            lvFeiertage.AllowColumnReorder = true;
            lvFeiertage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvFeiertage.BackColor = Color.Beige;
            lvFeiertage.Columns.AddRange(new ColumnHeader[] { chFeiertag, chDatum, chSystem, chGesperrt });
            lvFeiertage.ForeColor = SystemColors.ControlText;
            lvFeiertage.FullRowSelect = true;
            lvFeiertage.GridLines = true;
            lvFeiertage.HideSelection = false;
            lvFeiertage.ItemActivateAktion = ItemActivateAktion.Edit;
            lvFeiertage.Location = new Point(112, 141);
            lvFeiertage.MultiSelect = true;
            lvFeiertage.Name = "lvFeiertage";
            lvFeiertage.Protected = true;
            lvFeiertage.RecoverBackgroundColor = Color.Empty;
            lvFeiertage.RecoverConditions = new bool[5];
            lvFeiertage.RecoverIndexes = new int[] { -1, -1 };
            lvFeiertage.RecoverText = "";
            lvFeiertage.Size = new Size(557, 144);
            lvFeiertage.SpalteAnpassen = true;
            lvFeiertage.SpaltenGeschützt = new int[5];
            lvFeiertage.TabIndex = 5;
            lvFeiertage.UseCompatibleStateImageBehavior = false;
            lvFeiertage.View = View.Details;
            lvFeiertage.ItemLöschen += new ListViewEditEventHandler(this.lvFeiertage_ItemLöschen);
            lvFeiertage.ItemBearbeiten += new ListViewEditEventHandler(this.lvFeiertage_ItemBearbeiten);
            lvFeiertage.ItemHinzufügen += new ListViewEditEventHandler(this.lvFeiertage_ItemHinzufügen);
            lvFeiertage.SelectedIndexChanged += new EventHandler(this.lvFeiertage_SelectedIndexChanged);
            // 
            // chFeiertag
            // 
            chFeiertag.Text = "Feiertag";
            chFeiertag.Width = 168;
            // 
            // chDatum
            // 
            chDatum.Text = "Datum";
            chDatum.Width = 90;
            // 
            // chSystem
            // 
            chSystem.Text = "System";
            chSystem.TextAlign = HorizontalAlignment.Center;
            // 
            // chGesperrt
            // 
            chGesperrt.Text = "Gesperrt";
            chGesperrt.TextAlign = HorizontalAlignment.Center;
            // 
            // laMandantenverwaltung
            // 
            laMandantenverwaltung.Location = new Point(112, 72);
            laMandantenverwaltung.Name = "laMandantenverwaltung";
            laMandantenverwaltung.Size = new Size(440, 16);
            laMandantenverwaltung.TabIndex = 8;
            laMandantenverwaltung.Text = "Nur die Nutzer \"Boss\" und \"Admin\" können den Mandanten bearbeiten.";
            laMandantenverwaltung.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            zephirLabel1.Location = new Point(112, 16);
            zephirLabel1.Name = "zephirLabel1";
            zephirLabel1.Size = new Size(448, 56);
            zephirLabel1.TabIndex = 7;
            zephirLabel1.Text = "In diesem Menü können Feiertage bearbeitet und Bundesländern zugewiesen werden. Das Bundesland des Mandanten kann nur in der Mandantenverwaltung eingestellt werden.";
            zephirLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buMandantenverwaltung
            // 
            buMandantenverwaltung.Location = new Point(112, 72);
            buMandantenverwaltung.Name = "buMandantenverwaltung";
            buMandantenverwaltung.Size = new Size(312, 24);
            buMandantenverwaltung.TabIndex = 7;
            buMandantenverwaltung.Text = "Mandantenverwaltung";
            buMandantenverwaltung.Click += new EventHandler(buMandantenverwaltung_Click);
            // 
            // buBenutzerdefiniert
            // 
            buBenutzerdefiniert.Anchor =  AnchorStyles.Bottom | AnchorStyles.Left;
            buBenutzerdefiniert.Location = new Point(112, 264);
            buBenutzerdefiniert.Name = "buBenutzerdefiniert";
            buBenutzerdefiniert.Size = new Size(312, 24);
            buBenutzerdefiniert.TabIndex = 6;
            buBenutzerdefiniert.Text = "Benutzerdefinierte Feiertage";
            buBenutzerdefiniert.Visible = false;
            buBenutzerdefiniert.Click += new EventHandler(buBenutzerdefiniert_Click);
            // 
            // label5
            // 
            label5.Location = new Point(8, 144);
            label5.Name = "label5";
            label5.Size = new Size(98, 27);
            label5.TabIndex = 2;
            label5.Text = "Feiertage";
            label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cobBundesland
            // 
            cobBundesland.BackColor = Color.Beige;
            cobBundesland.DropDownStyle = ComboBoxStyle.DropDownList;
            cobBundesland.ForeColor = SystemColors.ControlText;
            cobBundesland.Location = new Point(112, 112);
            cobBundesland.Name = "cobBundesland";
            cobBundesland.Protected = true;
            cobBundesland.SelectedID = 0;
            cobBundesland.Size = new Size(312, 23);
            cobBundesland.Sorted = true;
            cobBundesland.TabIndex = 1;
            cobBundesland.TabStop = false;
            cobBundesland.SelectedIndexChanged += new EventHandler(cobBundesland_SelectedIndexChanged);
            // 
            // label4
            // 
            label4.Location = new Point(8, 114);
            label4.Name = "label4";
            label4.Size = new Size(98, 17);
            label4.TabIndex = 0;
            label4.Text = "Bundesland";
            label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tpFehlzeiten
            // 
            tpFehlzeiten.Controls.Add(grpFArt);
            tpFehlzeiten.Location = new Point(4, 24);
            tpFehlzeiten.Name = "tpFehlzeiten";
            tpFehlzeiten.Size = new Size(677, 300);
            tpFehlzeiten.TabIndex = 3;
            tpFehlzeiten.Text = "Fehlzeiteneinrichtung";
            // 
            // grpFArt
            // 
            grpFArt.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grpFArt.Controls.Add(lvFehlzeiten);
            grpFArt.ForeColor = Color.Black;
            grpFArt.Location = new Point(0, 0);
            grpFArt.Name = "grpFArt";
            grpFArt.Size = new Size(677, 297);
            grpFArt.TabIndex = 0;
            grpFArt.TabStop = false;
            grpFArt.Text = "Arten von Fehlzeiten";
            // 
            // lvFehlzeiten
            // 
            lvFehlzeiten.AllowColumnReorder = true;
            lvFehlzeiten.BackColor = SystemColors.Window;
            lvFehlzeiten.Columns.AddRange(new ColumnHeader[] { chFehlNr, chBez, chEntschuldigt, chBezahlung, chBem });
            lvFehlzeiten.Dock = DockStyle.Fill;
            lvFehlzeiten.ForeColor = SystemColors.ControlText;
            lvFehlzeiten.FullRowSelect = true;
            lvFehlzeiten.GridLines = true;
            lvFehlzeiten.HideSelection = false;
            lvFehlzeiten.ItemActivateAktion = ItemActivateAktion.Edit;
            lvFehlzeiten.Location = new Point(3, 17);
            lvFehlzeiten.MultiSelect = true;
            lvFehlzeiten.Name = "lvFehlzeiten";
            lvFehlzeiten.Protected = false;
            lvFehlzeiten.RecoverBackgroundColor = Color.Empty;
            lvFehlzeiten.RecoverConditions = new bool[5];
            lvFehlzeiten.RecoverIndexes = new int[] { -1, -1 };
            lvFehlzeiten.RecoverText = "";
            lvFehlzeiten.Size = new Size(671, 277);
            lvFehlzeiten.SpalteAnpassen = true;
            lvFehlzeiten.SpaltenGeschützt = new int[5];
            lvFehlzeiten.TabIndex = 1;
            lvFehlzeiten.UseCompatibleStateImageBehavior = false;
            lvFehlzeiten.View = View.Details;
            lvFehlzeiten.ItemLöschen += new ListViewEditEventHandler(lvFehlzeiten_ItemLöschen);
            lvFehlzeiten.ItemBearbeiten += new ListViewEditEventHandler(lvFehlzeiten_ItemBearbeiten);
            lvFehlzeiten.ItemHinzufügen += new ListViewEditEventHandler(lvFehlzeiten_ItemHinzufügen);
            lvFehlzeiten.SelectedIndexChanged += new EventHandler(lvFehlzeiten_SelectedIndexChanged);
            // 
            // chFehlNr
            // 
            chFehlNr.Text = "Nr";
            chFehlNr.Width = 40;
            // 
            // chBez
            // 
            chBez.Text = "Bezeichnung";
            chBez.Width = 150;
            // 
            // chEntschuldigt
            // 
            chEntschuldigt.Text = "Entschuldigt";
            chEntschuldigt.Width = 80;
            // 
            // chBezahlung
            // 
            chBezahlung.Text = "Bezahlt";
            chBezahlung.Width = 80;
            // 
            // chBem
            // 
            chBem.Text = "Bemerkungen";
            chBem.Width = 140;
            // 
            // tpDatenbank
            // 
            tpDatenbank.Controls.Add(gblöschen);
            tpDatenbank.Location = new Point(4, 24);
            tpDatenbank.Name = "tpDatenbank";
            tpDatenbank.Size = new Size(677, 300);
            tpDatenbank.TabIndex = 4;
            tpDatenbank.Text = "Datenbank";
            // 
            // gblöschen
            // 
            gblöschen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gblöschen.Controls.Add(cbAusscheiden);
            gblöschen.Controls.Add(buBereinigen);
            gblöschen.Controls.Add(cbAutomatischlöschen);
            gblöschen.Controls.Add(label8);
            gblöschen.Controls.Add(cobAlter);
            gblöschen.Location = new Point(0, 0);
            gblöschen.Name = "gblöschen";
            gblöschen.Size = new Size(677, 297);
            gblöschen.TabIndex = 0;
            gblöschen.TabStop = false;
            gblöschen.Text = "Löschen";
            // 
            // cbAusscheiden
            // 
            cbAusscheiden.Checked = true;
            cbAusscheiden.CheckState = CheckState.Checked;
            cbAusscheiden.Location = new Point(16, 80);
            cbAusscheiden.Name = "cbAusscheiden";
            cbAusscheiden.Size = new Size(496, 24);
            cbAusscheiden.TabIndex = 4;
            cbAusscheiden.Text = "Mitarbeiter nach Austrittsdatum automatisch als entlassen markieren";
            // 
            // buBereinigen
            // 
            buBereinigen.Location = new Point(538, 23);
            buBereinigen.Name = "buBereinigen";
            buBereinigen.Size = new Size(121, 43);
            buBereinigen.TabIndex = 3;
            buBereinigen.Text = "Datenbank jetzt bereinigen..";
            buBereinigen.Click += new EventHandler(buBereinigen_Click);
            // 
            // cbAutomatischlöschen
            // 
            cbAutomatischlöschen.Location = new Point(16, 32);
            cbAutomatischlöschen.Name = "cbAutomatischlöschen";
            cbAutomatischlöschen.Size = new Size(374, 24);
            cbAutomatischlöschen.TabIndex = 0;
            cbAutomatischlöschen.Text = "automatisch Einträge löschen älter als";
            // 
            // label8
            // 
            label8.Location = new Point(454, 31);
            label8.Name = "label8";
            label8.Size = new Size(74, 24);
            label8.TabIndex = 2;
            label8.Text = "Jahre";
            label8.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cobAlter
            // 
            cobAlter.DropDownStyle = ComboBoxStyle.DropDownList;
            cobAlter.Location = new Point(396, 32);
            cobAlter.Name = "cobAlter";
            cobAlter.SelectedID = 0;
            cobAlter.Size = new Size(55, 23);
            cobAlter.TabIndex = 1;
            // 
            // PersonalEinrichtungDialog
            // 
            AutoScaleBaseSize = new Size(6, 14);
            ClientSize = new Size(685, 381);
            Controls.Add(tcFormular);
            Name = "PersonalEinrichtungDialog";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Einrichtung";
            FormClosing += new FormClosingEventHandler(this.PersonalEinrichtungDialog_FormClosing);
            Load += new EventHandler(this.PersonalEinrichtungDialog_Load);
            Controls.SetChildIndex(tcFormular, 0);
            Controls.SetChildIndex(buErweitern, 0);
            Controls.SetChildIndex(buOK, 0);
            Controls.SetChildIndex(buAbbrechen, 0);
            tcFormular.ResumeLayout(false);
            tpAbschluss.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            tpUArt.ResumeLayout(false);
            grpUArt.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            tpFeiertage.ResumeLayout(false);
            grpFeiertage.ResumeLayout(false);
            grpFeiertage.PerformLayout();
            tpFehlzeiten.ResumeLayout(false);
            grpFArt.ResumeLayout(false);
            tpDatenbank.ResumeLayout(false);
            gblöschen.ResumeLayout(false);
            ResumeLayout(false);
        }

		#endregion

		#endregion
	}
}
