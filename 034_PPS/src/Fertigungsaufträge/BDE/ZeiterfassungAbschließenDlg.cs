/*
 * Shows the time recordings of one production order position in a checkable list. For the selected
 * recording the user can start and stop three clocks (TA, TSLohn, TSMaschine). Checked recordings
 * can then be handed one by one to BDEDialog. The constructor loads the list through
 * ListViewLaden, filtered by the given worker and machine. Selecting a row stores its recording in
 * `zeit`, which every button handler and the 500 ms timer read. Before a clock starts,
 * ZeiterfassungKollisionAbbruch asks about other running recordings of the same worker or machine.
 * Closing with OK keeps the dialog open and runs BDEDialog for each checked entry instead.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary;

using WindowsControlLibrary.SpecialControls;

using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;

using WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge.BDE
{
	public class ZeiterfassungAbschließenDlg : WindowsControlLibrary.Base.ZephirDialog
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Caches of workers and machines by ID, filled on demand by GetArbeitskraft and
		/// GetMaschine so each ID is constructed at most once per dialog; the constructor seeds
		/// them with its worker and machine.
		/// </summary>
		private Dictionary<int, Ressourcen.Mitarbeiter.Arbeitskraft> htMitarbeiter;
		private Dictionary<int, Ressourcen.Maschinen.Maschine> htMaschinen;

		/// <summary>
		/// Recording of the currently selected row, or null when no row is selected; all three
		/// button handlers and timer_Tick work on it.
		/// </summary>
		private Zeiterfassung zeit;

		private WindowsControlLibrary.BaseControls.ZephirLabel label;
		private System.Windows.Forms.CheckBox cbTSM;
		private System.Windows.Forms.CheckBox cbTSL;
		private System.Windows.Forms.CheckBox cbTA;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZeitTSM;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZeitTSL;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZeitTA;
		private System.Windows.Forms.ColumnHeader chMitarbeiter;
		private System.Windows.Forms.ColumnHeader chZeitMaschine;
		private System.Windows.Forms.ColumnHeader chZeitTA;
		private System.Windows.Forms.ColumnHeader chZeitLohn;
		private System.Windows.Forms.ColumnHeader chZeitMasch;
		private System.Windows.Forms.ColumnHeader chHead;
		/// <summary>
		/// Remaining target times (Soll minus Ist of fap), recomputed on every selection;
		/// timer_Tick does nothing while any of them is still null, i.e. before the first
		/// selection.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit taSoll,
			tslSoll, tsmSoll;
		private PPS.Planung.Technologien.CheckedListView lvZeiterfassung;
		private FertigungsauftragPosition fap;
		private System.Windows.Forms.Timer timer;
		/// <summary>
		/// Translated text shown in a clock column whose clock is not running; translated once in
		/// the constructor.
		/// </summary>
		private string gestoppt;
		//bei Mehrfachzeiterfassung muss ein Arbeitskraft und/oder Maschine mitgegeben werden
		private PPS.Ressourcen.Mitarbeiter.Arbeitskraft arbeitskraft;
		private PPS.Ressourcen.Maschinen.Maschine maschine;

		/// <summary>
		/// Only builds the controls; fap and both caches stay null, so loading the list and
		/// selecting rows need the other constructor.
		/// </summary>
		public ZeiterfassungAbschließenDlg()
		{
			InitializeComponent();
		}
		/// <summary>
		/// erster Konstruktor ist für den freien Aufruf aus der Zeiterfassung o.ä.
		/// Konstruktor 2 ist für den Aufruf aus der BDE-Dialog heraus. Wenn die arbeitskraft==null ist, können später
		/// Meldungen auch für andere Mitarbeiter gemacht werden.
		/// </summary>
		/// <param name="arbeitskraft">wenn null, wird die gesamte Zeiterfassung des Auftrags angezeigt</param>
		public ZeiterfassungAbschließenDlg(FertigungsauftragPosition fap, Ressourcen.Mitarbeiter.Arbeitskraft arbeitskraft, Ressourcen.Maschinen.Maschine maschine, string faBez, bool editMode)
		{

			InitializeComponent();

			// Applies the size-dependent layout of the list and the bottom button row once for the
			// starting size.
			this.ZeiterfassungAbschließenDlg_Resize(null, null);
			this.fap = fap;
			// Windows Forms timer, so ticks run on the UI thread every 500 ms; it stays stopped
			// until a row is selected or a clock is started.
			timer = new Timer();
			timer.Interval = 500;
			timer.Stop();
			timer.Tick += new EventHandler(timer_Tick);
			gestoppt = Sprachtools.Translate("gestoppt");
			this.OkButton.Text = Sprachtools.Translate("zur BDE");
			this.AbbrechenButton.Text = Sprachtools.Translate("Beenden");
			// Closing mode needs both editMode and the order status Eingesteuert; otherwise the
			// dialog is view-only, the label shows the reason and the hidden OK button also blocks
			// item checking and row activation.
			if (editMode && fap.FEAuftrag.Status == FertigungsauftragStatus.Eingesteuert)
			{
				this.Text = Sprachtools.Translate("{0} Pos. {1}, {2} - Zeiterfassung abschließen", faBez, fap.PositionsNummer, fap.Bezeichnung);
			}
			else
			{
				this.Text = Sprachtools.Translate("{0} Pos. {1}, {2} - Zeiterfassung", faBez, fap.PositionsNummer, fap.Bezeichnung);
				if (fap.FEAuftrag.Status == FertigungsauftragStatus.Eingesteuert)
					this.label.Text = Sprachtools.Translate("Zeiterfassungen können nicht abgeschlossen werden, weil {0} derzeit bearbeitet wird.", faBez);
				else
					this.label.Text = Sprachtools.Translate("Zeiterfassungen können nicht abgeschlossen werden, weil {0} nicht eingesteuert ist ", faBez);

				this.OkButton.Visible = false;
			}

			// Seeding the caches lets the lookups return the passed objects instead of
			// constructing new instances for the same IDs.
			this.htMaschinen = new Dictionary<int, PPS.Ressourcen.Maschinen.Maschine>();
			if (maschine != null)
				this.htMaschinen.Add(maschine.ID, maschine);

			this.htMitarbeiter = new Dictionary<int, Arbeitskraft>();
			if (arbeitskraft != null)
				this.htMitarbeiter.Add(arbeitskraft.ID, arbeitskraft);

			this.arbeitskraft = arbeitskraft;
			this.maschine = maschine;
			this.zeit = null;
			// Must run after arbeitskraft and maschine are assigned, because ListViewLaden filters
			// by them.
			ListViewLaden();
			// The select-all and deselect-all entries are added only in closing mode; an existing
			// context menu is reused rather than replaced.
			if (editMode && fap.FEAuftrag.Status == FertigungsauftragStatus.Eingesteuert)
			{
				if (this.lvZeiterfassung.ContextMenu == null)
					this.lvZeiterfassung.ContextMenu = new ContextMenu();
				this.lvZeiterfassung.ContextMenu.MenuItems.Add(Sprachtools.Translate("alle auswählen"), new EventHandler(miAuswählen_Click));
				this.lvZeiterfassung.ContextMenu.MenuItems.Add(Sprachtools.Translate("alle abwählen"), new EventHandler(miAbwählen_Click));

			}
		}

		/// <summary>
		/// Reloads the list but keeps checks and selection, matched by recording ID because
		/// ListViewLaden rebuilds every item; e.g. IDs 4 and 7 checked with 7 selected come back
		/// checked, with 7 selected again.
		/// </summary>
		private void ListViewItemsUpdate()
		{
			int select = 0;
			ArrayList items = new ArrayList();
			foreach (ListViewItem lvi in this.lvZeiterfassung.GetCheckedItems())
			{
				Zeiterfassung z = lvi.Tag as Zeiterfassung;
				if (z != null)
					items.Add(z.ID);
			}
			if (this.lvZeiterfassung.SelectedItems.Count > 0)
			{
				Zeiterfassung z = this.lvZeiterfassung.SelectedItems[0].Tag as Zeiterfassung;
				if (z != null)
					select = z.ID;
			}
			this.ListViewLaden();
			foreach (ListViewItem lvi in this.lvZeiterfassung.Items)
			{
				Zeiterfassung z = lvi.Tag as Zeiterfassung;
				if (z != null)
				{
					if (items.Contains(z.ID))
					{
						lvi.Checked = true;
						// ImageIndex 1 goes with a checked row and 0 with an unchecked one; every
						// place that sets Checked sets the image to match.
						lvi.ImageIndex = 1;
					}
					// Reselecting raises SelectedIndexChanged, which points zeit at the reloaded
					// recording and restarts the timer.
					if (select == z.ID) lvi.Selected = true;
				}
			}
		}

		/// <summary>
		/// Clears and rebuilds every row, so all checks and the selection are lost; a missing
		/// worker or machine is passed as ID 0, which the constructor docs describe as showing the
		/// whole recording set of the order.
		/// </summary>
		private void ListViewLaden()
		{
			this.lvZeiterfassung.Items.Clear();

			ArrayList zeiterfassungen = Zeiterfassung.GetZeiterfassungen(this.fap.ID, this.arbeitskraft == null ? 0 : this.arbeitskraft.ID,
																							this.maschine == null ? 0 : this.maschine.ID);
			foreach (Zeiterfassung z in zeiterfassungen)
			{
				// One empty string per column, so the sub-items below can be addressed by column
				// index.
				ListViewItem lvi = new ListViewItem(new string[lvZeiterfassung.Columns.Count]);
				// IDs below 1 return null and leave the name cell empty.
				PPS.Ressourcen.Maschinen.Maschine m = GetMaschine(z.MaschinenID);
				PPS.Ressourcen.Mitarbeiter.Arbeitskraft r = GetArbeitskraft(z.MitarbeiterID);

				if (r != null)
				{
					lvi.SubItems[chMitarbeiter.Index].Text = r.Bezeichnung;
					lvi.SubItems[chMitarbeiter.Index].Tag = r.ID;
				}

				if (m != null)
				{
					lvi.SubItems[chZeitMaschine.Index].Text = m.Bezeichnung;
					lvi.SubItems[chZeitMaschine.Index].Tag = m.ID;
				}

				// Each clock column shows its start time while the clock runs, otherwise the
				// stopped text.
				lvi.SubItems[chZeitTA.Index].Text = z.TARunning ? z.StartTA.ToString() : gestoppt;
				lvi.SubItems[chZeitLohn.Index].Text = z.TSLohnRunning ? z.StartTSLohn.ToString() : gestoppt;
				lvi.SubItems[chZeitMasch.Index].Text = z.TSMaschineRunning ? z.StartTSMasch.ToString() : gestoppt;

				// The row Tag carries the Zeiterfassung; selection, closing and the BDE handoff
				// read it back from here.
				lvi.Tag = z;
				lvi.Checked = false;
				lvi.ImageIndex = 0;

				this.lvZeiterfassung.Items.Add(lvi);
			}
		}

		/// <summary>
		/// Returns null for IDs below 1, otherwise the cached worker, constructing and caching one
		/// on first request.
		/// </summary>
		private Ressourcen.Mitarbeiter.Arbeitskraft GetArbeitskraft(int akID)
		{
			if (akID < 1)
				return null;
			Ressourcen.Mitarbeiter.Arbeitskraft r;
			if (!this.htMitarbeiter.ContainsKey(akID))
			{
				r = new Ressourcen.Mitarbeiter.Arbeitskraft(akID);
				this.htMitarbeiter.Add(akID, r);
				return r;
			}
			return this.htMitarbeiter[akID];
		}

		/// <summary>
		/// Same pattern as GetArbeitskraft for machines: null below 1, otherwise cached or newly
		/// cached.
		/// </summary>
		private Ressourcen.Maschinen.Maschine GetMaschine(int maschID)
		{
			if (maschID < 1)
				return null;
			Ressourcen.Maschinen.Maschine m;
			if (!this.htMaschinen.ContainsKey(maschID))
			{
				m = new Ressourcen.Maschinen.Maschine(maschID);
				this.htMaschinen.Add(maschID, m);
				return m;
			}
			return this.htMaschinen[maschID];
		}

		/// <summary>
		/// Manual layout: list height is form height minus 135 and the button row sits 95 above the
		/// bottom edge, with TSL centered; e.g. an 800×400 form gives list height 265, cbTSL at
		/// (307, 305) and laZeitTSL at (411, 305).
		/// </summary>
		private void ZeiterfassungAbschließenDlg_Resize(object sender, System.EventArgs e)
		{
			this.lvZeiterfassung.Height = this.Height - 135;
			this.cbTSL.Location = new Point(this.Width/2 - 93, this.Height - 95);
			this.laZeitTSL.Location = new Point(this.Width /2 + 11, this.Height - 95);
			this.cbTA.Location = new Point(this.cbTA.Location.X, this.Height - 95);
			this.laZeitTA.Location = new Point(this.laZeitTA.Location.X, this.Height - 95);
			this.cbTSM.Location = new Point(this.cbTSM.Location.X, this.Height - 95);
			this.laZeitTSM.Location = new Point(this.laZeitTSM.Location.X, this.Height - 95);
		}

		/// <summary>
		/// Checks before a clock starts. Loads all recordings of zeit's worker (arbeitskraft true)
		/// or of its machine, across all positions. For each other recording with a relevant
		/// running clock it asks Yes/No/Cancel. Yes keeps that recording running and No stops all
		/// three of its clocks. Cancel unchecks the triggering button and returns true, so the
		/// caller does not start. rüsten picks that button and the dialog title.
		/// </summary>
		private bool ZeiterfassungKollisionAbbruch(bool rüsten, bool arbeitskraft)
		{

			PPS.Ressourcen.Mitarbeiter.Arbeitskraft a = GetArbeitskraft(zeit.MitarbeiterID);
			PPS.Ressourcen.Maschinen.Maschine m = GetMaschine(zeit.MaschinenID);

			// Without a worker and without a machine there is nothing to collide with.
			if (m == null && a == null)
				return false;

			ArrayList arr;
			if (arbeitskraft)
				arr = Zeiterfassung.GetZeiterfassungen(0, zeit.MitarbeiterID, 0);
			else
				arr = Zeiterfassung.GetZeiterfassungen(0, 0, zeit.MaschinenID);

			for (int i = 0; i < arr.Count; i++)
			{
				Zeiterfassung zeitID = (Zeiterfassung)arr[i];
				bool run;
				bool ts = true;
				CheckBox check;
				if (arbeitskraft)
				{
					// Worker side counts the Lohn clock and the setup clock; ts decides whether
					// the message quotes the Lohn start or the setup start.
					run = zeitID.TSLohnRunning || zeitID.TARunning;
					ts = zeitID.TSLohnRunning;
					// Button to uncheck on Cancel: the setup button when checking for setup,
					// otherwise the matching work-time button.
					check = rüsten ? this.cbTA : this.cbTSL;
				}
				else
				{
					run = zeitID.TSMaschineRunning || zeitID.TARunning;
					ts = zeitID.TSMaschineRunning;
					check = rüsten ? this.cbTA : this.cbTSM;
				}
				// The recording being started is skipped, as are running ones without a
				// LightweightArbeitsgang.
				if (zeitID.ID != zeit.ID && run)
				{
					LightweightArbeitsgang lwag = LightweightArbeitsgang.GetByFAP(zeitID.FertigungsAuftragPosition);
					if (lwag != null)
					{
						string meldung;
						DialogResult result;
						if (arbeitskraft && a != null)
						{

							PPS.Ressourcen.Maschinen.Maschine mas = null;
							string msch = "";
							if (zeitID.MaschinenID != 0)
							{
								// If the machine lookup throws, the message simply leaves out the
								// machine line.
								try
								{
									mas = GetMaschine(zeitID.MaschinenID);
								}
								catch { }
							}
							if (mas != null)
								msch = Sprachtools.Translate("Maschine: {0} {1}\r\n", mas.Nummer, mas.Bezeichnung);
							meldung = Sprachtools.Translate("Durch {0} wurde bereits eine {5} angemeldet.\r\nSoll diese weiterlaufen?" +
								"\r\n\r\n{1}, Arbeitsgang {2}\r\n{3}Beginn: \t{4}" +
								"\r\n\r\nWählen Sie 'Nein', um die laufende Zeiterfassung zu stoppen," +
								"\r\n'Abbrechen', wenn keine neue Zeiterfassung gestartet werden soll.",
								a.Bezeichnung, lwag.FAArt.Kürzel + lwag.FANummer, lwag.FAPNummer + " '" + lwag.AGNummer + " " + lwag.AGBezeichung + "'", msch,
								ts ? zeitID.StartTSLohn.ToString() : zeitID.StartTA.ToString(), ts ? Sprachtools.Translate("Zeiterfassung") : Sprachtools.Translate("Rüstzeiterfassung"));
						}
						else if (!arbeitskraft && m != null)
						{
							PPS.Ressourcen.Mitarbeiter.Arbeitskraft r = null;
							try
							{
								// If the worker lookup throws, this recording is skipped without
								// asking.
								r = GetArbeitskraft(zeitID.MitarbeiterID);
							}
							catch
							{
								continue;
							}
							meldung = Sprachtools.Translate("Für Maschine {0} {1} läuft bereits eine {6}.\r\nSoll diese weiterlaufen?" +
								"\r\n\r\n{2}, Arbeitsgang {3}" +
								"\r\ngemeldet von {4}.\r\nBeginn: \t{5}" +
								"\r\n\r\nWählen Sie 'Nein', um die laufende Zeiterfassung zu stoppen," +
								"\r\n'Abbrechen', wenn keine neue Zeiterfassung gestartet werden soll.",
								m.Nummer, m.Bezeichnung, lwag.FAArt.Kürzel + lwag.FANummer,
								lwag.FAPNummer + " '" + lwag.AGNummer + " " + lwag.AGBezeichung + "'", r != null ? r.Bezeichnung : "",
								ts ? zeitID.StartTSMasch.ToString() : zeitID.StartTA.ToString(), ts ? Sprachtools.Translate("Zeiterfassung") : Sprachtools.Translate("Rüstzeiterfassung"));
						}
						else
							continue;
						using (ZephirNichtMehrAnzeigenDlg dlg = new ZephirNichtMehrAnzeigenDlg(false,
								meldung, rüsten ? Sprachtools.Translate("Rüstzeiterfassung") : Sprachtools.Translate("Zeiterfassung"), MessageBoxButtons.YesNoCancel))
						{
							// Hiding the don't-show-again box makes the dialog a plain
							// three-button question.
							dlg.CheckBoxVisible = false;
							result = dlg.ShowDialog(this);
						}
						if (result == DialogResult.Cancel)
						{
							// Unchecking raises CheckedChanged again; as the clock is not running,
							// that pass only refreshes the row text.
							check.Checked = false;
							return true;
						}
						else if (result == DialogResult.No)
						{
							// No stops every clock of the other recording, not just the one that
							// conflicts.
							zeitID.StoppeTA();
							zeitID.StoppeTSLohn();
							zeitID.StoppeTSMaschine();
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Setup clock. Checking it first checks for collisions on the worker and then the machine;
		/// the machine check runs only if the worker check did not cancel. Then the clock and the
		/// timer start and the list reloads to show the new start time. Unchecking stops the clock,
		/// and the timer stops only when the other two clocks are also stopped.
		/// </summary>
		private void cbTA_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.cbTA.Checked && this.zeit != null)
			{
				if (!this.zeit.TARunning)
				{
					if (ZeiterfassungKollisionAbbruch(true, true) || ZeiterfassungKollisionAbbruch(true, false))
						return;
					this.zeit.StarteTA();
					this.timer.Start();
					this.ListViewItemsUpdate();
				}
			}
			else if (this.zeit != null && this.zeit.TARunning)
			{
				this.zeit.StoppeTA();
				if (!this.zeit.TSLohnRunning && !this.zeit.TSMaschineRunning)
					this.timer.Stop();
			}
			if (this.lvZeiterfassung.SelectedItems.Count > 0)
				this.lvZeiterfassung.SelectedItems[0].SubItems[chZeitTA.Index].Text = this.zeit.TARunning ? this.zeit.StartTA.ToString() : gestoppt;
		}

		/// <summary>
		/// Lohn clock, same as the setup handler, but the collision check covers only the worker.
		/// </summary>
		private void cbTSL_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.cbTSL.Checked && this.zeit != null)
			{

				if (!this.zeit.TSLohnRunning)
				{
					if (ZeiterfassungKollisionAbbruch(false, true))
						return;
					this.zeit.StarteTSLohn();
					this.timer.Start();
					this.ListViewItemsUpdate();
				}
			}
			else if (this.zeit != null && this.zeit.TSLohnRunning)
			{
				this.zeit.StoppeTSLohn();
				if (!this.zeit.TARunning && !this.zeit.TSMaschineRunning)
					this.timer.Stop();
			}
			if (this.lvZeiterfassung.SelectedItems.Count > 0)
				this.lvZeiterfassung.SelectedItems[0].SubItems[chZeitLohn.Index].Text = this.zeit.TSLohnRunning ? this.zeit.StartTSLohn.ToString() : gestoppt;
		}

		/// <summary>
		/// Machine clock, same pattern, with the collision check covering only the machine.
		/// </summary>
		private void cbTSM_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.cbTSM.Checked && this.zeit != null)
			{
				if (!this.zeit.TSMaschineRunning)
				{
					if (this.ZeiterfassungKollisionAbbruch(false, false))
						return;
					this.zeit.StarteTSMaschine();
					this.timer.Start();
					this.ListViewItemsUpdate();
				}
			}
			else if (this.zeit != null && this.zeit.TSMaschineRunning)
			{
				this.zeit.StoppeTSMaschine();
				if (!this.zeit.TARunning && !this.zeit.TSLohnRunning)
					this.timer.Stop();
			}
			if (this.lvZeiterfassung.SelectedItems.Count > 0)
				this.lvZeiterfassung.SelectedItems[0].SubItems[chZeitMasch.Index].Text = this.zeit.TSMaschineRunning ? this.zeit.StartTSMasch.ToString() : gestoppt;
		}

		/// <summary>
		/// No selection clears zeit, resets and disables the buttons and labels. A selection
		/// mirrors the recording's clock states into the buttons; the handlers then fire but change
		/// nothing, since the states already match. Labels show zero until the first tick.
		/// </summary>
		private void lvZeiterfassung_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.lvZeiterfassung.SelectedItems.Count == 0)
			{
				this.timer.Stop();
				this.zeit = null;
				this.cbTA.Checked = false;
				this.cbTSL.Checked = false;
				this.cbTSM.Checked = false;
				this.cbTA.Enabled = false;
				this.cbTSL.Enabled = false;
				this.cbTSM.Enabled = false;
				this.laZeitTA.ForeColor = Color.Green;
				this.laZeitTSL.ForeColor = Color.Green;
				this.laZeitTSM.ForeColor = Color.Green;
				this.laZeitTA.Text = Sprachtools.Translate("00:00:00");
				this.laZeitTSL.Text = Sprachtools.Translate("00:00:00");
				this.laZeitTSM.Text = Sprachtools.Translate("00:00:00");
			}
			else
			{
				this.zeit = (Zeiterfassung)this.lvZeiterfassung.SelectedItems[0].Tag;
				this.cbTA.Checked = this.zeit.TARunning;
				this.cbTSL.Checked = this.zeit.TSLohnRunning;
				this.cbTSM.Checked = this.zeit.TSMaschineRunning;
				this.cbTA.Enabled = true;
				this.cbTSL.Enabled = true;
				this.cbTSM.Enabled = true;
				this.laZeitTA.ForeColor = Color.Green;
				this.laZeitTSL.ForeColor = Color.Green;
				this.laZeitTSM.ForeColor = Color.Green;
				this.laZeitTA.Text = Sprachtools.Translate("00:00:00");
				this.laZeitTSL.Text = Sprachtools.Translate("00:00:00");
				this.laZeitTSM.Text = Sprachtools.Translate("00:00:00");
				// Example: a Soll of 60 and an Ist of 45 leave 15, so the setup label turns red
				// once the converted elapsed value passes 15.
				this.taSoll = fap.RüstzeitSoll - fap.RüstzeitIst;
				this.tslSoll = fap.SollZeit - fap.IstZeit;
				this.tsmSoll = fap.SollZeitMaschine - fap.IstZeitMaschine;
				this.timer.Start();
			}

		}

		/// <summary>
		/// Shows the three elapsed times in the long time pattern. Each label turns red when its
		/// counter exceeds the remaining target, which is converted to the unit returned for ID 11
		/// and truncated to int. Otherwise the label is green.
		/// </summary>
		private void timer_Tick(object sender, System.EventArgs e)
		{
			if (this.zeit == null || this.zeit.Deleted || this.taSoll == null || this.tslSoll == null ||
					this.tsmSoll == null)
				return;
			this.laZeitTA.Text = this.zeit.TAAktuell.ToString("T");
			this.laZeitTSL.Text = this.zeit.TSLohnAktuell.ToString("T");
			this.laZeitTSM.Text = this.zeit.TSMaschineAktuell.ToString("T");
			if (Convert.ToInt32(this.taSoll.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert) < this.zeit.TAAktuellint)
				this.laZeitTA.ForeColor = Color.Red;
			else
				this.laZeitTA.ForeColor = Color.Green;

			if (Convert.ToInt32(this.tslSoll.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert) < this.zeit.TSLohnAktuellint)
				this.laZeitTSL.ForeColor = Color.Red;
			else
				this.laZeitTSL.ForeColor = Color.Green;

			if (Convert.ToInt32(this.tsmSoll.Convert(EinheitenTabelle.GetEinheitByID(11)).Wert) < this.zeit.TSMaschineAktuellint)
				this.laZeitTSM.ForeColor = Color.Red;
			else
				this.laZeitTSM.ForeColor = Color.Green;
		}

		/// <summary>
		/// In view-only mode every check is undone immediately, so GetCheckedItems stays empty and
		/// OK has nothing to hand over.
		/// </summary>
		private void lvZeiterfassung_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
		{
			if (!this.OkButton.Visible)
			{
				e.Item.Checked = false;
				e.Item.ImageIndex = 0;
			}
		}

		/// <summary>
		/// Setting Checked raises ItemChecked per row, which in view-only mode would revert it; the
		/// menu exists only in closing mode.
		/// </summary>
		private void miAuswählen_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem lvi in this.lvZeiterfassung.Items)
			{
				lvi.Checked = true;
				lvi.ImageIndex = 1;
			}
		}

		private void miAbwählen_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem lvi in this.lvZeiterfassung.Items)
			{
				lvi.Checked = false;
				lvi.ImageIndex = 0;
			}
		}

		/// <summary>
		/// A disabled OK button forces Cancel. OK does not close the dialog: the close is cancelled
		/// and BDEDialog opens for each checked recording in turn. The list then reloads, clearing
		/// all checks. Cancel stops the timer and lets the dialog close.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (!this.OkButton.Enabled)
				base.DialogResult = DialogResult.Cancel;
			if (base.DialogResult == DialogResult.OK)
			{
				e.Cancel = true;
				foreach (ListViewItem lvi in this.lvZeiterfassung.GetCheckedItems())
				{
					// Quantities are reloaded before every BDEDialog so each report sees the
					// amounts booked by the previous one.
					fap.LoadMengen();
					using (BDEDialog dlg = new BDEDialog(fap, (Zeiterfassung)lvi.Tag, fap.FEAuftrag))
					{
						dlg.ShowDialog(this);
					}
				}
				this.ListViewLaden();
			}
			else if (base.DialogResult == DialogResult.Cancel)
				timer.Stop();
		}

		/// <summary>
		/// Activating a row opens BDEDialog for the selected recording alone, only in closing mode,
		/// and reloads the list afterwards.
		/// </summary>
		private void lvZeiterfassung_ItemActivate(object sender, System.EventArgs e)
		{
			if (this.lvZeiterfassung.SelectedItems.Count > 0 && this.OkButton.Visible)
			{
				fap.LoadMengen();
				using (BDEDialog dlg = new BDEDialog(fap, (Zeiterfassung)this.lvZeiterfassung.SelectedItems[0].Tag, fap.FEAuftrag))
				{
					dlg.ShowDialog(this);
				}
				this.ListViewLaden();
			}
		}

		#region Vom Designer generierter Code

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Bottom-row positions set here are overwritten by ZeiterfassungAbschließenDlg_Resize; the
		/// buttons start disabled until a row is selected.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbTSM = new System.Windows.Forms.CheckBox();
			this.cbTSL = new System.Windows.Forms.CheckBox();
			this.cbTA = new System.Windows.Forms.CheckBox();
			this.laZeitTSM = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laZeitTSL = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laZeitTA = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lvZeiterfassung = new PPS.Planung.Technologien.CheckedListView();
			this.chHead = new System.Windows.Forms.ColumnHeader();
			this.chMitarbeiter = new System.Windows.Forms.ColumnHeader();
			this.chZeitMaschine = new System.Windows.Forms.ColumnHeader();
			this.chZeitTA = new System.Windows.Forms.ColumnHeader();
			this.chZeitLohn = new System.Windows.Forms.ColumnHeader();
			this.chZeitMasch = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
		   //
		   // label
		   //
			this.label.AutoSize = true;
			this.label.Location = new System.Drawing.Point(8, 8);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(617, 15);
			this.label.TabIndex = 1002;
			this.label.Text = "Wählen Sie die Einträge der Zeiterfassung, die abgeschlossen und in BDE-Meldungen" +
				" überführt werden sollen.";
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   //
		   // cbTSM
		   //
			this.cbTSM.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cbTSM.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbTSM.Enabled = false;
			this.cbTSM.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbTSM.Location = new System.Drawing.Point(588, 232);
			this.cbTSM.Name = "cbTSM";
			this.cbTSM.Size = new System.Drawing.Size(96, 24);
			this.cbTSM.TabIndex = 1003;
			this.cbTSM.Text = "TMP Maschine";
			this.cbTSM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbTSM.CheckedChanged += new System.EventHandler(this.cbTSM_CheckedChanged);
		   //
		   // cbTSL
		   //
			this.cbTSL.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.cbTSL.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbTSL.Enabled = false;
			this.cbTSL.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbTSL.Location = new System.Drawing.Point(298, 232);
			this.cbTSL.Name = "cbTSL";
			this.cbTSL.Size = new System.Drawing.Size(96, 24);
			this.cbTSL.TabIndex = 1004;
			this.cbTSL.Text = "TWP Lohn";
			this.cbTSL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbTSL.CheckedChanged += new System.EventHandler(this.cbTSL_CheckedChanged);
		   //
		   // cbTA
		   //
			this.cbTA.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.cbTA.Appearance = System.Windows.Forms.Appearance.Button;
			this.cbTA.Enabled = false;
			this.cbTA.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbTA.Location = new System.Drawing.Point(8, 232);
			this.cbTA.Name = "cbTA";
			this.cbTA.Size = new System.Drawing.Size(96, 24);
			this.cbTA.TabIndex = 1005;
			this.cbTA.Text = "TS";
			this.cbTA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbTA.CheckedChanged += new System.EventHandler(this.cbTA_CheckedChanged);
		   //
		   // laZeitTSM
		   //
			this.laZeitTSM.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.laZeitTSM.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.laZeitTSM.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.laZeitTSM.ForeColor = System.Drawing.Color.Green;
			this.laZeitTSM.Location = new System.Drawing.Point(692, 232);
			this.laZeitTSM.Name = "laZeitTSM";
			this.laZeitTSM.Size = new System.Drawing.Size(76, 24);
			this.laZeitTSM.TabIndex = 1008;
			this.laZeitTSM.Text = "00:00:00";
			this.laZeitTSM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		   //
		   // laZeitTSL
		   //
			this.laZeitTSL.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.laZeitTSL.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.laZeitTSL.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.laZeitTSL.ForeColor = System.Drawing.Color.Green;
			this.laZeitTSL.Location = new System.Drawing.Point(402, 232);
			this.laZeitTSL.Name = "laZeitTSL";
			this.laZeitTSL.Size = new System.Drawing.Size(76, 24);
			this.laZeitTSL.TabIndex = 1007;
			this.laZeitTSL.Text = "00:00:00";
			this.laZeitTSL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		   //
		   // laZeitTA
		   //
			this.laZeitTA.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.laZeitTA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.laZeitTA.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.laZeitTA.ForeColor = System.Drawing.Color.Green;
			this.laZeitTA.Location = new System.Drawing.Point(112, 232);
			this.laZeitTA.Name = "laZeitTA";
			this.laZeitTA.Size = new System.Drawing.Size(76, 24);
			this.laZeitTA.TabIndex = 1006;
			this.laZeitTA.Text = "00:00:00";
			this.laZeitTA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		   //
		   // lvZeiterfassung
		   //
			this.lvZeiterfassung.AllowColumnReorder = true;
			this.lvZeiterfassung.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.lvZeiterfassung.BackColor = System.Drawing.SystemColors.Window;
			this.lvZeiterfassung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chHead,
            this.chMitarbeiter,
            this.chZeitMaschine,
            this.chZeitTA,
            this.chZeitLohn,
            this.chZeitMasch});
			this.lvZeiterfassung.EnableAlleDemarkieren = false;
			this.lvZeiterfassung.EnableAlleMarkieren = false;
			this.lvZeiterfassung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvZeiterfassung.FullRowSelect = true;
			this.lvZeiterfassung.GridLines = true;
			this.lvZeiterfassung.HideSelection = false;
			this.lvZeiterfassung.Location = new System.Drawing.Point(8, 32);
			this.lvZeiterfassung.Name = "lvZeiterfassung";
			this.lvZeiterfassung.Protected = false;
			this.lvZeiterfassung.Size = new System.Drawing.Size(761, 192);
			this.lvZeiterfassung.TabIndex = 1001;
			this.lvZeiterfassung.UseCompatibleStateImageBehavior = false;
			this.lvZeiterfassung.View = System.Windows.Forms.View.Details;
			this.lvZeiterfassung.ItemActivate += new System.EventHandler(this.lvZeiterfassung_ItemActivate);
			this.lvZeiterfassung.SelectedIndexChanged += new System.EventHandler(this.lvZeiterfassung_SelectedIndexChanged);
			this.lvZeiterfassung.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvZeiterfassung_ItemChecked);
		   //
		   // chHead
		   //
			this.chHead.Text = " ";
			this.chHead.Width = 37;
		   //
		   // chMitarbeiter
		   //
			this.chMitarbeiter.Text = "Mitarbeiter";
			this.chMitarbeiter.Width = 147;
		   //
		   // chZeitMaschine
		   //
			this.chZeitMaschine.Text = "Maschine";
			this.chZeitMaschine.Width = 153;
		   //
		   // chZeitTA
		   //
			this.chZeitTA.Text = "Rüsten seit";
			this.chZeitTA.Width = 140;
		   //
		   // chZeitLohn
		   //
			this.chZeitLohn.Text = "TWP Lohn seit";
			this.chZeitLohn.Width = 140;
		   //
		   // chZeitMasch
		   //
			this.chZeitMasch.Text = "TMP Maschine seit";
			this.chZeitMasch.Width = 140;
		   //
		   // ZeiterfassungAbschließenDlg
		   //
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(777, 319);
			this.ControlBox = false;
			this.Controls.Add(this.laZeitTSM);
			this.Controls.Add(this.laZeitTSL);
			this.Controls.Add(this.laZeitTA);
			this.Controls.Add(this.cbTA);
			this.Controls.Add(this.cbTSL);
			this.Controls.Add(this.cbTSM);
			this.Controls.Add(this.label);
			this.Controls.Add(this.lvZeiterfassung);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximumSize = new System.Drawing.Size(1055, 800);
			this.MinimumSize = new System.Drawing.Size(655, 327);
			this.Name = "ZeiterfassungAbschließenDlg";
			this.Text = "Zeiterfassung abschließen";
			this.Resize += new System.EventHandler(this.ZeiterfassungAbschließenDlg_Resize);
			this.Controls.SetChildIndex(this.lvZeiterfassung, 0);
			this.Controls.SetChildIndex(this.label, 0);
			this.Controls.SetChildIndex(this.cbTSM, 0);
			this.Controls.SetChildIndex(this.cbTSL, 0);
			this.Controls.SetChildIndex(this.cbTA, 0);
			this.Controls.SetChildIndex(this.laZeitTA, 0);
			this.Controls.SetChildIndex(this.laZeitTSL, 0);
			this.Controls.SetChildIndex(this.laZeitTSM, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
