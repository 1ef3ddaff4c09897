/*
 * Shows a profit and loss statement in a maximized form. The user picks a booking period, a fiscal
 * year or a from/to period range in the search panel, and each choice builds a new GuVRechnung.
 * MaskenLaden then copies its Z values into the selected-period column and its J values into the
 * current-year column of two read-only tabs. The fields aktBuchungsperiode, aktJahr and
 * GuV_Rechnung hold the current selection and are shared by the selection handlers, UpdateButtons
 * and Drucken. Printing first runs Speichern, which writes the text boxes of both tabs as named
 * amounts through one GuV object, then opens a preview with the time span, the calculation's query
 * and the client's company name.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
namespace AuswertungModul
{
	#region Zephir using

using WindowsControlLibrary.BaseControls;
	using System;
	using WindowsControlLibrary.Misc;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using DatabaseLibrary;
	using DatabaseLibrary.Base;

	using WindowsControlLibrary.Benutzerverwaltung;

	using FormularModul;

    using FiBuModul;

    using Fenvito.Mailing;
    using WindowsControlLibrary.Globalization;

    using WindowsControlLibrary;

    using CallaTia;
    using FiBuModul.Buchungsperiode;
    using FiBuModul.FiBuEinrichtung;
    
	#endregion

	/// <summary>
	/// Display-only form: Neu, Bearbeiten, Verwerfen, Löschen, Schnelldrucken and Kopieren are
	/// overridden with empty bodies, so printing is the only action that does work.
	/// </summary>
	public class GuVFormular : ZephirBaseForm
    {

		#region Members

		/// <summary>
		/// Booking period chosen in the period list. It takes priority over aktJahr when Drucken
		/// builds the time span, and is null when a year or a range is active.
		/// </summary>
		public BuchungPeriode           aktBuchungsperiode;
        /// <summary>
        /// Fiscal year chosen in the year list. The period handler does not reset it, which is why
        /// Drucken checks aktBuchungsperiode first.
        /// </summary>
        public GeschaeftsJahr           aktJahr;
        /// <summary>
        /// Write target used by SpeichernGuVPositionen. Speichern replaces it with a fresh instance
        /// on every call, and each text box reuses it for one Save.
        /// </summary>
        public GuV GuV;
		/// <summary>
		/// Calculation for the current selection that supplies the values shown in the mask and the
		/// query passed to the report. It is null until something is selected, and both MaskenLaden
		/// and Drucken stop early while it is null.
		/// </summary>
		private GuVRechnung             GuV_Rechnung;
		/// <summary>
		/// Mail settings handed to the preview form. Drucken sets the subject and attachment name
		/// before each print.
		/// </summary>
		private MailMessage             emh;

		#endregion Members

		#region Windowskomponenten, Membervariablen && Konstruktor

        private IContainer components;
        private ImageList imageList1;
        private ZephirTabControl tcFormular;
        /// <summary>
        /// Search panel holding the period list, the year list and the from/to period pickers whose
        /// events drive this form.
        /// </summary>
        private GuVSuchPanel ucSuchPanel;
        public FocusableGroupBox gbÜbersicht;
        private DecimalTextBox tbJ10;
        private DecimalTextBox tbJ9;
        private DecimalTextBox tbJ8;
        private DecimalTextBox tbJ7;
        private DecimalTextBox tbJ6;
        private DecimalTextBox tbJ5;
        private DecimalTextBox tbJ4;
        private DecimalTextBox tbJ3;
        private DecimalTextBox tbJ2;
        private DecimalTextBox tbJ1;
        private ZephirLabel label10;
        private DecimalTextBox tbZ10;
        private DecimalTextBox tbZ9;
        private ZephirLabel label20;
        private ZephirLabel label21;
        private DecimalTextBox tbZ8;
        private DecimalTextBox tbZ7;
        private DecimalTextBox tbZ6;
        private DecimalTextBox tbZ5;
        private DecimalTextBox tbZ4;
        private DecimalTextBox tbZ3;
        private DecimalTextBox tbZ2;
        private DecimalTextBox tbZ1;
        private ZephirLabel label9;
        private ZephirLabel label8;
        private ZephirLabel label7;
        private ZephirLabel label6;
        private ZephirLabel label5;
        private ZephirLabel label4;
        private ZephirLabel label3;
        private ZephirLabel label2;
        private ZephirLabel label1;
        public FocusableGroupBox gbWerte;
        private MenuItem miOffen;
        private MenuItem miAbgeschlossen;
		private DecimalTextBox tbJ5a;
		private DecimalTextBox tbZ5a;
		private ZephirLabel label34;
		private DecimalTextBox tbJ5b;
		private DecimalTextBox tbZ5b;
		private ZephirLabel label35;
		private DecimalTextBox tbJ6a;
		private DecimalTextBox tbZ6a;
		private ZephirLabel label36;
		private DecimalTextBox tbJ6b;
		private DecimalTextBox tbZ6b;
		private ZephirLabel label37;
		private ZephirLabel label12;
		private ZephirLabel label11;
		private DecimalTextBox tbJ18;
		private DecimalTextBox tbJ17;
		private DecimalTextBox tbJ16;
		private DecimalTextBox tbZ18;
		private DecimalTextBox tbZ17;
		private DecimalTextBox tbZ16;
		private DecimalTextBox tbJ15;
		private DecimalTextBox tbZ15;
		private ZephirLabel label16;
		private ZephirLabel label13;
		private ZephirLabel label22;
		private ZephirLabel label14;
		private DecimalTextBox tbJ19;
		private DecimalTextBox tbJ20;
		private DecimalTextBox tbZ19;
		private DecimalTextBox tbZ20;
		private DecimalTextBox tbJ6davon;
		private DecimalTextBox tbZ6davon;
		private ZephirLabel label38;
		private DecimalTextBox tbJ7a;
		private DecimalTextBox tbZ7a;
		private ZephirLabel label39;
		private DecimalTextBox tbJ7b;
		private DecimalTextBox tbZ7b;
		private ZephirLabel label40;
		private DecimalTextBox tbJ9davon;
		private DecimalTextBox tbZ9davon;
		private ZephirLabel label41;
		private DecimalTextBox tbJ10davon;
		private DecimalTextBox tbZ10davon;
		private ZephirLabel label42;
        private System.Windows.Forms.TabPage tabGuV1;
        private System.Windows.Forms.TabPage tabGuV2;
		private DecimalTextBox tbJ13davon;
		private DecimalTextBox tbZ13davon;
		private ZephirLabel label44;
		private DecimalTextBox tbJ11davon;
		private ZephirLabel label43;
		private DecimalTextBox tbJ14;
		private DecimalTextBox tbJ13;
		private DecimalTextBox tbJ12;
		private DecimalTextBox tbJ11;
		private DecimalTextBox tbZ14;
		private ZephirLabel label15;
		private DecimalTextBox tbZ13;
		private DecimalTextBox tbZ12;
		private DecimalTextBox tbZ11;
		private ZephirLabel label17;
		private ZephirLabel label18;
		private ZephirLabel label19;
		private ZephirLabel label23;
		private ZephirLabel label24;
		private DecimalTextBox tbZ11davon;
        /// <summary>
        /// Toolbar button created by the designer but hidden, and dropped again when
        /// LoadDefaultButtons clears the toolbar.
        /// </summary>
        private ToolBarButton buGrafik;
        #endregion

		#region Konstruktor
		/// <summary>
		/// Constructor
		/// </summary>
		public GuVFormular(User user)
			: this(user, false)
		{
		}

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="user"></param>
        /// <param name="suche"></param>
		public GuVFormular(User user, bool suche)
			: base(user, LizenzTyp.Analyse, "26")
		{
			// Windows Form-Designer unterstützt keine Parameter, also von Hand initialisieren

			InitializeComponent();

			// alle Classen initialisieren
			base.InitZephirBaseClass(ucSuchPanel, tcFormular, suche);

			// Created once here so that every preview opened by Drucken receives the same mail
			// object.
			emh = new MailMessage();

			// Installed on the tab control only after InitializeComponent has created its text
			// boxes.
			base.ChangedHandlerInstallieren(tcFormular);

			// Buttons
			Editiermodus(false);

			// Alle Maskenfelder löschen
			base.LeereMaskeLaden(tcFormular);

            // The three kinds of selection each rebuild GuV_Rechnung through their own handler.
            // Both range pickers share one handler, which waits until both ends are set.
            ucSuchPanel.PeriodeListView.SelectedIndexChanged    += new EventHandler(PeriodeListView_SelectedIndexChanged);
            ucSuchPanel.GeschäftsjahrListView.SelectedIndexChanged += new EventHandler(GeschäftsjahrListView_SelectedIndexChanged);
            ucSuchPanel.PeriodeVon.AuswahlGeändert              += new EventHandler(Periode_AuswahlGeändert);
            ucSuchPanel.PeriodeBis.AuswahlGeändert              += new EventHandler(Periode_AuswahlGeändert);

            // Both range ends start empty, so Periode_AuswahlGeändert has nothing to calculate
            // until the user picks a from and a to period.
            ucSuchPanel.PeriodeVon.BuchPeriode = null;
            ucSuchPanel.PeriodeBis.BuchPeriode = null;

            // Fenster vergrößern
            WindowState = FormWindowState.Maximized;

            // Replaces the toolbar contents, including buGrafik added by the designer, with print,
            // help and exit.
            LoadDefaultButtons();
            // No period, year or range is selected yet, so this disables printing.
            UpdateButtons();
        }
		#endregion

        #region Eigenschaften

        /// <summary>
        /// No record object backs this form; all values come from GuV_Rechnung rather than from an
        /// IDatensatz.
        /// </summary>
        protected override IDatensatz Datensatz
		{
			get
			{
				return null;
			}
		}
		#endregion

        #region überschriebene Anzeige/Bearbeitungs Funktionen

        /// <summary>
		/// Formular Daten laden
		/// </summary>
		protected override void MaskenLaden()
		{
			// Nothing has been selected yet, so the mask keeps whatever it showed before.
			if (GuV_Rechnung == null)
				return;

			// Daten anzeigen
			try
			{
				// The Z fields fill the left value column, labelled for the selected time span.
				this.tbZ1.Value = this.GuV_Rechnung.Z1;
				this.tbZ2.Value = this.GuV_Rechnung.Z2;
				this.tbZ3.Value = this.GuV_Rechnung.Z3;
				this.tbZ4.Value = this.GuV_Rechnung.Z4;
				this.tbZ5.Value = this.GuV_Rechnung.Z5;
				this.tbZ5a.Value = this.GuV_Rechnung.Z5a;
				this.tbZ5b.Value = this.GuV_Rechnung.Z5b;
				this.tbZ6.Value = this.GuV_Rechnung.Z6;
				this.tbZ6a.Value = this.GuV_Rechnung.Z6a;
				this.tbZ6b.Value = this.GuV_Rechnung.Z6b;
				this.tbZ6davon.Value = this.GuV_Rechnung.Z6davon;
				this.tbZ7.Value = this.GuV_Rechnung.Z7;
				this.tbZ7a.Value = this.GuV_Rechnung.Z7a;
				this.tbZ7b.Value = this.GuV_Rechnung.Z7b;
				this.tbZ8.Value = this.GuV_Rechnung.Z8;
				this.tbZ9.Value = this.GuV_Rechnung.Z9;
				this.tbZ9davon.Value = this.GuV_Rechnung.Z9davon;
				this.tbZ10.Value = this.GuV_Rechnung.Z10;
				this.tbZ10davon.Value = this.GuV_Rechnung.Z10davon;
				this.tbZ11.Value = this.GuV_Rechnung.Z11;
				this.tbZ11davon.Value = this.GuV_Rechnung.Z11davon;
				this.tbZ12.Value = this.GuV_Rechnung.Z12;
				this.tbZ13.Value = this.GuV_Rechnung.Z13;
				this.tbZ13davon.Value = this.GuV_Rechnung.Z13davon;
				this.tbZ14.Value = this.GuV_Rechnung.Z14;
				this.tbZ15.Value = this.GuV_Rechnung.Z15;
				this.tbZ16.Value = this.GuV_Rechnung.Z16;
				this.tbZ17.Value = this.GuV_Rechnung.Z17;
				this.tbZ18.Value = this.GuV_Rechnung.Z18;
				this.tbZ19.Value = this.GuV_Rechnung.Z19;
				this.tbZ20.Value = this.GuV_Rechnung.Z20;

				// The J fields fill the right value column, labelled for the current year.
				this.tbJ1.Value = this.GuV_Rechnung.J1;
				this.tbJ2.Value = this.GuV_Rechnung.J2;
				this.tbJ3.Value = this.GuV_Rechnung.J3;
				this.tbJ4.Value = this.GuV_Rechnung.J4;
				this.tbJ5.Value = this.GuV_Rechnung.J5;
				this.tbJ5a.Value = this.GuV_Rechnung.J5a;
				this.tbJ5b.Value = this.GuV_Rechnung.J5b;
				this.tbJ6.Value = this.GuV_Rechnung.J6;
				this.tbJ6a.Value = this.GuV_Rechnung.J6a;
				this.tbJ6b.Value = this.GuV_Rechnung.J6b;
				this.tbJ6davon.Value = this.GuV_Rechnung.J6davon;
				this.tbJ7.Value = this.GuV_Rechnung.J7;
				this.tbJ7a.Value = this.GuV_Rechnung.J7a;
				this.tbJ7b.Value = this.GuV_Rechnung.J7b;
				this.tbJ8.Value = this.GuV_Rechnung.J8;
				this.tbJ9.Value = this.GuV_Rechnung.J9;
				this.tbJ9davon.Value = this.GuV_Rechnung.J9davon;
				this.tbJ10.Value = this.GuV_Rechnung.J10;
				this.tbJ10davon.Value = this.GuV_Rechnung.J10davon;
				this.tbJ11.Value = this.GuV_Rechnung.J11;
				this.tbJ11davon.Value = this.GuV_Rechnung.J11davon;
				this.tbJ12.Value = this.GuV_Rechnung.J12;
				this.tbJ13.Value = this.GuV_Rechnung.J13;
				this.tbJ13davon.Value = this.GuV_Rechnung.J13davon;
				this.tbJ14.Value = this.GuV_Rechnung.J14;
				this.tbJ15.Value = this.GuV_Rechnung.J15;
				this.tbJ16.Value = this.GuV_Rechnung.J16;
				this.tbJ17.Value = this.GuV_Rechnung.J17;
				this.tbJ18.Value = this.GuV_Rechnung.J18;
				this.tbJ19.Value = this.GuV_Rechnung.J19;
				this.tbJ20.Value = this.GuV_Rechnung.J20;
			}
			catch( ApplicationException aex )
			{
				// A getter failing with an ApplicationException is reported, and the mask is
				// blanked so no mix of old and new values stays visible. Other exception types
				// reach the calling handler's catch block.
				ZephirEvents.Notification(aex);
				base.LeereMaskeLaden(tcFormular);
			}
		}

		/// <summary>
		/// daten  laden
		/// </summary>
		protected override void UpdateButtons()
		{
			// Printing is possible with a single period, a fiscal year, or a complete range. A
			// range with only one end set is not enough.
			if ( aktBuchungsperiode != null || aktJahr != null || ( ucSuchPanel.PeriodeVon.BuchPeriode != null && ucSuchPanel.PeriodeBis.BuchPeriode != null ) )
			{
				buDrucken.Enabled = true;
			}
			else
			{
				buDrucken.Enabled = false;
			}
		}

		/// <summary>
		/// Kein Zeitraum ausgewählt
		/// </summary>
		private void KeinZeitraumAusgewählt()
		{
			// Clears the mask and both single selections. The range handler calls this first so
			// that only the range is left for Drucken.
			LeereMaskeLaden(tcFormular);
			aktJahr = null;
			aktBuchungsperiode = null;
		}

		/// <summary>
		/// Initialisiert die Kopfleiste Buttons
		/// </summary>
		void LoadDefaultButtons()
		{
			// alte Buttons löschen
			toolBar.Buttons.Clear();

			// vorhandene Buttons Hinzufügen
			toolBar.Buttons.AddRange( new System.Windows.Forms.ToolBarButton[]	{ this.buDrucken,
                                                                                  this.buHilfe,
                                                                                  this.buBeenden } );
		}
        #endregion

        #region überschriebene Button - Prozeduren

        /// <summary>
		/// Neu
		/// </summary>
		protected override void Neu()
		{
        }

		/// <summary>
		/// Bearbeiten
		/// </summary>
		protected override void Bearbeiten()
		{
		}

		/// <summary>
		/// Speichern
		/// </summary>
		protected override bool Speichern()
		{
			// Runs before each print; if it returns false, Drucken opens no preview.
			try
			{
				// If any control fails validation, nothing is written.
				if (!ValidateAllControls(tcFormular))
				{
					return false;
				}
				// A new GuV is created for each save, and both tabs are then walked with it.
				GuV = new GuV(user);
				SpeichernGuVPositionen(tabGuV1);
                SpeichernGuVPositionen(tabGuV2);
                return true;
			}
			catch(Exception ex)
			{
				// A parse error in SpeichernGuVPositionen also ends here, so the user sees the
				// message and Speichern returns false.
				MessageBox.Show(Sprachtools.Translate("Das Formular konnte nicht gespeichert werden.\n{0}",  ex.Message));
				return false;
			}
		}

		/// <summary>
		/// Recursive walk over a container's children. It relies on the GuV field created by
		/// Speichern and throws if that field is still null.
		/// </summary>
		public void SpeichernGuVPositionen(Control c)
		{
			foreach (Control ectrl in c.Controls)
			{
				Control ctrl = ectrl;

				// Each TextBox writes one row: its control name, such as tbZ5a, becomes the
				// Bezeichnung, and its text becomes the Betrag.
				if (ctrl != null && ctrl is TextBox)
				{
					GuV.Bezeichnung = ctrl.Name;
					
						// Empty text counts as 0. Any other text goes through decimal.Parse with
						// the current culture and throws if it is not a number.
						GuV.Betrag = ctrl.Text == "" ? 0 : decimal.Parse(ctrl.Text);
						
					GuV.Save();
				}
				else if (!(ectrl is UserControl))
				{
					// Containers such as the tab pages and group boxes are searched further, while
					// UserControls and their contents are skipped.
					SpeichernGuVPositionen(ectrl);
				}
			}
		}
		/// <summary>
		/// Verwerfen
		/// </summary>
		protected override void Verwerfen()
		{
		}

		/// <summary>
		/// Löschen
		/// </summary>
		protected override void Löschen()
		{
		}

		/// <summary>
		/// Drucken
		/// </summary>
		protected override void Drucken()
		{
			// format zusammenstellen

			try
			{
                // Stays empty if nothing is selected, which makes the check further down stop
                // printing with a notice.
                string formatString = "";

                if (aktBuchungsperiode != null)
                {
                    // The caption is month and year joined by a slash; for example, Monat 4 gives
                    // "4 / " followed by the year.
                    formatString = aktBuchungsperiode.Monat + " / " + aktBuchungsperiode.Jahr;
                }
                else if(aktJahr != null)
                {
                    // A fiscal year is shown as its begin and end dates in short date format,
                    // separated by " - ".
                    formatString = aktJahr.DateBeginn.ToShortDateString() + " - " + aktJahr.DateEnde.ToShortDateString();
                }
                else
                {
                    // With neither single selection set, the range handler is called directly to
                    // rebuild GuV_Rechnung. It does nothing unless both range ends are set.
                    Periode_AuswahlGeändert(null, null);
                }

                // A complete range overrides any caption set above, giving "from month / year - to
                // month / year".
                if ( ucSuchPanel.PeriodeBis.BuchPeriode != null && ucSuchPanel.PeriodeVon.BuchPeriode != null )
                {
                    formatString = ucSuchPanel.PeriodeVon.BuchPeriode.Monat + " / " + ucSuchPanel.PeriodeVon.BuchPeriode.Jahr +
                        " - " +
                        ucSuchPanel.PeriodeBis.BuchPeriode.Monat + " / " + ucSuchPanel.PeriodeBis.BuchPeriode.Jahr;
                }

                // This guards against both missing input and a calculation that was never built,
                // for example when only one range end is chosen.
                if ((formatString == "") || (GuV_Rechnung == null))
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Das Formular konnte nicht erstellt werden bitte nehmen Sie die Auswahl erneut vor."));
                    return;
                }

				// The displayed values are stored before the report is built. A failed validation
				// or save silently skips the preview, because Speichern reports its own errors.
				if (Speichern())
				{


					emh.Betreff = "Gewinn -und Verlustrechnung";
					emh.Anhang = "Gewinn -und Verlustrechnung";

					ArrayList param = new ArrayList();
					param.Add(new FormParam("Zeitraum", formatString));
					// The report receives the query of the current calculation rather than the
					// values from the text boxes.
					param.Add(new FormParam("Befehl", this.GuV_Rechnung.Query));
					// The two company name parts are joined by a single space.
					param.Add(new FormParam("Mandant", this.user.Mandant.Firma1 + " " + this.user.Mandant.Firma2));

					// Druck

					PreviewForm pForm = new PreviewForm(this.user,
                        10,                    // Formular ID
                        1,                     // Modul ID
						36,		               // Formular Unterbereich
						0,                     // Auflage
						param,				   // StringBuilderParameter
						null,				   // dataSet
						emh,				   // E-Mail
						null,				   // Document Erzeugt Handler
						new SubreportDataSource[]{});

					// Fenster nach vorne holen
					pForm.Caption = "Gewinn -und Verlustrechnung: " + formatString;

					// Opens the preview as a child window of this form.
					MdiHelper.AddChild(pForm,this);
				}
			}
			catch(Exception ex)
			{
				// Covers errors from date formatting, the parameters and the preview form. Errors
				// from Speichern are already handled inside it.
				MessageBox.Show(Sprachtools.Translate("Das Formular konnte nicht erstellt werden.\n{0}", ex.Message));
			}
		}

		/// <summary>
		/// Schnelldrucken
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

		/// <summary>
		/// Kopieren
		/// </summary>
		protected override void Kopieren(){}

        #endregion

        #region Suchfelder

        /// <summary>
        /// im Buchungsperiodenfeld wurde ein neuer Wert ausgewählt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PeriodeListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any failure, including a list item whose Tag is not a boxed int, is shown in a
            // message box instead of ending the handler with an exception.
            try
            {
                // Clearing the list selection raises this event with zero items, which resets the
                // mask and the single selections.
                if (ucSuchPanel.PeriodeListView.SelectedItems.Count > 0)
                {
                    // den aktuellen Monat holen
                    int buchungsperiodeId = (int)ucSuchPanel.PeriodeListView.SelectedItems[0].Tag;

                    // Buchungsperiode holen
                    aktBuchungsperiode = new BuchungPeriode(user, buchungsperiodeId);

                    // Formatter holen
                    GuV_Rechnung = new GuVRechnung(user, aktBuchungsperiode, null,-1,-1);

                    // Maske neu laden
                    MaskenLaden();
                }
                else
                {
                    // The range pickers are not touched here, so a complete range still keeps
                    // printing enabled.
                    KeinZeitraumAusgewählt();
                }

                // Runs on both branches so the print button matches the new state.
                UpdateButtons();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Sprachtools.Translate("Das Formular konnte nicht erstellt werden.\n{0}", ex.Message));
            }
        }

        /// <summary>
        /// im Geschäftsjahrfeld wurde ein neuer Wert ausgewählt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void GeschäftsjahrListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any failure, including a list item whose Tag is not a boxed int, is shown in a
            // message box instead of ending the handler with an exception.
            try
            {
                if (ucSuchPanel.GeschäftsjahrListView.SelectedItems.Count > 0)
                {
                    // den aktuellen Monat holen
                    int jahrId = (int)ucSuchPanel.GeschäftsjahrListView.SelectedItems[0].Tag;

                    // Buchungsperiode holen
                    aktJahr = new GeschaeftsJahr(user, jahrId);
                    // The period is cleared so that Drucken uses the year's dates for the caption.
                    aktBuchungsperiode = null;

                    // Formatter holen
                    GuV_Rechnung = new GuVRechnung(user, null, aktJahr,-1,-1);

                    // Maske neu laden
                    MaskenLaden();
                }
                else
                {
                    // Clearing the year selection resets the mask and both single selections, just
                    // as the period handler does.
                    KeinZeitraumAusgewählt();
                }

                UpdateButtons();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Sprachtools.Translate("Das Formular konnte nicht erstellt werden.\n{0}", ex.Message));
            }
        }

        /// <summary>
        /// im Datefeld wurde ein neuer Wert ausgewählt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Periode_AuswahlGeändert(object sender, EventArgs e)
        {
            // Also called by Drucken with null arguments; neither argument is read.
            try
            {
                // It acts only when both ends are set. If one end is cleared, the previous
                // calculation and mask are left as they were.
                if (ucSuchPanel.PeriodeVon.BuchPeriode != null && ucSuchPanel.PeriodeBis.BuchPeriode != null )
                {
                    // This must come before the new calculation is assigned, because it blanks the
                    // mask and drops the period or year that would otherwise take priority in
                    // Drucken.
                    KeinZeitraumAusgewählt();

                    // Formatter holen
                    GuV_Rechnung = new GuVRechnung(user, null, null, ucSuchPanel.PeriodeVon.PeriodeID, ucSuchPanel.PeriodeBis.PeriodeID );

                    // Maske neu laden
                    MaskenLaden();

                    // Printing is enabled here because both range ends are now set.
                    UpdateButtons();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Sprachtools.Translate("Das Formular konnte nicht erstellt werden.\n{0}", ex.Message));
            }
        }
        #endregion

        private void gbWerte_Enter(object sender, EventArgs e)
        {

        }

		#region Windows Form-Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Managed components are released only when called from Dispose rather than from the
            // finalizer.
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            // The base form releases its own toolbar buttons and other resources after this form's
            // components.
            base.Dispose( disposing );
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuVFormular));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabGuV1 = new System.Windows.Forms.TabPage();
            this.gbÜbersicht = new WindowsControlLibrary.FocusableGroupBox();
            this.tbJ10davon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ10davon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label42 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ9davon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ9davon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label41 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ7b = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ7b = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label40 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ7a = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ7a = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ6davon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ6davon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label38 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ6b = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ6b = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label37 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ6a = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ6a = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label36 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ5b = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ5b = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ5a = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ5a = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ10 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ9 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ8 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ7 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ6 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ5 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ4 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ3 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZ10 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ9 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZ8 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ7 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ6 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ5 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ4 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ3 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabGuV2 = new System.Windows.Forms.TabPage();
            this.gbWerte = new WindowsControlLibrary.FocusableGroupBox();
            this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ13davon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ13davon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ11davon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ11davon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ14 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ13 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ12 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ11 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ14 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZ13 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ12 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ11 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ19 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ20 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ19 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ20 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbJ18 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ17 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ16 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ18 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ17 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ16 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbJ15 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbZ15 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucSuchPanel = new AuswertungModul.GuVSuchPanel();
            this.miOffen = new System.Windows.Forms.MenuItem();
            this.miAbgeschlossen = new System.Windows.Forms.MenuItem();
            this.buGrafik = new System.Windows.Forms.ToolBarButton();
            this.tcFormular.SuspendLayout();
            this.tabGuV1.SuspendLayout();
            this.gbÜbersicht.SuspendLayout();
            this.tabGuV2.SuspendLayout();
            this.gbWerte.SuspendLayout();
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
            this.imageList.Images.SetKeyName( 0, "" );
            this.imageList.Images.SetKeyName( 1, "" );
            this.imageList.Images.SetKeyName( 2, "" );
            this.imageList.Images.SetKeyName( 3, "" );
            this.imageList.Images.SetKeyName( 4, "" );
            this.imageList.Images.SetKeyName( 5, "" );
            this.imageList.Images.SetKeyName( 6, "" );
            this.imageList.Images.SetKeyName( 7, "" );
            this.imageList.Images.SetKeyName( 8, "" );
            this.imageList.Images.SetKeyName( 9, "" );
            this.imageList.Images.SetKeyName( 10, "" );
            this.imageList.Images.SetKeyName( 11, "" );
            this.imageList.Images.SetKeyName( 12, "" );
            this.imageList.Images.SetKeyName( 13, "" );
            this.imageList.Images.SetKeyName( 14, "" );
            this.imageList.Images.SetKeyName( 15, "" );
            this.imageList.Images.SetKeyName( 16, "" );
            this.imageList.Images.SetKeyName( 17, "" );
            this.imageList.Images.SetKeyName( 18, "" );
            this.imageList.Images.SetKeyName( 19, "" );
            this.imageList.Images.SetKeyName( 20, "" );
            // 
            // toolBar
            // 
            this.toolBar.Buttons.AddRange( new System.Windows.Forms.ToolBarButton[] {
            this.buGrafik} );
            this.toolBar.Size = new System.Drawing.Size(992, 50);
            // 
            // buDrucken
            // 
            this.buDrucken.ToolTipText = "GuV ausdrucken";
            this.buDrucken.Visible = true;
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
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName( 0, "" );
            this.imageList1.Images.SetKeyName( 1, "" );
            this.imageList1.Images.SetKeyName( 2, "" );
            this.imageList1.Images.SetKeyName( 3, "" );
            this.imageList1.Images.SetKeyName( 4, "" );
            this.imageList1.Images.SetKeyName( 5, "" );
            this.imageList1.Images.SetKeyName( 6, "" );
            this.imageList1.Images.SetKeyName( 7, "" );
            this.imageList1.Images.SetKeyName( 8, "" );
            this.imageList1.Images.SetKeyName( 9, "" );
            this.imageList1.Images.SetKeyName( 10, "" );
            // 
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("8731922c-23dc-4694-a631-f81f129466f4");
            this.tcFormular.Controls.Add(this.tabGuV1);
            this.tcFormular.Controls.Add(this.tabGuV2);
            this.tcFormular.Location = new System.Drawing.Point(392, 48);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(592, 528);
            this.tcFormular.TabIndex = 47;
            // 
            // tabGuV1
            // 
            this.tabGuV1.Controls.Add(this.gbÜbersicht);
            this.tabGuV1.Location = new System.Drawing.Point(4, 24);
            this.tabGuV1.Name = "tabGuV1";
            this.tabGuV1.Size = new System.Drawing.Size(584, 500);
            this.tabGuV1.TabIndex = 0;
            this.tabGuV1.Text = "GuV 1.Teil";
            // 
            // gbÜbersicht
            // 
            this.gbÜbersicht.Controls.Add(this.tbJ10davon);
            this.gbÜbersicht.Controls.Add(this.tbZ10davon);
            this.gbÜbersicht.Controls.Add(this.label42);
            this.gbÜbersicht.Controls.Add(this.tbJ9davon);
            this.gbÜbersicht.Controls.Add(this.tbZ9davon);
            this.gbÜbersicht.Controls.Add(this.label41);
            this.gbÜbersicht.Controls.Add(this.tbJ7b);
            this.gbÜbersicht.Controls.Add(this.tbZ7b);
            this.gbÜbersicht.Controls.Add(this.label40);
            this.gbÜbersicht.Controls.Add(this.tbJ7a);
            this.gbÜbersicht.Controls.Add(this.tbZ7a);
            this.gbÜbersicht.Controls.Add(this.label39);
            this.gbÜbersicht.Controls.Add(this.tbJ6davon);
            this.gbÜbersicht.Controls.Add(this.tbZ6davon);
            this.gbÜbersicht.Controls.Add(this.label38);
            this.gbÜbersicht.Controls.Add(this.tbJ6b);
            this.gbÜbersicht.Controls.Add(this.tbZ6b);
            this.gbÜbersicht.Controls.Add(this.label37);
            this.gbÜbersicht.Controls.Add(this.tbJ6a);
            this.gbÜbersicht.Controls.Add(this.tbZ6a);
            this.gbÜbersicht.Controls.Add(this.label36);
            this.gbÜbersicht.Controls.Add(this.tbJ5b);
            this.gbÜbersicht.Controls.Add(this.tbZ5b);
            this.gbÜbersicht.Controls.Add(this.label35);
            this.gbÜbersicht.Controls.Add(this.tbJ5a);
            this.gbÜbersicht.Controls.Add(this.tbZ5a);
            this.gbÜbersicht.Controls.Add(this.label34);
            this.gbÜbersicht.Controls.Add(this.tbJ10);
            this.gbÜbersicht.Controls.Add(this.tbJ9);
            this.gbÜbersicht.Controls.Add(this.tbJ8);
            this.gbÜbersicht.Controls.Add(this.tbJ7);
            this.gbÜbersicht.Controls.Add(this.tbJ6);
            this.gbÜbersicht.Controls.Add(this.tbJ5);
            this.gbÜbersicht.Controls.Add(this.tbJ4);
            this.gbÜbersicht.Controls.Add(this.tbJ3);
            this.gbÜbersicht.Controls.Add(this.tbJ2);
            this.gbÜbersicht.Controls.Add(this.tbJ1);
            this.gbÜbersicht.Controls.Add(this.label10);
            this.gbÜbersicht.Controls.Add(this.tbZ10);
            this.gbÜbersicht.Controls.Add(this.tbZ9);
            this.gbÜbersicht.Controls.Add(this.label20);
            this.gbÜbersicht.Controls.Add(this.label21);
            this.gbÜbersicht.Controls.Add(this.tbZ8);
            this.gbÜbersicht.Controls.Add(this.tbZ7);
            this.gbÜbersicht.Controls.Add(this.tbZ6);
            this.gbÜbersicht.Controls.Add(this.tbZ5);
            this.gbÜbersicht.Controls.Add(this.tbZ4);
            this.gbÜbersicht.Controls.Add(this.tbZ3);
            this.gbÜbersicht.Controls.Add(this.tbZ2);
            this.gbÜbersicht.Controls.Add(this.tbZ1);
            this.gbÜbersicht.Controls.Add(this.label9);
            this.gbÜbersicht.Controls.Add(this.label8);
            this.gbÜbersicht.Controls.Add(this.label7);
            this.gbÜbersicht.Controls.Add(this.label6);
            this.gbÜbersicht.Controls.Add(this.label5);
            this.gbÜbersicht.Controls.Add(this.label4);
            this.gbÜbersicht.Controls.Add(this.label3);
            this.gbÜbersicht.Controls.Add(this.label2);
            this.gbÜbersicht.Controls.Add(this.label1);
            this.gbÜbersicht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbÜbersicht.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbÜbersicht.ForeColor = System.Drawing.Color.Black;
            this.gbÜbersicht.Location = new System.Drawing.Point(0, 0);
            this.gbÜbersicht.Name = "gbÜbersicht";
            this.gbÜbersicht.Size = new System.Drawing.Size(584, 500);
            this.gbÜbersicht.TabIndex = 3;
            this.gbÜbersicht.TabStop = false;
            this.gbÜbersicht.Text = "Übersicht";
            // 
            // tbJ10davon
            // 
            this.tbJ10davon.BackColor = System.Drawing.Color.Beige;
            this.tbJ10davon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ10davon.Location = new System.Drawing.Point(456, 464);
            this.tbJ10davon.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ10davon.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ10davon.Name = "tbJ10davon";
            this.tbJ10davon.Protected = true;
            this.tbJ10davon.ReadOnly = true;
            this.tbJ10davon.Size = new System.Drawing.Size(120, 20);
            this.tbJ10davon.TabIndex = 214;
            this.tbJ10davon.TabStop = false;
            this.tbJ10davon.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ10davon
            // 
            this.tbZ10davon.BackColor = System.Drawing.Color.Beige;
            this.tbZ10davon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ10davon.Location = new System.Drawing.Point(320, 464);
            this.tbZ10davon.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ10davon.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ10davon.Name = "tbZ10davon";
            this.tbZ10davon.Protected = true;
            this.tbZ10davon.ReadOnly = true;
            this.tbZ10davon.Size = new System.Drawing.Size(120, 20);
            this.tbZ10davon.TabIndex = 213;
            this.tbZ10davon.TabStop = false;
            this.tbZ10davon.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label42
            // 
            this.label42.Location = new System.Drawing.Point(8, 464);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(264, 16);
            this.label42.TabIndex = 212;
            this.label42.Text = "      davon aus verbundenen Unternehmen";
            this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ9davon
            // 
            this.tbJ9davon.BackColor = System.Drawing.Color.Beige;
            this.tbJ9davon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ9davon.Location = new System.Drawing.Point(456, 416);
            this.tbJ9davon.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ9davon.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ9davon.Name = "tbJ9davon";
            this.tbJ9davon.Protected = true;
            this.tbJ9davon.ReadOnly = true;
            this.tbJ9davon.Size = new System.Drawing.Size(120, 20);
            this.tbJ9davon.TabIndex = 211;
            this.tbJ9davon.TabStop = false;
            this.tbJ9davon.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ9davon
            // 
            this.tbZ9davon.BackColor = System.Drawing.Color.Beige;
            this.tbZ9davon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ9davon.Location = new System.Drawing.Point(320, 416);
            this.tbZ9davon.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ9davon.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ9davon.Name = "tbZ9davon";
            this.tbZ9davon.Protected = true;
            this.tbZ9davon.ReadOnly = true;
            this.tbZ9davon.Size = new System.Drawing.Size(120, 20);
            this.tbZ9davon.TabIndex = 210;
            this.tbZ9davon.TabStop = false;
            this.tbZ9davon.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(8, 416);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(264, 16);
            this.label41.TabIndex = 209;
            this.label41.Text = "      davon aus verbundenen Unternehmen";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ7b
            // 
            this.tbJ7b.BackColor = System.Drawing.Color.Beige;
            this.tbJ7b.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ7b.Location = new System.Drawing.Point(456, 344);
            this.tbJ7b.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ7b.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ7b.Name = "tbJ7b";
            this.tbJ7b.Protected = true;
            this.tbJ7b.ReadOnly = true;
            this.tbJ7b.Size = new System.Drawing.Size(120, 20);
            this.tbJ7b.TabIndex = 208;
            this.tbJ7b.TabStop = false;
            this.tbJ7b.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ7b
            // 
            this.tbZ7b.BackColor = System.Drawing.Color.Beige;
            this.tbZ7b.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ7b.Location = new System.Drawing.Point(320, 344);
            this.tbZ7b.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ7b.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ7b.Name = "tbZ7b";
            this.tbZ7b.Protected = true;
            this.tbZ7b.ReadOnly = true;
            this.tbZ7b.Size = new System.Drawing.Size(120, 20);
            this.tbZ7b.TabIndex = 207;
            this.tbZ7b.TabStop = false;
            this.tbZ7b.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(8, 344);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(304, 16);
            this.label40.TabIndex = 206;
            this.label40.Text = "b)   auf Vermögensgegenstände des Umlaufvermögens";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ7a
            // 
            this.tbJ7a.BackColor = System.Drawing.Color.Beige;
            this.tbJ7a.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ7a.Location = new System.Drawing.Point(456, 320);
            this.tbJ7a.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ7a.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ7a.Name = "tbJ7a";
            this.tbJ7a.Protected = true;
            this.tbJ7a.ReadOnly = true;
            this.tbJ7a.Size = new System.Drawing.Size(120, 20);
            this.tbJ7a.TabIndex = 205;
            this.tbJ7a.TabStop = false;
            this.tbJ7a.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ7a
            // 
            this.tbZ7a.BackColor = System.Drawing.Color.Beige;
            this.tbZ7a.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ7a.Location = new System.Drawing.Point(320, 320);
            this.tbZ7a.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ7a.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ7a.Name = "tbZ7a";
            this.tbZ7a.Protected = true;
            this.tbZ7a.ReadOnly = true;
            this.tbZ7a.Size = new System.Drawing.Size(120, 20);
            this.tbZ7a.TabIndex = 204;
            this.tbZ7a.TabStop = false;
            this.tbZ7a.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(8, 312);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(304, 32);
            this.label39.TabIndex = 203;
            this.label39.Text = "a)   auf immaterielle Vermögensgegenstände des Anlagenvermögens und Sachanlagen";
            this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ6davon
            // 
            this.tbJ6davon.BackColor = System.Drawing.Color.Beige;
            this.tbJ6davon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ6davon.Location = new System.Drawing.Point(456, 272);
            this.tbJ6davon.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ6davon.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ6davon.Name = "tbJ6davon";
            this.tbJ6davon.Protected = true;
            this.tbJ6davon.ReadOnly = true;
            this.tbJ6davon.Size = new System.Drawing.Size(120, 20);
            this.tbJ6davon.TabIndex = 202;
            this.tbJ6davon.TabStop = false;
            this.tbJ6davon.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ6davon
            // 
            this.tbZ6davon.BackColor = System.Drawing.Color.Beige;
            this.tbZ6davon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ6davon.Location = new System.Drawing.Point(320, 272);
            this.tbZ6davon.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ6davon.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ6davon.Name = "tbZ6davon";
            this.tbZ6davon.Protected = true;
            this.tbZ6davon.ReadOnly = true;
            this.tbZ6davon.Size = new System.Drawing.Size(120, 20);
            this.tbZ6davon.TabIndex = 201;
            this.tbZ6davon.TabStop = false;
            this.tbZ6davon.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(8, 272);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(304, 16);
            this.label38.TabIndex = 200;
            this.label38.Text = "      davon für Altersversorgung ";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ6b
            // 
            this.tbJ6b.BackColor = System.Drawing.Color.Beige;
            this.tbJ6b.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ6b.Location = new System.Drawing.Point(456, 248);
            this.tbJ6b.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ6b.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ6b.Name = "tbJ6b";
            this.tbJ6b.Protected = true;
            this.tbJ6b.ReadOnly = true;
            this.tbJ6b.Size = new System.Drawing.Size(120, 20);
            this.tbJ6b.TabIndex = 199;
            this.tbJ6b.TabStop = false;
            this.tbJ6b.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ6b
            // 
            this.tbZ6b.BackColor = System.Drawing.Color.Beige;
            this.tbZ6b.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ6b.Location = new System.Drawing.Point(320, 248);
            this.tbZ6b.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ6b.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ6b.Name = "tbZ6b";
            this.tbZ6b.Protected = true;
            this.tbZ6b.ReadOnly = true;
            this.tbZ6b.Size = new System.Drawing.Size(120, 20);
            this.tbZ6b.TabIndex = 198;
            this.tbZ6b.TabStop = false;
            this.tbZ6b.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(8, 240);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(304, 32);
            this.label37.TabIndex = 197;
            this.label37.Text = "b)   soziale Abgaben und Aufwendungen für Altersversorgung und für Unterstützung";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ6a
            // 
            this.tbJ6a.BackColor = System.Drawing.Color.Beige;
            this.tbJ6a.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ6a.Location = new System.Drawing.Point(456, 224);
            this.tbJ6a.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ6a.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ6a.Name = "tbJ6a";
            this.tbJ6a.Protected = true;
            this.tbJ6a.ReadOnly = true;
            this.tbJ6a.Size = new System.Drawing.Size(120, 20);
            this.tbJ6a.TabIndex = 196;
            this.tbJ6a.TabStop = false;
            this.tbJ6a.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ6a
            // 
            this.tbZ6a.BackColor = System.Drawing.Color.Beige;
            this.tbZ6a.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ6a.Location = new System.Drawing.Point(320, 224);
            this.tbZ6a.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ6a.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ6a.Name = "tbZ6a";
            this.tbZ6a.Protected = true;
            this.tbZ6a.ReadOnly = true;
            this.tbZ6a.Size = new System.Drawing.Size(120, 20);
            this.tbZ6a.TabIndex = 195;
            this.tbZ6a.TabStop = false;
            this.tbZ6a.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(8, 224);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(160, 16);
            this.label36.TabIndex = 194;
            this.label36.Text = "a)   Löhne und Gehälter";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ5b
            // 
            this.tbJ5b.BackColor = System.Drawing.Color.Beige;
            this.tbJ5b.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ5b.Location = new System.Drawing.Point(456, 176);
            this.tbJ5b.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ5b.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ5b.Name = "tbJ5b";
            this.tbJ5b.Protected = true;
            this.tbJ5b.ReadOnly = true;
            this.tbJ5b.Size = new System.Drawing.Size(120, 20);
            this.tbJ5b.TabIndex = 193;
            this.tbJ5b.TabStop = false;
            this.tbJ5b.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ5b
            // 
            this.tbZ5b.BackColor = System.Drawing.Color.Beige;
            this.tbZ5b.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ5b.Location = new System.Drawing.Point(320, 176);
            this.tbZ5b.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ5b.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ5b.Name = "tbZ5b";
            this.tbZ5b.Protected = true;
            this.tbZ5b.ReadOnly = true;
            this.tbZ5b.Size = new System.Drawing.Size(120, 20);
            this.tbZ5b.TabIndex = 192;
            this.tbZ5b.TabStop = false;
            this.tbZ5b.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label35
            // 
            this.label35.Location = new System.Drawing.Point(8, 176);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(312, 16);
            this.label35.TabIndex = 191;
            this.label35.Text = "b)   Aufwendungen für bezogene Leistungen";
            this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ5a
            // 
            this.tbJ5a.BackColor = System.Drawing.Color.Beige;
            this.tbJ5a.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ5a.Location = new System.Drawing.Point(456, 152);
            this.tbJ5a.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ5a.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ5a.Name = "tbJ5a";
            this.tbJ5a.Protected = true;
            this.tbJ5a.ReadOnly = true;
            this.tbJ5a.Size = new System.Drawing.Size(120, 20);
            this.tbJ5a.TabIndex = 190;
            this.tbJ5a.TabStop = false;
            this.tbJ5a.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ5a
            // 
            this.tbZ5a.BackColor = System.Drawing.Color.Beige;
            this.tbZ5a.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ5a.Location = new System.Drawing.Point(320, 152);
            this.tbZ5a.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ5a.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ5a.Name = "tbZ5a";
            this.tbZ5a.Protected = true;
            this.tbZ5a.ReadOnly = true;
            this.tbZ5a.Size = new System.Drawing.Size(120, 20);
            this.tbZ5a.TabIndex = 189;
            this.tbZ5a.TabStop = false;
            this.tbZ5a.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(8, 144);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(304, 32);
            this.label34.TabIndex = 188;
            this.label34.Text = "a)   Aufwendungen für Roh-, Hilfs- und Betriebsstoffe und für bezogene Waren";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ10
            // 
            this.tbJ10.BackColor = System.Drawing.Color.Beige;
            this.tbJ10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ10.Location = new System.Drawing.Point(456, 440);
            this.tbJ10.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ10.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ10.Name = "tbJ10";
            this.tbJ10.Protected = true;
            this.tbJ10.ReadOnly = true;
            this.tbJ10.Size = new System.Drawing.Size(120, 20);
            this.tbJ10.TabIndex = 168;
            this.tbJ10.TabStop = false;
            this.tbJ10.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ9
            // 
            this.tbJ9.BackColor = System.Drawing.Color.Beige;
            this.tbJ9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ9.Location = new System.Drawing.Point(456, 392);
            this.tbJ9.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ9.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ9.Name = "tbJ9";
            this.tbJ9.Protected = true;
            this.tbJ9.ReadOnly = true;
            this.tbJ9.Size = new System.Drawing.Size(120, 20);
            this.tbJ9.TabIndex = 167;
            this.tbJ9.TabStop = false;
            this.tbJ9.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ8
            // 
            this.tbJ8.BackColor = System.Drawing.Color.Beige;
            this.tbJ8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ8.Location = new System.Drawing.Point(456, 368);
            this.tbJ8.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ8.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ8.Name = "tbJ8";
            this.tbJ8.Protected = true;
            this.tbJ8.ReadOnly = true;
            this.tbJ8.Size = new System.Drawing.Size(120, 20);
            this.tbJ8.TabIndex = 166;
            this.tbJ8.TabStop = false;
            this.tbJ8.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ7
            // 
            this.tbJ7.BackColor = System.Drawing.Color.Beige;
            this.tbJ7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ7.Location = new System.Drawing.Point(456, 296);
            this.tbJ7.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ7.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ7.Name = "tbJ7";
            this.tbJ7.Protected = true;
            this.tbJ7.ReadOnly = true;
            this.tbJ7.Size = new System.Drawing.Size(120, 20);
            this.tbJ7.TabIndex = 165;
            this.tbJ7.TabStop = false;
            this.tbJ7.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ6
            // 
            this.tbJ6.BackColor = System.Drawing.Color.Beige;
            this.tbJ6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ6.Location = new System.Drawing.Point(456, 200);
            this.tbJ6.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ6.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ6.Name = "tbJ6";
            this.tbJ6.Protected = true;
            this.tbJ6.ReadOnly = true;
            this.tbJ6.Size = new System.Drawing.Size(120, 20);
            this.tbJ6.TabIndex = 164;
            this.tbJ6.TabStop = false;
            this.tbJ6.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ5
            // 
            this.tbJ5.BackColor = System.Drawing.Color.Beige;
            this.tbJ5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ5.Location = new System.Drawing.Point(456, 128);
            this.tbJ5.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ5.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ5.Name = "tbJ5";
            this.tbJ5.Protected = true;
            this.tbJ5.ReadOnly = true;
            this.tbJ5.Size = new System.Drawing.Size(120, 20);
            this.tbJ5.TabIndex = 163;
            this.tbJ5.TabStop = false;
            this.tbJ5.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ4
            // 
            this.tbJ4.BackColor = System.Drawing.Color.Beige;
            this.tbJ4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ4.Location = new System.Drawing.Point(456, 104);
            this.tbJ4.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ4.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ4.Name = "tbJ4";
            this.tbJ4.Protected = true;
            this.tbJ4.ReadOnly = true;
            this.tbJ4.Size = new System.Drawing.Size(120, 20);
            this.tbJ4.TabIndex = 162;
            this.tbJ4.TabStop = false;
            this.tbJ4.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ3
            // 
            this.tbJ3.BackColor = System.Drawing.Color.Beige;
            this.tbJ3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ3.Location = new System.Drawing.Point(456, 80);
            this.tbJ3.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ3.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ3.Name = "tbJ3";
            this.tbJ3.Protected = true;
            this.tbJ3.ReadOnly = true;
            this.tbJ3.Size = new System.Drawing.Size(120, 20);
            this.tbJ3.TabIndex = 161;
            this.tbJ3.TabStop = false;
            this.tbJ3.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ2
            // 
            this.tbJ2.BackColor = System.Drawing.Color.Beige;
            this.tbJ2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ2.Location = new System.Drawing.Point(456, 56);
            this.tbJ2.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ2.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ2.Name = "tbJ2";
            this.tbJ2.Protected = true;
            this.tbJ2.ReadOnly = true;
            this.tbJ2.Size = new System.Drawing.Size(120, 20);
            this.tbJ2.TabIndex = 160;
            this.tbJ2.TabStop = false;
            this.tbJ2.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ1
            // 
            this.tbJ1.BackColor = System.Drawing.Color.Beige;
            this.tbJ1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ1.Location = new System.Drawing.Point(456, 32);
            this.tbJ1.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ1.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ1.Name = "tbJ1";
            this.tbJ1.Protected = true;
            this.tbJ1.ReadOnly = true;
            this.tbJ1.Size = new System.Drawing.Size(120, 20);
            this.tbJ1.TabIndex = 159;
            this.tbJ1.TabStop = false;
            this.tbJ1.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(456, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(120, 16);
            this.label10.TabIndex = 158;
            this.label10.Text = "aktuelles Jahr";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbZ10
            // 
            this.tbZ10.BackColor = System.Drawing.Color.Beige;
            this.tbZ10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ10.Location = new System.Drawing.Point(320, 440);
            this.tbZ10.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ10.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ10.Name = "tbZ10";
            this.tbZ10.Protected = true;
            this.tbZ10.ReadOnly = true;
            this.tbZ10.Size = new System.Drawing.Size(120, 20);
            this.tbZ10.TabIndex = 130;
            this.tbZ10.TabStop = false;
            this.tbZ10.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ9
            // 
            this.tbZ9.BackColor = System.Drawing.Color.Beige;
            this.tbZ9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ9.Location = new System.Drawing.Point(320, 392);
            this.tbZ9.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ9.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ9.Name = "tbZ9";
            this.tbZ9.Protected = true;
            this.tbZ9.ReadOnly = true;
            this.tbZ9.Size = new System.Drawing.Size(120, 20);
            this.tbZ9.TabIndex = 129;
            this.tbZ9.TabStop = false;
            this.tbZ9.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(8, 440);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(248, 16);
            this.label20.TabIndex = 123;
            this.label20.Text = "10.  Erträge aus anderen Wertpapieren";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(8, 392);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(160, 16);
            this.label21.TabIndex = 122;
            this.label21.Text = "9.   Erträge aus Beteilungen";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbZ8
            // 
            this.tbZ8.BackColor = System.Drawing.Color.Beige;
            this.tbZ8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ8.Location = new System.Drawing.Point(320, 368);
            this.tbZ8.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ8.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ8.Name = "tbZ8";
            this.tbZ8.Protected = true;
            this.tbZ8.ReadOnly = true;
            this.tbZ8.Size = new System.Drawing.Size(120, 20);
            this.tbZ8.TabIndex = 59;
            this.tbZ8.TabStop = false;
            this.tbZ8.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ7
            // 
            this.tbZ7.BackColor = System.Drawing.Color.Beige;
            this.tbZ7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ7.Location = new System.Drawing.Point(320, 296);
            this.tbZ7.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ7.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ7.Name = "tbZ7";
            this.tbZ7.Protected = true;
            this.tbZ7.ReadOnly = true;
            this.tbZ7.Size = new System.Drawing.Size(120, 20);
            this.tbZ7.TabIndex = 58;
            this.tbZ7.TabStop = false;
            this.tbZ7.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ6
            // 
            this.tbZ6.BackColor = System.Drawing.Color.Beige;
            this.tbZ6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ6.Location = new System.Drawing.Point(320, 200);
            this.tbZ6.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ6.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ6.Name = "tbZ6";
            this.tbZ6.Protected = true;
            this.tbZ6.ReadOnly = true;
            this.tbZ6.Size = new System.Drawing.Size(120, 20);
            this.tbZ6.TabIndex = 57;
            this.tbZ6.TabStop = false;
            this.tbZ6.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ5
            // 
            this.tbZ5.BackColor = System.Drawing.Color.Beige;
            this.tbZ5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ5.Location = new System.Drawing.Point(320, 128);
            this.tbZ5.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ5.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ5.Name = "tbZ5";
            this.tbZ5.Protected = true;
            this.tbZ5.ReadOnly = true;
            this.tbZ5.Size = new System.Drawing.Size(120, 20);
            this.tbZ5.TabIndex = 56;
            this.tbZ5.TabStop = false;
            this.tbZ5.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ4
            // 
            this.tbZ4.BackColor = System.Drawing.Color.Beige;
            this.tbZ4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ4.Location = new System.Drawing.Point(320, 104);
            this.tbZ4.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ4.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ4.Name = "tbZ4";
            this.tbZ4.Protected = true;
            this.tbZ4.ReadOnly = true;
            this.tbZ4.Size = new System.Drawing.Size(120, 20);
            this.tbZ4.TabIndex = 55;
            this.tbZ4.TabStop = false;
            this.tbZ4.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ3
            // 
            this.tbZ3.BackColor = System.Drawing.Color.Beige;
            this.tbZ3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ3.Location = new System.Drawing.Point(320, 80);
            this.tbZ3.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ3.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ3.Name = "tbZ3";
            this.tbZ3.Protected = true;
            this.tbZ3.ReadOnly = true;
            this.tbZ3.Size = new System.Drawing.Size(120, 20);
            this.tbZ3.TabIndex = 54;
            this.tbZ3.TabStop = false;
            this.tbZ3.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ2
            // 
            this.tbZ2.BackColor = System.Drawing.Color.Beige;
            this.tbZ2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ2.Location = new System.Drawing.Point(320, 56);
            this.tbZ2.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ2.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ2.Name = "tbZ2";
            this.tbZ2.Protected = true;
            this.tbZ2.ReadOnly = true;
            this.tbZ2.Size = new System.Drawing.Size(120, 20);
            this.tbZ2.TabIndex = 53;
            this.tbZ2.TabStop = false;
            this.tbZ2.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ1
            // 
            this.tbZ1.BackColor = System.Drawing.Color.Beige;
            this.tbZ1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ1.Location = new System.Drawing.Point(320, 32);
            this.tbZ1.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ1.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ1.Name = "tbZ1";
            this.tbZ1.Protected = true;
            this.tbZ1.ReadOnly = true;
            this.tbZ1.Size = new System.Drawing.Size(120, 20);
            this.tbZ1.TabIndex = 52;
            this.tbZ1.TabStop = false;
            this.tbZ1.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(320, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(120, 16);
            this.label9.TabIndex = 50;
            this.label9.Text = "ausgewählter Zeitraum";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 368);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(248, 16);
            this.label8.TabIndex = 49;
            this.label8.Text = "8.   sonstige betriebliche Aufwendungen";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 296);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(160, 16);
            this.label7.TabIndex = 48;
            this.label7.Text = "7.   Abschreibungen";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 200);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(160, 16);
            this.label6.TabIndex = 47;
            this.label6.Text = "6.   Personalaufwand";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 128);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(200, 16);
            this.label5.TabIndex = 46;
            this.label5.Text = "5.   Materialaufwand";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(256, 16);
            this.label4.TabIndex = 45;
            this.label4.Text = "4.   sonstige betriebliche Erträge";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(256, 16);
            this.label3.TabIndex = 44;
            this.label3.Text = "3.   andere aktivierte Eigenleistungen";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(264, 16);
            this.label2.TabIndex = 43;
            this.label2.Text = "2.   Bestandserhöhung/ -verminderung";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 16);
            this.label1.TabIndex = 42;
            this.label1.Text = "1.   Umsatzerlöse";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabGuV2
            // 
            this.tabGuV2.Controls.Add(this.gbWerte);
            this.tabGuV2.Location = new System.Drawing.Point(4, 24);
            this.tabGuV2.Name = "tabGuV2";
            this.tabGuV2.Size = new System.Drawing.Size(584, 500);
            this.tabGuV2.TabIndex = 1;
            this.tabGuV2.Text = "GuV 2.Teil";
            // 
            // gbWerte
            // 
            this.gbWerte.Controls.Add(this.label23);
            this.gbWerte.Controls.Add(this.label24);
            this.gbWerte.Controls.Add(this.tbJ13davon);
            this.gbWerte.Controls.Add(this.tbZ13davon);
            this.gbWerte.Controls.Add(this.label44);
            this.gbWerte.Controls.Add(this.tbJ11davon);
            this.gbWerte.Controls.Add(this.tbZ11davon);
            this.gbWerte.Controls.Add(this.label43);
            this.gbWerte.Controls.Add(this.tbJ14);
            this.gbWerte.Controls.Add(this.tbJ13);
            this.gbWerte.Controls.Add(this.tbJ12);
            this.gbWerte.Controls.Add(this.tbJ11);
            this.gbWerte.Controls.Add(this.tbZ14);
            this.gbWerte.Controls.Add(this.label15);
            this.gbWerte.Controls.Add(this.tbZ13);
            this.gbWerte.Controls.Add(this.tbZ12);
            this.gbWerte.Controls.Add(this.tbZ11);
            this.gbWerte.Controls.Add(this.label17);
            this.gbWerte.Controls.Add(this.label18);
            this.gbWerte.Controls.Add(this.label19);
            this.gbWerte.Controls.Add(this.label22);
            this.gbWerte.Controls.Add(this.label14);
            this.gbWerte.Controls.Add(this.tbJ19);
            this.gbWerte.Controls.Add(this.tbJ20);
            this.gbWerte.Controls.Add(this.tbZ19);
            this.gbWerte.Controls.Add(this.tbZ20);
            this.gbWerte.Controls.Add(this.label12);
            this.gbWerte.Controls.Add(this.label11);
            this.gbWerte.Controls.Add(this.tbJ18);
            this.gbWerte.Controls.Add(this.tbJ17);
            this.gbWerte.Controls.Add(this.tbJ16);
            this.gbWerte.Controls.Add(this.tbZ18);
            this.gbWerte.Controls.Add(this.tbZ17);
            this.gbWerte.Controls.Add(this.tbZ16);
            this.gbWerte.Controls.Add(this.tbJ15);
            this.gbWerte.Controls.Add(this.tbZ15);
            this.gbWerte.Controls.Add(this.label16);
            this.gbWerte.Controls.Add(this.label13);
            this.gbWerte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbWerte.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbWerte.ForeColor = System.Drawing.Color.Black;
            this.gbWerte.Location = new System.Drawing.Point(0, 0);
            this.gbWerte.Name = "gbWerte";
            this.gbWerte.Size = new System.Drawing.Size(584, 500);
            this.gbWerte.TabIndex = 3;
            this.gbWerte.TabStop = false;
            this.gbWerte.Text = "Übersicht";
            this.gbWerte.Enter += new System.EventHandler(this.gbWerte_Enter);
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(456, 24);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(120, 16);
            this.label23.TabIndex = 240;
            this.label23.Text = "aktuelles Jahr";
            this.label23.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(320, 24);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(120, 16);
            this.label24.TabIndex = 239;
            this.label24.Text = "ausgewählter Zeitraum";
            this.label24.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbJ13davon
            // 
            this.tbJ13davon.BackColor = System.Drawing.Color.Beige;
            this.tbJ13davon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ13davon.Location = new System.Drawing.Point(456, 144);
            this.tbJ13davon.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ13davon.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ13davon.Name = "tbJ13davon";
            this.tbJ13davon.Protected = true;
            this.tbJ13davon.ReadOnly = true;
            this.tbJ13davon.Size = new System.Drawing.Size(120, 20);
            this.tbJ13davon.TabIndex = 238;
            this.tbJ13davon.TabStop = false;
            this.tbJ13davon.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ13davon
            // 
            this.tbZ13davon.BackColor = System.Drawing.Color.Beige;
            this.tbZ13davon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ13davon.Location = new System.Drawing.Point(320, 144);
            this.tbZ13davon.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ13davon.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ13davon.Name = "tbZ13davon";
            this.tbZ13davon.Protected = true;
            this.tbZ13davon.ReadOnly = true;
            this.tbZ13davon.Size = new System.Drawing.Size(120, 20);
            this.tbZ13davon.TabIndex = 237;
            this.tbZ13davon.TabStop = false;
            this.tbZ13davon.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(8, 144);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(264, 16);
            this.label44.TabIndex = 236;
            this.label44.Text = "      davon an verbundene Unternehmen";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ11davon
            // 
            this.tbJ11davon.BackColor = System.Drawing.Color.Beige;
            this.tbJ11davon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ11davon.Location = new System.Drawing.Point(456, 72);
            this.tbJ11davon.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ11davon.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ11davon.Name = "tbJ11davon";
            this.tbJ11davon.Protected = true;
            this.tbJ11davon.ReadOnly = true;
            this.tbJ11davon.Size = new System.Drawing.Size(120, 20);
            this.tbJ11davon.TabIndex = 235;
            this.tbJ11davon.TabStop = false;
            this.tbJ11davon.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ11davon
            // 
            this.tbZ11davon.BackColor = System.Drawing.Color.Beige;
            this.tbZ11davon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ11davon.Location = new System.Drawing.Point(320, 72);
            this.tbZ11davon.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ11davon.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ11davon.Name = "tbZ11davon";
            this.tbZ11davon.Protected = true;
            this.tbZ11davon.ReadOnly = true;
            this.tbZ11davon.Size = new System.Drawing.Size(120, 20);
            this.tbZ11davon.TabIndex = 234;
            this.tbZ11davon.TabStop = false;
            this.tbZ11davon.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(8, 72);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(264, 16);
            this.label43.TabIndex = 233;
            this.label43.Text = "      davon aus verbundenen Unternehmen";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ14
            // 
            this.tbJ14.BackColor = System.Drawing.Color.Beige;
            this.tbJ14.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbJ14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ14.Location = new System.Drawing.Point(456, 168);
            this.tbJ14.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ14.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ14.Name = "tbJ14";
            this.tbJ14.Protected = true;
            this.tbJ14.ReadOnly = true;
            this.tbJ14.Size = new System.Drawing.Size(120, 21);
            this.tbJ14.TabIndex = 232;
            this.tbJ14.TabStop = false;
            this.tbJ14.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ13
            // 
            this.tbJ13.BackColor = System.Drawing.Color.Beige;
            this.tbJ13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ13.Location = new System.Drawing.Point(456, 120);
            this.tbJ13.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ13.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ13.Name = "tbJ13";
            this.tbJ13.Protected = true;
            this.tbJ13.ReadOnly = true;
            this.tbJ13.Size = new System.Drawing.Size(120, 20);
            this.tbJ13.TabIndex = 231;
            this.tbJ13.TabStop = false;
            this.tbJ13.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ12
            // 
            this.tbJ12.BackColor = System.Drawing.Color.Beige;
            this.tbJ12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ12.Location = new System.Drawing.Point(456, 96);
            this.tbJ12.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ12.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ12.Name = "tbJ12";
            this.tbJ12.Protected = true;
            this.tbJ12.ReadOnly = true;
            this.tbJ12.Size = new System.Drawing.Size(120, 20);
            this.tbJ12.TabIndex = 230;
            this.tbJ12.TabStop = false;
            this.tbJ12.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ11
            // 
            this.tbJ11.BackColor = System.Drawing.Color.Beige;
            this.tbJ11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ11.Location = new System.Drawing.Point(456, 48);
            this.tbJ11.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ11.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ11.Name = "tbJ11";
            this.tbJ11.Protected = true;
            this.tbJ11.ReadOnly = true;
            this.tbJ11.Size = new System.Drawing.Size(120, 20);
            this.tbJ11.TabIndex = 229;
            this.tbJ11.TabStop = false;
            this.tbJ11.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ14
            // 
            this.tbZ14.BackColor = System.Drawing.Color.Beige;
            this.tbZ14.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbZ14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ14.Location = new System.Drawing.Point(320, 168);
            this.tbZ14.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ14.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ14.Name = "tbZ14";
            this.tbZ14.Protected = true;
            this.tbZ14.ReadOnly = true;
            this.tbZ14.Size = new System.Drawing.Size(120, 21);
            this.tbZ14.TabIndex = 228;
            this.tbZ14.TabStop = false;
            this.tbZ14.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(8, 168);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(312, 16);
            this.label15.TabIndex = 227;
            this.label15.Text = "14.  Ergebnis der gewöhnlichen Geschäftstätigkeit";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbZ13
            // 
            this.tbZ13.BackColor = System.Drawing.Color.Beige;
            this.tbZ13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ13.Location = new System.Drawing.Point(320, 120);
            this.tbZ13.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ13.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ13.Name = "tbZ13";
            this.tbZ13.Protected = true;
            this.tbZ13.ReadOnly = true;
            this.tbZ13.Size = new System.Drawing.Size(120, 20);
            this.tbZ13.TabIndex = 226;
            this.tbZ13.TabStop = false;
            this.tbZ13.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ12
            // 
            this.tbZ12.BackColor = System.Drawing.Color.Beige;
            this.tbZ12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ12.Location = new System.Drawing.Point(320, 96);
            this.tbZ12.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ12.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ12.Name = "tbZ12";
            this.tbZ12.Protected = true;
            this.tbZ12.ReadOnly = true;
            this.tbZ12.Size = new System.Drawing.Size(120, 20);
            this.tbZ12.TabIndex = 225;
            this.tbZ12.TabStop = false;
            this.tbZ12.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ11
            // 
            this.tbZ11.BackColor = System.Drawing.Color.Beige;
            this.tbZ11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ11.Location = new System.Drawing.Point(320, 48);
            this.tbZ11.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ11.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ11.Name = "tbZ11";
            this.tbZ11.Protected = true;
            this.tbZ11.ReadOnly = true;
            this.tbZ11.Size = new System.Drawing.Size(120, 20);
            this.tbZ11.TabIndex = 224;
            this.tbZ11.TabStop = false;
            this.tbZ11.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(8, 120);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(232, 16);
            this.label17.TabIndex = 223;
            this.label17.Text = "13.  Zinsen und ähnliche Aufwendungen";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 96);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(256, 16);
            this.label18.TabIndex = 222;
            this.label18.Text = "12.  Abschreibungen auf Finanzanlagen";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 48);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(248, 16);
            this.label19.TabIndex = 221;
            this.label19.Text = "11.  sonstige Zinsen und ähnliche Erträge";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 288);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(272, 16);
            this.label22.TabIndex = 203;
            this.label22.Text = "19.   sonstige Steuern";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(8, 312);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(280, 16);
            this.label14.TabIndex = 202;
            this.label14.Text = "20.   Jahresüberschuß/Jahresfehlbetrag";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ19
            // 
            this.tbJ19.BackColor = System.Drawing.Color.Beige;
            this.tbJ19.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ19.Location = new System.Drawing.Point(456, 288);
            this.tbJ19.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ19.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ19.Name = "tbJ19";
            this.tbJ19.Protected = true;
            this.tbJ19.ReadOnly = true;
            this.tbJ19.Size = new System.Drawing.Size(120, 20);
            this.tbJ19.TabIndex = 201;
            this.tbJ19.TabStop = false;
            this.tbJ19.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ20
            // 
            this.tbJ20.BackColor = System.Drawing.Color.Beige;
            this.tbJ20.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbJ20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ20.Location = new System.Drawing.Point(456, 312);
            this.tbJ20.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ20.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ20.Name = "tbJ20";
            this.tbJ20.Protected = true;
            this.tbJ20.ReadOnly = true;
            this.tbJ20.Size = new System.Drawing.Size(120, 21);
            this.tbJ20.TabIndex = 200;
            this.tbJ20.TabStop = false;
            this.tbJ20.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ19
            // 
            this.tbZ19.BackColor = System.Drawing.Color.Beige;
            this.tbZ19.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ19.Location = new System.Drawing.Point(320, 288);
            this.tbZ19.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ19.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ19.Name = "tbZ19";
            this.tbZ19.Protected = true;
            this.tbZ19.ReadOnly = true;
            this.tbZ19.Size = new System.Drawing.Size(120, 20);
            this.tbZ19.TabIndex = 199;
            this.tbZ19.TabStop = false;
            this.tbZ19.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ20
            // 
            this.tbZ20.BackColor = System.Drawing.Color.Beige;
            this.tbZ20.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbZ20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ20.Location = new System.Drawing.Point(320, 312);
            this.tbZ20.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ20.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ20.Name = "tbZ20";
            this.tbZ20.Protected = true;
            this.tbZ20.ReadOnly = true;
            this.tbZ20.Size = new System.Drawing.Size(120, 21);
            this.tbZ20.TabIndex = 198;
            this.tbZ20.TabStop = false;
            this.tbZ20.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 264);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(272, 16);
            this.label12.TabIndex = 197;
            this.label12.Text = "18.   Steuern vom Einkommen und vom Ertrag";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(8, 240);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(264, 16);
            this.label11.TabIndex = 196;
            this.label11.Text = "17.   außerordentliches Ergebnis";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbJ18
            // 
            this.tbJ18.BackColor = System.Drawing.Color.Beige;
            this.tbJ18.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ18.Location = new System.Drawing.Point(456, 264);
            this.tbJ18.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ18.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ18.Name = "tbJ18";
            this.tbJ18.Protected = true;
            this.tbJ18.ReadOnly = true;
            this.tbJ18.Size = new System.Drawing.Size(120, 20);
            this.tbJ18.TabIndex = 195;
            this.tbJ18.TabStop = false;
            this.tbJ18.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ17
            // 
            this.tbJ17.BackColor = System.Drawing.Color.Beige;
            this.tbJ17.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbJ17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ17.Location = new System.Drawing.Point(456, 240);
            this.tbJ17.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ17.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ17.Name = "tbJ17";
            this.tbJ17.Protected = true;
            this.tbJ17.ReadOnly = true;
            this.tbJ17.Size = new System.Drawing.Size(120, 21);
            this.tbJ17.TabIndex = 194;
            this.tbJ17.TabStop = false;
            this.tbJ17.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ16
            // 
            this.tbJ16.BackColor = System.Drawing.Color.Beige;
            this.tbJ16.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ16.Location = new System.Drawing.Point(456, 216);
            this.tbJ16.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ16.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ16.Name = "tbJ16";
            this.tbJ16.Protected = true;
            this.tbJ16.ReadOnly = true;
            this.tbJ16.Size = new System.Drawing.Size(120, 20);
            this.tbJ16.TabIndex = 193;
            this.tbJ16.TabStop = false;
            this.tbJ16.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ18
            // 
            this.tbZ18.BackColor = System.Drawing.Color.Beige;
            this.tbZ18.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ18.Location = new System.Drawing.Point(320, 264);
            this.tbZ18.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ18.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ18.Name = "tbZ18";
            this.tbZ18.Protected = true;
            this.tbZ18.ReadOnly = true;
            this.tbZ18.Size = new System.Drawing.Size(120, 20);
            this.tbZ18.TabIndex = 192;
            this.tbZ18.TabStop = false;
            this.tbZ18.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ17
            // 
            this.tbZ17.BackColor = System.Drawing.Color.Beige;
            this.tbZ17.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbZ17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ17.Location = new System.Drawing.Point(320, 240);
            this.tbZ17.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ17.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ17.Name = "tbZ17";
            this.tbZ17.Protected = true;
            this.tbZ17.ReadOnly = true;
            this.tbZ17.Size = new System.Drawing.Size(120, 21);
            this.tbZ17.TabIndex = 191;
            this.tbZ17.TabStop = false;
            this.tbZ17.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ16
            // 
            this.tbZ16.BackColor = System.Drawing.Color.Beige;
            this.tbZ16.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ16.Location = new System.Drawing.Point(320, 216);
            this.tbZ16.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ16.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ16.Name = "tbZ16";
            this.tbZ16.Protected = true;
            this.tbZ16.ReadOnly = true;
            this.tbZ16.Size = new System.Drawing.Size(120, 20);
            this.tbZ16.TabIndex = 190;
            this.tbZ16.TabStop = false;
            this.tbZ16.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbJ15
            // 
            this.tbJ15.BackColor = System.Drawing.Color.Beige;
            this.tbJ15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbJ15.Location = new System.Drawing.Point(456, 192);
            this.tbJ15.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbJ15.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbJ15.Name = "tbJ15";
            this.tbJ15.Protected = true;
            this.tbJ15.ReadOnly = true;
            this.tbJ15.Size = new System.Drawing.Size(120, 20);
            this.tbJ15.TabIndex = 189;
            this.tbJ15.TabStop = false;
            this.tbJ15.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbZ15
            // 
            this.tbZ15.BackColor = System.Drawing.Color.Beige;
            this.tbZ15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZ15.Location = new System.Drawing.Point(320, 192);
            this.tbZ15.MaxValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.tbZ15.MinValue = new decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
            this.tbZ15.Name = "tbZ15";
            this.tbZ15.Protected = true;
            this.tbZ15.ReadOnly = true;
            this.tbZ15.Size = new System.Drawing.Size(120, 20);
            this.tbZ15.TabIndex = 188;
            this.tbZ15.TabStop = false;
            this.tbZ15.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 192);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(160, 16);
            this.label16.TabIndex = 187;
            this.label16.Text = "15.   außerordentliche Erträge";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(8, 216);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(240, 16);
            this.label13.TabIndex = 186;
            this.label13.Text = "16.   außerordentliche Aufwendungen";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.DisplayMax = 5000;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(384, 528);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 48;
            // 
            // miOffen
            // 
            this.miOffen.Index = -1;
            this.miOffen.Text = "";
            // 
            // miAbgeschlossen
            // 
            this.miAbgeschlossen.Index = -1;
            this.miAbgeschlossen.Text = "";
            // 
            // buGrafik
            // 
            this.buGrafik.ImageIndex = 16;
            this.buGrafik.Name = "buGrafik";
            this.buGrafik.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.buGrafik.Text = "Grafik";
            this.buGrafik.ToolTipText = "Erstellt eine grafische Auswertung";
            this.buGrafik.Visible = false;
            // 
            // GuVFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(992, 581);
            this.Controls.Add(this.ucSuchPanel);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GuVFormular";
            this.Text = "Gewinn- und Verlustrechnung";
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabGuV1.ResumeLayout(false);
            this.gbÜbersicht.ResumeLayout(false);
            this.gbÜbersicht.PerformLayout();
            this.tabGuV2.ResumeLayout(false);
            this.gbWerte.ResumeLayout(false);
            this.gbWerte.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

	}
}
