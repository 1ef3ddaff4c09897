using DatabaseLibrary;
using PersonalModul;
using ProjektModul;
using ProjektModul.Aufgaben;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using Fenvito.Personen;
using WindowsControlLibrary.Misc;
using sp = WindowsControlLibrary.Globalization.Sprachtools;
using System;
using System.Windows.Forms;

namespace PIMModul
{
    #region Klasse TerminDialog

    public partial class TerminDialog
    {
        #region Member  

        private string exceptiontext = sp.Translate("Fehler");

        #endregion

        #region Konstruktor

        public TerminDialog(Termin Term)
        {
            InitializeComponent();
            termin = Term;

            cobPriorität.Items.AddRange(PIMModul.Priorität.GetValues());
            cobPriorität.SelectedItem = PIMModul.Priorität.Mittel;
            riTermineText.FontVorgabe(WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.Termine);

            cbOhneUhrzeit_CheckedChanged(this, EventArgs.Empty);
            MaskenLaden();

            var uhr = Sprachtools.TranslateDom(WindowsControlLibrary.Globalization.Domain.Zeit, "Uhr");
            var uhrFormat = $"HH:mm '{uhr}'";
            dateAnfangsuhrzeit.CustomFormat = uhrFormat;
            dateEndeuhrzeit.CustomFormat = uhrFormat;
            dateUhrzeitErinnerung.CustomFormat = uhrFormat;
        }

        #endregion

        #region Eigenschaften

        public System.Collections.Generic.List<int> SyncedTermine { get; set; }

        public System.Collections.Generic.List<(int TerminID, int UserID)> SchwebendSyncedTermine { get; set; }

        #endregion

        #region Methoden

        private void MaskenLaden()
        {
            ucAnschrift.Anschrift        = termin.Anschrift;
            tbBetreff.Text               = termin.Betreff;
            if (Converter.IsRichText(termin.Bemerkungen))
                riTermineText.Rtf = termin.Bemerkungen;
            else
                riTermineText.Text = termin.Bemerkungen;

            ucTeilnehmer.TeilnehmerTyp = termin.TeilnehmerTyp;
            ucTeilnehmer.DatensatzID = termin.TeilnehmerID;
            ucTeilnehmer.AnsprechpartnerID = termin.AnsprechpartnerID;
            ucUser.UserID = termin.User_ID;

            cbErledigt.Checked           = termin.Erledigt;
            cbErinnerung.Checked         = termin.Erinnerung;
            cbSound.Checked              = termin.Sound;
            cbUhrzeit.Checked            = !termin.OhneUhrzeit;
            
            cobPriorität.SelectedItem    = termin.Priorität;
            ucProjekt.DatensatzID        = termin.ProjektID;
            ucAufgaben.AufgabenID        = termin.AufgabenID;
            raPrivat.Checked             = termin.IstPrivat;
            raÖffentlich.Checked         = !termin.IstPrivat;
            dateDatumAm.ZephirValue      = termin.Datum;
            dateErinnerung.ZephirValue   = termin.TerminErinnerung;
            cbPeriodisch.Checked         = termin.Periodisch;
            
            if (termin.Periodisch)
            {
                datefolgeterm                = termin.Datum.Date.AddDays(termin.Anzahltage);
                datePeriodisch.ZephirValue   = new ZephirDate(datefolgeterm);
            }
            dateAnfangsuhrzeit.Text          = termin.TerminBeginn.ToShortTimeString();
            dateEndeuhrzeit.Text             = termin.TerminEnde.ToShortTimeString();
            dateUhrzeitErinnerung.Text       = termin.TerminErinnerung != null ? termin.TerminErinnerung.Date.ToShortTimeString() : "";
            geladen = true;
        }

        private bool Speichern()
        {
            if (dateDatumAm.ZephirValue == null)
            {
                exceptiontext         = sp.Translate("Eingabefehler");
                throw new ApplicationException(sp.Translate("Bitte korrgieren Sie Ihre Eingabe, es muss ein Datum vorhanden sein."));
            }
            
            if (cbUhrzeit.Checked)
            {
                if (dateAnfangsuhrzeit.Value > dateEndeuhrzeit.Value)
                    throw new ApplicationException(sp.Translate("Bitte korrgieren Sie Ihre Eingabe.\nDie Endzeit ist kleiner als die Terminuhrzeit."));
                if (dateUhrzeitErinnerung.Value.TimeOfDay > dateAnfangsuhrzeit.Value.TimeOfDay && cbErinnerung.Checked == true && dateDatumAm.ZephirValue == dateErinnerung.ZephirValue)
                {
                    exceptiontext = sp.Translate("Eingabefehler");
                    throw new ApplicationException(sp.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDie Erinnerungsuhrzeit des Termines ist größer als die Terminuhrzeit."));
                }
            }
            
            if (cbPeriodisch.Checked == true && datePeriodisch.ZephirValue == null)
                throw new ApplicationException(sp.Translate("Bitte geben Sie ein Datum für den periodischen Termin ein."));
            
            if (cbPeriodisch.Checked == true && datePeriodisch.ZephirValue <= dateDatumAm.ZephirValue)
                throw new ApplicationException(sp.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas periodische Termindatum ist kleiner oder gleich dem Termindatum."));

            if (ucUser.Mitarbeiter == null)
                throw new ApplicationException(sp.Translate("Bitte geben Sie einen Benutzer an."));
            
            if (cbErinnerung.Checked == true && dateErinnerung.ZephirValue != null && dateDatumAm.ZephirValue < dateErinnerung.ZephirValue)
            {
                exceptiontext = sp.Translate("Eingabefehler");
                throw new ApplicationException(sp.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Datum der Erinnerung liegt über dem des Termines."));
            }

            if (termin.IsNew || datumgeändert)
            {
                Tageseinträge teil = new Tageseinträge(User.Current, dateDatumAm.ZephirValue.Date, true);
                // the times on the appointment's day (the time fields keep the day they were filled on)
                DateTime beginn = dateDatumAm.ZephirValue.Date.Add(dateAnfangsuhrzeit.Value.TimeOfDay), ende = dateDatumAm.ZephirValue.Date.Add(dateEndeuhrzeit.Value.TimeOfDay);
                
                foreach (Termin termina in teil.TListe)
                {
                    if (termina.User_ID == termin.User_ID && termina.ID != termin.ID && !termina.OhneUhrzeit && cbUhrzeit.Checked)
                    {
                        if (   beginn >= termina.TerminBeginn && beginn <= termina.TerminEnde
                            || ende   >= termina.TerminBeginn && ende   <= termina.TerminEnde && termina.ID != termin.ID)
                        {
                            exceptiontext = sp.Translate("Terminüberschneidung");
                            if (MessageBox.Show(this, sp.Translate("Dieser Termin überschneidet sich mit Termin:\n\n'{0}' am {1}\nvon {2} Uhr bis {3} Uhr.\n\nMöchten Sie trotzdem fortfahren?", termina.Betreff, termina.Datum.Date.ToShortDateString(), termina.TerminBeginn.ToShortTimeString(), termina.TerminEnde.ToShortTimeString()), exceptiontext, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return false;
                        }
                    }
                }
            }

            
            termin.User_ID            = ucUser.UserID;
            termin.ProjektID          = ucProjekt.DatensatzID;
            termin.AufgabenID         = ucAufgaben.AufgabenID;
            termin.Betreff            = tbBetreff.Text;
            termin.Bemerkungen        = riTermineText.Text != "" ? riTermineText.Rtf : riTermineText.Text;
            termin.Erledigt           = cbErledigt.Checked;
            termin.Erinnerung         = cbErinnerung.Checked;
            termin.Sound              = cbSound.Checked;
            termin.IstPrivat          = raPrivat.Checked;
            termin.Periodisch         = cbPeriodisch.Checked;
            termin.Folgetermin        = cbPeriodisch.Checked;

            if (dateDatumAm.ZephirValue != null && cbPeriodisch.Checked)
                termin.Anzahltage     = (datePeriodisch.ZephirValue.Date - dateDatumAm.ZephirValue.Date).Days;

            termin.TerminBeginn       = dateDatumAm.ZephirValue.Date.Add(dateAnfangsuhrzeit.Value.TimeOfDay);
            termin.TerminEnde         = termin.Datum.Date.Add(dateEndeuhrzeit.Value.TimeOfDay);

            termin.TerminErinnerung = dateErinnerung.ZephirValue != null ? new ZephirDate(dateErinnerung.ZephirValue.Date.Add(dateUhrzeitErinnerung.Value.TimeOfDay)) : null;
            termin.OhneUhrzeit        = !cbUhrzeit.Checked;
            termin.TeilnehmerTyp      = ucTeilnehmer.TeilnehmerTyp;
            termin.TeilnehmerID       = ucTeilnehmer.DatensatzID;
            termin.AnsprechpartnerID  = ucTeilnehmer.AnsprechpartnerID;
            termin.Priorität          = (PIMModul.Priorität)cobPriorität.SelectedItem;

            termin.Save();
            SyncedTermineAngleichen(termin);
            
            if (termin.Erledigt)
                return true;
            if (cbPeriodisch.Checked)
            {
                Tageseinträge teil = new Tageseinträge(User.Current, datePeriodisch.ZephirValue.Date, true);
                foreach (Termin termina in teil.TListe)
                {
                    if (termina.User_ID == termin.User_ID && termina.ID != termin.ID && !termina.OhneUhrzeit && cbUhrzeit.Checked && termin.TerminBeginn >= termina.TerminBeginn && termin.TerminEnde <= termina.TerminEnde && termina.ID != termin.ID && termina.Betreff != termin.Betreff && termina.TeilnehmerTyp != termin.TeilnehmerTyp && termina.TeilnehmerID != termin.TeilnehmerID)
                    {
                        exceptiontext = sp.Translate("Terminüberschneidung");
                        if (MessageBox.Show(this, sp.Translate("Der periodische Termin überschneidet sich mit Termin:\n\n'{0}' am {1}\nvon {2} Uhr bis {3} Uhr.\n\nMöchten Sie trotzdem fortfahren?", termina.Betreff, termina.Datum.Date.ToShortDateString(), termina.TerminBeginn.ToShortTimeString(), termina.TerminEnde.ToShortTimeString()), exceptiontext, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return true;
                    }
                }
                
                Termin termi = new Termin(termin);
                termi.Periodisch = true;
                if (dateDatumAm.ZephirValue != null && cbPeriodisch.Checked)
                    termi.Anzahltage = (datePeriodisch.ZephirValue.Date - dateDatumAm.ZephirValue.Date).Days;
                datefolgeterm = dateDatumAm.ZephirValue.Date.AddDays(termin.Anzahltage);
                termi.TerminBeginn = datefolgeterm;
                if (dateErinnerung.ZephirValue != null)
                {
                    datefolgeterm = termin.TerminErinnerung.Date.AddDays(termin.Anzahltage);
                    termi.TerminErinnerung = new ZephirDate(datefolgeterm);
                }
                termi.TerminBeginn = termi.TerminBeginn.Date.Add(termin.TerminBeginn.TimeOfDay);
                termi.TerminEnde = termi.TerminBeginn.Date.Add(dateEndeuhrzeit.Value.TimeOfDay);
                termi.Save();
                SyncedTermineAngleichen(termi);
            }
            return true;
        }

        private void SyncedTermineAngleichen(Termin orgTermin)
        {
            if (SyncedTermine == null) return;
            foreach (var TerminID in SyncedTermine)
            {
                var st = new Termin(User.Current, TerminID);
                var sd = new SendenAn(orgTermin.ID, User.Current.ID, st.User_ID);
                st.Delete();
                sd.Save();
            }
        }

        private void buTeilnehmeranschriftÜbernehmen_Click(object sender, EventArgs e)
        {
            IPerson person = null;

            if (tbAnsprechpartner.Text == "")
                person = ucTeilnehmer.Person;
            if (tbAnsprechpartner.Text != "")
                person = ucTeilnehmer.Ansprechpartner;

            if (person is object)
            {
                var anschrift = ucAnschrift.Anschrift;
                anschrift.Übernehmen(person.Kontaktdaten.Anschrift);
                ucAnschrift.Anschrift = anschrift;
            }
        }

        private void cbErinnerung_CheckedChanged(object sender, EventArgs e)
        {
            if (cbErinnerung.Checked == true)
            {
                dateErinnerung.Protected                = false;
                dateErinnerung.Visible                  = true;
                laUhrzeit.Visible                       = true;
                dateUhrzeitErinnerung.Visible           = true;
                cbSound.Visible                         = true;
                dateErinnerung.ZephirValue              = dateDatumAm.ZephirValue;
                dateUhrzeitErinnerung.Value             = cbUhrzeit.Checked ? dateAnfangsuhrzeit.Value : User.Current.Datenbankverbindung.GetDateTime();
            }
            
            if (cbErinnerung.Checked == false)
            {
                dateErinnerung.Protected      = true;
                dateErinnerung.Visible        = false;
                laUhrzeit.Visible             = false;
                dateUhrzeitErinnerung.Visible = false;
                cbSound.Visible               = false;
            }
        }

        private void cbOhneUhrzeit_CheckedChanged(object sender, EventArgs e)
        {
            dateAnfangsuhrzeit.Enabled = cbUhrzeit.Checked;
            dateEndeuhrzeit.Enabled    = cbUhrzeit.Checked;
            
            if (cbUhrzeit.Checked == false)
            {
                DateTime heute         = new DateTime(dateAnfangsuhrzeit.Value.Year, dateAnfangsuhrzeit.Value.Month, dateAnfangsuhrzeit.Value.Day, 0, 0, 0);
                dateAnfangsuhrzeit.Value = heute;
                dateEndeuhrzeit.Value    = heute;
            }
        }

        private void cbPeriodisch_CheckedChanged(object sender, EventArgs e)
        {
            if (cbPeriodisch.Checked == false)
            {
                datePeriodisch.Protected    = true;
                datePeriodisch.ZephirValue  = null;
            }
            if (cbPeriodisch.Checked == true)
            {
                datePeriodisch.Protected    = false;
                if (termin != null)
                    datePeriodisch.ZephirValue  = new ZephirDate(termin.Datum.Date.AddDays(termin.Anzahltage));
                else if (dateDatumAm.ZephirValue != null)
                    datePeriodisch.ZephirValue = new ZephirDate(dateDatumAm.ZephirValue.Date.AddDays(termin.Anzahltage));
            }
        }

        private void dateAnfangsuhrzeit_ValueChanged(object sender, EventArgs e)
        {
            if (geladen == true)
            {
                dateEndeuhrzeit.Value       = dateAnfangsuhrzeit.Value.Add(termin.TerminEnde - termin.TerminBeginn);
                termin.TerminBeginn         = dateAnfangsuhrzeit.Value;
                termin.TerminEnde           = dateEndeuhrzeit.Value;
                datumgeändert               = true;
            }
        }

        private void dateDatumAm_Changed(object sender, EventArgs e)
        {
            if (geladen == true)
            {
                datumgeändert = true;
            }
        }

        private void dateEndeuhrzeit_ValueChanged(object sender, EventArgs e)
        {
            if (geladen == true)
            {
                termin.TerminBeginn = dateAnfangsuhrzeit.Value;
                termin.TerminEnde   = dateEndeuhrzeit.Value;
                datumgeändert       = true;
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (DialogResult == DialogResult.OK)
            {
                try
                {
                    if (!ValidateAllControls(this))
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (!Speichern())
                        e.Cancel = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, exceptiontext);
                    e.Cancel = true;
                }
            }
        }

        #endregion

        #region Ereignisbehandler
        private void ucTeilnehmer_AuswahlGeändert(object sender, EventArgs e)
        {
            tbAnsprechpartner.Text = ucTeilnehmer.Ansprechpartner is null ? "" : ucTeilnehmer.Ansprechpartner.VollName;
        }
        #endregion
    }

    #endregion

}
