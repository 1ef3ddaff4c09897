/*
 * Edits one calendar deviation in a modal dialog: its status (free, more work, less work), its
 * repetition (one-time, weekly, monthly by working day or calendar day, yearly), its validity
 * dates and its start and end times. The constructors preset the date fields and, for an existing
 * entry, load it through MaskenLaden, which maps the stored type string back onto the radio
 * buttons. Radio handlers keep the flag fields, the type string and the visible inputs in step
 * through Update_Forms. On OK, Speichern checks the times against the weekday's shift times and
 * against the entries in AbweichungArray, then writes the inputs into GewaehlteAbweichnung,
 * creating it if none was given.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Betriebskalender.Kalender
{
  /// <summary>
  /// Zusammenfassung für AbweichungZuordnungDialog.
  /// </summary>
  public class AbweichungZuordnungDialog : ZephirBaseDialog
  {
    /// <summary>
    /// The entry being edited. It is null for a new entry until Speichern creates it, and it is
    /// read back through GewaehlteAbweichnung.
    /// </summary>
    private Abweichung aktAbweichung;
    private Betriebskalendar aktBetriebskalender;
    /// <summary>
    /// Other deviations that the inputs are compared with in pruefungAbweichungUeberschneidung. The
    /// caller fills it through AbweichungArray.
    /// </summary>
    private ArrayList abweichungArray = new ArrayList();
    /// <summary>
    /// Shift end times as parseable time text, one per weekday. When the day comes from a date,
    /// index 0 is Monday (see PruefungSchichtenzeit). All entries start as null.
    /// </summary>
    private string[] schichtenZeitBis = new string[7];
    private string[] schichtenZeitVon = new string[7];
    /// <summary>
    /// Set to true once any status radio fires its handler, and never reset.
    /// </summary>
    private bool bAbweichungtyp;
    private bool bArbeitsTag;
    /// <summary>
    /// True for the one-time, weekly and yearly rhythms and false for monthly; Update_Forms sets
    /// it. RadioButtonsCheck reports shift or clash errors only while it is true.
    /// </summary>
    private bool bJederAusserMonatlich;
    private bool bknoten;
    private bool bMonatlich;
    private bool bMonatsTag;
    /// <summary>
    /// Results of the last check runs. They are stored so that RadioButtonsCheck and the error
    /// message in Speichern can read them after the checks return.
    /// </summary>
    private bool pruefungAbweichungUeberschneidungErgebnis;
    private bool pruefungSchichtenzeitErgebnis;
    /// <summary>
    /// Translated label of the chosen status, compared with frei, mehrArbeit and wenigerArbeit. It
    /// stays null until a status radio changes.
    /// </summary>
    private string abweichungstyp;
    /// <summary>
    /// Translated once at construction, so comparisons with abweichungstyp match the text that the
    /// radio handlers store.
    /// </summary>
    private string frei = Sprachtools.Translate("frei");
    private string mehrArbeit = Sprachtools.Translate("mehr Arbeit");
    /// <summary>
    /// Rhythm text used to match entries of the same repetition. It holds Abweichung.EINMAL for
    /// one-time, "" after leaving one-time, and the combo text lowercased plus "s" after a combo
    /// change.
    /// </summary>
    private string type = "";
    private string wenigerArbeit = Sprachtools.Translate("weniger Arbeit");
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Button buOK;
    private System.Windows.Forms.Button buAbbrechen;
    private ZephirRadioButton raMal;
    private ZephirLabel label7;
    private ZephirRadioButton raMonat;
    private ZephirLabel label8;
    private ZephirLabel label9;
    private ZephirRadioButton raJahr;
    private ZephirLabel label10;
    private ZephirRadioButton raWoche;
    public WinFormsDateTimePicker timeStartzeit;
    public ZephirDatePicker dataStartdatum;
    public ZephirDatePicker dataEnddatum;
    public WinFormsDateTimePicker timeEndzeit;
    private ZephirLabel label1;
    private ZephirComboBox cbWoch_Mon_Jahr;
    private RadioButton raMonTag;
    private GroupBox gbArtTag;
    private GroupBox groupBox2;
    private ZephirRadioButton raWenigerArbeit;
    private ZephirRadioButton raMehrArbeit;
    private ZephirRadioButton raFrei;
    public ZephirLabel LbWarnung;
    private RadioButton raArbTag;

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="AbweichungZuordnungDialog"/>-Klasse.
    /// </summary>
    public AbweichungZuordnungDialog()
    {
      //
      // Erforderlich für die Windows Form-Designerunterstützung
      //
      InitializeComponent();
      // Without a current user only the layout is built: no dates are preset and no entry is
      // loaded.
      if (User.Current == null) return;
      this.dataEnddatum.ZephirValue = null;
      this.dataStartdatum.ZephirValue = DateTime.Now.Date;
    }

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="AbweichungZuordnungDialog"/>-Klasse.
    /// </summary>
    /// <param name="AktBetriebskalender">Der aktuelle Betriebskalender.</param>
    public AbweichungZuordnungDialog(Betriebskalendar AktBetriebskalender)
    {
      //
      // Erforderlich für die Windows Form-Designerunterstützung
      //
      InitializeComponent();
      if (User.Current == null) return;
      this.dataEnddatum.ZephirValue = null;
      this.dataStartdatum.ZephirValue = DateTime.Now.Date;
      this.aktBetriebskalender = AktBetriebskalender;
      // With no rhythm radio checked, Update_Forms takes its last branch. The flags therefore
      // start as for a one-time entry, and the end date picker is disabled.
      this.Update_Forms();
    }

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="AbweichungZuordnungDialog"/>-Klasse.
    /// </summary>
    /// <param name="AB">Die zu bearbeitende Abweichung.</param>
    public AbweichungZuordnungDialog(Abweichung AB)
    {
      //
      // Erforderlich für die Windows Form-Designerunterstützung
      //
      InitializeComponent();
      if (User.Current == null) return;
      this.aktAbweichung = AB;
      this.Update_Forms();
      // Update_Forms runs first for the default layout. MaskenLaden then checks the stored rhythm
      // radio, whose handler calls Update_Forms again for that rhythm.
      this.MaskenLaden();
    }

    public ArrayList AbweichungArray
    {
      get
      {
        return abweichungArray;
      }
      set
      {
        abweichungArray = value;
      }
    }

    public Abweichung GewaehlteAbweichnung
    {
      get
      {
        return aktAbweichung;
      }
      set
      {
        aktAbweichung = value;
      }
    }

    /// <summary>
    /// When true, PruefungSchichtenzeit passes without reading the shift arrays.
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
    /// Unless BKnoten is true, this must hold a parseable time at each index that
    /// PruefungSchichtenzeit reads. TimeSpan.Parse throws on null or bad text, and that exception
    /// is not an ApplicationException, so Speichern does not catch it.
    /// </summary>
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
    }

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
    }

    /// <summary>
    /// Builds the stored rhythm string from the radios and the combo text. With combo "05" and
    /// Arbeitstag it gives MONATLICH + "05. (a)"; weekly with combo "x" gives "xs". Yearly appends
    /// Startdatum as "dd.MM" plus "." and so needs aktAbweichung set, which Speichern does before
    /// calling it. With no rhythm checked it falls back to EINMAL.
    /// </summary>
    private string GetAbweichungsTyp()
    {
      if (raMal.Checked)
        return Abweichung.EINMAL;
      else if (raWoche.Checked)
        return cbWoch_Mon_Jahr.Text.ToLower().ToString() + "s";
      else if (raJahr.Checked)
        return Abweichung.JÄHRLICH + aktAbweichung.Startdatum.ToString("dd.MM") + ".";
      else if (raArbTag.Checked)
        return Abweichung.MONATLICH + cbWoch_Mon_Jahr.Text.ToString() + ". (a)";
      else if (raMonTag.Checked)
        return Abweichung.MONATLICH + cbWoch_Mon_Jahr.Text.ToString() + ". (m)";
      return Abweichung.EINMAL;
    }

    /// <summary>
    /// Copies the entry into the controls. If the status matches none of the three values, all
    /// status radios stay unchecked.
    /// </summary>
    private void MaskenLaden()
    {
      if (aktAbweichung != null)
      {
        dataStartdatum.ZephirValue = aktAbweichung.Startdatum;
        dataEnddatum.ZephirValue = aktAbweichung.Enddatum;
        timeStartzeit.Text = aktAbweichung.Startzeit;
        timeEndzeit.Text = aktAbweichung.Endzeit;
        raFrei.Checked = aktAbweichung.AbweichungStatus == AbweichungStatus.Frei;
        raMehrArbeit.Checked = aktAbweichung.AbweichungStatus == AbweichungStatus.MehrArbeit;
        raWenigerArbeit.Checked = aktAbweichung.AbweichungStatus == AbweichungStatus.WenigArbeit;
        SetAbweichungsTyp(aktAbweichung.Type);
        // SetAbweichungsTyp checks a rhythm radio whose handler clears the end date (weekly,
        // monthly) or copies the start date into it (one-time), so the stored end date is written
        // again afterwards.
        dataEnddatum.ZephirValue = aktAbweichung.Enddatum;
      }
    }

    /// <summary>
    /// Returns true when the inputs clash with any entry in abweichungArray and stores the result
    /// in pruefungAbweichungUeberschneidungErgebnis. Times are compared as minutes since midnight.
    /// A clash needs the same rhythm string in this.type and the other entry's Type, so entries of
    /// different rhythms never clash. While no start date is set, every entry is skipped and the
    /// result is false.
    /// </summary>
    private bool pruefungAbweichungUeberschneidung(string Abweichungtyp)
    {
      int aktAbweichungsstartzeit, aktAbweichungsendzeit, anderAbweichungsstartzeit, anderAbweichungsEndzeit;
      aktAbweichungsstartzeit = (int)timeStartzeit.Value.TimeOfDay.TotalMinutes;
      aktAbweichungsendzeit = (int)timeEndzeit.Value.TimeOfDay.TotalMinutes;
      // Midnight (0) counts as 1440, so an interval ending at 00:00 runs to the end of the day:
      // 22:00 to 00:00 becomes 1320 to 1440 instead of a reversed 1320 to 0.
      if (aktAbweichungsstartzeit == 0)
      {
        aktAbweichungsstartzeit = 1440;
      }

      if (aktAbweichungsendzeit == 0)
      {
        aktAbweichungsendzeit = 1440;
      }

      pruefungAbweichungUeberschneidungErgebnis = false;
      foreach (Abweichung anderAbweichung in this.abweichungArray)
      {
        anderAbweichungsstartzeit = (int)TimeSpan.Parse(anderAbweichung.Startzeit).TotalMinutes;
        anderAbweichungsEndzeit = (int)TimeSpan.Parse(anderAbweichung.Endzeit).TotalMinutes;
        if (anderAbweichungsstartzeit == 0)
        {
          anderAbweichungsstartzeit = 1440;
        }

        if (anderAbweichungsEndzeit == 0)
        {
          anderAbweichungsEndzeit = 1440;
        }

        // For two intervals that both run forward, this is true only when they share no minute,
        // and touching ends count as apart. Own 480–600 against other 540–660 overlaps and gives
        // false; own 600–720 against other 480–600 only touches and gives true.
        bool keineZeitUeberschneidung =
          ((anderAbweichungsstartzeit >= anderAbweichungsEndzeit) || (aktAbweichungsstartzeit >= aktAbweichungsendzeit) || (((aktAbweichungsstartzeit < anderAbweichungsstartzeit) || (aktAbweichungsendzeit > anderAbweichungsEndzeit)) && ((aktAbweichungsstartzeit >= anderAbweichungsstartzeit) || (aktAbweichungsendzeit <= anderAbweichungsstartzeit)) && ((aktAbweichungsstartzeit >= anderAbweichungsEndzeit) || (aktAbweichungsendzeit <= anderAbweichungsEndzeit)) && ((aktAbweichungsstartzeit >= anderAbweichungsstartzeit) || (aktAbweichungsendzeit <= anderAbweichungsEndzeit))))
          && ((anderAbweichungsstartzeit <= anderAbweichungsEndzeit) || ((aktAbweichungsstartzeit < anderAbweichungsstartzeit) && (aktAbweichungsendzeit > anderAbweichungsEndzeit) && ((aktAbweichungsstartzeit >= anderAbweichungsstartzeit) || (aktAbweichungsendzeit <= anderAbweichungsstartzeit)) && ((aktAbweichungsstartzeit >= anderAbweichungsEndzeit) || (aktAbweichungsendzeit <= anderAbweichungsEndzeit))));

        // The check runs only when a start date is set. An open end date of the new entry is not
        // compared with the other entry's range.
        if (this.dataStartdatum.ZephirValue != null)
        {
          // Goes straight to the clash below when the new entry is one-time and free and a
          // one-time entry that is free or less work has the same start and end dates, whatever
          // the times.
          if (!(Abweichungtyp == Sprachtools.Translate("frei")) || !(this.type == Abweichung.EINMAL) || ((anderAbweichung.AbweichungStatus != AbweichungStatus.Frei) && (anderAbweichung.AbweichungStatus != AbweichungStatus.WenigArbeit)) || !(anderAbweichung.Type == Abweichung.EINMAL) || !(anderAbweichung.Startdatum == this.dataStartdatum.ZephirValue.Date) || !(anderAbweichung.Enddatum.Date == this.dataEnddatum.ZephirValue.Date))
          {
            bool ueberschneidung = false;
            // A recurring free entry clashes with a free or less-work entry of the same rhythm as
            // soon as the dates meet, with no time comparison. That is when the other has no end
            // date and the start is on or after its start, or when the start or end date lies
            // inside the other's range.
            if (Abweichungtyp == Sprachtools.Translate("frei") && this.type != Abweichung.EINMAL && anderAbweichung.Type != Abweichung.EINMAL && this.type == anderAbweichung.Type)
            {
              if (anderAbweichung.AbweichungStatus == AbweichungStatus.Frei || anderAbweichung.AbweichungStatus == AbweichungStatus.WenigArbeit)
              {
                if (anderAbweichung.Enddatum == null && this.dataStartdatum.ZephirValue.Date.CompareTo(anderAbweichung.Startdatum) >= 0)
                {
                  ueberschneidung = true;
                }
                else if (anderAbweichung.Enddatum != null && this.dataStartdatum.ZephirValue.Date.CompareTo(anderAbweichung.Startdatum) >= 0 && this.dataStartdatum.ZephirValue.Date.CompareTo(anderAbweichung.Enddatum.Date) <= 0)
                {
                  ueberschneidung = true;
                }
                else if (anderAbweichung.Enddatum != null && this.dataEnddatum.ZephirValue != null && this.dataEnddatum.ZephirValue.Date.CompareTo(anderAbweichung.Startdatum.Date) >= 0 && this.dataEnddatum.ZephirValue.Date.CompareTo(anderAbweichung.Enddatum.Date) <= 0)
                {
                  ueberschneidung = true;
                }
              }
            }

            // Entered unless a date clash was found above, or both are one-time entries on equal
            // dates, the new one is not free and their times overlap. In those cases the loop
            // falls through to the clash.
            if (!ueberschneidung && (!(Abweichungtyp != Sprachtools.Translate("frei")) || !(this.type == Abweichung.EINMAL) || !(anderAbweichung.Type == Abweichung.EINMAL) || !(anderAbweichung.Startdatum == this.dataStartdatum.ZephirValue) || !(anderAbweichung.Enddatum.Date == this.dataEnddatum.ZephirValue) || keineZeitUeberschneidung))
            {
              // For non-free recurring entries of the same rhythm the same date test applies,
              // whatever the other's status, but a clash also needs overlapping times, checked
              // just below.
              if (Abweichungtyp != Sprachtools.Translate("frei") && this.type != Abweichung.EINMAL && anderAbweichung.Type != Abweichung.EINMAL && this.type == anderAbweichung.Type)
              {
                if (anderAbweichung.Enddatum == null && this.dataStartdatum.ZephirValue.Date.CompareTo(anderAbweichung.Startdatum) >= 0)
                {
                  ueberschneidung = true;
                }
                else if (anderAbweichung.Enddatum != null && this.dataStartdatum.ZephirValue.Date.CompareTo(anderAbweichung.Startdatum) >= 0 && this.dataStartdatum.ZephirValue.Date.CompareTo(anderAbweichung.Enddatum.Date) <= 0)
                {
                  ueberschneidung = true;
                }
                else if (anderAbweichung.Enddatum != null && this.dataEnddatum.ZephirValue != null && this.dataEnddatum.ZephirValue.Date.CompareTo(anderAbweichung.Startdatum.Date) >= 0 && this.dataEnddatum.ZephirValue.Date.CompareTo(anderAbweichung.Enddatum.Date) <= 0)
                {
                  ueberschneidung = true;
                }
              }

              // No date overlap, or a date overlap with separate times, means no clash with this
              // entry.
              if (!ueberschneidung || keineZeitUeberschneidung)
              {
                continue;
              }
            }
          }

          // Stays true for the rest of the loop, since later entries cannot reset it.
          pruefungAbweichungUeberschneidungErgebnis = true;
        }
      }

      return pruefungAbweichungUeberschneidungErgebnis;
    }

    /// <summary>
    /// Returns whether the times fit the shift of the relevant weekday and stores the answer in
    /// pruefungSchichtenzeitErgebnis. Less work must lie inside the shift, more work outside it.
    /// With no status chosen no branch matches and the result is false. The first branch tests the
    /// parameter and the other two test the field abweichungstyp; Speichern passes the field, so
    /// both hold the same text.
    /// </summary>
    private bool PruefungSchichtenzeit(string abweichungtyp)
    {
      int day = 0;
      if (bknoten)
      {
        pruefungSchichtenzeitErgebnis = true;
        return true;
      }

      // Weekly entries take the index from the selected Tag's ID minus one, which needs the combo
      // filled with Tag values by Update_Forms. Other rhythms use the start date's DayOfWeek,
      // shifted so that Monday is 0 and Sunday 6 (Sunday 0 − 1 = −1 becomes 6). Without a start
      // date, index 0 is used.
      if (raWoche.Checked)
      {
        day = ((Tag)this.cbWoch_Mon_Jahr.SelectedItem).ID;
        day--;
      }
      else if (dataStartdatum.ZephirValue != null)
      {
        day = (int)dataStartdatum.ZephirValue.Date.DayOfWeek;
        day--;
        if (day < 0)
        {
          day = 6;
        }
      }

      var Abweichungsstartzeit = (int)timeStartzeit.Value.TimeOfDay.TotalMinutes;
      var AbweichungsEndzeit = (int)timeEndzeit.Value.TimeOfDay.TotalMinutes;
      var Schichtenstartzeit = (int)TimeSpan.Parse(this.SchichtenZeitVon[day]).TotalMinutes;
      var SchichtenEndzeit = (int)TimeSpan.Parse(this.SchichtenZeitBis[day]).TotalMinutes;
      if (Abweichungsstartzeit == 0)
      {
        Abweichungsstartzeit = 1440;
      }

      if (AbweichungsEndzeit == 0)
      {
        AbweichungsEndzeit = 1440;
      }

      if (Schichtenstartzeit == 0)
      {
        Schichtenstartzeit = 1440;
      }

      if (SchichtenEndzeit == 0)
      {
        SchichtenEndzeit = 1440;
      }

      // Intervallausschluss
      if (abweichungtyp == this.wenigerArbeit)
      {
        // For a shift 06:00–14:00 (360–840), less work 08:00–10:00 (480–600) lies inside and
        // passes, while 13:00–15:00 ends after 840 and fails. The other two clauses cover shifts
        // that run past midnight.
        if (((Schichtenstartzeit <= SchichtenEndzeit) && (Abweichungsstartzeit < AbweichungsEndzeit) && (Abweichungsstartzeit >= Schichtenstartzeit) && (AbweichungsEndzeit <= SchichtenEndzeit)) || ((Schichtenstartzeit >= SchichtenEndzeit) && (Abweichungsstartzeit < AbweichungsEndzeit) && (((Abweichungsstartzeit >= Schichtenstartzeit) && (AbweichungsEndzeit >= Schichtenstartzeit)) || ((Abweichungsstartzeit <= SchichtenEndzeit) && (AbweichungsEndzeit <= SchichtenEndzeit)))) || ((SchichtenEndzeit <= Schichtenstartzeit) && (Abweichungsstartzeit > AbweichungsEndzeit) && (Abweichungsstartzeit >= Schichtenstartzeit) && (AbweichungsEndzeit <= SchichtenEndzeit)))
        {
          pruefungSchichtenzeitErgebnis = true;
          return true;
        }
      }
      else if (abweichungstyp == this.mehrArbeit)
      {
        // With the same shift, more work 14:00–16:00 (840–960) starts at the shift end and passes.
        // 12:00–16:00 (720–960) starts inside the shift and fails.
        if (((Schichtenstartzeit < SchichtenEndzeit) && (Abweichungsstartzeit < AbweichungsEndzeit) && (((Abweichungsstartzeit <= Schichtenstartzeit) && (AbweichungsEndzeit <= Schichtenstartzeit)) || ((Abweichungsstartzeit >= SchichtenEndzeit) && (AbweichungsEndzeit >= SchichtenEndzeit)))) || ((Schichtenstartzeit < SchichtenEndzeit) && (Abweichungsstartzeit > AbweichungsEndzeit) && (Abweichungsstartzeit >= SchichtenEndzeit) && (AbweichungsEndzeit <= Schichtenstartzeit)) || ((Schichtenstartzeit > SchichtenEndzeit) && (Abweichungsstartzeit < AbweichungsEndzeit) && (Abweichungsstartzeit >= SchichtenEndzeit) && (AbweichungsEndzeit >= SchichtenEndzeit) && (Abweichungsstartzeit <= Schichtenstartzeit) && (AbweichungsEndzeit <= Schichtenstartzeit)))
        {
          pruefungSchichtenzeitErgebnis = true;
          return true;
        }
      }
      else if (abweichungstyp == this.frei)
      {
        // For a shift that runs forward, free must lie within it. For a shift whose start is at or
        // after its end, the entry must start at or before the shift start and end at or after the
        // shift end.
        if (((Schichtenstartzeit <= SchichtenEndzeit) && (Abweichungsstartzeit >= Schichtenstartzeit) && (AbweichungsEndzeit <= SchichtenEndzeit)) || ((Schichtenstartzeit >= SchichtenEndzeit) && (Abweichungsstartzeit <= Schichtenstartzeit) && (AbweichungsEndzeit >= SchichtenEndzeit)))
        {
          pruefungSchichtenzeitErgebnis = true;
          return true;
        }
      }

      pruefungSchichtenzeitErgebnis = false;
      return false;
    }

    /// <summary>
    /// Throws the first failing rule as an ApplicationException with a translated message. The
    /// order is shift fit, then clash with other entries (both only for non-monthly rhythms), then
    /// a missing day kind for monthly, a missing rhythm and a missing status. It only reads fields
    /// filled by the two checks and the radio handlers, so those must run first.
    /// </summary>
    private void RadioButtonsCheck()
    {
      // Abweichung überschneidung mit Schichtenzeiten
      if ((pruefungSchichtenzeitErgebnis == false) && raFrei.Checked && bJederAusserMonatlich)
      {
        throw (new ApplicationException(Sprachtools.Translate("Start- und Endzeit können nur im Zeitrahmen des Schichtmodells liegen.")));
      }

      if (!pruefungSchichtenzeitErgebnis && this.raWenigerArbeit.Checked && this.bJederAusserMonatlich)
      {
        throw (new ApplicationException(Sprachtools.Translate("Start- und Endzeit können nur im Zeitrahmen des Schichtmodells liegen.")));
      }

      if (!pruefungSchichtenzeitErgebnis && this.raMehrArbeit.Checked && this.bJederAusserMonatlich)
      {
        throw (new ApplicationException(Sprachtools.Translate("Start- und Endzeit können nur außerhalb des Zeitrahmens des Schichtmodells liegen.")));
      }

      // Überschneidung mit vorhandene Abweichung
      if ((this.pruefungAbweichungUeberschneidungErgebnis && this.raWenigerArbeit.Checked) || (this.pruefungAbweichungUeberschneidungErgebnis && this.raMehrArbeit.Checked) || (this.pruefungAbweichungUeberschneidungErgebnis && this.raFrei.Checked))
      {
        if (this.bJederAusserMonatlich)
        {
          throw (new ApplicationException(Sprachtools.Translate("Abweichung für diesen Zeitraum wurde schon angelegt!")));
        }
      }

      // Monthly needs Arbeitstag or Monatstag. Update_Forms unchecks both when monthly is chosen,
      // so the user must pick one.
      if (bAbweichungtyp && bMonatlich && !bMonatsTag && !bArbeitsTag)
      {
        throw (new ApplicationException(Sprachtools.Translate("Wählen Sie bitte eine Art vom Tag aus!")));
      }

      // Both flags are false only while Update_Forms has never run, as after the parameterless
      // constructor.
      if (bAbweichungtyp && !bMonatlich && !bJederAusserMonatlich)
      {
        throw (new ApplicationException(Sprachtools.Translate("Wählen Sie bitte einen Wiederholungsrhythmus aus!")));
      }

      if (!bAbweichungtyp)
      {
        throw (new ApplicationException(Sprachtools.Translate("Wählen Sie bitte einen Abweichungstyp aus!")));
      }
    }

    /// <summary>
    /// Setbool goes straight to Enabled: false disables more work and less work, true enables them,
    /// and raFrei is left as it is.
    /// </summary>
    public void RaWenigerArbeitAndRaMehrArbeitDisable(bool Setbool)
    {
      raMehrArbeit.Enabled = Setbool;
      raWenigerArbeit.Enabled = Setbool;
    }

    /// <summary>
    /// Maps a stored rhythm string back onto the controls, the reverse of GetAbweichungsTyp.
    /// Checking a rhythm radio runs its handler and Update_Forms, which refills the combo, so each
    /// Checked assignment comes before the combo text it selects. The prefix tests match only if
    /// JÄHRLICH is 10 and MONATLICH 11 characters long. The day is read from the two characters
    /// after the prefix, so MONATLICH + "05. (m)" selects Monatstag and "05".
    /// </summary>
    private void SetAbweichungsTyp(string Type)
    {
      // An empty type counts as one-time and is stored in this.type as well.
      if (Type == "")
      {
        this.type = Abweichung.EINMAL;
        Type = Abweichung.EINMAL;
      }

      if (Type == Abweichung.EINMAL)
      {
        raMal.Checked = true;
      }

      // A trailing "s" marks a weekly string, and the rest becomes the combo text, so "xs" gives
      // "x".
      if (Type.Substring(Type.Length - 1, 1) == "s")
      {
        raWoche.Checked = true;
        cbWoch_Mon_Jahr.Text = Type.Substring(0, Type.Length - 1);
      }

      if (Type.Length >= 10 && Type.Substring(0, 10) == Abweichung.JÄHRLICH)
      {
        raJahr.Checked = true;
      }

      if (Type.Length >= 11 && Type.Substring(0, 11) == Abweichung.MONATLICH && Type.Substring(Type.Length - 3, 3) == "(a)")
      {
        raMonat.Checked = true;
        // Checking raMonat has just run Update_Forms, which unchecked both day kinds, so the kind
        // is set afterwards.
        this.raArbTag.Checked = true;
        cbWoch_Mon_Jahr.Text = Type.Substring(11, 2);
      }

      if (Type.Length >= 10 && Type.Substring(0, 11) == Abweichung.MONATLICH && Type.Substring(Type.Length - 3, 3) == "(m)")
      {
        raMonat.Checked = true;
        this.raMonTag.Checked = true;
        cbWoch_Mon_Jahr.Text = Type.Substring(11, 2);
      }
    }

    /// <summary>
    /// Runs both checks once to fill the result fields for RadioButtonsCheck, then runs them again
    /// on the accepted path. For monthly entries that second run is where shift and clash failures
    /// appear, because RadioButtonsCheck reports them only for other rhythms. After any
    /// ApplicationException it shows a notification and returns false; other exceptions pass
    /// through.
    /// </summary>
    protected bool Speichern()
    {
      try
      {
        this.PruefungSchichtenzeit(this.abweichungstyp);
        // An edited entry stands in abweichungArray itself, so only a new monthly entry compares its type.
        if (raMonat.Checked && aktAbweichung == null)
          this.type = this.GetAbweichungsTyp();
        this.pruefungAbweichungUeberschneidung(this.abweichungstyp);
        this.RadioButtonsCheck();
        // RadioButtonsCheck has already thrown for every combination this condition excludes, so
        // once it returns, this branch is taken.
        if ((bAbweichungtyp && bMonatlich && (bArbeitsTag || bMonatsTag)) || (bAbweichungtyp && bJederAusserMonatlich))
        {
          if (PruefungSchichtenzeit(this.abweichungstyp) && !pruefungAbweichungUeberschneidung(this.abweichungstyp))
          {
            if (aktAbweichung == null)
            {
              // A new entry is created only here, after both checks have passed. The caller reads
              // it through GewaehlteAbweichnung.
              aktAbweichung = new Abweichung(User.Current);
            }

            if (dataStartdatum.ZephirValue != null)
            {
              aktAbweichung.Startdatum = dataStartdatum.ZephirValue.Date;
            }

            // A null end date is written through and leaves the entry open-ended.
            aktAbweichung.Enddatum = dataEnddatum.ZephirValue;
            aktAbweichung.Startzeit = timeStartzeit.Text;
            aktAbweichung.Endzeit = timeEndzeit.Text;
            // Runs after Startdatum is set, which the yearly string reads.
            aktAbweichung.Type = this.GetAbweichungsTyp();
            if (raFrei.Checked)
            {
              aktAbweichung.AbweichungStatus = AbweichungStatus.Frei;
            }
            else if (raMehrArbeit.Checked)
            {
              aktAbweichung.AbweichungStatus = AbweichungStatus.MehrArbeit;
            }
            else if (raWenigerArbeit.Checked)
            {
              aktAbweichung.AbweichungStatus = AbweichungStatus.WenigArbeit;
            }
          }
          else
          {
            // A passed shift check means the clash test failed, so the message points to the
            // existing entry. Otherwise the shift message depends on whether more work is chosen.
            throw (new ApplicationException(Sprachtools.Translate(pruefungSchichtenzeitErgebnis ? "Abweichung für diesen Zeitraum wurde schon angelegt!" : raMehrArbeit.Checked ? "Start- und Endzeit können nur außerhalb des Zeitrahmens des Schichtmodells liegen." : "Start- und Endzeit können nur im Zeitrahmen des Schichtmodells liegen.")));
          }
        }

        return true;
      }
      catch (ApplicationException ex)
      {
        ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Speichern"));
        return false;
      }
    }

    /// <summary>
    /// Shows and enables the inputs for the chosen rhythm and sets bMonatlich and
    /// bJederAusserMonatlich, exactly one of which ends up true. Weekly fills the combo with Tag
    /// values and monthly with "01" to "31". Yearly and the last branch (one-time or no rhythm)
    /// hide the combo, and the last branch also disables the end date.
    /// </summary>
    private void Update_Forms()
    {
      if (raWoche.Checked)
      {
        this.cbWoch_Mon_Jahr.Items.Clear();
        this.cbWoch_Mon_Jahr.Items.AddRange(Tag.GetValues());
        cbWoch_Mon_Jahr.SelectedIndex = 0;

        cbWoch_Mon_Jahr.Enabled = true;
        this.label1.Enabled = true;
        cbWoch_Mon_Jahr.Visible = true;
        this.label1.Text = Sprachtools.Translate("Wählen Sie bitte einen Wochentag aus");
        this.label1.Visible = true;
        dataEnddatum.Enabled = true;
        this.label8.Enabled = true;
        dataStartdatum.Enabled = true;
        this.label7.Enabled = true;
        this.gbArtTag.Visible = false;
        this.bMonatlich = false;
        this.bJederAusserMonatlich = true;
      }
      else if (raMonat.Checked)
      {
        this.cbWoch_Mon_Jahr.Items.Clear();
        for (int i = 1; i <= 31; i++)
        {
          if (i < 10)
          {
            this.cbWoch_Mon_Jahr.Items.Add("0" + i.ToString());
          }
          else
          {
            this.cbWoch_Mon_Jahr.Items.Add(i.ToString());
          }
        }

        cbWoch_Mon_Jahr.SelectedIndex = 0;
        // Until Speichern rebuilds it for a new entry, this.type holds the weekly-style form, such
        // as "01s" for the first day.
        this.type = this.cbWoch_Mon_Jahr.Text.ToLower().ToString() + "s";
        // Both day kinds start unchecked, so RadioButtonsCheck requires a choice.
        this.raArbTag.Checked = false;
        this.raMonTag.Checked = false;
        cbWoch_Mon_Jahr.Enabled = true;
        this.label1.Enabled = true;
        cbWoch_Mon_Jahr.Visible = true;
        this.label1.Text = Sprachtools.Translate("Wählen Sie bitte einen Tag aus");
        this.label1.Visible = true;
        dataEnddatum.Enabled = true;
        this.label8.Enabled = true;
        dataStartdatum.Enabled = true;
        this.label7.Enabled = true;
        this.gbArtTag.Visible = true;
        this.bMonatlich = true;
        this.bJederAusserMonatlich = false;
      }
      else if (raJahr.Checked)
      {
        cbWoch_Mon_Jahr.Visible = false;
        this.label1.Visible = false;
        dataEnddatum.Enabled = true;
        dataStartdatum.Enabled = true;
        this.label7.Enabled = true;
        this.label8.Enabled = true;
        this.gbArtTag.Visible = false;
        this.bMonatlich = false;
        this.bJederAusserMonatlich = true;
      }
      else
      {
        cbWoch_Mon_Jahr.Visible = false;
        this.label1.Visible = false;
        dataEnddatum.Enabled = false;
        this.label8.Enabled = false;
        dataStartdatum.Enabled = true;
        this.label7.Enabled = true;
        this.gbArtTag.Visible = false;
        this.bMonatlich = false;
        this.bJederAusserMonatlich = true;
      }
    }

    /// <summary>
    /// The dialog closes with OK only after Speichern succeeds. On failure it stays open with the
    /// inputs unchanged.
    /// </summary>
    private void buOK_Click(object sender, System.EventArgs e)
    {
      if (this.Speichern())
      {
        this.DialogResult = DialogResult.OK;
      }
    }

    private void cbWoch_Mon_Jahr_ContentChanged(object sender, EventArgs e)
    {
      // Keeps this.type in step with the combo, so text "05" gives "05s".
      this.type = cbWoch_Mon_Jahr.Text.ToLower().ToString() + "s";
    }

    private void dataStartdatum_ContentChanged(object sender, EventArgs e)
    {
      try
      {
        // For one-time entries the end date follows the start date. Any failure of the cast or the
        // assignment is ignored.
        if (raMal.Checked)
        {
          dataEnddatum.ZephirValue = (ZephirDate)dataStartdatum.ZephirValue;
        }
      }
      catch
      {
      }
    }

    private void raArbTag_CheckedChanged(object sender, EventArgs e)
    {
      this.bArbeitsTag = this.raArbTag.Checked;
    }

    private void raFrei_CheckedChanged(object sender, EventArgs e)
    {
      // CheckedChanged fires on both check and uncheck, so any status change sets bAbweichungtyp.
      this.bAbweichungtyp = true;
      this.abweichungstyp = Sprachtools.Translate("frei");
    }

    private void raJahr_CheckedChanged(object sender, EventArgs e)
    {
      Update_Forms();
    }

    private void raMal_CheckedChanged(object sender, EventArgs e)
    {
      // Entering one-time copies the start date into the end date. Leaving it empties this.type
      // and the end date.
      if (raMal.Checked)
      {
        this.type = Abweichung.EINMAL;
        dataEnddatum.ZephirValue = (ZephirDate)dataStartdatum.ZephirValue;
      }
      else
      {
        this.type = "";
        dataEnddatum.ZephirValue = null;
      }
      Update_Forms();
    }

    /// <summary>
    /// This handler is also wired to raWenigerArbeit, so it runs for both radios. When more work is
    /// unchecked, it switches the label to less work only if that radio is checked.
    /// </summary>
    private void raMehrArbeit_CheckedChanged(object sender, EventArgs e)
    {
      this.bAbweichungtyp = true;
      if (raMehrArbeit.Checked)
        this.abweichungstyp = Sprachtools.Translate("mehr Arbeit");
      else
      {
        if (raWenigerArbeit.Checked)
          this.abweichungstyp = Sprachtools.Translate("weniger Arbeit");
      }
    }

    private void raMonat_CheckedChanged(object sender, EventArgs e)
    {
      // Recurring rhythms start with an open end date.
      dataEnddatum.ZephirValue = null;
      Update_Forms();
    }

    private void raMonTag_CheckedChanged(object sender, EventArgs e)
    {
      this.bMonatsTag = this.raMonTag.Checked;
    }

    private void raWoche_CheckedChanged(object sender, EventArgs e)
    {
      dataEnddatum.ZephirValue = null;
      Update_Forms();
    }

    /// <summary>
    /// Die verwendeten Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Designer components are released only on explicit disposal.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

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
        this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.cbWoch_Mon_Jahr = new WindowsControlLibrary.BaseControls.ZephirComboBox();
        this.raMal = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
        this.timeStartzeit = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
        this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.dataStartdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
        this.raMonat = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
        this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.raJahr = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
        this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.raWoche = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
        this.dataEnddatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
        this.timeEndzeit = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
        this.buOK = new System.Windows.Forms.Button();
        this.buAbbrechen = new System.Windows.Forms.Button();
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.raWenigerArbeit = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
        this.raMehrArbeit = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
        this.raFrei = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
        this.LbWarnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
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
        this.gbArtTag.Location = new System.Drawing.Point(106, 75);
        this.gbArtTag.Name = "gbArtTag";
        this.gbArtTag.Size = new System.Drawing.Size(138, 58);
        this.gbArtTag.TabIndex = 0;
        this.gbArtTag.TabStop = false;
        // 
        // raArbTag
        // 
        this.raArbTag.Location = new System.Drawing.Point(8, 31);
        this.raArbTag.Name = "raArbTag";
        this.raArbTag.Size = new System.Drawing.Size(124, 24);
        this.raArbTag.TabIndex = 2;
        this.raArbTag.Text = "Arbeitstag";
        this.raArbTag.CheckedChanged += new System.EventHandler(this.raArbTag_CheckedChanged);
        // 
        // raMonTag
        // 
        this.raMonTag.Location = new System.Drawing.Point(8, 8);
        this.raMonTag.Name = "raMonTag";
        this.raMonTag.Size = new System.Drawing.Size(124, 24);
        this.raMonTag.TabIndex = 1;
        this.raMonTag.Text = "Monatstag";
        this.raMonTag.CheckedChanged += new System.EventHandler(this.raMonTag_CheckedChanged);
        // 
        // label1
        // 
        this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.ForeColor = System.Drawing.Color.Blue;
        this.label1.Location = new System.Drawing.Point(109, 44);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(145, 35);
        this.label1.TabIndex = 0;
        this.label1.Text = "Wählen Sie bitte einen Wochentag aus";
        this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.label1.Visible = false;
        // 
        // cbWoch_Mon_Jahr
        // 
        this.cbWoch_Mon_Jahr.Location = new System.Drawing.Point(120, 18);
        this.cbWoch_Mon_Jahr.Name = "cbWoch_Mon_Jahr";
        this.cbWoch_Mon_Jahr.SelectedID = 0;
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
        this.dataStartdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.dataStartdatum.Location = new System.Drawing.Point(344, 16);
        this.dataStartdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
        this.dataStartdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
        this.dataStartdatum.Name = "dataStartdatum";
        this.dataStartdatum.Size = new System.Drawing.Size(88, 21);
        this.dataStartdatum.TabIndex = 5;
        this.dataStartdatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
        this.dataStartdatum.Uhrzeitmöglich = false;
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
        this.dataEnddatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.dataEnddatum.Location = new System.Drawing.Point(344, 48);
        this.dataEnddatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
        this.dataEnddatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
        this.dataEnddatum.Name = "dataEnddatum";
        this.dataEnddatum.Size = new System.Drawing.Size(88, 21);
        this.dataEnddatum.TabIndex = 6;
        this.dataEnddatum.Uhrzeit = System.TimeSpan.Parse("00:00:00");
        this.dataEnddatum.Uhrzeitmöglich = false;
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
