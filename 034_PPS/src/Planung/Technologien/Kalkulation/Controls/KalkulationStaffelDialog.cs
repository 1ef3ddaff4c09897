/*
 * Dialog for editing the quantity tiers and cost settings of one calculation: cost types to
 * include, surcharge factors, the scrap rule, the pricing scheme and the tier list. The full
 * constructor fills the scheme combo box, checks its technology and calculation, loads the grid
 * from the calculation's tier collection and takes factors and flags from the PPS setup. Menu
 * items, the F7/F4/Delete keys and grid events open MengenStaffelZuoDlg or remove tiers, then
 * rebuild the grid from the collection. Closing with OK writes the controls back to the
 * calculation and saves it, and fills the technology calculation settings, which are stored with
 * the technology only when their save box is ticked.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PPS.Einrichtung;
using CallaTia;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
	public partial class KalkulationStaffelDialog : ZephirDialog
	{
		#region Constants
		#endregion

		#region Members
		/// <summary>
		/// Copy of the "save settings per technology" box, taken only when the dialog is closed
		/// with OK and exposed through KalkEinstellungenSpeichern.
		/// </summary>
		private bool mKalkEinstellungenSpeichern;
		/// <summary>
		/// Used to create the technology settings lazily, so it should be set before
		/// TechnologieKalkEinstellungen or a tier dialog first reads them.
		/// </summary>
		private int mTechnologieID;

		/// <summary>
		/// Faktor cell value captured in CellBeginEdit; CellEndEdit compares against it and
		/// restores it when the new text is not a number.
		/// </summary>
		private decimal oldFaktor;

		/// <summary>
		/// Cell styles created in PrepareCellStyles and recoloured in Init: the first is for
		/// alternating rows, the second for the Faktor column, the third for the quantity and unit
		/// columns.
		/// </summary>
		private DataGridViewCellStyle cellStyle1;
		private DataGridViewCellStyle cellStyle2;
		private DataGridViewCellStyle cellStyle3;
		/// <summary>
		/// Caches for the setup objects, filled on first use by the properties below.
		/// </summary>
		private ZephirEinrichtung zephirEinrichtung;
		private PPSEinrichtung ppsEinrichtung;
		/// <summary>
		/// The calculation whose KalkulationCollection is the tier list shown in the grid; the
		/// constructor refuses null.
		/// </summary>
		private PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation;
		private Technologie technologie;
		#endregion

		#region Properties
		/// <summary>
		/// Loads the general setup once on first access; its MengenAngabenNKS_PPS gives the decimal
		/// places used for every quantity and factor shown in the grid.
		/// </summary>
		private ZephirEinrichtung ZephirEinrichtung
		{
			get { return zephirEinrichtung ?? (zephirEinrichtung = ZephirEinrichtung.GetEinrichtung()); }
		}

		/// <summary>
		/// Loads the PPS setup once on first access; it supplies default factors, cost flags, the
		/// default scheme and the scrap rule.
		/// </summary>
		private PPSEinrichtung PPSEinrichtung
		{
			get { return ppsEinrichtung ?? (ppsEinrichtung = PPSEinrichtung.GetEinrichtung()); }
		}

		public bool MaschinenKosten
		{
			get { return cbMaschinen.Checked; }
			set { cbMaschinen.Checked = value; }
		}
		public bool LohnKosten
		{
			get { return cbLohnkosten.Checked; }
			set { cbLohnkosten.Checked = value; }
		}
		public bool FremdleistungsKosten
		{
			get { return cbFremdleistung.Checked; }
			set { cbFremdleistung.Checked = value; }
		}
		public bool MaterialKosten
		{
			get { return cbMaterial.Checked; }
			set { cbMaterial.Checked = value; }
		}
		/// <summary>
		/// Maps the combo box position back to the scheme; with no selection (index -1) this yields
		/// Unbekannt.
		/// </summary>
		public PPSEinrichtungKalkSchema KalkulationsSchema
		{
			get { return IndexInKalkulationsSchema(cobKalkulationsSchema.SelectedIndex); }
		}

		/// <summary>
		/// Values of the two "list prices singly" options when the dialog opened; OnClosing writes
		/// a box's value back only if it differs from these.
		/// </summary>
		private bool bStaffelMat;
		private bool bStaffelFL;
		private KalkulationsEinstellungen mTechnologieKalkEinstellungen;

		/// <summary>
		/// Maps the ID of a tier created in the calculation to the technology-specific tier it came
		/// from; edit, delete and the save on close look tiers up here.
		/// </summary>
		private SortedList<int, KalkMengenStaffel> spezifischeMengenstaffeln;
		public KalkulationsEinstellungen TechnologieKalkEinstellungen
		{
			// Created on first read with the current TechnologieID when no settings were assigned.
			get { return mTechnologieKalkEinstellungen ?? (mTechnologieKalkEinstellungen = new KalkulationsEinstellungen(mTechnologieID)); }
			set { mTechnologieKalkEinstellungen = value; }
		}

		public int TechnologieID
		{
			get { return mTechnologieID; }
			set { mTechnologieID = value; }
		}

		public bool KalkEinstellungenSpeichern
		{
			get { return mKalkEinstellungenSpeichern; }
		}

		private SortedList<int, KalkMengenStaffel> SpezifischeMengenstaffeln
		{
			// Created empty on first use, so callers never get null.
			get { return spezifischeMengenstaffeln ?? (spezifischeMengenstaffeln = new SortedList<int, KalkMengenStaffel>()); }
		}

		public bool MitTechnologiePreisenKalkulieren
		{
			get { return cbTechnologiePreise.Checked; }
			set { cbTechnologiePreise.Checked = value; }
		}

		/// <summary>
		/// Keeps the two radio buttons opposite; the setter touches them only when the value really
		/// changes.
		/// </summary>
		public bool AusschussNachProduktionsmenge
		{
			get { return rbAusBezProdmenge.Checked; }
			set
			{
				if (value != rbAusBezProdmenge.Checked)
				{
					rbAusBezGutmenge.Checked = !value;
					rbAusBezProdmenge.Checked = value;
				}
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Parameterless form, used without a calculation; only the designer layout and cell styles
		/// are set up.
		/// </summary>
		public KalkulationStaffelDialog()
		{
			InitializeComponent();
			PrepareCellStyles();
		}

		public KalkulationStaffelDialog(Technologie technologie, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation, WertEinheit sollmenge)
		{
			InitializeComponent();
			PrepareCellStyles();
			// Items are inserted in the order 0 to 7 that KalkulationsSchemaInIndex returns, so
			// each Insert lands at the end and the combo positions match the mapping methods.
			cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.EKP), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.EKP));
			cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.EKPManuell), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.EKPManuell));
			cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.EKPDurchschnitt), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.EKPDurchschnitt));
			cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.BilligsterAnbieter), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.BilligsterAnbieter));
			cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.FesterAnbieter), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.FesterAnbieter));
			cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.Hauptlieferant), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.Hauptlieferant));
			cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.Lagerdurchschnitt), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.Lagerdurchschnitt));
			cobKalkulationsSchema.Items.Insert(KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema.MinimaleLieferzeit), PPSEinrichtung.KalkulationsSchemaBezeichnung(PPSEinrichtungKalkSchema.MinimaleLieferzeit));
			// The handler is attached before the initial selection so that the enabled state of
			// cbStaffelMat already matches the default scheme.
			cobKalkulationsSchema.SelectedIndexChanged += cobKalkulationsSchema_SelectedIndexChanged;
			cobKalkulationsSchema.SelectedIndex = KalkulationsSchemaInIndex(PPSEinrichtung.GetPPSKalkulationsSchema());
			// The two null checks throw ApplicationException with a translated message; the combo
			// box is filled before they run.
			if (technologie != null)
				this.technologie = technologie;
			else
				throw new ApplicationException(Sprachtools.Translate("Technologieobjekt ist nicht initialisiert!"));

			if (kalkulation != null)
				this.kalkulation = kalkulation;
			else
				throw new ApplicationException(Sprachtools.Translate("Kalkulationsobjekt ist nicht initialisiert!"));

			if (sollmenge != null) this.sollmenge = sollmenge;

			// Init must run before datagridviewladen, because it sets the read-only columns and
			// registers the sort comparer that SortBy relies on.
			Init();
			datagridviewladen();
			ZuschlagsFaktorenLaden();
			ucKalkSchema.Focus();
			ucKalkSchema.Select();

			// Takes the scrap rule from the calculation, and falls back to the PPS setup only when
			// the expression yields null.
			rbAusBezGutmenge.Checked = !(kalkulation?.AusschussNachProduktionsmenge ?? PPSEinrichtung.AusschussNachProduktionsmenge);
			rbAusBezProdmenge.Checked = kalkulation?.AusschussNachProduktionsmenge ?? PPSEinrichtung.AusschussNachProduktionsmenge;

			// Staffel-Checkboxen prüfen, ob sie deaktiviert werden müssen (bStaffelMat/cbStaffelMat und bStaffelFL/cbStaffelFL)
			bStaffelMat = LieferantenAuswahlDialog.PreiseEinzelnChecked;
			// Fremdleistung tiers can be listed singly only with a PLANUNG_TECHNOLOGIEN licence;
			// without one the box is cleared and disabled.
			bStaffelFL  = FremdleisterAuswahlDialog.PreiseEinzelnChecked;
			cbStaffelFL.Checked = bStaffelFL && Lizenzen.GetLicenseCount(LizenzTyp.PLANUNG_TECHNOLOGIEN) > 0;
			cbStaffelFL.Enabled = Lizenzen.GetLicenseCount(LizenzTyp.PLANUNG_TECHNOLOGIEN) > 0;
			cbStaffelMat.Checked = bStaffelMat;
			cbTechnologiePreise.Checked = PPSEinrichtung.PreiseAusPPS;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Copies the assigned technology settings into every control and then adds their tiers to
		/// the calculation; when no settings were assigned it only clears the save box, because it
		/// reads the field and not the lazy property.
		/// </summary>
		public void LadeParameterVonTechnologieKalkEinstellungen()
		{
			cbKalkEinstellungenSpeichern.Checked = false;
			if (mTechnologieKalkEinstellungen != null)
			{
				cobKalkulationsSchema.SelectedIndex = KalkulationsSchemaInIndex(mTechnologieKalkEinstellungen.KalkulationsSchema);
				ucKalkSchema.KalkulationSchema = mTechnologieKalkEinstellungen.KalkMengenStaffel;
				cbKalkEinstellungenSpeichern.Checked = mTechnologieKalkEinstellungen.bSpeichern;
				tbZuschlagMaschine.Value = mTechnologieKalkEinstellungen.MaschineZuschlag;
				tbZuschlagMaterial.Value = mTechnologieKalkEinstellungen.MaterialZuschlag;
				tbZuschlagLohn.Value = mTechnologieKalkEinstellungen.LohnZuschlag;
				tbZuschlagFL.Value = mTechnologieKalkEinstellungen.FremdleistungZuschlag;
				cbMaschinen.Checked = mTechnologieKalkEinstellungen.MaschineFlag;
				cbMaterial.Checked = mTechnologieKalkEinstellungen.MaterialFlag;
				cbLohnkosten.Checked = mTechnologieKalkEinstellungen.LohnFlag;
				cbFremdleistung.Checked = mTechnologieKalkEinstellungen.FremdleistungFlag;
				cbTechnologiePreise.Checked = mTechnologieKalkEinstellungen.bMitTechnologiePreisenKalkulieren;
				rbAusBezGutmenge.Checked = !mTechnologieKalkEinstellungen.AusschussNachProduktionsmenge;
				rbAusBezProdmenge.Checked = mTechnologieKalkEinstellungen.AusschussNachProduktionsmenge;
				LadeTechnologieKalkEinstellungenMengenstaffeln();
			}
		}

		/// <summary>
		/// Resettet die Zuschlagsfaktoren analog der derzeitigen Mandanteneinrichtung.
		/// </summary>
		private void ResetZuschlagsfaktoren()
		{
			// Reads the setup anew instead of using the cached property, so the reset reflects the
			// current client setup.
			PPSEinrichtung einrichtung = PPSEinrichtung.GetEinrichtung();
			tbZuschlagFL.Value = einrichtung.FremdleistungZuschlag;
			tbZuschlagLohn.Value = einrichtung.LohnZuschlag;
			tbZuschlagMaschine.Value = einrichtung.MaschineZuschlag;
			tbZuschlagMaterial.Value = einrichtung.MaterialZuschlag;
		}

		/// <summary>
		/// Gibt true zurück, wenn mindestens einer der Zuschlagsfaktoren von dem in der Mandanteneinrichtung abweicht -> soll nur in diesem Fall zurückgesetzt werden können.
		/// </summary>
		/// <returns></returns>
		private bool CheckZurücksetzbar()
		{
			// Returns false when any of the four boxes does not parse as a decimal; otherwise true
			// if at least one differs, e.g. Maschine 12 against a setup value of 10 enables the
			// reset button.
			PPSEinrichtung einrichtung = PPSEinrichtung.GetEinrichtung();
			return decimal.TryParse(tbZuschlagMaschine.Text, out decimal maschZuschlag) &&
			       decimal.TryParse(tbZuschlagLohn.Text, out decimal lohnZuschlag) &&
			       decimal.TryParse(tbZuschlagFL.Text, out decimal fremdleistungZuschlag) &&
			       decimal.TryParse(tbZuschlagMaterial.Text, out decimal materialZuschlag) &&
			       (maschZuschlag != einrichtung.MaschineZuschlag ||
			        lohnZuschlag != einrichtung.LohnZuschlag ||
			        fremdleistungZuschlag != einrichtung.FremdleistungZuschlag ||
			        materialZuschlag != einrichtung.MaterialZuschlag);
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Limits each surcharge to the range -999 to 999 with four decimals, makes the quantity
		/// and unit columns read-only so only Faktor can be edited, and sets the button state from
		/// the current box values; the TextChanged handlers keep it current afterwards.
		/// </summary>
		private void Init()
		{
			tbZuschlagMaterial.MinValue = -999.0M;
			tbZuschlagMaschine.MinValue = -999.0M;
			tbZuschlagLohn.MinValue = -999.0M;
			tbZuschlagFL.MinValue = -999.0M;
			tbZuschlagMaterial.MaxValue = 999.0M;
			tbZuschlagMaschine.MaxValue = 999.0M;
			tbZuschlagLohn.MaxValue = 999.0M;
			tbZuschlagFL.MaxValue = 999.0M;
			tbZuschlagMaterial.Format = "n4";
			tbZuschlagMaschine.Format = "n4";
			tbZuschlagLohn.Format = "n4";
			tbZuschlagFL.Format = "n4";
			dgMgAb.ReadOnly = true;
			dgEinheit.ReadOnly = true;
			dvgMengenstaffel.BackgroundColor = ZephirColors.DefaultBackColor;
			dvgMengenstaffel.ForeColor = ZephirColors.DefaultFontColor;
			cellStyle1.BackColor = ZephirColors.DefaultBackColor;
			cellStyle1.ForeColor = ZephirColors.DefaultFontColor;
			cellStyle2.BackColor = ZephirColors.DefaultBackColor;
			cellStyle2.ForeColor = ZephirColors.DefaultFontColor;
			cellStyle3.BackColor = ZephirColors.DefaultBackColor;
			cellStyle3.ForeColor = ZephirColors.DefaultFontColor;
			dvgMengenstaffel.SortCompare += dvgMengenstaffel_SortCompare;
			buZuschlagsfaktorenZurücksetzen.Enabled = CheckZurücksetzbar();
		}

		/// <summary>
		/// Combo position of a scheme, 0 to 7 in the same order as the constructor inserts them;
		/// any other scheme gives -1, which means no selection.
		/// </summary>
		private int KalkulationsSchemaInIndex(PPSEinrichtungKalkSchema kalkulationsSchema)
		{
			int returnValue;
			switch (kalkulationsSchema)
			{
				case PPSEinrichtungKalkSchema.EKP:
					returnValue = 0;
					break;
				case PPSEinrichtungKalkSchema.EKPManuell:
					returnValue = 1;
					break;
				case PPSEinrichtungKalkSchema.EKPDurchschnitt:
					returnValue = 2;
					break;
				case PPSEinrichtungKalkSchema.BilligsterAnbieter:
					returnValue = 3;
					break;
				case PPSEinrichtungKalkSchema.FesterAnbieter:
					returnValue = 4;
					break;
				case PPSEinrichtungKalkSchema.Hauptlieferant:
					returnValue = 5;
					break;
				case PPSEinrichtungKalkSchema.Lagerdurchschnitt:
					returnValue = 6;
					break;
				case PPSEinrichtungKalkSchema.MinimaleLieferzeit:
					returnValue = 7;
					break;
				default:
					returnValue = -1;
					break;
			}
			return returnValue;
		}

		/// <summary>
		/// Inverse of KalkulationsSchemaInIndex; positions outside 0 to 7, including -1, give
		/// Unbekannt.
		/// </summary>
		private PPSEinrichtungKalkSchema IndexInKalkulationsSchema(int index)
		{
			PPSEinrichtungKalkSchema returnValue;
			switch (index)
			{
				case 0:
					returnValue = PPSEinrichtungKalkSchema.EKP;
					break;
				case 1:
					returnValue = PPSEinrichtungKalkSchema.EKPManuell;
					break;
				case 2:
					returnValue = PPSEinrichtungKalkSchema.EKPDurchschnitt;
					break;
				case 3:
					returnValue = PPSEinrichtungKalkSchema.BilligsterAnbieter;
					break;
				case 4:
					returnValue = PPSEinrichtungKalkSchema.FesterAnbieter;
					break;
				case 5:
					returnValue = PPSEinrichtungKalkSchema.Hauptlieferant;
					break;
				case 6:
					returnValue = PPSEinrichtungKalkSchema.Lagerdurchschnitt;
					break;
				case 7:
					returnValue = PPSEinrichtungKalkSchema.MinimaleLieferzeit;
					break;
				default:
					returnValue = PPSEinrichtungKalkSchema.Unbekannt;
					break;
			}
			return returnValue;
		}

		/// <summary>
		/// Must run after InitializeComponent, since it assigns the styles to the grid and its
		/// columns; Init later sets their colours.
		/// </summary>
		private void PrepareCellStyles()
		{
			cellStyle1 = new DataGridViewCellStyle();
			cellStyle2 = new DataGridViewCellStyle();
			cellStyle3 = new DataGridViewCellStyle();

			cellStyle1.Format = "N3";
			cellStyle2.Format = "N4";

			dvgMengenstaffel.AlternatingRowsDefaultCellStyle = cellStyle1;
			dgFaktor.DefaultCellStyle = cellStyle2;
			dgMgAb.DefaultCellStyle = cellStyle3;
			dgEinheit.DefaultCellStyle = cellStyle3;
		}

		/// <summary>
		/// Für eine erfolgreiche Auflistung der Technologie-Kalkulationseinstellungen-Mengenstaffeln müssen in this.kalkulation die Magestaffeln der Zeichnung drin sein.
		/// </summary>
		private void LadeTechnologieKalkEinstellungenMengenstaffeln()
		{
			// For every technology tier whose MengeAb and Faktor are not both already in the
			// calculation, a new saved tier is created in the calculation and remembered in
			// SpezifischeMengenstaffeln under its new ID, then the grid is rebuilt.
			if (TechnologieKalkEinstellungen == null)
				return;
			foreach (KalkMengenStaffel technologieKalk in TechnologieKalkEinstellungen.KalkulationCollection)
			{
				if (!TechnologieKalkEinstellungenMengenstaffelSchonVorhanden(technologieKalk))
				{
					KalkMengenStaffel neu = new KalkMengenStaffel(kalkulation.KalkulationCollection, kalkulation);
					neu.MengeAb = technologieKalk.MengeAb;
					neu.Faktor = technologieKalk.Faktor;
					neu.Save();
					// SortedList.Add throws if the ID is already a key, so each newly saved tier
					// must get its own ID.
					SpezifischeMengenstaffeln.Add(neu.ID, technologieKalk);
				}
			}
			datagridviewladen();
		}

		/// <summary>
		/// A tier counts as present only when both MengeAb and Faktor are equal to those of one of
		/// the calculation's tiers; a tier with the same quantity but another factor is added
		/// again.
		/// </summary>
		private bool TechnologieKalkEinstellungenMengenstaffelSchonVorhanden(KalkMengenStaffel vergleich)
		{
			foreach (KalkMengenStaffel staffel in kalkulation.KalkulationCollection)
			{
				if (staffel.MengeAb == vergleich.MengeAb && staffel.Faktor == vergleich.Faktor)
				{
					return true;
				}
			}
			return false;
		}

		private void UpdateControls()
		{
		}

		/// <summary>
		/// Rebuilds the grid: row 0 is always the blue "Neu" row without Tag, which starts a new
		/// tier, and the tiers follow from row 1 on.
		/// </summary>
		private void datagridviewladen()
		{
			dvgMengenstaffel.Rows.Clear();
			DataGridViewRow rowNew = new DataGridViewRow();
			rowNew.DefaultCellStyle.ForeColor = Color.Blue;
			dvgMengenstaffel.Rows.Insert(0, rowNew);
			dvgMengenstaffel[dgMgAb.Index, 0].Value = Sprachtools.Translate("Neu");
			// RowCount is 1 here, so the first tier is inserted below the "Neu" row.
			int row = dvgMengenstaffel.RowCount;

			// Fall, dass keine Mengenstaffel vorhanden ist.
			// Dann eine Mengenstaffel mit Gutmenge der Sollmenge erstellen
			if (kalkulation.KalkulationCollection.Count == 0 && sollmenge != null)
			{
				// The new tier gets the target quantity as MengeAb and is saved straight away, so
				// the calculation is never left without a tier when a target quantity was passed.
				KalkMengenStaffel kms = new KalkMengenStaffel(kalkulation.KalkulationCollection, kalkulation);
				kms.MengeAb = sollmenge;
				kms.Save();
				InsertGridViewItem(row, kms);
			}
			else if (kalkulation != null)
			{
				foreach (KalkMengenStaffel kms in kalkulation.KalkulationCollection)
				{
					InsertGridViewItem(row, kms);
					row++;
				}
			}
			dvgMengenstaffel.SortBy();
		}

		/// <summary>
		/// The tier object is kept in row.Tag; edit, delete and CellEndEdit read it from there to
		/// reach the tier behind a row.
		/// </summary>
		private void InsertGridViewItem(int index, KalkMengenStaffel kms)
		{
			DataGridViewRow row = new DataGridViewRow();
			row.Tag = kms;
			dvgMengenstaffel.Rows.Insert(index, row);
			dvgMengenstaffel[dgMgAb.Index, index].Value = kms.MengeAb.Wert.ToString("N" + ZephirEinrichtung.MengenAngabenNKS_PPS);
			dvgMengenstaffel[dgEinheit.Index, index].Value = kms.MengeAb.AktEinheit.Bezeichnung;
			// A factor of 0 is shown as 1, e.g. a new tier with Faktor 0 shows 1.00 with two setup
			// decimals, while the tier itself keeps 0.
			dvgMengenstaffel[dgFaktor.Index, index].Value = kms.Faktor == 0 ? (1.0M).ToString("N" + ZephirEinrichtung.MengenAngabenNKS_PPS) : kms.Faktor.ToString("N" + ZephirEinrichtung.MengenAngabenNKS_PPS);
		}

		/// <summary>
		/// Without a PLANUNG_TECHNOLOGIEN licence the Fremdleistung factor is set to 0, its cost
		/// box is cleared and disabled, and the factor box is protected.
		/// </summary>
		private void ZuschlagsFaktorenLaden()
		{
			tbZuschlagMaschine.Value = PPSEinrichtung.MaschineZuschlag;
			tbZuschlagMaterial.Value = PPSEinrichtung.MaterialZuschlag;
			tbZuschlagLohn.Value = PPSEinrichtung.LohnZuschlag;
			tbZuschlagFL.Value = Lizenzen.GetLicenseCount(LizenzTyp.PLANUNG_TECHNOLOGIEN) > 0
				? PPSEinrichtung.FremdleistungZuschlag
				: 0.0M;
			cbMaschinen.Checked = PPSEinrichtung.MaschinenKosten;
			cbLohnkosten.Checked = PPSEinrichtung.LohnKosten;
			cbFremdleistung.Checked = PPSEinrichtung.FremdleistungsKosten && Lizenzen.GetLicenseCount(LizenzTyp.PLANUNG_TECHNOLOGIEN) > 0;
			cbFremdleistung.Enabled = Lizenzen.GetLicenseCount(LizenzTyp.PLANUNG_TECHNOLOGIEN) > 0;
			tbZuschlagFL.Protected = Lizenzen.GetLicenseCount(LizenzTyp.PLANUNG_TECHNOLOGIEN) <= 0;
			cbMaterial.Checked = PPSEinrichtung.MaterialKosten;
		}
		#endregion

		#region Control-Events
		private void KalkulationStaffelDialog_Closing(object sender, CancelEventArgs e)
		{
			// Closing with OK is blocked while the calculation has no staffeln. Cancel is not
			// blocked, and the values below are written and saved only on OK.
			if (DialogResult == DialogResult.OK && kalkulation.KalkulationCollection.Count == 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("Es wird mindestens eine Staffel benötigt!"), Sprachtools.S_Hinweis,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				e.Cancel = true;
				return;
			}
			if (DialogResult != DialogResult.OK)
				return;
			// The four factors and the cost and scrap flags go into the calculation and are saved
			// before the technology settings are filled from the same controls.
			kalkulation.FaktorRessourcen = tbZuschlagMaschine.Value;
			kalkulation.FaktorMaterial = tbZuschlagMaterial.Value;
			kalkulation.FaktorPersonal = tbZuschlagLohn.Value;
			kalkulation.FaktorFremdleistung = tbZuschlagFL.Value;
			kalkulation.MaterialKosten = cbMaterial.Checked;
			kalkulation.LohnKosten = cbLohnkosten.Checked;
			kalkulation.FremdleistungsKosten = cbFremdleistung.Checked;
			kalkulation.MaschinenKosten = cbMaschinen.Checked;
			kalkulation.AusschussNachProduktionsmenge = rbAusBezProdmenge.Checked;
			kalkulation.MitTechnologiePreisenKalkuliert = cbTechnologiePreise.Checked;
			kalkulation.Save();


			// The settings object is created here when none was assigned or read before, so it is
			// set after every OK close.
			if (mTechnologieKalkEinstellungen == null)
			{
				mTechnologieKalkEinstellungen = new KalkulationsEinstellungen(mTechnologieID);
			}
			mTechnologieKalkEinstellungen.KalkMengenStaffel = ucKalkSchema.KalkulationSchema;
			mTechnologieKalkEinstellungen.bSpeichern = cbKalkEinstellungenSpeichern.Checked;
			mTechnologieKalkEinstellungen.MaschineZuschlag = tbZuschlagMaschine.Value;
			mTechnologieKalkEinstellungen.MaterialZuschlag = tbZuschlagMaterial.Value;
			mTechnologieKalkEinstellungen.LohnZuschlag = tbZuschlagLohn.Value;
			mTechnologieKalkEinstellungen.FremdleistungZuschlag = tbZuschlagFL.Value;
			mTechnologieKalkEinstellungen.MaschineFlag = cbMaschinen.Checked;
			mTechnologieKalkEinstellungen.MaterialFlag = cbMaterial.Checked;
			mTechnologieKalkEinstellungen.LohnFlag = cbLohnkosten.Checked;
			mTechnologieKalkEinstellungen.FremdleistungFlag = cbFremdleistung.Checked;
			mTechnologieKalkEinstellungen.AusschussNachProduktionsmenge = rbAusBezProdmenge.Checked;
			mTechnologieKalkEinstellungen.KalkulationsSchema = IndexInKalkulationsSchema(cobKalkulationsSchema.SelectedIndex);
			mKalkEinstellungenSpeichern = cbKalkEinstellungenSpeichern.Checked;
			mTechnologieKalkEinstellungen.bMitTechnologiePreisenKalkulieren = cbTechnologiePreise.Checked;
			// Wenn der Dialog geschlossen wird, müssen die Mengenstaffeln gespeichert
			// werden.
			if (mKalkEinstellungenSpeichern)
			{
				// Only when the box is ticked are the settings passed to the technology and the
				// remembered technology tiers saved; otherwise ResetSpeichern is called on the
				// settings.
				technologie.SetKalkulationsEinstellungen(mTechnologieKalkEinstellungen);
				foreach (KalkMengenStaffel mengenStaffel in SpezifischeMengenstaffeln.Values)
				{
					mengenStaffel.Save();
				}
			}
			else
			{
				TechnologieKalkEinstellungen.ResetSpeichern();
			}
		}

		/// <summary>
		/// Guard against re-entry: while the handler rebuilds the tiers, further selection events
		/// from the picker return at once.
		/// </summary>
		private bool ucKalkSchema_AuswahlGeändert_Active = true;

		private void ucKalkSchema_AuswahlGeändert(object sender, EventArgs e)
		{
			if (!ucKalkSchema_AuswahlGeändert_Active)
				return;
			ucKalkSchema_AuswahlGeändert_Active = false;
			// Moves focus away from the picker before the tiers are replaced.
			OkButton.Focus();
			if (ucKalkSchema.KalkulationSchema != null)
			{
				ucKalkSchema.KalkulationSchema.Staffelnummer = ucKalkSchema.KalkulationSchema.Nummer.ToString();
				/*
				 * Korregiert versehentliches Auslösen des Änderns der Mengenstaffel immer dann, wenn die Option "Kalkulations-Schema" gewählt wird.
				 * Es könnte sein, dass die Staffelauswahl selbst schon einmal verändert werden sollte, aber die Ursache dafür liegt vor diesem Datum.
				 */
				{
					// The count is taken first and index 0 removed each time, because the
					// collection shrinks with every removal, e.g. three tiers give three removals
					// of the then-first tier.
					int anzahlMengenstaffeln = kalkulation.KalkulationCollection.Count;
					for (int i = 0; i < anzahlMengenstaffeln; i++)
					{
						kalkulation.RemoveStaffel(kalkulation.KalkulationCollection[0]);
					}
				}

				// The chosen scheme's tiers are copied into the now empty calculation, then the
				// technology tiers missing from it are added again.
				ucKalkSchema.KalkulationSchema.CopyTo(kalkulation);

				LadeTechnologieKalkEinstellungenMengenstaffeln();
				datagridviewladen();
			}
			ucKalkSchema_AuswahlGeändert_Active = true;
		}

		/// <summary>
		/// The two single-price options are written back before base.OnClosing raises the Closing
		/// event, so they are stored on OK even when KalkulationStaffelDialog_Closing then cancels
		/// the close.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				if (bStaffelMat != cbStaffelMat.Checked)
					LieferantenAuswahlDialog.PreiseEinzelnChecked = cbStaffelMat.Checked;

				if (bStaffelFL != cbStaffelFL.Checked)
					FremdleisterAuswahlDialog.PreiseEinzelnChecked = cbStaffelFL.Checked;
			}
			base.OnClosing(e);
		}

		/// <summary>
		/// Opens the tier dialog again after each OK so several tiers can be added in a row; the
		/// grid is rebuilt after each one, and the last dialog, closed without OK, is disposed
		/// after the loop.
		/// </summary>
		private void tsmiNeu_Click(object sender, EventArgs e)
		{
			MengenStaffelZuoDlg frm = new MengenStaffelZuoDlg(null, null, kalkulation, TechnologieKalkEinstellungen, SpezifischeMengenstaffeln);
			while (frm.ShowDialog(this) == DialogResult.OK)
			{
				frm.Dispose();
				datagridviewladen();
				frm = new MengenStaffelZuoDlg(null, null, kalkulation, TechnologieKalkEinstellungen, SpezifischeMengenstaffeln);
			}
			frm.Dispose();
		}


		private void tsmiBearbeiten_Click(object sender, EventArgs e)
		{
			// Row 0 is the "Neu" row and has no tier behind it, so editing is refused there.
			if (dvgMengenstaffel.SelectedRows == null || dvgMengenstaffel.SelectedRows.Count == 0)
				return;
			if (dvgMengenstaffel.SelectedRows[0].Index == 0)
				return;

			if (dvgMengenstaffel.SelectedRows.Count > 0)
			{
				KalkMengenStaffel kms = (KalkMengenStaffel)dvgMengenstaffel.SelectedRows[0].Tag;
				KalkMengenStaffel spezifsicheKms = null;
				// spezifsicheKms stays null when the tier did not come from the technology
				// settings.
				SpezifischeMengenstaffeln.TryGetValue(kms.ID, out spezifsicheKms);

				using (MengenStaffelZuoDlg frm = new MengenStaffelZuoDlg(kms, spezifsicheKms, kalkulation, TechnologieKalkEinstellungen, SpezifischeMengenstaffeln))
				{
					if (frm.ShowDialog(this) != DialogResult.OK)
						return;
				}
				// The grid is rebuilt only when the tier dialog returned OK.
				datagridviewladen();
			}
		}

		private void tsmiLöschen_Click(object sender, EventArgs e)
		{
			if (dvgMengenstaffel.SelectedRows == null)
				return;
			int count = dvgMengenstaffel.SelectedRows.Count;
			// With two rows or fewer (the "Neu" row and one tier) nothing is deleted, so the last
			// tier is kept.
			if (dvgMengenstaffel.Rows.Count <= 2)
				return;

			string question;

			if (count == 1)
			{
				// A single selection on the "Neu" row is ignored; with several rows selected, a
				// selected "Neu" row is skipped in the loop by its null Tag.
				if (dvgMengenstaffel.SelectedRows[0].Index == 0)
					return;
				question = Sprachtools.Translate("Möchten Sie diese Staffelposition wirklich löschen?");
			}
			else
			{
				question = Sprachtools.Translate("Möchten Sie diese Staffelpositionen wirklich löschen?");
			}

			DialogResult dr = MessageBox.Show(this, question, Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			try
			{
				if (dr == DialogResult.Yes)
				{
					foreach (DataGridViewRow row in dvgMengenstaffel.SelectedRows)
					{
						if (row.Tag != null)
						{
							KalkMengenStaffel currentStaffel = (KalkMengenStaffel)row.Tag;
							KalkMengenStaffel spezifischeStaffel;
							// Ist die Mengenstaffel eine spezifische Mengenstaffel?
							if (SpezifischeMengenstaffeln.TryGetValue(currentStaffel.ID, out spezifischeStaffel))
							{
								// Ist die Mengenstaffel eine neue Mengenstaffel?
								if (spezifischeStaffel.IsNew)
								{
									//Knen einfach so entfernt werden.
									TechnologieKalkEinstellungen.RemoveStaffel(spezifischeStaffel);
									SpezifischeMengenstaffeln.Remove(currentStaffel.ID);
								}
								else
								{
									//Soll sie zum Standard gemacht werden.
									DialogResult dlg = MessageBox.Show(this,
										Sprachtools.Translate("Die Staffelmenge {0} ist eine technologiespezifische Staffelmenge.\r\nSoll sie generell, auch für die Technologie, entfernt werden?", spezifischeStaffel.MengeAb),
										Sprachtools.Translate("Technologiespezifische Staffelmenge löschen"),
										MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
									if (dlg == DialogResult.Yes)
									{
										TechnologieKalkEinstellungen.RemoveStaffel(spezifischeStaffel);
										SpezifischeMengenstaffeln.Remove(currentStaffel.ID);
									}
								}
							}
							// The tier is always removed from the calculation, whatever was
							// decided for the technology settings.
							kalkulation.RemoveStaffel(currentStaffel);
						}
					}
					datagridviewladen();
				}
			}
			catch (Exception ex)
			{
				// Any exception while deleting is passed to the notification service instead of
				// reaching the caller.
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Row 0 cannot be edited; on the first edit of any other row the calculation is put into
		/// edit mode and marked modified, and for the Faktor column the current value is kept for
		/// CellEndEdit.
		/// </summary>
		private void dvgMengenstaffel_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (e.RowIndex > 0)
			{
				if (!kalkulation.Modified)
				{
					kalkulation.QueryEditmode();
					kalkulation.SetModified();
				}
				DataGridViewRow row = dvgMengenstaffel.Rows[e.RowIndex];
				if (dgFaktor.Index == e.ColumnIndex)
				{
					oldFaktor = Convert.ToDecimal(row.Cells[e.ColumnIndex].Value);
				}
			}
			else
			{
				//Editieren dieser Zelle nicht zugelassen.
				e.Cancel = true;
			}
		}

		private void dvgMengenstaffel_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex > 0)
			{
				DataGridViewRow row = dvgMengenstaffel.Rows[e.RowIndex];
				decimal value;
				// Only a non-numeric Faktor entry is rejected by restoring oldFaktor; the quantity
				// and unit columns are read-only after Init.
				if (!decimal.TryParse(row.Cells[e.ColumnIndex].Value.ToString(), out value) && e.ColumnIndex == dgFaktor.Index)
				{
					row.Cells[e.ColumnIndex].Value = oldFaktor.ToString("N" + ZephirEinrichtung.MengenAngabenNKS_PPS);
					return;
				}
				if (dgFaktor.Index == e.ColumnIndex)
				{
					// The factor is rounded to four decimals, shown with the setup's decimal
					// places, and written to the tier only when it differs from the value before
					// editing.
					value = FMath.Round(value, 4);
					row.Cells[e.ColumnIndex].Value = value.ToString("N" + ZephirEinrichtung.MengenAngabenNKS_PPS);
					if (oldFaktor != value)
						((KalkMengenStaffel)row.Tag).Faktor = value;
				}
			}
		}

		private void dvgMengenstaffel_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A double click on a tier row starts editing, and one on the "Neu" row opens the same
			// repeating new-tier dialog as the menu item.
			if (e.RowIndex > 0 && (!dvgMengenstaffel.Rows[e.RowIndex].ReadOnly))
				dvgMengenstaffel.BeginEdit(true);
			else if (e.RowIndex == 0)
			{
				MengenStaffelZuoDlg frm = new MengenStaffelZuoDlg(null, null, kalkulation, TechnologieKalkEinstellungen, SpezifischeMengenstaffeln);
				while (frm.ShowDialog(this) == DialogResult.OK)
				{
					frm.Dispose();
					datagridviewladen();
					frm = new MengenStaffelZuoDlg(null, null, kalkulation, TechnologieKalkEinstellungen, SpezifischeMengenstaffeln);
				}
				frm.Dispose();
			}
		}

		private void dvgMengenstaffel_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
			// Quantity and factor are compared as decimals parsed from the cell text; pairs with a
			// null, empty or "Neu" value count as equal.
			if (e.Column.Index == dgMgAb.Index || e.Column.Index == dgFaktor.Index)
			{
				if (e.CellValue1 == null || e.CellValue2 == null)
				{
					e.SortResult = 0;
				}
				else if (string.IsNullOrEmpty(e.CellValue1.ToString()) || string.IsNullOrEmpty(e.CellValue2.ToString()))
				{
					e.SortResult = 0;
				}
				else if (e.CellValue1.ToString() == Sprachtools.Translate("Neu") || e.CellValue2.ToString() == Sprachtools.Translate("Neu"))
				{
					e.SortResult = 0;
				}
				else
				{
					e.SortResult = decimal.Parse(e.CellValue1.ToString()).CompareTo(decimal.Parse(e.CellValue2.ToString()));
				}
				e.Handled = true;
			}
			else
			{
				// Other columns keep the default comparison, except that pairs with a null, empty
				// or "Neu" value are treated as equal.
				if (e.CellValue1 == null || e.CellValue2 == null)
				{
					e.SortResult = 0;
					e.Handled = true;
				}
				else if (string.IsNullOrEmpty(e.CellValue1.ToString()) || string.IsNullOrEmpty(e.CellValue2.ToString()))
				{
					e.SortResult = 0;
					e.Handled = true;
				}
				else if (e.CellValue1.ToString() == Sprachtools.Translate("Neu") || e.CellValue2.ToString() == Sprachtools.Translate("Neu"))
				{
					e.SortResult = 0;
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// F7, F4 and Delete are routed to the menu handlers, which do not use their arguments.
		/// </summary>
		private void dvgMengenstaffel_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.F7)
			{
				tsmiNeu_Click(sender, null);
				return;
			}
			if (e.KeyData == Keys.F4)
			{
				tsmiBearbeiten_Click(sender, null);
				return;
			}
			if (e.KeyData == Keys.Delete)
			{
				tsmiLöschen_Click(sender, null);
				return;
			}
		}

		/// <summary>
		/// Listing material prices singly is offered only for the FesterAnbieter scheme.
		/// </summary>
		private void cobKalkulationsSchema_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool festerEinkaufspreis = (IndexInKalkulationsSchema(cobKalkulationsSchema.SelectedIndex) == PPSEinrichtungKalkSchema.FesterAnbieter);
			cbStaffelMat.Enabled = festerEinkaufspreis;
		}

		/// <summary>
		/// Restores the four factors from the current setup; the TextChanged handlers then update
		/// the button's state.
		/// </summary>
		private void buZuschlagsfaktorenZurücksetzen_Click(object sender, EventArgs e)
		{
			ResetZuschlagsfaktoren();
		}

		/// <summary>
		/// Each of the four factor boxes calls the same check, so the reset button is enabled
		/// whenever any factor differs from the setup.
		/// </summary>
		private void tbZuschlagMaschine_TextChanged(object sender, EventArgs e)
		{
			buZuschlagsfaktorenZurücksetzen.Enabled = CheckZurücksetzbar();
		}

		private void tbZuschlagLohn_TextChanged(object sender, EventArgs e)
		{
			buZuschlagsfaktorenZurücksetzen.Enabled = CheckZurücksetzbar();
		}

		private void tbZuschlagFL_TextChanged(object sender, EventArgs e)
		{
			buZuschlagsfaktorenZurücksetzen.Enabled = CheckZurücksetzbar();
		}

		private void tbZuschlagMaterial_TextChanged(object sender, EventArgs e)
		{
			buZuschlagsfaktorenZurücksetzen.Enabled = CheckZurücksetzbar();
		}
		#endregion
	}
}
