/*
 * Edits the single warehouse-management setup record and the current user's document-type defaults
 * in one tabbed dialog. The constructor fills the choice lists, then Laden fetches the record and
 * MaskenLaden copies it into the controls. Speichern validates, writes every control back and
 * saves first the billing period, then the record, then the user configuration. Many day and month
 * settings are stored as one signed integer: a positive value means the option is on, a negative
 * one keeps the number while the option is off. The print-settings tab edits one document type at
 * a time and writes it back whenever the selection moves.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace BelegeModul {
	public partial class WaWiEinrichtungFormular : WindowsControlLibrary.ZephirBaseForm {
		/// <summary>
		/// The setup record being edited. It is fetched in Laden, is the Datensatz the base form
		/// works on, and every handler here reads or writes it directly.
		/// </summary>
		private WaWiEinrichtung einrichtung;

		/// <summary>
		/// Opens the form for entering the sales-agent billing period. It goes straight into edit
		/// mode and focuses the start month so the user can type at once.
		/// </summary>
		public WaWiEinrichtungFormular(Benutzerverwaltung.User user, EinkaufVerkauf ekvk, bool vertreter) : this(user, ekvk) {
			if (Benutzerverwaltung.User.Current != null) {
				if (vertreter) {
					Bearbeiten();
					// The period fields fall back to the database server's current month and year
					// when no billing period exists yet.
					tbMonatVon.Value = einrichtung.AktBerechnungPeriode != null ? einrichtung.AktBerechnungPeriode.MonatAnfang : Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Month;
					tbMonatBis.Value = einrichtung.AktBerechnungPeriode != null ? einrichtung.AktBerechnungPeriode.MonatEnde : Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Month;
					tbJahrVon.Value = einrichtung.AktBerechnungPeriode != null ? einrichtung.AktBerechnungPeriode.JahrAnfang : Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Year;
					tbJahrBis.Value = einrichtung.AktBerechnungPeriode != null ? einrichtung.AktBerechnungPeriode.JahrEnde : Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Year;
					ActiveControl = tbMonatVon;
					tbMonatVon.SelectAll();
					// Marking the record as changed lets the period be saved even if the user only
					// confirms the prefilled values.
					DatensatzWurdeVerändert();
					UpdateButtons();
				}
			}
		}

		/// <summary>
		/// Runs parallel to lbBelege.Items: entry i is the document type shown at list index i.
		/// Both are filled together in AddItem, and lbBelege_SelectedIndexChanged relies on this to
		/// map the selected index back to a type.
		/// </summary>
		System.Collections.Generic.List<BelegTyp> belegTypen = new System.Collections.Generic.List<BelegTyp>();

		/// <summary>
		/// Builds the dialog. Every item list is filled before Laden runs, because MaskenLaden
		/// selects stored values through SelectedItem and can only match items that already exist.
		/// Nothing beyond InitializeComponent runs when no user is logged in.
		/// </summary>
		public WaWiEinrichtungFormular(Benutzerverwaltung.User user, EinkaufVerkauf ekvk) : base(CallaTia.LizenzTyp.Gueltig, "48") {
			InitializeComponent();
			if (Benutzerverwaltung.User.Current != null) {
				this.InitZephirBaseClass(null, tcFormular, false);

				// New, delete, copy and print have no meaning for a single setup record, so their
				// toolbar buttons are removed. The matching overrides further down are left empty.
				toolBar.Buttons.Remove(buNeu);
				toolBar.Buttons.Remove(buLöschen);
				toolBar.Buttons.Remove(buKopieren);
				toolBar.Buttons.Remove(buDrucken);
				this.ChangedHandlerInstallieren(this);
				rbArchivTrue.Checked = true;
				// The archive button stays disabled until at least one document type is checked,
				// see clbBelegTypen_SelectedIndexChanged.
				buArchiv.Enabled = false;

				ucKSTEK.TextBoxVisible = true;
				ucKTREK.TextBoxVisible = true;
				ucKSTVK.TextBoxVisible = true;
				ucKTRVK.TextBoxVisible = true;
				ucKSTEK.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle;
				ucKSTVK.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle;
				ucKTREK.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger;
				ucKTRVK.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger;

				cobEKZahlungsart.Items.AddRange(FiBuModul.Base.ZahlungsArt.GetValues());
				cobVKZahlungsart.Items.AddRange(FiBuModul.Base.ZahlungsArt.GetValues());

				cobAbrechnungsablauf.Items.AddRange(ProvisionsgruppenModul.Abrechnungsablauf.GetValues());

				// Without a LohnmanagerStandard licence, sales is the only billing source. The box
				// then gets just that item and is locked so it cannot be changed.
				if (CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.LohnmanagerStandard) <= 0) {
					cobAbrechnungsQuelle.Items.Add(ProvisionsgruppenModul.Abrechnungsquelle.Verkauf);
					cobAbrechnungsQuelle.Protected = true;
					cobAbrechnungsQuelle.ProtectedSperre = true;
				} else {
					cobAbrechnungsQuelle.Items.AddRange(ProvisionsgruppenModul.Abrechnungsquelle.GetValues());
				}

				ucAuswertungsPeriodePicker.AuswahlGeändert += ucAuswertungsPeriodePicker_AuswahlGeändert;

				// The caller's purchase or sales context chooses which tab opens first. Any other
				// value leaves the first tab selected.
				if (ekvk == EinkaufVerkauf.Einkauf) {
					tcFormular.SelectedTab = tabPageEinkauf;
				} else if (ekvk == EinkaufVerkauf.Verkauf) {
					tcFormular.SelectedTab = tabPageVerkauf;
				}

				InitListBoxBelegTyp();
				
				cobRohstoffaufschlägeAusweisen.Items.AddRange(RohstoffAufschlägeAusweisen.GetValues());

				cobPositionstyp.Items.AddRange(NeuPositionsTyp.GetValues());
				cobBelegTypVK.Items.AddRange(BelegTypenEnum.GetVKBelege());
				cobBelegTypEK.Items.AddRange(BelegTypenEnum.GetEKBelege());

				ArrayList einheiten = new ArrayList();
				// The weight combo box holds the units' ToString texts, not unit objects.
				// MaskenLaden selects by MatchCode, and Speichern looks the unit up again from the
				// selected text.
				einheiten.AddRange(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitenByKategorie(WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Gewicht));

				for (int i = 0; i < einheiten.Count; i++) {
					cobGewichtseinheiten.Items.Add(einheiten[i].ToString());
				}

				// DruckvoreinstellungenLaden must follow Laden: setting lbBelege.SelectedIndex
				// fires lbBelege_SelectedIndexChanged, which reads print settings from
				// einrichtung.
				Laden();
				DruckvoreinstellungenLaden();
			}
		}

		/// <summary>
		/// Lists every document type except None in the print-settings list, then selects the first
		/// entry so its settings appear at once. This assumes at least one type is added, since
		/// index 0 is set unconditionally.
		/// </summary>
		private void DruckvoreinstellungenLaden() {
			foreach (BelegTypenEnum bte in BelegTypenEnum.GetValues()) {
				if (bte.BelegTyp != BelegTyp.None) {
					AddItem(bte.BelegTyp);
				}
			}
			lbBelege.SelectedIndex = 0;
		}

		/// <summary>
		/// Adds one document type to the print list, with a purchase or sales suffix so types of
		/// the same name can be told apart. Three named types and any type whose enum name ends in
		/// "EK" get " (EK)". Three others and names ending in "VK" get " (VK)". The EK test runs
		/// first, so a name matching both gets " (EK)".
		/// </summary>
		private void AddItem(BelegTyp Belegtyp) {
			string Bez = Belegtyp.ToString();
			string bez = BelegTypenEnum.GetByID(Belegtyp).Bezeichnung;

			if (Belegtyp == BelegTyp.Anfrage || Belegtyp == BelegTyp.Bestellung || Belegtyp == BelegTyp.Lieferschein || Bez.EndsWith("EK", StringComparison.CurrentCulture)) {
				bez += " (EK)";
			} else if (Belegtyp == BelegTyp.Gutschrift || Belegtyp == BelegTyp.AVIS || Belegtyp == BelegTyp.Rechnung || Bez.EndsWith("VK", StringComparison.CurrentCulture)) {
				bez += " (VK)";
			}
			lbBelege.Items.Add(bez);
			belegTypen.Add(Belegtyp);
		}

		/// <summary>
		/// Reloads the setup record and shows it read-only. Editing only starts through Bearbeiten.
		/// </summary>
		private void Laden() {
			einrichtung = WaWiEinrichtung.GetEinrichtung();
			Editiermodus(false);
			MaskenLaden();
		}

		protected override DatabaseLibrary.Base.IDatensatz Datensatz {
			get { return einrichtung; }
		}

		/// <summary>
		/// Copies the record and the current user's configuration into the controls. isLoading is
		/// set and the print-list handler is detached so the assignments below do not trigger
		/// confirmations or save back print settings.
		/// </summary>
		protected override void MaskenLaden() {
			lbBelege.SelectedIndexChanged -= lbBelege_SelectedIndexChanged;
			isLoading = true;
			cbLagerplanungErstNachBelegabschluss.Checked = einrichtung.LagerplanungErstNachBelegabschluss;
			cbAngebotePreisanfragenArchivierenAb.Checked = (einrichtung.AbgeschlosseneBestellungenArchivieren);
			cbProduktReservieren.Checked = einrichtung.ProduktReservieren;

			// SaveInt splits each signed value into checkbox and number. For example, a stored -14
			// shows 14 with the box unchecked, and 7 shows 7 checked.
			SaveInt(tbBestellbestätigungsfrist, cbBestellbestätigungsfrist, einrichtung.BestellBestätigungsFrist);
			SaveInt(tbLiefererinnerungVorFrist, cbLiefererinnerungVorFrist, einrichtung.LiefererinnerungVorFrist);
			SaveInt(tbPreisanfragefrist, cbPreisanfragefrist, einrichtung.PreisanfrageBestätigungsFrist);
			SaveInt(tbEinlagerungsfrist, cbEinlagerungsfrist, einrichtung.Einlagerungsfrist);
			SaveInt(tbAuftragsbestätigungsfrist, cbAuftragsbestätigungsfrist, einrichtung.Auftragsbestätigungsfrist);
			SaveInt(tbAngebotsfrist, cbAngebotsfrist, einrichtung.Angebotsfrist);
			SaveInt(tbAngebotswiedervorlagefrist, cbAngebotswiedervorlagefrist, einrichtung.Angebotswiedervorlagefrist);
			SaveInt(tbPreisanfrageWiederforlageFrist, cbPreisanfrageWiedervorlagefrist, einrichtung.Preisanfragewiedervorlagefrist);
			SaveInt(tbLieferfrist, cbLieferfrist, einrichtung.Lieferfrist);
			SaveInt(tbEKLieferfrist, cbEKLieferfrist, einrichtung.EKLieferfrist);
			SaveInt(tbLiefervorlaufzeit, cbLiefervorlaufzeit, einrichtung.Liefervorlaufzeit);
			// The purchase and sales delivery buffers are both loaded from the one
			// Lieferpufferzeit value, so the two tabs always start out equal.
			SaveInt(tbLieferzeitpuffer, cbLieferzeitpuffer, einrichtung.Lieferpufferzeit);
			SaveInt(tbEKLieferzeitpuffer, cbEKLieferzeitpuffer, einrichtung.Lieferpufferzeit);
			
			ucKSTEK.Kostenstelle = einrichtung.DefaultKSTEK;
			ucKSTVK.Kostenstelle = einrichtung.DefaultKSTVK;
			ucKTREK.Kostenstelle = einrichtung.DefaultKTREK;
			ucKTRVK.Kostenstelle = einrichtung.DefaultKTRVK;

			cbRüstscheinErzeugen.Checked = einrichtung.RüstscheinErzeugen;
			cbEinlagerungErzeugen.Checked = einrichtung.EinlagerungErzeugen;
			cobStücklistenImportType.Flags = einrichtung.DefaultStücklistenImportOptionen;
			// The bill-of-materials objects option is stored as an integer: any non-zero value
			// shows as checked, and Speichern writes 1 or 0.
			cbStuecklistenObjekte.Checked = einrichtung.DefaultStücklistenImportObjekte != 0;

			// The "always last type" and "new type" defaults come from the logged-in user's
			// configuration, not from the shared setup record. Speichern writes them back through
			// user.Konfig.
			if (Benutzerverwaltung.User.Current.Konfig.ImmerletztenBelegTypEK) {
				raImmerLetzterBelegTypEK.Checked = true;
			} else {
				raImmerFolgenderBelegTypEK.Checked = true;
			}
			cobBelegTypEK.SelectedItem = Benutzerverwaltung.User.Current.Konfig.NeuBelegTypEK;

			if (Benutzerverwaltung.User.Current.Konfig.ImmerletztenBelegTypVK) {
				raImmerLetzterBelegTypVK.Checked = true;
			} else {
				raImmerFolgenderBelegTypVK.Checked = true;
			}
			cobBelegTypVK.SelectedItem = Benutzerverwaltung.User.Current.Konfig.NeuBelegTypVK;

			if (Benutzerverwaltung.User.Current.Konfig.ImmerletztenPositionsTyp) {
				raImmerLetzterPositionstyp.Checked = true;
			} else {
				raImmerFolgendePositionstyp.Checked = true;
			}
			cobPositionstyp.SelectedItem = Benutzerverwaltung.User.Current.Konfig.NeuPositionsTyp;

			ucEKZahlungsbedingung.Zahlungsbedingung = einrichtung.EKZahlungsbedingung;
			ucVKZahlungsbedingung.Zahlungsbedingung = einrichtung.VKZahlungsbedingung;
			cobEKZahlungsart.SelectedItem = einrichtung.EKZahlungsart;
			cobVKZahlungsart.SelectedItem = einrichtung.VKZahlungsart;
			
			// Same fallback as in the agent constructor. A missing billing period shows the
			// server's current month and year for both start and end.
			DateTime akt = dbConn.GetDate();
			tbMonatVon.Value = einrichtung.AktBerechnungPeriode != null ? einrichtung.AktBerechnungPeriode.MonatAnfang : akt.Month;
			tbJahrVon.Value = einrichtung.AktBerechnungPeriode != null ? einrichtung.AktBerechnungPeriode.JahrAnfang : akt.Year;
			tbMonatBis.Value = einrichtung.AktBerechnungPeriode != null ? einrichtung.AktBerechnungPeriode.MonatEnde : akt.Month;
			tbJahrBis.Value = einrichtung.AktBerechnungPeriode != null ? einrichtung.AktBerechnungPeriode.JahrEnde : akt.Year;

			cobAbrechnungsablauf.SelectedItem = einrichtung.Abrechnungsablauf;
			cobAbrechnungsQuelle.SelectedItem = einrichtung.Abrechnungsquelle;
			cbBezahlteBelege.Checked = einrichtung.BezahlteBelegeImportieren;
			ucAuswertungsPeriodePicker.Auswertungsperiode = einrichtung.AktAuswertungsPeriode;
			SaveInt(tbAngebotePreisanfragenArchivierenAb, cbAngebotePreisanfragenArchivierenAb, einrichtung.AngebotePreisanfragenArchivierenAb);
			SaveInt(tbBelegeArchivierenAb, cbBelegeArchivierenAb, einrichtung.BelegeArchivierenAb);
			tbPositionsnummernSchrittweite.Value = einrichtung.PositionsnummernSchrittweite;
			cbKeinePreiseSpeichernEK.Checked = einrichtung.KeinePreiseSpeichernEK;
			cbKeinePreiseSpeichernVK.Checked = einrichtung.KeinePreiseSpeichernVK;
			// From here on isLoading is false, so the change handler of
			// cbNurAbgeschlosseneBelegeÜberführbar runs for the assignment below. If that option
			// is stored off while cbLagerplanungErstNachBelegabschluss is on, the handler shows
			// its notice and unchecks the other box.
			isLoading = false;
			lbBelege.SelectedIndexChanged += lbBelege_SelectedIndexChanged;

			cobRohstoffaufschlägeAusweisen.SelectedItem = einrichtung.RohstoffAufschlägeAusweisen;
			cbNurAbgeschlosseneBelegeÜberführbar.Checked = einrichtung.NurAbgeschlosseneBelegeÜberführbar;

			// A weight unit ID of 0 is replaced with the unit whose match code is "kg". This
			// changes the record while it is being loaded.
			if (einrichtung.GewichtseinheitID == 0) {
				einrichtung.GewichtseinheitID = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByMatchCode("kg").ID;
			}

			cobGewichtseinheiten.SelectedItem = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(einrichtung.GewichtseinheitID).MatchCode;

			// The stored value is used directly as the combo index. 0, 1 and 2 match the
			// designer's item order of always, after asking and never, the same mapping Speichern
			// writes from the text.
			cobSoforteintrag.SelectedIndex = einrichtung.BelegeInKonatkteArchivieren;

			// The repair-store setting is shown as a plain on/off state. Only whether a store
			// place is set is shown, not which one.
			zcbReparaturLager.Checked = einrichtung.ReparaturLager != null;
		}

		/// <summary>
		/// Encodes a day or month count together with its enable checkbox. An unchecked box negates
		/// the value, e.g. 14 becomes -14. Zero stays 0 either way and so reloads unchecked,
		/// because SaveInt treats only values above 0 as enabled.
		/// </summary>
		private int IntBoolToInt(int val, bool isChecked) {
			if (!isChecked) {
				return -val;
			} else {
				return val;
			}
		}
		/// <summary>
		/// Reverses IntBoolToInt for display: the box is checked only for positive values, and the
		/// text box gets the absolute value. The name describes the display direction, not saving.
		/// </summary>
		private void SaveInt(WindowsControlLibrary.SpecialControls.IntegerTextBox tb, CheckBox cb, int val) {
			cb.Checked = val > 0;
			tb.Value = Math.Abs(val);
		}

		/// <summary>
		/// Writes all controls back and saves. It returns false when control validation fails or an
		/// ApplicationException is raised, such as the period checks below. That exception is shown
		/// as an input error, and edit mode stays open for correction.
		/// </summary>
		protected override bool Speichern() {
			if (this.ValidateAllControls(tcFormular)) {
				try {
					// The print settings of the type currently shown in the print tab are only in
					// the controls. They must be written into the record before Save, or edits
					// since the last list switch would be lost.
					BelegansichtenSpeichern();
					einrichtung.LagerplanungErstNachBelegabschluss = cbLagerplanungErstNachBelegabschluss.Checked;
					einrichtung.BestellBestätigungsFrist = IntBoolToInt(tbBestellbestätigungsfrist.Value, cbBestellbestätigungsfrist.Checked);
					einrichtung.LiefererinnerungVorFrist = IntBoolToInt(tbLiefererinnerungVorFrist.Value, cbLiefererinnerungVorFrist.Checked);
					einrichtung.PreisanfrageBestätigungsFrist = IntBoolToInt(tbPreisanfragefrist.Value, cbPreisanfragefrist.Checked);
					einrichtung.Einlagerungsfrist = IntBoolToInt(tbEinlagerungsfrist.Value, cbEinlagerungsfrist.Checked);
					einrichtung.Auftragsbestätigungsfrist = IntBoolToInt(tbAuftragsbestätigungsfrist.Value, cbAuftragsbestätigungsfrist.Checked);
					einrichtung.Angebotsfrist = IntBoolToInt(tbAngebotsfrist.Value, cbAngebotsfrist.Checked);
					einrichtung.Angebotswiedervorlagefrist = IntBoolToInt(tbAngebotswiedervorlagefrist.Value, cbAngebotswiedervorlagefrist.Checked);
					einrichtung.Preisanfragewiedervorlagefrist = IntBoolToInt(tbPreisanfrageWiederforlageFrist.Value, cbPreisanfrageWiedervorlagefrist.Checked);
					einrichtung.Lieferfrist = IntBoolToInt(tbLieferfrist.Value, cbLieferfrist.Checked);
					einrichtung.EKLieferfrist = IntBoolToInt(tbEKLieferfrist.Value, cbEKLieferfrist.Checked);
					einrichtung.Liefervorlaufzeit = IntBoolToInt(tbLiefervorlaufzeit.Value, cbLiefervorlaufzeit.Checked);
					// Only the sales-side buffer box is saved. The purchase one is kept equal to
					// it by the mirroring TextChanged and CheckedChanged handlers.
					einrichtung.Lieferpufferzeit = IntBoolToInt(tbLieferzeitpuffer.Value, cbLieferzeitpuffer.Checked);

					einrichtung.EKZahlungsbedingung = ucEKZahlungsbedingung.Zahlungsbedingung;
					einrichtung.VKZahlungsbedingung = ucVKZahlungsbedingung.Zahlungsbedingung;
					einrichtung.EKZahlungsart = (FiBuModul.Base.ZahlungsArt) cobEKZahlungsart.SelectedItem;
					einrichtung.VKZahlungsart = (FiBuModul.Base.ZahlungsArt) cobVKZahlungsart.SelectedItem;
					einrichtung.RüstscheinErzeugen = cbRüstscheinErzeugen.Checked;
					einrichtung.EinlagerungErzeugen = cbEinlagerungErzeugen.Checked;
					einrichtung.DefaultKSTEK = ucKSTEK.Kostenstelle;
					einrichtung.DefaultKSTVK = ucKSTVK.Kostenstelle;
					einrichtung.DefaultKTREK = ucKTREK.Kostenstelle;
					einrichtung.DefaultKTRVK = ucKTRVK.Kostenstelle;
					einrichtung.DefaultStücklistenImportOptionen = cobStücklistenImportType.Flags;
					einrichtung.DefaultStücklistenImportObjekte= cbStuecklistenObjekte.Checked ? 1 : 0;

					// Day 1 is fixed so only month and year are compared. For example, 11 of one
					// year to 2 of the next is valid, but the reverse throws. A month outside
					// 1..12 is reported as an input error before the DateTime constructor runs.
					if (tbMonatVon.Value < 1 || tbMonatVon.Value > 12 || tbMonatBis.Value < 1 || tbMonatBis.Value > 12) {
						throw new ApplicationException(Sprachtools.Translate("Der Monat muss zwischen 1 und 12 liegen"));
					}
					DateTime von = new DateTime(tbJahrVon.Value, tbMonatVon.Value, 1);
					DateTime bis = new DateTime(tbJahrBis.Value, tbMonatBis.Value, 1);

					if (von > bis) {
						throw new ApplicationException(Sprachtools.Translate("Die Anfangsperiode darf nicht kleiner als die Endperiode sein"));
					}

					// The billing period is its own object with its own Save. It is created on
					// first use and saved before the setup record, so the record can refer to it.
					if (einrichtung.AktBerechnungPeriode == null) {
						einrichtung.AktBerechnungPeriode = new WaWi.Geschäftspartner.ProvisionsgruppenModul.ProvisionBerechnungPeriode(user);
					}

					einrichtung.AktBerechnungPeriode.MonatAnfang = tbMonatVon.Value;
					einrichtung.AktBerechnungPeriode.JahrAnfang = tbJahrVon.Value;
					einrichtung.AktBerechnungPeriode.MonatEnde = tbMonatBis.Value;
					einrichtung.AktBerechnungPeriode.JahrEnde = tbJahrBis.Value;
					// The display name takes the form start month/start year - end month/end year,
					// built from the raw field values without zero padding.
					einrichtung.AktBerechnungPeriode.Name = tbMonatVon.Value + "/" + tbJahrVon.Value + " - " + tbMonatBis.Value + "/" + tbJahrBis.Value;
					einrichtung.AktBerechnungPeriode.Save();

					// A picker without a choice keeps the previous evaluation period instead of
					// clearing it.
					if (ucAuswertungsPeriodePicker.Auswertungsperiode != null) {
						einrichtung.AktAuswertungsPeriode = ucAuswertungsPeriodePicker.Auswertungsperiode;
					}
					// Closing an evaluation period is only offered while one is set and still
					// open.
					buAbschliessen.Enabled = einrichtung.AktAuswertungsPeriode != null && !einrichtung.AktAuswertungsPeriode.Abgeschlossen;
					einrichtung.Abrechnungsablauf = (ProvisionsgruppenModul.Abrechnungsablauf) cobAbrechnungsablauf.SelectedItem;
					einrichtung.Abrechnungsquelle = (ProvisionsgruppenModul.Abrechnungsquelle) cobAbrechnungsQuelle.SelectedItem;
					einrichtung.BezahlteBelegeImportieren = cbBezahlteBelege.Checked;
					einrichtung.BelegeArchivierenAb = IntBoolToInt(tbBelegeArchivierenAb.Value, cbBelegeArchivierenAb.Checked);
					einrichtung.AngebotePreisanfragenArchivierenAb = IntBoolToInt(tbAngebotePreisanfragenArchivierenAb.Value, cbAngebotePreisanfragenArchivierenAb.Checked);
					einrichtung.PositionsnummernSchrittweite = (int) tbPositionsnummernSchrittweite.Value;
					einrichtung.KeinePreiseSpeichernEK = cbKeinePreiseSpeichernEK.Checked;
					einrichtung.KeinePreiseSpeichernVK = cbKeinePreiseSpeichernVK.Checked;

					einrichtung.RohstoffAufschlägeAusweisen = (RohstoffAufschlägeAusweisen) cobRohstoffaufschlägeAusweisen.SelectedItem;
					einrichtung.NurAbgeschlosseneBelegeÜberführbar = cbNurAbgeschlosseneBelegeÜberführbar.Checked;

					// This needs a selected weight unit, because the selected text is looked up by
					// match code to get the unit ID.
					einrichtung.GewichtseinheitID = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByMatchCode(cobGewichtseinheiten.SelectedItem.ToString()).ID;
					// When checked, the default place of the repair store is stored afresh on
					// every save. When unchecked, the reference is cleared.
					einrichtung.ReparaturLager = zcbReparaturLager.Checked ? LagerModul.LagerManager.GetReparaturLagerDefaultPlatz() : null;

					// Converts the chosen text back to the index code used in MaskenLaden. Text
					// matching none of the three items leaves the stored value unchanged.
					if (cobSoforteintrag.Text == "immer") {
						einrichtung.BelegeInKonatkteArchivieren = 0;
					} else if (cobSoforteintrag.Text == "nach Rückfrage") {
						einrichtung.BelegeInKonatkteArchivieren = 1;
					} else if (cobSoforteintrag.Text == "nie") {
						einrichtung.BelegeInKonatkteArchivieren = 2;
					}

					einrichtung.Save();
					// User-specific defaults are saved after the shared record, in their own Save
					// call.
					Benutzerverwaltung.Konfiguration k = user.Konfig;
					k.ImmerletztenBelegTypVK = raImmerLetzterBelegTypVK.Checked;
					k.NeuBelegTypVK = (BelegTypenEnum) cobBelegTypVK.SelectedItem;
					k.ImmerletztenBelegTypEK = raImmerLetzterBelegTypEK.Checked;
					k.NeuBelegTypEK = (BelegTypenEnum) cobBelegTypEK.SelectedItem;
					k.ImmerletztenPositionsTyp = raImmerLetzterPositionstyp.Checked;
					k.NeuPositionsTyp = (NeuPositionsTyp) cobPositionstyp.SelectedItem;
					k.Save();

					UpdateButtons();					
					return ( true );

				} catch (ApplicationException ex) {
					WindowsControlLibrary.Misc.ZephirEvents.Notification( ex, Sprachtools.Translate( "Eingabefehler" ) );
					return ( false );
				}
			}

			return ( false );
		}

		/// <summary>
		/// Extends the base edit-mode switch for the close-period button. The button is usable only
		/// in edit mode with an evaluation period that is not yet closed.
		/// </summary>
		protected override void Editiermodus(bool editable) {
			base.Editiermodus(editable);
			if (editable) {
				bool periodeVorhanden = einrichtung != null && einrichtung.AktAuswertungsPeriode != null;
				buAbschliessen.Enabled = periodeVorhanden && !einrichtung.AktAuswertungsPeriode.Abgeschlossen && editiermodus;
			} else {
				buAbschliessen.Enabled = false;
			}
		}

		/// <summary>
		/// Starts editing. When the record reports through QueryEditmode that it switched to edit
		/// mode, the masks are reloaded so the user edits current data.
		/// </summary>
		protected override void Bearbeiten() {
			if (einrichtung.Editiermodus) {
				return;
			}

			try {
				if (einrichtung.QueryEditmode()) {
					this.MaskenLaden();
				}
				this.Editiermodus(true);

				// Each checkbox handler is run once so every day and month text box gets its
				// Protected state from its checkbox under the new edit mode. The change events
				// alone only fire on actual changes.
				cbAngebotePreisanfragenArchivierenAb_CheckedChanged(this, EventArgs.Empty);
				cbAuftragsbestätigungsfrist_CheckedChanged(this, EventArgs.Empty);
				cbAngebotsfrist_CheckedChanged(this, EventArgs.Empty);
				cbLieferfrist_CheckedChanged(this, EventArgs.Empty);
				cbLieferbestätigungsfrist_CheckedChanged(this, EventArgs.Empty);
				cbBestellbestätigungsfrist_CheckedChanged(this, EventArgs.Empty);
                cbPreisanfragefrist_CheckedChanged(this,EventArgs.Empty);
				cbPreisanfrageWiedervorlagefrist_CheckedChanged(this, EventArgs.Empty);
				cbEinlagerungsfrist_CheckedChanged(this, EventArgs.Empty);
				cbAngebotswiedervorlagefrist_CheckedChanged(this, EventArgs.Empty);
				cbEKLieferfrist_CheckedChanged(this, EventArgs.Empty);
				cbLiefervorlaufzeit_CheckedChanged(this, EventArgs.Empty);
				cbLieferpufferzeit_CheckedChanged(this, EventArgs.Empty);
				// These two calls copy the sales buffer to purchase and then purchase back to
				// sales. The net effect is that both end up with the sales value.
				tbLieferpufferzeit_TextChanged(this, EventArgs.Empty);
				cbEKLieferpufferzeit_CheckedChanged(this, EventArgs.Empty);
				tbEKLieferpufferzeit_TextChanged(this, EventArgs.Empty);
				cbBelegeArchivierenAb_CheckedChanged(this, EventArgs.Empty);
				buArchiv.Enabled = (clbBelegTypen.CheckedItems.Count != 0);
			} catch (ApplicationException ex) {
				WindowsControlLibrary.Misc.ZephirEvents.Notification( ex );
			}
		}

		protected override void Löschen() {
		}

		protected override void Neu() {
		}

		protected override void Kopieren() {
		}

		/// <summary>
		/// Drops unsaved changes, leaves edit mode and reloads the record from storage.
		/// </summary>
		protected override void Verwerfen() {
			einrichtung.Reject();
			BearbeitenVerlassen(true);
			einrichtung.Reload();
		}

		/// <summary>
		/// Save and discard are only enabled while the record has unsaved changes, and edit is only
		/// enabled outside edit mode.
		/// </summary>
		protected override void UpdateButtons() {
			buSpeichern.Enabled = einrichtung.Modified;
			buVerwerfen.Enabled = einrichtung.Modified;
			buBearbeiten.Enabled = !einrichtung.Editiermodus;
		}

		/// <summary>
		/// Keeps the purchase buffer equal to the sales buffer, since only one value is stored. The
		/// handler below mirrors the other way.
		/// </summary>
		private void tbLieferpufferzeit_TextChanged(object sender, EventArgs e) {
			tbEKLieferzeitpuffer.Value = tbLieferzeitpuffer.Value;
		}

		private void tbEKLieferpufferzeit_TextChanged(object sender, EventArgs e) {
			tbLieferzeitpuffer.Value = tbEKLieferzeitpuffer.Value;
		}

		/// <summary>
		/// Wired to the delivery-reminder checkbox. Like the handlers that follow, it locks the
		/// text box unless the form is in edit mode and the box is checked.
		/// </summary>
		private void cbLieferbestätigungsfrist_CheckedChanged(object sender, EventArgs e) {
			this.tbLiefererinnerungVorFrist.Protected = !editiermodus || !cbLiefererinnerungVorFrist.Checked;
		}

		private void cbBestellbestätigungsfrist_CheckedChanged(object sender, EventArgs e) {
			this.tbBestellbestätigungsfrist.Protected = !editiermodus || !cbBestellbestätigungsfrist.Checked;
		}

		private void cbPreisanfragefrist_CheckedChanged(object sender, EventArgs e) {
			this.tbPreisanfragefrist.Protected = !editiermodus || !cbPreisanfragefrist.Checked;
		}

		private void cbPreisanfrageWiedervorlagefrist_CheckedChanged(object sender, EventArgs e) {
			tbPreisanfrageWiederforlageFrist.Protected = !editiermodus || !cbPreisanfrageWiedervorlagefrist.Checked;
		}

		private void cbEinlagerungsfrist_CheckedChanged(object sender, EventArgs e) {
			this.tbEinlagerungsfrist.Protected = !editiermodus || !cbEinlagerungsfrist.Checked;
		}

		private void cbAuftragsbestätigungsfrist_CheckedChanged(object sender, EventArgs e) {
			this.tbAuftragsbestätigungsfrist.Protected = !editiermodus || !cbAuftragsbestätigungsfrist.Checked;
		}

		private void cbAngebotsfrist_CheckedChanged(object sender, EventArgs e) {
			this.tbAngebotsfrist.Protected = !editiermodus || !cbAngebotsfrist.Checked;
		}

		private void cbLieferfrist_CheckedChanged(object sender, EventArgs e) {
			this.tbLieferfrist.Protected = !editiermodus || !cbLieferfrist.Checked;
		}

		/// <summary>
		/// Checking or unchecking the sales buffer also sets the purchase buffer's box and locks
		/// both text boxes. CheckBox only raises CheckedChanged on a real change, so the mirrored
		/// handler ends the round trip.
		/// </summary>
		private void cbLieferpufferzeit_CheckedChanged(object sender, EventArgs e) {
			this.tbLieferzeitpuffer.Protected = !editiermodus || !cbLieferzeitpuffer.Checked;
			this.tbEKLieferzeitpuffer.Protected = !editiermodus || !cbLieferzeitpuffer.Checked;
			cbEKLieferzeitpuffer.Checked = cbLieferzeitpuffer.Checked;
		}

		private void cbAngebotswiedervorlagefrist_CheckedChanged(object sender, EventArgs e) {
			this.tbAngebotswiedervorlagefrist.Protected = !editiermodus || !cbAngebotswiedervorlagefrist.Checked;
		}

		private void cbBelegeArchivierenAb_CheckedChanged(object sender, EventArgs e) {
			tbBelegeArchivierenAb.Protected = !editiermodus || !cbBelegeArchivierenAb.Checked;
		}

		private void cbAngebotePreisanfragenArchivierenAb_CheckedChanged(object sender, EventArgs e) {
			this.tbAngebotePreisanfragenArchivierenAb.Protected = !editiermodus || !cbAngebotePreisanfragenArchivierenAb.Checked;
		}

		private void cbEKLieferfrist_CheckedChanged(object sender, EventArgs e) {
			this.tbEKLieferfrist.Protected = !editiermodus || !cbEKLieferfrist.Checked;
		}

		private void cbEKLieferpufferzeit_CheckedChanged(object sender, EventArgs e) {
			this.tbEKLieferzeitpuffer.Protected = !editiermodus || !cbEKLieferzeitpuffer.Checked;
			this.tbLieferzeitpuffer.Protected = !editiermodus || !cbEKLieferzeitpuffer.Checked;
			cbLieferzeitpuffer.Checked = cbEKLieferzeitpuffer.Checked;
		}

		private void cbLiefervorlaufzeit_CheckedChanged(object sender, EventArgs e) {
			this.tbLiefervorlaufzeit.Protected = !editiermodus || !cbLiefervorlaufzeit.Checked;
		}

		/// <summary>
		/// Fills the archive list with purchase types first, then sales types, each sorted
		/// alphabetically. The items are BelegTypenEnum objects, and buArchiv_Click casts them
		/// back.
		/// </summary>
		private void InitListBoxBelegTyp() {
			clbBelegTypen.Items.Clear();
			BelegTypenEnum[] EKBelegeSort = BelegTypenEnum.GetEKBelege();
			EKBelegeSort = BelegTypenEnum.QuickSortArrayAlphabetisch(EKBelegeSort);

			foreach (BelegTypenEnum belegTypEK in EKBelegeSort) {
				clbBelegTypen.Items.Add((object) belegTypEK);
			}
			BelegTypenEnum[] VKBelegeSort = BelegTypenEnum.GetVKBelege();
			VKBelegeSort = BelegTypenEnum.QuickSortArrayAlphabetisch(VKBelegeSort);

			foreach (BelegTypenEnum belegTypVK in VKBelegeSort) {
				clbBelegTypen.Items.Add((object) belegTypVK);
			}
		}

		/// <summary>
		/// Archives, or with "Archiv aufheben" restores, documents of the checked types between the
		/// two dates, then shows the count returned. The local list shadows the belegTypen field.
		/// </summary>
		private void buArchiv_Click(object sender, EventArgs e) {
			if (einrichtung != null) {
				ArrayList belegTypen = new ArrayList();
				foreach (object o in clbBelegTypen.CheckedItems) {
					BelegTypenEnum belegTypEnum = (BelegTypenEnum) o;
					belegTypen.Add(belegTypEnum.BelegTyp);
				}

				int archiviert = einrichtung.ArchiviereBeleg(belegTypen, rbArchivTrue.Checked, dateAbschlussVon.ZephirValue, dateAbschlussBis.ZephirValue);

				if (rbArchivTrue.Checked) {
					MessageBox.Show(Sprachtools.Translate("{0} Belege Archiviert.", archiviert));
				} else {
					MessageBox.Show(Sprachtools.Translate("{0} Belege aus dem Archiv geholt.", archiviert));
				}
			}
		}

		private void clbBelegTypen_SelectedIndexChanged(object sender, EventArgs e) {
			this.buArchiv.Enabled = (clbBelegTypen.CheckedItems.Count != 0);
		}

		/// <summary>
		/// Sets or clears every entry in one go and enables the archive button to match, since
		/// SetItemChecked does not go through clbBelegTypen_SelectedIndexChanged.
		/// </summary>
		private void cballeMarkieren_CheckedChanged(object sender, EventArgs e) {
			if (cballeMarkieren.Checked) {
				for (int i = 0; i < this.clbBelegTypen.Items.Count; i++) {
					this.clbBelegTypen.SetItemChecked(i, true);
				}
				this.buArchiv.Enabled = true;
			} else {
				for (int i = 0; i < this.clbBelegTypen.Items.Count; i++) {
					this.clbBelegTypen.SetItemChecked(i, false);
				}
				this.buArchiv.Enabled = false;
			}
		}

		/// <summary>
		/// Closes the evaluation period picked in the picker. The record must be saved first so the
		/// closing works on stored settings.
		/// </summary>
		private void buAbschliessen_Click(object sender, EventArgs e) {
			if (einrichtung == null || einrichtung.AktAuswertungsPeriode == null) {
				return;
			}

			if (einrichtung.Modified) {
				MessageBox.Show(Sprachtools.Translate("Bitte speichern Sie die WaWi-Einrichtung vor dem Abschließen der Auswertungsperiode ab damit eventuelle Änderungen berücksichtigt werden können."), Sprachtools.Translate("Achtung"));
				return;
			}

			DialogResult res = MessageBox.Show(Sprachtools.Translate("Möchten Sie diese Auswertungsperiode wirklich abschließen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo);

			if (res == DialogResult.Yes) {
				try {
					WaWiVerbuchen.WaWiVerbuchung wawiv = new WaWiVerbuchen.WaWiVerbuchung(user, ucAuswertungsPeriodePicker.Auswertungsperiode);

					// Every invoice and order of the period must be posted before closing. The
					// user may post them now. If posting still leaves some open, or the user
					// declines, an ApplicationException stops the close and is shown by the catch
					// below.
					if (!wawiv.AlleVerbucht(null)) {
						DialogResult res2 = MessageBox.Show(Sprachtools.Translate("Die Auswertungsperiode kann nicht abgeschlossen werden da noch nicht alle Rechnungen und Aufträge abgeschlossen wurden.\nSoll dies jetzt erledigt werden?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo);

						if (res2 == DialogResult.Yes) {
							wawiv.AlleVerbuchen(null);

							if (!wawiv.AlleVerbucht(null)) {
								throw new ApplicationException(Sprachtools.Translate("Beim Abgeschließen der Belege ist ein Fehler aufgetreten. Die Auswertungsperiode kann nicht abgeschlossen werden."));
							}
						} else {
							throw new ApplicationException(Sprachtools.Translate("Die Auswertungsperiode kann erst abgeschlossen werden wenn alle Belege abgeschlossen sind."));
						}
					}

					// Abschliessen returns the period that becomes current, and the masks are
					// reloaded so the picker shows it.
					einrichtung.AktAuswertungsPeriode = wawiv.Periode.Abschliessen();
					buAbschliessen.Enabled = false;
					MaskenLaden();
				} catch (Exception ex) {
					WindowsControlLibrary.Misc.ZephirEvents.Notification( ex, Sprachtools.Translate( "Fehler" ) );
				}
			}
		}

		/// <summary>
		/// Warns when an already closed period is chosen. The Visible test keeps the warning from
		/// appearing while the picker is filled before the form is shown.
		/// </summary>
		private void ucAuswertungsPeriodePicker_AuswahlGeändert(object sender, EventArgs e) {
			if (ucAuswertungsPeriodePicker.Auswertungsperiode != null && Visible && ucAuswertungsPeriodePicker.Auswertungsperiode.Abgeschlossen) {
				WindowsControlLibrary.Misc.ZephirEvents.Notification( Sprachtools.Translate( "Die gewählte Periode wurde schon abgeschlossen." ), Sprachtools.Translate( "Achtung" ) );
			}
		}

		/// <summary>
		/// Switches the print tab to another document type. The previous type's control values are
		/// stored first, then the new type's parameters are loaded. isLoading keeps change handlers
		/// quiet while the controls are filled.
		/// </summary>
		private void lbBelege_SelectedIndexChanged(object sender, EventArgs e) {
			isLoading = true;
			BelegansichtenSpeichern();

			if (lbBelege.SelectedIndex == -1) {
				isLoading = false;
				return;
			}

			BelegTyp selezierter = belegTypen[lbBelege.SelectedIndex];
			BelegtypDruckparameter d = this.einrichtung.GetBelegtypDruckparameter(selezierter);

			ArtikelDruckAnsicht dAnsichtNeu = d.ArtikelDruckAnsicht;
			ArtikelDruckAnsicht dAnsichtAlt = d.ArtikelDruckAnsichtVorbeleg;

			tbBelegbez.Text = d.Belegdruckbezeichnung;
			ucDruckEinstellungen.SetDruckeinstellungen(selezierter, dAnsichtNeu, dAnsichtAlt);
			ucBelegkopfDruckparameter.FillBelegKopfDruckAnsicht(selezierter);
			ucBelegkopfDruckparameter.Flags = (int) d.BelegDruckeinstellungen;
			ucBelegfußtext.Rtf = d.BelegfussRtf;
			// letzterBelegTyp is updated only after loading, so the next BelegansichtenSpeichern
			// writes the controls back under this type.
			letzterBelegTyp = selezierter;
			isLoading = false;
		}

		/// <summary>
		/// Copies the print controls into the record under letzterBelegTyp. While that is still
		/// BelegTyp.None nothing is written, which covers the first selection before any type was
		/// shown.
		/// </summary>
		private void BelegansichtenSpeichern() {
			if (letzterBelegTyp == BelegTyp.None) {
				return;
			}
			ArtikelDruckAnsicht ansichtNeu = ArtikelDruckAnsicht.Keine;
			ArtikelDruckAnsicht ansichtAlt = ArtikelDruckAnsicht.Keine;

			ucDruckEinstellungen.GetDruckeinstellungen(out ansichtNeu, out ansichtAlt);
			var vorigeEinstellungen = new BelegtypDruckparameter { ArtikelDruckAnsicht = ansichtNeu, ArtikelDruckAnsichtVorbeleg = ansichtAlt, BelegDruckeinstellungen = (BelegDruckeinstellungen)ucBelegkopfDruckparameter.Flags, BelegfussRtf = ucBelegfußtext.Rtf, Belegdruckbezeichnung = tbBelegbez.Text };
			this.einrichtung.SetBelegtypDruckparameter(letzterBelegTyp, vorigeEinstellungen);
		}

		/// <summary>
		/// Re-entry guard shared by both price checkboxes. Reverting a checkbox after a cancel
		/// raises CheckedChanged again, and this flag makes that second call return at once.
		/// </summary>
		private bool keinePreiseSpeichernChanging = false;
		private BelegTyp letzterBelegTyp;

		/// <summary>
		/// Changing the sales price option asks for confirmation and then applies it to all
		/// customers at once through PreiseSpeichernVkFlagÜbernehmen, without waiting for
		/// Speichern. On cancel the checkbox is flipped back.
		/// </summary>
		private void cbKeinePreiseSpeichernVK_CheckedChanged(object sender, EventArgs e) {
			if (keinePreiseSpeichernChanging || isLoading || !editiermodus) {
				return;
			}
			keinePreiseSpeichernChanging = true;
			if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese Einstellung in alle Kunden übernehmen wollen?"), Sprachtools.Translate("Übernehmen"), MessageBoxButtons.OKCancel) == DialogResult.OK) {
				einrichtung.KeinePreiseSpeichernVK = cbKeinePreiseSpeichernVK.Checked;
				einrichtung.PreiseSpeichernVkFlagÜbernehmen();
			} else {
				cbKeinePreiseSpeichernVK.Checked = !cbKeinePreiseSpeichernVK.Checked;
			}
			keinePreiseSpeichernChanging = false;
		}

		/// <summary>
		/// Same as the sales handler, for suppliers. OK applies the flag to every supplier straight
		/// away, and cancel restores the checkbox.
		/// </summary>
		private void cbKeinePreiseSpeichernEK_CheckedChanged(object sender, EventArgs e) {
			if (keinePreiseSpeichernChanging || isLoading || !editiermodus) {
				return;
			}
			keinePreiseSpeichernChanging = true;
			if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese Einstellung in alle Lieferanten übernehmen wollen?"), Sprachtools.Translate("Übernehmen"), MessageBoxButtons.OKCancel) == DialogResult.OK) {
				einrichtung.KeinePreiseSpeichernEK = cbKeinePreiseSpeichernEK.Checked;
				einrichtung.PreiseSpeichernEkFlagÜbernehmen();
			} else {
				cbKeinePreiseSpeichernEK.Checked = !cbKeinePreiseSpeichernEK.Checked;
			}
			keinePreiseSpeichernChanging = false;
		}

		/// <summary>
		/// Writes the reservation option into the record immediately and marks it changed, but only
		/// when the value really differs. Load and read-only mode are skipped.
		/// </summary>
		private void cbProduktReservieren_CheckedChanged(object sender, EventArgs e) {
			if (isLoading || !editiermodus) {
				return;
			}
			if (einrichtung.ProduktReservieren != cbProduktReservieren.Checked) {
				einrichtung.ProduktReservieren = cbProduktReservieren.Checked;
				DatensatzWurdeVerändert();
				UpdateButtons();
			}
		}

		/// <summary>
		/// Holds the rule that stock planning after document closing needs "only closed documents
		/// may be transferred". Turning this option on also turns that one on, with a notice.
		/// </summary>
		private void cbLagerplanungErstNachBelegabschluss_CheckedChanged(object sender, EventArgs e) {
			if (isLoading) {
				return;
			}
			if (!cbNurAbgeschlosseneBelegeÜberführbar.Checked && cbLagerplanungErstNachBelegabschluss.Checked) {
				MessageBox.Show(this, Sprachtools.Translate("Diese Option ist an die Option:\r'{0}'\rgekoppelt. Diese wird nun automatisch aktiviert.", cbNurAbgeschlosseneBelegeÜberführbar.Text), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				cbNurAbgeschlosseneBelegeÜberführbar.Checked = true;
			}
		}

		/// <summary>
		/// The other half of the coupling: turning off the transfer restriction while stock
		/// planning after closing is on also turns stock planning off, with a notice.
		/// </summary>
		private void cbNurAbgeschlosseneBelegeÜberführbar_CheckedChanged(object sender, EventArgs e) {
			if (isLoading) {
				return;
			}
			if (!cbNurAbgeschlosseneBelegeÜberführbar.Checked && cbLagerplanungErstNachBelegabschluss.Checked) {
				MessageBox.Show(this, Sprachtools.Translate("Diese Option ist an die Option:\r '{0}'\rgekoppelt. Diese wird nun automatisch deaktiviert.", cbLagerplanungErstNachBelegabschluss.Text), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				cbLagerplanungErstNachBelegabschluss.Checked = false;
			}
		}
	}
}
