/*
 * Shows open items for customer or supplier accounts and prints open-item and due-date reports
 * from them. The left search panel `ucSuchPanel` supplies every criterion: an account range, an
 * evaluation date, an optional past evaluation date and optional periods. When its selection
 * changes, `SucheAusgewählt` copies these criteria into the list panel on `tabListe` and the
 * single-account panel on `tabEinzel` and starts their searches. Picking one account in either
 * list view loads that business partner into `geschäftspartner`, switches to `tabEinzel`, runs the
 * single search and fills the partner fields. The toolbar print and due-date actions each build an
 * `ArrayList` of `FormParam` values and open a `PreviewForm` as an MDI child, and
 * `geschäftspartner` decides which print the main Drucken button runs. The base-class editing
 * overrides are empty or return fixed values, because the form only reads data.
 */
using System;
using System.Collections;
using WaWi.Geschäftspartner;
using FiBuModul.FiBuEinrichtung;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using FormularModul;
using CallaTia;

namespace AuswertungModul
{
	/// <summary>
	/// Zeigt die offenen Postenlisten an
	/// </summary>
	public class OffenePostenListenFormularA : ZephirBaseForm2
    {
        #region private Felder

        /// <summary>
        /// Currently selected business partner, or null when no account row is selected. The two
        /// list-view handlers set it and `KeinPersonKontoAusgewählt` clears it. `Drucken` uses null
        /// to choose the range print over the single-account print, and `OffenePostenEinzel` does
        /// nothing while it is null.
        /// </summary>
        private Geschäftspartner geschäftspartner;
        /// <summary>
        /// Single mail message object created in the constructor and handed to every `PreviewForm`.
        /// Each print method overwrites `Betreff` and `Anhang` just before opening its preview, so
        /// the object carries the subject of the most recent print.
        /// </summary>
        private Fenvito.Mailing.MailMessage emh;
        /// <summary>
        /// Financial accounting parameters, loaded once in the constructor through
        /// `FiBuParameter.GetFibuParameter`.
        /// </summary>
        private FiBuParameter fibuParam;
        /// <summary>
        /// Designer component container; `Dispose` releases it only when `disposing` is true and it
        /// is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Tab with the single-account panel above the group box of partner data; list selection
        /// and `OffenePostenEinzel` switch to it.
        /// </summary>
        private System.Windows.Forms.TabPage tabEinzel;
        /// <summary>
        /// Tab hosting the list panel; the constructor and the OP-Listen button select it.
        /// </summary>
        private System.Windows.Forms.TabPage tabListe;
        /// <summary>
        /// Tab control on the right of the form; its tab pages get change handlers in the
        /// constructor, and its selection change moves focus to the search panel's list views.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;

        /// <summary>
        /// Single-account result panel; it receives the date and period criteria in
        /// `SucheAusgewählt` and the account number in `OffenePostenEinzel`.
        /// </summary>
        private OffenePostenSuchPanelEinzelA ucoffenePostenSuchPanelEinzel;
        /// <summary>
        /// Range result panel; `OffenePostenListe` and `SucheAusgewählt` fill its account range,
        /// date and period and then start its search.
        /// </summary>
        private OffenePostenSuchPanelA ucoffenePostenSuchPanel;
        /// <summary>
        /// Criteria panel whose account range, dates, periods, selected tab and two account list
        /// views drive every search and print in this form.
        /// </summary>
        private OffenePostenListenSuchPanelA ucSuchPanel;
        private WindowsControlLibrary.AnschriftControls.InputHelperCombo ihcobTelefon;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTelefon;
        private WindowsControlLibrary.BaseControls.ZephirLabel laFax;
        private WindowsControlLibrary.BaseControls.ZephirLabel laMail;
        private WindowsControlLibrary.BaseControls.ZephirLabel laTelefon;
        private WindowsControlLibrary.BaseControls.ZephirLabel laFirma1;
        private WindowsControlLibrary.BaseControls.ZephirLabel laMandNr;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        /// <summary>
        /// Address control inside the partner group box; `MaskeLaden` assigns the partner's address
        /// to it.
        /// </summary>
        private WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnschrift;
        /// <summary>
        /// Shows the partner's three firm names joined with spaces.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFirma;
        /// <summary>
        /// Shows the selected partner's account number as text.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKontonr;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTelNr;
        /// <summary>
        /// Docked at the bottom of `tabEinzel` and holding the partner fields that `MaskeLaden`
        /// fills.
        /// </summary>
        private GroupBox gbGeschäftspartner;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirLabel label10;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private WindowsControlLibrary.BaseControls.ZephirLabel label12;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFaxNr;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTelVorwahl;
        /// <summary>
        /// Main toolbar button that switches to the list tab and runs the range search.
        /// </summary>
        private ToolStripButton tsOPListen;
        /// <summary>
        /// Split button: its main part runs the total due-date list, and its menu items run the
        /// single or total due-date list.
        /// </summary>
        private ToolStripSplitButton tsFälligDropDown;
        private ToolStripMenuItem miFälligkeitEinzel;
        private ToolStripMenuItem miFälligkeitGesamt;
        private WindowsControlLibrary.SpecialControls.EMailTextBox tbEmail;
        /// <summary>
        /// Split button: its main part calls `Drucken`, and its menu items force either the
        /// single-account print or the range print.
        /// </summary>
        private ToolStripSplitButton tsDruckenDropDown;
        private ToolStripMenuItem miEinzel;
        private ToolStripMenuItem miOPListe;

        #endregion private Felder

        #region Konstruktor

        /// <summary>
        /// Opens the form with `Suche` set to false.
        /// </summary>
        public OffenePostenListenFormularA(User User) : this(User, false)
        {
        }

        /// <summary>
        /// Builds the form for the given user under the financial-accounting evaluation licence and
        /// wires the search panel to the result panels. The order matters: controls must exist
        /// before any are used, the mask is cleared before the selection handlers are attached, and
        /// the toolbar is rebuilt before the base buttons are hidden.
        /// </summary>
        public OffenePostenListenFormularA(User User, bool Suche)
            : base(User, LizenzTyp.Auswertung_Finanzbuchhaltung, "26")
        {
            // Creates every control that the remaining lines use.
            this.InitializeComponent();

            // Without a current user the form stops with bare controls: no handlers are attached,
            // no parameters are loaded and the toolbar is not replaced.
            if (User.Current == null)
                return;

            ActiveControl = ucSuchPanel;
            // Registers the search panel and the tab control with the base form, passing `Suche`
            // through.
            InitZephirBaseClass(ucSuchPanel, tcFormular, Suche);

            fibuParam = FiBuParameter.GetFibuParameter();

            this.WindowState = FormWindowState.Maximized;

            // The two result panels and the address control get the same user the form was opened
            // with.
            ucoffenePostenSuchPanel.User = User;
            ucoffenePostenSuchPanelEinzel.User = User;
            ucAnschrift.User = User;

            // Calls the base form's `ChangedHandlerInstallieren` once for each page of
            // `tcFormular`.
            foreach (TabPage tp in this.tcFormular.TabPages)
            {
                this.ChangedHandlerInstallieren(tp);
            }

            this.emh = new Fenvito.Mailing.MailMessage();

            // Clears every field on both tabs before any selection handler can fill them.
            this.LeereMaskeLaden(this.tcFormular);
            // A row selected in either account list loads that partner and shows its
            // single-account view.
            this.ucSuchPanel.KundenKontoListView.SelectedIndexChanged += new EventHandler(this.KundenKontoListView_SelectedIndexChanged);
            this.ucSuchPanel.LieferantenKontoListView.SelectedIndexChanged += new EventHandler(this.LieferantenKontoListView_SelectedIndexChanged);
            // Starts with no partner, so `Drucken` initially chooses the range print.
            this.KeinPersonKontoAusgewählt();
                
            // `LoadDefaultButtons` replaces the toolbar items, then `ButtonsStart` hides the base
            // editing buttons and `Editiermodus(false)` leaves the form read-only.
            this.LoadDefaultButtons();
            this.ButtonsStart();
            this.Editiermodus(false);

            // Every selection change in the search panel reruns both result searches through
            // `SucheAusgewählt`.
            this.ucSuchPanel.AuswahlGeändert += new EventHandler(this.SucheAusgewählt);
            // Calls the search panel's tab-change handler directly with null arguments, so the
            // panel adjusts itself to the tab it currently shows.
            this.ucSuchPanel.tcFormular_SelectedIndexChanged(null, null);
            this.tcFormular.SelectedTab = this.tabListe;
            // Resets the search panel's `suchen` flag after the initial setup calls.
            this.ucSuchPanel.suchen = false;
        }

        #endregion Konstruktor

        #region implementierte abstrakte Methoden

        /// <summary>
        /// Gibt den Datensatz an die Basisklasse weiter
        /// </summary>
        protected override IDatensatz Datensatz
        {
            // No record is edited in this form, so the base class receives null.
            get { return null; }
        }

        protected override void Bearbeiten()
        {
        }

        /// <summary>
        /// Hides the six base editing buttons (new, edit, save, discard, delete, copy) because
        /// nothing here can be changed.
        /// </summary>
        public void ButtonsStart()
        {
            this.tsNeu.Visible = false;
            this.tsBearbeiten.Visible = false;
            this.tsSpeichern.Visible = false;
            this.tsVerwerfen.Visible = false;
            this.tsLöschen.Visible = false;
            this.tsKopieren.Visible = false;
        }

        /// <summary>
        /// Runs when the main part of the Drucken split button is pressed; the menu items below it
        /// bypass this choice.
        /// </summary>
        protected override void Drucken()
        {
            // With no partner selected, the report covers the account range from the search panel;
            // with a partner selected, it covers only that partner.
            if (this.geschäftspartner == null)
            {
                this.DruckenOffenePostenListe();
            }
            else
            {
                this.DruckenOffenePostenEinzel();
            }
        }

        /// <summary>
        /// Opens the open-item report for the selected partner only. It requires a date or a period
        /// and a selected partner, and it tells the user what is missing instead of printing.
        /// </summary>
        public void DruckenOffenePostenEinzel()
        {
            // At least one of evaluation date, period from or period to must be set; any single
            // one of them is enough.
            if (this.ucSuchPanel.DateAuswertung == null &&
                this.ucSuchPanel.PeriodeVon == null &&
                this.ucSuchPanel.PeriodeBis == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie das Auswertungsdatum aus!"));
                return;
            }

            if (this.geschäftspartner == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie ein Konto aus!"));
                return;
            }

            // Print settings of this user (print date, print time, one page per account) that are
            // passed into the report.
            AuswertungEinrichtung auswertungsEinrichtung = AuswertungEinrichtung.GetEinrichtung(this.user);

            ArrayList formParams = new ArrayList();

            // Subject and attachment name used if the report is mailed from the preview.
            this.emh.Betreff = Sprachtools.Translate("OPListe");
            this.emh.Anhang = Sprachtools.Translate("OPListe");

            // Header text. A past evaluation date replaces the whole prefix with
            // "Auswertungsdatum: dd.MM.yyyy". Otherwise two periods are shown in ascending ID
            // order, a single period is shown as ">=" or "<=", and the evaluation date is the
            // fallback. Example: PeriodeVon ID 5 and PeriodeBis ID 3 give "Auswertungszeitraum:
            // <name of 3> bis <name of 5>".
            string auswertungsZeitraum = Sprachtools.Translate("Auswertungszeitraum: ");
            if(this.ucSuchPanel.AuswertungsdatumVergangenheit != null)
            {
                auswertungsZeitraum = Sprachtools.Translate("Auswertungsdatum: ") + this.ucSuchPanel.AuswertungsdatumVergangenheit.Date.ToString("dd.MM.yyyy");
            }
            else if(this.ucSuchPanel.PeriodeVon != null && this.ucSuchPanel.PeriodeBis != null)
            {
                // Periods chosen in reverse are swapped for display only; the `PeriodeVon` and
                // `PeriodeBis` parameters below keep the IDs as selected.
                if(this.ucSuchPanel.PeriodeVon.ID > this.ucSuchPanel.PeriodeBis.ID)
                {
                    auswertungsZeitraum += this.ucSuchPanel.PeriodeBis.Bezeichnung + " " + Sprachtools.Translate("bis") + " " + this.ucSuchPanel.PeriodeVon.Bezeichnung;
                }
                else
                    auswertungsZeitraum += this.ucSuchPanel.PeriodeVon.Bezeichnung + " " + Sprachtools.Translate("bis") + " " + this.ucSuchPanel.PeriodeBis.Bezeichnung;
            }
            else if(this.ucSuchPanel.PeriodeVon != null)
            {
                // Only a lower period bound is set, giving for example "Auswertungszeitraum: >=
                // <period name>".
                auswertungsZeitraum += ">= " + this.ucSuchPanel.PeriodeVon.Bezeichnung;
            }
            else if (this.ucSuchPanel.PeriodeBis != null)
            {
                auswertungsZeitraum += "<= " + this.ucSuchPanel.PeriodeBis.Bezeichnung;
            }
            else
            {
                // No past date and no period, so the header ends with the evaluation date in
                // dd.MM.yyyy form.
                auswertungsZeitraum += this.ucSuchPanel.DateAuswertung.Date.ToString("dd.MM.yyyy");
            }
            formParams.Add(new FormParam("AuswertungsZeitraum", auswertungsZeitraum));

            // Without a past evaluation date the report receives 1 January of year 1, and
            // `Vergangenheit` below is false.
            formParams.Add(new FormParam("AuswertungsdatumVergangenheit", this.ucSuchPanel.AuswertungsdatumVergangenheit != null ? this.ucSuchPanel.AuswertungsdatumVergangenheit.Date :
                                        new DateTime(1,1,1)));
            formParams.Add(new FormParam("AuswertungsDatum", this.ucSuchPanel.DateAuswertung.Date));
            formParams.Add(new FormParam("Vergangenheit", this.ucSuchPanel.AuswertungsdatumVergangenheit != null));
            // Each missing period bound is passed as -1.
            formParams.Add(new FormParam("PeriodeVon", this.ucSuchPanel.PeriodeVon == null ? -1 : this.ucSuchPanel.PeriodeVon.ID));
            formParams.Add(new FormParam("PeriodeBis", this.ucSuchPanel.PeriodeBis == null ? -1 : this.ucSuchPanel.PeriodeBis.ID));
            // `KontoID1` and `KontoID2` both carry the partner's account number, so the report
            // range contains exactly that one account.
            formParams.Add(new FormParam("KontoID1", this.geschäftspartner.KontoNr));
            formParams.Add(new FormParam("KontoID2", this.geschäftspartner.KontoNr));
            // Account type comes from the partner's `PersonKonto`, not from the search panel's
            // range.
            formParams.Add(new FormParam("KontoArt", this.geschäftspartner.PersonKonto.KontoArt.ID));
            // The customer and supplier labels are both always passed, whatever the account type.
            formParams.Add(new FormParam("KundenKZ", FiBuModul.Base.KontoArt.Kunde.Bezeichnung));
            formParams.Add(new FormParam("Mandant", this.user.Mandant.Firma1 + " " + this.user.Mandant.Firma2));
            formParams.Add(new FormParam("LieferantenKZ", FiBuModul.Base.KontoArt.Lieferant.Bezeichnung));
            formParams.Add(new FormParam("Druckdatum", auswertungsEinrichtung.Druckdatum));
            formParams.Add(new FormParam("Druckzeit", auswertungsEinrichtung.Druckzeit));
            // Page-per-account setting passed under the name `SeiteJeKonto`; the range print
            // passes the same setting under the name `KontoJeSeite`.
            formParams.Add(new FormParam("SeiteJeKonto", auswertungsEinrichtung.SeiteJeFirma));
            // Currency code `WKZ` when it is non-empty, otherwise the short name `Kurzbez`.
            formParams.Add(new FormParam("Währung", this.user.Mandant.Währung.WKZ!="" ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez));
            // Report language as an ISO 639-2/B code taken from the user's language.
            formParams.Add(new FormParam("iso_sprache", this.user.Sprache.ISO639_2B));

            // Same report mask and submask as the range print; only the parameters differ between
            // the two.
            PreviewForm pfd = new PreviewForm(this.user, ModulNummer.AuswertungsModul.ID, (int)Formular.Maske.OPListen, (int)Formular.SubMaske.OPListe, 0, formParams, null, this.emh);
            pfd.Caption = Sprachtools.Translate("Offene Posten Liste : ") + this.geschäftspartner.KontoNr.ToString();

            // Opens the preview as an MDI child of this form.
            MdiHelper.AddChild(pfd, this);
        }

        /// <summary>
        /// Opens the open-item report for the account range KontoVon to KontoBis. Both bounds and
        /// an evaluation date are required, and both bounds must be of the same account type.
        /// </summary>
        public void DruckenOffenePostenListe()
        {
            // Unlike the single print, a period alone is not enough here: `DateAuswertung` must be
            // set.
            if (this.ucSuchPanel.DateAuswertung == null 
                || this.ucSuchPanel.KontoVon == null
                || this.ucSuchPanel.KontoBis == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Suchkriterien aus!"));
                return;
            }

            // Both bounds must be suppliers or both must be customers; a mixed range reaches the
            // message in the else branch and nothing is printed.
            if (((this.ucSuchPanel.KontoVon.KontoArt == FiBuModul.Base.KontoArt.Lieferant) && 
                (this.ucSuchPanel.KontoBis.KontoArt == FiBuModul.Base.KontoArt.Lieferant)) ||           
                ((this.ucSuchPanel.KontoVon.KontoArt == FiBuModul.Base.KontoArt.Kunde) && 
                 (this.ucSuchPanel.KontoBis.KontoArt == FiBuModul.Base.KontoArt.Kunde)))
            {
                AuswertungEinrichtung auswertungsEinrichtung = AuswertungEinrichtung.GetEinrichtung(this.user);

                ArrayList formParams = new ArrayList();

                this.emh.Betreff = Sprachtools.Translate("OPListe");
                this.emh.Anhang = Sprachtools.Translate("OPListe");

                // Built with the same precedence as in `DruckenOffenePostenEinzel`: past date,
                // then both periods in ascending ID order, then one open-ended period, then the
                // evaluation date.
                string auswertungsZeitraum = Sprachtools.Translate("Auswertungszeitraum: ");
                if (this.ucSuchPanel.AuswertungsdatumVergangenheit != null)
                {
                    auswertungsZeitraum = Sprachtools.Translate("Auswertungsdatum: ") + this.ucSuchPanel.AuswertungsdatumVergangenheit.Date.ToString("dd.MM.yyyy");
                }
                else if (this.ucSuchPanel.PeriodeVon != null && this.ucSuchPanel.PeriodeBis != null)
                {
                    if (this.ucSuchPanel.PeriodeVon.ID > this.ucSuchPanel.PeriodeBis.ID)
                    {
                        auswertungsZeitraum += this.ucSuchPanel.PeriodeBis.Bezeichnung + " " + Sprachtools.Translate("bis") + " " + this.ucSuchPanel.PeriodeVon.Bezeichnung;
                    }
                    else
                        auswertungsZeitraum += this.ucSuchPanel.PeriodeVon.Bezeichnung + " " + Sprachtools.Translate("bis") + " " + this.ucSuchPanel.PeriodeBis.Bezeichnung;
                }
                else if (this.ucSuchPanel.PeriodeVon != null)
                {
                    auswertungsZeitraum += ">= " + this.ucSuchPanel.PeriodeVon.Bezeichnung;
                }
                else if (this.ucSuchPanel.PeriodeBis != null)
                {
                    auswertungsZeitraum += "<= " + this.ucSuchPanel.PeriodeBis.Bezeichnung;
                }
                else
                {
                    auswertungsZeitraum += this.ucSuchPanel.DateAuswertung.Date.ToString("dd.MM.yyyy");
                }
                formParams.Add(new FormParam("AuswertungsZeitraum", auswertungsZeitraum));

                formParams.Add(new FormParam("AuswertungsdatumVergangenheit", this.ucSuchPanel.AuswertungsdatumVergangenheit != null ? this.ucSuchPanel.AuswertungsdatumVergangenheit.Date :
                                            new DateTime(1, 1, 1)));
                formParams.Add(new FormParam("Vergangenheit", this.ucSuchPanel.AuswertungsdatumVergangenheit != null));
                formParams.Add(new FormParam("AuswertungsDatum", this.ucSuchPanel.DateAuswertung.Date));
                formParams.Add(new FormParam("PeriodeVon", this.ucSuchPanel.PeriodeVon == null ? -1 : this.ucSuchPanel.PeriodeVon.ID));
                formParams.Add(new FormParam("PeriodeBis", this.ucSuchPanel.PeriodeBis == null ? -1 : this.ucSuchPanel.PeriodeBis.ID));
                // The range comes straight from the search panel's two bounds.
                formParams.Add(new FormParam("KontoID1", this.ucSuchPanel.KontoVon.KontoNr));
                formParams.Add(new FormParam("KontoID2", this.ucSuchPanel.KontoBis.KontoNr));
                // Taken from `KontoVon`; the type check above makes it equal to `KontoBis`'s type.
                formParams.Add(new FormParam("KontoArt", this.ucSuchPanel.KontoVon.KontoArt.ID));
                formParams.Add(new FormParam("KundenKZ", FiBuModul.Base.KontoArt.Kunde.Bezeichnung));
                formParams.Add(new FormParam("Mandant", this.user.Mandant.Firma1 + " " + this.user.Mandant.Firma2));
                formParams.Add(new FormParam("LieferantenKZ", FiBuModul.Base.KontoArt.Lieferant.Bezeichnung));
                formParams.Add(new FormParam("Druckdatum", auswertungsEinrichtung.Druckdatum));
                formParams.Add(new FormParam("Druckzeit", auswertungsEinrichtung.Druckzeit));
                // Same page-per-account setting, passed here as `KontoJeSeite`.
                formParams.Add(new FormParam("KontoJeSeite", auswertungsEinrichtung.SeiteJeFirma));
                formParams.Add(new FormParam("Währung", this.user.Mandant.Währung.WKZ != "" ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez));
                formParams.Add(new FormParam("iso_sprache", this.user.Sprache.ISO639_2B));

                PreviewForm pfd = new PreviewForm(this.user, ModulNummer.AuswertungsModul.ID, (int)Formular.Maske.OPListen, (int)Formular.SubMaske.OPListe, 0, formParams, null, this.emh);
                // Caption shows the range, for example "Offene Posten Liste : 10000 - 19999".
                pfd.Caption = Sprachtools.Translate("Offene Posten Liste : ") + this.ucSuchPanel.KontoVon.KontoNr.ToString() + " - " + this.ucSuchPanel.KontoBis.KontoNr.ToString();

                MdiHelper.AddChild(pfd, this);
            }
            else
            {
                ZephirEvents.Notification(Sprachtools.Translate("Die Auswertung ist nur für einen Geschäftspartnertyp möglich"));
            }
        }

        /// <summary>
        /// Opens the single due-date list for the account range. Like the single print it accepts a
        /// date or a period, but it also needs both account bounds of one type.
        /// </summary>
        private void FälligkeitslisteEinzeln()
        {
            // Fails when date and both periods are all missing, or when either account bound is
            // missing.
            if ((this.ucSuchPanel.DateAuswertung == null &&
                this.ucSuchPanel.PeriodeVon == null &&
                this.ucSuchPanel.PeriodeBis == null) ||
                (this.ucSuchPanel.KontoVon == null ||
                this.ucSuchPanel.KontoBis == null))
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Suchkriterien aus!"));
                return;
            }

            if (((this.ucSuchPanel.KontoVon.KontoArt == FiBuModul.Base.KontoArt.Lieferant) &&
                (this.ucSuchPanel.KontoBis.KontoArt == FiBuModul.Base.KontoArt.Lieferant)) ||
                ((this.ucSuchPanel.KontoVon.KontoArt == FiBuModul.Base.KontoArt.Kunde) &&
                 (this.ucSuchPanel.KontoBis.KontoArt == FiBuModul.Base.KontoArt.Kunde)))
            {
                AuswertungEinrichtung auswertungsEinrichtung = AuswertungEinrichtung.GetEinrichtung(this.user);

                ArrayList formParams = new ArrayList();

                // Subject and attachment name are set from this report's own title.
                this.emh.Betreff = Sprachtools.Translate("Einzelfälligkeitsliste");
                this.emh.Anhang = Sprachtools.Translate("Einzelfälligkeitsliste");

                string auswertungsZeitraum = Sprachtools.Translate("Auswertungszeitraum: ");
                if (this.ucSuchPanel.AuswertungsdatumVergangenheit != null)
                {
                    auswertungsZeitraum = Sprachtools.Translate("Auswertungsdatum: ") + this.ucSuchPanel.AuswertungsdatumVergangenheit.Date.ToString("dd.MM.yyyy");
                }
                else if (this.ucSuchPanel.PeriodeVon != null && this.ucSuchPanel.PeriodeBis != null)
                {
                    if (this.ucSuchPanel.PeriodeVon.ID > this.ucSuchPanel.PeriodeBis.ID)
                    {
                        auswertungsZeitraum += this.ucSuchPanel.PeriodeBis.Bezeichnung + " " + Sprachtools.Translate("bis") + " " + this.ucSuchPanel.PeriodeVon.Bezeichnung;
                    }
                    else
                        auswertungsZeitraum += this.ucSuchPanel.PeriodeVon.Bezeichnung + " " + Sprachtools.Translate("bis") + " " + this.ucSuchPanel.PeriodeBis.Bezeichnung;
                }
                else if (this.ucSuchPanel.PeriodeVon != null)
                {
                    auswertungsZeitraum += ">= " + this.ucSuchPanel.PeriodeVon.Bezeichnung;
                }
                else if (this.ucSuchPanel.PeriodeBis != null)
                {
                    auswertungsZeitraum += "<= " + this.ucSuchPanel.PeriodeBis.Bezeichnung;
                }
                else
                {
                    auswertungsZeitraum += this.ucSuchPanel.DateAuswertung.Date.ToString("dd.MM.yyyy");
                }
                formParams.Add(new FormParam("AuswertungsZeitraum", auswertungsZeitraum));

                formParams.Add(new FormParam("AuswertungsdatumVergangenheit", this.ucSuchPanel.AuswertungsdatumVergangenheit != null ? this.ucSuchPanel.AuswertungsdatumVergangenheit.Date :
                                             new DateTime(1, 1, 1)));
                formParams.Add(new FormParam("AuswertungsDatum", this.ucSuchPanel.DateAuswertung.Date));
                formParams.Add(new FormParam("Vergangenheit", this.ucSuchPanel.AuswertungsdatumVergangenheit != null));
                formParams.Add(new FormParam("PeriodeVon", this.ucSuchPanel.PeriodeVon == null ? -1 : this.ucSuchPanel.PeriodeVon.ID));
                formParams.Add(new FormParam("PeriodeBis", this.ucSuchPanel.PeriodeBis == null ? -1 : this.ucSuchPanel.PeriodeBis.ID));
                formParams.Add(new FormParam("KontoID1", this.ucSuchPanel.KontoVon.KontoNr));
                formParams.Add(new FormParam("KontoID2", this.ucSuchPanel.KontoBis.KontoNr));
                formParams.Add(new FormParam("KontoArt", this.ucSuchPanel.KontoVon.KontoArt.ID));
                formParams.Add(new FormParam("KundenKZ", FiBuModul.Base.KontoArt.Kunde.Bezeichnung));
                formParams.Add(new FormParam("Mandant", this.user.Mandant.Firma1 + " " + this.user.Mandant.Firma2));
                formParams.Add(new FormParam("LieferantenKZ", FiBuModul.Base.KontoArt.Lieferant.Bezeichnung));
                formParams.Add(new FormParam("Druckdatum", auswertungsEinrichtung.Druckdatum));
                formParams.Add(new FormParam("Druckzeit", auswertungsEinrichtung.Druckzeit));
                // Unlike the two open-item prints, neither due-date list passes a page-per-account
                // parameter.
                formParams.Add(new FormParam("Währung", this.user.Mandant.Währung.WKZ != "" ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez));
                formParams.Add(new FormParam("iso_sprache", this.user.Sprache.ISO639_2B));

                // Same mask as the open-item reports, but with the `Fälligkeitsliste` submask.
                PreviewForm pfd = new PreviewForm(this.user, ModulNummer.AuswertungsModul.ID, (int)Formular.Maske.OPListen, (int)Formular.SubMaske.Fälligkeitsliste, 0, formParams, null, this.emh);
                pfd.Caption = Sprachtools.Translate("Einzelfälligkeitsliste : ") + this.ucSuchPanel.KontoVon.KontoNr.ToString() + " - " + this.ucSuchPanel.KontoBis.KontoNr.ToString();

                MdiHelper.AddChild(pfd, this);
            }
            else
            {
                ZephirEvents.Notification(Sprachtools.Translate("Die Auswertung ist nur für einen Geschäftspartnertyp möglich"));
            }
        }

        /// <summary>
        /// Opens the total due-date list for the account range; reached from its menu item and from
        /// the main part of the Fällig split button.
        /// </summary>
        private void FälligkeitslisteGesamt()
        {
            // Same requirements as the range print: an evaluation date and both account bounds.
            if (this.ucSuchPanel.DateAuswertung == null
                || this.ucSuchPanel.KontoVon == null
                || this.ucSuchPanel.KontoBis == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Suchkriterien aus!"));
                return;
            }

            if (((this.ucSuchPanel.KontoVon.KontoArt == FiBuModul.Base.KontoArt.Lieferant) &&
                (this.ucSuchPanel.KontoBis.KontoArt == FiBuModul.Base.KontoArt.Lieferant)) ||
                ((this.ucSuchPanel.KontoVon.KontoArt == FiBuModul.Base.KontoArt.Kunde) &&
                 (this.ucSuchPanel.KontoBis.KontoArt == FiBuModul.Base.KontoArt.Kunde)))
            {
                AuswertungEinrichtung auswertungsEinrichtung = AuswertungEinrichtung.GetEinrichtung(this.user);

                ArrayList formParams = new ArrayList();

                this.emh.Betreff = Sprachtools.Translate("Gesamtfälligkeitsliste");
                this.emh.Anhang = Sprachtools.Translate("Gesamtfälligkeitsliste");

                string auswertungsZeitraum = Sprachtools.Translate("Auswertungszeitraum: ");
                if (this.ucSuchPanel.AuswertungsdatumVergangenheit != null)
                {
                    auswertungsZeitraum = Sprachtools.Translate("Auswertungsdatum: ") + this.ucSuchPanel.AuswertungsdatumVergangenheit.Date.ToString("dd.MM.yyyy");
                }
                else if (this.ucSuchPanel.PeriodeVon != null && this.ucSuchPanel.PeriodeBis != null)
                {
                    if (this.ucSuchPanel.PeriodeVon.ID > this.ucSuchPanel.PeriodeBis.ID)
                    {
                        auswertungsZeitraum += this.ucSuchPanel.PeriodeBis.Bezeichnung + " " + Sprachtools.Translate("bis") + " " + this.ucSuchPanel.PeriodeVon.Bezeichnung;
                    }
                    else
                        auswertungsZeitraum += this.ucSuchPanel.PeriodeVon.Bezeichnung + " " + Sprachtools.Translate("bis") + " " + this.ucSuchPanel.PeriodeBis.Bezeichnung;
                }
                else if (this.ucSuchPanel.PeriodeVon != null)
                {
                    auswertungsZeitraum += ">= " + this.ucSuchPanel.PeriodeVon.Bezeichnung;
                }
                else if (this.ucSuchPanel.PeriodeBis != null)
                {
                    auswertungsZeitraum += "<= " + this.ucSuchPanel.PeriodeBis.Bezeichnung;
                }
                else
                {
                    auswertungsZeitraum += this.ucSuchPanel.DateAuswertung.Date.ToString("dd.MM.yyyy");
                }
                formParams.Add(new FormParam("AuswertungsZeitraum", auswertungsZeitraum));

                formParams.Add(new FormParam("AuswertungsdatumVergangenheit", this.ucSuchPanel.AuswertungsdatumVergangenheit != null ? this.ucSuchPanel.AuswertungsdatumVergangenheit.Date :
                                             new DateTime(1, 1, 1)));
                formParams.Add(new FormParam("AuswertungsDatum", this.ucSuchPanel.DateAuswertung.Date));
                formParams.Add(new FormParam("Vergangenheit", this.ucSuchPanel.AuswertungsdatumVergangenheit != null));
                formParams.Add(new FormParam("PeriodeVon", this.ucSuchPanel.PeriodeVon == null ? -1 : this.ucSuchPanel.PeriodeVon.ID));
                formParams.Add(new FormParam("PeriodeBis", this.ucSuchPanel.PeriodeBis == null ? -1 : this.ucSuchPanel.PeriodeBis.ID));
                formParams.Add(new FormParam("KontoID1", this.ucSuchPanel.KontoVon.KontoNr));
                formParams.Add(new FormParam("KontoID2", this.ucSuchPanel.KontoBis.KontoNr));
                formParams.Add(new FormParam("KontoArt", this.ucSuchPanel.KontoVon.KontoArt.ID));
                formParams.Add(new FormParam("KundenKZ", FiBuModul.Base.KontoArt.Kunde.Bezeichnung));
                formParams.Add(new FormParam("Mandant", this.user.Mandant.Firma1 + " " + this.user.Mandant.Firma2));
                formParams.Add(new FormParam("LieferantenKZ", FiBuModul.Base.KontoArt.Lieferant.Bezeichnung));
                formParams.Add(new FormParam("Druckdatum", auswertungsEinrichtung.Druckdatum));
                formParams.Add(new FormParam("Druckzeit", auswertungsEinrichtung.Druckzeit));
                formParams.Add(new FormParam("Währung", this.user.Mandant.Währung.WKZ != "" ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez));
                formParams.Add(new FormParam("iso_sprache", this.user.Sprache.ISO639_2B));

                // Selects the `Fälligkeitslistegesamt` submask.
                PreviewForm pfd = new PreviewForm(this.user, ModulNummer.AuswertungsModul.ID, (int)Formular.Maske.OPListen, (int)Formular.SubMaske.Fälligkeitslistegesamt, 0, formParams, null, this.emh);
                pfd.Caption = Sprachtools.Translate("Gesamtfälligkeitsliste : ") + this.ucSuchPanel.KontoVon.KontoNr.ToString() + " - " + this.ucSuchPanel.KontoBis.KontoNr.ToString();

                MdiHelper.AddChild(pfd, this);
            }
            else
            {
                ZephirEvents.Notification(Sprachtools.Translate("Die Auswertung ist nur für einen Geschäftspartnertyp möglich"));
            }
        }

        /// <summary>
        /// Resets the single-account side after the list selection is emptied: it leaves edit mode
        /// unless the base `pageflag` is set, clears `tabEinzel` and drops the partner, so the next
        /// `Drucken` chooses the range print.
        /// </summary>
        private void KeinPersonKontoAusgewählt()
        {
            if (!this.pageflag)
                this.Editiermodus(false);
            this.LeereMaskeLaden(tabEinzel);
            this.geschäftspartner = null;
        }

        protected override void Kopieren()
        {
        }

        /// <summary>
        /// Replaces all base toolbar items with exactly five: OP-Listen, Fällig, Drucken and the
        /// base Hilfe and Beenden buttons.
        /// </summary>
        private void LoadDefaultButtons()
        {
            toolStripBase.Items.Clear();
            toolStripBase.Items.AddRange(new ToolStripItem[] {this.tsOPListen, this.tsFälligDropDown, this.tsDruckenDropDown, this.tsHilfe, this.tsBeenden });
        }

        protected override void Löschen()
        {
        }

        protected override void MaskenLaden()
        {
        }

        /// <summary>
        /// Shows the given partner's address and contact data in the group box on `tabEinzel`,
        /// after clearing the fields on both tabs.
        /// </summary>
        public void MaskeLaden(WaWi.Geschäftspartner.Geschäftspartner Geschäftspartner)
        {
            this.LeereMaskeLaden(this.tcFormular);

            // `isLoading` is true only while the fields are assigned and is reset at the end.
            this.isLoading = true;

            this.ucAnschrift.Anschrift = Geschäftspartner.Anschrift;

            // Joins the three firm-name parts with single spaces through the translation helper's
            // format string.
            this.tbFirma.Text = Sprachtools.Translate("{0} {1} {2}", Geschäftspartner.FirmBez1, Geschäftspartner.FirmBez2, Geschäftspartner.FirmBez3);
            this.tbKontonr.Text = Geschäftspartner.KontoNr.ToString();
            this.tbTelVorwahl.Text = Geschäftspartner.TelefonVorw;
            this.tbEmail.Text = Geschäftspartner.Email;
            this.tbFaxNr.Text = Geschäftspartner.Fax;
            this.tbTelNr.Text = Geschäftspartner.Telefon;

            this.isLoading = false;
        }

        protected override void Neu()
        {
        }

        /// <summary>
        /// Copies the current criteria into the list panel and starts its search, without checking
        /// them first as `SucheAusgewählt` does.
        /// </summary>
        private void OffenePostenListe()
        {
            // The search panel's selected tab decides the type: the customer tab gives Kunde, and
            // any other tab gives Lieferant.
            this.ucoffenePostenSuchPanel.GeschäftspartnerTyp =
                this.ucSuchPanel.tcFormular.SelectedTab == this.ucSuchPanel.tpKunden ?
                FiBuModul.Base.GeschäftspartnerTyp.Kunde :
                FiBuModul.Base.GeschäftspartnerTyp.Lieferant;

            this.ucoffenePostenSuchPanel.KontoVon = this.ucSuchPanel.KontoVon;
            this.ucoffenePostenSuchPanel.KontoBis = this.ucSuchPanel.KontoBis;
            // The evaluation date is wrapped in a new date object for the list panel, while the
            // single panel receives it unwrapped in `SucheAusgewählt`.
            this.ucoffenePostenSuchPanel.DatumBis = new FenvitoDate(this.ucSuchPanel.DateAuswertung);
            this.ucoffenePostenSuchPanel.Auswertungsdatum = this.ucSuchPanel.AuswertungsdatumVergangenheit;
            this.ucoffenePostenSuchPanel.PeriodeVon = this.ucSuchPanel.PeriodeVon;
            this.ucoffenePostenSuchPanel.PeriodeBis = this.ucSuchPanel.PeriodeBis;
            
            this.ucoffenePostenSuchPanel.SucheBeginnen();
        }

        /// <summary>
        /// Runs the single-account search for the selected partner and then shows its data. It
        /// returns silently when no partner is selected or when date and both periods are all
        /// missing.
        /// </summary>
        private void OffenePostenEinzel()
        {
            if (this.geschäftspartner == null 
                || (this.ucSuchPanel.DateAuswertung == null &&
                this.ucSuchPanel.PeriodeVon == null &&
                this.ucSuchPanel.PeriodeBis == null))
                return;

            // Only the account number is set here; the date and period criteria reach this panel
            // in `SucheAusgewählt`.
            this.ucoffenePostenSuchPanelEinzel.KontoID = this.geschäftspartner.KontoNr;
            // Purchasing mode is on exactly when the partner's account type ID equals the supplier
            // type ID.
            this.ucoffenePostenSuchPanelEinzel.Einkauf =  this.geschäftspartner.KontoArt.ID == FiBuModul.Base.KontoArt.Lieferant.ID;
            this.ucoffenePostenSuchPanelEinzel.SucheBeginnen();
            this.MaskeLaden(this.geschäftspartner);
        }

        protected override void Schnelldrucken()
        {
        }

        /// <summary>
        /// Nothing is edited, so saving always reports success.
        /// </summary>
        protected override bool Speichern()
        {
            return true;
        }

        protected override void UpdateButtons()
        {
        }

        protected override void Verwerfen()
        {
        }

        /// <summary>
        /// A selected customer row turns its `Tag` into the partner ID for
        /// `CreateGeschäftspartner`; only the first selected item is used. An emptied selection
        /// resets the single-account side.
        /// </summary>
        public void KundenKontoListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ucSuchPanel.KundenKontoListView.SelectedItems.Count > 0)
            {
                this.tcFormular.SelectedTab = tabEinzel;
                // The cast requires each row's `Tag` to hold a boxed int.
                this.geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.CreateGeschäftspartner((int)this.ucSuchPanel.KundenKontoListView.SelectedItems[0].Tag);
                this.OffenePostenEinzel();
            }
            else
            {
                this.KeinPersonKontoAusgewählt();
            }

            this.UpdateButtons();
        }

        /// <summary>
        /// Same flow as the customer handler, but reading the supplier list view.
        /// </summary>
        public void LieferantenKontoListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ucSuchPanel.LieferantenKontoListView.SelectedItems.Count > 0)
            {
                this.tcFormular.SelectedTab = tabEinzel;
                this.geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.CreateGeschäftspartner((int)this.ucSuchPanel.LieferantenKontoListView.SelectedItems[0].Tag);
                this.OffenePostenEinzel();
            }
            else
            {
                this.KeinPersonKontoAusgewählt();
            }

            this.UpdateButtons();
        }

        /// <summary>
        /// Menu item that always prints the single-account report, whatever `Drucken` would choose.
        /// </summary>
        private void miEinzel_Click(object sender, EventArgs e)
        {
            this.DruckenOffenePostenEinzel();
        }

        private void miFälligkeitslisteEinzeln_Click(object sender, EventArgs e)
        {
            this.FälligkeitslisteEinzeln();
        }

        private void miFälligkeitslisteGesamt_Click(object sender, EventArgs e)
        {
            this.FälligkeitslisteGesamt();
        }

        /// <summary>
        /// Menu item that always prints the range report, even when a partner is selected.
        /// </summary>
        private void miOPListe_Click(object sender, EventArgs e)
        {
            this.DruckenOffenePostenListe();
        }

        #endregion implementierte abstrakte Methoden

        /// <summary>
        /// Handles the three custom toolbar items after the base class has processed the click. For
        /// the split buttons, only a press on the main part acts here, while the menu items run
        /// through their own Click handlers.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            base.OnToolstripItemClick(e);
            
            if (e.ClickedItem == tsOPListen)
            {
                this.tcFormular.SelectedTab = tabListe;
                this.OffenePostenListe();
            }
            else if(e.ClickedItem == tsFälligDropDown)
            {
                // `ButtonPressed` is true only for the main part, so opening the drop-down arrow
                // does not start the total due-date list.
                if (tsFälligDropDown.ButtonPressed)
                {
                    this.FälligkeitslisteGesamt();
                }
            }
            else if(e.ClickedItem == tsDruckenDropDown)
            {
                if(tsDruckenDropDown.ButtonPressed)
                {
                   this.Drucken();
                }
            }
        
        }

        /// <summary>
        /// Runs whenever the search panel reports a changed selection. It validates the criteria,
        /// passes them to both result panels, reruns the list search and, if a partner is selected,
        /// also reruns that partner's search.
        /// </summary>
        private void SucheAusgewählt(object sender, EventArgs e)
        {
            // Requires a date or a period and both account bounds; the message asks only for the
            // evaluation date even when an account bound is the missing part.
            if ((this.ucSuchPanel.DateAuswertung == null &&
                this.ucSuchPanel.PeriodeVon == null &&
                this.ucSuchPanel.PeriodeBis == null) ||
                (this.ucSuchPanel.KontoVon == null ||
                this.ucSuchPanel.KontoBis == null))
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie das Auswertungsdatum aus!"));
                return;
            }

            // These assignments are repeated by `OffenePostenListe` below with the same values.
            this.ucoffenePostenSuchPanel.GeschäftspartnerTyp =
                this.ucSuchPanel.tcFormular.SelectedTab == this.ucSuchPanel.tpKunden ?
                FiBuModul.Base.GeschäftspartnerTyp.Kunde :
                FiBuModul.Base.GeschäftspartnerTyp.Lieferant;

            this.ucoffenePostenSuchPanel.KontoVon = this.ucSuchPanel.KontoVon;
            this.ucoffenePostenSuchPanel.KontoBis = this.ucSuchPanel.KontoBis;
            this.ucoffenePostenSuchPanel.DatumBis = new FenvitoDate(this.ucSuchPanel.DateAuswertung);
            this.ucoffenePostenSuchPanel.Auswertungsdatum = this.ucSuchPanel.AuswertungsdatumVergangenheit;
            this.ucoffenePostenSuchPanel.PeriodeVon = this.ucSuchPanel.PeriodeVon;
            this.ucoffenePostenSuchPanel.PeriodeBis = this.ucSuchPanel.PeriodeBis;


            // The single panel gets dates and periods only; its account number is set in
            // `OffenePostenEinzel`.
            this.ucoffenePostenSuchPanelEinzel.DatumBis = this.ucSuchPanel.DateAuswertung;
            this.ucoffenePostenSuchPanelEinzel.Auswertungsdatum = this.ucSuchPanel.AuswertungsdatumVergangenheit;
            this.ucoffenePostenSuchPanelEinzel.PeriodeVon = this.ucSuchPanel.PeriodeVon;
            this.ucoffenePostenSuchPanelEinzel.PeriodeBis = this.ucSuchPanel.PeriodeBis;

            this.OffenePostenListe();

            // The single view is refreshed only for an already selected partner, so the new dates
            // also apply to it.
            if (this.geschäftspartner != null)
            {
                this.OffenePostenEinzel();
            }
        }

        /// <summary>
        /// When either tab is selected, focus is given to the customer list view and then to the
        /// supplier list view, in that order.
        /// </summary>
        private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tcFormular.SelectedTab == tabEinzel || this.tcFormular.SelectedTab == tabListe)
            {
                this.ucSuchPanel.KundenKontoListView.Focus();
                this.ucSuchPanel.LieferantenKontoListView.Focus();
            }
        }

        /// <summary>
        /// Releases the designer container on explicit disposal and then lets the base form dispose
        /// itself.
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OffenePostenListenFormularA));
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabEinzel = new System.Windows.Forms.TabPage();
            this.ucoffenePostenSuchPanelEinzel = new AuswertungModul.OffenePostenSuchPanelEinzelA();
            this.gbGeschäftspartner = new System.Windows.Forms.GroupBox();
            this.tbEmail = new WindowsControlLibrary.SpecialControls.EMailTextBox();
            this.tbTelVorwahl = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucAnschrift = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
            this.tbFaxNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbTelNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbFirma = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbKontonr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabListe = new System.Windows.Forms.TabPage();
            this.ucoffenePostenSuchPanel = new AuswertungModul.OffenePostenSuchPanelA();
            this.ihcobTelefon = new WindowsControlLibrary.AnschriftControls.InputHelperCombo();
            this.tbTelefon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laFax = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laMail = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laTelefon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laFirma1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laMandNr = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tsOPListen = new System.Windows.Forms.ToolStripButton();
            this.tsFälligDropDown = new System.Windows.Forms.ToolStripSplitButton();
            this.miFälligkeitEinzel = new System.Windows.Forms.ToolStripMenuItem();
            this.miFälligkeitGesamt = new System.Windows.Forms.ToolStripMenuItem();
            this.ucSuchPanel = new AuswertungModul.OffenePostenListenSuchPanelA();
            this.tsDruckenDropDown = new System.Windows.Forms.ToolStripSplitButton();
            this.miEinzel = new System.Windows.Forms.ToolStripMenuItem();
            this.miOPListe = new System.Windows.Forms.ToolStripMenuItem();
            this.tcFormular.SuspendLayout();
            this.tabEinzel.SuspendLayout();
            this.gbGeschäftspartner.SuspendLayout();
            this.tabListe.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(224, 612);
            this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(328, 612);
            this.buErweitern.Size = new System.Drawing.Size(38, 24);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(120, 612);
            this.buOK.Size = new System.Drawing.Size(96, 24);
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.tcFormular.ControlGuid = new System.Guid("1324dae2-c89c-4be3-a580-8ce79f5cd63d");
            this.tcFormular.Controls.Add(this.tabEinzel);
            this.tcFormular.Controls.Add(this.tabListe);
            this.tcFormular.ItemSize = new System.Drawing.Size(69, 18);
            this.tcFormular.Location = new System.Drawing.Point(444, 50);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(558, 614);
            this.tcFormular.TabIndex = 1;
            this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
            // 
            // tabEinzel
            // 
            this.tabEinzel.Controls.Add(this.ucoffenePostenSuchPanelEinzel);
            this.tabEinzel.Controls.Add(this.gbGeschäftspartner);
            this.tabEinzel.Location = new System.Drawing.Point(4, 22);
            this.tabEinzel.Name = "tabEinzel";
            this.tabEinzel.Size = new System.Drawing.Size(550, 588);
            this.tabEinzel.TabIndex = 1;
            this.tabEinzel.Text = "Einzelnachweis";
            // 
            // ucoffenePostenSuchPanelEinzel
            // 
            this.ucoffenePostenSuchPanelEinzel.AutomatischeSuche = true;
            this.ucoffenePostenSuchPanelEinzel.DatumBis = null;
            this.ucoffenePostenSuchPanelEinzel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucoffenePostenSuchPanelEinzel.Location = new System.Drawing.Point(0, 0);
            this.ucoffenePostenSuchPanelEinzel.Name = "ucoffenePostenSuchPanelEinzel";
            this.ucoffenePostenSuchPanelEinzel.PeriodeBis = null;
            this.ucoffenePostenSuchPanelEinzel.PeriodeVon = null;
            this.ucoffenePostenSuchPanelEinzel.ProtectedSperre = true;
            this.ucoffenePostenSuchPanelEinzel.Size = new System.Drawing.Size(550, 348);
            this.ucoffenePostenSuchPanelEinzel.SucheBeimStart = true;
            this.ucoffenePostenSuchPanelEinzel.TabIndex = 0;
            // 
            // gbGeschäftspartner
            // 
            this.gbGeschäftspartner.Controls.Add(this.tbEmail);
            this.gbGeschäftspartner.Controls.Add(this.tbTelVorwahl);
            this.gbGeschäftspartner.Controls.Add(this.ucAnschrift);
            this.gbGeschäftspartner.Controls.Add(this.tbFaxNr);
            this.gbGeschäftspartner.Controls.Add(this.tbTelNr);
            this.gbGeschäftspartner.Controls.Add(this.tbFirma);
            this.gbGeschäftspartner.Controls.Add(this.tbKontonr);
            this.gbGeschäftspartner.Controls.Add(this.label1);
            this.gbGeschäftspartner.Controls.Add(this.label2);
            this.gbGeschäftspartner.Controls.Add(this.label3);
            this.gbGeschäftspartner.Controls.Add(this.label5);
            this.gbGeschäftspartner.Controls.Add(this.label6);
            this.gbGeschäftspartner.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbGeschäftspartner.Location = new System.Drawing.Point(0, 348);
            this.gbGeschäftspartner.Name = "gbGeschäftspartner";
            this.gbGeschäftspartner.Size = new System.Drawing.Size(550, 240);
            this.gbGeschäftspartner.TabIndex = 1;
            this.gbGeschäftspartner.TabStop = false;
            this.gbGeschäftspartner.Text = "Daten";
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new System.Drawing.Point(96, 210);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(288, 21);
            this.tbEmail.TabIndex = 55;
            // 
            // tbTelVorwahl
            // 
            this.tbTelVorwahl.BackColor = System.Drawing.SystemColors.Window;
            this.tbTelVorwahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTelVorwahl.Location = new System.Drawing.Point(96, 176);
            this.tbTelVorwahl.Name = "tbTelVorwahl";
            this.tbTelVorwahl.Size = new System.Drawing.Size(96, 21);
            this.tbTelVorwahl.TabIndex = 54;
            // 
            // ucAnschrift
            // 
            this.ucAnschrift.Location = new System.Drawing.Point(8, 80);
            this.ucAnschrift.MarginLabelsTextboxen = 4;
            this.ucAnschrift.Name = "ucAnschrift";
            this.ucAnschrift.Size = new System.Drawing.Size(536, 88);
            this.ucAnschrift.TabIndex = 53;
            // 
            // tbFaxNr
            // 
            this.tbFaxNr.BackColor = System.Drawing.SystemColors.Window;
            this.tbFaxNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFaxNr.Location = new System.Drawing.Point(416, 176);
            this.tbFaxNr.Name = "tbFaxNr";
            this.tbFaxNr.Size = new System.Drawing.Size(128, 21);
            this.tbFaxNr.TabIndex = 50;
            // 
            // tbTelNr
            // 
            this.tbTelNr.BackColor = System.Drawing.SystemColors.Window;
            this.tbTelNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTelNr.Location = new System.Drawing.Point(208, 176);
            this.tbTelNr.Name = "tbTelNr";
            this.tbTelNr.Size = new System.Drawing.Size(176, 21);
            this.tbTelNr.TabIndex = 49;
            // 
            // tbFirma
            // 
            this.tbFirma.BackColor = System.Drawing.SystemColors.Window;
            this.tbFirma.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFirma.Location = new System.Drawing.Point(96, 48);
            this.tbFirma.Name = "tbFirma";
            this.tbFirma.Size = new System.Drawing.Size(448, 21);
            this.tbFirma.TabIndex = 41;
            // 
            // tbKontonr
            // 
            this.tbKontonr.BackColor = System.Drawing.SystemColors.Window;
            this.tbKontonr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKontonr.Location = new System.Drawing.Point(96, 16);
            this.tbKontonr.Name = "tbKontonr";
            this.tbKontonr.Size = new System.Drawing.Size(88, 21);
            this.tbKontonr.TabIndex = 36;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(384, 176);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 23);
            this.label1.TabIndex = 52;
            this.label1.Text = "Fax";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 208);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 23);
            this.label2.TabIndex = 46;
            this.label2.Text = "E-Mail";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 176);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 23);
            this.label3.TabIndex = 45;
            this.label3.Text = "Telefon";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 23);
            this.label5.TabIndex = 37;
            this.label5.Text = "Nummer";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 23);
            this.label6.TabIndex = 39;
            this.label6.Text = "Bezeichnung";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabListe
            // 
            this.tabListe.Controls.Add(this.ucoffenePostenSuchPanel);
            this.tabListe.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabListe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tabListe.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tabListe.Location = new System.Drawing.Point(4, 22);
            this.tabListe.Name = "tabListe";
            this.tabListe.Size = new System.Drawing.Size(550, 588);
            this.tabListe.TabIndex = 0;
            this.tabListe.Text = "Offene Postenliste";
            // 
            // ucoffenePostenSuchPanel
            // 
            this.ucoffenePostenSuchPanel.AutomatischeSuche = true;
            this.ucoffenePostenSuchPanel.DatumBis = null;
            this.ucoffenePostenSuchPanel.DatumVon = null;
            this.ucoffenePostenSuchPanel.DisplayMax = 5000;
            this.ucoffenePostenSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucoffenePostenSuchPanel.KontoBis = null;
            this.ucoffenePostenSuchPanel.KontoVon = null;
            this.ucoffenePostenSuchPanel.Location = new System.Drawing.Point(0, 0);
            this.ucoffenePostenSuchPanel.Name = "ucoffenePostenSuchPanel";
            this.ucoffenePostenSuchPanel.PeriodeBis = null;
            this.ucoffenePostenSuchPanel.PeriodeVon = null;
            this.ucoffenePostenSuchPanel.ProtectedSperre = true;
            this.ucoffenePostenSuchPanel.Size = new System.Drawing.Size(550, 588);
            this.ucoffenePostenSuchPanel.SucheBeimStart = true;
            this.ucoffenePostenSuchPanel.TabIndex = 0;
            // 
            // ihcobTelefon
            // 
            this.ihcobTelefon.BackColor = System.Drawing.SystemColors.Window;
            this.ihcobTelefon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ihcobTelefon.Location = new System.Drawing.Point(96, 176);
            this.ihcobTelefon.Name = "ihcobTelefon";
            this.ihcobTelefon.Size = new System.Drawing.Size(88, 20);
            this.ihcobTelefon.TabIndex = 58;
            // 
            // tbTelefon
            // 
            this.tbTelefon.BackColor = System.Drawing.SystemColors.Window;
            this.tbTelefon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTelefon.Location = new System.Drawing.Point(200, 176);
            this.tbTelefon.Name = "tbTelefon";
            this.tbTelefon.Size = new System.Drawing.Size(184, 20);
            this.tbTelefon.TabIndex = 59;
            // 
            // laFax
            // 
            this.laFax.Location = new System.Drawing.Point(392, 176);
            this.laFax.Name = "laFax";
            this.laFax.Size = new System.Drawing.Size(32, 21);
            this.laFax.TabIndex = 62;
            this.laFax.Text = "Fax";
            this.laFax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMail
            // 
            this.laMail.Location = new System.Drawing.Point(14, 208);
            this.laMail.Name = "laMail";
            this.laMail.Size = new System.Drawing.Size(84, 21);
            this.laMail.TabIndex = 57;
            this.laMail.Text = "E-Mail";
            this.laMail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laTelefon
            // 
            this.laTelefon.Location = new System.Drawing.Point(14, 176);
            this.laTelefon.Name = "laTelefon";
            this.laTelefon.Size = new System.Drawing.Size(84, 21);
            this.laTelefon.TabIndex = 56;
            this.laTelefon.Text = "Telefon";
            this.laTelefon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laFirma1
            // 
            this.laFirma1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.laFirma1.Location = new System.Drawing.Point(7, 56);
            this.laFirma1.Name = "laFirma1";
            this.laFirma1.Size = new System.Drawing.Size(65, 17);
            this.laFirma1.TabIndex = 49;
            this.laFirma1.Text = "Mandant";
            this.laFirma1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMandNr
            // 
            this.laMandNr.Location = new System.Drawing.Point(7, 16);
            this.laMandNr.Name = "laMandNr";
            this.laMandNr.Size = new System.Drawing.Size(65, 21);
            this.laMandNr.TabIndex = 47;
            this.laMandNr.Text = "Nummer";
            this.laMandNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(384, 176);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(28, 23);
            this.label8.TabIndex = 52;
            this.label8.Text = "Fax";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 208);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(44, 23);
            this.label9.TabIndex = 46;
            this.label9.Text = "E-Mail";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 176);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(52, 23);
            this.label10.TabIndex = 45;
            this.label10.Text = "Telefon";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 16);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 23);
            this.label11.TabIndex = 37;
            this.label11.Text = "Nummer";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 48);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(80, 23);
            this.label12.TabIndex = 39;
            this.label12.Text = "Bezeichnung";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsOPListen
            // 
            this.tsOPListen.AutoSize = false;
            this.tsOPListen.Image = ((System.Drawing.Image)(resources.GetObject("tsOPListen.Image")));
            this.tsOPListen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsOPListen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsOPListen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsOPListen.Name = "tsOPListen";
            this.tsOPListen.Size = new System.Drawing.Size(70, 36);
            this.tsOPListen.Text = "OP-Listen";
            this.tsOPListen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsOPListen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsOPListen.ToolTipText = "Zeigt offene Posten als Gesamtübersicht im Rahmen der ausgewählten Parameter an";
            // 
            // tsFälligDropDown
            // 
            this.tsFälligDropDown.AutoSize = false;
            this.tsFälligDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFälligkeitEinzel,
            this.miFälligkeitGesamt});
            this.tsFälligDropDown.Image = ((System.Drawing.Image)(resources.GetObject("tsFälligDropDown.Image")));
            this.tsFälligDropDown.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsFälligDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsFälligDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFälligDropDown.Name = "tsFälligDropDown";
            this.tsFälligDropDown.Size = new System.Drawing.Size(84, 36);
            this.tsFälligDropDown.Text = "Fällig";
            this.tsFälligDropDown.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsFälligDropDown.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsFälligDropDown.ToolTipText = "Zeigt offene Posten im Rahmen der Fälligkeit an";
            // 
            // miFälligkeitEinzel
            // 
            this.miFälligkeitEinzel.Name = "miFälligkeitEinzel";
            this.miFälligkeitEinzel.Size = new System.Drawing.Size(188, 22);
            this.miFälligkeitEinzel.Text = "Einzelfälligkeitsliste ";
            this.miFälligkeitEinzel.Click += new System.EventHandler(this.miFälligkeitslisteEinzeln_Click);
            // 
            // miFälligkeitGesamt
            // 
            this.miFälligkeitGesamt.Name = "miFälligkeitGesamt";
            this.miFälligkeitGesamt.Size = new System.Drawing.Size(188, 22);
            this.miFälligkeitGesamt.Text = "Gesamtfälligkeitsliste ";
            this.miFälligkeitGesamt.Click += new System.EventHandler(this.miFälligkeitslisteGesamt_Click);
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.DisplayMax = 5000;
            this.ucSuchPanel.KontoBis = null;
            this.ucSuchPanel.KontoVon = null;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(440, 619);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 2;
            // 
            // tsDruckenDropDown
            // 
            this.tsDruckenDropDown.AutoSize = false;
            this.tsDruckenDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miEinzel,
            this.miOPListe});
            this.tsDruckenDropDown.Image = ((System.Drawing.Image)(resources.GetObject("tsDruckenDropDown.Image")));
            this.tsDruckenDropDown.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsDruckenDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsDruckenDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDruckenDropDown.Name = "tsDruckenDropDown";
            this.tsDruckenDropDown.Size = new System.Drawing.Size(81, 36);
            this.tsDruckenDropDown.Text = "Drucken";
            this.tsDruckenDropDown.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsDruckenDropDown.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // miEinzel
            // 
            this.miEinzel.Name = "miEinzel";
            this.miEinzel.Size = new System.Drawing.Size(170, 22);
            this.miEinzel.Text = "Einzelnachweis";
            this.miEinzel.Click += new System.EventHandler(this.miEinzel_Click);
            // 
            // miOPListe
            // 
            this.miOPListe.Name = "miOPListe";
            this.miOPListe.Size = new System.Drawing.Size(170, 22);
            this.miOPListe.Text = "Offene Postenliste";
            this.miOPListe.Click += new System.EventHandler(this.miOPListe_Click);
            // 
            // OffenePostenListenFormularA
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1004, 669);
            this.Controls.Add(this.ucSuchPanel);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OffenePostenListenFormularA";
            this.Text = "Offene Postenlisten: Alle Buchungen";
            this.toolTip.SetToolTip(this, "Auswertungsart: Alle Buchungen");
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabEinzel.ResumeLayout(false);
            this.gbGeschäftspartner.ResumeLayout(false);
            this.gbGeschäftspartner.PerformLayout();
            this.tabListe.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Vom Windows Form-Designer generierter Code
    }
}
