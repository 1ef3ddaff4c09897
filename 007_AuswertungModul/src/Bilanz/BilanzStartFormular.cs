using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using FormularModul;
using FiBuModul;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Buchungsperiode;
using FiBuModul.AuswertungsAufbau.Bilanz;
using Maske = FormularModul.Formular.Maske;
using SubMaske = FormularModul.Formular.SubMaske;
using System.Collections.Generic;
using WindowsControlLibrary.Misc;
using CallaTia;
using Fenvito.Mailing;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary;

namespace AuswertungModul.Bilanz
{
	/// <summary>
	/// Print-only form: the constructor removes the editing toolbar items, and the data-record
	/// overrides are empty or only validate.
	/// </summary>
	public class BilanzStartFormular : ZephirBaseForm3
	{

		/// <summary>
		/// Stored evaluation settings, loaded in the constructor; they supply the default combo and
		/// checkbox states and are returned by Datensatz.
		/// </summary>
		private AuswertungEinrichtung einrichtung;
		/// <summary>
		/// Current posting period, used as the starting value of every month picker when its radio
		/// button is checked; stays null if the constructor's lookup throws an
		/// ApplicationException.
		/// </summary>
		private BuchungPeriode aktPeriode;
		/// <summary>
		/// Fiscal year of the main period; set by Drucken in year mode and loaded again by several
		/// print methods before they read its period IDs.
		/// </summary>
		private GeschaeftsJahr jahr;
		/// <summary>
		/// Fiscal year of the comparison period; set only by Drucken's comparison year branch and
		/// by the cash-flow methods, which take the record with the key one below the selected
		/// year.
		/// </summary>
		private GeschaeftsJahr jahrV;
		private FiBuParameter fibuParam;
		/// <summary>
		/// Single mail message shared by all non-Kolumbien previews; each print method overwrites
		/// Betreff and Anhang just before it opens its PreviewForm.
		/// </summary>
		private MailMessage emh;
		/// <summary>
		/// Report date passed as "Datum": the last day of the chosen month or range end, or the
		/// date from the database connection in year mode.
		/// </summary>
		private DateTime datum;
		/// <summary>
		/// Display text of the main period, used for captions and the "Zeitraum"/"Spalte1"
		/// parameters; Drucken sets it, and the comparison and cash-flow methods overwrite it with
		/// their own format.
		/// </summary>
		private string zeitraum = "";
		/// <summary>
		/// Display text of the comparison period, set only in Drucken's Periodenvergleich branch
		/// and read as "Spalte2" by the non-Kolumbien comparison printouts.
		/// </summary>
		private string zeitraumV = "";
		/// <summary>
		/// Report gates computed once in the constructor from the mode flags; Drucken prints a
		/// report only when its gate and its checkbox are both true.
		/// </summary>
		private bool druckbilanz;
		private bool druckguv;
		private bool druckfinanzlage;
		private bool druckkapitalflussrechnung;
		/// <summary>
		/// Mode flags taken from the constructor arguments; together they select the normal
		/// Bilanz/GuV, Finanzlage or Kapitalfluss layout of the form.
		/// </summary>
		private bool istFinanzlage;
		private bool istKapitalfluss;
		private ZephirTabControl tcFormular;
		private TabPage tabAllgemein;
		private ZephirComboBox cobAuswertungsbereich;
		private ZephirComboBox cobAuswertungsart;
		private ZephirLabel label1;
		private ZephirLabel label2;
		private GroupBox gbAuswertungparameter;
		private GroupBox gbBilanz;
		private ZephirCheckBox cbKontennachweis;
		private ZephirCheckBox cbPersonenkonten;
		private ZephirCheckBox cbSchluss;
		private ZephirCheckBox cbDeckblatt;
		private ZephirCheckBox cbKumuliert;
		private ZephirCheckBox cbBilanz;
		private ZephirCheckBox cbGuV;
		private ZephirCheckBox cbKST;
		private ZephirCheckBox cbNullKonten;
		private GroupBox groupBox1;
		private GroupBox gbZeitraum;
		private ZephirCheckBox cbFortlaufend;
		private ZephirCheckBox cbNullwerte;
		private ZephirCheckBox cbDruckzeit;
		private ZephirCheckBox cbDruckdatum;
		private GroupBox gbVergleich;
		private ZephirLabel laBis;
		private BuchPeriodePicker ucMonat;
		private ZephirRadioButton raMonat;
		private ZephirRadioButton raZeitraum;
		private BuchPeriodePicker ucMonatVon;
		private ZephirRadioButton raJahr;
		private BuchPeriodePicker ucMonatBis;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobJahr;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobVJahr;
		private ZephirLabel laVBis;
		private BuchPeriodePicker ucVMonatBis;
		private ZephirRadioButton raVJahr;
		private ZephirRadioButton raVZeitraum;
		private BuchPeriodePicker ucVMonatVon;
		private ZephirRadioButton raVMonat;
		private BuchPeriodePicker ucVMonat;
		private ZephirLabel laVon;
		private ZephirLabel laVVon;
		private ZephirLabel laAnteil;
		private BilanzPicker ucAnteilBilanz;
		private GuVPicker ucAnteilGuV;
		private ZephirComboBox cobSeite;
		private TabPage tabPageDruck;
		private ZephirCheckBox cbFinanzlage;
		private ZephirCheckBox cbKapitalindirekt;
		private ZephirCheckBox cbKapitaldirekt;
		/// <summary>
		/// Designer container, released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Order matters here: the designer layout and the base initialisation come first, then the
		/// lists and defaults, and last the radio states that fire the picker handlers.
		/// </summary>
		public BilanzStartFormular(User User, bool IstFinanzlage, bool IstKapitalfluss)
			: base(User, LizenzTyp.FiBu, "26")
		{
			InitializeComponent();

			// Initialize common components
			InitZephirBaseClass(null, this.tcFormular, false);

			// Without a logged-in user the form stops after layout, leaving fibuParam, einrichtung
			// and the combo contents unset.
			if (Benutzerverwaltung.User.Current == null) return;
			user = Benutzerverwaltung.User.Current;
			fibuParam = FiBuParameter.GetFibuParameter();
			// The print button is the form's only action, so it is shown and the
			// new/delete/copy/edit/save/discard items are removed below.
			this.tsDrucken.Visible = true;

			this.istFinanzlage = IstFinanzlage;
			this.istKapitalfluss = IstKapitalfluss;

			toolStripBase.Items.Remove(tsNeu);
			toolStripBase.Items.Remove(tsLöschen);
			toolStripBase.Items.Remove(tsKopieren);
			toolStripBase.Items.Remove(tsBearbeiten);
			toolStripBase.Items.Remove(tsSpeichern);
			toolStripBase.Items.Remove(tsVerwerfen);

			// Fills the evaluation area list and the Aktiva/Passiva side list used by the
			// percentage picker.
			cobAuswertungsbereich.Items.AddRange(AuswertungsBereich.GetValues());
			cobSeite.Items.Add(BilanzSeite.Aktiva);
			cobSeite.Items.Add(BilanzSeite.Passiva);

			// The list shows fiscal years keyed by JahrID, with a text built in SQL as
			// day.month.year of begin, the translated "bis", then day.month.year of end; for
			// example a year from 2023-01-01 to 2023-12-31 shows as "1.1.2023 bis 31.12.2023" (no
			// zero padding).
			cobJahr.SetContent("Jahr", Benutzerverwaltung.User.Current.Datenbankverbindung, "Geschaeftsjahr", "JahrID",
				"CONCAT(CONCAT(DAY(dateBeginn), '.' , CONCAT(MONTH(dateBeginn), '.',YEAR(dateBeginn))),' "
				+ Sprachtools.Translate("bis") + " ',CONCAT(DAY(dateEnde), '.',CONCAT(MONTH(dateEnde),'.', YEAR(dateEnde))))");

			// Same fiscal-year list for the comparison period.
			cobVJahr.SetContent("Jahr", Benutzerverwaltung.User.Current.Datenbankverbindung, "Geschaeftsjahr", "JahrID",
				"CONCAT(CONCAT(DAY(dateBeginn), '.' , CONCAT(MONTH(dateBeginn), '.',YEAR(dateBeginn))),' "
				+ Sprachtools.Translate("bis") + " ',CONCAT(DAY(dateEnde), '.',CONCAT(MONTH(dateEnde),'.', YEAR(dateEnde))))");

			// Created once and reused by every non-Kolumbien preview opened from this form.
			emh = new MailMessage();

			// Under the Kolumbien chart only Einfach and Periodenvergleich are offered, and the
			// window title and Name follow the mode; otherwise every value from
			// AuswertungsArt.GetValues is listed.
			if (fibuParam.SKRKolumbienEingestellt)
			{
				cobAuswertungsart.Items.Add(AuswertungsArt.Einfach);
				cobAuswertungsart.Items.Add(AuswertungsArt.Periodenvergleich);
				if (istFinanzlage)
				{
					// In Finanzlage mode cbBilanz is hidden, so cbFinanzlage takes its place at
					// the top of the report column.
					cbFinanzlage.Location = cbBilanz.Location;
					this.Text = Sprachtools.TranslateDom(Domain.Fibu, "Finanzlage");
					this.Text2 = Sprachtools.TranslateDom(Domain.fibu, "Finanzlage");
					this.Name = "Finanzlage";
				}
				else if (istKapitalfluss)
				{
					// In Kapitalfluss mode both Bilanz and GuV are hidden, and the two cash-flow
					// checkboxes move into their slots.
					cbKapitaldirekt.Location = cbBilanz.Location;
					cbKapitalindirekt.Location = cbGuV.Location;
					this.Text = Sprachtools.TranslateDom(Domain.Fibu, "Kapitalflussrechnung");
					this.Text2 = Sprachtools.TranslateDom(Domain.fibu, "Kapitalflussrechnung");
					this.Name = "Kapitalflussrechnung";
				}
				else
				{
					this.Text = Sprachtools.TranslateDom(Domain.Fibu, "Bilanz / GuV");
					this.Text2 = Sprachtools.TranslateDom(Domain.fibu, "Bilanz / GuV");
					this.Name = "Finanzielle Situation des Unternehmens";
				}
			}
			else
			{
				cobAuswertungsart.Items.AddRange(AuswertungsArt.GetValues());
			}

			// A missing current period is reported but not fatal; aktPeriode then stays null and
			// the month pickers start empty.
			try
			{
				aktPeriode = new BuchungPeriode(user, BPStatus.Aktuell);
			}
			catch (System.ApplicationException ex)
			{
				MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// Loads the stored defaults, then switches the base form into edit mode so the input
			// controls accept changes.
			einrichtung = AuswertungEinrichtung.GetEinrichtung(user);
			Editiermodus(true);

			// isLoading is set here and cleared at the end of the constructor, so it covers all
			// the default assignments and the handler calls they trigger.
			isLoading = true;
			// Initialisiere die Checkboxen für die Druckoptionen
			this.druckguv = !this.istFinanzlage && !this.istKapitalfluss;
			this.druckbilanz = !this.istFinanzlage && !this.istKapitalfluss;
			this.druckfinanzlage = !this.istKapitalfluss;
			this.druckkapitalflussrechnung = !this.istFinanzlage;

			cbGuV.Visible = druckguv; 
			cbBilanz.Visible = druckbilanz;
			// The Finanzlage and cash-flow checkboxes are shown only under the Kolumbien chart, so
			// other charts see Bilanz and GuV at most.
			cbFinanzlage.Visible = druckfinanzlage && fibuParam.SKRKolumbienEingestellt;
			cbKapitaldirekt.Visible = druckkapitalflussrechnung && fibuParam.SKRKolumbienEingestellt;
			cbKapitalindirekt.Visible = druckkapitalflussrechnung && fibuParam.SKRKolumbienEingestellt;

			cobSeite.SelectedItem = BilanzSeite.Aktiva;
			// Setting SelectedItem fires cobAuswertungsart_SelectedIndexChanged, which shows or
			// hides the comparison group and the percentage pickers to match the stored kind.
			cobAuswertungsart.SelectedItem = einrichtung.AuswertungsArt;
			cobAuswertungsbereich.SelectedItem = einrichtung.AuswertungsBereich;

			// Layout and print options come straight from the stored settings; several of these
			// boxes are hidden in the designer but still carry the stored value.
			cbDruckdatum.Checked = einrichtung.Druckdatum;
			cbDruckzeit.Checked = einrichtung.Druckzeit;
			cbFortlaufend.Checked = einrichtung.FortlaufendeNummern;
			cbNullwerte.Checked = einrichtung.NullUnterdrücken;

			cbDeckblatt.Checked = einrichtung.Deckblatt;
			cbSchluss.Checked = einrichtung.Schlussbemerkung;
			cbPersonenkonten.Checked = einrichtung.Personenkonten;
			cbKontennachweis.Checked = einrichtung.Kontennachweis;
			// The report checkboxes are not taken from the settings: Bilanz starts checked unless
			// in Finanzlage mode, GuV starts unchecked, and in Kapitalfluss mode checking the
			// cash-flow boxes fires their handlers, which cut the kind list to Einfach and force
			// year mode.
			cbFinanzlage.Checked = this.istFinanzlage;
			cbBilanz.Checked = !this.istFinanzlage;
			cbKapitaldirekt.Checked = this.istKapitalfluss;
			cbKapitalindirekt.Checked = this.istKapitalfluss;
			cbGuV.Checked = false;
			
			cbKST.Checked = einrichtung.KstKtr;
			cbKumuliert.Checked = einrichtung.Kumuliert;
			cbNullKonten.Checked = einrichtung.NullKonten;

			// Checking raMonat fires its handler, which fills ucMonat with aktPeriode. The other
			// handlers are called directly because their radios start unchecked and would
			// otherwise never hide their pickers; the comparison month radio is handled by the
			// kind handler instead.
			raMonat.Checked = true;
			raZeitraum_CheckedChanged(null, null);
			raJahr_CheckedChanged(null, null);
			raVZeitraum_CheckedChanged(null, null);
			raVJahr_CheckedChanged(null, null);
			// Cash-flow reports use whole fiscal years, so Kapitalfluss mode opens with the year
			// selector active.
			if (this.istKapitalfluss)
			{
				raJahr.Checked = true;
			}

			// An empty string means the account consistency check found nothing; any other text is
			// shown as a warning before the form is used.
			string warning = SachKonto.AuswertungKonsistenzprüfung();
			if (warning != "") MessageBox.Show(this, warning, Sprachtools.S_Achtung);

			cobAuswertungsbereich.Focus();
			isLoading = false;
		}

		/// <summary>
		/// The base form reads and validates the stored evaluation settings through this record.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get { return einrichtung; }
		}

		/// <summary>
		/// Empty override: this form never enters a separate edit step.
		/// </summary>
		protected override void Bearbeiten()
		{
		}

		/// <summary>
		/// Entry point of the print button: it works out the period texts and dates, then
		/// dispatches by AuswertungsArt to one print method per checked and permitted report, so
		/// several preview windows can open at once.
		/// </summary>
		protected override void Drucken()
		{
			// Stops without a message when any control on the tab pages fails validation.
			if (!ValidateAllControls(this.tcFormular)) return;

			try
			{
				// The guard fires only when all four period inputs are empty; a value in any one
				// of them lets the method go on.
				if (ucMonat.BuchPeriode == null && ucMonatVon.BuchPeriode == null
					&& ucMonatBis.BuchPeriode == null && cobJahr.SelectedIndex == -1)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie einen Zeitraum aus!"));
					return;
				}

				// Month mode: datum is the last day of the month. For example Monat 2, Jahr 2024
				// gives 1.2.2024, plus one month 1.3.2024, minus one day 29.2.2024.
				if (raMonat.Checked)
				{
					zeitraum = ucMonat.BuchPeriode.Monat.ToString() + " / " + ucMonat.BuchPeriode.Jahr.ToString();
					datum = new DateTime(ucMonat.BuchPeriode.Jahr, ucMonat.BuchPeriode.Monat, 1).AddMonths(1).AddDays(-1);
				}
				else if (raZeitraum.Checked)
				{
					// Range mode: the text is "von / Jahr - bis / Jahr", and datum is the last day
					// of the end month.
					zeitraum = ucMonatVon.BuchPeriode.Monat.ToString() + " / " + ucMonatVon.BuchPeriode.Jahr.ToString()
					+ " - " + ucMonatBis.BuchPeriode.Monat.ToString() + " / " + ucMonatBis.BuchPeriode.Jahr.ToString();
					datum = new DateTime(ucMonatBis.BuchPeriode.Jahr, ucMonatBis.BuchPeriode.Monat, 1).AddMonths(1).AddDays(-1);
				}
				else
				{
					// Year mode: the fiscal year is loaded from the selected key, and datum comes
					// from the database connection rather than from the year's end.
					jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
					zeitraum = Sprachtools.Translate("Geschäftsjahr: ") + jahr.DateBeginn.ToShortDateString()
						+ " - " + jahr.DateEnde.ToShortDateString();
					datum = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
				}

				// A missing comparison period is thrown as an ApplicationException, which the
				// outer catch turns into a notification.
				if ((AuswertungsArt)cobAuswertungsart.SelectedItem == AuswertungsArt.Periodenvergleich)
				{
					if (ucVMonat.BuchPeriode == null && ucVMonatVon.BuchPeriode == null
					&& ucVMonatBis.BuchPeriode == null && cobVJahr.SelectedIndex == -1)
					{
						throw new System.ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Zeitraum zum Vergleich aus!"));
					}

					// Builds zeitraumV with the same formats as the main period; only the year
					// branch loads jahrV, which the comparison methods read when the comparison
					// year radio is set.
					if (raVMonat.Checked)
					{
						zeitraumV = ucVMonat.BuchPeriode.Monat.ToString() + " / " + ucVMonat.BuchPeriode.Jahr.ToString();

					}
					else if (raVZeitraum.Checked)
					{
						zeitraumV = ucVMonatVon.BuchPeriode.Monat.ToString() + " / " + ucVMonatVon.BuchPeriode.Jahr.ToString()
						+ " - " + ucVMonatBis.BuchPeriode.Monat.ToString() + " / " + ucVMonatBis.BuchPeriode.Jahr.ToString();
					}
					else
					{
						jahrV = new GeschaeftsJahr(user, cobVJahr.GetSelectedValueDBKey());
						zeitraumV = Sprachtools.Translate("Geschäftsjahr: ") + jahrV.DateBeginn.ToShortDateString()
							+ " - " + jahrV.DateEnde.ToShortDateString();
					}

					// Comparison mode prints Bilanz, Finanzlage and GuV only; the cash-flow
					// checkboxes are not evaluated in this branch.
					if (this.druckbilanz && cbBilanz.Checked)
					{
						DruckenPeriodenvergleich(false);
					}
					if (this.druckfinanzlage && cbFinanzlage.Checked)
					{
						DruckenPeriodenvergleich(true);
					}
					if (this.druckguv && cbGuV.Checked)
					{
						DruckenGuVVergleich();
					}
				}
				else if ((AuswertungsArt)cobAuswertungsart.SelectedItem == AuswertungsArt.Einfach)
				{
					if (this.druckbilanz && cbBilanz.Checked)
					{
						DruckenEinfach(false);
					}
					if (this.druckfinanzlage && cbFinanzlage.Checked)
					{
						DruckenEinfach(true);
					}
					if (this.druckguv && cbGuV.Checked)
					{
						DruckenGuVEinfach();
					}
					if (this.druckkapitalflussrechnung && cbKapitaldirekt.Checked)
					{
						DruckenKapitalDirektEinfach();
					}
					if (this.druckkapitalflussrechnung && cbKapitalindirekt.Checked)
					{
						DruckenKapitalIndirektEinfach();
					}
				}
				else
				{
					if ((AuswertungsArt)cobAuswertungsart.SelectedItem == AuswertungsArt.Prozent && cbGuV.Checked && ucAnteilGuV.GuVPosition == null)
					{
						ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine GuV - Position aus!"));
						ucAnteilGuV.Focus();
						return;
					}
					if ((AuswertungsArt)cobAuswertungsart.SelectedItem == AuswertungsArt.Prozent && cbBilanz.Checked && ucAnteilBilanz.BilanzPosition == null)
					{
						ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine Bilanzposition aus!"));
						ucAnteilBilanz.Focus();
						return;
					}

					if (this.druckbilanz && cbBilanz.Checked)
					{
						DruckenEinfach(false);
					}
					if (this.druckfinanzlage && cbFinanzlage.Checked)
					{
						DruckenEinfach(true);
					}
					if (this.druckguv && cbGuV.Checked)
					{
						DruckenGuVEinfach();
					}
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Prints one period's balance sheet, or only the Finanzlage part when NurFinanzlage is
		/// true. It relies on the zeitraum, datum and jahr values that Drucken set just before.
		/// </summary>
		private void DruckenEinfach(bool NurFinanzlage)
		{
			try
			{
				// Kolumbien path: Bilanz_Kolumbien receives true as its first argument and -1/-1
				// as comparison periods, and the preview is fed from its DS.
				if (fibuParam.SKRKolumbienEingestellt)
				{
					Bilanz_Kolumbien b1 = null;
					string zeitraum_w1 = "";
					// The comparison text defaults to the year of fibuParam.DateEndeJahr whatever
					// period is printed.
					string vergleichstext_w1 = Sprachtools.Translate("Jahr: ") + fibuParam.DateEndeJahr.Year.ToString();

					if (raMonat.Checked)
					{
						// A single month is passed as the same period ID for start and end.
						b1 = new Bilanz_Kolumbien(true, ucMonat.PeriodeID, ucMonat.PeriodeID, -1, -1, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem,
							NurFinanzlage, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
						zeitraum_w1 = ucMonat.BuchPeriode.Monat.ToString() + "/" + ucMonat.BuchPeriode.Jahr.ToString();
					}
					else if (raZeitraum.Checked)
					{
						b1 = new Bilanz_Kolumbien(true, ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, -1, -1, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem,
							NurFinanzlage, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
						zeitraum_w1 = ucMonatVon.BuchPeriode.Monat.ToString() + "/" + ucMonatVon.BuchPeriode.Jahr.ToString()
							+ "-" + ucMonatBis.BuchPeriode.Monat.ToString() + "/" + ucMonatBis.BuchPeriode.Jahr.ToString();
					}
					else
					{
						// Year mode uses the jahr that Drucken loaded; this method does not reload
						// it.
						b1 = new Bilanz_Kolumbien(true, jahr.ErstePeriodeID, jahr.LetztePeriodeID, -1, -1, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem,
							NurFinanzlage, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
						zeitraum_w1 = Sprachtools.Translate("Jahr: ") + jahr.DateEnde.Year.ToString();
					}

					// "Finanzlage" is the negation of NurFinanzlage, so it is true for the full
					// balance sheet and false for the Finanzlage-only print.
					ArrayList Param = new ArrayList {
					new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2),
					new FormParam("MandStNr", user.Mandant.UStIDArt?.ToString() + " " + user.Mandant.UST_ID),
					new FormParam("Zeitraum", zeitraum_w1),
					new FormParam("Vergleich", vergleichstext_w1),
					new FormParam("Finanzlage", !NurFinanzlage) };

					// The caption uses the field zeitraum from Drucken (" / " format), while the
					// report itself gets the compact zeitraum_w1.
					MdiHelper.AddChild(new PreviewForm(Benutzerverwaltung.User.Current, ModulNummer.AuswertungsModul,
						Maske.Bilanz_Kolumbien, SubMaske.Normal, 0, Param, null, -1, b1.DS) { Caption = (NurFinanzlage ? Sprachtools.Translate("Finanzlage: ") : Sprachtools.Translate("Bilanz: ")) + zeitraum }, this);
				}
				else
				{
					// Bilanzposition erstellen
					if (raMonat.Checked)
					{
						// BilanzLaden is static and fills the static Bilanzsumme and
						// Jahresergebnis values that the parameter list reads right after it.
						Bilanzposition.BilanzLaden(ucMonat.PeriodeID, ucMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					}
					else if (raZeitraum.Checked)
					{
						Bilanzposition.BilanzLaden(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					}
					else
					{
						Bilanzposition.BilanzLaden(jahr.ErstePeriodeID, jahr.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					}
					ArrayList param = new ArrayList();
					// The balance total is passed as an absolute value, so a negative sum prints
					// as positive.
					param.Add(new FormParam("Bilanzsumme", System.Math.Abs(Bilanzposition.Bilanzsumme)));
					param.Add(new FormParam("Jahresergebnis", Bilanzposition.Jahresergebnis));
					param.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2 ));
					param.Add(new FormParam("Zeitraum", zeitraum));
					param.Add(new FormParam("Druckdatum", cbDruckdatum.Checked));
					param.Add(new FormParam("Druckzeit", cbDruckzeit.Checked));
					param.Add(new FormParam("Deckblatt", cbDeckblatt.Checked));
					param.Add(new FormParam("Schluss", cbSchluss.Checked));
					// The currency code WKZ is used when it is not empty; otherwise the short name
					// Kurzbez is printed.
					param.Add(new FormParam("Währung", user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez));
					param.Add(new FormParam("MandantID", user.Mandant.ID));
					param.Add(new FormParam("Datum", datum.Date));
					param.Add(new FormParam("Spalte1", zeitraum));
					param.Add(new FormParam("NullUnterdrücken", cbNullwerte.Checked));
					param.Add(new FormParam("Konten", cbKontennachweis.Checked));
					// Both "SKRNummer" and "SKR" receive the same chart ID.
					param.Add(new FormParam("SKRNummer", fibuParam.SKR.ID));
					param.Add(new FormParam("SKR", fibuParam.SKR.ID));
					// Sets the mail subject and attachment name used if the preview is mailed.
					emh.Betreff = Sprachtools.Translate("Bilanz");
					emh.Anhang = Sprachtools.Translate("Bilanz");

					PreviewForm f;
					// Einfach uses SubMaske.Bilanz with an empty second column. Any other kind
					// uses BilanzMitAnteilen with an "Anteil in %" column and the reference value
					// from the chosen Bilanz position, which Drucken has already checked is not
					// null for Prozent.
					if ((AuswertungsArt)cobAuswertungsart.SelectedItem == AuswertungsArt.Einfach)
					{
						param.Add(new FormParam("Vergleich", false));
						param.Add(new FormParam("Spalte2", ""));
						f = new PreviewForm(user, ModulNummer.AuswertungsModul, Maske.Auswertung, SubMaske.Bilanz, 0, param, null, emh);
					}
					else
					{
						param.Add(new FormParam("Vergleich", true));
						param.Add(new FormParam("Spalte2", "Anteil in %"));
						param.Add(new FormParam("AnteilVon", ucAnteilBilanz.BilanzPosition.WertErmitteln()));
						f = new PreviewForm(user, ModulNummer.AuswertungsModul, Maske.Auswertung, SubMaske.BilanzMitAnteilen, 0, param, null, emh);
					}
					f.Caption = Sprachtools.Translate("Bilanz: ") + zeitraum;
					MdiHelper.AddChild(f, this);
				}
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}           
		}

		/// <summary>
		/// GuV counterpart of DruckenEinfach. Unlike it, this method reloads jahr itself in year
		/// mode and catches every exception with its own message box, so its failures do not reach
		/// Drucken's handler.
		/// </summary>
		private void DruckenGuVEinfach()
		{
			try
			{
				if (fibuParam.SKRKolumbienEingestellt)
				{
					// GuV_Kolumbien takes the same period arguments as Bilanz_Kolumbien but no
					// Finanzlage flag.
					GuV_Kolumbien l = null;
					string zeitraum_l = "";
					string vergleichstext_l = Sprachtools.Translate("Jahr: ") + fibuParam.DateEndeJahr.Year.ToString();

					if (raMonat.Checked)
					{
						l = new GuV_Kolumbien(true, ucMonat.PeriodeID, ucMonat.PeriodeID, -1, -1, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem,
							cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
						zeitraum_l = ucMonat.BuchPeriode.Monat.ToString() + "/" + ucMonat.BuchPeriode.Jahr.ToString();
					}
					else if (raZeitraum.Checked)
					{
						l = new GuV_Kolumbien(true, ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, -1, -1, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem,
							cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
						zeitraum_l = ucMonatVon.BuchPeriode.Monat.ToString() + "/" + ucMonatVon.BuchPeriode.Jahr.ToString()
							+ "-" + ucMonatBis.BuchPeriode.Monat.ToString() + "/" + ucMonatBis.BuchPeriode.Jahr.ToString();
					}
					else
					{
						jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
						l = new GuV_Kolumbien(true, jahr.ErstePeriodeID, jahr.LetztePeriodeID, -1, -1, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem,
							cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
						zeitraum_l = Sprachtools.Translate("Jahr: ") + jahr.DateEnde.Year.ToString();
					}

					// The Kolumbien GuV layout gets only the period and comparison texts; client
					// and print options are not passed.
					ArrayList param = new ArrayList {
						new FormParam("Zeitraum", zeitraum_l),
						new FormParam("Vergleich", vergleichstext_l)};

					// The caption shows Drucken's zeitraum, while the report shows the compact
					// zeitraum_l.
					MdiHelper.AddChild(new PreviewForm(Benutzerverwaltung.User.Current, ModulNummer.AuswertungsModul,
						Maske.GuV_Auswertungspunkte_Kolumbien, SubMaske.Normal, 0, param, null, -1, l.DS)
					{
						Caption = Sprachtools.Translate("Gewinn- und Verlustrechnung") + ": " + zeitraum
					}, this);
				}
				else
				{
					// GuV-Rechnung erstellen
					if (raMonat.Checked)
					{
						// The static GuV_Rechnung call prepares the data that the Auswertung mask
						// then shows.
						GuVRechnung.GuV_Rechnung(ucMonat.PeriodeID, ucMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					}
					else if (raZeitraum.Checked)
					{
						GuVRechnung.GuV_Rechnung(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					}
					else
					{
						jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
						GuVRechnung.GuV_Rechnung(jahr.ErstePeriodeID, jahr.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					}
					ArrayList param = new ArrayList();
					param.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
					param.Add(new FormParam("Zeitraum", zeitraum));
					param.Add(new FormParam("Druckdatum", cbDruckdatum.Checked));
					param.Add(new FormParam("Druckzeit", cbDruckzeit.Checked));
					param.Add(new FormParam("Deckblatt", cbDeckblatt.Checked));
					param.Add(new FormParam("Schluss", cbSchluss.Checked));
					// Same currency fallback as in the balance sheet: WKZ, or Kurzbez when WKZ is
					// empty.
					param.Add(new FormParam("Währung", user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez));
					param.Add(new FormParam("MandantID", user.Mandant.ID));
					param.Add(new FormParam("Datum", datum.Date));
					param.Add(new FormParam("Spalte1", zeitraum));
					param.Add(new FormParam("NullUnterdrücken", cbNullwerte.Checked));
					param.Add(new FormParam("Konten", cbKontennachweis.Checked));

					// Mail subject and attachment name for this preview.
					emh.Betreff = Sprachtools.Translate("Gewinn- und Verlustrechnung");
					emh.Anhang = Sprachtools.Translate("Gewinn- und Verlustrechnung");

					PreviewForm f;
					// Einfach uses the two-stage GuV layout. Other kinds use GuVMitAnteilen, with
					// the reference value from the chosen GuV position that Drucken checks for
					// Prozent.
					if ((AuswertungsArt)cobAuswertungsart.SelectedItem == AuswertungsArt.Einfach)
					{
						param.Add(new FormParam("Vergleich", false));
						param.Add(new FormParam("Spalte2", ""));
						f = new PreviewForm(user, ModulNummer.AuswertungsModul, Maske.Auswertung, SubMaske.GuVZweistufig, 0, param, null, emh);
					}
					else
					{
						param.Add(new FormParam("Vergleich", true));
						param.Add(new FormParam("Spalte2", "Anteil in %"));
						param.Add(new FormParam("AnteilVon", ucAnteilGuV.GuVPosition.WertErmitteln()));
						f = new PreviewForm(user, ModulNummer.AuswertungsModul, Maske.Auswertung, SubMaske.GuVMitAnteilen, 0, param, null, emh);
					}
					f.Caption = Sprachtools.Translate("Gewinn- und Verlustrechnung") + ": " + zeitraum;
					MdiHelper.AddChild(f, this);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, Sprachtools.Translate("Das Formular konnte nicht erstellt werden.\n{0}", ex.Message));
			}
		}

		/// <summary>
		/// Prints a GuV that puts the main period (month, range or year) against the comparison
		/// period (month, range or year), which gives nine period combinations in each of the two
		/// chart paths.
		/// </summary>
		private void DruckenGuVVergleich()
		{
			try
			{
				if (fibuParam.SKRKolumbienEingestellt)
				{
					// Kolumbien path: GuV_Kolumbien receives false as its first argument and both
					// period ranges. zeitraum is rebuilt here without spaces around "/", unlike
					// Drucken's format.
					GuV_Kolumbien l = null;
					string zeitraum_1 = "";
					string zeitraum_2 = "";

					if (raMonat.Checked)
					{
						// For example main month 3/2024 against a comparison range 1/2023 to
						// 3/2023 gives zeitraum_1 "3/2024" and zeitraum_2 "1/2023-3/2023".
						zeitraum = ucMonat.BuchPeriode.Monat.ToString() + "/" + ucMonat.BuchPeriode.Jahr.ToString();
						zeitraum_1 = zeitraum;
						if (raVMonat.Checked)
						{
							l = new GuV_Kolumbien(false, ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							zeitraum_2 = ucVMonat.BuchPeriode.Monat.ToString() + "/" + ucVMonat.BuchPeriode.Jahr.ToString();
						}
						else if (raVZeitraum.Checked)
						{
							l = new GuV_Kolumbien(false, ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							zeitraum_2 = ucVMonatVon.BuchPeriode.Monat.ToString() + "/" + ucVMonatVon.BuchPeriode.Jahr.ToString()
							+ "-" + ucVMonatBis.BuchPeriode.Monat.ToString() + "/" + ucVMonatBis.BuchPeriode.Jahr.ToString();
						}
						else
						{
							// A comparison year reads jahrV, which Drucken loaded in its
							// comparison year branch.
							l = new GuV_Kolumbien(false, ucMonat.PeriodeID, ucMonat.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							zeitraum_2 = Sprachtools.Translate("Jahr ") + jahrV.DateEnde.Year.ToString();
						}
					}
					else if (raZeitraum.Checked)
					{
						zeitraum = ucMonatVon.BuchPeriode.Monat.ToString() + "/" + ucMonatVon.BuchPeriode.Jahr.ToString()
							+ "-" + ucMonatBis.BuchPeriode.Monat.ToString() + "/" + ucMonatBis.BuchPeriode.Jahr.ToString();
						zeitraum_1 = zeitraum;
						if (raVMonat.Checked)
						{
							l = new GuV_Kolumbien(false, ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							zeitraum_2 = ucVMonat.BuchPeriode.Monat.ToString() + "/" + ucVMonat.BuchPeriode.Jahr.ToString();
						}
						else if (raVZeitraum.Checked)
						{
							l = new GuV_Kolumbien(false, ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							zeitraum_2 = ucVMonatVon.BuchPeriode.Monat.ToString() + "/" + ucVMonatVon.BuchPeriode.Jahr.ToString()
							+ "-" + ucVMonatBis.BuchPeriode.Monat.ToString() + "/" + ucVMonatBis.BuchPeriode.Jahr.ToString();
						}
						else
						{
							l = new GuV_Kolumbien(false, ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							zeitraum_2 = Sprachtools.Translate("Jahr ") + jahrV.DateEnde.Year.ToString();
						}
					}
					else
					{
						// Year mode reloads jahr. The caption text keeps both full dates, while
						// the report column shows only "Jahr" and the end year.
						jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
						zeitraum = Sprachtools.Translate("Jahr: ") + jahr.DateBeginn.ToShortDateString() + "-" + jahr.DateEnde.ToShortDateString();
						zeitraum_1 = Sprachtools.Translate("Jahr ") + jahr.DateEnde.Year.ToString();
						if (raVMonat.Checked)
						{
							l = new GuV_Kolumbien(false, jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							zeitraum_2 = ucVMonat.BuchPeriode.Monat.ToString() + "/" + ucVMonat.BuchPeriode.Jahr.ToString();
						}
						else if (raVZeitraum.Checked)
						{
							l = new GuV_Kolumbien(false, jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							zeitraum_2 = ucVMonatVon.BuchPeriode.Monat.ToString() + "/" + ucVMonatVon.BuchPeriode.Jahr.ToString()
							+ "-" + ucVMonatBis.BuchPeriode.Monat.ToString() + "/" + ucVMonatBis.BuchPeriode.Jahr.ToString();
						}
						else
						{
							l = new GuV_Kolumbien(false, jahr.ErstePeriodeID, jahr.LetztePeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							zeitraum_2 = Sprachtools.Translate("Jahr ") + jahrV.DateEnde.Year.ToString();
						}
					}

					// Only the two column texts are passed to the Kolumbien GuV layout.
					ArrayList param = new ArrayList {
						new FormParam("Zeitraum", zeitraum_1),
						new FormParam("Vergleich", zeitraum_2) };

					MdiHelper.AddChild(new PreviewForm(Benutzerverwaltung.User.Current, ModulNummer.AuswertungsModul,
						Maske.GuV_Auswertungspunkte_Kolumbien, SubMaske.Normal, 0, param, null, -1, l.DS)
					{
						Caption = Sprachtools.Translate("Gewinn- und Verlustrechnung") + ": " + zeitraum
					}, this);
				}
				else
				{
					// Non-Kolumbien path: the four-ID GuV_Rechnung overload loads both periods,
					// and zeitraum is rebuilt in Drucken's " / " format.
					if (raMonat.Checked)
					{
						zeitraum = ucMonat.BuchPeriode.Monat.ToString() + " / " + ucMonat.BuchPeriode.Jahr.ToString();
						if (raVMonat.Checked)
						{
							GuVRechnung.GuV_Rechnung(ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
						else if (raVZeitraum.Checked)
						{
							GuVRechnung.GuV_Rechnung(ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
						else
						{
							GuVRechnung.GuV_Rechnung(ucMonat.PeriodeID, ucMonat.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
					}
					else if (raZeitraum.Checked)
					{
						zeitraum = ucMonatVon.BuchPeriode.Monat.ToString() + " / " + ucMonatVon.BuchPeriode.Jahr.ToString()
							+ " - " + ucMonatBis.BuchPeriode.Monat.ToString() + " / " + ucMonatBis.BuchPeriode.Jahr.ToString();
						if (raVMonat.Checked)
						{
							GuVRechnung.GuV_Rechnung(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
						else if (raVZeitraum.Checked)
						{
							GuVRechnung.GuV_Rechnung(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
						else
						{
							GuVRechnung.GuV_Rechnung(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
					}
					else
					{
						// Year mode reloads jahr and shows its begin and end dates in the period
						// text.
						jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
						zeitraum = Sprachtools.Translate("Geschäftsjahr: ") + jahr.DateBeginn.ToShortDateString()
							+ " - " + jahr.DateEnde.ToShortDateString();
						if (raVMonat.Checked)
						{
							GuVRechnung.GuV_Rechnung(jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID,
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
						else if (raVZeitraum.Checked)
						{
							GuVRechnung.GuV_Rechnung(jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID,
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
						else
						{
							GuVRechnung.GuV_Rechnung(jahr.ErstePeriodeID, jahr.LetztePeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
					}

					// Same parameters as the simple GuV, plus "Spalte2" from Drucken's zeitraumV
					// and "Vergleich" set to true.
					ArrayList param = new ArrayList();
					param.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
					param.Add(new FormParam("Zeitraum", zeitraum));
					param.Add(new FormParam("Druckdatum", cbDruckdatum.Checked));
					param.Add(new FormParam("Druckzeit", cbDruckzeit.Checked));
					param.Add(new FormParam("Deckblatt", cbDeckblatt.Checked));
					param.Add(new FormParam("Schluss", cbSchluss.Checked));
					param.Add(new FormParam("Währung", user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez));
					param.Add(new FormParam("MandantID", user.Mandant.ID));
					param.Add(new FormParam("Datum", datum.Date));
					param.Add(new FormParam("Spalte1", zeitraum));
					param.Add(new FormParam("Spalte2", zeitraumV));
					param.Add(new FormParam("Vergleich", true));
					param.Add(new FormParam("NullUnterdrücken", cbNullwerte.Checked));
					param.Add(new FormParam("Konten", cbKontennachweis.Checked));

					// This PreviewForm overload gets no mail message, so emh's subject and
					// attachment are not set for the GuV comparison.
					MdiHelper.AddChild(new PreviewForm(user, ModulNummer.AuswertungsModul, Maske.Auswertung,
						SubMaske.GuVZweistufig, 0, null, -1, param)
					{
						Caption = Sprachtools.Translate("Gewinn- und Verlustrechnung") + ": " + zeitraum
					}, this);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, Sprachtools.Translate("Das Formular konnte nicht erstellt werden.\n{0}", ex.Message));
			}

		}

		/// <summary>
		/// Direct cash-flow statement, built only under the Kolumbien chart; under any other chart
		/// the method does nothing.
		/// </summary>
		private void DruckenKapitalDirektEinfach()
		{
			try
			{
				if (fibuParam.SKRKolumbienEingestellt)
				{
					// The statement needs a previous year, so at least two fiscal years must be in
					// the list.
					if (cobJahr.Items.Count < 2)
					{
						MessageBox.Show(this, Sprachtools.Translate("Für die direkte Kapitalflussrechnung sind mindestens 2 Geschäftsjahre erforderlich."), Sprachtools.S_Achtung, MessageBoxButtons.OK , MessageBoxIcon.Exclamation);
						return;
					}
					// SelectedIndex below 1 covers both no selection (-1) and the first entry (0)
					// of the sorted list.
					if (cobJahr.SelectedIndex < 1)
					{
						MessageBox.Show(this, Sprachtools.Translate("Für die direkte Kapitalflussrechnung ist ein Vorjahr erforderlich."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					// The previous year is the fiscal-year record whose key is one below the
					// selected key; for example selected key 7 loads key 6 as jahrV.
					int jahrid = cobJahr.GetSelectedValueDBKey();
					jahr = new GeschaeftsJahr(user, jahrid);
					jahrV = new GeschaeftsJahr(user, jahrid - 1);
					zeitraum = Sprachtools.Translate("Jahr: ") + jahr.DateBeginn.ToShortDateString() + "-" + jahr.DateEnde.ToShortDateString();
					string zeitraum_k = Sprachtools.Translate("Jahr ") + jahr.DateEnde.Year.ToString();

					// Passes the end year of the selected year, the begin year of the previous
					// year and both period ranges; the last argument is true here and false in the
					// indirect variant, matching the "Kapitalart" parameter.
					Kapitalfluss_Kolumbien k = new Kapitalfluss_Kolumbien((jahr.DateEnde.Date).Year.ToString(), jahrV.DateBeginn.Year.ToString(),
						jahr.ErstePeriodeID, jahr.LetztePeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, cbNullwerte.Checked, fibuParam.SKR98Eingestellt, true);


					// The report gets the "Jahr" plus year text and the Kapitalart flag true.
					ArrayList parameter_K = new ArrayList {
					new FormParam("Zeitraum", zeitraum_k),
					new FormParam("Kapitalart", true) };

					MdiHelper.AddChild(new PreviewForm(Benutzerverwaltung.User.Current, ModulNummer.AuswertungsModul,
						Maske.Kapitalflussrechnung, SubMaske.Normal, 0, parameter_K, null, -1, k.DS)
					{
						Caption = Sprachtools.Translate("direkte Kapitalflussrechnung: ") + zeitraum
					}, this);
				}
			}
			catch (Exception ex1)
			{
				ZephirEvents.Notification(ex1.Message);
			}
		}

		/// <summary>
		/// Indirect cash-flow statement: the same checks and year pairing as the direct variant,
		/// with false for the kind flag and a message box on failure instead of a notification.
		/// </summary>
		private void DruckenKapitalIndirektEinfach()
		{
			try
			{
				if (fibuParam.SKRKolumbienEingestellt)
				{
					// At least two fiscal years are needed so a previous year exists.
					if (cobJahr.Items.Count < 2)
					{
						MessageBox.Show(this, Sprachtools.Translate("Für die indirekte Kapitalflussrechnung sind mindestens 2 Geschäftsjahre erforderlich."), Sprachtools.S_Achtung, MessageBoxButtons.OK , MessageBoxIcon.Exclamation);
						return;
					}
					// Catches both no selection and the first entry of the sorted list.
					if (cobJahr.SelectedIndex < 1)
					{
						MessageBox.Show(this, Sprachtools.Translate("Für die indirekte Kapitalflussrechnung ist ein Vorjahr erforderlich."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
					// As in the direct variant, the previous year is the record with the key one
					// below the selected key.
					int jahrid = cobJahr.GetSelectedValueDBKey();
					jahr = new GeschaeftsJahr(user, jahrid);
					jahrV = new GeschaeftsJahr(user, jahrid - 1);
					zeitraum = Sprachtools.Translate("Jahr: ") + jahr.DateBeginn.ToShortDateString() + "-" + jahr.DateEnde.ToShortDateString();
					string zeitraum_k = Sprachtools.Translate("Jahr ") + jahr.DateEnde.Year.ToString();

					// The last argument is false, matching the "Kapitalart" parameter passed
					// below.
					Kapitalfluss_Kolumbien k = new Kapitalfluss_Kolumbien((jahr.DateEnde).Year.ToString(), jahrV.DateBeginn.Year.ToString(),
						jahr.ErstePeriodeID, jahr.LetztePeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, cbNullwerte.Checked, fibuParam.SKR98Eingestellt, false);


					ArrayList parameter_K = new ArrayList {
					new FormParam("Zeitraum", zeitraum_k),
					new FormParam("Kapitalart", false) };

					MdiHelper.AddChild(new PreviewForm(Benutzerverwaltung.User.Current, ModulNummer.AuswertungsModul,
						Maske.Kapitalflussrechnung, SubMaske.Normal, 0, parameter_K, null, -1, k.DS)
					{
						Caption = Sprachtools.Translate("indirekte Kapitalflussrechnung: ") + zeitraum
					}, this);
				}
			}
			catch (Exception ex1)
			{
				MessageBox.Show(this, Sprachtools.Translate("Das Formular konnte nicht erstellt werden.\n{0}", ex1.Message));
			}

		}
		/// <summary>
		/// Balance sheet (or Finanzlage only) with a comparison period. Like DruckenGuVVergleich it
		/// covers nine period combinations per chart path, but it also recomputes zeitraum and
		/// datum itself instead of relying only on Drucken.
		/// </summary>
		private void DruckenPeriodenvergleich(bool NurFinanzlage)
		{
			try
			{
				if (fibuParam.SKRKolumbienEingestellt)
				{
					Bilanz_Kolumbien b = null;
					string zeitraum_w = "";
					// This default comparison text is replaced in every branch below.
					string vergleichstext_w = Sprachtools.Translate("Jahr: ") + fibuParam.DateEndeJahr.Year.ToString();

					if (raMonat.Checked)
					{
						zeitraum = ucMonat.BuchPeriode.Monat.ToString() + " / " + ucMonat.BuchPeriode.Jahr.ToString();
						// Last day of the chosen month, worked out the same way as in Drucken.
						datum = new DateTime(ucMonat.BuchPeriode.Jahr, ucMonat.BuchPeriode.Monat, 1).AddMonths(1).AddDays(-1);

						zeitraum_w = zeitraum;
						if (raVMonat.Checked)
						{
							b = new Bilanz_Kolumbien(false, ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, NurFinanzlage, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							vergleichstext_w = ucVMonat.BuchPeriode.Monat.ToString() + "/" + ucVMonat.BuchPeriode.Jahr.ToString();
						}
						else if (raVZeitraum.Checked)
						{
							b = new Bilanz_Kolumbien(false, ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, NurFinanzlage, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							vergleichstext_w = ucVMonatVon.BuchPeriode.Monat.ToString() + "/" + ucVMonatVon.BuchPeriode.Jahr.ToString()
							+ "-" + ucVMonatBis.BuchPeriode.Monat.ToString() + "/" + ucVMonatBis.BuchPeriode.Jahr.ToString();
						}
						else
						{
							// A comparison year reads the jahrV loaded by Drucken.
							b = new Bilanz_Kolumbien(false, ucMonat.PeriodeID, ucMonat.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, NurFinanzlage, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							vergleichstext_w = Sprachtools.Translate("Jahr ") + jahrV.DateEnde.Year.ToString();
						}
					}
					else if (raZeitraum.Checked)
					{
						zeitraum = ucMonatVon.BuchPeriode.Monat.ToString() + " / " + ucMonatVon.BuchPeriode.Jahr.ToString()
							+ " - " + ucMonatBis.BuchPeriode.Monat.ToString() + " / " + ucMonatBis.BuchPeriode.Jahr.ToString();
						// Range mode dates the report at the last day of the end month.
						datum = new DateTime(ucMonatBis.BuchPeriode.Jahr, ucMonatBis.BuchPeriode.Monat, 1).AddMonths(1).AddDays(-1);

						zeitraum_w = zeitraum;
						if (raVMonat.Checked)
						{
							b = new Bilanz_Kolumbien(false, ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, NurFinanzlage, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							vergleichstext_w = ucVMonat.BuchPeriode.Monat.ToString() + "/" + ucVMonat.BuchPeriode.Jahr.ToString();
						}
						else if (raVZeitraum.Checked)
						{
							b = new Bilanz_Kolumbien(false, ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, NurFinanzlage, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							vergleichstext_w = ucVMonatVon.BuchPeriode.Monat.ToString() + "/" + ucVMonatVon.BuchPeriode.Jahr.ToString()
							+ "-" + ucVMonatBis.BuchPeriode.Monat.ToString() + "/" + ucVMonatBis.BuchPeriode.Jahr.ToString();
						}
						else
						{
							b = new Bilanz_Kolumbien(false, ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, NurFinanzlage, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							vergleichstext_w = Sprachtools.Translate("Jahr ") + jahrV.DateEnde.Year.ToString();
						}
					}
					else
					{
						// Year mode reloads jahr and takes datum from the database connection.
						jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
						zeitraum = Sprachtools.Translate("Geschäftsjahr: ") + jahr.DateBeginn.ToShortDateString()
							+ " - " + jahr.DateEnde.ToShortDateString();
						datum = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();

						// The main column of the Kolumbien report shows "Jahr" and the end year,
						// while zeitraum keeps the full date range for the caption.
						zeitraum_w = Sprachtools.Translate("Jahr ") + jahr.DateEnde.Year.ToString();
						if (raVMonat.Checked)
						{
							b = new Bilanz_Kolumbien(false, jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, NurFinanzlage, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							vergleichstext_w = ucVMonat.BuchPeriode.Monat.ToString() + "/" + ucVMonat.BuchPeriode.Jahr.ToString();
						}
						else if (raVZeitraum.Checked)
						{
							b = new Bilanz_Kolumbien(false, jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, NurFinanzlage, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							vergleichstext_w = ucVMonatVon.BuchPeriode.Monat.ToString() + "/" + ucVMonatVon.BuchPeriode.Jahr.ToString()
							+ "-" + ucVMonatBis.BuchPeriode.Monat.ToString() + "/" + ucVMonatBis.BuchPeriode.Jahr.ToString();
						}
						else
						{
							b = new Bilanz_Kolumbien(false, jahr.ErstePeriodeID, jahr.LetztePeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, 
								(AuswertungsBereich)cobAuswertungsbereich.SelectedItem, NurFinanzlage, cbNullwerte.Checked, fibuParam.SKR98Eingestellt);
							vergleichstext_w = Sprachtools.Translate("Jahr ") + jahrV.DateEnde.Year.ToString();
						}
					}

					// Same parameter set as the simple Kolumbien balance sheet; "Finanzlage" is
					// again the negation of NurFinanzlage.
					ArrayList parameter = new ArrayList {
							new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2),
							new FormParam("MandStNr", user.Mandant.UStIDArt?.ToString() + " " + user.Mandant.UST_ID),
							new FormParam("Zeitraum", zeitraum_w),
							new FormParam("Vergleich", vergleichstext_w),
							new FormParam("Finanzlage", !NurFinanzlage) };

					MdiHelper.AddChild(new PreviewForm(Benutzerverwaltung.User.Current, ModulNummer.AuswertungsModul,
						Maske.Bilanz_Kolumbien, SubMaske.Normal, 0, parameter, null, -1, b.DS) { Caption = (NurFinanzlage ? Sprachtools.Translate("Finanzlage: ") : Sprachtools.Translate("Bilanz: ")) + zeitraum }, this);
				}
				else
				{
					if (raMonat.Checked)
					{
						zeitraum = ucMonat.BuchPeriode.Monat.ToString() + " / " + ucMonat.BuchPeriode.Jahr.ToString();
						datum = new DateTime(ucMonat.BuchPeriode.Jahr, ucMonat.BuchPeriode.Monat, 1).AddMonths(1).AddDays(-1);
						if (raVMonat.Checked)
						{
							Bilanzposition.BilanzLaden(ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
						else if (raVZeitraum.Checked)
						{
							Bilanzposition.BilanzLaden(ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
						else
						{
							Bilanzposition.BilanzLaden(ucMonat.PeriodeID, ucMonat.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
					}
					else if (raZeitraum.Checked)
					{
						zeitraum = ucMonatVon.BuchPeriode.Monat.ToString() + " / " + ucMonatVon.BuchPeriode.Jahr.ToString()
							+ " - " + ucMonatBis.BuchPeriode.Monat.ToString() + " / " + ucMonatBis.BuchPeriode.Jahr.ToString();
						datum = new DateTime(ucMonatBis.BuchPeriode.Jahr, ucMonatBis.BuchPeriode.Monat, 1).AddMonths(1).AddDays(-1);
						if (raVMonat.Checked)
						{
							Bilanzposition.BilanzLaden(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
						else if (raVZeitraum.Checked)
						{
							Bilanzposition.BilanzLaden(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
						else
						{
							Bilanzposition.BilanzLaden(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
					}
					else
					{
						jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
						zeitraum = Sprachtools.Translate("Geschäftsjahr: ") + jahr.DateBeginn.ToShortDateString()
							+ " - " + jahr.DateEnde.ToShortDateString();
						datum = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
						if (raVMonat.Checked)
						{
							Bilanzposition.BilanzLaden(jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
						else if (raVZeitraum.Checked)
						{
							Bilanzposition.BilanzLaden(jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
						else
						{
							Bilanzposition.BilanzLaden(jahr.ErstePeriodeID, jahr.LetztePeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
						}
					}

					// Besides the simple balance sheet's values, this list adds "Spalte2" from
					// zeitraumV, "Vergleich" true and the client's LandID, but it has no
					// "SKRNummer" entry.
					ArrayList param = new ArrayList();
					param.Add(new FormParam("Bilanzsumme", System.Math.Abs(Bilanzposition.Bilanzsumme)));
					param.Add(new FormParam("Jahresergebnis", Bilanzposition.Jahresergebnis));
					param.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
					param.Add(new FormParam("Zeitraum", zeitraum));
					param.Add(new FormParam("Druckdatum", cbDruckdatum.Checked));
					param.Add(new FormParam("Druckzeit", cbDruckzeit.Checked));
					param.Add(new FormParam("Deckblatt", cbDeckblatt.Checked));
					param.Add(new FormParam("Schluss", cbSchluss.Checked));
					param.Add(new FormParam("Währung", user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez));
					param.Add(new FormParam("MandantID", user.Mandant.ID));
					param.Add(new FormParam("Datum", datum.Date));
					param.Add(new FormParam("Spalte1", zeitraum));
					param.Add(new FormParam("Spalte2", zeitraumV));
					param.Add(new FormParam("Vergleich", true));
					param.Add(new FormParam("NullUnterdrücken", cbNullwerte.Checked));
					param.Add(new FormParam("Konten", cbKontennachweis.Checked));
					param.Add(new FormParam("LandID", user.Mandant.LandID));
					param.Add(new FormParam("SKR", fibuParam.SKR.ID));
					
					emh.Betreff = Sprachtools.Translate("Bilanz");
					emh.Anhang = Sprachtools.Translate("Bilanz");
					// Uses SubMaske.Bilanz as the simple print does, and the "Vergleich" flag
					// above turns on the second column.
					MdiHelper.AddChild(new PreviewForm(user, ModulNummer.AuswertungsModul, Maske.Auswertung,
						SubMaske.Bilanz, 0, param, null, emh)
					{
						Caption = Sprachtools.Translate("Bilanz: ") + zeitraum
					}, this);
				}
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Empty overrides: their toolbar items are removed in the constructor.
		/// </summary>
		protected override void Kopieren()
		{
		}

		protected override void Löschen()
		{
		}

		protected override void MaskenLaden()
		{
		}

		protected override void Neu()
		{
		}

		/// <summary>
		/// Nothing is saved; the result only reports whether every control passes validation.
		/// </summary>
		protected override bool Speichern()
		{
			if (!ValidateAllControls(this.tcFormular)) return false;
			return true;
		}

		protected override void Verwerfen()
		{
		}

		/// <summary>
		/// The print button is enabled exactly when all controls validate.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (!ValidateAllControls(this.tcFormular))
				tsDrucken.Enabled = false;
			else
				tsDrucken.Enabled = true;
		}

		/// <summary>
		/// Quick printing has no action in this form.
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

		/// <summary>
		/// While a cash-flow report is checked, only Einfach is offered, year mode is forced and
		/// the month and range radios are locked. The list and radios are restored only once both
		/// cash-flow checkboxes are cleared.
		/// </summary>
		private void cbKapitaldirekt_CheckedChanged(object sender, EventArgs e)
		{
			if (cbKapitaldirekt.Checked)
			{
				// The Count test avoids rebuilding the list when the other cash-flow box has
				// already cut it to one entry.
				if (cobAuswertungsart.Items.Count > 1)
				{
					cobAuswertungsart.Items.Clear();
					cobAuswertungsart.Items.Add(AuswertungsArt.Einfach);
					cobAuswertungsart.SelectedItem = AuswertungsArt.Einfach;
				}
				if (!raJahr.Checked)
				{
					raJahr.Checked = true;
				}
				raMonat.Protected = true;
				raZeitraum.Protected = true;
			}
			else
			{
				// The indirect box may still need the restricted setup, so nothing is restored
				// while it is checked.
				if (!cbKapitalindirekt.Checked)
				{
					// A single entry means the list was cut down by a cash-flow box; it is
					// refilled with the same choices the constructor offers for the current chart.
					if (cobAuswertungsart.Items.Count == 1)
					{
						cobAuswertungsart.Items.Clear();
						if (fibuParam.SKRKolumbienEingestellt)
						{
							cobAuswertungsart.Items.Add(AuswertungsArt.Einfach);
							cobAuswertungsart.Items.Add(AuswertungsArt.Periodenvergleich);
						}
						else
						{
							cobAuswertungsart.Items.AddRange(AuswertungsArt.GetValues());
						}
					}
					raMonat.Protected = false;
					raZeitraum.Protected = false;
				}
			}
		}

		/// <summary>
		/// Mirror of cbKapitaldirekt_CheckedChanged for the indirect statement; the two handlers
		/// share the same Auswertungsart list and radio locks.
		/// </summary>
		private void cbKapitalindirekt_CheckedChanged(object sender, EventArgs e)
		{
			if (cbKapitalindirekt.Checked)
			{
				if (cobAuswertungsart.Items.Count > 1)
				{
					cobAuswertungsart.Items.Clear();
					cobAuswertungsart.Items.Add(AuswertungsArt.Einfach);
					cobAuswertungsart.SelectedItem = AuswertungsArt.Einfach;
				}
				if (!raJahr.Checked)
				{
					raJahr.Checked = true;
				}
				raMonat.Protected = true;
				raZeitraum.Protected = true;
			}
			else
			{
				// The direct box may still need the restricted setup, so nothing is restored while
				// it is checked.
				if (!cbKapitaldirekt.Checked)
				{
					if (cobAuswertungsart.Items.Count == 1)
					{
						cobAuswertungsart.Items.Clear();
						if (fibuParam.SKRKolumbienEingestellt)
						{
							cobAuswertungsart.Items.Add(AuswertungsArt.Einfach);
							cobAuswertungsart.Items.Add(AuswertungsArt.Periodenvergleich);
						}
						else
						{
							cobAuswertungsart.Items.AddRange(AuswertungsArt.GetValues());
						}
					}
					raMonat.Protected = false;
					raZeitraum.Protected = false;
				}
			}
		}

		/// <summary>
		/// Periodenvergleich shows the comparison group and checks raVMonat, which fills ucVMonat
		/// with aktPeriode; any other kind hides the group and unchecks raVMonat. Prozent also
		/// shows the reference pickers that Drucken checks.
		/// </summary>
		private void cobAuswertungsart_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ((AuswertungsArt)cobAuswertungsart.SelectedItem == AuswertungsArt.Periodenvergleich)
			{
				gbVergleich.Visible = true;
				cbKumuliert.Protected = false;
				raVMonat.Checked = true;
			}
			else
			{
				gbVergleich.Visible = false;
				cbKumuliert.Protected = false;
				raVMonat.Checked = false;
			}
			if ((AuswertungsArt)cobAuswertungsart.SelectedItem == AuswertungsArt.Prozent)
			{
				ucAnteilBilanz.Visible = true;
				ucAnteilGuV.Visible = true;
				laAnteil.Visible = true;
				cobSeite.Visible = true;
			}
			else
			{
				ucAnteilBilanz.Visible = false;
				ucAnteilGuV.Visible = false;
				laAnteil.Visible = false;
				cobSeite.Visible = false;
			}
		}

		/// <summary>
		/// Hands the chosen Aktiva or Passiva side to the Bilanz reference picker.
		/// </summary>
		private void cobSeite_SelectedIndexChanged(object sender, EventArgs e)
		{
			ucAnteilBilanz.Seite = (BilanzSeite)cobSeite.SelectedItem;
		}

		/// <summary>
		/// The year selection is cleared on every toggle, so a year has to be chosen again;
		/// Drucken's empty-input guard treats SelectedIndex -1 as no year.
		/// </summary>
		private void raJahr_CheckedChanged(object sender, EventArgs e)
		{
			if (raJahr.Checked)
			{
				cobJahr.Visible = true;
				cobJahr.SelectedIndex = -1;
				cobJahr.Focus();
			}
			else
			{
				cobJahr.Visible = false;
				cobJahr.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Checking resets the picker to the current period; unchecking nulls it so that Drucken's
		/// empty-input guard sees only the active input.
		/// </summary>
		private void raMonat_CheckedChanged(object sender, EventArgs e)
		{
			if (raMonat.Checked)
			{
				ucMonat.Visible = true;
				ucMonat.BuchPeriode = aktPeriode;
				ucMonat.Focus();
			}
			else
			{
				ucMonat.Visible = false;
				ucMonat.BuchPeriode = null;
			}
		}

		/// <summary>
		/// Comparison month picker: reset to the current period when checked and nulled when
		/// unchecked, as the main month picker is.
		/// </summary>
		private void raVMonat_CheckedChanged(object sender, EventArgs e)
		{
			if (raVMonat.Checked)
			{
				ucVMonat.Visible = true;
				ucVMonat.BuchPeriode = aktPeriode;
				ucVMonat.Focus();
			}
			else
			{
				ucVMonat.Visible = false;
				ucVMonat.BuchPeriode = null;
			}
		}

		/// <summary>
		/// The comparison year selection is cleared on every toggle, as the main year selection is.
		/// </summary>
		private void raVJahr_CheckedChanged(object sender, EventArgs e)
		{
			if (raVJahr.Checked)
			{
				cobVJahr.Visible = true;
				cobVJahr.SelectedIndex = -1;
				cobVJahr.Focus();
			}
			else
			{
				cobVJahr.Visible = false;
				cobVJahr.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Both range ends start at the current period, so an untouched range covers a single
		/// month.
		/// </summary>
		private void raVZeitraum_CheckedChanged(object sender, EventArgs e)
		{
			if (raVZeitraum.Checked)
			{
				ucVMonatVon.Visible = true;
				ucVMonatVon.BuchPeriode = aktPeriode;
				ucVMonatBis.Visible = true;
				ucVMonatBis.BuchPeriode = aktPeriode;
				laVVon.Visible = true;
				laVBis.Visible = true;
				ucVMonatVon.Focus();
			}
			else
			{
				ucVMonatVon.Visible = false;
				ucVMonatVon.BuchPeriode = null;
				ucVMonatBis.Visible = false;
				ucVMonatBis.BuchPeriode = null;
				laVVon.Visible = false;
				laVBis.Visible = false;
			}
		}

		/// <summary>
		/// Main range: both ends start at the current period and are nulled with their labels
		/// hidden when unchecked.
		/// </summary>
		private void raZeitraum_CheckedChanged(object sender, EventArgs e)
		{
			if (raZeitraum.Checked)
			{
				ucMonatVon.Visible = true;
				ucMonatVon.BuchPeriode = aktPeriode;
				ucMonatBis.Visible = true;
				ucMonatBis.BuchPeriode = aktPeriode;
				laVon.Visible = true;
				laBis.Visible = true;
				ucMonatVon.Focus();
			}
			else
			{
				ucMonatVon.Visible = false;
				ucMonatVon.BuchPeriode = null;
				ucMonatBis.Visible = false;
				ucMonatBis.BuchPeriode = null;
				laVon.Visible = false;
				laBis.Visible = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is released here; base.Dispose handles the rest.
			if (disposing)
			{
                if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        #region Vom Windows Form Designer generierter Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BilanzStartFormular));
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabAllgemein = new System.Windows.Forms.TabPage();
            this.gbVergleich = new System.Windows.Forms.GroupBox();
            this.laVVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobVJahr = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.laVBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucVMonatBis = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.raVJahr = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raVZeitraum = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.ucVMonatVon = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.raVMonat = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.ucVMonat = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.gbZeitraum = new System.Windows.Forms.GroupBox();
            this.laVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobJahr = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.laBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucMonatBis = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.raJahr = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.raZeitraum = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.ucMonatVon = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.raMonat = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.ucMonat = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.gbAuswertungparameter = new System.Windows.Forms.GroupBox();
            this.cobSeite = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.ucAnteilGuV = new FiBuModul.GuVPicker();
            this.ucAnteilBilanz = new FiBuModul.BilanzPicker();
            this.laAnteil = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobAuswertungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.cobAuswertungsbereich = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tabPageDruck = new System.Windows.Forms.TabPage();
            this.gbBilanz = new System.Windows.Forms.GroupBox();
            this.cbKapitalindirekt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKapitaldirekt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbFinanzlage = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbFortlaufend = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbNullwerte = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDruckzeit = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDruckdatum = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbNullKonten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKST = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbGuV = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBilanz = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKumuliert = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbKontennachweis = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbPersonenkonten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbSchluss = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDeckblatt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.splitterDetails.SuspendLayout();
            this.buttonpanel.SuspendLayout();
            this.tcFormular.SuspendLayout();
            this.tabAllgemein.SuspendLayout();
            this.gbVergleich.SuspendLayout();
            this.gbZeitraum.SuspendLayout();
            this.gbAuswertungparameter.SuspendLayout();
            this.tabPageDruck.SuspendLayout();
            this.gbBilanz.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDetails
            // 
            this.panelDetails.Location = new System.Drawing.Point(648, 45);
            this.panelDetails.Size = new System.Drawing.Size(10, 428);
            this.panelDetails.Visible = false;
            // 
            // splitterDetails
            // 
            this.splitterDetails.Location = new System.Drawing.Point(627, 45);
            this.splitterDetails.Size = new System.Drawing.Size(21, 428);
            this.splitterDetails.Visible = false;
            // 
            // buttonD
            // 
            this.buttonD.Location = new System.Drawing.Point(0, 486);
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
            // buttonpanel
            // 
            this.buttonpanel.Location = new System.Drawing.Point(0, 436);
            this.buttonpanel.Size = new System.Drawing.Size(627, 37);
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tcFormular.ControlGuid = new System.Guid("7fbab4ee-3d50-4722-b82a-ed82c0667220");
            this.tcFormular.Controls.Add(this.tabAllgemein);
            this.tcFormular.Controls.Add(this.tabPageDruck);
            this.tcFormular.Location = new System.Drawing.Point(3, 45);
            this.tcFormular.MinimumSize = new System.Drawing.Size(655, 428);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(655, 428);
            this.tcFormular.TabIndex = 0;
            // 
            // tabAllgemein
            // 
            this.tabAllgemein.Controls.Add(this.gbVergleich);
            this.tabAllgemein.Controls.Add(this.gbZeitraum);
            this.tabAllgemein.Controls.Add(this.gbAuswertungparameter);
            this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
            this.tabAllgemein.Name = "tabAllgemein";
            this.tabAllgemein.Size = new System.Drawing.Size(647, 400);
            this.tabAllgemein.TabIndex = 0;
            this.tabAllgemein.Text = "Allgemein";
            // 
            // gbVergleich
            // 
            this.gbVergleich.Controls.Add(this.laVVon);
            this.gbVergleich.Controls.Add(this.cobVJahr);
            this.gbVergleich.Controls.Add(this.laVBis);
            this.gbVergleich.Controls.Add(this.ucVMonatBis);
            this.gbVergleich.Controls.Add(this.raVJahr);
            this.gbVergleich.Controls.Add(this.raVZeitraum);
            this.gbVergleich.Controls.Add(this.ucVMonatVon);
            this.gbVergleich.Controls.Add(this.raVMonat);
            this.gbVergleich.Controls.Add(this.ucVMonat);
            this.gbVergleich.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbVergleich.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbVergleich.ForeColor = System.Drawing.Color.Black;
            this.gbVergleich.Location = new System.Drawing.Point(0, 264);
            this.gbVergleich.Name = "gbVergleich";
            this.gbVergleich.Size = new System.Drawing.Size(647, 136);
            this.gbVergleich.TabIndex = 0;
            this.gbVergleich.TabStop = false;
            this.gbVergleich.Text = "Vergleich mit";
            // 
            // laVVon
            // 
            this.laVVon.Location = new System.Drawing.Point(133, 56);
            this.laVVon.Name = "laVVon";
            this.laVVon.Size = new System.Drawing.Size(48, 21);
            this.laVVon.TabIndex = 17;
            this.laVVon.Text = "von";
            this.laVVon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobVJahr
            // 
            this.cobVJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobVJahr.Location = new System.Drawing.Point(184, 88);
            this.cobVJahr.Name = "cobVJahr";
            this.cobVJahr.SelectedID = ((long)(0));
            this.cobVJahr.Size = new System.Drawing.Size(176, 23);
            this.cobVJahr.Sorted = true;
            this.cobVJahr.TabIndex = 6;
            // 
            // laVBis
            // 
            this.laVBis.Location = new System.Drawing.Point(253, 56);
            this.laVBis.Name = "laVBis";
            this.laVBis.Size = new System.Drawing.Size(40, 21);
            this.laVBis.TabIndex = 15;
            this.laVBis.Text = "bis";
            this.laVBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucVMonatBis
            // 
            this.ucVMonatBis.BuchPeriode = null;
            this.ucVMonatBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucVMonatBis.Location = new System.Drawing.Point(296, 56);
            this.ucVMonatBis.Name = "ucVMonatBis";
            this.ucVMonatBis.PeriodeID = 0;
            this.ucVMonatBis.Protected = false;
            this.ucVMonatBis.Size = new System.Drawing.Size(64, 21);
            this.ucVMonatBis.TabIndex = 4;
            // 
            // raVJahr
            // 
            this.raVJahr.Location = new System.Drawing.Point(16, 88);
            this.raVJahr.Name = "raVJahr";
            this.raVJahr.Size = new System.Drawing.Size(104, 24);
            this.raVJahr.TabIndex = 5;
            this.raVJahr.Text = "Jahr";
            this.raVJahr.CheckedChanged += new System.EventHandler(this.raVJahr_CheckedChanged);
            // 
            // raVZeitraum
            // 
            this.raVZeitraum.Location = new System.Drawing.Point(16, 56);
            this.raVZeitraum.Name = "raVZeitraum";
            this.raVZeitraum.Size = new System.Drawing.Size(104, 24);
            this.raVZeitraum.TabIndex = 2;
            this.raVZeitraum.Text = "Zeitraum";
            this.raVZeitraum.CheckedChanged += new System.EventHandler(this.raVZeitraum_CheckedChanged);
            // 
            // ucVMonatVon
            // 
            this.ucVMonatVon.BuchPeriode = null;
            this.ucVMonatVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucVMonatVon.Location = new System.Drawing.Point(184, 56);
            this.ucVMonatVon.Name = "ucVMonatVon";
            this.ucVMonatVon.PeriodeID = 0;
            this.ucVMonatVon.Protected = false;
            this.ucVMonatVon.Size = new System.Drawing.Size(64, 21);
            this.ucVMonatVon.TabIndex = 3;
            // 
            // raVMonat
            // 
            this.raVMonat.Location = new System.Drawing.Point(16, 24);
            this.raVMonat.Name = "raVMonat";
            this.raVMonat.Size = new System.Drawing.Size(104, 24);
            this.raVMonat.TabIndex = 0;
            this.raVMonat.Text = "Monat";
            this.raVMonat.CheckedChanged += new System.EventHandler(this.raVMonat_CheckedChanged);
            // 
            // ucVMonat
            // 
            this.ucVMonat.BuchPeriode = null;
            this.ucVMonat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucVMonat.Location = new System.Drawing.Point(184, 24);
            this.ucVMonat.Name = "ucVMonat";
            this.ucVMonat.PeriodeID = 0;
            this.ucVMonat.Protected = false;
            this.ucVMonat.Size = new System.Drawing.Size(272, 21);
            this.ucVMonat.TabIndex = 1;
            // 
            // gbZeitraum
            // 
            this.gbZeitraum.Controls.Add(this.laVon);
            this.gbZeitraum.Controls.Add(this.cobJahr);
            this.gbZeitraum.Controls.Add(this.laBis);
            this.gbZeitraum.Controls.Add(this.ucMonatBis);
            this.gbZeitraum.Controls.Add(this.raJahr);
            this.gbZeitraum.Controls.Add(this.raZeitraum);
            this.gbZeitraum.Controls.Add(this.ucMonatVon);
            this.gbZeitraum.Controls.Add(this.raMonat);
            this.gbZeitraum.Controls.Add(this.ucMonat);
            this.gbZeitraum.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbZeitraum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbZeitraum.ForeColor = System.Drawing.Color.Black;
            this.gbZeitraum.Location = new System.Drawing.Point(0, 152);
            this.gbZeitraum.Name = "gbZeitraum";
            this.gbZeitraum.Size = new System.Drawing.Size(647, 112);
            this.gbZeitraum.TabIndex = 3;
            this.gbZeitraum.TabStop = false;
            this.gbZeitraum.Text = "Zeitraum";
            // 
            // laVon
            // 
            this.laVon.Location = new System.Drawing.Point(133, 48);
            this.laVon.Name = "laVon";
            this.laVon.Size = new System.Drawing.Size(48, 21);
            this.laVon.TabIndex = 9;
            this.laVon.Text = "von";
            this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobJahr
            // 
            this.cobJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobJahr.Location = new System.Drawing.Point(184, 80);
            this.cobJahr.Name = "cobJahr";
            this.cobJahr.SelectedID = ((long)(0));
            this.cobJahr.Size = new System.Drawing.Size(176, 23);
            this.cobJahr.Sorted = true;
            this.cobJahr.TabIndex = 6;
            // 
            // laBis
            // 
            this.laBis.Location = new System.Drawing.Point(253, 48);
            this.laBis.Name = "laBis";
            this.laBis.Size = new System.Drawing.Size(40, 21);
            this.laBis.TabIndex = 7;
            this.laBis.Text = "bis";
            this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucMonatBis
            // 
            this.ucMonatBis.BuchPeriode = null;
            this.ucMonatBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucMonatBis.Location = new System.Drawing.Point(296, 48);
            this.ucMonatBis.Name = "ucMonatBis";
            this.ucMonatBis.PeriodeID = 0;
            this.ucMonatBis.Protected = false;
            this.ucMonatBis.Size = new System.Drawing.Size(64, 21);
            this.ucMonatBis.TabIndex = 4;
            // 
            // raJahr
            // 
            this.raJahr.Location = new System.Drawing.Point(16, 80);
            this.raJahr.Name = "raJahr";
            this.raJahr.Size = new System.Drawing.Size(96, 24);
            this.raJahr.TabIndex = 5;
            this.raJahr.Text = "Jahr";
            this.raJahr.CheckedChanged += new System.EventHandler(this.raJahr_CheckedChanged);
            // 
            // raZeitraum
            // 
            this.raZeitraum.Location = new System.Drawing.Point(16, 48);
            this.raZeitraum.Name = "raZeitraum";
            this.raZeitraum.Size = new System.Drawing.Size(104, 24);
            this.raZeitraum.TabIndex = 2;
            this.raZeitraum.Text = "Zeitraum";
            this.raZeitraum.CheckedChanged += new System.EventHandler(this.raZeitraum_CheckedChanged);
            // 
            // ucMonatVon
            // 
            this.ucMonatVon.BuchPeriode = null;
            this.ucMonatVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucMonatVon.Location = new System.Drawing.Point(184, 48);
            this.ucMonatVon.Name = "ucMonatVon";
            this.ucMonatVon.PeriodeID = 0;
            this.ucMonatVon.Protected = false;
            this.ucMonatVon.Size = new System.Drawing.Size(64, 21);
            this.ucMonatVon.TabIndex = 3;
            // 
            // raMonat
            // 
            this.raMonat.Location = new System.Drawing.Point(16, 16);
            this.raMonat.Name = "raMonat";
            this.raMonat.Size = new System.Drawing.Size(104, 24);
            this.raMonat.TabIndex = 0;
            this.raMonat.Text = "Monat";
            this.raMonat.CheckedChanged += new System.EventHandler(this.raMonat_CheckedChanged);
            // 
            // ucMonat
            // 
            this.ucMonat.BuchPeriode = null;
            this.ucMonat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucMonat.Location = new System.Drawing.Point(184, 16);
            this.ucMonat.Name = "ucMonat";
            this.ucMonat.PeriodeID = 0;
            this.ucMonat.Protected = false;
            this.ucMonat.Size = new System.Drawing.Size(272, 21);
            this.ucMonat.TabIndex = 1;
            // 
            // gbAuswertungparameter
            // 
            this.gbAuswertungparameter.Controls.Add(this.cobSeite);
            this.gbAuswertungparameter.Controls.Add(this.ucAnteilGuV);
            this.gbAuswertungparameter.Controls.Add(this.ucAnteilBilanz);
            this.gbAuswertungparameter.Controls.Add(this.laAnteil);
            this.gbAuswertungparameter.Controls.Add(this.label2);
            this.gbAuswertungparameter.Controls.Add(this.label1);
            this.gbAuswertungparameter.Controls.Add(this.cobAuswertungsart);
            this.gbAuswertungparameter.Controls.Add(this.cobAuswertungsbereich);
            this.gbAuswertungparameter.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAuswertungparameter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbAuswertungparameter.ForeColor = System.Drawing.Color.Black;
            this.gbAuswertungparameter.Location = new System.Drawing.Point(0, 0);
            this.gbAuswertungparameter.Name = "gbAuswertungparameter";
            this.gbAuswertungparameter.Size = new System.Drawing.Size(647, 152);
            this.gbAuswertungparameter.TabIndex = 0;
            this.gbAuswertungparameter.TabStop = false;
            this.gbAuswertungparameter.Text = "Auswertung";
            // 
            // cobSeite
            // 
            this.cobSeite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSeite.Location = new System.Drawing.Point(56, 120);
            this.cobSeite.Name = "cobSeite";
            this.cobSeite.SelectedID = ((int)(0));
            this.cobSeite.Size = new System.Drawing.Size(120, 23);
            this.cobSeite.TabIndex = 10;
            this.cobSeite.SelectedIndexChanged += new System.EventHandler(this.cobSeite_SelectedIndexChanged);
            // 
            // ucAnteilGuV
            // 
            this.ucAnteilGuV.Location = new System.Drawing.Point(184, 88);
            this.ucAnteilGuV.Name = "ucAnteilGuV";
            this.ucAnteilGuV.Size = new System.Drawing.Size(272, 21);
            this.ucAnteilGuV.TabIndex = 9;
            // 
            // ucAnteilBilanz
            // 
            this.ucAnteilBilanz.BezeichnungVisible = false;
            this.ucAnteilBilanz.Location = new System.Drawing.Point(184, 120);
            this.ucAnteilBilanz.Name = "ucAnteilBilanz";
            this.ucAnteilBilanz.Seite = FiBuModul.Base.BilanzSeite.Aktiva;
            this.ucAnteilBilanz.Size = new System.Drawing.Size(449, 21);
            this.ucAnteilBilanz.TabIndex = 8;
            // 
            // laAnteil
            // 
            this.laAnteil.Location = new System.Drawing.Point(16, 88);
            this.laAnteil.Name = "laAnteil";
            this.laAnteil.Size = new System.Drawing.Size(160, 21);
            this.laAnteil.TabIndex = 7;
            this.laAnteil.Text = "Anteil in % von";
            this.laAnteil.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 23);
            this.label2.TabIndex = 3;
            this.label2.Text = "Auswertungsart";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "Auswertungsbereich";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobAuswertungsart
            // 
            this.cobAuswertungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobAuswertungsart.Location = new System.Drawing.Point(184, 56);
            this.cobAuswertungsart.Name = "cobAuswertungsart";
            this.cobAuswertungsart.SelectedID = ((int)(0));
            this.cobAuswertungsart.Size = new System.Drawing.Size(176, 23);
            this.cobAuswertungsart.TabIndex = 1;
            this.cobAuswertungsart.SelectedIndexChanged += new System.EventHandler(this.cobAuswertungsart_SelectedIndexChanged);
            // 
            // cobAuswertungsbereich
            // 
            this.cobAuswertungsbereich.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobAuswertungsbereich.Location = new System.Drawing.Point(184, 24);
            this.cobAuswertungsbereich.Name = "cobAuswertungsbereich";
            this.cobAuswertungsbereich.SelectedID = ((int)(0));
            this.cobAuswertungsbereich.Size = new System.Drawing.Size(176, 23);
            this.cobAuswertungsbereich.TabIndex = 0;
            // 
            // tabPageDruck
            // 
            this.tabPageDruck.Controls.Add(this.gbBilanz);
            this.tabPageDruck.Location = new System.Drawing.Point(4, 24);
            this.tabPageDruck.Name = "tabPageDruck";
            this.tabPageDruck.Size = new System.Drawing.Size(647, 400);
            this.tabPageDruck.TabIndex = 1;
            this.tabPageDruck.Text = "Druckparameter";
            // 
            // gbBilanz
            // 
            this.gbBilanz.Controls.Add(this.cbKapitalindirekt);
            this.gbBilanz.Controls.Add(this.cbKapitaldirekt);
            this.gbBilanz.Controls.Add(this.cbFinanzlage);
            this.gbBilanz.Controls.Add(this.cbFortlaufend);
            this.gbBilanz.Controls.Add(this.cbNullwerte);
            this.gbBilanz.Controls.Add(this.cbDruckzeit);
            this.gbBilanz.Controls.Add(this.cbDruckdatum);
            this.gbBilanz.Controls.Add(this.groupBox1);
            this.gbBilanz.Controls.Add(this.cbNullKonten);
            this.gbBilanz.Controls.Add(this.cbKST);
            this.gbBilanz.Controls.Add(this.cbGuV);
            this.gbBilanz.Controls.Add(this.cbBilanz);
            this.gbBilanz.Controls.Add(this.cbKumuliert);
            this.gbBilanz.Controls.Add(this.cbKontennachweis);
            this.gbBilanz.Controls.Add(this.cbPersonenkonten);
            this.gbBilanz.Controls.Add(this.cbSchluss);
            this.gbBilanz.Controls.Add(this.cbDeckblatt);
            this.gbBilanz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBilanz.ForeColor = System.Drawing.Color.Black;
            this.gbBilanz.Location = new System.Drawing.Point(0, 0);
            this.gbBilanz.Name = "gbBilanz";
            this.gbBilanz.Size = new System.Drawing.Size(647, 400);
            this.gbBilanz.TabIndex = 0;
            this.gbBilanz.TabStop = false;
            this.gbBilanz.Text = "Bilanz";
            // 
            // cbKapitalindirekt
            // 
            this.cbKapitalindirekt.Location = new System.Drawing.Point(406, 56);
            this.cbKapitalindirekt.Name = "cbKapitalindirekt";
            this.cbKapitalindirekt.Size = new System.Drawing.Size(204, 24);
            this.cbKapitalindirekt.TabIndex = 15;
            this.cbKapitalindirekt.Text = "indirekte Kapitalflussrechnung";
            this.cbKapitalindirekt.CheckedChanged += new System.EventHandler(this.cbKapitalindirekt_CheckedChanged);
            // 
            // cbKapitaldirekt
            // 
            this.cbKapitaldirekt.Location = new System.Drawing.Point(406, 24);
            this.cbKapitaldirekt.Name = "cbKapitaldirekt";
            this.cbKapitaldirekt.Size = new System.Drawing.Size(204, 24);
            this.cbKapitaldirekt.TabIndex = 14;
            this.cbKapitaldirekt.Text = "direkte Kapitalflussrechnung";
            this.cbKapitaldirekt.CheckedChanged += new System.EventHandler(this.cbKapitaldirekt_CheckedChanged);
            // 
            // cbFinanzlage
            // 
            this.cbFinanzlage.Location = new System.Drawing.Point(211, 88);
            this.cbFinanzlage.Name = "cbFinanzlage";
            this.cbFinanzlage.Size = new System.Drawing.Size(191, 24);
            this.cbFinanzlage.TabIndex = 13;
            this.cbFinanzlage.Text = "Finanzlage";
            // 
            // cbFortlaufend
            // 
            this.cbFortlaufend.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbFortlaufend.Location = new System.Drawing.Point(16, 256);
            this.cbFortlaufend.Name = "cbFortlaufend";
            this.cbFortlaufend.Size = new System.Drawing.Size(304, 24);
            this.cbFortlaufend.TabIndex = 12;
            this.cbFortlaufend.Text = "Fortlaufende Nummern für Auswertungspunkte";
            this.cbFortlaufend.Visible = false;
            // 
            // cbNullwerte
            // 
            this.cbNullwerte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbNullwerte.Location = new System.Drawing.Point(16, 224);
            this.cbNullwerte.Name = "cbNullwerte";
            this.cbNullwerte.Size = new System.Drawing.Size(304, 24);
            this.cbNullwerte.TabIndex = 9;
            this.cbNullwerte.Text = "Auswertungspunkte mit 0 -Werten unterdrücken";
            // 
            // cbDruckzeit
            // 
            this.cbDruckzeit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbDruckzeit.Location = new System.Drawing.Point(16, 192);
            this.cbDruckzeit.Name = "cbDruckzeit";
            this.cbDruckzeit.Size = new System.Drawing.Size(304, 24);
            this.cbDruckzeit.TabIndex = 8;
            this.cbDruckzeit.Text = "Druckzeit";
            // 
            // cbDruckdatum
            // 
            this.cbDruckdatum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbDruckdatum.Location = new System.Drawing.Point(16, 160);
            this.cbDruckdatum.Name = "cbDruckdatum";
            this.cbDruckdatum.Size = new System.Drawing.Size(304, 24);
            this.cbDruckdatum.TabIndex = 7;
            this.cbDruckdatum.Text = "Druckdatum";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(16, 142);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(619, 8);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            // 
            // cbNullKonten
            // 
            this.cbNullKonten.Location = new System.Drawing.Point(16, 288);
            this.cbNullKonten.Name = "cbNullKonten";
            this.cbNullKonten.Size = new System.Drawing.Size(256, 24);
            this.cbNullKonten.TabIndex = 10;
            this.cbNullKonten.Text = "Konten mit 0 - Salden unterdrücken";
            this.cbNullKonten.Visible = false;
            // 
            // cbKST
            // 
            this.cbKST.Location = new System.Drawing.Point(211, 120);
            this.cbKST.Name = "cbKST";
            this.cbKST.Size = new System.Drawing.Size(191, 24);
            this.cbKST.TabIndex = 6;
            this.cbKST.Text = "Kostenstellen / Kostenträger";
            this.cbKST.Visible = false;
            // 
            // cbGuV
            // 
            this.cbGuV.Location = new System.Drawing.Point(211, 56);
            this.cbGuV.Name = "cbGuV";
            this.cbGuV.Size = new System.Drawing.Size(191, 24);
            this.cbGuV.TabIndex = 5;
            this.cbGuV.Text = "Gewinn- und Verlustrechnung";
            // 
            // cbBilanz
            // 
            this.cbBilanz.Location = new System.Drawing.Point(211, 24);
            this.cbBilanz.Name = "cbBilanz";
            this.cbBilanz.Size = new System.Drawing.Size(191, 24);
            this.cbBilanz.TabIndex = 4;
            this.cbBilanz.Text = "Bilanz";
            // 
            // cbKumuliert
            // 
            this.cbKumuliert.Location = new System.Drawing.Point(16, 318);
            this.cbKumuliert.Name = "cbKumuliert";
            this.cbKumuliert.Size = new System.Drawing.Size(216, 24);
            this.cbKumuliert.TabIndex = 11;
            this.cbKumuliert.Text = "Kumulierte Werte";
            this.cbKumuliert.Visible = false;
            // 
            // cbKontennachweis
            // 
            this.cbKontennachweis.Location = new System.Drawing.Point(16, 88);
            this.cbKontennachweis.Name = "cbKontennachweis";
            this.cbKontennachweis.Size = new System.Drawing.Size(191, 24);
            this.cbKontennachweis.TabIndex = 2;
            this.cbKontennachweis.Text = "Kontennachweis";
            // 
            // cbPersonenkonten
            // 
            this.cbPersonenkonten.Location = new System.Drawing.Point(16, 120);
            this.cbPersonenkonten.Name = "cbPersonenkonten";
            this.cbPersonenkonten.Size = new System.Drawing.Size(191, 24);
            this.cbPersonenkonten.TabIndex = 3;
            this.cbPersonenkonten.Text = "Personenkontenaufstellung";
            this.cbPersonenkonten.Visible = false;
            // 
            // cbSchluss
            // 
            this.cbSchluss.Location = new System.Drawing.Point(16, 56);
            this.cbSchluss.Name = "cbSchluss";
            this.cbSchluss.Size = new System.Drawing.Size(191, 24);
            this.cbSchluss.TabIndex = 1;
            this.cbSchluss.Text = "Schlussbemerkung";
            // 
            // cbDeckblatt
            // 
            this.cbDeckblatt.Location = new System.Drawing.Point(16, 24);
            this.cbDeckblatt.Name = "cbDeckblatt";
            this.cbDeckblatt.Size = new System.Drawing.Size(191, 24);
            this.cbDeckblatt.TabIndex = 0;
            this.cbDeckblatt.Text = "Deckblatt";
            // 
            // BilanzStartFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(658, 473);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(674, 511);
            this.Name = "BilanzStartFormular";
            this.Text = "Bilanz / GuV";
            this.Controls.SetChildIndex(this.panelDetails, 0);
            this.Controls.SetChildIndex(this.splitterDetails, 0);
            this.Controls.SetChildIndex(this.buttonpanel, 0);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.splitterDetails.ResumeLayout(false);
            this.buttonpanel.ResumeLayout(false);
            this.tcFormular.ResumeLayout(false);
            this.tabAllgemein.ResumeLayout(false);
            this.gbVergleich.ResumeLayout(false);
            this.gbZeitraum.ResumeLayout(false);
            this.gbAuswertungparameter.ResumeLayout(false);
            this.tabPageDruck.ResumeLayout(false);
            this.gbBilanz.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
	}
}
