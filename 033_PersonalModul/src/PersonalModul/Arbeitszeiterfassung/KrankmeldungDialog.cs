/*
 * Edits one sick note for one employee in a modal dialog and writes it to the database when the
 * dialog closes with OK. The constructor loads the record into the controls through MaskenLaden
 * and picks a read-only or correction layout from the record's booked flag and the user's role.
 * Leaving either date field pre-fills the other one and recomputes the year through SetKMJahr.
 * OnClosing validates the input, checks shift models, resolves overlaps with attendance and other
 * absences inside a transaction, then either splits a multi-day range into one-day records through
 * WerteSplitten or saves the edited record itself. Afterwards it refreshes the time-account
 * closings for the affected booked periods.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PersonalModul.Arbeitszeiterfassung
{
	/// <summary>
	/// Zusammenfassung für KrankmeldungDialog.
	/// </summary>
	public class KrankmeldungDialog : ZephirBaseDialog
	{
        /// <summary>
        /// The record being edited. OnClosing writes the control values back into it and saves it,
        /// unless WerteSplitten has already replaced it with one-day records.
        /// </summary>
        private Krankmeldung krankmeldung;
        private Personal personal;
        /// <summary>
        /// Set to true by CheckÜberschneidung whenever another sick note, Fehlzeit or Urlaub
        /// overlapping the range was split or deleted. This class never resets it, so a caller can
        /// read it after the dialog closes.
        /// </summary>
        public bool Angepasst;
        /// <summary>
        /// The booked flag as it was at construction. OnClosing recomputes Gebucht before it
        /// refreshes the closings, so this copy is still needed to refresh the old period's
        /// closings.
        /// </summary>
        private bool krankmeldungWarGebucht;
        /// <summary>
        /// Set to true in OnClosing just before the split. WerteSplitten clears it once it has
        /// saved a one-day record, which stops OnClosing from also saving the whole-range record.
        /// </summary>
        private bool speichern;
        /// <summary>
        /// Reset at the start of WerteSplitten and set to true as soon as at least one one-day
        /// record has been saved there.
        /// </summary>
        public bool Wertelautschichtmodellübernommen;
        

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpKrankmeldDialog;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbArztName;          
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbArztFax;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbArztTel;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbArztVorwFax;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbArztVorw;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnschriftArzt;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateKrankBis;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateKrankVon;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;                    
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBuchungsjahr;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobKrankmeldungsart;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbWarnung;

        #region Konstruktor
        /// <summary>
        /// Krankm is the record to edit and Pers is the employee it belongs to. Without a current
        /// user the constructor stops right after InitializeComponent and leaves personal and
        /// krankmeldung null.
        /// </summary>
        public KrankmeldungDialog(Krankmeldung Krankm, Personal Pers):base()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

            if (User.Current == null)
            {
                return;
            }
            personal = Pers;
		    krankmeldung = Krankm;
            ucAnschriftArzt.User = Krankm.user;
            this.krankmeldungWarGebucht = Krankm.Gebucht;
            // Fills the combo box from the Krankmeldungsart table over the current user's
            // connection. This has to happen before MaskenLaden, so that SetSelectedValueDBKey
            // finds the stored ID among the entries.
            this.cobKrankmeldungsart.SetContent("Krankmeldungsart",
                                                        WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung,
                                                        "Krankmeldungsart",
                                                        "KrankmeldungsartID",
                                                        "Krankmeldungsart"
                );
            // For a booked record, only an admin may edit it, and only if it is new or its year
            // equals the employee's AktAbschlussJahr; that case shows the correction layout. Every
            // other user or year gets Editiermodus(false).
            if (Krankm.Gebucht)
            {
                if (this.isAdmin && (this.krankmeldung.IsNew || this.krankmeldung.KrankJahr == Pers.AktAbschlussJahr))
                {
                    dateKrankVon.Focus();
                    this.SwitchModus(true);
                }
                else
                {
                    this.Editiermodus(false);
                }
            }
            else
            {
                this.dateKrankVon.Focus();
                this.tbBuchungsjahr.Protected = true;
            }
            // On every path the booking year stays protected, because SetKMJahr derives it from
            // the dates.
            this.tbBuchungsjahr.Protected = true;
            this.MaskenLaden();
        }

		#endregion

        /// <summary>
        /// Stellt fest, ob der aktuelle Benutzer Adminrechte hat.
        /// </summary>
        private bool isAdmin
        {
            get
            {
                // Evaluated against User.Current on every access, so OnClosing checks the role of
                // the user logged in at close time.
                return WindowsControlLibrary.Benutzerverwaltung.User.Current.IsInRole("1D");
            }

        }

        private void CheckaufSchicht()
        {
            // The check runs only when both dates are set and Von is not after Bis; otherwise the
            // method returns without checking. OnClosing enforces those conditions before it calls
            // this method.
            if (this.dateKrankVon.ZephirValue != null && this.dateKrankBis.ZephirValue != null &&
                this.dateKrankVon.ZephirValue.Date <= this.dateKrankBis.ZephirValue.Date)
            {
                if (!this.personal.SchichtZugeordnet(this.dateKrankVon.ZephirValue.Date, this.dateKrankBis.ZephirValue.Date))
                {
                    // The exception is caught in OnClosing, which shows the translated text and
                    // keeps the dialog open.
                    throw new ApplicationException(Sprachtools.Translate("Die Krankmeldung kann nicht angelegt werden es existiert nicht für jeden Tag ein Schichtmodell."));
                }
            }
        }

        /// <summary>
        /// Walks every day from Von to Bis inclusive and asks the user, day by day, about existing
        /// attendance and other absences. Answering Yes deletes or splits the conflicting entries;
        /// answering No throws and aborts the save. OnClosing runs this method between
        /// BeginTransaction and Commit on personal.dbConn, and its catch calls Rollback.
        /// </summary>
        private void CheckÜberschneidung()
        {
            // Needs both dates to be set, which OnClosing guarantees. For example, a range from
            // the 3rd to the 5th of a month runs three iterations.
            for (var Datum = this.dateKrankVon.ZephirValue.Date; Datum <= this.dateKrankBis.ZephirValue.Date; Datum = Datum.AddDays(1))
            {
                IList Anwesenheitliste = AnwesenheitListe.AnwesenheitVorhanden(Datum, this.personal);
                if (Anwesenheitliste.Count != 0)
                {
                    // The question is asked separately for each day, so a five-day range with
                    // attendance on every day can prompt up to five times.
                    if (
                        MessageBox.Show(this,
                                        Sprachtools.Translate("Der Eintrag dieser Krankmeldung würde vorhandene Anwesenheiten überschreiben.\nMöchten Sie fortfahren?"),
                                        Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // The list holds ID strings parsed with Int32.Parse. A non-numeric entry
                        // throws FormatException, which ends up in OnClosing's catch.
                        foreach (string IDstring in Anwesenheitliste)
                        {
                            Anwesenheit Anw= new Anwesenheit(this.personal, Int32.Parse(IDstring));
                            Anw.Delete();
                        }
                    }
                    else
                    {
                        throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie den Zeitraum."));
                    }
                }

                AbwesenheitenListe Abwesenheiten = new AbwesenheitenListe(this.personal, Datum);
                if (Abwesenheiten.AbwListe.Count != 0)
                {
                    foreach (Abwesenheit Fehlzeitenabw in Abwesenheiten.AbwListe)
                    {
                        // Skips the entry that is this very sick note (type 'K' with the same ID),
                        // so that editing an existing record does not conflict with itself.
                        if (!(Fehlzeitenabw.Art == 'K' && Fehlzeitenabw.ID == this.krankmeldung.KrankmeldID))
                        {
                            if (
                                MessageBox.Show(this,
                                                Sprachtools.Translate("Der Eintrag dieser Krankmeldung würde vorhandene andere Abwesenheiten überschreiben/anpassen.\nMöchten Sie fortfahren?"),
                                                Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                // Only the types 'K', 'F' and 'U' are handled. Any other Art value
                                // matches no case and leaves that entry unchanged, even though the
                                // user was asked.
                                switch (Fehlzeitenabw.Art)
                                {
                                    case 'K':
                                        Krankmeldung KMeldung= new Krankmeldung(this.personal, Fehlzeitenabw.ID);
                                        KMeldung.SplitKrankmeldung(this.dateKrankVon.ZephirValue, this.dateKrankBis.ZephirValue);
                                        this.Angepasst = true;
                                        break;
                                    case 'F':
                                        Fehlzeit Krankheit = new Fehlzeit(this.personal, Fehlzeitenabw.ID);
                                        // A Fehlzeit without an end date is deleted as a whole
                                        // instead of being split around the sick-note range.
                                        if (Krankheit.DateBis == null)
                                        {
                                            Krankheit.Delete();
                                        }
                                        else
                                        {
                                            Krankheit.SplitFehlzeit(this.dateKrankVon.ZephirValue,
                                                                           this.dateKrankBis.ZephirValue);
                                        }
                                        this.Angepasst = true;
                                        break;
                                    case 'U':
                                        Urlaub Urlaub = new Urlaub(this.personal, Fehlzeitenabw.ID);
                                        Urlaub.SplitUrlaub(this.dateKrankVon.ZephirValue, this.dateKrankBis.ZephirValue);
                                        this.Angepasst = true;
                                        break;
                                }
                            }
                            else
                            {
                                throw new ApplicationException(Sprachtools.Translate("Bitte ändern Sie den Zeitraum."));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The reverse of the assignment block in OnClosing: it copies every stored field of the
        /// record into its control.
        /// </summary>
        private void MaskenLaden()
        {
            tbBuchungsjahr.Text = this.krankmeldung.KrankJahr.ToString();
            dateKrankBis.ZephirValue =this.krankmeldung.KrankBis;
            dateKrankVon.ZephirValue = this.krankmeldung.KrankVon;
            cobKrankmeldungsart.SetSelectedValueDBKey(this.krankmeldung.KrankmeldungsartID);
            ucAnschriftArzt.Anschrift = this.krankmeldung.AnschriftArzt;
            tbArztName.Text = this.krankmeldung.ArztName;
            tbArztVorw.Text = this.krankmeldung.ArztVorw;
            tbArztTel.Text = this.krankmeldung.ArztTel;
            tbArztVorwFax.Text = this.krankmeldung.ArztVorwFax;
            tbArztFax.Text = this.krankmeldung.ArztFax;
            tbBemerkungen.Text = this.krankmeldung.Bemerkungen;
        }

        /// <summary>
        /// Ermittelt das aktuelle Krankmeldungsjahr.
        /// </summary>
        private void SetKMJahr()
        {
            // The year comes from Von if it is set, otherwise from Bis, and otherwise from the
            // database server's current date. A range from late December of year Y into January of
            // Y+1 is therefore booked to Y.
            if (dateKrankVon.ZephirValue != null)
            {
                this.krankmeldung.KrankJahr = this.dateKrankVon.ZephirValue.Date.Year;
            }
            else if (this.dateKrankBis.ZephirValue != null)
            {
                this.krankmeldung.KrankJahr = this.dateKrankBis.ZephirValue.Date.Year;
            }
            else
            {
                this.krankmeldung.KrankJahr = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Year; 
            }
            // Writes KrankJahr into the record object right away, before any save, and mirrors it
            // in the protected text box.
            this.tbBuchungsjahr.Text= this.krankmeldung.KrankJahr.ToString();
            // Shows the correction layout exactly when the computed year equals the employee's
            // AktAbschlussJahr.
            this.SwitchModus(this.krankmeldung.KrankJahr == personal.AktAbschlussJahr);
        }

        /// <summary>
        /// Überschreibt die Masken mit dem speziellen Modus Buchungsjahr oder nachträgliche Korrektur.
        /// </summary>
        /// <param name="Korrektur">Wenn True, wird der Modus nacchträgliche Korrektur eingestellt.</param>
        private void SwitchModus(bool Korrektur)
        {
            if (Korrektur)
            {
                // Shrinking the remarks box from 112 to 92 pixels makes it end at 376 + 92 = 468,
                // which frees the space for lbWarnung at y = 472 below it.
                this.tbBemerkungen.Height = 92;
                this.lbWarnung.Visible = true;
                this.label6.Text = Sprachtools.Translate("Jahr");
            }
            else
            {
                this.tbBemerkungen.Height = 112;
                this.lbWarnung.Visible = false;
                this.label6.Text = Sprachtools.Translate("Buchungsjahr");
            }
        }

        #region split

        /// <summary>
        /// Berechnet alle Krankmeldungstage und überträgt diese an die Schichten. Wenn an einem Tag bereits eine
        /// Krankmeldung hinterlegt ist, wird  nachgefragt, ob diese korrigiert werden soll.  
        /// </summary>
        /// <returns>False=Eintragevorgang kann normal fortgesetzt werden.
        /// True    = Eintragevorgang abgebrochen. </returns>
        private bool WerteSplitten()
        {
            // For each day of the range, creates a one-day sick note when the day qualifies, after
            // deleting that day's existing sick notes once the user confirms. Days that do not
            // qualify get no record. It returns true when the user declines an overwrite, which
            // makes OnClosing cancel the close.
            this.Wertelautschichtmodellübernommen = false;
            bool ende = false;
            // SchiNr, SchKommt and Schgeht only serve as ref outputs of PersonalToSchicht; the
            // loop reads only the call's bool result.
            int SchiNr = 0;
            DateTime SchKommt = DateTime.MinValue;
            DateTime Schgeht = DateTime.MinValue;
            for (ZephirDate Datum = (ZephirDate)this.dateKrankVon.ZephirValue.Date; Datum.Date <= this.dateKrankBis.ZephirValue.Date; Datum = new ZephirDate(Datum.Date.AddDays(1)))
            {
                if (this.personal != null)
                {
                    var FehlzeitenListe = Fehlzeiten.FehlzeitVorhanden(this.personal, Datum.Date);
                    var Anwesenheiten = AnwesenheitListe.AnwesenheitVorhanden(Datum.Date, this.personal);
                    var KMListe = KrankListe.KrankmeldungVorhanden(Datum.Date, this.personal);
                    // A day qualifies only when UStatus returns DateTime.MinValue, the day has no
                    // attendance or Fehlzeit, it lies on or before any exit date, a shift is
                    // assigned, its working hours are nonzero and PersonalToSchicht succeeds.
                    // Because of short-circuiting, PersonalToSchicht runs only after all the other
                    // checks have passed.
                    if (Urlaubsliste.UStatus(this.personal, Datum.Date) == DateTime.MinValue && Anwesenheiten.Count == 0 && FehlzeitenListe.Count == 0 &&
                        (this.personal.AustrittsDatum == null ||
                         (Datum.Date <= this.personal.AustrittsDatum)) &&
                        this.personal.SchichtZugeordnet(Datum.Date, Datum.Date) &&
                        this.personal.Arbeitsstunden(Datum.Date, true) !=TimeSpan.Zero &&
                        Betriebskalender.Betriebskalendar.Betriebskalendar.PersonalToSchicht(Datum.Date, this.personal.ID, ref SchiNr, ref SchKommt,
                                                                               ref Schgeht, true, true))
                    {
                        // Because of short-circuiting, the overwrite question appears only when
                        // the day already has sick notes; with none, the day goes straight to
                        // creating a record.
                        if ((KMListe.Count == 0 ||
                            (KMListe.Count > 0 &&
                              MessageBox.Show(this,
                                              Sprachtools.Translate("Für diesen Tag wurde bereits eine Krankmeldung eingetragen.\nMöchten Sie die Daten überschreiben?"),
                                              Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                              MessageBoxDefaultButton.Button2) == DialogResult.Yes)))
                        {
                            foreach (string IDstring in KMListe)
                            {
                                Krankmeldung AlteKrankmeldung = new Krankmeldung(this.personal, Int32.Parse(IDstring));
                                AlteKrankmeldung.Delete();
                            }

                            // The edited record, if new, is deleted on the first qualifying day so
                            // that only one-day records remain. The Deleted check prevents a
                            // second delete on later days.
                            if (this.krankmeldung.IsNew && !this.krankmeldung.Deleted)
                            {
                                this.krankmeldung.Delete();
                            }
                            var NeueKrankmeldung = new Krankmeldung(this.personal)
                                    {
                                        KrankVon = Datum,
                                        KrankBis = Datum,
                                        AnschriftArzt = this.ucAnschriftArzt.Anschrift,
                                        ArztName = this.tbArztName.Text,
                                        ArztVorw = this.tbArztVorw.Text,
                                        ArztTel = this.tbArztTel.Text,
                                        ArztVorwFax = this.tbArztVorwFax.Text,
                                        ArztFax = this.tbArztFax.Text,
                                        Bemerkungen = this.tbBemerkungen.Text,
                                        KrankmeldungsartID = this.cobKrankmeldungsart.GetSelectedValueDBKey()
                                    };
                            NeueKrankmeldung.Krankmeldungsart = Krankmeldung.GetKrankmeldungs(NeueKrankmeldung.KrankmeldungsartID);
                            // Year and booked flag are taken from Von even for days in the
                            // following year. With AktAbschlussJahr Y and a range from late
                            // December of Y into January of Y+1, every one-day record gets
                            // KrankJahr Y and Gebucht true.
                            NeueKrankmeldung.KrankJahr = this.dateKrankVon.ZephirValue.Date.Year;
                            NeueKrankmeldung.Gebucht = this.dateKrankVon.ZephirValue.Date.Year == this.personal.AktAbschlussJahr;
                            NeueKrankmeldung.Save();
                            this.Wertelautschichtmodellübernommen = true;
                            // Tells OnClosing not to save the whole-range record as well.
                            this.speichern = false;
                        }
                        else if (KMListe.Count > 0)
                        {
                            // Days already processed keep their saved one-day records; the loop
                            // stops here, and returning true cancels the close.
                            ende = true;
                            break;
                        }
                    }
                }
            }
            return ende;
        }

        #endregion split
        private void buKrankAbbrechen_Click(object sender, System.EventArgs e)
        {
            // The designer also gives the button DialogResult.Cancel and makes it the
            // CancelButton, so Escape ends up here as well.
            this.DialogResult = DialogResult.Cancel;
        }

        private void buKrankOK_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes the modal dialog, which triggers the checks and the save
            // in OnClosing.
            this.DialogResult = DialogResult.OK;
        }

        private void dateKrankBis_Leave(object sender, System.EventArgs e)
        {
            // If Von is still empty, Bis's date is copied into Von's HiddenDate before the year is
            // recomputed.
            if (this.dateKrankBis.ZephirValue != null && this.dateKrankVon.ZephirValue == null)
            {
                this.dateKrankVon.HiddenDate = this.dateKrankBis.ZephirValue.Date;
            }
            this.SetKMJahr();
        }

        private void dateKrankVon_Leave(object sender, System.EventArgs e)
        {
            // Mirror of dateKrankBis_Leave: an empty Bis receives Von's date in its HiddenDate.
            if (this.dateKrankVon.ZephirValue != null && this.dateKrankBis.ZephirValue == null)
            {
                this.dateKrankBis.HiddenDate = this.dateKrankVon.ZephirValue.Date;
            }
            this.SetKMJahr();
        }


        /// <summary>
        /// Beim Schließen der Form werden sämtliche Eingabeparameter überprüft und ggf. ins Datenbanktabelle eingetragen.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The base handler runs first. The checks below only decide whether e.Cancel keeps the
            // dialog open.
            base.OnClosing(e);
            // Checks and saving happen only on OK, and only when the record is not booked or the
            // user is an admin. A non-admin closing a booked record with OK closes without saving.
            if (this.DialogResult == DialogResult.OK && 
                    (!this.krankmeldung.Gebucht || isAdmin))
            {
                if (!this.ValidateAllControls(this))
                {
                    e.Cancel = true;
                    return;
                }
                try
                {
                    if (this.cobKrankmeldungsart.Text == "")
                    {
                         throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Krankmeldungsart an"));
                    }
                    if (this.dateKrankVon.ZephirValue == null || this.dateKrankBis.ZephirValue == null)
                    { 
                         throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie Anfangs- und Enddatum der Krankmeldung ein."));
                    }
                    if (this.dateKrankVon.ZephirValue > this.dateKrankBis.ZephirValue)
                    {
                         throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum. Das Enddatum darf nicht vor dem Anfangsdatum liegen."));
                    }
                    if (this.personal.EintrittsDatum != null && this.dateKrankVon.ZephirValue < this.personal.EintrittsDatum)
                    {
                         throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nDer angegebene Zeitraum überschneidet sich mit dem Eintrittsdatum des Mitarbeiters."));
                    }
                    if (this.personal.AustrittsDatum != null && this.dateKrankBis.ZephirValue > this.personal.AustrittsDatum)
                    {
                         throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nDer angegebene Zeitraum überschneidet sich mit dem Austrittsdatum des Mitarbeiters."));
                    }
                    // With AktAbschlussJahr Y, Anfang is 1 January of Y+1 and Ende is 31 December
                    // of Y+2. Admins may use 1 January of Y through 31 December of Y+2; all other
                    // users only Y+1 through Y+2.
                    DateTime Anfang = new DateTime(this.personal.AktAbschlussJahr + 1, 1, 1);
                    DateTime Ende = new DateTime(this.personal.AktAbschlussJahr + 2, 12, 31);
                    if (this.isAdmin)
                    {
                        if (!(this.dateKrankVon.ZephirValue >= Anfang.AddYears(-1) && this.dateKrankBis.ZephirValue <= Ende))
                        {
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs können nur Krankmeldungen für das gebuchte Jahr, das aktuelle Buchungsjahr oder das Folgejahr angelegt werden."));
                        }
                    }
                    if (!this.isAdmin)
                    {
                        if (!(this.dateKrankVon.ZephirValue >= Anfang && this.dateKrankBis.ZephirValue <= Ende))
                        {
                            throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie das Datum.\nEs können nur Krankmeldungen für das Buchungsjahr bzw. das Folgejahr angelegt werden."));
                        }
                    }
                    // Rejects ranges whose years differ by more than one. For example, Von in Y
                    // and Bis in Y+2 passes the admin range check above but fails here.
                    if (this.dateKrankBis.ZephirValue.Date.Year - this.dateKrankVon.ZephirValue.Date.Year> 1)
                    {
                         throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\r\nDie Krankmeldung kann maximal in zwei Kalenderjahren liegen.\r\nGegebenenfalls ist eine weitere Krankmeldung anzulegen."));               
                    }

                    // The old dates are captured before the save overwrites them, so that the
                    // closings of the previous period can be refreshed below.
                    var alteVon = this.krankmeldung.KrankVon;
                    var alteBis = this.krankmeldung.KrankBis;
                    this.CheckaufSchicht();
                    // The transaction covers only the overlap resolution. It is committed before
                    // WerteSplitten and the final save run.
                    this.personal.dbConn.BeginTransaction();
                    this.CheckÜberschneidung();
                    this.personal.dbConn.Commit();

                    speichern = true;
                    // Only ranges longer than one day are split. When Von equals Bis,
                    // WerteSplitten is skipped and the edited record is saved directly.
                    if (this.dateKrankVon.ZephirValue < this.dateKrankBis.ZephirValue)
                    {
                        e.Cancel = this.WerteSplitten();
                    }
                    // If WerteSplitten found no qualifying day, speichern is still true, so the
                    // edited record is saved with the full range.
                    if (!e.Cancel && this.speichern)
                    {

                        this.krankmeldung.KrankVon = this.dateKrankVon.ZephirValue;
                        this.krankmeldung.KrankBis = this.dateKrankBis.ZephirValue; 
                        this.krankmeldung.AnschriftArzt = ucAnschriftArzt.Anschrift; 
                        this.krankmeldung.ArztName=this.tbArztName.Text;
                        this.krankmeldung.ArztVorw=this.tbArztVorw.Text;
                        this.krankmeldung.ArztTel=this.tbArztTel.Text;
                        this.krankmeldung.ArztVorwFax=this.tbArztVorwFax.Text;
                        this.krankmeldung.ArztFax=this.tbArztFax.Text;
                        this.krankmeldung.Bemerkungen=this.tbBemerkungen.Text;
                        this.krankmeldung.KrankmeldungsartID = this.cobKrankmeldungsart.GetSelectedValueDBKey();
                        this.krankmeldung.Krankmeldungsart = Krankmeldung.GetKrankmeldungs(krankmeldung.KrankmeldungsartID);
                        // The year comes from Von, matching SetKMJahr and the one-day records
                        // created in WerteSplitten.
                        this.krankmeldung.KrankJahr = this.krankmeldung.KrankVon.Date.Year;
                        this.krankmeldung.Gebucht= this.dateKrankVon.ZephirValue.Date.Year==this.personal.AktAbschlussJahr;
                        this.krankmeldung.Save();
                    }
                    // If the record is booked now or was booked when the dialog opened, the
                    // closings for the new range are refreshed. If it was booked before and had
                    // old dates, the old range is refreshed too.
                    if (this.krankmeldung.Gebucht || this.krankmeldungWarGebucht)
                    {
                        //Gesperrten Monat wurde verändert.
                        Zeitkonto.AktualisiereAbschlüsse(this.dateKrankVon.ZephirValue.Date, this.dateKrankBis.ZephirValue.Date, this.personal);
                        if (this.krankmeldungWarGebucht && alteVon != null && alteBis != null)
                        {
                            Zeitkonto.AktualisiereAbschlüsse(alteVon.Date, alteBis.Date, this.personal);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Every failure, including the validation messages thrown above, rolls back,
                    // shows a notification titled "Eingabefehler" and keeps the dialog open so the
                    // input can be corrected.
                    this.personal.dbConn.Rollback();
                    ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
                    e.Cancel = true;
                }
            }
        }

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit Dispose, not from the
			// finalizer path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Builds the layout and wires the two Leave handlers and the button clicks. lbWarnung
        /// starts hidden until SwitchModus(true) reveals it, and all input controls sit inside the
        /// group box.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpKrankmeldDialog = new System.Windows.Forms.GroupBox();
            this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lbWarnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobKrankmeldungsart = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.tbBuchungsjahr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbArztName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbArztFax = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbArztTel = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbArztVorwFax = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbArztVorw = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucAnschriftArzt = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateKrankBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateKrankVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.grpKrankmeldDialog.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpKrankmeldDialog
            // 
            this.grpKrankmeldDialog.BackColor = System.Drawing.SystemColors.Control;
            this.grpKrankmeldDialog.Controls.Add(this.tbBemerkungen);
            this.grpKrankmeldDialog.Controls.Add(this.lbWarnung);
            this.grpKrankmeldDialog.Controls.Add(this.cobKrankmeldungsart);
            this.grpKrankmeldDialog.Controls.Add(this.tbBuchungsjahr);
            this.grpKrankmeldDialog.Controls.Add(this.label9);
            this.grpKrankmeldDialog.Controls.Add(this.label6);
            this.grpKrankmeldDialog.Controls.Add(this.label8);
            this.grpKrankmeldDialog.Controls.Add(this.label7);
            this.grpKrankmeldDialog.Controls.Add(this.tbArztName);
            this.grpKrankmeldDialog.Controls.Add(this.tbArztFax);
            this.grpKrankmeldDialog.Controls.Add(this.tbArztTel);
            this.grpKrankmeldDialog.Controls.Add(this.tbArztVorwFax);
            this.grpKrankmeldDialog.Controls.Add(this.tbArztVorw);
            this.grpKrankmeldDialog.Controls.Add(this.label5);
            this.grpKrankmeldDialog.Controls.Add(this.label4);
            this.grpKrankmeldDialog.Controls.Add(this.label3);
            this.grpKrankmeldDialog.Controls.Add(this.ucAnschriftArzt);
            this.grpKrankmeldDialog.Controls.Add(this.label2);
            this.grpKrankmeldDialog.Controls.Add(this.label1);
            this.grpKrankmeldDialog.Controls.Add(this.dateKrankBis);
            this.grpKrankmeldDialog.Controls.Add(this.dateKrankVon);
            this.grpKrankmeldDialog.Location = new System.Drawing.Point(0, 0);
            this.grpKrankmeldDialog.Name = "grpKrankmeldDialog";
            this.grpKrankmeldDialog.Size = new System.Drawing.Size(456, 496);
            this.grpKrankmeldDialog.TabIndex = 0;
            this.grpKrankmeldDialog.TabStop = false;
            this.grpKrankmeldDialog.Text = "Krankmeldung";
            // 
            // tbBemerkungen
            // 
            this.tbBemerkungen.AcceptsReturn = true;
            this.tbBemerkungen.AcceptsTab = true;
            this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
            this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkungen.Location = new System.Drawing.Point(96, 376);
            this.tbBemerkungen.MaxLength = 65000;
            this.tbBemerkungen.Multiline = true;
            this.tbBemerkungen.Name = "tbBemerkungen";
            this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBemerkungen.Size = new System.Drawing.Size(352, 112);
            this.tbBemerkungen.TabForwardHandling = false;
            this.tbBemerkungen.TabIndex = 44;
            // 
            // lbWarnung
            // 
            this.lbWarnung.AutoSize = true;
            this.lbWarnung.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbWarnung.ForeColor = System.Drawing.Color.Red;
            this.lbWarnung.Location = new System.Drawing.Point(96, 472);
            this.lbWarnung.Name = "lbWarnung";
            this.lbWarnung.Size = new System.Drawing.Size(144, 15);
            this.lbWarnung.TabIndex = 45;
            this.lbWarnung.Text = "Nachträgliche Korrektur";
            this.lbWarnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbWarnung.Visible = false;
            // 
            // cobKrankmeldungsart
            // 
            this.cobKrankmeldungsart.IsReadOnly = false;
            this.cobKrankmeldungsart.Location = new System.Drawing.Point(99, 96);
            this.cobKrankmeldungsart.Name = "cobKrankmeldungsart";
            this.cobKrankmeldungsart.SelectedID = 0;
            this.cobKrankmeldungsart.Size = new System.Drawing.Size(349, 23);
            this.cobKrankmeldungsart.Sorted = true;
            this.cobKrankmeldungsart.TabIndex = 3;
            this.cobKrankmeldungsart.ZJsonSupport = true;
            // 
            // tbBuchungsjahr
            // 
            this.tbBuchungsjahr.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuchungsjahr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBuchungsjahr.Location = new System.Drawing.Point(96, 24);
            this.tbBuchungsjahr.Name = "tbBuchungsjahr";
            this.tbBuchungsjahr.Size = new System.Drawing.Size(72, 21);
            this.tbBuchungsjahr.TabIndex = 43;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 91);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 32);
            this.label9.TabIndex = 41;
            this.label9.Text = "Art der Krankmeldung";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(84, 21);
            this.label6.TabIndex = 40;
            this.label6.Text = "Buchungsjahr";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 376);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(85, 21);
            this.label8.TabIndex = 38;
            this.label8.Text = "Bemerkungen";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 174);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 21);
            this.label7.TabIndex = 37;
            this.label7.Text = "Nachname";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbArztName
            // 
            this.tbArztName.BackColor = System.Drawing.SystemColors.Window;
            this.tbArztName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArztName.Location = new System.Drawing.Point(96, 174);
            this.tbArztName.Name = "tbArztName";
            this.tbArztName.Size = new System.Drawing.Size(352, 21);
            this.tbArztName.TabIndex = 4;
            // 
            // tbArztFax
            // 
            this.tbArztFax.BackColor = System.Drawing.SystemColors.Window;
            this.tbArztFax.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArztFax.Location = new System.Drawing.Point(200, 344);
            this.tbArztFax.Name = "tbArztFax";
            this.tbArztFax.Size = new System.Drawing.Size(248, 21);
            this.tbArztFax.TabIndex = 9;
            // 
            // tbArztTel
            // 
            this.tbArztTel.BackColor = System.Drawing.SystemColors.Window;
            this.tbArztTel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArztTel.Location = new System.Drawing.Point(200, 312);
            this.tbArztTel.Name = "tbArztTel";
            this.tbArztTel.Size = new System.Drawing.Size(248, 21);
            this.tbArztTel.TabIndex = 7;
            // 
            // tbArztVorwFax
            // 
            this.tbArztVorwFax.BackColor = System.Drawing.SystemColors.Window;
            this.tbArztVorwFax.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArztVorwFax.Location = new System.Drawing.Point(96, 344);
            this.tbArztVorwFax.Name = "tbArztVorwFax";
            this.tbArztVorwFax.Size = new System.Drawing.Size(104, 21);
            this.tbArztVorwFax.TabIndex = 8;
            // 
            // tbArztVorw
            // 
            this.tbArztVorw.BackColor = System.Drawing.SystemColors.Window;
            this.tbArztVorw.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArztVorw.Location = new System.Drawing.Point(96, 312);
            this.tbArztVorw.Name = "tbArztVorw";
            this.tbArztVorw.Size = new System.Drawing.Size(104, 21);
            this.tbArztVorw.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 344);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(26, 21);
            this.label5.TabIndex = 31;
            this.label5.Text = "Fax";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 312);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 21);
            this.label4.TabIndex = 30;
            this.label4.Text = "Telefon";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label3.Location = new System.Drawing.Point(8, 144);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 21);
            this.label3.TabIndex = 25;
            this.label3.Text = "Behandelnder Arzt:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAnschriftArzt
            // 
            this.ucAnschriftArzt.Location = new System.Drawing.Point(8, 208);
            this.ucAnschriftArzt.Name = "ucAnschriftArzt";
            this.ucAnschriftArzt.Size = new System.Drawing.Size(440, 96);
            this.ucAnschriftArzt.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(192, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 21);
            this.label2.TabIndex = 23;
            this.label2.Text = "Bis";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.Location = new System.Drawing.Point(8, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 21);
            this.label1.TabIndex = 22;
            this.label1.Text = "Von";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateKrankBis
            // 
            this.dateKrankBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateKrankBis.Location = new System.Drawing.Point(235, 56);
            this.dateKrankBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateKrankBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateKrankBis.Name = "dateKrankBis";
            this.dateKrankBis.Size = new System.Drawing.Size(88, 21);
            this.dateKrankBis.TabIndex = 2;
            this.dateKrankBis.Leave += new System.EventHandler(this.dateKrankBis_Leave);
            // 
            // dateKrankVon
            // 
            this.dateKrankVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateKrankVon.Location = new System.Drawing.Point(99, 56);
            this.dateKrankVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateKrankVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateKrankVon.Name = "dateKrankVon";
            this.dateKrankVon.Size = new System.Drawing.Size(88, 21);
            this.dateKrankVon.TabIndex = 1;
            this.dateKrankVon.Leave += new System.EventHandler(this.dateKrankVon_Leave);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(280, 504);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(80, 24);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "OK";
            this.buOK.Click += new System.EventHandler(this.buKrankOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(368, 504);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buKrankAbbrechen_Click);
            // 
            // KrankmeldungDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(458, 535);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.grpKrankmeldDialog);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "KrankmeldungDialog";
            this.Text = "Krankmeldung";
            this.grpKrankmeldDialog.ResumeLayout(false);
            this.grpKrankmeldDialog.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
