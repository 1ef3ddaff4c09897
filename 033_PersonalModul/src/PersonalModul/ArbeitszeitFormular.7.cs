/*
 * Shows a month's time account on the overview tab and opens print previews for the person or
 * agency worker loaded in the form. The fields personal and leiharbeiter hold the shared state:
 * personal is checked first, so when both are set only the employee is used. A change of year
 * refills the month combo box from the closed months of that year and then reloads the account,
 * while a change of month only reloads it. Druck pops up a print menu under the print button, and
 * Einzeldruck builds a parameter list for the selected tab and opens it in a preview window.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
    ///<summary>
    ///Arbeitszeitformular Fremdpersonal-Daten
    ///</summary>
    public partial class ArbeitszeitFormular : ZephirBaseForm
    {
        ///<summary>
        ///Laden des Zeitkontos im Tabpage Zeitkonto
        ///</summary>
        private void ÜbersichtsZeitKontoLoden()
        {
            //wenn Jahr und Monat ausgefüllt sind
            if (cobÜbersichtJahr.Text.Length > 0 && cobÜbersichtMonat.Text.Length > 0)
            {
                //initialisieren
                int Jahr = 0;
                // Both stay 0 unless filled below; the outer condition already needs text in both
                // combo boxes, so both inner branches run. A year that is not a number makes
                // int.Parse throw.
                int Mon = 0;

                //Wird das Jahr angezeigt ?
                if (cobÜbersichtJahr.Text.Length > 0)
                {
                    //Daten holen
                    Jahr = int.Parse(cobÜbersichtJahr.Text);
                }
                //Wird der Monat angezeigt ?
                if (cobÜbersichtMonat.Text.Length > 0)
                {
                    // The month combo box holds names, so the name is turned back into a number
                    // from 1 to 12.
                    Mon = MonatNameZuNummer(cobÜbersichtMonat.Text);

                    // A name not found in monatsNamen gives 0, and the method stops with the text
                    // boxes still showing the previous values.
                    if ( Mon == 0)
                        return;
                }

                // Only one of these two lists is created, depending on which branch below runs.
                PersonalModul.Arbeitszeiterfassung.ZeitkontoListe zktosoll;
                PersonalModul.Arbeitszeiterfassung.ZeitkontoListe zktolei;
                //Personal anzeigen ?
                if (personal != null)
                {
                    // The list is built for the employee, year and month; the employee branch wins
                    // if an agency worker is also set.
                    zktosoll = new PersonalModul.Arbeitszeiterfassung.ZeitkontoListe(personal, Jahr, Mon);
                    // Each item overwrites the same five text boxes, so the last item's values
                    // stay visible. An empty list leaves the old texts untouched.
                    foreach (PersonalModul.Arbeitszeiterfassung.Zeitkonto item in zktosoll.ZeitKontoListe)
                    {
                        tbÜbersichtSollstunden.Text = PersonalModul.Arbeitszeiterfassung.Zeitkonto.StundenToString(item.sollstundenmonat);
                        tbÜbsersichtIststunden.Text = PersonalModul.Arbeitszeiterfassung.Zeitkonto.StundenToString(item.iststundenmonat);
                        tbÜbsersichtFehlstunden.Text = PersonalModul.Arbeitszeiterfassung.Zeitkonto.StundenToString(item.fehlstundenmonat);
                        tbÜbersichtDiffernzstunden.Text = PersonalModul.Arbeitszeiterfassung.Zeitkonto.StundenToString(item.stundendiffernzmonat);
                        // The overtime box shows the carried-over overtime, not a monthly figure.
                        tbÜbersichtüberstunden.Text = PersonalModul.Arbeitszeiterfassung.Zeitkonto.StundenToString( item.überstundenvortrag);
                        
                    }
                }
                //Leiharbeiter anzeigen ?
                else if (leiharbeiter != null)
                {                    
                    // Same display as the employee branch, with the list built for the agency
                    // worker.
                    zktolei = new PersonalModul.Arbeitszeiterfassung.ZeitkontoListe(leiharbeiter, Jahr, Mon);
                    foreach (PersonalModul.Arbeitszeiterfassung.Zeitkonto item in zktolei.ZeitKontoListe)
                    {
                        tbÜbersichtSollstunden.Text =   PersonalModul.Arbeitszeiterfassung.Zeitkonto.StundenToString(item.sollstundenmonat);
                        tbÜbsersichtIststunden.Text =   PersonalModul.Arbeitszeiterfassung.Zeitkonto.StundenToString(item.iststundenmonat);
                        tbÜbsersichtFehlstunden.Text =  PersonalModul.Arbeitszeiterfassung.Zeitkonto.StundenToString(item.fehlstundenmonat);
                        tbÜbersichtDiffernzstunden.Text = PersonalModul.Arbeitszeiterfassung.Zeitkonto.StundenToString(item.stundendiffernzmonat);
                        tbÜbersichtüberstunden.Text =   PersonalModul.Arbeitszeiterfassung.Zeitkonto.StundenToString(item.überstundenvortrag);
                    }                    
                }
            }
        }

        ///<summary>
        ///Combobox in der Übersicht mit Monaten füllen
        ///</summary>
        private void ÜbersichtsComboBoxMonatLaden()
        {
            // The list is cleared first, so an early return below leaves the month combo box empty
            // rather than holding months of another year.
            cobÜbersichtMonat.Items.Clear();

            // Receives the month numbers that have a closing in the chosen year.
            int[] aMonate = null;
            
            //initialisieren
            int Jahr = 0;

            //Jahr ausgewählt ?
            if (personal != null && cobÜbersichtJahr.Text.Length > 0)
            {                
                //Daten holen
                Jahr = int.Parse(cobÜbersichtJahr.Text);
            }
            //Jahr ausgewählt ?
            if (leiharbeiter != null &&  cobÜbersichtJahr.Text.Length > 0)
            {             
                //Daten holen
                Jahr = int.Parse(cobÜbersichtJahr.Text);
            }
            // Jahr is still 0 when no employee or agency worker is loaded or no year is chosen, so
            // no closings are looked up.
            if (Jahr <= 2)
                return;
            

            // The loop below treats each entry as a month number from 1 to 12.
            aMonate = Monatsabschluss.AlleAbschlüsseDesJahres(Jahr);

            // A null result leaves the combo box empty.
            if (aMonate != null)
            {
                // iB counts down, but the index aMonate.Length - iB counts up, so months are added
                // in array order; with 3 entries iB is 3, 2, 1 and the indices are 0, 1, 2.
                for (int iB = aMonate.Length; iB > 0; iB--)
                {
                    // A month number outside 1 to 12 gives an index outside monatsNamen, and the
                    // indexer throws.
                    string strMonat = MonatNummerZuName(aMonate[aMonate.Length - iB]);
                    // Months that appear more than once in the array are added only once.
                    if (!cobÜbersichtMonat.Items.Contains(strMonat))
                        cobÜbersichtMonat.Items.Add(strMonat);
                }
            }
        }

        ///<summary>
        ///Monanummer in String convertieren
        ///</summary>
        ///<returns>string Monatsname</returns>
        private string MonatNummerZuName(int num)
        {
            // Maps a month number 1 to 12 to index num - 1 in monatsNamen. This pairs up with
            // MonatNameZuNummer, which returns index + 1.
            return monatsNamen[num - 1];
        }
        ///<summary>
        ///Monatsname in Nummer convertieren
        ///</summary>
        ///<returns>int Monatsnummer</returns>
        private int MonatNameZuNummer(string name)
        {
            // Searches exactly the first 12 entries, so monatsNamen must hold at least 12 names.
            for (int i = 0; i < 12; i++)
            {
                // Equals compares exactly, so the name must match the entry character for
                // character, including case.
                if (monatsNamen[i].Equals(name))
                {
                    // Returns 1 to 12, one more than the list index, so the result is a month
                    // number and not an index. MonatNummerZuName reverses this with num - 1.
                    return (i + 1);
                }
            }
            // 0 means the name was not found; ÜbersichtsZeitKontoLoden stops when it gets this
            // value.
            return 0;
        }

        /// <summary>
        /// The months are reloaded before the account, so the account load uses a month combo box
        /// filled for the new year.
        /// </summary>
        private void cobÜbersichtJahr_ContentChanged(object sender, System.EventArgs e)
        {
            //laden des Monats in die Combobox
            ÜbersichtsComboBoxMonatLaden();

            //Daten holen
            ÜbersichtsZeitKontoLoden();
        }

        /// <summary>
        /// Changing only the month keeps the month list and reloads the account figures for the new
        /// selection.
        /// </summary>
        private void cobÜbersichtMonat_ContentChanged(object sender, System.EventArgs e)
        {
            //Daten holen
            ÜbersichtsZeitKontoLoden();
        }

        /// <summary>
        /// Opens the print context menu just below the print button and moves the mouse pointer
        /// onto it.
        /// </summary>
        private void Druck()
        {
            Point pPos;

            // The button rectangle is in client coordinates of this form, the same system used by
            // cmdrucken.Show below.
            Rectangle rpos = buDrucken.Rectangle;
            // The menu point lies 3 pixels under the button's bottom edge; for a button at X 100,
            // Y 50 with height 20 this gives (100, 73).
            pPos = new Point(rpos.X, buDrucken.Rectangle.Y + buDrucken.Rectangle.Height + 3);

            // The mouse pointer needs screen coordinates, so the point moved 10 pixels right and
            // down is converted with PointToScreen; in the example the client point is (110, 83).
            System.Windows.Forms.Cursor.Position = PointToScreen(new Point(pPos.X + 10, (pPos.Y + 10)));

            this.buDrucken.Enabled = true;
            // Show takes the point in this form's client coordinates, so pPos is passed without
            // conversion.
            this.cmdrucken.Show(this, pPos);
        }

        ///<summary>
        ///Einzelnen Monat drucken in Abhängigkeit Ressoucetyp&Ressource 
        ///</summary>
        private void Einzeldruck()
        {
            // The printed month is the month after the last monthly closing; a closing in December
            // gives January of the following year.
            DateTime dtDatum;
            ArrayList pparams;

            //Mitarbeiter drucken        
            if (this.personal != null)
            {
                //ermitteln des Monats nach dem letzten Monatsabschluss
                dtDatum = personal.dtAbschlussmonat.AddMonths(1);

                #region Anwesenheitsliste
                //Ausdruck Anwesenheitsliste
                if (tcFormular.SelectedTab == tpAnwesenheiten)
                {
                    // Attendance list parameters: employee ID, month, year, name and personnel
                    // number.
                    pparams = new System.Collections.ArrayList(5);
                    pparams.Add(new FormularModul.FormParam("PersID", this.personal.ID));
                    pparams.Add(new FormularModul.FormParam("Monat", dtDatum.Month));
                    pparams.Add(new FormularModul.FormParam("Jahr", dtDatum.Year));
                    pparams.Add(new FormularModul.FormParam("Name", this.personal.VollName));
                    pparams.Add(new FormularModul.FormParam("PersNummer", this.personal.Nummer));
                    // The fourth constructor argument differs per printout in this method: 1
                    // attendance, 2 vacation, 3 absences, 4 time account for employees, 5
                    // attendance and 6 time account for agency workers.
                    FormularModul.PreviewForm pvForm = new FormularModul.PreviewForm(user, 12, 1, 1, 0, pparams);
                    pvForm.Caption = "Zeitwirtschaft/Anwesenheiten : " + personal.Nummer + " " + personal.VollName;
                    // The preview opens as an MDI child window related to this form.
                    WindowsControlLibrary.Base.MdiHelper.AddChild(pvForm, this);
                }
                #endregion
                #region Urlaubsliste
                //Ausdruck Urlaubsliste
                else if (tcFormular.SelectedTab == tpUrlaub)
                {                    
                    //Urlaub aktuelles Jahr und Gesamtrestanspruch ermitteln
                    Urlaubsliste ulaktjahr = new Urlaubsliste(this.personal,false);

                    // Both sums start at 0 and stay 0 when no vacation entries are found.
                    decimal vmurlaub = 0;
                    decimal aktmurlaub = 0; 
                    //Vormonate berechnen, wenn der Monat nicht der Januar ist
                    if (dtDatum.Month > 1)
                    {
                        // The range runs from the start of the year to the end of the month before
                        // dtDatum; for April this is January 1 to March 31.
                        DateTime start = new DateTime(dtDatum.Year, 1, 1);
                        // This is only built for months after January, since month 0 is not a
                        // valid DateTime month.
                        DateTime ende = new DateTime(dtDatum.Year, dtDatum.Month - 1, DateTime.DaysInMonth(dtDatum.Year, dtDatum.Month - 1));

                        Urlaubsliste ulist = new Urlaubsliste(this.personal, start, ende);
                        //Urlaubstage in den vormonate ermitteln
                        foreach (Urlaub item in ulist.UListe)
                        {
                            // Adds up the vacation length of every entry in the earlier months of
                            // the year.
                            vmurlaub = vmurlaub + item.Urlaubslänge;
                        }
                    }
                    //Urlaub im Monat holen 
                    Urlaubsliste ulaktmonat = new Urlaubsliste(this.personal, dtDatum.Month, dtDatum.Year);
                    //Urlaubstage im Monat ermitteln
                    foreach (Urlaub item in ulaktmonat.UListe)
                    {
                        // Adds up the vacation length of every entry in the printed month itself.
                        aktmurlaub = aktmurlaub + item.Urlaubslänge;
                    }
                    //Formularparameter definieren und Formular laden
                    pparams = new System.Collections.ArrayList(7);
                    pparams.Add(new FormularModul.FormParam("PersID", this.personal.ID));
                    pparams.Add(new FormularModul.FormParam("Monat", dtDatum.Month));
                    pparams.Add(new FormularModul.FormParam("Jahr", dtDatum.Year));
                    pparams.Add(new FormularModul.FormParam("UVormonate", vmurlaub));
                    pparams.Add(new FormularModul.FormParam("UaktMonat", aktmurlaub));
                    // Remaining entitlement from the list built for the employee with the flag
                    // false.
                    pparams.Add(new FormularModul.FormParam("URestanspruch", ulaktjahr.Resttage));                    
                    // The total is reduced by the employee's RestVJ; a Gesamt of 32 with RestVJ 2
                    // sends 30.
                    pparams.Add(new FormularModul.FormParam("Gesamturlaub", (ulaktjahr.Gesamt-personal.RestVJ)));                    

                    FormularModul.PreviewForm pvForm = new FormularModul.PreviewForm(user, 12, 1, 2, 0, pparams);
                    pvForm.Caption = "Zeitwirtschaft/Urlaub : " + personal.Nummer + " " + personal.VollName;
                    WindowsControlLibrary.Base.MdiHelper.AddChild(pvForm, this);                    
                }
                #endregion
                #region Fehlzeitliste
                //Ausdruck Fehlzeitliste
                else if (tcFormular.SelectedTab == tpFehlzeiten)
                {
                    pparams = new System.Collections.ArrayList(5);
                    pparams.Add(new FormularModul.FormParam("PersID", this.personal.ID));
                    pparams.Add(new FormularModul.FormParam("Monat", dtDatum.Month));
                    pparams.Add(new FormularModul.FormParam("Jahr", dtDatum.Year));
                    pparams.Add(new FormularModul.FormParam("Name", this.personal.VollName));
                    pparams.Add(new FormularModul.FormParam("PersNummer", this.personal.Nummer));
                    FormularModul.PreviewForm pvForm = new FormularModul.PreviewForm(user, 12, 1, 3, 0, pparams);
                    pvForm.Caption = "Zeitwirtschaft/Fehlzeiten : " + personal.Nummer + " " + personal.VollName; 
                    WindowsControlLibrary.Base.MdiHelper.AddChild(pvForm, this);
                }
                #endregion
                #region  Ausdruck Zeitkonto
                //Ausdruck Zeitkonto
                else if (tcFormular.SelectedTab == tpZeitkonto)
                {
                    // The figures come from the time account tab's text boxes, not from the
                    // overview boxes, and are turned back into hour values with StringToStunden.
                    pparams = new System.Collections.ArrayList(9);
                    pparams.Add(new FormularModul.FormParam("PersID", this.personal.ID));
                    pparams.Add(new FormularModul.FormParam("Monat", dtDatum.Month));
                    pparams.Add(new FormularModul.FormParam("Jahr", dtDatum.Year));
                    // StringToStunden reverses the StundenToString format used to fill such boxes.
                    pparams.Add(new FormularModul.FormParam("sollmonat", PersonalModul.Arbeitszeiterfassung.Zeitkonto.StringToStunden(this.tbSoll.Text)));
                    pparams.Add(new FormularModul.FormParam("istmonat", PersonalModul.Arbeitszeiterfassung.Zeitkonto.StringToStunden(this.tbIst.Text)));
                    // The absence hours for month and year are sent only for employees; the agency
                    // worker account printout below has no absence parameters.
                    pparams.Add(new FormularModul.FormParam("fehlmonat", PersonalModul.Arbeitszeiterfassung.Zeitkonto.StringToStunden(this.tbFehl.Text)));
                    pparams.Add(new FormularModul.FormParam("solljahr", PersonalModul.Arbeitszeiterfassung.Zeitkonto.StringToStunden(this.tbSollJahr.Text)));
                    pparams.Add(new FormularModul.FormParam("istjahr", PersonalModul.Arbeitszeiterfassung.Zeitkonto.StringToStunden(this.tbIstJahr.Text)));
                    pparams.Add(new FormularModul.FormParam("fehljahr", PersonalModul.Arbeitszeiterfassung.Zeitkonto.StringToStunden(this.tbFehlJahr.Text)));
                    FormularModul.PreviewForm pvForm = new FormularModul.PreviewForm(user, 12, 1, 4, 0, pparams);
                    pvForm.Caption = "Zeitwirtschaft/Zeitkonto : " + personal.Nummer + " " + personal.VollName;
                    WindowsControlLibrary.Base.MdiHelper.AddChild(pvForm, this);
                }
                #endregion                               
            }
            //Leiharbeiter drucken
            else if (this.leiharbeiter != null)
            {
                //ermitteln des Monats nach dem letzten Monatsabschluss
                dtDatum = leiharbeiter.dtAbschlussmonat.AddMonths(1);

                #region Anwesenheitsliste
                //Ausdruck Anwesenheitsliste
                if (tcFormular.SelectedTab == tpAnwesenheiten)
                {
                    // The wait cursor is only set for agency workers and is reset at the end of
                    // this method.
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    // Agency worker parameters use LeihArbID and Leihnummer in place of PersID and
                    // PersNummer.
                    pparams = new System.Collections.ArrayList(5);                    
                    pparams.Add(new FormularModul.FormParam("Monat", dtDatum.Month));
                    pparams.Add(new FormularModul.FormParam("Jahr", dtDatum.Year));
                    pparams.Add(new FormularModul.FormParam("LeihArbID", this.leiharbeiter.ID));
                    pparams.Add(new FormularModul.FormParam("Name", this.leiharbeiter.VollName));
                    pparams.Add(new FormularModul.FormParam("Leihnummer", this.leiharbeiter.Nummer));
                    FormularModul.PreviewForm pvForm = new FormularModul.PreviewForm(user, 12, 1, 5, 0, pparams);
                    pvForm.Caption = "Zeitwirtschaft/Anwesenheiten : " + leiharbeiter.Nummer + " " + leiharbeiter.VollName;
                    WindowsControlLibrary.Base.MdiHelper.AddChild(pvForm, this);                    
                }
                #endregion
                #region Ausdruck Zeitkonto
                //Ausdruck Zeitkonto
                else if (tcFormular.SelectedTab == tpZeitkonto)
                {
                    // The wait cursor is set before the parameters are built and reset at the end
                    // of the method.
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    // Seven parameters: ID, month, year, and target and actual hours for month and
                    // year.
                    pparams = new System.Collections.ArrayList(7);
                    pparams.Add(new FormularModul.FormParam("LeihArbID", this.leiharbeiter.ID));
                    pparams.Add(new FormularModul.FormParam("Monat", dtDatum.Month));
                    pparams.Add(new FormularModul.FormParam("Jahr", dtDatum.Year));
                    pparams.Add(new FormularModul.FormParam("sollmonat", PersonalModul.Arbeitszeiterfassung.Zeitkonto.StringToStunden(this.tbSoll.Text)));
                    pparams.Add(new FormularModul.FormParam("istmonat", PersonalModul.Arbeitszeiterfassung.Zeitkonto.StringToStunden(this.tbIst.Text)));
                    pparams.Add(new FormularModul.FormParam("solljahr", PersonalModul.Arbeitszeiterfassung.Zeitkonto.StringToStunden(this.tbSollJahr.Text)));
                    pparams.Add(new FormularModul.FormParam("istjahr", PersonalModul.Arbeitszeiterfassung.Zeitkonto.StringToStunden(this.tbIstJahr.Text)));
                    FormularModul.PreviewForm pvForm = new FormularModul.PreviewForm(user, 12, 1, 6, 0, pparams);
                    pvForm.Caption = "Zeitwirtschaft/Zeitkonto : " + leiharbeiter.Nummer + " " + leiharbeiter.VollName;
                    WindowsControlLibrary.Base.MdiHelper.AddChild(pvForm, this);
                }
                #endregion
                #region Urlaubsliste
                //Ausdruck Urlaubsliste
                else if (tcFormular.SelectedTab == tpUrlaub)
                {
                    // For agency workers the vacation tab only shows a message; no preview is
                    // opened.
                    System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Für Fremdpersonal können keine Urlaubsdaten gedruckt werden.") ,Sprachtools.Translate("Drucken"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                #endregion
                #region Fehlzeitliste
                //Ausdruck Fehlzeitliste
                else if (tcFormular.SelectedTab == tpFehlzeiten)
                {
                    // The absence tab likewise only shows a message for agency workers.
                    System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Für Fremdpersonal können keine Fehlzeitdaten gedruckt werden.") , Sprachtools.Translate("Drucken"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }                
                #endregion
            }
            else
            {
                // Reached when neither an employee nor an agency worker is loaded.
                System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Es wurde nichts zum Drucken ausgewählt.") , Sprachtools.Translate("Drucken"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            // Runs after every branch, so the cursor is reset even where no wait cursor was set.
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Menu item of the print context menu that prints the single month for the selected tab.
        /// </summary>
        private void miEinzel_Click(object sender, System.EventArgs e)
        {
            Einzeldruck();
        }
    }


}
