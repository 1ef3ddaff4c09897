/*
 * Collects the settings for a business evaluation and, when the print action runs, computes the
 * figures through BWAposition.BWA and opens a preview window with the report parameters. The
 * settings are evaluation area, evaluation kind, cost centre, cost unit, a main period and, for a
 * period comparison, a second period. The constructor prepares the toolbar and combo boxes, loads
 * the current booking period and then calls MaskenLaden. MaskenLaden applies the stored defaults
 * and runs the radio handlers so only the chosen period selector is visible. Drucken validates the
 * input, fills the shared fields zeitraum, zeitraumV, jahr and jahrV, then hands off to
 * DruckenPeriodenvergleich or DruckenEinfach. Those two methods read the shared fields, so they
 * only work after Drucken has set them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using FiBuModul.AuswertungsAufbau.BWA;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FormularModul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using Fenvito.Mailing;
using WindowsControlLibrary.Properties;


namespace AuswertungModul.BWA
{
	/// <summary>
	/// Zusammenfassende Beschreibung für Auswertungsmaske.
	/// </summary>
	public class BWAFormular : ZephirBaseForm2
	{
		/// <summary>
		/// Loaded in MaskenLaden; supplies the default evaluation kind and area, plus the print
		/// date, print time, zero suppression and account listing flags passed to the report.
		/// </summary>
		private AuswertungEinrichtung einrichtung;
		/// <summary>
		/// Current booking period, preset into every period picker whose radio button gets checked;
		/// stays null if loading it in the constructor fails.
		/// </summary>
		private BuchungPeriode aktPeriode;
		/// <summary>
		/// Fiscal year of the main selection, set in Drucken; gives the "Geschäftsjahr" report
		/// parameter and, in year mode, the first and last period IDs.
		/// </summary>
		private GeschaeftsJahr jahr;
		/// <summary>
		/// Fiscal year of the comparison selection; assigned only when the comparison uses year
		/// mode.
		/// </summary>
		private GeschaeftsJahr jahrV;
		/// <summary>
		/// Mail message handed to the preview; subject and attachment name are set to "BWA" before
		/// each preview is built.
		/// </summary>
		private MailMessage emh;
		/// <summary>
		/// Text of the main period, in the form "Monat / Jahr", "Monat / Jahr - Monat / Jahr" or
		/// "begin date - end date", used for column, caption and the "Zeitraum" parameter.
		/// </summary>
		private string zeitraum = "";
		/// <summary>
		/// Text of the comparison period in the same formats; only filled for a period comparison.
		/// </summary>
		private string zeitraumV = "";
		private ZephirTabControl tcFormular;
		private TabPage tabAllgemein;
		private ZephirComboBox cobAuswertungsbereich;
		private ZephirComboBox cobAuswertungsart;
		private ZephirLabel label1;
		private ZephirLabel label2;
		private GroupBox gbAuswertungparameter;
		private GroupBox gbZeitraum;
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
		private ZephirLabel laAnteil;
		private BWAPicker ucAnteilBWA;
		private ZephirLabel label3;
		private KostenstellePicker ucKostenstelle;
		private ZephirLabel laVVon;
		private ZephirLabel zephirLabel1;
		private KostenstellePicker ucKostenträgerPicker;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The base constructor receives the user, the license type and the form identifier as
		/// given.
		/// </summary>
		public BWAFormular(User User)
			: base(User, CallaTia.LizenzTyp.BWA, "26")
		{
			InitializeComponent();
			ActiveControl = ucKostenstelle;
			InitZephirBaseClass(null, tcFormular, false);
			// Without a current user the setup below is skipped, including MaskenLaden, so the
			// form stays in its designer state.
			if (User.Current == null)
				return;
			tsDrucken.Visible = true;
			tsDrucken.Text = Sprachtools.Translate("Erstellen");
			tsDrucken.Image = Resources.berichtigt;

			ucKostenstelle.Typ = KstKtrTyp.Kostenstelle;
			ucKostenträgerPicker.Typ = KstKtrTyp.Kostenträger;

			// The form edits no record (Datensatz returns null), so the record buttons are removed
			// and only printing, relabelled "Erstellen", remains.
			toolStripBase.Items.Remove(tsNeu);
			toolStripBase.Items.Remove(tsLöschen);
			toolStripBase.Items.Remove(tsKopieren);
			toolStripBase.Items.Remove(tsBearbeiten);
			toolStripBase.Items.Remove(tsSpeichern);
			toolStripBase.Items.Remove(tsVerwerfen);
			cobAuswertungsart.Items.AddRange(AuswertungsArt.GetValues());
			cobAuswertungsbereich.Items.AddRange(AuswertungsBereich.GetValues());
			// Both year combos are filled from the Geschaeftsjahr table, keyed by JahrID and shown
			// as begin and end date joined by " - ".
			cobJahr.SetContent("Jahr", dbConn, "Geschaeftsjahr", "JahrID", "ConCat(dateBeginn,' - ',dateEnde)");
			cobVJahr.SetContent("Jahr", dbConn, "Geschaeftsjahr", "JahrID", "ConCat(dateBeginn,' - ',dateEnde)");
			emh = new MailMessage();
			// If the current period cannot be loaded, a message is shown and aktPeriode stays
			// null, so the pickers are later preset with null.
			try
			{
				aktPeriode = new BuchungPeriode(User, BPStatus.Aktuell);
			}
			catch (ApplicationException ex)
			{
				MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			// Must come last because it selects items in the combos filled above and presets
			// pickers with aktPeriode.
			MaskenLaden();
		}

		#region Eigenschaften (Property)

		/// <summary>
		/// No underlying record exists for this form.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get { return null; }
		}

		#endregion

		#region gemeinsame Methoden

		protected override void Bearbeiten()
		{
		}

		protected override void Drucken()
		{
			if (!ValidateAllControls(tcFormular))
				return;
			try
			{
				// A non-empty text from the account consistency check aborts the run; the
				// exception is caught below and shown as a notification.
				string td = SachKonto.BWAKonsistenzprüfung();
				if (td != "")
				{
					throw new ApplicationException(td);
				}

				// The check only fails when all four selectors are empty; the hidden ones are
				// cleared by the radio handlers, so in practice it tests the visible selector.
				if (ucMonat.BuchPeriode == null && ucMonatVon.BuchPeriode == null && ucMonatBis.BuchPeriode == null && cobJahr.SelectedIndex == -1)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie einen Zeitraum aus!"));
					return;
				}
				// Month mode takes the fiscal year of the chosen period, range mode that of the
				// start period, year mode the key chosen in the combo.
				if (raMonat.Checked)
				{
					zeitraum = ucMonat.BuchPeriode.Monat + " / " + ucMonat.BuchPeriode.Jahr;
					jahr = new GeschaeftsJahr(user, ucMonat.BuchPeriode.JahrID);
				}
				else if (raZeitraum.Checked)
				{
					zeitraum = ucMonatVon.BuchPeriode.Monat + " / " + ucMonatVon.BuchPeriode.Jahr + " - " + ucMonatBis.BuchPeriode.Monat + " / " + ucMonatBis.BuchPeriode.Jahr;
					jahr = new GeschaeftsJahr(user, ucMonatVon.BuchPeriode.JahrID);
				}
				else
				{
					jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
					zeitraum = jahr.DateBeginn.ToShortDateString() + " - " + jahr.DateEnde.ToShortDateString();
				}

				// A period comparison builds its own comparison text, then returns so the simple
				// report below does not also open.
				if (cobAuswertungsart.SelectedItem as AuswertungsArt == AuswertungsArt.Periodenvergleich)
				{
					if (ucVMonat.BuchPeriode == null && ucVMonatVon.BuchPeriode == null && ucVMonatBis.BuchPeriode == null && cobVJahr.SelectedIndex == -1)
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Zeitraum zum Vergleich aus!"));
					}
					if (raVMonat.Checked)
					{
						zeitraumV = ucVMonat.BuchPeriode.Monat + " / " + ucVMonat.BuchPeriode.Jahr;
					}
					else if (raVZeitraum.Checked)
					{
						zeitraumV = ucVMonatVon.BuchPeriode.Monat + " / " + ucVMonatVon.BuchPeriode.Jahr + " - " + ucVMonatBis.BuchPeriode.Monat + " / " + ucVMonatBis.BuchPeriode.Jahr;
					}
					else
					{
						// Only year mode loads jahrV; month and range modes read the comparison
						// pickers directly.
						jahrV = new GeschaeftsJahr(user, cobVJahr.GetSelectedValueDBKey());
						zeitraumV = jahrV.DateBeginn.ToShortDateString() + " - " + jahrV.DateEnde.ToShortDateString();
					}

					DruckenPeriodenvergleich();

					return;
				}

				// The percentage report needs a reference position; without it the user is
				// notified and focus moves to that picker.
				if (cobAuswertungsart.SelectedItem as AuswertungsArt == AuswertungsArt.Prozent)
				{
					if (ucAnteilBWA.BWAPosition == null)
					{
						ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine BWA -Position aus!"));
						ucAnteilBWA.Focus();
						return;
					}
				}

				DruckenEinfach();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		private void DruckenEinfach()
		{
			try
			{
				ArrayList al = new ArrayList();
				// Each call passes the start and end period IDs; a single month passes the same ID
				// twice. The last argument is true only in year mode.
				if (raMonat.Checked)
				{
					BWAposition.BWA(ucMonat.PeriodeID, ucMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, ucKostenstelle.Kostenstelle, ucKostenträgerPicker.Kostenstelle, false);
				}
				else if (raZeitraum.Checked)
				{
					BWAposition.BWA(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, ucKostenstelle.Kostenstelle, ucKostenträgerPicker.Kostenstelle, false);
				}
				else
				{
					BWAposition.BWA(jahr.ErstePeriodeID, jahr.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, ucKostenstelle.Kostenstelle, ucKostenträgerPicker.Kostenstelle, true);
				}

				// The preview receives its data as named FormParam entries collected in this list.
				al.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
				al.Add(new FormParam("Zeitraum", zeitraum));
				al.Add(new FormParam("Druckdatum", einrichtung.Druckdatum));
				al.Add(new FormParam("Druckzeit", einrichtung.Druckzeit));
				al.Add(new FormParam("Geschäftsjahr", jahr.DateBeginn.ToShortDateString() + " - " + jahr.DateEnde.ToShortDateString()));
				// The currency code WKZ is used when set; an empty code falls back to the short
				// name Kurzbez.
				al.Add(new FormParam("Währung", user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez));
				al.Add(new FormParam("Spalte1", zeitraum));
				al.Add(new FormParam("NullUnterdrücken", einrichtung.NullUnterdrücken));
				al.Add(new FormParam("Konten", einrichtung.Kontennachweis));
				if (ucKostenstelle.Kostenstelle != null)
				{
					al.Add(new FormParam("Kostenstelle", ucKostenstelle.Kostenstelle.Nummer + " - " + ucKostenstelle.Kostenstelle.Bezeichnung));
				}

				if (ucKostenträgerPicker.Kostenstelle != null)
				{
					al.Add(new FormParam("Kostenträger", ucKostenträgerPicker.Kostenstelle.Nummer + " - " + ucKostenträgerPicker.Kostenstelle.Bezeichnung));
				}

				emh.Betreff = "BWA";
				emh.Anhang = "BWA";

				PreviewForm lbf;
				// Drucken has already handled the comparison, so the else branch covers the
				// percentage kind. It adds the reference value AnteilVon and uses the percentage
				// submask; in that branch emh is not passed.
				if (cobAuswertungsart.SelectedItem as AuswertungsArt == AuswertungsArt.Einfach)
				{
					al.Add(new FormParam("Vergleich", false));
					al.Add(new FormParam("Spalte2", ""));

					lbf = new PreviewForm(user, ModulNummer.AuswertungsModul, Formular.Maske.Auswertungen, Formular.SubMaske.BWA_Einfach, 0, al, null, emh);
				}
				else
				{
					al.Add(new FormParam("Vergleich", true));
					al.Add(new FormParam("Spalte2", "Anteil in %"));
					al.Add(new FormParam("AnteilVon", ucAnteilBWA.BWAPosition.WertErmitteln()));

					lbf = new PreviewForm(user, ModulNummer.AuswertungsModul, Formular.Maske.Auswertungen, Formular.SubMaske.BWA_Prozent, 0, null, -1, al);
				}

				lbf.Caption = "BWA: " + zeitraum;
				MdiHelper.AddChild(lbf, this);
			}
			catch (ApplicationException ex)
			{
				// Rethrown so that the handler in Drucken shows it.
				throw ex;
			}
		}

		private void DruckenPeriodenvergleich()
		{
			try
			{
				// Every combination of main mode and comparison mode (3 x 3) gets its own call.
				// Main from/to IDs come first, then comparison from/to IDs. The last argument is
				// true only when both sides use year mode.
				if (raMonat.Checked)
				{
					// zeitraum is rebuilt here in the same format that Drucken uses.
					zeitraum = ucMonat.BuchPeriode.Monat + " / " + ucMonat.BuchPeriode.Jahr;
					if (raVMonat.Checked)
					{
						BWAposition.BWA(ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, ucKostenstelle.Kostenstelle, ucKostenträgerPicker.Kostenstelle, false);
					}
					else if (raVZeitraum.Checked)
					{
						BWAposition.BWA(ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, ucKostenstelle.Kostenstelle, ucKostenträgerPicker.Kostenstelle, false);
					}
					else
					{
						BWAposition.BWA(ucMonat.PeriodeID, ucMonat.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, ucKostenstelle.Kostenstelle, ucKostenträgerPicker.Kostenstelle, false);
					}
				}
				else if (raZeitraum.Checked)
				{
					zeitraum = ucMonatVon.BuchPeriode.Monat + " / " + ucMonatVon.BuchPeriode.Jahr + " - " + ucMonatBis.BuchPeriode.Monat + " / " + ucMonatBis.BuchPeriode.Jahr;
					if (raVMonat.Checked)
					{
						BWAposition.BWA(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, ucKostenstelle.Kostenstelle, ucKostenträgerPicker.Kostenstelle, false);
					}
					else if (raVZeitraum.Checked)
					{
						BWAposition.BWA(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, ucKostenstelle.Kostenstelle, ucKostenträgerPicker.Kostenstelle, false);
					}
					else
					{
						BWAposition.BWA(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, ucKostenstelle.Kostenstelle, ucKostenträgerPicker.Kostenstelle, false);
					}
				}
				else
				{
					// In year mode jahr is reloaded from the combo key, so the "Geschäftsjahr"
					// parameter matches the selected year.
					jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
					zeitraum = jahr.DateBeginn.ToShortDateString() + " - " + jahr.DateEnde.ToShortDateString();
					if (raVMonat.Checked)
					{
						BWAposition.BWA(jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, ucKostenstelle.Kostenstelle, ucKostenträgerPicker.Kostenstelle, false);
					}
					else if (raVZeitraum.Checked)
					{
						BWAposition.BWA(jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, ucKostenstelle.Kostenstelle, ucKostenträgerPicker.Kostenstelle, false);
					}
					else
					{
						BWAposition.BWA(jahr.ErstePeriodeID, jahr.LetztePeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem, ucKostenstelle.Kostenstelle, ucKostenträgerPicker.Kostenstelle, true);
					}
				}
				// Same parameters as the simple report, plus the comparison text as "Spalte2" and
				// "Vergleich" set to true; the simple submask is used.
				ArrayList al = new ArrayList();
				emh.Betreff = "BWA";
				emh.Anhang = "BWA";
				al.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
				al.Add(new FormParam("Zeitraum", zeitraum));
				al.Add(new FormParam("Druckdatum", einrichtung.Druckdatum));
				al.Add(new FormParam("Druckzeit", einrichtung.Druckzeit));
				al.Add(new FormParam("Währung", user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez));
				al.Add(new FormParam("Geschäftsjahr", jahr.DateBeginn.ToShortDateString() + " - " + jahr.DateEnde.ToShortDateString()));
				al.Add(new FormParam("Spalte1", zeitraum));
				al.Add(new FormParam("Spalte2", zeitraumV));
				al.Add(new FormParam("Vergleich", true));
				al.Add(new FormParam("NullUnterdrücken", einrichtung.NullUnterdrücken));
				al.Add(new FormParam("Konten", einrichtung.Kontennachweis));
				if (ucKostenstelle.Kostenstelle != null)
				{
					al.Add(new FormParam("Kostenstelle", ucKostenstelle.Kostenstelle.Nummer + " - " + ucKostenstelle.Kostenstelle.Bezeichnung));
				}

				if (ucKostenträgerPicker.Kostenstelle != null)
				{
					al.Add(new FormParam("Kostenträger", ucKostenträgerPicker.Kostenstelle.Nummer + " - " + ucKostenträgerPicker.Kostenstelle.Bezeichnung));
				}

				MdiHelper.AddChild(new PreviewForm(user, ModulNummer.AuswertungsModul, Formular.Maske.Auswertungen, Formular.SubMaske.BWA_Einfach, 0, al, null, emh) { Caption = "BWA: " + zeitraum }, this);
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}

		protected override void Kopieren()
		{
		}

		protected override void Löschen()
		{
		}

		protected override void Neu()
		{
		}

		protected override void MaskenLaden()
		{
			einrichtung = AuswertungEinrichtung.GetEinrichtung(user);
			Editiermodus(true);
			// isLoading is held true while defaults are applied and reset at the end.
			isLoading = true;
			// Selecting the stored kind can raise cobAuswertungsart_SelectedIndexChanged, which
			// shows or hides the comparison group and the percentage picker.
			cobAuswertungsart.SelectedItem = einrichtung.AuswertungsArt;
			cobAuswertungsbereich.SelectedItem = einrichtung.AuswertungsBereich;
			// Checking the month radio fires its handler, which shows ucMonat and presets it with
			// the current period.
			raMonat.Checked = true;
			// The other handlers are called directly with null arguments. Radio buttons that were
			// already unchecked raise no event, so this call is what hides their controls and
			// clears their values.
			raZeitraum_CheckedChanged(null, null);
			raJahr_CheckedChanged(null, null);
			raVZeitraum_CheckedChanged(null, null);
			raVJahr_CheckedChanged(null, null);
			cobAuswertungsbereich.Focus();
			isLoading = false;
		}

		protected override void Schnelldrucken()
		{
		}

		/// <summary>
		/// Nothing is stored; saving only reports whether all controls on the tab validate.
		/// </summary>
		protected override bool Speichern()
		{
			return ValidateAllControls(tcFormular);
		}

		protected override void UpdateButtons()
		{
			// Printing is enabled only while every control on the tab validates.
			tsDrucken.Enabled = ValidateAllControls(tcFormular);
		}

		protected override void Verwerfen()
		{
		}

		private void cobAuswertungsart_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A period comparison shows the comparison group and preselects month mode. Otherwise
			// the group is hidden and month mode is unchecked, which clears ucVMonat through its
			// handler.
			if (cobAuswertungsart.SelectedItem as AuswertungsArt == AuswertungsArt.Periodenvergleich)
			{
				gbVergleich.Visible = true;
				raVMonat.Checked = true;
			}
			else
			{
				gbVergleich.Visible = false;
				raVMonat.Checked = false;
			}
			// The reference position picker and its label are visible only for the percentage
			// kind.
			if (cobAuswertungsart.SelectedItem as AuswertungsArt == AuswertungsArt.Prozent)
			{
				ucAnteilBWA.Visible = true;
				laAnteil.Visible = true;
			}
			else
			{
				ucAnteilBWA.Visible = false;
				laAnteil.Visible = false;
			}
		}

		private void raJahr_CheckedChanged(object sender, EventArgs e)
		{
			// Both branches reset the selection to -1, so switching modes drops a previously
			// chosen year; -1 is also what Drucken treats as "no year chosen".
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

		private void raMonat_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecking clears the picker to null, which keeps the empty check in Drucken limited
			// to the active selector.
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

		private void raVJahr_CheckedChanged(object sender, EventArgs e)
		{
			// Same behaviour as raJahr_CheckedChanged, applied to the comparison year combo.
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

		private void raVMonat_CheckedChanged(object sender, EventArgs e)
		{
			// Same behaviour as raMonat_CheckedChanged, applied to the comparison month picker.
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

		private void raVZeitraum_CheckedChanged(object sender, EventArgs e)
		{
			// Both ends start at the current period, giving a one-period range until the user
			// changes them.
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

		private void raZeitraum_CheckedChanged(object sender, EventArgs e)
		{
			// Both ends start at the current period; unchecking hides and clears both ends and
			// their labels.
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

		#endregion

		#region gCode

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit dispose, not when called from a
			// finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BWAFormular));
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
			this.ucKostenträgerPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucKostenstelle = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAnteil = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAnteilBWA = new FiBuModul.AuswertungsAufbau.BWA.BWAPicker();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobAuswertungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cobAuswertungsbereich = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tcFormular.SuspendLayout();
			this.tabAllgemein.SuspendLayout();
			this.gbVergleich.SuspendLayout();
			this.gbZeitraum.SuspendLayout();
			this.gbAuswertungparameter.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(211, 379);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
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
			this.buErweitern.Location = new System.Drawing.Point(317, 379);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(106, 379);
			this.buOK.Size = new System.Drawing.Size(96, 25);
			this.buOK.TabIndex = 1;
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid("18895a1b-883a-4491-8c50-e64a958b7406");
			this.tcFormular.Controls.Add(this.tabAllgemein);
			this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcFormular.Location = new System.Drawing.Point(0, 45);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(568, 468);
			this.tcFormular.TabIndex = 0;
			// 
			// tabAllgemein
			// 
			this.tabAllgemein.Controls.Add(this.gbVergleich);
			this.tabAllgemein.Controls.Add(this.gbZeitraum);
			this.tabAllgemein.Controls.Add(this.gbAuswertungparameter);
			this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tabAllgemein.Name = "tabAllgemein";
			this.tabAllgemein.Size = new System.Drawing.Size(560, 440);
			this.tabAllgemein.TabIndex = 0;
			this.tabAllgemein.Text = "Auswahlkriterien";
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
			this.gbVergleich.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbVergleich.ForeColor = System.Drawing.Color.Black;
			this.gbVergleich.Location = new System.Drawing.Point(9, 322);
			this.gbVergleich.Name = "gbVergleich";
			this.gbVergleich.Size = new System.Drawing.Size(544, 116);
			this.gbVergleich.TabIndex = 0;
			this.gbVergleich.TabStop = false;
			this.gbVergleich.Text = "Vergleich mit";
			// 
			// laVVon
			// 
			this.laVVon.Location = new System.Drawing.Point(133, 56);
			this.laVVon.Name = "laVVon";
			this.laVVon.Size = new System.Drawing.Size(48, 24);
			this.laVVon.TabIndex = 17;
			this.laVVon.Text = "von";
			this.laVVon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cobVJahr
			// 
			this.cobVJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobVJahr.Location = new System.Drawing.Point(184, 88);
			this.cobVJahr.Name = "cobVJahr";
			this.cobVJahr.SelectedID = 0;
			this.cobVJahr.Size = new System.Drawing.Size(176, 23);
			this.cobVJahr.Sorted = true;
			this.cobVJahr.TabIndex = 6;
			// 
			// laVBis
			// 
			this.laVBis.Location = new System.Drawing.Point(253, 56);
			this.laVBis.Name = "laVBis";
			this.laVBis.Size = new System.Drawing.Size(40, 24);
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
			this.ucVMonatBis.Size = new System.Drawing.Size(64, 24);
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
			this.ucVMonatVon.Size = new System.Drawing.Size(64, 24);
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
			this.ucVMonat.Size = new System.Drawing.Size(264, 24);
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
			this.gbZeitraum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbZeitraum.ForeColor = System.Drawing.Color.Black;
			this.gbZeitraum.Location = new System.Drawing.Point(9, 195);
			this.gbZeitraum.Name = "gbZeitraum";
			this.gbZeitraum.Size = new System.Drawing.Size(544, 121);
			this.gbZeitraum.TabIndex = 3;
			this.gbZeitraum.TabStop = false;
			this.gbZeitraum.Text = "Zeitraum";
			// 
			// laVon
			// 
			this.laVon.Location = new System.Drawing.Point(133, 56);
			this.laVon.Name = "laVon";
			this.laVon.Size = new System.Drawing.Size(48, 24);
			this.laVon.TabIndex = 9;
			this.laVon.Text = "von";
			this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cobJahr
			// 
			this.cobJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobJahr.Location = new System.Drawing.Point(184, 88);
			this.cobJahr.Name = "cobJahr";
			this.cobJahr.SelectedID = 0;
			this.cobJahr.Size = new System.Drawing.Size(176, 23);
			this.cobJahr.Sorted = true;
			this.cobJahr.TabIndex = 6;
			// 
			// laBis
			// 
			this.laBis.Location = new System.Drawing.Point(253, 55);
			this.laBis.Name = "laBis";
			this.laBis.Size = new System.Drawing.Size(40, 24);
			this.laBis.TabIndex = 7;
			this.laBis.Text = "bis";
			this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ucMonatBis
			// 
			this.ucMonatBis.BuchPeriode = null;
			this.ucMonatBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucMonatBis.Location = new System.Drawing.Point(296, 56);
			this.ucMonatBis.Name = "ucMonatBis";
			this.ucMonatBis.PeriodeID = 0;
			this.ucMonatBis.Protected = false;
			this.ucMonatBis.Size = new System.Drawing.Size(64, 24);
			this.ucMonatBis.TabIndex = 4;
			// 
			// raJahr
			// 
			this.raJahr.Location = new System.Drawing.Point(16, 88);
			this.raJahr.Name = "raJahr";
			this.raJahr.Size = new System.Drawing.Size(96, 24);
			this.raJahr.TabIndex = 5;
			this.raJahr.Text = "Jahr";
			this.raJahr.CheckedChanged += new System.EventHandler(this.raJahr_CheckedChanged);
			// 
			// raZeitraum
			// 
			this.raZeitraum.Location = new System.Drawing.Point(16, 56);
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
			this.ucMonatVon.Location = new System.Drawing.Point(184, 56);
			this.ucMonatVon.Name = "ucMonatVon";
			this.ucMonatVon.PeriodeID = 0;
			this.ucMonatVon.Protected = false;
			this.ucMonatVon.Size = new System.Drawing.Size(64, 24);
			this.ucMonatVon.TabIndex = 3;
			// 
			// raMonat
			// 
			this.raMonat.Location = new System.Drawing.Point(16, 24);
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
			this.ucMonat.Location = new System.Drawing.Point(184, 24);
			this.ucMonat.Name = "ucMonat";
			this.ucMonat.PeriodeID = 0;
			this.ucMonat.Protected = false;
			this.ucMonat.Size = new System.Drawing.Size(264, 24);
			this.ucMonat.TabIndex = 1;
			// 
			// gbAuswertungparameter
			// 
			this.gbAuswertungparameter.Controls.Add(this.ucKostenträgerPicker);
			this.gbAuswertungparameter.Controls.Add(this.zephirLabel1);
			this.gbAuswertungparameter.Controls.Add(this.ucKostenstelle);
			this.gbAuswertungparameter.Controls.Add(this.label3);
			this.gbAuswertungparameter.Controls.Add(this.laAnteil);
			this.gbAuswertungparameter.Controls.Add(this.ucAnteilBWA);
			this.gbAuswertungparameter.Controls.Add(this.label2);
			this.gbAuswertungparameter.Controls.Add(this.label1);
			this.gbAuswertungparameter.Controls.Add(this.cobAuswertungsart);
			this.gbAuswertungparameter.Controls.Add(this.cobAuswertungsbereich);
			this.gbAuswertungparameter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbAuswertungparameter.ForeColor = System.Drawing.Color.Black;
			this.gbAuswertungparameter.Location = new System.Drawing.Point(9, 4);
			this.gbAuswertungparameter.Name = "gbAuswertungparameter";
			this.gbAuswertungparameter.Size = new System.Drawing.Size(544, 185);
			this.gbAuswertungparameter.TabIndex = 0;
			this.gbAuswertungparameter.TabStop = false;
			this.gbAuswertungparameter.Text = "Auswertung";
			// 
			// ucKostenträgerPicker
			// 
			this.ucKostenträgerPicker.KSTNummer = "";
			this.ucKostenträgerPicker.KSTValidieren = true;
			this.ucKostenträgerPicker.Location = new System.Drawing.Point(184, 120);
			this.ucKostenträgerPicker.Name = "ucKostenträgerPicker";
			this.ucKostenträgerPicker.Size = new System.Drawing.Size(232, 21);
			this.ucKostenträgerPicker.TabIndex = 9;
			this.ucKostenträgerPicker.TextBoxVisible = true;
			this.ucKostenträgerPicker.Typ = null;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(16, 120);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(143, 24);
			this.zephirLabel1.TabIndex = 8;
			this.zephirLabel1.Text = "Kostenträger";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucKostenstelle
			// 
			this.ucKostenstelle.KSTNummer = "";
			this.ucKostenstelle.KSTValidieren = true;
			this.ucKostenstelle.Location = new System.Drawing.Point(184, 88);
			this.ucKostenstelle.Name = "ucKostenstelle";
			this.ucKostenstelle.Size = new System.Drawing.Size(264, 21);
			this.ucKostenstelle.TabIndex = 7;
			this.ucKostenstelle.TextBoxVisible = true;
			this.ucKostenstelle.Typ = null;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(160, 24);
			this.label3.TabIndex = 6;
			this.label3.Text = "Kostenstelle";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAnteil
			// 
			this.laAnteil.Location = new System.Drawing.Point(16, 152);
			this.laAnteil.Name = "laAnteil";
			this.laAnteil.Size = new System.Drawing.Size(160, 24);
			this.laAnteil.TabIndex = 5;
			this.laAnteil.Text = "Anteil in % von ";
			this.laAnteil.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAnteilBWA
			// 
			this.ucAnteilBWA.BezeichnungVisible = false;
			this.ucAnteilBWA.Location = new System.Drawing.Point(184, 152);
			this.ucAnteilBWA.Name = "ucAnteilBWA";
			this.ucAnteilBWA.Size = new System.Drawing.Size(272, 21);
			this.ucAnteilBWA.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 24);
			this.label2.TabIndex = 3;
			this.label2.Text = "Auswertungsart";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 24);
			this.label1.TabIndex = 2;
			this.label1.Text = "Auswertungsbereich";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobAuswertungsart
			// 
			this.cobAuswertungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAuswertungsart.Location = new System.Drawing.Point(184, 56);
			this.cobAuswertungsart.Name = "cobAuswertungsart";
			this.cobAuswertungsart.SelectedID = 0;
			this.cobAuswertungsart.Size = new System.Drawing.Size(176, 23);
			this.cobAuswertungsart.TabIndex = 1;
			this.cobAuswertungsart.SelectedIndexChanged += new System.EventHandler(this.cobAuswertungsart_SelectedIndexChanged);
			// 
			// cobAuswertungsbereich
			// 
			this.cobAuswertungsbereich.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAuswertungsbereich.Location = new System.Drawing.Point(184, 24);
			this.cobAuswertungsbereich.Name = "cobAuswertungsbereich";
			this.cobAuswertungsbereich.SelectedID = 0;
			this.cobAuswertungsbereich.Size = new System.Drawing.Size(176, 23);
			this.cobAuswertungsbereich.TabIndex = 0;
			// 
			// BWAFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(568, 513);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BWAFormular";
			this.Text = "Betriebswirtschaftliche Auswertung";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabAllgemein.ResumeLayout(false);
			this.gbVergleich.ResumeLayout(false);
			this.gbZeitraum.ResumeLayout(false);
			this.gbAuswertungparameter.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
	}
}
