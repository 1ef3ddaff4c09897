/*
 * Runs a Windows Forms dialog that creates or edits an Abweichung from the shift calendar. The
 * dialog holds a kind (frei, mehr Arbeit, weniger Arbeit), a repetition rhythm (once, weekly,
 * monthly, yearly), a date range and a time range. Radio-button handlers keep the rhythm flags,
 * the kind string and the rhythm string `type` in step with the controls, and Update_Forms refills
 * the day combo box and enables the matching fields. On OK, Speichern checks the times against
 * SchichtenZeitVon/SchichtenZeitBis and checks for clashes with the entries in AbweichungArray.
 * RadioButtonsCheck then turns a failed rule into an ApplicationException message, or the control
 * values are written into GewaehlteAbweichnung. Callers fill the shift times and the existing
 * entries before the user presses OK.
 */
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace Betriebskalender.Betriebskalender
{
	public class AbweichungZuordnungDialog : FenvitoBaseDialog
	{
		/// <summary>
		/// These strings are both the switch labels in PruefungSchichtenzeit and the values the
		/// kind handlers store in abweichungstyp, so the three must stay distinct.
		/// </summary>
		const string wenigerArbeit = "weniger Arbeit";
		const string mehrArbeit = "mehr Arbeit";
		const string frei = "frei";

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private FenvitoRadioButton raMal;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private FenvitoLabel label7;
		private FenvitoRadioButton raMonat;
		private FenvitoLabel label8;
		private FenvitoLabel label9;
		private FenvitoRadioButton raJahr;
		private FenvitoLabel label10;
		private FenvitoRadioButton raWoche;
		/// <summary>
		/// The time pickers are read only through their time of day and their text; the designer
		/// gives both the HH:mm format, and that text is stored as Startzeit/Endzeit.
		/// </summary>
		public WinFormsDateTimePicker timeStartzeit;
		public FenvitoDatePicker dataStartdatum;
        /// <summary>
        /// An empty end date (FenvitoValue null) means the recurring entry has no end; the overlap
        /// check treats such an existing entry as running on from its start date.
        /// </summary>
        public FenvitoDatePicker dataEnddatum;
        public WinFormsDateTimePicker timeEndzeit;
		private FenvitoLabel label1;
		private FenvitoComboBox cbWoch_Mon_Jahr;
        private RadioButton raMonTag;
        private RadioButton raArbTag;
        private GroupBox gbArtTag;
	    private GroupBox groupBox2;
        private FenvitoRadioButton raWenigerArbeit;
        private FenvitoRadioButton raMehrArbeit;
        private FenvitoRadioButton raFrei;
        /// <summary>
        /// Hidden by the designer; the text warns that times for a node must be checked by hand,
        /// which matches the skipped shift check when BKnoten is true.
        /// </summary>
        public FenvitoLabel LbWarnung;

	    //defining Objects
        private Abweichung aktAbweichung = null;

	    //defining private Attributes
		private System.Collections.ArrayList abweichungArray = new System.Collections.ArrayList();
	    /// <summary>
	    /// The rhythm in the same string form as Abweichung.Type, e.g. Ein Mal or montags; the
	    /// overlap check compares it with each existing entry's Type.
	    /// </summary>
	    private string type = "";
	    /// <summary>
	    /// Set by Update_Forms; true for weekly, yearly and once, while bMonatlich is true only for
	    /// monthly.
	    /// </summary>
	    private bool bJederAusserMonatlich;
	    /// <summary>
	    /// bArbeitsTag and bMonatsTag mirror the two day-kind radio buttons shown only for a
	    /// monthly rhythm.
	    /// </summary>
	    private bool bArbeitsTag;
	    private bool bMonatsTag;
	    private bool bMonatlich;
	    /// <summary>
	    /// Becomes true once any of the three kind buttons fires its handler; RadioButtonsCheck
	    /// rejects saving while it is false.
	    /// </summary>
	    private bool bAbweichungtyp;
	    /// <summary>
	    /// The last results of the two checks, kept so RadioButtonsCheck can read them without
	    /// rerunning the checks.
	    /// </summary>
	    private bool pruefungSchichtenzeitErgebnis;
	    private bool pruefungAbweichungUeberschneidungErgebnis;
	    private Betriebskalendar aktBetriebskalender;
        /// <summary>
        /// Holds one of the three kind constants, or null before a kind has been chosen.
        /// </summary>
        private string abweichungstyp;
	    /// <summary>
	    /// When true, PruefungSchichtenzeit accepts any time without comparing it with the shift.
	    /// </summary>
	    private bool bknoten = false;

	    /// <summary>
	    /// Starts with today's date and an open end; Update_Forms does not run here, so no rhythm
	    /// flag is set until a rhythm button changes.
	    /// </summary>
	    public AbweichungZuordnungDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		    dataEnddatum.FenvitoValue = null;
		    dataStartdatum.Value = DateTime.Now.Date;
		}// AbweichungZuordnungDialog()

		/// <summary>
		/// Like the default constructor, but it keeps the calendar and runs Update_Forms once, so
		/// the rhythm flags start in a defined state.
		/// </summary>
		public AbweichungZuordnungDialog( Betriebskalendar aktBetriebskalender )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		    dataEnddatum.FenvitoValue = null;
		    dataStartdatum.Value = DateTime.Now.Date;
			this.aktBetriebskalender = aktBetriebskalender;
		    Update_Forms();
		}// AbweichungZuordnungDialog( Betriebskalendar aktBetriebskalender )

		/// <summary>
		/// Runs Update_Forms before MaskenLaden, so the controls start in a neutral layout before
		/// the stored values and the radio buttons that refill the combo box are set.
		/// </summary>
		public AbweichungZuordnungDialog( Abweichung ab )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			aktAbweichung = ab;
			Update_Forms();
			MaskenLaden();
		}// AbweichungZuordnungDialog( Abweichung ab )

        //Getter and Setter for Object Abweichung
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
        }// GewaehlteAbweichnung

	    /// <summary>
	    /// Set this before OK to switch the shift-time check off.
	    /// </summary>
	    public bool BKnoten
	    {
            get
            {
                return bknoten;
            }
            set
            {
                bknoten = value;
            }
	    }

        /// <summary>
        /// Existing entries for the overlap check; the setter replaces the list rather than copying
        /// its items.
        /// </summary>
        public System.Collections.ArrayList AbweichungArray
        {
            get 
            {
                return abweichungArray;
            }
            set
            {
                abweichungArray = value;
            }
        }//AbweichungArray(get, set)

		/// <summary>
		/// Seven shift start times, one per weekday with index 0 for Monday through 6 for Sunday,
		/// each parsed by TimeSpan.Parse when checking; SchichtenZeitBis holds the matching end
		/// times.
		/// </summary>
		private string[] schichtenZeitVon = new string[7];

	    public string[] SchichtenZeitVon
		{
            get
            {
                return schichtenZeitVon;
            }
            set
            {
                schichtenZeitVon = value;
            }
        }//SchichtenZeitVon(get, set)

		private string[] schichtenZeitBis = new string[7];

	    public string[] SchichtenZeitBis
		{
            get
            {
                return schichtenZeitBis;
            }
            set
            {
                schichtenZeitBis = value;
            }
        }// SchichtenZeitBis(get, set)

        //save function for forms
        protected bool Speichern()
		{
			try
			{
				// Runs first to fill pruefungSchichtenzeitErgebnis, which RadioButtonsCheck reads.
				PruefungSchichtenzeit( abweichungstyp );
				// An edited entry stands in AbweichungArray itself, so only a new monthly entry compares its type.
				if (raMonat.Checked && aktAbweichung == null)
				{
					type = GetAbweichungsTyp();
				}
				// Runs after type has been set, because the comparison with existing entries uses
				// the current type string; its result field is read by RadioButtonsCheck.
				pruefungAbweichungUeberschneidung( abweichungstyp );
				// Throws the first failed rule as ApplicationException, which is caught below.
				RadioButtonsCheck();
				//Überprüfung der Abweichung
				if ((bAbweichungtyp && bMonatlich && (bArbeitsTag || bMonatsTag)) ||
						(bAbweichungtyp && bJederAusserMonatlich))
				{
                    // Both checks are rerun here with unchanged inputs, so they give the results
                    // RadioButtonsCheck has just accepted.
                    if (PruefungSchichtenzeit(abweichungstyp) == true
								&& pruefungAbweichungUeberschneidung(abweichungstyp) == false)
					{
						if (aktAbweichung == null)
						{
							// A new entry is created only at this point, so a cancelled or failed
							// dialog leaves GewaehlteAbweichnung null.
							aktAbweichung = new Abweichung( Benutzerverwaltung.User.Current );
						}

						//Datumsvergabe
						aktAbweichung.Startdatum = dataStartdatum.Value;
						// Copies null through for an open-ended range.
						aktAbweichung.Enddatum = dataEnddatum.FenvitoValue;

						//Zeitvergabe
				        aktAbweichung.Startzeit = this.timeStartzeit.Text;
                        aktAbweichung.Endzeit = this.timeEndzeit.Text;
						// Setzen des Abweichungstyps
						aktAbweichung.Type = GetAbweichungsTyp();

						//Wertvergabe von Abweichungsstatus
				        if (this.raFrei.Checked) //Frei
				        {
				            aktAbweichung.AbweichungStatus = AbweichungStatus.Frei;
				        }
				        else if (this.raMehrArbeit.Checked) //Mehr Arbeit
				        {
				            aktAbweichung.AbweichungStatus = AbweichungStatus.MehrArbeit;

				        }
				        else if (this.raWenigerArbeit.Checked) //Weniger Arbeit
				        {
				            aktAbweichung.AbweichungStatus = AbweichungStatus.WenigArbeit;
				        }
					}// if schonangelegt
				}
				return true;
			} // try
			catch (ApplicationException pEx)
			{
				FenvitoEvents.Notification(pEx, "Fehler beim Speichern".Translate());
				return false;
			}// catch
		}// Speichern()

	    /// <summary>
	    /// Copies a stored entry into the controls. Setting the kind radio buttons fires their
	    /// handlers, which also sets abweichungstyp and bAbweichungtyp.
	    /// </summary>
	    private void MaskenLaden()
		{
			if (aktAbweichung != null)
			{
                //Setzten der Vom und Bis Werte im Frame Abweichungszeitraum
				this.dataStartdatum.Value = aktAbweichung.Startdatum;
				this.dataEnddatum.FenvitoValue = aktAbweichung.Enddatum;

				this.timeStartzeit.Text = aktAbweichung.Startzeit;
				this.timeEndzeit.Text = aktAbweichung.Endzeit;
				
				this.raFrei.Checked = (aktAbweichung.AbweichungStatus ==
				                       AbweichungStatus.Frei); //Frei, falls vorhanden
				this.raMehrArbeit.Checked = (aktAbweichung.AbweichungStatus ==
				                             AbweichungStatus.MehrArbeit); //Mehr Arbeit, falls vorhanden
				this.raWenigerArbeit.Checked = (aktAbweichung.AbweichungStatus ==
				                                AbweichungStatus.WenigArbeit); //Weniger Arbeit, falls vorhanden

                // Checking a rhythm button here fires its handler; the weekly and monthly handlers
                // clear the end date and the one-time handler copies the start date into it.
                SetAbweichungsTyp(aktAbweichung.Type);
                // Sets the end date again because the rhythm handlers fired by SetAbweichungsTyp
                // may have overwritten it.
                this.dataEnddatum.FenvitoValue = aktAbweichung.Enddatum;
            }
		}//MaskenLaden()

	    /// <summary>
        /// Abrufen des Abweichungstyps
        /// </summary>
        /// <returns>gibt den Abweichungstyp zurueck</returns>
        private string GetAbweichungsTyp()
        {
            string strType;

            if (raMal.Checked) //am
            {
                strType = "Ein Mal";
                return strType;
            }// if raMal

		    if (this.raWoche.Checked) //jede
            {
                strType = cbWoch_Mon_Jahr.Text.ToLower() + "s";
                return strType;
            }
		    if (this.raJahr.Checked) //jedes
		    {
		        // Takes day and month from the entry's own start date, not from the picker.
		        strType = "Jährlich, " + aktAbweichung.Startdatum.ToString("dd.MM") + ".";
                return strType ;
		    }// if jahrlich
		    // raArbTag and raMonTag are only checked for a monthly rhythm, because Update_Forms
		    // clears both whenever monthly is selected.
		    if (raArbTag.Checked)
            {
                strType = "Monatlich, " + cbWoch_Mon_Jahr.Text + ". (a)";
                return strType;
            }// if raArbTag
		    if (raMonTag.Checked)
		    {
		        strType = "Monatlich, " + cbWoch_Mon_Jahr.Text + ". (m)";
		        return strType;
		    }// if raMonTag
		    // A monthly rhythm with no day kind chosen also ends here and yields Ein Mal.
		    strType = "Ein Mal";
		    return strType;
		}// GetAbweichungsTyp()

	    /// <summary>
	    /// Setzen des Abweichungstyps in der Maske.
	    /// </summary>
	    /// <param name="type"></param>
	    private void SetAbweichungsTyp(string type)
        {
            // An empty type counts as one-time and is stored in the type field as well.
            if (type == "")
            {
                this.type = "Ein Mal";
                type = this.type;
            }

            if (type == "Ein Mal")
            {
                this.raMal.Checked = true;
                return;
            }

            // Weekly strings are the lowercased day name plus s, so montags becomes raWoche with
            // combo text montag.
            if (type.Substring(type.Length - 1, 1) == "s")
            {
                this.raWoche.Checked = true;
                this.cbWoch_Mon_Jahr.Text = type.Substring(0, type.Length - 1);
            }

            // The yearly date is not parsed back; GetAbweichungsTyp rebuilds it from Startdatum.
            if (type.Length >= 10 && type.Substring(0, 10) == "Jährlich, ")
            {
                this.raJahr.Checked = true;
            }

            // Characters 11 and 12 hold the two-digit day: "Monatlich, 05. (a)" gives 05, which
            // matches the zero-padded items Update_Forms creates.
            if (type.Length >= 11 && type.Substring(0, 11) == "Monatlich, " && type.Substring(type.Length - 3, 3) == "(a)")
            {
                // raMonat is checked first because its Update_Forms run clears raArbTag and
                // raMonTag.
                this.raMonat.Checked = true;
                this.raArbTag.Checked = true;
                this.cbWoch_Mon_Jahr.Text = type.Substring(11, 2);
            }

            if (type.Length >= 10 && type.Substring(0, 11) == "Monatlich, " && type.Substring(type.Length - 3, 3) == "(m)")
            {
                this.raMonat.Checked = true;
                this.raMonTag.Checked = true;
                this.cbWoch_Mon_Jahr.Text = type.Substring(11, 2);
            }
        }//SetAbweichungsTyp(...)

	    /// <summary>
		/// Prüfung der RadioButton Einstellungen
		/// </summary>
		private void RadioButtonsCheck()
		{
			//Weniger Arbeit, Mehr Arbeit Test
            if ((!pruefungSchichtenzeitErgebnis &&
					((this.raFrei.Checked) &&
                    (bJederAusserMonatlich || bMonatlich))) ||
                    (!pruefungSchichtenzeitErgebnis &&
					((this.raWenigerArbeit.Checked) &&
                    (bJederAusserMonatlich || bMonatlich))))
            {
                // frei and weniger Arbeit must lie within the shift.
                throw new ApplicationException( "Start- und Endzeit können nur im Zeitrahmen des Schichtmodells liegen.".Translate() );
            }// if group3

            // mehr Arbeit must lie outside the shift, so the failed check has the opposite meaning
            // here.
            if (!pruefungSchichtenzeitErgebnis &&
					((this.raMehrArbeit.Checked) &&
                    (bJederAusserMonatlich || bMonatlich)))
            {
                throw new ApplicationException( "Start- und Endzeit können nur außerhalb des Zeitrahmens des Schichtmodells liegen.".Translate() );
            }

            // Any chosen kind combined with a found clash rejects the entry.
            if ((pruefungAbweichungUeberschneidungErgebnis &&
					(this.raWenigerArbeit.Checked) ||
                    (pruefungAbweichungUeberschneidungErgebnis &&
					(this.raMehrArbeit.Checked) ||
					pruefungAbweichungUeberschneidungErgebnis &&
					(this.raFrei.Checked))) &&
					(bJederAusserMonatlich || bMonatlich))
            {
                throw new ApplicationException( "Abweichung für diesen Zeitraum wurde schon angelegt!".Translate() );
            }

            // For a monthly rhythm, one of Arbeitstag or Monatstag must be chosen.
            if ( bAbweichungtyp && bMonatlich && !bMonatsTag && !bArbeitsTag )
            {
                throw new ApplicationException( "Wählen Sie bitte eine Art vom Tag aus!".Translate() );
            }

            // Both rhythm flags stay false only while Update_Forms has not run yet, as after the
            // default constructor.
            if ( bAbweichungtyp && !bMonatlich && !bJederAusserMonatlich )
            {
                throw new ApplicationException( "Wählen Sie bitte einen Wiederholungsrhythmus aus!".Translate() );
            }

            if ( !bAbweichungtyp )
            {
                throw new ApplicationException( "Wählen Sie bitte einen Abweichungstyp aus!".Translate() );
            }
    	}// RadioButtonsCheck

        /// <summary>
        /// Adapts the controls to the checked rhythm button and sets bMonatlich and
        /// bJederAusserMonatlich; every branch sets exactly one of the two to true.
        /// </summary>
        private void Update_Forms()
        {
            if (this.raWoche.Checked)
            {
                this.cbWoch_Mon_Jahr.Items.Clear();

				// WochenTag objects are stored as items, because PruefungSchichtenzeit casts
				// SelectedItem back to WochenTag to get its ID.
				this.cbWoch_Mon_Jahr.Items.Add(WochenTag.Montag);
				this.cbWoch_Mon_Jahr.Items.Add(WochenTag.Dienstag);
				this.cbWoch_Mon_Jahr.Items.Add(WochenTag.Mittwoch);
				this.cbWoch_Mon_Jahr.Items.Add(WochenTag.Donnerstag);
				this.cbWoch_Mon_Jahr.Items.Add(WochenTag.Freitag);
				this.cbWoch_Mon_Jahr.Items.Add(WochenTag.Samstag);
				this.cbWoch_Mon_Jahr.Items.Add(WochenTag.Sonntag);

                this.cbWoch_Mon_Jahr.SelectedIndex = 0;

                cbWoch_Mon_Jahr.Enabled = true;
				label1.Enabled = true;
				cbWoch_Mon_Jahr.Visible = true;
				label1.Text = "Wählen Sie bitte einen Wochentag aus".Translate();
				label1.Visible = true;

				dataEnddatum.Enabled = true;
                label8.Enabled = true;
				dataStartdatum.Enabled = true;
				label7.Enabled = true;
                gbArtTag.Visible = false;

                bMonatlich = false;
                bJederAusserMonatlich = true;
            }
            else if (this.raMonat.Checked)
			{
                cbWoch_Mon_Jahr.Items.Clear();

                // Days 1 to 31 are padded to two digits, e.g. 5 becomes 05, so they fit the fixed
                // two-character slice in SetAbweichungsTyp.
                for (int i = 1; i <= 31; i++ )
                {
                    if (i < 10)
                        cbWoch_Mon_Jahr.Items.Add("0" + i.ToString());
                    else
                        cbWoch_Mon_Jahr.Items.Add(i.ToString());
                }
                cbWoch_Mon_Jahr.SelectedIndex = 0;
                // Gives a day-plus-s string such as 01s; for a new monthly entry Speichern
                // replaces it with the Monatlich form before the overlap check.
                type = cbWoch_Mon_Jahr.Text.ToLower() + "s";

                // Resets the day kind so that a monthly choice always asks for it again.
                raArbTag.Checked = false;
                raMonTag.Checked = false;

                cbWoch_Mon_Jahr.Enabled = true;
				label1.Enabled = true;
				cbWoch_Mon_Jahr.Visible = true;
                label1.Text = "Wählen Sie bitte einen Tag aus".Translate();
				label1.Visible = true;

				dataEnddatum.Enabled = true;
                label8.Enabled = true;
				dataStartdatum.Enabled = true;
                label7.Enabled = true;
                gbArtTag.Visible = true;

                bMonatlich = true;
                bJederAusserMonatlich = false;
            }
            else if (this.raJahr.Checked)
			{
				cbWoch_Mon_Jahr.Visible = false;
				label1.Visible = false;

				dataEnddatum.Enabled = true;
				dataStartdatum.Enabled = true;
                label7.Enabled = true;
                label8.Enabled = true;
                gbArtTag.Visible = false;

                bMonatlich = false;
                bJederAusserMonatlich = true;
            }
            else
            {
				// Once, or no rhythm checked: the end date is disabled because the one-time
				// handlers keep it equal to the start date.
				cbWoch_Mon_Jahr.Visible = false;
				label1.Visible = false;

				dataEnddatum.Enabled = false;
                label8.Enabled = false;
                dataStartdatum.Enabled = true;
                label7.Enabled = true;
                gbArtTag.Visible = false;

                bMonatlich = false;
                bJederAusserMonatlich = true;
            }
		}// void Update_Forms()

        /// <summary>
        /// true enables both buttons and false disables them, leaving frei as the only selectable
        /// kind.
        /// </summary>
        public void RaWenigerArbeitAndRaMehrArbeitDisable(bool setbool)
        {
            raMehrArbeit.Enabled = setbool;
            raWenigerArbeit.Enabled = setbool;
        }

        /// <summary>
        /// Checks the entered time range against the shift of the relevant weekday and stores the
        /// result for RadioButtonsCheck. Times are minutes after midnight; a shift with start
        /// greater than end runs past midnight.
        /// </summary>
        private bool PruefungSchichtenzeit(string abweichungtyp)
		{
			if (bknoten)
			{
				pruefungSchichtenzeitErgebnis = true;
				return true;
			}

			int wochenTag;

			if (!raWoche.Checked)
			{
				DateTime datum = this.dataStartdatum.Value;
				// DayOfWeek counts from Sunday as 0, so it is shifted to a Monday-first index:
				// Monday 1 becomes 0 and Sunday 0 becomes -1, then 6.
				wochenTag = (int)datum.DayOfWeek;
				wochenTag--;
				if (wochenTag < 0)
				{
					wochenTag = 6;
				}
			}// if !raWoche
			else
			{
				// WochenTag IDs count from 1, so ID minus one gives the same Monday-first index.
				WochenTag wochentag = (WochenTag)cbWoch_Mon_Jahr.SelectedItem;
				wochenTag = wochentag.ID;
				wochenTag--;
			}// else if raWoche

			TimeSpan wert0, wert1;

			TimeSpan zeitVon = this.timeStartzeit.Value.TimeOfDay;
			int von;
			von = (int)zeitVon.TotalMinutes;

			TimeSpan zeitBis = this.timeEndzeit.Value.TimeOfDay;
			int bis;
			bis = (int)zeitBis.TotalMinutes;

			wert0 = TimeSpan.Parse(schichtenZeitVon[wochenTag]);
			int von0 = (int)wert0.TotalMinutes;
			wert1 = TimeSpan.Parse(schichtenZeitBis[wochenTag]);
			int bis0 = (int)wert1.TotalMinutes;

		    // Midnight becomes 1440 so that it counts as the end of the day: 22:00 to 00:00 gives
		    // 1320 to 1440, a normal forward range.
		    if (von == 0)
                von = 1440;

		    if (bis == 0)
                bis = 1440;

		    if (von0 == 0)
                von0 = 1440;

		    if (bis0 == 0)
                bis0 = 1440;


            switch (abweichungtyp)
			{// switch
              // Less work must lie within the shift. With a shift of 06:00 to 14:00 (360 to 840),
              // 08:00 to 10:00 (480 to 600) passes. With a night shift of 22:00 to 06:00 (1320 to
              // 360), 23:00 to 01:00 (1380 to 60) passes through the last clause.
              case wenigerArbeit:
                    if (((von0 <= bis0) && (von < bis) && (von >= von0) && (bis <= bis0)) ||
                         ((von0 >= bis0) && (von < bis) && (
                             (von >= von0 && bis >= von0) ||
                             (von <= bis0 && bis <= bis0))) ||
                         ((bis0 <= von0) && (von > bis) && (von >= von0) && (bis <= bis0)))
                    {
                        pruefungSchichtenzeitErgebnis = true;
                        return true;
                    }
                    else
                    {
                        pruefungSchichtenzeitErgebnis = false;
                        return false;
                    }
                    break;
					// Extra work must lie wholly outside the shift: with a shift of 360 to 840,
					// 15:00 to 18:00 (900 to 1080) passes because both ends are at or after 840,
					// while 13:00 to 15:00 fails.
					case mehrArbeit:
						if (((von0 < bis0) && (von < bis) &&
								((von <= von0 && bis <= von0) ||
								(von >= bis0 && bis >= bis0))) ||
								((von0 < bis0) && (von > bis) && (von >= bis0) && (bis <= von0)) ||
								((von0 > bis0) && (von < bis) &&
								(von >= bis0) && (bis >= bis0) && (von <= von0) && (bis <= von0)))
						{
							pruefungSchichtenzeitErgebnis = true;
							return true;
						}
						else
						{
							pruefungSchichtenzeitErgebnis = false;
							return false;
						}

						break;
				    // For a day shift, the free time must fit inside the shift. For a night shift
				    // (von0 >= bis0), it must start no later than the shift start and end no
				    // earlier than the shift end.
				    case frei:
                        if (((von0 <= bis0) &&
                             (von >= von0) &&
                             (bis <= bis0)) ||
                             ((von0 >= bis0) &&
                             (von <= von0) &&
                             (bis >= bis0)))
                        {
                            pruefungSchichtenzeitErgebnis = true;
                            return true;
                        }
                        else
                        {
                            pruefungSchichtenzeitErgebnis = false;
                            return false;
                        }
                        break;
				} // switch
            // Reached only when abweichungstyp matches none of the cases, e.g. null before a kind
            // was chosen; this counts as a failed check.
            pruefungSchichtenzeitErgebnis = false;
            return false;
        }//PruefungSchichtenzeit(...)

        /// <summary>
        /// Scans every existing entry and returns true if any clashes with the entered one, keeping
        /// the result for RadioButtonsCheck. The time overlap uses the same minute scale, with
        /// midnight taken as 1440.
        /// </summary>
        private bool pruefungAbweichungUeberschneidung(string abweichungtyp)
        {
            TimeSpan zeitVon = this.timeStartzeit.Value.TimeOfDay;
            int von;
            von = (int)zeitVon.TotalMinutes;

            TimeSpan zeitBis = this.timeEndzeit.Value.TimeOfDay;
            int bis;
            bis = (int)zeitBis.TotalMinutes;

            int von0; 
            int bis0;
            TimeSpan wert0, wert1;

            if (von == 0)
                von = 1440;

            if (bis == 0)
                bis = 1440;

            // Reset once before the loop; a matching entry sets it to true and later entries never
            // set it back.
            pruefungAbweichungUeberschneidungErgebnis = false;
            foreach (Abweichung ab in abweichungArray)
            {
                wert0 = TimeSpan.Parse(ab.Startzeit);
                von0 = (int)wert0.TotalMinutes;
                wert1 = TimeSpan.Parse(ab.Endzeit);
                bis0 = (int)wert1.TotalMinutes;

                if (von0 == 0)
                    von0 = 1440;

                if (bis0 == 0)
                    bis0 = 1440;

                // A one-time free day clashes with a one-time free or weniger Arbeit entry on
                // exactly the same start and end date, whatever the times.
                if (abweichungtyp == frei &&
                    this.type == "Ein Mal" &&
                    (ab.AbweichungStatus == AbweichungStatus.Frei || ab.AbweichungStatus == AbweichungStatus.WenigArbeit) &&
                    (ab.Type == "Ein Mal" &&
                    ab.Startdatum == dataStartdatum.Value &&
                    ab.Enddatum.Date == dataEnddatum.Value))
                {
                    pruefungAbweichungUeberschneidungErgebnis = true;
                }
                else if (abweichungtyp == frei && this.type != "Ein Mal" && ab.Type != "Ein Mal" &&
                         type == ab.Type)
                {
                    if (ab.AbweichungStatus == AbweichungStatus.Frei || ab.AbweichungStatus == AbweichungStatus.WenigArbeit)
                    {
                        if (((ab.Enddatum == null && dataStartdatum.Value >= ab.Startdatum) ||
                           ((ab.Enddatum != null && dataStartdatum.Value >= ab.Startdatum) &&
                             (dataStartdatum.Value <= ab.Enddatum.Date) ||//mitte
                           ((ab.Enddatum != null && dataEnddatum.FenvitoValue != null) && (dataEnddatum.FenvitoValue.Date >= ab.Startdatum.Date) &&
                             (dataEnddatum.FenvitoValue.Date <= ab.Enddatum.Date)))))

                        {
                            pruefungAbweichungUeberschneidungErgebnis = true;
                        }
                    }
                }
                else if (abweichungtyp != frei &&
                    this.type == "Ein Mal" &&
                    ab.Type == "Ein Mal" &&
                    (ab.Startdatum == dataStartdatum.Value &&
                    ab.Enddatum.Date == dataEnddatum.Value) &&
                    (((von0 < bis0) && (von < bis) &&
                    (((von >= von0) && (bis <= bis0)) ||
                    ((von < von0) && (bis > von0)) ||
                    ((von < bis0) && (bis > bis0)))) ||
                    ((von0 > bis0) &&
                    ((von >= von0) || (bis <= bis0) ||
                    ((von < von0) && (bis > von0)) ||
                    ((von < bis0) && (bis > bis0))))))

                {
                    pruefungAbweichungUeberschneidungErgebnis = true;
                }
                else	if (abweichungtyp != frei && type != "Ein Mal" && ab.Type != "Ein Mal" &&
                         type == ab.Type)
                {
                    if (((ab.Enddatum == null && dataStartdatum.Value >= ab.Startdatum) ||
                       ((ab.Enddatum != null && dataStartdatum.Value >= ab.Startdatum) &&
                         (dataStartdatum.Value <= ab.Enddatum.Date)) ||//mitte
                       ((ab.Enddatum != null && dataEnddatum.FenvitoValue != null) && (dataEnddatum.FenvitoValue.Date >= ab.Startdatum.Date) &&
                         (dataEnddatum.FenvitoValue.Date <= ab.Enddatum.Date)))
                       && (((von0 < bis0) && (von < bis) &&
                         (((von >= von0) && (bis <= bis0)) ||
                         ((von < von0) && (bis > von0)) ||
                         ((von < bis0) && (bis > bis0)))) ||
                         ((von0 > bis0) &&
                         ((von >= von0) || (bis <= bis0) ||
                         ((von < von0) && (bis > von0)) ||
                         ((von < bis0) && (bis > bis0))))))
                    {
                        pruefungAbweichungUeberschneidungErgebnis = true;
                    }
                }
            } // foreach
            return pruefungAbweichungUeberschneidungErgebnis;
        }//pruefungAbweichungUeberschneidung(...)

		/// <summary>
		/// DialogResult OK closes the modal dialog; on a failed save it is left unset so the user
		/// can correct the input.
		/// </summary>
		private void buOK_Click(object sender, EventArgs e)
		{
			if (Speichern())
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Runs when raFrei is checked and when it is unchecked, and stores frei in both cases.
		/// </summary>
		private void raFrei_CheckedChanged(object sender, EventArgs e)
		{
            bAbweichungtyp = true;
			abweichungstyp = frei;
		}// private void raFrei_CheckedChanged(object sender, EventArgs e)

		/// <summary>
		/// Also wired to raWenigerArbeit, so it reads which of the two buttons is now checked
		/// instead of relying on the sender.
		/// </summary>
		private void raMehrArbeit_CheckedChanged(object sender, EventArgs e)
		{
            bAbweichungtyp = true;
			if (raMehrArbeit.Checked)
			{
				abweichungstyp = mehrArbeit;
			}// if raMehrArbeit
			else
				if (raWenigerArbeit.Checked)
					abweichungstyp = wenigerArbeit;
		}// private void raMehrArbeit_CheckedChanged(object sender, EventArgs e)


		private void raMal_CheckedChanged(object sender, EventArgs e)
		{
            // A one-time deviation lasts a single date, so the end date is copied from the start
            // date; leaving it clears type and the end date again.
            if (raMal.Checked)
            {
                type = "Ein Mal";
                dataEnddatum.FenvitoValue = dataStartdatum.FenvitoValue;
            }
            else
            {
                type = "";
                dataEnddatum.FenvitoValue = null;
            }
            Update_Forms();
		}// private void raMal_CheckedChanged(object sender, EventArgs e)

        /// <summary>
        /// A new weekly rhythm starts without an end date.
        /// </summary>
        private void raWoche_CheckedChanged(object sender, EventArgs e)
		{
            dataEnddatum.FenvitoValue = null;
			Update_Forms();
		}// private void raWoche_CheckedChanged(object sender, EventArgs e)

        private void raMonat_CheckedChanged(object sender, EventArgs e)
		{
            dataEnddatum.FenvitoValue = null;
			Update_Forms();
		}// private void raMonat_CheckedChanged(object sender, EventArgs e)

        private void raJahr_CheckedChanged(object sender, EventArgs e)
		{
			Update_Forms();
		}// private void raJahr_CheckedChanged(object sender, EventArgs e)

        /// <summary>
        /// Runs on checking and unchecking, so the flag follows the button state;
        /// raMonTag_CheckedChanged below does the same for bMonatsTag.
        /// </summary>
        private void raArbTag_CheckedChanged(object sender, EventArgs e)
        {
            bArbeitsTag = raArbTag.Checked;
        }// private void raArbTag_CheckedChanged(object sender, EventArgs e)

        private void raMonTag_CheckedChanged(object sender, EventArgs e)
        {
            bMonatsTag = raMonTag.Checked;
        }// private void raMonTag_CheckedChanged(object sender, EventArgs e)

        /// <summary>
        /// Keeps type in the weekly form, e.g. Montag gives montags, whenever the combo content
        /// changes.
        /// </summary>
        private void cbWoch_Mon_Jahr_ContentChanged(object sender, EventArgs e)
        {
            type = cbWoch_Mon_Jahr.Text.ToLower() + "s";
        }// private void cbWoch_Mon_Jahr_ContentChanged(object sender, EventArgs e)

        /// <summary>
        /// Keeps the end date equal to the start date for a one-time entry; any exception from the
        /// copy is ignored.
        /// </summary>
        private void dataStartdatum_ContentChanged(object sender, EventArgs e)
        {
            try
            {
                if (raMal.Checked)
                {
                    dataEnddatum.Value = dataStartdatum.Value;
                }
            }catch{}
        }// private void dataStartdatum_ContentChanged(object sender, EventArgs e)

		#region Vom Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.cbWoch_Mon_Jahr.Protected = false;
            this.cbWoch_Mon_Jahr.Size = new System.Drawing.Size(120, 23);
            this.cbWoch_Mon_Jahr.TabIndex = 0;
            this.cbWoch_Mon_Jahr.Visible = false;
            this.cbWoch_Mon_Jahr.ContentChanged += new System.EventHandler(this.cbWoch_Mon_Jahr_ContentChanged);
            // 
            // raMal
            // 
            this.raMal.Location = new System.Drawing.Point(8, 16);
            this.raMal.Name = "raMal";
            this.raMal.Protected = false;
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
            // 
            // dataStartdatum
            // 
            this.dataStartdatum.AllowEmpty = true;
            this.dataStartdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dataStartdatum.LeftAllign = false;
            this.dataStartdatum.Location = new System.Drawing.Point(344, 16);
            this.dataStartdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dataStartdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dataStartdatum.Name = "dataStartdatum";
            this.dataStartdatum.Protected = false;
            this.dataStartdatum.Size = new System.Drawing.Size(86, 20);
            this.dataStartdatum.TabIndex = 5;
            this.dataStartdatum.TopAllign = false;
            this.dataStartdatum.ContentChanged += new System.EventHandler(this.dataStartdatum_ContentChanged);
            // 
            // raMonat
            // 
            this.raMonat.Location = new System.Drawing.Point(8, 80);
            this.raMonat.Name = "raMonat";
            this.raMonat.Protected = false;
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
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(264, 80);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(72, 23);
            this.label9.TabIndex = 0;
            this.label9.Text = "Startzeit:";
            // 
            // raJahr
            // 
            this.raJahr.Location = new System.Drawing.Point(8, 112);
            this.raJahr.Name = "raJahr";
            this.raJahr.Protected = false;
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
            // 
            // raWoche
            // 
            this.raWoche.Location = new System.Drawing.Point(8, 48);
            this.raWoche.Name = "raWoche";
            this.raWoche.Protected = false;
            this.raWoche.Size = new System.Drawing.Size(96, 24);
            this.raWoche.TabIndex = 2;
            this.raWoche.Text = "Wöchentlich";
            this.raWoche.CheckedChanged += new System.EventHandler(this.raWoche_CheckedChanged);
            // 
            // dataEnddatum
            // 
            this.dataEnddatum.AllowEmpty = true;
            this.dataEnddatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dataEnddatum.LeftAllign = false;
            this.dataEnddatum.Location = new System.Drawing.Point(344, 48);
            this.dataEnddatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dataEnddatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dataEnddatum.Name = "dataEnddatum";
            this.dataEnddatum.Protected = false;
            this.dataEnddatum.Size = new System.Drawing.Size(86, 20);
            this.dataEnddatum.TabIndex = 6;
            this.dataEnddatum.TopAllign = false;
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
            this.buOK.TabIndex = 9;
            this.buOK.Text = "OK";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(516, 168);
            this.buAbbrechen.Name = "buAbbrechen";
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
            this.raWenigerArbeit.Protected = false;
            this.raWenigerArbeit.TabIndex = 16;
            this.raWenigerArbeit.Text = "weniger Arbeit";
            this.raWenigerArbeit.CheckedChanged += new System.EventHandler(this.raMehrArbeit_CheckedChanged);
            // 
            // raMehrArbeit
            // 
            this.raMehrArbeit.Location = new System.Drawing.Point(8, 48);
            this.raMehrArbeit.Name = "raMehrArbeit";
            this.raMehrArbeit.Protected = false;
            this.raMehrArbeit.Size = new System.Drawing.Size(96, 24);
            this.raMehrArbeit.TabIndex = 15;
            this.raMehrArbeit.Text = "mehr Arbeit";
            this.raMehrArbeit.CheckedChanged += new System.EventHandler(this.raMehrArbeit_CheckedChanged);
            // 
            // raFrei
            // 
            this.raFrei.Location = new System.Drawing.Point(8, 16);
            this.raFrei.Name = "raFrei";
            this.raFrei.Protected = false;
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
	}// class AbweichungZuordnungDialog
}// namespace Betriebskalender.Betriebskalender
