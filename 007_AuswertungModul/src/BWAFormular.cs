/*
 * Collects the settings for a business evaluation (BWA) and opens its print preview: evaluation
 * area, evaluation type, cost centre, an optional reference position, a main period and, for
 * period comparison, a second period. Each period can be one posting period, a from/to range of
 * periods or a whole fiscal year, chosen by radio buttons whose handlers show the matching pickers
 * and clear the hidden ones. Drucken validates the input, builds the period captions and fiscal
 * year, then hands off to DruckenEinfach or DruckenPeriodenvergleich. Those call BWAposition.BWA
 * with the period IDs and pass a FormParam list to a PreviewForm opened as an MDI child.
 */
using WindowsControlLibrary.Base;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using FormularModul;
using FiBuModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Globalization;
using CallaTia;
using Fenvito.Mailing;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.AuswertungsAufbau.BWA;

namespace AuswertungModul {
    /// <summary>
    /// Schnittstelle zum Auswertungsmodul
    /// </summary>
    public partial class BWAFormular : FenvitoBaseForm {
        
        #region private Variabeln        

        /// <summary>
        /// Evaluation settings loaded in MaskenLaden; they give the default type and area and the
        /// print date, print time, zero-suppression and account-list parameters for every print.
        /// </summary>
        private AuswertungEinrichtung einrichtung;
        /// <summary>
        /// Caption of the main period, built in Drucken and rebuilt in DruckenPeriodenvergleich;
        /// used for the Zeitraum and Spalte1 parameters and the preview caption.
        /// </summary>
        private string zeitraum = "";
        /// <summary>
        /// Caption of the comparison period, set only on the period-comparison path and printed as
        /// Spalte2.
        /// </summary>
        private string zeitraumV = "";
        /// <summary>
        /// Current posting period, used to prefill every period picker when its radio button is
        /// checked; stays null if loading it fails in the constructor.
        /// </summary>
        private BuchungPeriode aktPeriode = null;
        /// <summary>
        /// Fiscal year of the main selection: the year of the single or "from" period, or the
        /// chosen year; its dates fill the Geschäftsjahr parameter.
        /// </summary>
        private GeschaeftsJahr jahr;
        /// <summary>
        /// Comparison fiscal year; only set when the comparison uses a whole year, and only read in
        /// those branches.
        /// </summary>
        private GeschaeftsJahr jahrV;
        /// <summary>
        /// Mail message handed to the preview form; Betreff and Anhang are set to "BWA" before each
        /// print.
        /// </summary>
        private MailMessage emh;

        #endregion

        #region Public Properties
                      
        #endregion

        #region Constructors

        /// <summary>
        /// Builds the form for the given user under the evaluation-module licence and loads the
        /// initial mask state.
        /// </summary>
        public BWAFormular(User user)
            : base(user, LizenzTyp.AuswertungModul, "26") {
            // The designer controls must exist before the base class is initialised with the tab
            // control and before any control below is filled.
            InitializeComponent();

            // Limits the cost-centre picker to cost centres, as opposed to the other KstKtrTyp
            // values.
            this.InitFenvitoBaseClass(null, this.tcFormular, false);

            ucKostenstelle.Typ = KstKtrTyp.Kostenstelle;

            // The form only evaluates and prints, so the record buttons for new, delete, copy,
            // edit, save and discard are taken off the toolbar.
            this.toolBar.Buttons.Remove(this.buNeu);
            this.toolBar.Buttons.Remove(this.buLöschen);
            this.toolBar.Buttons.Remove(this.buKopieren);
            this.toolBar.Buttons.Remove(this.buBearbeiten);
            this.toolBar.Buttons.Remove(this.buSpeichern);
            this.toolBar.Buttons.Remove(this.buVerwerfen);

            // Both lists are filled before MaskenLaden, which selects the stored defaults from
            // them.
            this.cobAuswertungsart.Items.AddRange(AuswertungsArt.GetValues());
            this.cobAuswertungsbereich.Items.AddRange(AuswertungsBereich.GetValues());
            // Both year lists read table Geschaeftsjahr with JahrID as key and show each year as
            // its begin and end date joined by " - ".
            this.cobJahr.SetContent("Jahr", this.dbConn, "Geschaeftsjahr", "JahrID", "ConCat(dateBeginn,' - ',dateEnde)");
            this.cobVJahr.SetContent("Jahr", this.dbConn, "Geschaeftsjahr", "JahrID", "ConCat(dateBeginn,' - ',dateEnde)");
            this.emh = new MailMessage();

            // A missing current period is not fatal: the message is shown, aktPeriode stays null,
            // and the pickers start empty when their radio button is checked.
            try {
                this.aktPeriode = new BuchungPeriode(user, BPStatus.Aktuell);
            } catch (ApplicationException ex) {
                MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung"),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);
            }
            // Runs after aktPeriode is known, because checking raMonat prefills ucMonat from it.
            this.MaskenLaden();
        }
        
        #endregion

        #region Überschriebene Methoden

        /// <summary>
        /// No record stands behind this form, so the base class gets null.
        /// </summary>
        protected override IDatensatz Datensatz{
            get { return null; }
        }

        /// <summary>
        /// Resets the mask to the stored defaults with the single-month mode selected for the main
        /// period.
        /// </summary>
        protected override void MaskenLaden() {
            this.einrichtung = AuswertungEinrichtung.GetEinrichtung(user);                         
            // isLoading is true for the whole setup below, covering the change events that the
            // assignments raise.
            this.Editiermodus(true);
            this.isLoading = true;

            // Selecting the type raises cobAuswertungsart_SelectedIndexChanged when it changes,
            // which shows or hides the comparison group and the reference-position picker.
            this.cobAuswertungsart.SelectedItem = einrichtung.AuswertungsArt;
            this.cobAuswertungsbereich.SelectedItem = einrichtung.AuswertungsBereich;
            // Checking raMonat runs its handler, which shows ucMonat and sets it to the current
            // period.
            this.raMonat.Checked = true;

            // These handlers are called directly because a radio button that is already unchecked
            // raises no CheckedChanged event; the calls hide the range and year controls and clear
            // their values either way.
            this.raZeitraum_CheckedChanged(null, null);
            this.raJahr_CheckedChanged(null, null);

            this.raVZeitraum_CheckedChanged(null, null);
            this.raVJahr_CheckedChanged(null, null);

            // Focus goes to the area list after the handlers, which move focus to the controls
            // they show.
            this.cobAuswertungsbereich.Focus();

            this.isLoading = false;
        }

        /// <summary>
        /// Nothing is stored; saving only reports whether every control on the tab control
        /// validates.
        /// </summary>
        protected override bool Speichern() {
            return base.ValidateAllControls(this.tcFormular);
        }

        protected override void Bearbeiten(){}
        protected override void Löschen() {}
        protected override void Neu() {}
        protected override void Kopieren() {}
        protected override void Verwerfen() {}

        /// <summary>
        /// Validates, checks account consistency, derives the period captions and fiscal years, and
        /// then chooses the print path from the evaluation type.
        /// </summary>
        protected override void Drucken() {
            if (!base.ValidateAllControls(this.tcFormular)) {
                return;
            }

            // Every exception in this block, including those thrown here on purpose, ends as a
            // notification in the catch below instead of leaving the method.
            try {
                // A non-empty result from the account consistency check is the error text; it is
                // thrown so the catch below shows it and no evaluation runs.
                string ergebnis = SachKonto.BWAKonsistenzprüfung();
                if (ergebnis != "") {
                    throw new ApplicationException(ergebnis);
                }

                // The radio handlers null or reset the controls of every unselected mode, so this
                // check fails only when the visible mode has no period or year at all.
                if (this.ucMonat.BuchPeriode == null && this.ucMonatVon.BuchPeriode == null &&
                    this.ucMonatBis.BuchPeriode == null && this.cobJahr.SelectedIndex == -1) {
                    FenvitoEvents.Notification(Sprachtools.Translate("Bitte wählen Sie einen Zeitraum aus!"));
                    return;
                }

                // Month and range modes take the fiscal year from the single or "from" period;
                // year mode loads the chosen year and uses its begin and end dates as caption.
                if (this.raMonat.Checked) {
                    this.zeitraum = this.ucMonat.BuchPeriode.Monat.ToString() + " / " + this.ucMonat.BuchPeriode.Jahr.ToString();
                    this.jahr = new GeschaeftsJahr(user, this.ucMonat.BuchPeriode.JahrID);
                } else if (this.raZeitraum.Checked) {
                    this.zeitraum = this.ucMonatVon.BuchPeriode.Monat.ToString() + " / " + this.ucMonatVon.BuchPeriode.Jahr.ToString() +
                        " - " + this.ucMonatBis.BuchPeriode.Monat.ToString() + " / " + this.ucMonatBis.BuchPeriode.Jahr.ToString();
                    this.jahr = new GeschaeftsJahr(user, this.ucMonatVon.BuchPeriode.JahrID);
                } else {
                    this.jahr = new GeschaeftsJahr(user, this.cobJahr.GetSelectedValueDBKey());
                    this.zeitraum = this.jahr.DateBeginn.ToShortDateString() + " - " + this.jahr.DateEnde.ToShortDateString();

                }
                // For period comparison the comparison captions are built here, and jahrV is
                // loaded only when a comparison year is chosen.
                if (this.cobAuswertungsart.SelectedItem == AuswertungsArt.Periodenvergleich) {
                    if (this.ucVMonat.BuchPeriode == null && this.ucVMonatVon.BuchPeriode == null &&
                        this.ucVMonatBis.BuchPeriode == null && this.cobVJahr.SelectedIndex == -1) {
                        // Thrown rather than notified directly; the catch below shows the text the
                        // same way.
                        throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Zeitraum zum Vergleich aus!"));
                    }

                    if (this.raVMonat.Checked) {
                        this.zeitraumV = this.ucVMonat.BuchPeriode.Monat.ToString() + " / " + this.ucVMonat.BuchPeriode.Jahr.ToString();
                    } else if (this.raVZeitraum.Checked) {
                        this.zeitraumV = this.ucVMonatVon.BuchPeriode.Monat.ToString() + " / " + this.ucVMonatVon.BuchPeriode.Jahr.ToString() +
                            " - " + this.ucVMonatBis.BuchPeriode.Monat.ToString() + " / " + this.ucVMonatBis.BuchPeriode.Jahr.ToString();
                    } else {
                        this.jahrV = new GeschaeftsJahr(user, this.cobVJahr.GetSelectedValueDBKey());
                        this.zeitraumV = this.jahrV.DateBeginn.ToShortDateString() + " - " + this.jahrV.DateEnde.ToShortDateString();
                    }

                    // Period comparison prints its own report and skips the reference-position
                    // check and the simple print.
                    this.DruckenPeriodenvergleich();
                    return;
                }

                // The percentage type needs a reference position whose value serves as the 100 %
                // base in DruckenEinfach.
                if (this.cobAuswertungsart.SelectedItem == AuswertungsArt.Prozent && this.ucAnteilBWA.BWAPosition == null) {
                    FenvitoEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine BWA -Position aus!"));
                    this.ucAnteilBWA.Focus();
                    return;
                }

                // Reached for the simple type and for the percentage type.
                this.DruckenEinfach();
                
            } catch (Exception ex){
                FenvitoEvents.Notification(ex);
            }
                      
        }

        /// <summary>
        /// Computes the evaluation for the main period only and opens a preview; assumes Drucken
        /// has already set zeitraum and jahr.
        /// </summary>
        private void DruckenEinfach() {
            try {
                ArrayList list = new ArrayList();

                // Month mode passes the same period ID as start and end; only the whole-year call
                // passes true as the last argument.
                if (this.raMonat.Checked) {
                    BWAposition.BWA(ucMonat.PeriodeID, ucMonat.PeriodeID,
                                    (AuswertungsBereich)this.cobAuswertungsbereich.SelectedItem,
                                    this.ucKostenstelle.Kostenstelle, null, false);
                } else if (this.raZeitraum.Checked) {
                    BWAposition.BWA(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID,
                                    (AuswertungsBereich)this.cobAuswertungsbereich.SelectedItem,
                                    this.ucKostenstelle.Kostenstelle, null, false);
                } else {
                    BWAposition.BWA(this.jahr.ErstePeriodeID, this.jahr.LetztePeriodeID,
                                   (AuswertungsBereich)this.cobAuswertungsbereich.SelectedItem, 
                                   this.ucKostenstelle.Kostenstelle, null, true);
                }

                // Parameter names must match what the report form expects; Spalte1 repeats the
                // period caption as column heading.
                list.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
                list.Add(new FormParam("Zeitraum", this.zeitraum));
                list.Add(new FormParam("Druckdatum", einrichtung.Druckdatum));
                list.Add(new FormParam("Druckzeit", einrichtung.Druckzeit));
                list.Add(new FormParam("Geschäftsjahr", this.jahr.DateBeginn.ToShortDateString() + " - " + this.jahr.DateEnde.ToShortDateString()));
                list.Add(new FormParam("Währung", "EURO"));
                list.Add(new FormParam("Spalte1", this.zeitraum));
                list.Add(new FormParam("NullUnterdrücken", einrichtung.NullUnterdrücken));
                list.Add(new FormParam("Konten", einrichtung.Kontennachweis));

                // The cost-centre parameter is added only when one is chosen, shown as number and
                // name joined by " - ".
                if (this.ucKostenstelle.Kostenstelle != null) {
                    list.Add(new FormParam("Kostenstelle", this.ucKostenstelle.Kostenstelle.Nummer + " - " + this.ucKostenstelle.Kostenstelle.Bezeichnung));
                }
                
                this.emh.Betreff = "BWA";
                this.emh.Anhang = "BWA";

                // The simple type prints the BWA form with the mail message; the percentage type
                // prints the BWAProzente form with the reference position's value as AnteilVon,
                // and its preview gets no mail message.
                if (this.cobAuswertungsart.SelectedItem == AuswertungsArt.Einfach) {
                    list.Add(new FormParam("Vergleich", false));
                    list.Add(new FormParam("Spalte2", ""));
                    PreviewForm pvForm = new PreviewForm(user, 10, 1, (int)EinzelformularIDs.BWA, 0, list, null, this.emh);                                       
                    pvForm.Caption = "BWA: " + this.zeitraum;
                    MdiHelper.AddChild(pvForm, this);
                } else {
                    list.Add(new FormParam("Vergleich", true));
                    list.Add(new FormParam("Spalte2", "Anteil in %"));
                    list.Add(new FormParam("AnteilVon", this.ucAnteilBWA.BWAPosition.WertErmitteln()));
                    PreviewForm pvForm = new PreviewForm(user, 10, 1, (int)EinzelformularIDs.BWAProzente, 0, list);
                    pvForm.Caption = "BWA: " + this.zeitraum;
                    MdiHelper.AddChild(pvForm, this);
                }                                
                
            } catch (ApplicationException ex) {
                // Passes the error up to the catch in Drucken, which shows it.
                throw ex;
            }
        }

        /// <summary>
        /// Computes the evaluation for the main period against the comparison period and opens the
        /// preview; assumes Drucken has set zeitraumV and, in year comparison, jahrV.
        /// </summary>
        private void DruckenPeriodenvergleich() {
            try {
                // Each of the three main modes is paired with each of the three comparison modes,
                // nine calls in all; the main caption and, in year mode, jahr are built again
                // here.
                if (this.raMonat.Checked) {
                    this.zeitraum = this.ucMonat.BuchPeriode.Monat.ToString() + " / " + this.ucMonat.BuchPeriode.Jahr.ToString();
                    if (this.raVMonat.Checked) {
                        // Single months pass the same period ID as start and end of their range.
                        BWAposition.BWA(ucMonat.PeriodeID, ucMonat.PeriodeID,
                                        ucVMonat.PeriodeID, ucVMonat.PeriodeID,
                                        (AuswertungsBereich)this.cobAuswertungsbereich.SelectedItem, 
                                        this.ucKostenstelle.Kostenstelle, null, false);
                    } else if (this.raVZeitraum.Checked) {
                        BWAposition.BWA(ucMonat.PeriodeID, ucMonat.PeriodeID,
                                        this.ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID,
                                        (AuswertungsBereich)this.cobAuswertungsbereich.SelectedItem, 
                                        this.ucKostenstelle.Kostenstelle, null, false);
                    } else {
                        BWAposition.BWA(ucMonat.PeriodeID, ucMonat.PeriodeID,
                                        this.jahrV.ErstePeriodeID, this.jahrV.LetztePeriodeID,
                                        (AuswertungsBereich)this.cobAuswertungsbereich.SelectedItem, 
                                        this.ucKostenstelle.Kostenstelle, null, false);
                    }
                } else if (this.raZeitraum.Checked) {
                    this.zeitraum = this.ucMonatVon.BuchPeriode.Monat.ToString() + " / " + this.ucMonatVon.BuchPeriode.Jahr.ToString() +
                        " - " + this.ucMonatBis.BuchPeriode.Monat.ToString() + " / " + this.ucMonatBis.BuchPeriode.Jahr.ToString();
                    if (this.raVMonat.Checked) {
                        BWAposition.BWA(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID,
                                        this.ucVMonat.PeriodeID, this.ucVMonat.PeriodeID,
                                        (AuswertungsBereich)this.cobAuswertungsbereich.SelectedItem,
                                        this.ucKostenstelle.Kostenstelle, null, false);
                    } else if (this.raVZeitraum.Checked) {
                        BWAposition.BWA(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID,
                                        this.ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID,
                                        (AuswertungsBereich)this.cobAuswertungsbereich.SelectedItem,
                                        this.ucKostenstelle.Kostenstelle, null, false);
                    } else {
                        BWAposition.BWA(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID,
                                        this.jahrV.ErstePeriodeID, this.jahrV.LetztePeriodeID,
                                        (AuswertungsBereich)this.cobAuswertungsbereich.SelectedItem,
                                        this.ucKostenstelle.Kostenstelle, null, false);
                    }
                } else {
                    this.jahr = new GeschaeftsJahr(user, this.cobJahr.GetSelectedValueDBKey());
                    this.zeitraum = this.jahr.DateBeginn.ToShortDateString() + " - " + this.jahr.DateEnde.ToShortDateString();
                    if (this.raVMonat.Checked) {
                        BWAposition.BWA(jahr.ErstePeriodeID, jahr.LetztePeriodeID,
                                        ucVMonat.PeriodeID, ucVMonat.PeriodeID,
                                        (AuswertungsBereich)this.cobAuswertungsbereich.SelectedItem,
                                        this.ucKostenstelle.Kostenstelle, null, false);
                    } else if (this.raVZeitraum.Checked) {
                        BWAposition.BWA(jahr.ErstePeriodeID, jahr.LetztePeriodeID,
                                        ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID,
                                        (AuswertungsBereich)this.cobAuswertungsbereich.SelectedItem,
                                        this.ucKostenstelle.Kostenstelle, null, false);
                    } else {
                        // Only a whole year compared with a whole year passes true as the last
                        // argument.
                        BWAposition.BWA(jahr.ErstePeriodeID, jahr.LetztePeriodeID,
                                        this.jahrV.ErstePeriodeID, this.jahrV.LetztePeriodeID,
                                        (AuswertungsBereich)this.cobAuswertungsbereich.SelectedItem,
                                        this.ucKostenstelle.Kostenstelle, null, true);
                    }

                }
                                
                // The parameters match those of the simple print, with the comparison caption as
                // Spalte2 and Vergleich set to true; the same BWA form as the simple type is used.
                ArrayList list = new ArrayList();
                                           
                this.emh.Betreff = "BWA";
                this.emh.Anhang = "BWA";
                
                list.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
                list.Add(new FormParam("Zeitraum", this.zeitraum));
                list.Add(new FormParam("Druckdatum", einrichtung.Druckdatum));
                list.Add(new FormParam("Druckzeit", einrichtung.Druckzeit));
                list.Add(new FormParam("Währung", "EURO"));
                list.Add(new FormParam("Geschäftsjahr", this.jahr.DateBeginn.ToShortDateString() + " - " + this.jahr.DateEnde.ToShortDateString()));
                list.Add(new FormParam("Spalte1", this.zeitraum));
                list.Add(new FormParam("Spalte2", this.zeitraumV));
                list.Add(new FormParam("Vergleich", true));
                list.Add(new FormParam("NullUnterdrücken", einrichtung.NullUnterdrücken));
                list.Add(new FormParam("Konten", einrichtung.Kontennachweis));
                
                // Added only when a cost centre is chosen, as in DruckenEinfach.
                if (this.ucKostenstelle.Kostenstelle != null) {
                    list.Add(new FormParam("Kostenstelle", this.ucKostenstelle.Kostenstelle.Nummer + " - " + this.ucKostenstelle.Kostenstelle.Bezeichnung));
                }
                                
                PreviewForm pvForm = new PreviewForm(user, 10, 1, (int)EinzelformularIDs.BWA, 0, list, null, this.emh);                
                pvForm.Caption = "BWA: " + this.zeitraum;
                MdiHelper.AddChild(pvForm, this);
            } catch (ApplicationException ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Quick print is not offered on this form.
        /// </summary>
        protected override void Schnelldrucken() { }

        /// <summary>
        /// The print button is enabled only while every control on the tab control validates.
        /// </summary>
        protected override void UpdateButtons() {
            this.buDrucken.Enabled = this.ValidateAllControls(this.tcFormular);
        }

        #endregion
        
        #region Private Methoden

        /// <summary>
        /// Shows the comparison group only for period comparison and the reference-position picker
        /// and label only for the percentage type.
        /// </summary>
        private void cobAuswertungsart_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.cobAuswertungsart.SelectedItem == AuswertungsArt.Periodenvergleich) {
                this.gbVergleich.Visible = true;
                // Checking raVMonat runs its handler, so the comparison starts as a single month
                // set to the current period; unchecking it clears that picker.
                this.raVMonat.Checked = true;
            } else {
                this.gbVergleich.Visible = false;
                this.raVMonat.Checked = false;
            }

            if (this.cobAuswertungsart.SelectedItem == AuswertungsArt.Prozent) {
                this.ucAnteilBWA.Visible = true;
                this.laAnteil.Visible = true;                
            } else {
                this.ucAnteilBWA.Visible = false;
                this.laAnteil.Visible = false;
            }
        }

        /// <summary>
        /// The pickers of the unselected modes are nulled, not just hidden, because Drucken's empty
        /// check and the chosen branch rely on that.
        /// </summary>
        private void raMonat_CheckedChanged(object sender, EventArgs e) {
            if (this.raMonat.Checked) {
                this.ucMonat.Visible = true;
                this.ucMonat.BuchPeriode = aktPeriode;
                this.ucMonat.Focus();
            } else {
                this.ucMonat.Visible = false;
                this.ucMonat.BuchPeriode = null;
            }
        }

        /// <summary>
        /// From and to both start at the current period, so a range of one period is selected until
        /// the user changes it.
        /// </summary>
        private void raZeitraum_CheckedChanged(object sender, EventArgs e) {
            if (this.raZeitraum.Checked) {
                this.ucMonatVon.Visible = true;
                this.ucMonatVon.BuchPeriode = aktPeriode; 
                this.ucMonatBis.Visible = true;
                this.ucMonatBis.BuchPeriode = aktPeriode;
                this.laVon.Visible = true;
                this.laBis.Visible = true;
                this.ucMonatVon.Focus();
            } else {
                this.ucMonatVon.Visible = false;
                this.ucMonatVon.BuchPeriode = null;
                this.ucMonatBis.Visible = false;
                this.ucMonatBis.BuchPeriode = null;
                this.laVon.Visible = false;
                this.laBis.Visible = false;
            }
        }

        /// <summary>
        /// The year list is cleared when shown and when hidden, so a year counts as chosen only
        /// after the user picks one; index -1 is what the empty check in Drucken tests.
        /// </summary>
        private void raJahr_CheckedChanged(object sender, EventArgs e) {
            if (this.raJahr.Checked) {
                this.cobJahr.Visible = true;
                this.cobJahr.SelectedIndex = -1;
                this.cobJahr.Focus();
            } else {
                this.cobJahr.Visible = false;
                this.cobJahr.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Comparison counterpart of raMonat_CheckedChanged, feeding ucVMonat to the
        /// period-comparison print.
        /// </summary>
        private void raVMonat_CheckedChanged(object sender, EventArgs e) {
            if (this.raVMonat.Checked) {
                this.ucVMonat.Visible = true;
                this.ucVMonat.BuchPeriode = aktPeriode;
                this.ucVMonat.Focus();
            } else {
                this.ucVMonat.Visible = false;
                this.ucVMonat.BuchPeriode = null;
            }
        }

        /// <summary>
        /// Comparison counterpart of raZeitraum_CheckedChanged; both comparison pickers start at
        /// the current period.
        /// </summary>
        private void raVZeitraum_CheckedChanged(object sender, EventArgs e) {
            if (this.raVZeitraum.Checked) {
                this.ucVMonatVon.Visible = true;
                this.ucVMonatVon.BuchPeriode = aktPeriode;
                this.ucVMonatBis.Visible = true;
                this.ucVMonatBis.BuchPeriode = aktPeriode;
                this.laVVon.Visible = true;
                this.laVBis.Visible = true;
                this.ucVMonatVon.Focus();
            } else {
                this.ucVMonatVon.Visible = false;
                this.ucVMonatVon.BuchPeriode = null;
                this.ucVMonatBis.Visible = false;
                this.ucVMonatBis.BuchPeriode = null;
                this.laVVon.Visible = false;
                this.laVBis.Visible = false;
            }
        }
       
        /// <summary>
        /// Comparison counterpart of raJahr_CheckedChanged; with no year picked, the year branch in
        /// Drucken has no selected value to load jahrV from.
        /// </summary>
        private void raVJahr_CheckedChanged(object sender, EventArgs e) {
            if (this.raVJahr.Checked) {
                this.cobVJahr.Visible = true;
                this.cobVJahr.SelectedIndex = -1;
                this.cobVJahr.Focus();
            } else {
                this.cobVJahr.Visible = false;
                this.cobVJahr.SelectedIndex = -1;
            }
        }
        #endregion       
    }
}
