/*
 * Drives the form for shift models: a search panel on the left lists models and structure nodes,
 * and a three-tab detail area shows a model's master data and seven-day timetable, its deviations,
 * and capacity totals. Picking a list item or tree node sets aktBetriebskalender or aktHilfsklasse
 * and the IDs kalenderID, knotenID and parent_knotenID, and MaskenLaden then fills the tabs from
 * them, so those IDs must be set before any reload. Timetable edits go through editor controls
 * bound to grid columns, and they write into the model's per-day arrays. Speichern copies the mask
 * back through DatenAusDialog before Save. Capacity figures pass through static totals on
 * Betriebskalendar, which MaskenLaden zeroes and refills before the two write methods read them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using CallaTia;
using WindowsControlLibrary.SpecialControls;





namespace Betriebskalender.Kalender
{
	public partial class BetriebskalendarFormular : ZephirBaseForm3
	{
		/// <summary>
		/// Helper set when a plain structure node is chosen in the tree. MaskenLaden uses it for
		/// node-level deviations and capacity only when no shift model is current.
		/// </summary>
		private Hilfsklasse aktHilfsklasse;
		/// <summary>
		/// The shift model shown in the mask, or null when none is selected. Every tab's loading,
		/// saving and button state depends on it.
		/// </summary>
		private Betriebskalendar aktBetriebskalender;
		/// <summary>
		/// Lightweight Abweichung objects, one per row that MaskeLaden_lvAbweichung loaded. It is
		/// handed to AbweichungZuordnungDialog as AbweichungArray when a deviation is created or
		/// edited, and is cleared on each reload.
		/// </summary>
		private ArrayList abweichungArrayPruefungUeberschneidung = new ArrayList();
		/// <summary>
		/// Tree node of the current selection. Löschen and Verwerfen remove this node from the
		/// tree, so it must be the node that belongs to aktBetriebskalender.
		/// </summary>
		private System.Windows.Forms.TreeNode SelectedNode;
		/// <summary>
		/// Deviation that BearbeitenAbweichung, Löschen and UpdateAbweichungListView act on. It is
		/// set from the selected row in lvAbweichungen, from the dialog result, and by each row
		/// that MaskeLaden_lvAbweichung builds, so after a load it points at the last row's object.
		/// </summary>
		private Abweichung aAbweichung;
		/// <summary>
		/// all is true when the tree's root node is chosen. bearbeiten makes MaskenLaden fill every
		/// tab instead of only the visible one. inserting makes list-selection handling return at
		/// once while items are added. minstdGeaendert makes the next UpdateButtons call return
		/// early once.
		/// </summary>
		private bool all, bearbeiten, inserting, minstdGeaendert;
		/// <summary>
		/// Keys for loading deviations and capacities. kalenderID is 0 when a structure node rather
		/// than a shift model is selected, and the deviation dialogs use that 0 to choose the
		/// Knoten status.
		/// </summary>
		int kalenderID, knotenID, parent_knotenID;
		
		#region base.ZephirBaseForm3
		/// <summary>
		/// InitializeComponent must run first because every later line uses designer-created
		/// controls. The rest of the setup is skipped when there is no current user, so the form
		/// can be built without a session.
		/// </summary>
		public BetriebskalendarFormular(User User) : base(User, LizenzTyp.STANDARD, Rolle.Personal_Schichtplanung_Schichtmodell)
		{
			InitializeComponent();
            base.RolleBeimStartFestlegen(Rolle.Personal_Schichtplanung_Schichtmodell, Rolle.Personal_Schichtplanung_Schichtmodell_Definition, Rolle.Personal_Schichtplanung_Schichtmodell_Abweichungen,
				Rolle.Personal_Schichtplanung_Schichtmodell_Übersicht, null, null, null);
			InitZephirBaseClass(betriebskalendarSuchPanel1, tcFormular, false);

            if (User.Current == null)
            {
                return; // für den Designer
            }

			HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Betriebskalendar;
			betriebskalendarSuchPanel1.VorauswahlSetzen(null);
			base.user = User;
			LeereMaskeLaden(tcFormular);
			UpdateButtons();
			Editiermodus(false);
			ucTyp.IsRoot = true;
			ucTyp.User = User.Current;
			ucUnterTyp.User = User.Current;
			ucUnterTyp.StrukturTyp = StrukturTyp.Betriebskalender;
			ucTyp.StrukturTyp = StrukturTyp.Betriebskalender;
			// Hooks change handlers on all controls in the tab control. This is why MaskenLaden
			// saves and restores the record's Modified flag around writing into them.
			ChangedHandlerInstallieren(tcFormular);
			// The list and tree events drive all record selection. The selection handlers set the
			// IDs and the current object and then call MaskenLaden.
			betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedIndexChanged += new EventHandler(BetriebskalendarListView_SelectedIndexChanged);
			betriebskalendarSuchPanel1.BetriebskalendarListView.ItemActivate += new EventHandler(BetriebskalendarListView_ItemActivate);
			betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.AfterSelect += new TreeViewEventHandler(StrukturAnzeigeTreeView_AfterSelect);
			betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.DoubleClick += new EventHandler(StrukturAnzeigeTreeView_DoubleClick);
			betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(StrukturAnzeigeTreeView_KeyDown);
			// Binds one editor control to each editable timetable column. The grid's check box and
			// six pickers are therefore the controls that the change, validating and key handlers
			// below refer to by number: 1 start, 2 end, 3/4 first pause, 5/6 second pause.
			lvZeitplan.SetColumnControl(chArbeitstag, checkBox1);
			lvZeitplan.SetColumnControl(chVon, dateTimePicker1);
			lvZeitplan.SetColumnControl(chBis, dateTimePicker2);
			lvZeitplan.SetColumnControl(chPauseVon1, dateTimePicker3);
			lvZeitplan.SetColumnControl(chPauseBis1, dateTimePicker4);
			lvZeitplan.SetColumnControl(chPauseVon2, dateTimePicker5);
			lvZeitplan.SetColumnControl(chPauseBis2, dateTimePicker6);
			base.TabPagesAnzeigeAnpassen(tcFormular, Rolle.Personal_Schichtplanung_Schichtmodell_Definition, Rolle.Personal_Schichtplanung_Schichtmodell_Abweichungen, 
				Rolle.Personal_Schichtplanung_Schichtmodell_Übersicht, null, null, null, 
				tabPageDefinition, tabPageAbweichungen, tabPageUebersicht, null, null, null);
			betriebskalendarSuchPanel1.SpaltenOhneRechtAusblenden();
        }
        #endregion
        #region Members
        /// <summary>
        /// Exposes the current shift model to the base form as its data record. It is null when
        /// nothing is selected or when only a structure node is chosen.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get
			{
				return aktBetriebskalender;
			}
		}
        #endregion
        #region Properties

		/// <summary>
		/// gibt den Betriebskalendar zurück, welcher in der Liste ausgewählt wurde (siehe: BetriebskalendarListView_SelectedIndexChanged)
		/// </summary>
		public Betriebskalendar GewaehlterKalendar
		{
			get
			{
				return aktBetriebskalender;
			}
		}
		#endregion
		#region Show
		/// <summary>
		/// Activating a list item starts editing only when the form is not already in edit mode.
		/// </summary>
		private void BetriebskalendarListView_ItemActivate(object sender, EventArgs e)
		{
			if (!this.editiermodus)
			{
				Bearbeiten();
			}
		}
		#endregion

        /// <summary>
        /// Resets the form to the no-model state. It leaves edit mode, clears the mask unless
        /// pageflag is set, and drops bearbeiten and aktBetriebskalender. aktHilfsklasse is not
        /// touched here.
        /// </summary>
        private void KeinKalendarAusgewählt()
		{
			this.BearbeitenVerlassen(true);
			if (!pageflag)
				LeereMaskeLaden(this);
			bearbeiten = false;
			aktBetriebskalender = null;
			UpdateButtons();
        }

        /// <summary>
        /// Enters edit mode in a way that depends on the visible tab. For the overview it switches
        /// to Definition first, and the Abweichungen tab can be edited without a shift model.
        /// </summary>
        protected override void Bearbeiten()
		{
			// Editing needs both an enabled edit button and write permission on AktRolle. AktRolle
			// is set by whichever tab page was entered last.
			if (!tsBearbeiten.Enabled || !User.Current.RolePermission(AktRolle, RoleAccess.Schreiben))
				return;
			
			#region Kalendar Übersicht
			// From the overview tab the mask is reloaded only when QueryEditmode succeeds. If
			// QueryEditmode throws, the tab stays unchanged and none of the later tab branches
			// match.
			if (tcFormular.SelectedTab == tabPageUebersicht)
			{
				try
				{
                    if (aktBetriebskalender != null && aktBetriebskalender.QueryEditmode())
						MaskenLaden();

					// Setting SelectedTab raises tcFormular_SelectedIndexChanged, whose Definition
					// branch clears Modified and reloads the mask before edit mode is switched on.
					tcFormular.SelectedTab = tabPageDefinition;
					bearbeiten = true;
					Editiermodus(true);
					return;
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
				}
			}
            #endregion

            #region Kalendar Definition
            // The Definition branch does nothing without a model or when the model is already in
            // edit mode.
            if (tcFormular.SelectedTab == tabPageDefinition)
            {
				if (aktBetriebskalender == null || aktBetriebskalender.Editiermodus)
					return;
				try
				{
                    if (aktBetriebskalender.QueryEditmode())
						MaskenLaden();

                    bearbeiten = true;
					Editiermodus(true);
					// In edit mode the type root and the last-change date stay locked, the
					// creation date becomes editable, and the number is locked in both ID cases.
					// Focus goes to the description.
					ucTyp.Protected = true;
					dateAngelegtAm.Protected = false;
					dateLetzteÄnderung.Protected = true;
					if (aktBetriebskalender.ID == 1)
					{
						tbNummer.Protected = true;
						tbBezeichnung.Focus();
					}
					else
					{
						tbNummer.Protected = true;
						tbBezeichnung.Focus();
					}					
				}
				catch(ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
				}
				UpdateButtons();
			}
            #endregion

            #region Kalendar Abweichungen
            // The QueryEditmode result is ignored here. Edit mode is entered even when
            // aktBetriebskalender is null, so deviations of a plain structure node can be
            // maintained.
            if(tcFormular.SelectedTab == tabPageAbweichungen)
			{
				try
				{
                    if (aktBetriebskalender != null)
                        aktBetriebskalender.QueryEditmode();
					bearbeiten = true;
					Editiermodus(true);
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
				}
				UpdateButtons();
            #endregion
            }
        }

		/// <summary>
		/// Edits the selected deviation through AbweichungZuordnungDialog. It requires edit mode
		/// and a deviation chosen in lvAbweichungen, which lvAbweichungen_SelectedIndexChanged only
		/// provides in edit mode.
		/// </summary>
		private void BearbeitenAbweichung()
		{
			try
			{
                if(!editiermodus || aAbweichung == null)
					return;
                // The deviation is put into edit mode before the dialog opens. Both the OK path
                // and the cancel path call LeaveEditmode afterwards.
                aAbweichung.QueryEditmode();

                using(AbweichungZuordnungDialog dialog = new AbweichungZuordnungDialog(aAbweichung))
                {
                    dialog.AbweichungArray = abweichungArrayPruefungUeberschneidung;
					// With a shift model, the dialog gets that model's seven daily start and end
					// times.
					if (aktBetriebskalender != null)
                    {
						dialog.SchichtenZeitVon = aktBetriebskalender.Von_k;
						dialog.SchichtenZeitBis = aktBetriebskalender.Bis_k;
					}
					// Without a model (structure node selected), the dialog is switched to node
					// mode: the less/more-work options are disabled via the false argument, and a
					// warning label is shown.
					if (aktBetriebskalender == null)
					{
						dialog.RaWenigerArbeitAndRaMehrArbeitDisable(false);
						dialog.LbWarnung.Visible = true;
						dialog.BKnoten = true;
					}
					if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        aAbweichung = dialog.GewaehlteAbweichnung;
						aAbweichung.KnotenID = knotenID;
						aAbweichung.KalenderID = kalenderID;
						// The status is derived from kalenderID. 0 means the deviation belongs to
						// a structure node (Knoten); any other value ties it to the shift model
						// (Schichten).
						if (kalenderID == 0)
						{
							aAbweichung.AbweichungKnotenStatus = AbweichungKnotenStatus.Knoten;
						}
						else
						{
							aAbweichung.AbweichungKnotenStatus = AbweichungKnotenStatus.Schichten;
						}
						aAbweichung.Save();
						aAbweichung.LeaveEditmode();

						UpdateAbweichungListView();

                        // Clears the model's cached deviation list after a save.
                        if(aktBetriebskalender != null)
                        {
                            aktBetriebskalender.Abweichung_array.Clear();
                        }
					}
                    else
                    {
                        // On cancel the deviation leaves edit mode unsaved, and the list row keeps
                        // its old text.
                        aAbweichung.LeaveEditmode();
                    }
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Copies the mask into aktBetriebskalender and does nothing when it is null. ucTyp is not
		/// copied; only UnterTyp is taken from the pickers.
		/// </summary>
		private void DatenAusDialog()
		{
			if(aktBetriebskalender != null)
			{
				aktBetriebskalender.Nummer = tbNummer.Text;
				aktBetriebskalender.Bezeichnung = tbBezeichnung.Text;
				aktBetriebskalender.UnterTyp = ucUnterTyp.Struktur;
				aktBetriebskalender.Bemerkung = rtbBemerkung.Text;
                aktBetriebskalender.ArbeitAnFeiertage = cbArbeitAnFeiertage.Checked;
				aktBetriebskalender.AngelegtAm = dateAngelegtAm.ZephirValue.Date;
				// Assumes lvZeitplan holds exactly seven rows in weekday order, as
				// MaskeLaden_lvZeitplan builds them. Fewer rows would make Items[i] throw.
				for (int i = 0; i < 7; i++)
				{
					aktBetriebskalender.Von_k[i] = lvZeitplan.Items[i].SubItems[chVon.Index].Text;
					aktBetriebskalender.Bis_k[i] = lvZeitplan.Items[i].SubItems[chBis.Index].Text;
					aktBetriebskalender.P_von1[i] = lvZeitplan.Items[i].SubItems[chPauseVon1.Index].Text;
					aktBetriebskalender.P_bis1[i] = lvZeitplan.Items[i].SubItems[chPauseBis1.Index].Text;
					aktBetriebskalender.P_von2[i] = lvZeitplan.Items[i].SubItems[chPauseVon2.Index].Text;
					aktBetriebskalender.P_bis2[i] = lvZeitplan.Items[i].SubItems[chPauseBis2.Index].Text; 
					// The working-day column holds the text "True" only for working days, as
					// written by MaskeLaden_lvZeitplan. An empty cell or any other text counts as
					// a day off.
					if (lvZeitplan.Items[i].SubItems[chArbeitstag.Index].Text == "True")
						aktBetriebskalender.ArbeitstageCheckboxes[i] = true;
					else
						aktBetriebskalender.ArbeitstageCheckboxes[i] = false;
					
				}
			}
        }
        /// <summary>
        /// Returns the day number within the year, for example 32 for the first day of the second
        /// month.
        /// </summary>
        private int DatumToindustrieTag(DateTime Datum)
        {
            return Datum.DayOfYear;
        }

        private void industrieTag(byte Tag)
        {
            DateTime testDate = new DateTime(DateTime.Now.Year, 1, 1);
            testDate.AddDays(Tag);
            int GanzeTage = Tag / 7;
        }

        /// <summary>
        /// Turns a day number of the current year into a text of weekday name, short date and week
        /// count. The count is how many 7-day steps take the Monday on or before the year's first
        /// day up to or past that day.
        /// </summary>
        private string industrieTagToDatum(int Tag)
        {
            DateTime Datum = new DateTime();
            string result = "";
            DateTime FirstDay = new DateTime(DateTime.Now.Year, 1, 1);
            DateTime FirstMonday;
            int weekCounter = 0;
            // DayOfWeek is 0 for Sunday, so Sunday is remapped to 7. Subtracting Days - 1 then
            // always lands on a Monday: a year starting on a Wednesday (3) steps back 2 days, and
            // one starting on a Sunday steps back 6.
            int Days = (int)FirstDay.Date.DayOfWeek;  // current day's offset
            
            if (Days == 0)
            {
                Days = 7;  // for being not sure about the system time
           
            }
            TimeSpan RepairDays = new TimeSpan(Days - 1, 0, 0, 0);
            FirstMonday = FirstDay.Subtract(RepairDays);
            
            try
            {
                // A value above 366 only raises a notification. The calculation still runs and
                // yields a day in the following year.
                if (Tag > 366)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Tag soll nicht grösser als 366 sein"));
                }

                Datum = FirstDay.AddDays(Tag - 1);
                // Example for a year starting on a Wednesday with Tag = 10: FirstMonday starts at
                // day -1, moves to day 6 and then to day 13, and stops because day 13 is not
                // before day 10, so weekCounter is 2.
                while (FirstMonday.Date.CompareTo(Datum.Date) < 0)
                {
                    FirstMonday = FirstMonday.AddDays(7);
                    weekCounter++;
                }
                result = Datum.Date.DayOfWeek + ", " + Datum.Date.ToShortDateString() + ", Wochen: " + weekCounter;
            }
            catch (System.FormatException)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Das Feld kann nur Ziffern enthalten!"));
            }
            return result;
        }
		/// <summary>
		/// Fills the total and effective capacity boxes in the unit chosen by the radio buttons.
		/// Effective capacity is the total plus the deviation totals that MaskenLaden computed just
		/// before.
		/// </summary>
		private void KapazitaetWriteIntoTextBox()
		{
			string tagKapWrite, wochenKapWrite, monateKapWrite, tagAbwWrite, wochenAbwWrite, monateAbwWrite, tagEffWrite, wochenEffWrite, monateEffWrite;
			
			// For a shift model the figures come from the model for today's weekday, the week and
			// the month. For a structure node they come from the static totals that
			// Hilfsklasse.KnotenKapazitaet filled.
			if (aktBetriebskalender != null)
			{
				tagKapWrite = aktBetriebskalender.TagKapazitaet((int)DateTime.Now.DayOfWeek, DateTime.Now).ToString();
				wochenKapWrite = aktBetriebskalender.WocheKapazitaet().ToString();
				monateKapWrite = aktBetriebskalender.MonateKapazitaet().ToString();
			}
			else
			{
				tagKapWrite = Betriebskalendar.Tag_Kap.ToString();
				wochenKapWrite = Betriebskalendar.Woch_Kap.ToString();
				monateKapWrite = Betriebskalendar.Mon_Kap.ToString();
			}
			// All figures are whole minutes. For example, a total of 480 and a deviation of -60
			// give an effective 420, which shows as 7:00 in hours.
			tagAbwWrite = (int.Parse(tagKapWrite) + int.Parse(Betriebskalendar.Tag_Abw.ToString())).ToString();
			wochenAbwWrite = (int.Parse(wochenKapWrite) + int.Parse(Betriebskalendar.Woch_Abw.ToString())).ToString();
			monateAbwWrite = (int.Parse(monateKapWrite) + int.Parse(Betriebskalendar.Mon_Abw.ToString())).ToString();
			tagEffWrite = minutenToStunden(tagAbwWrite);
			wochenEffWrite = minutenToStunden(wochenAbwWrite);
			monateEffWrite = minutenToStunden(monateAbwWrite);

			string tagWriteStd = minutenToStunden(tagKapWrite);
			string wochenWriteStd = minutenToStunden(wochenKapWrite);			
			string monateWriteStd = minutenToStunden(monateKapWrite);

			// Only one unit branch runs. If neither radio button is checked, nothing is written;
			// MaskenLaden checks raStd, so hours are the default.
			if (raMin.Checked)
			{
				this.tbkapTag.Text = tagKapWrite;
				this.tbkapWoche.Text = wochenKapWrite;
				this.tbkapMonat.Text = monateKapWrite;
				this.laKapTag.Text = Sprachtools.Translate("min");
				this.laKapWoche.Text = Sprachtools.Translate("min");
				this.laKapMonat.Text = Sprachtools.Translate("min");

				this.tbkapTagEff.Text = tagAbwWrite;
				this.tbkapWocheEff.Text = wochenAbwWrite;
				this.tbkapMonatEff.Text = monateAbwWrite;
				this.laKapTagEff.Text = Sprachtools.Translate("min");
				this.laKapWocheEff.Text = Sprachtools.Translate("min");
				this.laKapMonatEff.Text = Sprachtools.Translate("min");
				return;
			}

			if (raStd.Checked)
			{
				this.tbkapTag.Text = tagWriteStd;
				this.tbkapWoche.Text = wochenWriteStd;
				this.tbkapMonat.Text = monateWriteStd;
				this.laKapTag.Text = Sprachtools.Translate("h");
				this.laKapWoche.Text = Sprachtools.Translate("h");
				this.laKapMonat.Text = Sprachtools.Translate("h");

				this.tbkapTagEff.Text = tagEffWrite;
				this.tbkapWocheEff.Text = wochenEffWrite;
				this.tbkapMonatEff.Text = monateEffWrite;
				this.laKapTagEff.Text = Sprachtools.Translate("h");
				this.laKapWocheEff.Text = Sprachtools.Translate("h");
				this.laKapMonatEff.Text = Sprachtools.Translate("h");
				return;
			}
		}

		/// <summary>
		/// Formats a minute count as hours:minutes with two-digit minutes and a leading minus for
		/// negative input. The text must be an integer, or int.Parse throws.
		/// </summary>
		private string minutenToStunden(string Minuten)
		{
			// The remainder is computed on the absolute value: for -135, 135 - 2 * 60 gives 15.
			// For 65 the remainder 5 is padded to "05", giving "1:05".
			string addstring = (Math.Abs(int.Parse(Minuten.ToString())) - (Math.Abs(int.Parse(Minuten.ToString()) / 60) * 60)).ToString();
			if (int.Parse(addstring) < 10)
			{
				addstring = "0" + addstring;
			}
			string result = Math.Abs(int.Parse(Minuten.ToString()) / 60).ToString() + ":" + addstring;
			// The sign is added back only at the end, so -135 becomes "-2:15". Zero gives "0:00".
			if (int.Parse(Minuten.ToString()) < 0)
			{
				result = "-" + result;
			}
			return result;
		}
				
		/// <summary>
		/// Needs a selected list item and a Yes answer. The copy replaces aktBetriebskalender and
		/// is inserted as a new list item, then shown in edit mode with both dates locked.
		/// </summary>
		protected override void Kopieren()
        {
			if (betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems.Count >0 &&	MessageBox.Show(this, Sprachtools.Translate("Dieses Schichtmodell kopieren?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				tbNummer.Focus();
				aktBetriebskalender = aktBetriebskalender.Copy(aktBetriebskalender);
				// inserting is set while the new item is added, so
				// BetriebskalendarListView_SelectedIndexChanged returns early instead of prompting
				// and reloading the old record.
				inserting = true;
				ListViewItem myItem = new ListViewItem();
				ZephirListViewItem dxItem = null;
				dxItem = this.betriebskalendarSuchPanel1.BetriebskalendarListView.InsertNewItem(aktBetriebskalender.ID);
				dxItem.SubItems[0].Text = aktBetriebskalender.Betriebskalendarnummer;
				MaskenLaden();
				inserting = false;
				this.UpdateButtons();
				UpdateListView();

				this.Editiermodus(true);
				dateAngelegtAm.Protected = true;
				dateLetzteÄnderung.Protected = true;
			}
		}
		/// <summary>
		/// führt folgende Aktionen aus, wenn der Benutzer dies wünscht:
		/// - Wenn lvAbweichungen im Fokus ist, wird die gewählte Abweichung gelöscht.
		/// - Wenn nicht, wird der aktuelle Betriebskalender aus der Liste entfernt und in der Tabelle als gelöscht markiert.
		/// </summary>
		protected override void Löschen()
		{
			// The delete button state from UpdateButtons decides whether deletion may run at all.
			if (!tsLöschen.Enabled)
				return;
			
			try
			{
				// The deviation branch is taken only in edit mode with a list row that carries a
				// Tag. In every other case the current shift model is the target of the delete.
				if (editiermodus && lvAbweichungen.SelectedItems.Count > 0 && lvAbweichungen.SelectedItems[0].Tag != null)
				{
                    if (MessageBox.Show(this, Sprachtools.Translate("Diese Abweichung wirklich löschen?"),
                        Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        aAbweichung.Delete();
                        // The row is removed only when the Deleted flag is set after the Delete
                        // call.
                        if (aAbweichung.Deleted)
                            lvAbweichungen.DeleteItem(aAbweichung.ID);
                    }
				}
				else
				{
					if (MessageBox.Show(this, Sprachtools.Translate("Dieses Schichtmodell wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						// The model is removed from the search panel's data and deleted, and the
						// matching node or list item is then removed for whichever search tab is
						// active.
						betriebskalendarSuchPanel1.DatensatzEntfernen(aktBetriebskalender);
						aktBetriebskalender.Delete();
						if (betriebskalendarSuchPanel1.tabControl1.SelectedTab == betriebskalendarSuchPanel1.tabPageAlle && SelectedNode != null)
							betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.Nodes.Remove(SelectedNode);
						if (betriebskalendarSuchPanel1.tabControl1.SelectedTab == betriebskalendarSuchPanel1.tabPageBetriebskalendar)
						{
							if (betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems.Count > 0)
								betriebskalendarSuchPanel1.BetriebskalendarListView.DeleteItem(betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems[0].Tag);
						}
					}
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
			UpdateButtons();
		}

		#region Helper
		/// <summary>
		/// Appends one row per deviation found for the current IDs and rebuilds the list used for
		/// dialog checks. It does not clear lvAbweichungen; MaskenLaden empties it first.
		/// </summary>
		protected void MaskeLaden_lvAbweichung()
		{
			abweichungArrayPruefungUeberschneidung.Clear();
			foreach (ZephirDataRow row in Abweichung.Datatable_Abweichung_Laden(user, kalenderID, knotenID, all, parent_knotenID))
				{
				ListViewItem myitem = new ListViewItem(new string[lvAbweichungen.Columns.Count]);
				// The Tag holds the deviation ID as an int. lvAbweichungen_SelectedIndexChanged
				// casts it back, and FindByTag matches rows by it.
				myitem.Tag = row.GetInt32("AbweichungID");
				myitem.SubItems[chANr.Index].Text = row.GetString("aAbweichungNummer");
				myitem.SubItems[chDVon.Index].Text = row.GetDateTime("Startdatum").ToShortDateString();
				// The end date is optional. Without one the valid-until cell stays empty.
				if (row.GetZephirDate("Enddatum") != null)
					myitem.SubItems[chDBis.Index].Text = Sprachtools.Translate("{0}", row.GetZephirDate("Enddatum").Date.ToShortDateString());
				myitem.SubItems[chZVon.Index].Text = row.GetDateTime("Startzeit").ToString("HH:mm");
				myitem.SubItems[chZBis.Index].Text = row.GetDateTime("Endzeit").ToString("HH:mm");
				myitem.SubItems[chType.Index].Text = Sprachtools.TranslateVar(row.GetString("Type"));
				myitem.SubItems[chStatus.Index].Text = AbweichungKnotenStatus.GetByID(row.GetInt32("EStatus")).ToString();
                myitem.SubItems[chABemerkung.Index].Text = AbweichungStatus.GetByID(row.GetInt32("ABemerkung")).ToString();
				
				// These objects carry only dates, times, type and status. They go into the list
				// passed to the dialog, not into the ListView.
				aAbweichung = new Abweichung(false);
				aAbweichung.Startdatum = row.GetDateTime("Startdatum");
				aAbweichung.Enddatum = row.GetZephirDate("Enddatum");
				aAbweichung.Startzeit = row.GetDateTime("Startzeit").ToString("HH:mm");
				aAbweichung.Endzeit = row.GetDateTime("Endzeit").ToString("HH:mm");
				aAbweichung.Type = Sprachtools.TranslateVar(row.GetString("Type"));
				aAbweichung.AbweichungStatus = AbweichungStatus.GetByID(row.GetInt32("ABemerkung"));

				lvAbweichungen.Items.Add(myitem);
				abweichungArrayPruefungUeberschneidung.Add(aAbweichung);
				}
		}
		
		/// <summary>
		/// Adds seven rows, one per weekday, from the model's per-day arrays. The pause-time column
		/// is not filled here; PausenzeitAnzeigen writes it.
		/// </summary>
		protected void MaskeLaden_lvZeitplan()
		{
			for (int i = 0; i < 7 ; i++)
			{
				ListViewItem myitem = new ListViewItem(new string[lvZeitplan.Columns.Count]);
				myitem.SubItems[chWochentag.Index].Text = Sprachtools.TranslateVar(aktBetriebskalender.Wochentage[i].ToString());
				myitem.SubItems[chVon.Index].Text = aktBetriebskalender.Von_k[i];
				myitem.SubItems[chBis.Index].Text = aktBetriebskalender.Bis_k[i];
				myitem.SubItems[chPauseVon1.Index].Text = aktBetriebskalender.P_von1[i];
				myitem.SubItems[chPauseBis1.Index].Text = aktBetriebskalender.P_bis1[i];
				myitem.SubItems[chPauseVon2.Index].Text = aktBetriebskalender.P_von2[i];
				myitem.SubItems[chPauseBis2.Index].Text = aktBetriebskalender.P_bis2[i];
				// Only working days get the text "True". Days off keep an empty cell, which
				// DatenAusDialog and lvZeitplan_ItemEinfügen both read as false.
				if (aktBetriebskalender.ArbeitstageCheckboxes[i])
				{
					myitem.SubItems[chArbeitstag.Index].Text = true.ToString();
				}
				lvZeitplan.Items.Add(myitem);
			}
        }

		/// <summary>
		/// Diese Funktion schreibt die Daten, die im Objekt des aktuellen Benutzers stehen, in das Formular
		/// </summary>
		protected override void MaskenLaden()
		{
			// The Modified state is saved here and restored at the end, so writing into controls
			// with installed change handlers does not change whether the record counts as
			// modified.
			bool mod = false;
			if (aktBetriebskalender != null)
				mod = aktBetriebskalender.Modified;
			// Each tab is filled only when visible, unless bearbeiten is set, in which case all
			// three are filled so that every tab is current in edit mode.
			if (tcFormular.SelectedTab == tabPageDefinition || bearbeiten)
			{
				if (aktBetriebskalender != null)
				{
					tbBezeichnung.Text = aktBetriebskalender.Bezeichnung;
					tbNummer.Text = aktBetriebskalender.Betriebskalendarnummer;
					dateAngelegtAm.ZephirValue = aktBetriebskalender.AngelegtAm;
					dateLetzteÄnderung.ZephirValue = aktBetriebskalender.LetzteÄnderung;
					rtbBemerkung.Text = aktBetriebskalender.Bemerkung;
					cbArbeitAnFeiertage.Checked = aktBetriebskalender.ArbeitAnFeiertage;

					// Type root and both dates are locked on every load. Bearbeiten and Neu unlock
					// the creation date afterwards.
					ucTyp.Protected = true;
					dateAngelegtAm.Protected = true;
					dateLetzteÄnderung.Protected = true;

					if (aktBetriebskalender.Typ != null)
						ucTyp.StrukturenID = aktBetriebskalender.Typ.Root;
						
					if (aktBetriebskalender.UnterTyp != null)
						ucUnterTyp.StrukturenID = aktBetriebskalender.UnterTyp.StrukturID;
					// The grid is emptied first because MaskeLaden_lvZeitplan only appends rows.
					lvZeitplan.Empty();
					MaskeLaden_lvZeitplan();
				}
				else
				{
					// Without a model, every Definition field is locked so nothing can be typed
					// for a record that does not exist.
					tbNummer.Protected = true;
					tbBezeichnung.Protected = true;
					ucTyp.Protected = true;
					ucUnterTyp.Protected = true;
					cbArbeitAnFeiertage.Protected = true;
					lvZeitplan.Protected = true;

					dateAngelegtAm.Protected = true;
					dateLetzteÄnderung.Protected = true;
					rtbBemerkung.Protected = true;
				}

			}
			if (tcFormular.SelectedTab == tabPageAbweichungen || bearbeiten)
			{
				// The deviation list is emptied even when nothing is reloaded, so no rows of a
				// previous selection remain.
				lvAbweichungen.Empty();

				if (aktBetriebskalender != null || aktHilfsklasse != null)
				{
					MaskeLaden_lvAbweichung();
				}

			}

			if (tcFormular.SelectedTab == tabPageUebersicht || bearbeiten)
			{
				tbkapTag.Protected = true;
				tbkapWoche.Protected = true;
				tbkapMonat.Protected = true;
				tbabwTag.Protected = true;
				tbabwWoche.Protected = true;
				tbabwMonat.Protected = true;
				tbabwTag.Protected = true;
				tbabwWoche.Protected = true;
				tbabwMonat.Protected = true;
				raMin.Protected = true;
				raStd.Protected = true;
				// Forces hours as the display unit. If this changes the check state,
				// raStd_CheckedChanged runs, which also clears bearbeiten and sets
				// minstdGeaendert; the next line resets minstdGeaendert so the following
				// UpdateButtons call is not skipped.
				raStd.Checked = true;
				minstdGeaendert = false;
				tbkapTagEff.Protected = true;
				tbkapWocheEff.Protected = true;
				tbkapMonatEff.Protected = true;

				// The capacity figures are computed for every user; only the unit buttons need
				// write permission on the current role.
				if (aktBetriebskalender != null)
				{
					if (User.Current.RolePermission(AktRolle, RoleAccess.Schreiben))
					{
						raMin.Protected = false;
						raStd.Protected = false;
					}
					// The static deviation totals are zeroed before the model computes deviations,
					// so totals from a previously shown record do not reach the text boxes.
					Betriebskalendar.Tag_Abw = 0;
					Betriebskalendar.Woch_Abw = 0;
					Betriebskalendar.Mon_Abw = 0;
					aktBetriebskalender.Abweichung(knotenID.ToString(), false, kalenderID.ToString(), false, parent_knotenID);
					AbweichungenWriteIntoTextBox();
					KapazitaetWriteIntoTextBox();
					// Outside edit mode, computing capacities must not leave the record marked as
					// modified.
					if (!bearbeiten)
						aktBetriebskalender.SetModified_false();
				}
				else if (aktHilfsklasse != null)
				{
					raMin.Protected = false;
					raStd.Protected = false;
					// The static capacity totals are zeroed before KnotenKapazitaet fills them for
					// today's weekday. When all is set, the root node is passed.
					Betriebskalendar.Tag_Kap = 0;
					Betriebskalendar.Mon_Kap = 0;
					Betriebskalendar.Woch_Kap = 0;
					aktHilfsklasse.KnotenKapazitaet(knotenID.ToString(), (int)DateTime.Now.DayOfWeek, all);
					Betriebskalendar.Tag_Abw = 0;
					Betriebskalendar.Woch_Abw = 0;
					Betriebskalendar.Mon_Abw = 0;
					aktHilfsklasse.Abweichung(knotenID.ToString(), all, kalenderID.ToString(), true, parent_knotenID);
					AbweichungenWriteIntoTextBox();
					KapazitaetWriteIntoTextBox();
					if (!bearbeiten)
						aktHilfsklasse.SetModified_false();
				}
            }
            // Restores the Modified flag saved at the start, undoing any change raised by the
            // control writes above.
            if (aktBetriebskalender != null)
            {
                if (mod)
                    aktBetriebskalender.SetModified();
                else
                    aktBetriebskalender.SetModified_false();
            }
        }

		/// <summary>
		/// Shows the static deviation totals in minutes or as hours:minutes, following the same
		/// unit rule as KapazitaetWriteIntoTextBox.
		/// </summary>
		private void AbweichungenWriteIntoTextBox()
		{
			string tagAbwWrite, wochenAbwWrite, monateAbwWrite;
			string tagAbwWriteStd, wochenAbwWriteStd, monateAbwWriteStd;
			

			tagAbwWrite = Betriebskalendar.Tag_Abw.ToString();
			wochenAbwWrite = Betriebskalendar.Woch_Abw.ToString();
			monateAbwWrite = Betriebskalendar.Mon_Abw.ToString();
			tagAbwWriteStd = minutenToStunden(tagAbwWrite);
			wochenAbwWriteStd = minutenToStunden(wochenAbwWrite);
			monateAbwWriteStd = minutenToStunden(monateAbwWrite);

			if (raMin.Checked)
			{
				this.tbabwTag.Text = tagAbwWrite;
				this.tbabwWoche.Text = wochenAbwWrite;
				this.tbabwMonat.Text = monateAbwWrite;
				this.laAbwTag.Text = Sprachtools.Translate("min");
				this.laAbwWoche.Text = Sprachtools.Translate("min");
				this.laAbwMonat.Text = Sprachtools.Translate("min");
				return;
			}

			if (raStd.Checked)
			{
				this.tbabwTag.Text = tagAbwWriteStd;
				this.tbabwWoche.Text = wochenAbwWriteStd;
				this.tbabwMonat.Text = monateAbwWriteStd;
				this.laAbwTag.Text = Sprachtools.Translate("h");
				this.laAbwWoche.Text = Sprachtools.Translate("h");
				this.laAbwMonat.Text = Sprachtools.Translate("h");
				return;
			}
		}


		/// <summary>
		/// führt folgende Aktionen aus, wenn ein Datensatz neu angelegt werden soll:
		/// - je nachdem, welches Tab momentan angezeigt wird, wird ein Initialisierungsformular für den Abwesenheitsdatensatz oder der neuen Kalender anzeigt
		/// </summary>
		protected override void Neu()
		{
			// No new record is started while an insertion is in progress.
			if (inserting)
				return;
			// Speicherabfrage must succeed first, so unsaved changes of the current record are
			// dealt with before it is replaced.
			if (Speicherabfrage())
			{
				#region Abweichung
				// A new deviation is created only on the Abweichungen tab, in edit mode, with a
				// row selected. Any other state starts a new shift model.
				if (tcFormular.SelectedTab == tabPageAbweichungen && lvAbweichungen.SelectedItems.Count > 0 && editiermodus)
				{
					NeueAbweichung();
				#endregion

				#region Kalender
				}
				else	// in allen anderen Fällen
				{
					// Switching to Definition raises tcFormular_SelectedIndexChanged before edit
					// mode is left and the mask is cleared.
					tcFormular.SelectedTab = tabPageDefinition;
					BearbeitenVerlassen(true);
					LeereMaskeLaden(tcFormular);
					Editiermodus(true);
					ucTyp.StrukturTyp = StrukturTyp.Betriebskalender;
					ucTyp.Protected = true;
					dateAngelegtAm.Protected = false;
					dateLetzteÄnderung.Protected = true;
					tbNummer.Protected = true;
					tbBezeichnung.Focus();
					// The number and creation date shown come from the fresh record before
					// CopyByID runs.
					aktBetriebskalender = new Betriebskalendar();
					SelectedNode = null;
					tbNummer.Text = aktBetriebskalender.Betriebskalendarnummer;
					dateAngelegtAm.ZephirValue = aktBetriebskalender.AngelegtAm.Date;
					// CopyByID(1) is called with ID 1, the same ID that UpdateButtons never allows
					// to be deleted. The holiday flag, category and timetable rows are read from
					// the record after that call.
					aktBetriebskalender.CopyByID(1);
					cbArbeitAnFeiertage.Checked = aktBetriebskalender.ArbeitAnFeiertage;
					if (aktBetriebskalender.UnterTyp != null)
					{
						ucUnterTyp.StrukturenID = aktBetriebskalender.UnterTyp.StrukturID;
					}
					// inserting suppresses the list's selection handler while the placeholder item
					// for the new record is inserted.
					inserting = true;
					ListViewItem myItem = new ListViewItem();
					ZephirListViewItem dxItem = null;
					dxItem = this.betriebskalendarSuchPanel1.BetriebskalendarListView.InsertNewItem(aktBetriebskalender.ID);
					dxItem.SubItems[0].Text = aktBetriebskalender.Betriebskalendarnummer;
					inserting = false;
					// The timetable rows are appended after the mask was cleared, so the grid
					// shows the seven days of the new record.
					MaskeLaden_lvZeitplan();					
					UpdateButtons();
				}
			}
			#endregion
		}

		/// <summary>
		/// Creates a deviation through AbweichungZuordnungDialog. It stamps the deviation with the
		/// current IDs and status, saves it, and adds its row.
		/// </summary>
		private void NeueAbweichung()
		{
			try
			{
				// The dialog is built from aktBetriebskalender, which is null when a structure
				// node is selected; the null check below then switches the dialog to node mode.
				using (AbweichungZuordnungDialog dialog = new AbweichungZuordnungDialog(aktBetriebskalender))
				{
					dialog.AbweichungArray = abweichungArrayPruefungUeberschneidung;
					if (aktBetriebskalender != null)
					{
						dialog.SchichtenZeitVon = aktBetriebskalender.Von_k;
						dialog.SchichtenZeitBis = aktBetriebskalender.Bis_k;

					}
					if (aktBetriebskalender == null)
					{
						dialog.RaWenigerArbeitAndRaMehrArbeitDisable(false);
						dialog.LbWarnung.Visible = true;
						dialog.BKnoten = true;
					}
					if (dialog.ShowDialog(this) == DialogResult.OK)
					{
						aAbweichung = dialog.GewaehlteAbweichnung;
						// If the dialog returns no deviation, aAbweichung becomes null and
						// UpdateAbweichungListView then returns without doing anything.
						if (aAbweichung != null)
						{
							aAbweichung.KnotenID = knotenID;
							aAbweichung.KalenderID = kalenderID;
							if (kalenderID == 0)
							{
								aAbweichung.AbweichungKnotenStatus = AbweichungKnotenStatus.Knoten;
							}
							else
							{
								aAbweichung.AbweichungKnotenStatus = AbweichungKnotenStatus.Schichten;
							}
							aAbweichung.Save();
							aAbweichung.LeaveEditmode();
							// The empty row is inserted with the new ID so that
							// UpdateAbweichungListView can find it by Tag and fill its cells.
							ZephirListViewItem ZLI = this.lvAbweichungen.InsertNewItem(aAbweichung.ID);
						}
						UpdateAbweichungListView();

						if (aktBetriebskalender != null)
						{
							aktBetriebskalender.Abweichung_array.Clear();
						}
					}
				}
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Writes the six picker values into the selected day and recomputes the pause time for
		/// that day and the next. It needs a selected grid row and a current model.
		/// </summary>
		private void PausenzeitAnzeigen()
		{
			ListViewItem myItem = this.lvZeitplan.SelectedItems[0];
			int AgitateIndex = this.lvZeitplan.listBox.SelectedIndex;

			// Times are stored as short time strings, the same format that
			// dateTimePicker1_TextChanged compares against.
			aktBetriebskalender.Von_k[AgitateIndex] = dateTimePicker1.Value.ToShortTimeString();
			aktBetriebskalender.Bis_k[AgitateIndex] = dateTimePicker2.Value.ToShortTimeString();
			aktBetriebskalender.P_von1[AgitateIndex] = dateTimePicker3.Value.ToShortTimeString();
			aktBetriebskalender.P_bis1[AgitateIndex] = dateTimePicker4.Value.ToShortTimeString();
			aktBetriebskalender.P_von2[AgitateIndex] = dateTimePicker5.Value.ToShortTimeString();
			aktBetriebskalender.P_bis2[AgitateIndex] = dateTimePicker6.Value.ToShortTimeString();

			// A day's pause time is its own pause sum plus PausenzeitExtraBerechnung of the
			// previous day. For the first row (index 0) that call gets -1.
			myItem.SubItems[chPause.Index].Text = (aktBetriebskalender.PausenzeitBerechnung(
					AgitateIndex) + aktBetriebskalender.PausenzeitExtraBerechnung(AgitateIndex - 1)).ToString();

			// The next day's figure includes PausenzeitExtraBerechnung of the edited day, so it is
			// recomputed too. After the last row (index 6) the next row is index 0.
			int Index = AgitateIndex + 1; // nächsten Index auslesen
			if (Index == 7) // beim 7 Index muss die Pausenzeit beim ersten anfang des Arrays ausgelesen werden
			{
				Index = 0;
			}

			this.lvZeitplan.Items[Index].SubItems[chPause.Index].Text = (aktBetriebskalender.PausenzeitBerechnung(
				Index) + aktBetriebskalender.PausenzeitExtraBerechnung(Index - 1)).ToString();
			this.lvZeitplan.Refresh();
		}

		protected override void Schnelldrucken()
		{
        }

		/// <summary>
		/// Gibt true zurück wenn: es speichern erlaubt war (Button aktiviert)
		/// - und die Inhalte der Maske korrekt waren (keine Validierungs- bzw. Zephirfehler)
		/// </summary>
		/// <returns></returns>
		protected override bool Speichern()
		{
            // Validation runs before the button check, and both failures refresh the buttons and
            // report false without touching the record.
            if (!ValidateAllControls(tcFormular))
            {
                UpdateButtons();
                return false;
            }
            if (!tsSpeichern.Enabled)
            {
                UpdateButtons();
                return false; // wenn Button nicht aktiviert - hier auch noch mal nachfragen
            }
            bool blnReturn;
            try
            {
                // The mask is copied into the record before Save, so Save writes what is shown.
                DatenAusDialog();

                // For a new record the IDs are taken from it before saving, so later deviation and
                // capacity loads target it. A new record therefore needs both Typ and UnterTyp
                // set.
                if (aktBetriebskalender.IsNew)
                {
                    kalenderID = aktBetriebskalender.BetriebskalenderID;
                    knotenID = aktBetriebskalender.UnterTyp.StrukturID;
                    parent_knotenID = aktBetriebskalender.Typ.StrukturID;
                    all = false;

                }
                aktBetriebskalender.Save();
                UpdateButtons();

                // After saving, the record is added to the search panel and its list item text and
                // sort order are refreshed.
                betriebskalendarSuchPanel1.DatensatzAnfügen(aktBetriebskalender);
                UpdateListView();

                blnReturn = true;
            }
            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e);
                blnReturn = false;
            }
            return blnReturn;
		}
		#endregion

		/// <summary>
		/// Loads the shift model picked in the search list and takes its node IDs from the record.
		/// </summary>
		private void BetriebskalendarListView_SelectedIndexChanged(object sender, EventArgs e)
		{
            // Returns while items are being inserted, or when the user cancels the save prompt,
            // which keeps the current record.
            if (inserting || !Speicherabfrage()) return;

            // The form is cleared first, so a failed or empty selection never shows stale data.
            KeinKalendarAusgewählt();
			if (betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems.Count > 0)
			{
				if (!pageflag)
					Editiermodus(false);
				// The item's Tag holds the model ID as an int. The ID is used both to load the
				// record and as kalenderID.
				aktBetriebskalender = new Betriebskalendar((int)betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems[0].Tag);
				aAbweichung = new Abweichung(false);
				kalenderID = (int)betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems[0].Tag;
				knotenID = aktBetriebskalender.KnotenID;
				parent_knotenID = aktBetriebskalender.HauptKnotenID;
				all = false;
                
				MaskenLaden();
			}
			else
			{
				KeinKalendarAusgewählt();
			}
			UpdateButtons();
			
		}

		/// <summary>
		/// Shared change handler for all six timetable pickers and the working-day check box. It
		/// marks the record modified only when the editor value differs from the value stored for
		/// the selected day.
		/// </summary>
		private void dateTimePicker1_TextChanged(object sender, EventArgs e)
		{
			int selecteditemindex = lvZeitplan.listBox.SelectedIndex;
			if (selecteditemindex < 0)
				return;
			// Comparing against the stored value means that loading a row into the editors, which
			// sets equal values, does not mark the record as modified.
			if (sender == checkBox1 && ((checkBox1.Checked && !aktBetriebskalender.ArbeitstageCheckboxes[selecteditemindex]) || (!checkBox1.Checked && aktBetriebskalender.ArbeitstageCheckboxes[selecteditemindex])) ||
				(sender == dateTimePicker1 && dateTimePicker1.Value.ToShortTimeString() != aktBetriebskalender.Von_k[selecteditemindex]) ||
				(sender == dateTimePicker2 && dateTimePicker2.Value.ToShortTimeString() != aktBetriebskalender.Bis_k[selecteditemindex]) ||
				(sender == dateTimePicker3 && dateTimePicker3.Value.ToShortTimeString() != aktBetriebskalender.P_von1[selecteditemindex]) ||
				(sender == dateTimePicker4 && dateTimePicker4.Value.ToShortTimeString() != aktBetriebskalender.P_bis1[selecteditemindex]) ||
				(sender == dateTimePicker5 && dateTimePicker5.Value.ToShortTimeString() != aktBetriebskalender.P_von2[selecteditemindex]) ||
				sender == dateTimePicker6 && dateTimePicker6.Value.ToShortTimeString() != aktBetriebskalender.P_bis2[selecteditemindex])
			{
				aktBetriebskalender.SetModified();
				UpdateButtons();
			}
		}

		/// <summary>
		/// Checks the start time against the previous day's shift. The row selection is moved there
		/// and back, and the pickers are read again after the move, so they show the previous day's
		/// values.
		/// </summary>
		private void dateTimePicker1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			DateTime von = dateTimePicker1.Value;

			// Moves to the previous day, wrapping from row 0 to row 6, so checkBox1 and the
			// pickers now show that day.
			if (this.lvZeitplan.listBox.SelectedIndex > 0) this.lvZeitplan.listBox.SelectedIndex--;
			else this.lvZeitplan.listBox.SelectedIndex = 6;

			DateTime von1 = dateTimePicker1.Value;
			DateTime bis1 = dateTimePicker2.Value;

			// Warns when the previous day is a working day with an overnight shift (end not after
			// start) and the new start lies before that day's end. With the previous day at
			// 22:00–06:00, a start of 05:00 triggers the warning, assuming equal date parts.
			if ((checkBox1.Checked) && bis1 <= von1 && von < bis1)
			{
				// Selection returns to the edited day. The event is not cancelled, so only the
				// Focus call and the bold font point the user back to the field.
				if (this.lvZeitplan.listBox.SelectedIndex < 6) this.lvZeitplan.listBox.SelectedIndex++;
				else this.lvZeitplan.listBox.SelectedIndex = 0;
				ZephirEvents.Notification(Sprachtools.Translate("Die Anfangszeit liegt vor dem Endzeit. Prüfen Sie bitte Ihre Eingabe!"));
				this.dateTimePicker1.Focus();
				this.dateTimePicker1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			}
			else
			{
				if (this.lvZeitplan.listBox.SelectedIndex < 6) this.lvZeitplan.listBox.SelectedIndex++;
				else this.lvZeitplan.listBox.SelectedIndex = 0;
				this.dateTimePicker1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
                // so wird beim Tabben nicht ins Grid gesprungen - während beim entsprechen vom Zeilentrenner die Selektion ins Grid zugeordnet wird
                if (dateTimePicker1.Focused) this.lvZeitplan.GetNextControl(dateTimePicker1, true).Focus();
                // bei Focusverlust im Grid muss der Fokus wieder auf den Picker im Grid gelegt werden
                else this.dateTimePicker2.Focus();
            }
			// The pause times are recomputed from the restored day's picker values after the
			// check.
			PausenzeitAnzeigen();
		}

		private void dateTimePicker2_TextChanged(object sender, EventArgs e)
		{
			aktBetriebskalender.SetModified();
			UpdateButtons();
		}

		/// <summary>
		/// Checks the end time against the next day's start. The next row's start is read after the
		/// selection moves there.
		/// </summary>
		private void dateTimePicker2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
            DateTime von = dateTimePicker1.Value;
			DateTime bis = dateTimePicker2.Value;
			// Moves to the next day, wrapping from row 6 to row 0.
			if (this.lvZeitplan.listBox.SelectedIndex < 6)
				this.lvZeitplan.listBox.SelectedIndex++;
			else
				this.lvZeitplan.listBox.SelectedIndex = 0;
			DateTime von1 = dateTimePicker1.Value;

			// Warns when the next day is a working day, the edited shift runs overnight (end not
			// after start), and the next day starts before this end. For 22:00–06:00 with a next
			// start of 05:00 the warning appears.
			if ((checkBox1.Checked) && bis <= von && von1 < bis)
			{
				if (this.lvZeitplan.listBox.SelectedIndex > 0)
					this.lvZeitplan.listBox.SelectedIndex--;
				else
					this.lvZeitplan.listBox.SelectedIndex = 6;
				ZephirEvents.Notification(Sprachtools.Translate("Das Schichtende liegt vor dem nächsten Schichtanfang. Prüfen Sie bitte Ihre Eingabe!"));
				this.dateTimePicker2.Focus();
				this.dateTimePicker2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			}
			else
			{
				if (this.lvZeitplan.listBox.SelectedIndex > 0)
					this.lvZeitplan.listBox.SelectedIndex--;
				else
					this.lvZeitplan.listBox.SelectedIndex = 6;
				dateTimePicker2.Focus();
				this.dateTimePicker2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
                // so wird beim Tabben nicht ins Grid gesprungen - während beim entsprechen vom Zeilentrenner die Selektion ins Grid zugeordnet wird
                if (dateTimePicker2.Focused) this.lvZeitplan.GetNextControl(dateTimePicker2, true).Focus();
                // bei Focusverlust im Grid muss der Fokus wieder auf den Picker im Grid gelegt werden
                else this.dateTimePicker2.Focus();
            }
			PausenzeitAnzeigen();
		}

		/// <summary>
		/// Validating handler for the four pause pickers. It only recomputes the pause times.
		/// </summary>
		private void dateTimePicker3_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			PausenzeitAnzeigen();
        }

        /// <summary>
        /// Schaltet bei der enter-taste eins weiter
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void Keypressed6(object o, System.Windows.Forms.KeyPressEventArgs e)
		{
			// The Enter key moves to the next day, wrapping from row 6 to row 0, and focuses the
			// start-time picker of that day.
			if (e.KeyChar == '\r')
			{
				if (this.lvZeitplan.listBox.SelectedIndex < 6)
					this.lvZeitplan.listBox.SelectedIndex++;
				else
					this.lvZeitplan.listBox.SelectedIndex = 0;
				dateTimePicker1.Focus();
            }
        }

        /// <summary>
        /// Runs the deviation edit; BearbeitenAbweichung does nothing outside edit mode or without
        /// a chosen deviation.
        /// </summary>
        private void lvAbweichungen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			BearbeitenAbweichung();
		}

		/// <summary>
		/// Unlike Neu, this path does not check edit mode or a selection before opening the dialog.
		/// </summary>
		private void lvAbweichungen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			NeueAbweichung();
		}

		/// <summary>
		/// Löschen takes the deviation branch only when a row with a Tag is selected.
		/// </summary>
		private void lvAbweichungen_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (editiermodus)
				Löschen();
		}

		/// <summary>
		/// A fresh Abweichung is loaded from the row's ID, only in edit mode. Otherwise aAbweichung
		/// becomes null, which blocks deviation editing and deletion.
		/// </summary>
		private void lvAbweichungen_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvAbweichungen.SelectedItems.Count > 0 && editiermodus && lvAbweichungen.SelectedItems[0].Tag != null)
            {
                aAbweichung = new Abweichung((int)lvAbweichungen.SelectedItems[0].Tag);
            }
			else
			{
				aAbweichung = null;
			}

			UpdateButtons();
		}

		/// <summary>
		/// Pastes a copied timetable row by setting the editor controls, so the shared change
		/// handler marks the record modified where values differ. Cell positions follow the column
		/// order: 0 working day, 2 to 7 start, end and the four pause times.
		/// </summary>
		private void lvZeitplan_ItemEinfügen(object sender, ListViewEditEventArgs e)
		{
			if (this.lvZeitplan.KopierteItem[0].Text != "")
				this.checkBox1.Checked = Boolean.Parse(this.lvZeitplan.KopierteItem[0].Text);
			else
				this.checkBox1.Checked = false;
			// DateTime.Parse needs every copied time cell to hold a time. An empty cell would
			// throw here.
			this.dateTimePicker1.Value = DateTime.Parse(this.lvZeitplan.KopierteItem[2].Text);
			this.dateTimePicker2.Value = DateTime.Parse(this.lvZeitplan.KopierteItem[3].Text);
			this.dateTimePicker3.Value = DateTime.Parse(this.lvZeitplan.KopierteItem[4].Text);
			this.dateTimePicker4.Value = DateTime.Parse(this.lvZeitplan.KopierteItem[5].Text);
			this.dateTimePicker5.Value = DateTime.Parse(this.lvZeitplan.KopierteItem[6].Text);
			this.dateTimePicker6.Value = DateTime.Parse(this.lvZeitplan.KopierteItem[7].Text);
			this.lvZeitplan.Refresh();
			PausenzeitAnzeigen();
		}

        /// <summary>
        /// Switching the unit only redisplays the totals already computed, in both the capacity and
        /// the deviation boxes.
        /// </summary>
        private void raMin_CheckedChanged(object sender, EventArgs e)
        {
            bool temp = pageflag;

            KapazitaetWriteIntoTextBox();
			AbweichungenWriteIntoTextBox();
			// Clears bearbeiten, so a later MaskenLaden fills only the visible tab.
			bearbeiten = false;
            // Makes the next UpdateButtons call return without recomputing button states.
            minstdGeaendert = true;

            // pageflag is held true only while Modified is cleared and is then restored, since a
            // unit change is not a data change.
            pageflag = true;
            if (aktBetriebskalender != null)
                aktBetriebskalender.SetModified_false();
            pageflag = temp;
        }

		/// <summary>
		/// Same as raMin_CheckedChanged, but pageflag is only saved and restored, never changed
		/// here.
		/// </summary>
		private void raStd_CheckedChanged(object sender, EventArgs e)
        {
            bool temp = pageflag;

            KapazitaetWriteIntoTextBox();
			AbweichungenWriteIntoTextBox();
			bearbeiten = false;
            minstdGeaendert = true;

            if (aktBetriebskalender != null)
                aktBetriebskalender.SetModified_false();
            pageflag = temp;
        }

        /// <summary>
        /// The IDs are reset only after the save prompt, so a cancelled switch keeps the old ones.
        /// A tree node either carries a TreeViewObject, which stands for a shift model, or a plain
        /// int tag, which is a structure node ID.
        /// </summary>
        private void StrukturAnzeigeTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // kalenderID and knotenID are reset, and all is cleared, before the new node's values
            // are set.
            if (!Speicherabfrage()) return;
            kalenderID = 0;
			knotenID = 0;
			all = false;

            aAbweichung = new Abweichung(false);
			SelectedNode = new TreeNode();
			SelectedNode = betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.AktuelleNode;

			KeinKalendarAusgewählt();
            if (SelectedNode != null)
			{
                // For a shift-model node the IDs come from the node object. The model is loaded
                // and the form leaves edit mode.
                if (SelectedNode.Tag is TreeViewObject)
                {
                    parent_knotenID = 0;
                    TreeViewObject tvo = (TreeViewObject)(betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.SelectedNode).Tag;
                    aktBetriebskalender = new Betriebskalendar(tvo.DatensatzID);
                    kalenderID = tvo.DatensatzID;
                    knotenID = tvo.UnterTypID;
                    parent_knotenID = tvo.RootValue;
                    Editiermodus(false);
                }
                else
                {
                    parent_knotenID = 0;
                    // For a structure node the Tag itself is the node ID, and a new helper object
                    // serves the capacity and deviation figures.
                    knotenID = (int)SelectedNode.Tag;
                    aktHilfsklasse = new Hilfsklasse();
                    // A node without a parent is the root, so all is set. Otherwise the parent's
                    // int Tag becomes parent_knotenID.
                    if (SelectedNode.Parent == null)
                    {
                        all = true;
                    }
                    else
                    {
                        parent_knotenID = (int)SelectedNode.Parent.Tag;
                    }
                }
            }

            // MaskenLaden checks aktBetriebskalender before aktHilfsklasse, so a helper left from
            // an earlier node selection is ignored while a shift model is current.
            MaskenLaden();

            UpdateButtons();
        }

        /// <summary>
        /// Double-clicking a shift-model node outside edit mode loads it and starts editing.
        /// kalenderID, knotenID and parent_knotenID keep the values from the last AfterSelect.
        /// </summary>
        private void StrukturAnzeigeTreeView_DoubleClick(object sender, EventArgs e)
        {
            SelectedNode = new TreeNode();
			SelectedNode = betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.AktuelleNode;

			if (SelectedNode != null)
			{
				if (SelectedNode.Tag is TreeViewObject && editiermodus == false)
				{
					TreeViewObject tvo = (TreeViewObject)(betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.SelectedNode).Tag;
					aktBetriebskalender = new Betriebskalendar(tvo.DatensatzID);
					MaskenLaden();
					bearbeiten = true;
					this.Bearbeiten();
				}
			}
		}

        /// <summary>
        /// The delete key comes from the configured key mapping and only acts while the tree has
        /// focus.
        /// </summary>
        private void StrukturAnzeigeTreeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
			if (e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Löschen) && (betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView != null) && betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.Focused)
                Löschen();
		}

		/// <summary>
		/// Entering a tab sets AktRolle, so the write permission that Bearbeiten checks is the one
		/// for the visible tab.
		/// </summary>
		private void tabPageAbweichungen_Enter(object sender, EventArgs e)
		{
			AktRolle = Rolle.Personal_Schichtplanung_Schichtmodell_Abweichungen;
			tabPageAbweichungenSchreibgeschützt();
		}

        /// <summary>
        /// Without write permission the deviation list is locked. This handler only adds
        /// protection; it never removes it.
        /// </summary>
        private void tabPageAbweichungenSchreibgeschützt()
        {
			ButtonsAnpassen(betriebskalendarSuchPanel1.ActiveListView, tsBearbeiten);
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Schreiben))
                lvAbweichungen.Protected = true;
        }

		private void tabPageDefinition_Enter(object sender, EventArgs e)
		{
			AktRolle = Rolle.Personal_Schichtplanung_Schichtmodell_Definition;
			tabPageDefinitionSchreibgeschützt();
		}

        private void tabPageDefinitionSchreibgeschützt()
        {
			ButtonsAnpassen(betriebskalendarSuchPanel1.ActiveListView, tsBearbeiten);
            if (!User.Current.RolePermission(AktRolle, RoleAccess.Schreiben))
            {
                tbNummer.Protected = true;
                tbBezeichnung.Protected = true;
                ucTyp.Protected = true;
                ucUnterTyp.Protected = true;
                cbArbeitAnFeiertage.Protected = true;
                lvZeitplan.Protected = true;

                dateAngelegtAm.Protected = true;
                dateLetzteÄnderung.Protected = true;
                rtbBemerkung.Protected = true;
            }
        }

		private void tabPageUebersicht_Enter(object sender, EventArgs e)
		{
			AktRolle = Rolle.Personal_Schichtplanung_Schichtmodell_Übersicht;
			tabPageUebersichtSchreibgeschützt();
		}

        private void tabPageUebersichtSchreibgeschützt()
        {
			ButtonsAnpassen(betriebskalendarSuchPanel1.ActiveListView, tsBearbeiten);
			{
				if (!User.Current.RolePermission(AktRolle, RoleAccess.Schreiben))
				{
					tbkapTag.Protected = true;
					tbkapWoche.Protected = true;
					tbkapMonat.Protected = true;
					raMin.Protected = true;
					raStd.Protected = true;
					tbkapTagEff.Protected = true;
					tbkapWocheEff.Protected = true;
					tbkapMonatEff.Protected = true;
					tbabwTag.Protected = true;
					tbabwWoche.Protected = true;
					tbabwMonat.Protected = true;
					tbIndustrieTag.Protected = true;
				}
			}
		}

		/// <summary>
		/// Switching to Definition clears Modified and reloads from the record without a prompt.
		/// Switching to another tab asks whether to save first.
		/// </summary>
		private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tcFormular.SelectedTab == tabPageDefinition)
			{
				if(aktBetriebskalender != null)
				{
					aktBetriebskalender.SetModified_false();
				}
				MaskenLaden();
                if (betriebskalendarSuchPanel1.ActiveListView != null)
                    betriebskalendarSuchPanel1.ActiveListView.Focus();
                return;
            }

			if (aktBetriebskalender != null && aktBetriebskalender.Modified)
			{
				// Yes saves, No discards, Cancel goes back to Definition.
				switch (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie ihren aktuellen Datensatz Speichern?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel))
				{
					// Setting the tab re-enters this handler through its Definition branch before
					// the reload here.
					case DialogResult.Cancel:
						tcFormular.SelectedTab = tabPageDefinition;
						MaskenLaden();
						break;
                    // A new record is discarded entirely, while an existing one is reloaded from
                    // the record with its Modified flag cleared.
                    case DialogResult.No:
                        if (aktBetriebskalender.IsNew)
                        {
                            Verwerfen();
                            return;
                        }
                        else
                        {
                            MaskenLaden();
                            aktBetriebskalender.SetModified_false();
                        }
                        break;
                    // If saving fails the handler returns at once, leaving the mask and buttons as
                    // they were.
                    case DialogResult.Yes:
						if (!Speichern())
							return;
						aktBetriebskalender.SetModified_false();
						break;
				}
			}

			MaskenLaden();
			UpdateButtons();

            if (betriebskalendarSuchPanel1.ActiveListView != null)
                betriebskalendarSuchPanel1.ActiveListView.Focus();
        }

        /// <summary>
        /// Rewrites the row of aAbweichung from its fields. Missing cells are added first so that
        /// writing by column index cannot run out of range. Without an end date the old cell text
        /// is kept.
        /// </summary>
        private void UpdateAbweichungListView()
		{
			if (aAbweichung == null)
				return;
			ZephirListViewItem myItem = this.lvAbweichungen.FindByTag(aAbweichung.ID);    // das Element, welches editiert wurde finden
			if (myItem != null)
			{
				while (myItem.SubItems.Count < lvAbweichungen.Columns.Count) myItem.SubItems.Add("");
				myItem.SubItems[chANr.Index].Text = aAbweichung.Abweichungnummer;
				myItem.SubItems[chDVon.Index].Text = aAbweichung.Startdatum.ToShortDateString();
				if (aAbweichung.Enddatum != null)
					myItem.SubItems[chDBis.Index].Text = aAbweichung.Enddatum.Date.ToShortDateString();
				myItem.SubItems[chZVon.Index].Text = aAbweichung.Startzeit;
				myItem.SubItems[chZBis.Index].Text = aAbweichung.Endzeit;
				myItem.SubItems[chType.Index].Text = aAbweichung.Type;
				myItem.SubItems[chStatus.Index].Text = aAbweichung.AbweichungKnotenStatus.Bezeichnung;
				myItem.SubItems[chABemerkung.Index].Text = aAbweichung.AbweichungStatus.Bezeichnung;
			}
		}

        /// <summary>
        /// Recomputes toolbar states from the current record, edit mode, the active search tab, and
        /// the deviation selection.
        /// </summary>
        protected override void UpdateButtons()
		{
			// A unit switch sets this flag, so exactly one call after it is skipped.
			if (minstdGeaendert)
			{
				minstdGeaendert = false;
				return;
			}

			// Save and discard are enabled for a modified or new record. UpdateButtons disables
			// copying every time it runs past the early return.
			bool modifiziert = (this.aktBetriebskalender != null && (aktBetriebskalender.Modified || aktBetriebskalender.IsNew));
			this.tsVerwerfen.Enabled = modifiziert;
			this.tsSpeichern.Enabled = modifiziert;

			this.tsBearbeiten.Enabled = (aktBetriebskalender != null && !editiermodus);
			this.tsKopieren.Enabled = false;
			// The record with ID 1 can never be deleted through this button.
			this.tsLöschen.Enabled = (aktBetriebskalender != null && aktBetriebskalender.ID != 1);

			// On the list tab, delete also needs a saved record; without a list selection only New
			// is offered.
			if (betriebskalendarSuchPanel1.tabControl1.SelectedTab == betriebskalendarSuchPanel1.tabPageBetriebskalendar)
			{
				if (betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems.Count > 0)
				{
					this.tsLöschen.Enabled = (aktBetriebskalender != null && !aktBetriebskalender.IsNew && aktBetriebskalender.ID != 1);
					this.tsBearbeiten.Enabled = (this.aktBetriebskalender != null && !this.editiermodus);
				}
				else
				{
					this.tsBearbeiten.Enabled = false;
					this.tsLöschen.Enabled = false;
					this.tsNeu.Enabled = true;
				}
				// A selected deviation in edit mode enables edit and delete, which then act on the
				// deviation.
				if (this.lvAbweichungen.SelectedItems.Count > 0 && editiermodus && this.lvAbweichungen.SelectedItems[0].Tag != null)
				{
					this.tsBearbeiten.Enabled = true;
					this.tsLöschen.Enabled = true;
				}
			}
			else
			{
				// On the tree tab, a shift-model node allows deleting ID 1 only for a deviation
				// selected in edit mode. A structure node offers edit and delete only for such a
				// deviation.
				if (betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.SelectedNode != null)
				{
					if (betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.SelectedNode.Tag.GetType() == typeof(TreeViewObject))
					{
						this.tsLöschen.Enabled = (aktBetriebskalender != null && !aktBetriebskalender.IsNew && (aktBetriebskalender.ID != 1 || (editiermodus && this.lvAbweichungen.SelectedItems.Count > 0 && this.lvAbweichungen.SelectedItems[0].Tag != null)));
						this.tsBearbeiten.Enabled = (aktBetriebskalender != null);
						this.tsNeu.Enabled = (aktBetriebskalender != null);
					}
					else
					{
						if (this.lvAbweichungen.SelectedItems.Count > 0 && editiermodus && this.lvAbweichungen.SelectedItems[0].Tag != null)
						{
							this.tsBearbeiten.Enabled = true;
							this.tsLöschen.Enabled = true;
						}
						else
						{
							this.tsBearbeiten.Enabled = false;
							this.tsLöschen.Enabled = false;
							this.tsNeu.Enabled = true;
						}
					}
				}
				if (this.tcFormular.SelectedTab == this.tabPageUebersicht)
				{
					tbkapTag.Protected = true;
					tbkapWoche.Protected = true;
					tbkapMonat.Protected = true;
					tbabwTag.Protected = true;
					tbabwWoche.Protected = true;
					tbabwMonat.Protected = true;
					tbkapTagEff.Protected = true;
					tbkapMonatEff.Protected = true;
					tbkapWocheEff.Protected = true;
				}
			}

			// The base-form button routines run after the local rules.
			PrepareButtons(false);
			ButtonsAnpassen(betriebskalendarSuchPanel1.ActiveListView, tsBearbeiten);
        }

		/// <summary>
		/// Rewrites number, description and category of the current model's list item, then
		/// re-sorts the list by number.
		/// </summary>
		private void UpdateListView()
		{
			// inserting is set for the whole update, so
			// BetriebskalendarListView_SelectedIndexChanged returns at once if the update raises
			// it.
			inserting = true;

			ZephirListViewItem myItem = this.betriebskalendarSuchPanel1.BetriebskalendarListView.FindByTag(aktBetriebskalender.ID);	// das Element, welches editiert wurde finden
			if(myItem != null)
			{
				while (myItem.SubItems.Count < betriebskalendarSuchPanel1.BetriebskalendarListView.Columns.Count) myItem.SubItems.Add("");
				myItem.SubItems[0].Text = aktBetriebskalender.Betriebskalendarnummer.ToString();
				myItem.SubItems[1].Text = aktBetriebskalender.Bezeichnung.ToString();
				// When the category is the structure type's own root ID, the structure type's name
				// is shown instead of the category's description.
				myItem.SubItems[2].Text = aktBetriebskalender.UnterTyp.StrukturID == StrukturTyp.Betriebskalender.ID ? StrukturTyp.GetByID(aktBetriebskalender.UnterTyp.StrukturID).Bezeichnung : aktBetriebskalender.UnterTyp.Bezeichnung.ToString();
				betriebskalendarSuchPanel1.BetriebskalendarListView.SortBy(0, true);
			}
			inserting = false;
		}
		
		/// <summary>
		/// A modified record in edit mode is rolled back with Reject. Otherwise the mask is only
		/// reloaded and edit mode left.
		/// </summary>
		protected override void Verwerfen()
		{
			if (editiermodus && tsVerwerfen.Enabled && aktBetriebskalender.Modified)
			{
				aktBetriebskalender.Reject();
				Editiermodus(false);
				// If the record counts as deleted after Reject, its list item and tree node are
				// removed.
				if (aktBetriebskalender.Deleted)
				{
					this.betriebskalendarSuchPanel1.BetriebskalendarListView.DeleteItem(aktBetriebskalender.ID);
					if (SelectedNode != null)
						this.betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.Nodes.Remove(this.SelectedNode);
				}
			}
			else
			{
				// This path needs a current record, because SetModified_false is called on it
				// after the reload.
				Editiermodus(false);
				bearbeiten = false;
				MaskenLaden();
				aktBetriebskalender.SetModified_false();
			}
			this.UpdateButtons();
		}
	}
}
