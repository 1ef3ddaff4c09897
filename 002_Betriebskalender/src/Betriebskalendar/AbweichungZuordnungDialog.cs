/*
 * Edits one deviation from a shift schedule: a status (free, more work, less work), a recurrence
 * (once, weekly, monthly by work day or month day, yearly), a date range and a start and end time.
 * Before OK is pressed, the caller fills SchichtenZeitVon and SchichtenZeitBis with the shift
 * times for each weekday and AbweichungArray with the existing deviations. The caller may also set
 * BKnoten to skip the shift-time check. Radio-button handlers keep a set of flags and the
 * recurrence text in type up to date, and call Update_Forms to reconfigure the controls. On OK,
 * Speichern runs the shift-time and overlap checks and lets RadioButtonsCheck raise any rule
 * violation; only then does it write the controls into the Abweichung read back through
 * GewaehlteAbweichnung. Recurrences are stored as text, which GetAbweichungsTyp builds and
 * SetAbweichungsTyp parses back into the controls when an existing entry is loaded.
 */
using WindowsControlLibrary.BaseControls;
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Betriebskalender.Betriebskalendar
{
	/// <summary>
	/// Dialog for one deviation from the shift schedule. OK stores the entry in
	/// GewaehlteAbweichnung only if the shift-time check passes and no overlap is found. Otherwise
	/// the dialog stays open, and a validation error is shown through FenvitoEvents.
	/// </summary>
	public class AbweichungZuordnungDialog : FenvitoBaseDialog
	{
		/// <summary>
		/// These are the case labels in PruefungSchichtenzeit and equal the texts the status
		/// handlers write into abweichungstyp; if either side changes, the switch falls to its
		/// default and the check yields false.
		/// </summary>
		private const string wenigerArbeit = "weniger Arbeit";
		private const string mehrArbeit = "mehr Arbeit";
		private const string frei = "frei";
		
		/// <summary>
		/// Holds the deviation being edited, or null for a new one until Speichern creates it. An
		/// entry passed to the constructor is changed in place.
		/// </summary>
		private Abweichung aktAbweichung;

		/// <summary>
		/// Holds the existing deviations for the overlap check. Every element must be an
		/// Abweichung, because the foreach casts each one.
		/// </summary>
		private ArrayList abweichungArray = new ArrayList();

		/// <summary>
		/// Update_Forms sets these recurrence flags; after it has run, exactly one of
		/// bJederAusserMonatlich (once, weekly, yearly) and bMonatlich (monthly) is true.
		/// </summary>
		private bool bJederAusserMonatlich;
		/// <summary>
		/// bArbeitsTag and bMonatsTag mirror raArbTag and raMonTag. bAbweichungtyp turns true once
		/// any status button changes, and nothing here resets it.
		/// </summary>
		private bool bArbeitsTag;
		private bool bMonatsTag;
		private bool bMonatlich;
		private bool bAbweichungtyp;

		/// <summary>
		/// Caches the results of the last shift-time and overlap checks, which RadioButtonsCheck
		/// reads instead of running the checks again.
		/// </summary>
		private bool pruefungSchichtenzeitErgebnis;
		private bool pruefungAbweichungUeberschneidungErgebnis;
        private Betriebskalendar aktBetriebskalender;
        /// <summary>
        /// Status text written by the status handlers and passed to both checks; it is null until a
        /// status button changes.
        /// </summary>
        private string abweichungstyp;
		/// <summary>
		/// Recurrence text compared against Abweichung.Type in the overlap check;
		/// cbWoch_Mon_Jahr_ContentChanged, raMal_CheckedChanged, Update_Forms and Speichern all
		/// overwrite it.
		/// </summary>
		private string type = "";
		// variable fuer die Knotenzugehoerigkeit
		private bool bknoten;
		// variablen zur Pruefung der Schichtzeiten
		private string[] schichtenZeitVon = new string[7];
		/// <summary>
		/// Both arrays hold one time per weekday that TimeSpan.Parse can read, index 0 for Monday
		/// through 6 for Sunday, as PruefungSchichtenzeit maps the day. They start as seven nulls
		/// and must be filled by the caller unless BKnoten is true.
		/// </summary>
		private string[] schichtenZeitBis = new string[7];
		private System.ComponentModel.IContainer components;

		private GroupBox groupBox1;
		public WinFormsDateTimePicker timeStartzeit;
		private FenvitoLabel label7;
		public FenvitoDatePicker dataStartdatum;
		public FenvitoDatePicker dataEnddatum;
		public WinFormsDateTimePicker timeEndzeit;
		private Button buOK;
		private Button buAbbrechen;
		private FenvitoRadioButton raMal;
		private FenvitoLabel label9;
		private FenvitoRadioButton raMonat;
		private FenvitoLabel label8;
		private FenvitoLabel label10;
		private FenvitoRadioButton raJahr;
		private FenvitoRadioButton raWoche;
		private FenvitoComboBox cbWoch_Mon_Jahr;
		private FenvitoLabel label1;
		private RadioButton raMonTag;
		private RadioButton raArbTag;
		private GroupBox gbArtTag;
		private GroupBox groupBox2;
		private FenvitoRadioButton raWenigerArbeit;
		private FenvitoRadioButton raMehrArbeit;
		private FenvitoRadioButton raFrei;
		/// <summary>
		/// Public and hidden at start; nothing in this class shows it, so the caller decides when
		/// it appears.
		/// </summary>
		public FenvitoLabel LbWarnung;

		/// <summary>
		/// No recurrence radio is checked here, so Update_Forms has not run and the recurrence
		/// flags stay false until the user picks a rhythm.
		/// </summary>
		public AbweichungZuordnungDialog()
		{
			InitializeComponent();
			this.dataEnddatum.FenvitoValue = null;
			this.dataStartdatum.Value = System.DateTime.Now.Date;
		}

		/// <summary>
		/// Update_Forms runs while no radio is checked yet, so it takes its final branch: end date
		/// disabled, day selectors hidden and bJederAusserMonatlich set.
		/// </summary>
		public AbweichungZuordnungDialog(Betriebskalendar aktBetriebskalender)
		{
			InitializeComponent();
			this.dataEnddatum.FenvitoValue = null;
			this.dataStartdatum.Value = System.DateTime.Now.Date;
            this.aktBetriebskalender = aktBetriebskalender;
            this.Update_Forms();
		}

		/// <summary>
		/// Update_Forms first puts the controls into the once state, then MaskenLaden checks the
		/// stored radios, whose handlers reconfigure the form. The start date is not defaulted to
		/// today here, because MaskenLaden fills it from the entry.
		/// </summary>
		public AbweichungZuordnungDialog(Abweichung ab)
		{
			InitializeComponent();
			this.aktAbweichung = ab;
			this.Update_Forms();
			this.MaskenLaden();
		}


		/// <summary>
		/// Returns the entry saved by OK. For a new deviation it stays null until Speichern passes
		/// its checks.
		/// </summary>
		public Abweichung GewaehlteAbweichnung
		{
			get
			{
				return this.aktAbweichung;
			}
			set
			{
				this.aktAbweichung = value;
			}
		}

		/// <summary>
		/// When true, PruefungSchichtenzeit accepts every time without reading the shift arrays.
		/// </summary>
		public bool BKnoten
		{
			get
			{
				return this.bknoten;
			}
			set
			{
				this.bknoten = value;
			}
		}

		public ArrayList AbweichungArray
		{
			get
			{
				return abweichungArray;
			}
			set
			{
				this.abweichungArray = value;
			}
		}

		public string[] SchichtenZeitVon
		{
			get
			{
				return this.schichtenZeitVon;
			}
			set
			{
				this.schichtenZeitVon = value;
			}
		}

		public string[] SchichtenZeitBis
		{
			get
			{
				return this.schichtenZeitBis;
			}
			set
			{
				this.schichtenZeitBis = value;
			}
		}

		/// <summary>
		/// The order matters. PruefungSchichtenzeit has to run before RadioButtonsCheck, because
		/// RadioButtonsCheck reads pruefungSchichtenzeitErgebnis. The overlap check for this click
		/// also runs before RadioButtonsCheck, which reads its result. Any rule violation is thrown
		/// as an ApplicationException, and the catch
		/// turns it into a message and a false return.
		/// </summary>
		protected bool Speichern()
		{
			try
			{
				// An edited entry stands in AbweichungArray itself, so only a new monthly entry compares its type.
				if (this.raMonat.Checked == true && this.aktAbweichung == null)
					this.type = this.GetAbweichungsTyp();
				// The return value is ignored here, because this call only refreshes
				// pruefungSchichtenzeitErgebnis; the same check runs again below.
				this.PruefungSchichtenzeit(abweichungstyp);
				this.pruefungAbweichungUeberschneidung(abweichungstyp);
				this.RadioButtonsCheck();
				// RadioButtonsCheck has already thrown for every case this condition rejects. So
				// it holds here: a status is chosen, and the rhythm is either non-monthly or
				// monthly with a kind of day.
				if ((this.bAbweichungtyp == true && this.bMonatlich == true && (this.bArbeitsTag == true || this.bMonatsTag == true)) || (this.bAbweichungtyp == true && this.bJederAusserMonatlich == true))
				{
					// RadioButtonsCheck refuses shift-time and overlap failures only for
					// non-monthly rhythms, so for monthly entries these two calls are where such
					// failures are rejected.
					if(PruefungSchichtenzeit(abweichungstyp)==true)
						if (this.pruefungAbweichungUeberschneidung(abweichungstyp)==false)
						{
							if(aktAbweichung == null)
							{
								// A new entry is created only after both checks pass, so a
								// rejected OK leaves GewaehlteAbweichnung null.
								aktAbweichung = new Abweichung(User.Current);
							}
					
							aktAbweichung.Startdatum = dataStartdatum.Value;
							aktAbweichung.Enddatum = dataEnddatum.FenvitoValue;
							aktAbweichung.Startzeit = timeStartzeit.Text;
							aktAbweichung.Endzeit = timeEndzeit.Text;
							// This must follow the Startdatum assignment, because for a yearly
							// rhythm GetAbweichungsTyp reads aktAbweichung.Startdatum; for
							// example, a start of 24 December gives "Jährlich, 24.12.".
							aktAbweichung.Type = this.GetAbweichungsTyp();

							if(this.raFrei.Checked == true)
							{
								aktAbweichung.AbweichungStatus = AbweichungStatus.Frei;
							}
							else
								if(this.raMehrArbeit.Checked == true)
							{
								aktAbweichung.AbweichungStatus = AbweichungStatus.MehrArbeit;
							}
								else
									if(this.raWenigerArbeit.Checked == true)
								{
									aktAbweichung.AbweichungStatus = AbweichungStatus.WenigArbeit;
								}
						}
						else
							throw new System.ApplicationException(Sprachtools.Translate("Abweichung für diesen Zeitraum wurde schon angelegt!"));
					else if (this.raMehrArbeit.Checked == true)
						throw new System.ApplicationException(Sprachtools.Translate("Start- und Endzeit können nur außerhalb des Zeitrahmens des Schichtmodells liegen."));
					else
						throw new System.ApplicationException(Sprachtools.Translate("Start- und Endzeit können nur im Zeitrahmen des Schichtmodells liegen."));
				}


				// A failed check throws, so true is returned only after aktAbweichung was stored.
				return true;
			}
			catch (System.ApplicationException exc)
			{
				// Only ApplicationException becomes a message here; other exceptions, such as a
				// FormatException from TimeSpan.Parse, leave Speichern and the click handler.
				FenvitoEvents.Notification(exc, Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}
		}

		/// <summary>
		/// Copies the entry into the controls. Enddatum is written again at the end, because
		/// checking a recurrence radio inside SetAbweichungsTyp runs handlers that clear or
		/// overwrite the end date.
		/// </summary>
		private void MaskenLaden()
		{
			if(this.aktAbweichung != null)
			{
				dataStartdatum.Value = aktAbweichung.Startdatum;
				dataEnddatum.FenvitoValue = aktAbweichung.Enddatum;
				timeStartzeit.Text = aktAbweichung.Startzeit;
				timeEndzeit.Text = aktAbweichung.Endzeit;
				// Each status radio is set from a comparison, so only the matching one becomes
				// checked, and its handler sets abweichungstyp and bAbweichungtyp.
				raFrei.Checked = (aktAbweichung.AbweichungStatus == AbweichungStatus.Frei);
				raMehrArbeit.Checked = (aktAbweichung.AbweichungStatus == AbweichungStatus.MehrArbeit);
				raWenigerArbeit.Checked = (aktAbweichung.AbweichungStatus == AbweichungStatus.WenigArbeit);
				this.SetAbweichungsTyp(aktAbweichung.Type);
				dataEnddatum.FenvitoValue = aktAbweichung.Enddatum;
			}
		}


		/// <summary>
		/// Builds the stored recurrence text from the controls. A monthly rhythm on day 05 gives
		/// "Monatlich, 05. (a)" by work day or "Monatlich, 05. (m)" by month day, and weekly gives
		/// the lowercased combo text plus "s". Monthly without a kind of day, or no rhythm at all,
		/// falls through to "Ein Mal".
		/// </summary>
		private string GetAbweichungsTyp()
		{
			if (raMal.Checked == true)
				return "Ein Mal";

			if (raWoche.Checked == true)
				return cbWoch_Mon_Jahr.Text.ToLower().ToString()+"s";

			// The yearly text reads aktAbweichung.Startdatum rather than the date picker, so this
			// branch needs aktAbweichung to be set.
			if (raJahr.Checked == true)
				return "Jährlich, " + aktAbweichung.Startdatum.ToString("dd.MM") + ".";

			if (raArbTag.Checked == true)
				return "Monatlich, " + cbWoch_Mon_Jahr.Text.ToString() + ". (a)";

			if (raMonTag.Checked == true)
				return "Monatlich, " + cbWoch_Mon_Jahr.Text.ToString() + ". (m)";

			return "Ein Mal";
		}

		/// <summary>
		/// Parses a stored recurrence text back into the controls. The tests are separate ifs, and
		/// only the weekly text ends in "s": "Ein Mal" ends in "l", the yearly text in "." and the
		/// monthly texts in ")".
		/// </summary>
		private void SetAbweichungsTyp(string type)
		{
			// An empty text is treated as a one-time entry, and the type field is updated to
			// match.
			if (type == "")
			{
				this.type = "Ein Mal";
				type = "Ein Mal";
			}
			
			if (type == "Ein Mal")
				raMal.Checked = true;


			// Checking raWoche fires its handler, which refills the combo with weekdays and
			// selects the first, so the day text is written only afterwards.
			if (type.Substring(type.Length - 1, 1) == "s")
			{
				raWoche.Checked = true;
				cbWoch_Mon_Jahr.Text = type.Substring(0, type.Length - 1);
			}
			
			if (type.Length >= 10 && type.Substring(0, 10) == "Jährlich, ")
				raJahr.Checked = true;
			
			// raMonat is checked first because its handler runs Update_Forms, which fills the days
			// 01 to 31 and clears both kind-of-day radios; the kind of day and the day are set
			// after that. For example, "Monatlich, 05. (a)" selects work day and takes "05" from
			// positions 11 and 12.
			if (type.Length >= 11 && type.Substring(0, 11) == "Monatlich, "
				&& type.Substring(type.Length - 3, 3) == "(a)")
			{
				raMonat.Checked = true;
				raArbTag.Checked = true;
				cbWoch_Mon_Jahr.Text = type.Substring(11, 2);
			}
			
			if (type.Length >= 10 && type.Substring(0, 11) == "Monatlich, "
				&& type.Substring(type.Length - 3, 3) == "(m)")
			{
				raMonat.Checked = true;
				raMonTag.Checked = true;
				cbWoch_Mon_Jahr.Text = type.Substring(11, 2);
			}


		}

		/// <summary>
		/// Throws an ApplicationException for the first broken rule and returns normally otherwise.
		/// Shift-time and overlap failures are raised here only for once, weekly and yearly
		/// rhythms. After those rules, it demands a kind of day for monthly, then a rhythm, then a
		/// status.
		/// </summary>
		private void RadioButtonsCheck()
		{
			if(this.pruefungSchichtenzeitErgebnis == false)
			{
				if(this.raFrei.Checked == true && this.bJederAusserMonatlich == true)
				{
					throw new System.ApplicationException(Sprachtools.Translate("Start- und Endzeit können nur im Zeitrahmen des Schichtmodells liegen."));
				}
				if(this.raWenigerArbeit.Checked == true && this.bJederAusserMonatlich == true)
				{
					throw new System.ApplicationException(Sprachtools.Translate("Start- und Endzeit können nur im Zeitrahmen des Schichtmodells liegen."));
				}
				if(this.raMehrArbeit.Checked == true && this.bJederAusserMonatlich == true)
				{
					throw new System.ApplicationException(Sprachtools.Translate("Start- und Endzeit können nur außerhalb des Zeitrahmens des Schichtmodells liegen."));
				}
			}
			// A checked status radio of any kind counts here. A conflict found by
			// pruefungAbweichungUeberschneidung is refused here only for non-monthly rhythms.
			if((this.pruefungAbweichungUeberschneidungErgebnis == true && raWenigerArbeit.Checked == true)||(this.pruefungAbweichungUeberschneidungErgebnis == true && raMehrArbeit.Checked == true)||(this.pruefungAbweichungUeberschneidungErgebnis == true && raFrei.Checked == true))
			{
				if(this.bJederAusserMonatlich == true)
				{
					throw new System.ApplicationException(Sprachtools.Translate("Abweichung für diesen Zeitraum wurde schon angelegt!"));
				}
			}
			if(this.bAbweichungtyp == true && this.bMonatlich == true && this.bMonatsTag == false && this.bArbeitsTag == false)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Wählen Sie bitte eine Art vom Tag aus!"));
			}
			if(this.bAbweichungtyp == true && this.bMonatlich == false && this.bJederAusserMonatlich == false)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Wählen Sie bitte einen Wiederholungsrhythmus aus!"));
			}
			if(this.bAbweichungtyp == false)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Wählen Sie bitte einen Abweichungstyp aus!"));
			}
		}

		/// <summary>
		/// Shows the controls that belong to the checked rhythm and sets bMonatlich and
		/// bJederAusserMonatlich to match. The final branch covers both once and no rhythm chosen
		/// and disables the end date; raMal_CheckedChanged and dataStartdatum_ContentChanged keep
		/// that end date equal to the start date.
		/// </summary>
		private void Update_Forms()
		{
			if (raWoche.Checked)
			{
				cbWoch_Mon_Jahr.Items.Clear();
				
				// The weekly items are WochenTag objects, and PruefungSchichtenzeit casts
				// SelectedItem back to WochenTag, so the items must stay of that type.
				cbWoch_Mon_Jahr.Items.Add(WochenTag.Montag);
				cbWoch_Mon_Jahr.Items.Add(WochenTag.Dienstag);
				cbWoch_Mon_Jahr.Items.Add(WochenTag.Mittwoch);
				cbWoch_Mon_Jahr.Items.Add(WochenTag.Donnerstag);
				cbWoch_Mon_Jahr.Items.Add(WochenTag.Freitag);
				cbWoch_Mon_Jahr.Items.Add(WochenTag.Samstag);
				cbWoch_Mon_Jahr.Items.Add(WochenTag.Sonntag);
				
				cbWoch_Mon_Jahr.SelectedIndex = 0;
				
				cbWoch_Mon_Jahr.Enabled = true;
				label1.Enabled = true;
				cbWoch_Mon_Jahr.Visible = true;
				label1.Text = Sprachtools.Translate("Wählen Sie bitte einen Wochentag aus");
				label1.Visible = true;

				dataEnddatum.Enabled = true;
				label8.Enabled = true;
				dataStartdatum.Enabled = true;
				label7.Enabled = true;
				this.gbArtTag.Visible = false;
				this.bMonatlich = false;
				this.bJederAusserMonatlich = true;
			}
			else if (raMonat.Checked)
			{
				cbWoch_Mon_Jahr.Items.Clear();
				// Days below 10 get a leading zero, so every day is two characters long, matching
				// the "Monatlich, 05." format and Substring(11, 2) in SetAbweichungsTyp.
				for (int i = 1; i <= 31; i++)
				{
					if (i < 10)
						cbWoch_Mon_Jahr.Items.Add("0" + i.ToString());
					else
						cbWoch_Mon_Jahr.Items.Add(i.ToString());
				}
				
				cbWoch_Mon_Jahr.SelectedIndex = 0;
				
				// This gives a text such as "01s", not a monthly text; for a new monthly entry,
				// Speichern replaces it through GetAbweichungsTyp before the overlap check.
				this.type = cbWoch_Mon_Jahr.Text.ToLower().ToString()+"s";
				
				// Clearing both radios forces a fresh choice of kind of day. Their handlers reset
				// bArbeitsTag and bMonatsTag, so RadioButtonsCheck asks for one.
				raArbTag.Checked = false;
				raMonTag.Checked = false;
				
				cbWoch_Mon_Jahr.Enabled = true;
				label1.Enabled = true;
				cbWoch_Mon_Jahr.Visible = true;
				label1.Text = Sprachtools.Translate("Wählen Sie bitte einen Tag aus");
				label1.Visible = true;

				dataEnddatum.Enabled = true;
				label8.Enabled = true;
				dataStartdatum.Enabled = true;
				label7.Enabled = true;
				this.gbArtTag.Visible = true;
				this.bMonatlich = true;
				this.bJederAusserMonatlich = false;
			}
			else if (raJahr.Checked)
			{
				cbWoch_Mon_Jahr.Visible = false;
				label1.Visible = false;
				dataEnddatum.Enabled = true;
				dataStartdatum.Enabled = true;
				label7.Enabled = true;
				label8.Enabled = true;
				this.gbArtTag.Visible = false;
				this.bMonatlich = false;
				this.bJederAusserMonatlich = true;
			}
			else
			{
				cbWoch_Mon_Jahr.Visible = false;
				label1.Visible = false;
				dataEnddatum.Enabled = false;
				label8.Enabled = false;
				dataStartdatum.Enabled = true;
				label7.Enabled = true;
				this.gbArtTag.Visible = false;
				this.bMonatlich = false;
				this.bJederAusserMonatlich = true;
			}
		}

		/// <summary>
		/// Passing false leaves raFrei as the only status that can be chosen; passing true enables
		/// the other two again.
		/// </summary>
		public void RaWenigerArbeitAndRaMehrArbeitDisable(bool setbool)
		{
			this.raMehrArbeit.Enabled = setbool;
			this.raWenigerArbeit.Enabled = setbool;
		}

		/// <summary>
		/// Compares the deviation's start and end time with the shift of the affected weekday, in
		/// minutes since midnight, and both stores the result in pruefungSchichtenzeitErgebnis and
		/// returns it. A zero time becomes 1440, so midnight counts as the end of the day: a shift
		/// from 14:00 to 00:00 becomes 840 to 1440 and is treated as a day shift. A shift whose
		/// start exceeds its end, such as 22:00 to 06:00 (1320 to 360), runs over midnight.
		/// </summary>
		private bool PruefungSchichtenzeit(string abweichungtyp)
		{
			// Variable Definitionen
			if(bknoten == true)
			{
				pruefungSchichtenzeitErgebnis = true;
				return true;
			}
			else
			{
				WochenTag aktWochenTag;
				int aktTag = 0;
				int abwZeitVonInt = 0;
				int abwZeitBisInt = 0;
				int schichtmodellZeitVonInt = 0;
				int schichtmodellZeitBisInt = 0;
				DateTime aktDatum;

				// aktueller Tag wird geholt
				if(raWoche.Checked == true)
				{
					// For weekly, the day comes from the chosen WochenTag, and its ID minus one is
					// the array index; the IDs therefore have to run from 1 in the same
					// Monday-first order as the arrays.
					aktWochenTag = (WochenTag)cbWoch_Mon_Jahr.SelectedItem;
					aktTag = aktWochenTag.ID;
					aktTag -= 1;
				}
				else
				{
					// Otherwise the weekday of the start date is used, also for monthly and yearly
					// rhythms. DayOfWeek numbers Sunday 0 and Monday 1, so subtracting one and
					// mapping -1 to 6 gives Monday 0 through Sunday 6.
					aktDatum = dataStartdatum.Value;
					aktTag = (int)aktDatum.DayOfWeek;
					aktTag -= 1;
					if (aktTag < 0)
						aktTag = 6;
				}
				
				// Holdt die von Abweichung  in Minuten
				abwZeitVonInt = (int)this.timeStartzeit.Value.TimeOfDay.TotalMinutes;
				abwZeitBisInt = (int)this.timeEndzeit.Value.TimeOfDay.TotalMinutes;

				// Holt die von Schichtmodell in Minuten
				schichtmodellZeitVonInt = (int)TimeSpan.Parse(this.SchichtenZeitVon[aktTag]).TotalMinutes;
				schichtmodellZeitBisInt = (int)TimeSpan.Parse(this.SchichtenZeitBis[aktTag]).TotalMinutes;

				if (abwZeitVonInt == 0)
				{
					abwZeitVonInt = 1440;
				}
				if (abwZeitBisInt == 0)
				{
					abwZeitBisInt = 1440;
				}
				if (schichtmodellZeitVonInt == 0)
				{
					schichtmodellZeitVonInt = 1440;
				}
				if (schichtmodellZeitBisInt == 0)
				{
					schichtmodellZeitBisInt = 1440;
				}
				



				switch(abweichungtyp)
				{
					// Less work must lie inside the shift; a day shift 06:00–14:00 (360–840) with
					// a deviation 08:00–10:00 (480–600) passes the first test. The second and
					// third tests cover shifts over midnight, with the deviation wholly after the
					// start, wholly before the end, or itself spanning midnight.
					case wenigerArbeit:
					{
						// pruefung ob Abweichung im Schichtmodellzeitraum liegt
						bool ergebnis = false;
						if ((schichtmodellZeitVonInt <= schichtmodellZeitBisInt) && 
							(abwZeitVonInt < abwZeitBisInt) &&
							(abwZeitVonInt >= schichtmodellZeitVonInt) &&
							(abwZeitBisInt <= schichtmodellZeitBisInt))
						{
							ergebnis = true;
						}

						if ((schichtmodellZeitVonInt >= schichtmodellZeitBisInt) && 
							(abwZeitVonInt < abwZeitBisInt) &&
							((abwZeitVonInt >= schichtmodellZeitVonInt && abwZeitBisInt >= schichtmodellZeitVonInt)||(abwZeitVonInt <= schichtmodellZeitBisInt && abwZeitBisInt <= schichtmodellZeitBisInt)))
						{
							ergebnis = true;
						}

						if ((schichtmodellZeitBisInt <= schichtmodellZeitVonInt) && 
							(abwZeitVonInt > abwZeitBisInt) &&
							((abwZeitVonInt >= schichtmodellZeitVonInt)&&(abwZeitBisInt <= schichtmodellZeitBisInt)))

						{
							ergebnis = true;
						}


						if (ergebnis == true)
						{
							pruefungSchichtenzeitErgebnis = true;
							return true;
						}
						break;
					}
					// More work must lie outside the shift: before the start or after the end of a
					// day shift. A deviation over midnight between the shift end and the next
					// start also passes, such as 22:00–05:00 against 06:00–14:00 (1320 and 300
					// against 360 and 840), and so does one between the end and the start of a
					// night shift.
					case mehrArbeit:
					{
						bool ergebnis = false;
						if ((schichtmodellZeitVonInt < schichtmodellZeitBisInt) && 
							(abwZeitVonInt < abwZeitBisInt) &&
							((abwZeitVonInt <= schichtmodellZeitVonInt && abwZeitBisInt <= schichtmodellZeitVonInt)||(abwZeitVonInt >= schichtmodellZeitBisInt && abwZeitBisInt >= schichtmodellZeitBisInt)))
						{
							ergebnis = true;
						}

						if ((schichtmodellZeitVonInt < schichtmodellZeitBisInt) && 
							(abwZeitVonInt > abwZeitBisInt) &&
							((abwZeitVonInt >= schichtmodellZeitBisInt)&&(abwZeitBisInt <= schichtmodellZeitVonInt)))
						{
							ergebnis = true;
						}

						if ((schichtmodellZeitVonInt > schichtmodellZeitBisInt) &&
							(abwZeitVonInt < abwZeitBisInt) &&
							((abwZeitVonInt >= schichtmodellZeitBisInt)&&(abwZeitBisInt >= schichtmodellZeitBisInt)) && 
							((abwZeitVonInt <= schichtmodellZeitVonInt)&&(abwZeitBisInt <= schichtmodellZeitVonInt)))
						{
							ergebnis = true;
						}

						if (ergebnis == true)
						{
							pruefungSchichtenzeitErgebnis = true;
							return true;
						}
						break;
					}
					// Free passes when the deviation lies within a day shift, or, for a night
					// shift, when it starts no later than the shift start and ends no earlier than
					// the shift end.
					case frei:
					{
						bool ergebnis = false;
						if ((schichtmodellZeitVonInt <= schichtmodellZeitBisInt) && (abwZeitVonInt >= schichtmodellZeitVonInt) && (abwZeitBisInt <= schichtmodellZeitBisInt))
						{
							ergebnis = true;
						}

						if ((schichtmodellZeitVonInt >= schichtmodellZeitBisInt) && (abwZeitVonInt <= schichtmodellZeitVonInt) && (abwZeitBisInt >= schichtmodellZeitBisInt))
						{
							ergebnis = true;
						}

						if (ergebnis == true)
						{
							pruefungSchichtenzeitErgebnis = true;
							return true;
						}
						break;
					}
					default:
						break;
				}
				// Reached through break when no test passed or the status text is unknown.
				pruefungSchichtenzeitErgebnis = false;
				return false;
			}
		}

		/// <summary>
		/// Sets pruefungAbweichungUeberschneidungErgebnis to false, sets it to true for every
		/// existing entry that conflicts, and returns it. Two entries can only conflict when both
		/// are one-time with equal start and end dates, or both recurring with the same type text
		/// and overlapping validity dates, so type must already hold the current recurrence text.
		/// </summary>
		private bool pruefungAbweichungUeberschneidung(string abweichungtyp)
		{
			int abwZeitVonInt;
			int abwZeitBisInt;
			int abwZeitVonInt1;
			int abwZeitBisInt1;
			
			abwZeitVonInt = (int)this.timeStartzeit.Value.TimeOfDay.TotalMinutes;
			abwZeitBisInt = (int)this.timeEndzeit.Value.TimeOfDay.TotalMinutes;

			// Midnight becomes 1440 here as in PruefungSchichtenzeit, so both checks read times
			// the same way.
			if (abwZeitVonInt == 0)
			{
				abwZeitVonInt = 1440;
			}
			if (abwZeitBisInt == 0)
			{
				abwZeitBisInt = 1440;
			}

			this.pruefungAbweichungUeberschneidungErgebnis = false;
			foreach(Abweichung ab in this.AbweichungArray)
			{
				abwZeitVonInt1 = (int)TimeSpan.Parse(ab.Startzeit).TotalMinutes;
				abwZeitBisInt1 = (int)TimeSpan.Parse(ab.Endzeit).TotalMinutes;
				if (abwZeitVonInt1 == 0)
				{
					abwZeitVonInt1 = 1440;
				}
				if (abwZeitBisInt1 == 0)
				{
					abwZeitBisInt1 = 1440;
				}
				// For a free day the times are ignored: only existing free or less-work entries
				// count, and a matching date is enough.
				if (abweichungtyp == "frei" )
				{
					if (type == "Ein Mal" && (ab.AbweichungStatus == AbweichungStatus.Frei || ab.AbweichungStatus == AbweichungStatus.WenigArbeit)
						&& (ab.Type == "Ein Mal") && (ab.Startdatum == this.dataStartdatum.Value) && (ab.Enddatum.Date == this.dataEnddatum.Value) )
					{
						this.pruefungAbweichungUeberschneidungErgebnis = true;
						continue;
					}

					// Recurring entries of the same type conflict when an open-ended entry started
					// on or before the new start, when the new start lies in its date range, or
					// when the new end does; continue skips the remaining date tests once one has
					// matched.
					if (abweichungtyp == "frei" && type != "Ein Mal" && ab.Type != "Ein Mal" && type == ab.Type)
					{
						if(ab.AbweichungStatus == AbweichungStatus.Frei || ab.AbweichungStatus == AbweichungStatus.WenigArbeit)
						{
							if(ab.Enddatum == null)
							{
								if (dataStartdatum.Value.CompareTo(ab.Startdatum)>=0)
								{
									this.pruefungAbweichungUeberschneidungErgebnis = true;
									continue;
								}
							}
							if (ab.Enddatum != null)
							{
								if(dataStartdatum.Value.CompareTo(ab.Startdatum)>=0 && dataStartdatum.Value.CompareTo(ab.Enddatum.Date)<=0)
								{
									this.pruefungAbweichungUeberschneidungErgebnis = true;
									continue;
								}
							}
							if(ab.Enddatum != null && dataEnddatum.FenvitoValue != null)
							{
								if (dataEnddatum.FenvitoValue.Date.CompareTo(ab.Startdatum.Date)>=0 && dataEnddatum.FenvitoValue.Date.CompareTo(ab.Enddatum.Date)<=0)
								{
									this.pruefungAbweichungUeberschneidungErgebnis = true;
									continue;
								}
							}
						}
					}
				}
				else
				{
					// For more or less work, existing entries of any status count, but only if the
					// times overlap as well.
					if (abweichungtyp != "frei" && type == "Ein Mal" && ab.Type == "Ein Mal" && ab.Startdatum == this.dataStartdatum.Value && ab.Enddatum.Date == this.dataEnddatum.Value)
					{
						// When both intervals increase, containment, partial overlap at either end
						// or enclosure counts. With an existing 08:00–12:00 (480–720), a new
						// 11:00–13:00 (660–780) gives 660 < 720 and 780 > 720, so it overlaps,
						// while 12:00–13:00 (720–780) meets no test, so touching ends are allowed.
						// The second part covers an existing entry that spans midnight.
						if ( 
							( 
							( abwZeitVonInt < abwZeitBisInt && abwZeitVonInt1 < abwZeitBisInt1 ) &&
							( (abwZeitVonInt >= abwZeitVonInt1 && abwZeitBisInt <= abwZeitBisInt1) || (abwZeitVonInt < abwZeitVonInt1 && abwZeitBisInt > abwZeitVonInt1) || (abwZeitVonInt < abwZeitBisInt1 && abwZeitBisInt > abwZeitBisInt1) || (abwZeitVonInt < abwZeitVonInt1 && abwZeitBisInt > abwZeitBisInt1) )
							) 
							||
							( 
							( abwZeitVonInt1 > abwZeitBisInt1 ) &&
							( abwZeitVonInt >= abwZeitVonInt1 || abwZeitBisInt <= abwZeitBisInt1 || (abwZeitVonInt < abwZeitVonInt1 && abwZeitBisInt > abwZeitVonInt1) || (abwZeitVonInt < abwZeitBisInt1 && abwZeitBisInt > abwZeitBisInt1) )
							)
							)
						{
							this.pruefungAbweichungUeberschneidungErgebnis = true;
						}
					}
					else
					{
						// Recurring entries with equal type text go through the same three date
						// tests as the free branch, each followed by the same time test.
						if (abweichungtyp != "frei" && type != "Ein Mal" && ab.Type != "Ein Mal" && type == ab.Type)
						{
							if(ab.Enddatum == null)
							{
								if (dataStartdatum.Value.CompareTo(ab.Startdatum)>=0)
								{
									if ( 
										( 
										( abwZeitVonInt < abwZeitBisInt && abwZeitVonInt1 < abwZeitBisInt1 ) &&
										( (abwZeitVonInt >= abwZeitVonInt1 && abwZeitBisInt <= abwZeitBisInt1) || (abwZeitVonInt < abwZeitVonInt1 && abwZeitBisInt > abwZeitVonInt1) || (abwZeitVonInt < abwZeitBisInt1 && abwZeitBisInt > abwZeitBisInt1) || (abwZeitVonInt < abwZeitVonInt1 && abwZeitBisInt > abwZeitBisInt1) )
										) 
										||
										( 
										( abwZeitVonInt1 > abwZeitBisInt1 ) &&
										( abwZeitVonInt >= abwZeitVonInt1 || abwZeitBisInt <= abwZeitBisInt1 || (abwZeitVonInt < abwZeitVonInt1 && abwZeitBisInt > abwZeitVonInt1) || (abwZeitVonInt < abwZeitBisInt1 && abwZeitBisInt > abwZeitBisInt1) )
										)
										)
									{
										this.pruefungAbweichungUeberschneidungErgebnis = true;
									}
								}
							}
							if (ab.Enddatum != null)
							{
								if(dataStartdatum.Value.CompareTo(ab.Startdatum)>=0 && dataStartdatum.Value.CompareTo(ab.Enddatum.Date)<=0)
								{
									if ( 
										( 
										( abwZeitVonInt < abwZeitBisInt && abwZeitVonInt1 < abwZeitBisInt1 ) &&
										( (abwZeitVonInt >= abwZeitVonInt1 && abwZeitBisInt <= abwZeitBisInt1) || (abwZeitVonInt < abwZeitVonInt1 && abwZeitBisInt > abwZeitVonInt1) || (abwZeitVonInt < abwZeitBisInt1 && abwZeitBisInt > abwZeitBisInt1) || (abwZeitVonInt < abwZeitVonInt1 && abwZeitBisInt > abwZeitBisInt1) )
										) 
										||
										( 
										( abwZeitVonInt1 > abwZeitBisInt1 ) &&
										( abwZeitVonInt >= abwZeitVonInt1 || abwZeitBisInt <= abwZeitBisInt1 || (abwZeitVonInt < abwZeitVonInt1 && abwZeitBisInt > abwZeitVonInt1) || (abwZeitVonInt < abwZeitBisInt1 && abwZeitBisInt > abwZeitBisInt1) )
										)
										)
									{
										this.pruefungAbweichungUeberschneidungErgebnis = true;
									}
								}
							}
							if(ab.Enddatum != null && dataEnddatum.FenvitoValue != null)
							{
								if (dataEnddatum.FenvitoValue.Date.CompareTo(ab.Startdatum.Date)>=0 && dataEnddatum.FenvitoValue.Date.CompareTo(ab.Enddatum.Date)<=0)
								{
									if ( 
										( 
										( abwZeitVonInt < abwZeitBisInt && abwZeitVonInt1 < abwZeitBisInt1 ) &&
										( (abwZeitVonInt >= abwZeitVonInt1 && abwZeitBisInt <= abwZeitBisInt1) || (abwZeitVonInt < abwZeitVonInt1 && abwZeitBisInt > abwZeitVonInt1) || (abwZeitVonInt < abwZeitBisInt1 && abwZeitBisInt > abwZeitBisInt1) || (abwZeitVonInt < abwZeitVonInt1 && abwZeitBisInt > abwZeitBisInt1) )
										) 
										||
										( 
										( abwZeitVonInt1 > abwZeitBisInt1 ) &&
										( abwZeitVonInt >= abwZeitVonInt1 || abwZeitBisInt <= abwZeitBisInt1 || (abwZeitVonInt < abwZeitVonInt1 && abwZeitBisInt > abwZeitVonInt1) || (abwZeitVonInt < abwZeitBisInt1 && abwZeitBisInt > abwZeitBisInt1) )
										)
										)
									{
										this.pruefungAbweichungUeberschneidungErgebnis = true;
									}
								}
							}
						}
					}
				}
			}
			return pruefungAbweichungUeberschneidungErgebnis;


		}

		/// <summary>
		/// Setting DialogResult closes the dialog; when Speichern fails nothing is set, so the
		/// dialog stays open with the user's input.
		/// </summary>
		private void buOK_Click(object sender, System.EventArgs e)
		{
			if(this.Speichern()==true)
			{
				this.DialogResult = DialogResult.OK;
			}
		}


		/// <summary>
		/// Runs on every change of raFrei and writes the text that matches the frei case label.
		/// </summary>
		private void raFrei_CheckedChanged(object sender, System.EventArgs e)
		{
			this.bAbweichungtyp = true;
			this.abweichungstyp = "frei";
		}

		/// <summary>
		/// Wired to both raMehrArbeit and raWenigerArbeit, so it asks which of the two is checked;
		/// if neither is, abweichungstyp keeps its value.
		/// </summary>
		private void raMehrArbeit_CheckedChanged(object sender, System.EventArgs e)
		{
			this.bAbweichungtyp = true;
			if(this.raMehrArbeit.Checked == true)
			{
				this.abweichungstyp = "mehr Arbeit";
			}
			else
				if(this.raWenigerArbeit.Checked == true)
			{
				this.abweichungstyp = "weniger Arbeit";
			}
		}


		/// <summary>
		/// For a one-time entry the end date copies the start date; leaving one-time clears type
		/// and the end date before the form is reconfigured.
		/// </summary>
		private void raMal_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.raMal.Checked == true)
			{
				this.type = "Ein Mal";
				this.dataEnddatum.FenvitoValue = this.dataStartdatum.FenvitoValue;
			}
			else
			{
				this.type = "";
				this.dataEnddatum.FenvitoValue = null;
			}
			this.Update_Forms();
		}

		/// <summary>
		/// A weekly rhythm starts with no end date, which the overlap check treats as open-ended.
		/// </summary>
		private void raWoche_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dataEnddatum.FenvitoValue = null;
			this.Update_Forms();
		}

		private void raMonat_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dataEnddatum.FenvitoValue = null;
			this.Update_Forms();
		}

		private void raJahr_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Update_Forms();
		}

		private void raArbTag_CheckedChanged(object sender, System.EventArgs e)
		{
			this.bArbeitsTag = this.raArbTag.Checked;
		}


		private void raMonTag_CheckedChanged(object sender, System.EventArgs e)
		{
			this.bMonatsTag = this.raMonTag.Checked;
		}

		/// <summary>
		/// This matches the weekly text from GetAbweichungsTyp, so type can be compared with stored
		/// weekly entries. For a monthly day "05" it gives "05s", which Speichern replaces for new
		/// monthly entries.
		/// </summary>
		private void cbWoch_Mon_Jahr_ContentChanged(object sender, System.EventArgs e)
		{
			this.type = cbWoch_Mon_Jahr.Text.ToLower().ToString()+"s";
		}

		/// <summary>
		/// Keeps a one-time entry's end date equal to its start date; any exception from the
		/// assignment is discarded.
		/// </summary>
		private void dataStartdatum_ContentChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(raMal.Checked == true)
				{
					dataEnddatum.Value = dataStartdatum.Value;
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Releases the designer's component container before the base form cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gbArtTag = new System.Windows.Forms.GroupBox();
			this.raArbTag = new System.Windows.Forms.RadioButton();
			this.raMonTag = new System.Windows.Forms.RadioButton();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cbWoch_Mon_Jahr = new WindowsControlLibrary.FenvitoComboBox();
			this.raMal = new WindowsControlLibrary.FenvitoRadioButton();
			this.timeStartzeit = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.dataStartdatum = new WindowsControlLibrary.FenvitoDatePicker();
			this.raMonat = new WindowsControlLibrary.FenvitoRadioButton();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.raJahr = new WindowsControlLibrary.FenvitoRadioButton();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.raWoche = new WindowsControlLibrary.FenvitoRadioButton();
			this.dataEnddatum = new WindowsControlLibrary.FenvitoDatePicker();
			this.timeEndzeit = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.raWenigerArbeit = new WindowsControlLibrary.FenvitoRadioButton();
			this.raMehrArbeit = new WindowsControlLibrary.FenvitoRadioButton();
			this.raFrei = new WindowsControlLibrary.FenvitoRadioButton();
			this.LbWarnung = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1.SuspendLayout();
			this.gbArtTag.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gbArtTag);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cbWoch_Mon_Jahr);
			this.groupBox1.Controls.Add(this.raMal);
			this.groupBox1.Controls.Add(this.timeStartzeit);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.dataStartdatum);
			this.groupBox1.Controls.Add(this.raMonat);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.raJahr);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.raWoche);
			this.groupBox1.Controls.Add(this.dataEnddatum);
			this.groupBox1.Controls.Add(this.timeEndzeit);
			this.groupBox1.Location = new System.Drawing.Point(144, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(448, 144);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Wiederholungsrhythmus";
			// 
			// gbArtTag
			// 
			this.gbArtTag.Controls.Add(this.raArbTag);
			this.gbArtTag.Controls.Add(this.raMonTag);
			this.gbArtTag.Location = new System.Drawing.Point(120, 80);
			this.gbArtTag.Name = "gbArtTag";
			this.gbArtTag.Size = new System.Drawing.Size(120, 53);
			this.gbArtTag.TabIndex = 0;
			this.gbArtTag.TabStop = false;
			// 
			// raArbTag
			// 
			this.raArbTag.Location = new System.Drawing.Point(8, 26);
			this.raArbTag.Name = "raArbTag";
			this.raArbTag.Size = new System.Drawing.Size(80, 24);
			this.raArbTag.TabIndex = 2;
			this.raArbTag.Text = "Arbeitstag";
			this.raArbTag.CheckedChanged += new System.EventHandler(this.raArbTag_CheckedChanged);
			// 
			// raMonTag
			// 
			this.raMonTag.Location = new System.Drawing.Point(8, 8);
			this.raMonTag.Name = "raMonTag";
			this.raMonTag.Size = new System.Drawing.Size(80, 24);
			this.raMonTag.TabIndex = 1;
			this.raMonTag.Text = "Monatstag";
			this.raMonTag.CheckedChanged += new System.EventHandler(this.raMonTag_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Blue;
			this.label1.Location = new System.Drawing.Point(120, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Wählen Sie bitte einen Wochentag aus";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label1.Visible = false;
			// 
			// cbWoch_Mon_Jahr
			// 
			this.cbWoch_Mon_Jahr.Location = new System.Drawing.Point(120, 18);
			this.cbWoch_Mon_Jahr.Name = "cbWoch_Mon_Jahr";
			this.cbWoch_Mon_Jahr.Size = new System.Drawing.Size(120, 23);
			this.cbWoch_Mon_Jahr.TabIndex = 0;
			this.cbWoch_Mon_Jahr.Visible = false;
			this.cbWoch_Mon_Jahr.ContentChanged += new System.EventHandler(this.cbWoch_Mon_Jahr_ContentChanged);
			// 
			// raMal
			// 
			this.raMal.Location = new System.Drawing.Point(8, 16);
			this.raMal.Name = "raMal";
			this.raMal.Size = new System.Drawing.Size(80, 24);
			this.raMal.TabIndex = 1;
			this.raMal.Text = "Einmalig";
			this.raMal.CheckedChanged += new System.EventHandler(this.raMal_CheckedChanged);
			// 
			// timeStartzeit
			// 
			this.timeStartzeit.CustomFormat = "HH:mm";
			this.timeStartzeit.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.timeStartzeit.Location = new System.Drawing.Point(344, 80);
			this.timeStartzeit.Name = "timeStartzeit";
			this.timeStartzeit.ShowUpDown = true;
			this.timeStartzeit.Size = new System.Drawing.Size(88, 21);
			this.timeStartzeit.TabIndex = 7;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(264, 16);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 23);
			this.label7.TabIndex = 0;
			this.label7.Text = "Gültig Von:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dataStartdatum
			// 
			this.dataStartdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dataStartdatum.Location = new System.Drawing.Point(344, 16);
			this.dataStartdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dataStartdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dataStartdatum.Name = "dataStartdatum";
			this.dataStartdatum.Size = new System.Drawing.Size(87, 20);
			this.dataStartdatum.TabIndex = 5;
			this.dataStartdatum.ContentChanged += new System.EventHandler(this.dataStartdatum_ContentChanged);
			// 
			// raMonat
			// 
			this.raMonat.Location = new System.Drawing.Point(8, 80);
			this.raMonat.Name = "raMonat";
			this.raMonat.Size = new System.Drawing.Size(80, 24);
			this.raMonat.TabIndex = 3;
			this.raMonat.Text = "Monatlich";
			this.raMonat.CheckedChanged += new System.EventHandler(this.raMonat_CheckedChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(264, 48);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 23);
			this.label8.TabIndex = 0;
			this.label8.Text = "Gültig Bis:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(264, 80);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 23);
			this.label9.TabIndex = 0;
			this.label9.Text = "Startzeit:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// raJahr
			// 
			this.raJahr.Location = new System.Drawing.Point(8, 112);
			this.raJahr.Name = "raJahr";
			this.raJahr.Size = new System.Drawing.Size(88, 24);
			this.raJahr.TabIndex = 4;
			this.raJahr.Text = "Jährlich";
			this.raJahr.CheckedChanged += new System.EventHandler(this.raJahr_CheckedChanged);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(264, 112);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(56, 23);
			this.label10.TabIndex = 0;
			this.label10.Text = "Endzeit:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// raWoche
			// 
			this.raWoche.Location = new System.Drawing.Point(8, 48);
			this.raWoche.Name = "raWoche";
			this.raWoche.Size = new System.Drawing.Size(96, 24);
			this.raWoche.TabIndex = 2;
			this.raWoche.Text = "Wöchentlich";
			this.raWoche.CheckedChanged += new System.EventHandler(this.raWoche_CheckedChanged);
			// 
			// dataEnddatum
			// 
			this.dataEnddatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dataEnddatum.Location = new System.Drawing.Point(344, 48);
			this.dataEnddatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dataEnddatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dataEnddatum.Name = "dataEnddatum";
			this.dataEnddatum.Size = new System.Drawing.Size(87, 20);
			this.dataEnddatum.TabIndex = 6;
			// 
			// timeEndzeit
			// 
			this.timeEndzeit.CustomFormat = "HH:mm";
			this.timeEndzeit.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.timeEndzeit.Location = new System.Drawing.Point(344, 112);
			this.timeEndzeit.Name = "timeEndzeit";
			this.timeEndzeit.ShowUpDown = true;
			this.timeEndzeit.Size = new System.Drawing.Size(88, 21);
			this.timeEndzeit.TabIndex = 8;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(424, 168);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(75, 23);
			this.buOK.TabIndex = 9;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(516, 168);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(75, 23);
			this.buAbbrechen.TabIndex = 10;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.raWenigerArbeit);
			this.groupBox2.Controls.Add(this.raMehrArbeit);
			this.groupBox2.Controls.Add(this.raFrei);
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(120, 144);
			this.groupBox2.TabIndex = 11;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Abweichungstyp";
			// 
			// raWenigerArbeit
			// 
			this.raWenigerArbeit.Location = new System.Drawing.Point(8, 80);
			this.raWenigerArbeit.Name = "raWenigerArbeit";
			this.raWenigerArbeit.Size = new System.Drawing.Size(104, 24);
			this.raWenigerArbeit.TabIndex = 16;
			this.raWenigerArbeit.Text = "weniger Arbeit";
			this.raWenigerArbeit.CheckedChanged += new System.EventHandler(this.raMehrArbeit_CheckedChanged);
			// 
			// raMehrArbeit
			// 
			this.raMehrArbeit.Location = new System.Drawing.Point(8, 48);
			this.raMehrArbeit.Name = "raMehrArbeit";
			this.raMehrArbeit.Size = new System.Drawing.Size(96, 24);
			this.raMehrArbeit.TabIndex = 15;
			this.raMehrArbeit.Text = "mehr Arbeit";
			this.raMehrArbeit.CheckedChanged += new System.EventHandler(this.raMehrArbeit_CheckedChanged);
			// 
			// raFrei
			// 
			this.raFrei.Location = new System.Drawing.Point(8, 16);
			this.raFrei.Name = "raFrei";
			this.raFrei.Size = new System.Drawing.Size(64, 24);
			this.raFrei.TabIndex = 14;
			this.raFrei.Text = "frei";
			this.raFrei.CheckedChanged += new System.EventHandler(this.raFrei_CheckedChanged);
			// 
			// LbWarnung
			// 
			this.LbWarnung.ForeColor = System.Drawing.Color.Red;
			this.LbWarnung.Location = new System.Drawing.Point(8, 162);
			this.LbWarnung.Name = "LbWarnung";
			this.LbWarnung.Size = new System.Drawing.Size(360, 32);
			this.LbWarnung.TabIndex = 12;
			this.LbWarnung.Text = "Achtung! Prüfen Sie bitte selbst die Richtigkeit des eingegeben Zeitraum der Abwe" +
				"ichung für den Knoten.";
			this.LbWarnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LbWarnung.Visible = false;
			// 
			// AbweichungZuordnungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(602, 199);
			this.Controls.Add(this.LbWarnung);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.groupBox1);
			this.Name = "AbweichungZuordnungDialog";
			this.Text = "Abweichung";
			this.groupBox1.ResumeLayout(false);
			this.gbArtTag.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
