/*
 * Adds or edits one material line for a work step. The line is either a MaterialPosition of a
 * technology position or an EigenleistungMaterial of the step's Eigenleistung. Every constructor
 * runs InitializeComponent, then Init, then copies the edited object into the controls, and ends
 * with UpdateControls. When a material is picked, OnMaterialAuswahlGeändert runs
 * ucMaterialPicker_Validating, which loads supplier, lead time, price, factor and units from the
 * article; the Loading flag keeps cobKategorie_SelectedIndexChanged from overwriting quantities
 * meanwhile. On confirm, buNächster_Click checks the entry, and Save writes it through
 * DatenAusDialog and raises AddEigenleistungHandler. In new mode the form is cleared for the next
 * entry; in edit mode it closes with OK.
 */
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using PPS.Enumerations;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Drawing;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Betriebsmittel;
using WaWi.Geschäftspartner;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// The dialog runs in one of two modes, chosen by the constructor. In new mode isNew is true:
	/// each confirm creates a fresh EigenleistungMaterial and clears the form. In edit mode it
	/// writes into the passed object and closes with OK.
	/// </summary>
	public class AGMaterialDialog : WindowsControlLibrary.Base.ZephirBaseDialog
    {
        #region Membervariable
        
        /// <summary>
        /// Raised after each successful Save and before the form is closed or cleared. Subscribers
        /// read EigenMaterial or MaterialPosition to get what was just written.
        /// </summary>
        public event AddEigenleistungEventHandler AddEigenleistungHandler;
        /// <summary>
        /// Set from outside after construction. When it is not null, the duplicate check in
        /// buNächster_Click scans its MaterialCollection instead of the work step's Eigenleistung
        /// materials.
        /// </summary>
        public PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition TechPos;
		/// <summary>
		/// Source of Bearbeitungsmenge, Eigenleistung and the default category. Every constructor
		/// dereferences it, so it must not be null.
		/// </summary>
		private Arbeitsgang arbeitsgang;
        private ZephirLabel label4;
        private ZephirLabel label3;
        private ZephirLabel label1;
        private System.Windows.Forms.Button buNächster;
        private System.Windows.Forms.Button buAbbrechen;
        private ZephirLabel label5;
        private EinheitenControl ucMengeV;
        private EinheitenControl ucMengeF;
        private MaterialPicker ucMaterialPicker;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Non-null only when the MaterialPosition constructor was used. Save then writes into this
        /// object and leaves eigenMaterial alone.
        /// </summary>
        private PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition materialPosition;
        /// <summary>
        /// The edited EigenleistungMaterial in edit mode. In new mode it is null until the first
        /// Save, and each later Save replaces it with a new instance.
        /// </summary>
        private EigenleistungMaterial eigenMaterial;
        private Eigenleistung eigenleistung;
        /// <summary>
        /// True only from the new-entry constructors. It decides whether a confirm closes the
        /// dialog or clears it, and whether Save creates a new object.
        /// </summary>
        private bool isNew;
        private ZephirCheckBox cbOptional;
        /// <summary>
        /// Article ID at dialog start, or -1. buNächster_Click compares against it to skip the
        /// duplicate check for an unchanged article.
        /// </summary>
        private int alteArtikelID = -1;
	    /// <summary>
	    /// Keys are variant IDs. Only ContainsKey is used. A TechPos material whose VariantenID is
	    /// a key is not reported as a duplicate.
	    /// </summary>
	    private Hashtable kollisionenIgnorierenVIDs = new Hashtable();
        private ZephirLabel label2;
        private ZephirRadioButton cbBezugAufDurchführungen;
        private ZephirTextBox tbBemerkung;
        private ZephirRadioButton cbBezugAufAusbringgröße;
        private ZephirButton buErweitern;
        private LieferantenPicker lieferantenPicker1;
        private ZephirLabel zephirLabel2;
        private EinheitenControl ucLieferzeit;
        private ZephirLabel zephirLabel3;
        private ZephirLabel zephirLabel4;
        private ZephirLabel zephirLabel5;
        private ImageList imageList1;
        private DecimalTextBox tbEKP;
        private ZephirLabel zephirLabel6;
        private ZephirComboBox cobKategorie;
        private System.Windows.Forms.GroupBox gbCollapseGroupBox;
        private System.Windows.Forms.Label lMaterialfaktor;
        private ZephirLabel zephirLabel1;
        private ZephirTextBox tbBezeichnung2;
        private EinheitenControl tbMaterialFaktor;
        private ZephirLabel labelProAusbringmenge;
        private EinheitenControl ucMengeVproAG;
        /// <summary>
        /// Set only for the duration of OnMaterialAuswahlGeändert. It tells the validating handler
        /// to reload article defaults.
        /// </summary>
        private bool materialChanged;
        /// <summary>
        /// Backing field of Loading. It is true while controls are changed by code rather than by
        /// the user.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Lazy cache behind aktEinrichtung.
        /// </summary>
        private ZephirEinrichtung einrichtung;
        private ZephirCheckBox cbKundenbeistellung;
        private WaWi.Artikel.Lagerverwaltung.LagerPicker ucLager;
        private ZephirLabel zephirLabel7;
        private ZephirComboBox cobLager;
        private ZephirLabel zephirLabel8;
        /// <summary>
        /// Output quantity of the work step. Its Wert multiplies the variable quantity for the
        /// per-step display. It stays null when the constructor gets no work step.
        /// </summary>
        private WertEinheit ausbringmengeAG;
        
        /// <summary>
        /// Setup shared by all constructors. It must run after InitializeComponent because it
        /// configures the created controls. It ends with an empty form in new-entry state.
        /// </summary>
        private void Init(bool isFertigungsauftrag)
        {
            // Loading suppresses category-change handling while the controls are configured.
            // DialogLeeren sets it again itself.
            Loading = true;

            // In production orders the optional flag is hidden and disabled, so stored optional
            // flags are shown unchecked there.
            if (isFertigungsauftrag)
            {
                cbOptional.Enabled = false;
                cbOptional.Visible = false;
            }

            // The dialog starts collapsed: the client height of 281 hides supplier, lead time,
            // price, category and warehouse until buErweitern is clicked. This call also sets
            // buErweitern.Tag to a bool, which buErweitern_Click casts.
            this.ExpandDialog(false);

            buErweitern.ImageList = this.imageList1;
            buErweitern.ImageIndex = 3;
            // The supplier picker gets the current user, like the material picker below.
            lieferantenPicker1.User = User.Current;

			// Items must exist before any SelectedIndex is set, including the one in DialogLeeren.
			// Each item is an EinheitKategorie, which cobKategorie_SelectedIndexChanged casts
			// back.
			cobKategorie.Items.AddRange(EinheitKategorie.GetValues());
            // All three quantity controls get the PPS quantity decimal places from the settings
            // and refuse negative values. The first access of aktEinrichtung loads the settings.
            ucMengeF.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucMengeF.MinValue = 0.0M;
            ucMengeV.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucMengeV.MinValue = 0.0M;
            ucMengeVproAG.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucMengeVproAG.MinValue = 0.0M;
            ucMaterialPicker.User = Benutzerverwaltung.User.Current;

            // Vorlaufzeit
            ucLieferzeit.MinValue = 0.0M;
            // Materialfaktor
		    tbMaterialFaktor.MaxValue = decimal.MaxValue;

            Loading = false;

			// Dialog leeren
            DialogLeeren();

            // Hands cobLager to the warehouse picker. From then on SetLagerPlatzInGUI can set the
            // combo text alongside the picker.
            ucLager.LagerplatzCombo = cobLager;
        }

        #endregion

        #region Konstruktoren

        /// <summary>
        /// New-entry constructor. Every confirm adds another material until the user cancels.
        /// </summary>
        public AGMaterialDialog(Arbeitsgang arbeitsgang, bool isFertigungsauftrag) 
		{
            // Set before Init, because Init already changes the quantity controls whose handler
            // reads ausbringmengeAG. It stays null when no work step is given.
            if (arbeitsgang != null)
            {
                ausbringmengeAG = arbeitsgang.Bearbeitungsmenge;
            }

			// InitializeComponent must come before Init, which sets properties on the controls it
			// creates.
			InitializeComponent();
            Init(isFertigungsauftrag);
            
			// The fields are set after Init, so DialogLeeren inside Init runs with them still
			// unset.
			this.arbeitsgang = arbeitsgang;
            this.eigenleistung = arbeitsgang.Eigenleistung;
            this.eigenMaterial = null;
            this.materialPosition = null;
            this.isNew = true;

            // Puts the cursor into the material picker so typing starts there.
            this.ucMaterialPicker.Select();
            this.ucMaterialPicker.Focus();

            // Setting the radio button also updates the per-work-step total display.
            cbBezugAufAusbringgröße.Checked = true;
            // Builds a .NET numeric format string from the price decimal places in the settings.
            // Example: 2 gives "n2", so prices show two decimals with group separators.
            tbEKP.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS.ToString();
		    // The combo items are ordered by category ID starting at 1, so the index is the ID
		    // minus 1. The same mapping is used wherever SelectedIndex is set from a category.
		    cobKategorie.SelectedIndex = arbeitsgang.EinheitKategorie - 1;
            // With an empty picker this applies the lock set for the current article type.
            UpdateControls();
		}

		/// <summary>
		/// Same as the new-entry constructor, but with a caller-supplied table of variant IDs to
		/// ignore in the duplicate check.
		/// </summary>
		public AGMaterialDialog(Arbeitsgang arbeitsgang, bool isFertigungsauftrag, Hashtable kollisionenIgnorierenVIDs) : this(arbeitsgang, isFertigungsauftrag)
		{
			// A null argument keeps the empty table created by the field initializer.
			if (kollisionenIgnorierenVIDs != null)
				this.kollisionenIgnorierenVIDs = kollisionenIgnorierenVIDs;
		}

		/// <summary>
		/// Edit constructor for an EigenleistungMaterial. On confirm it writes into that object and
		/// closes with OK.
		/// </summary>
		public AGMaterialDialog(Arbeitsgang arbeitsgang, EigenleistungMaterial eigenMaterial)
        {
            if (arbeitsgang != null)
            {
                ausbringmengeAG = arbeitsgang.Bearbeitungsmenge;
            }

            InitializeComponent();
            // Passes false, so the optional checkbox stays visible and enabled for this object
            // type.
            Init(false);

            # region If (Benutzerverwaltung.User.Current == null: Exit Sub
            // Without a current user the dialog stays in its cleared new-entry state.
            if(Benutzerverwaltung.User.Current == null)
                return;
            # endregion

            // Replaces the designer's default currency text with the tenant's currency code.
            this.zephirLabel5.Text = User.Current.Mandant.Währung.WKZ;
            // Remembered so buNächster_Click skips the duplicate check while the article is
            // unchanged. The value is -1 when there is no article.
            alteArtikelID = eigenMaterial.Artikel != null ? eigenMaterial.Artikel.ID : -1;
            this.arbeitsgang = arbeitsgang;
            this.eigenleistung = arbeitsgang.Eigenleistung;
            this.eigenMaterial = eigenMaterial;
            this.materialPosition = null;
            this.isNew = false;
            tbEKP.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS.ToString();
            
            this.ucMaterialPicker.Select();
            this.ucMaterialPicker.Focus();
            // The button caption changes to OK because in edit mode a confirm closes the dialog.
            this.buNächster.Text = "OK".Translate();
            this.Text = "Materialzuordnung bearbeiten".Translate();
            // Only direct articles let the user choose a category. Stock articles take it from
            // their PPS unit.
            this.cobKategorie.Protected = eigenMaterial.IsDirektArtikel ? false : true;
            // The picker is filled from the edited object before the quantities are copied, so
            // DirektArtikel reflects that object from here on.
            this.ucMaterialPicker.Init(eigenMaterial);
            
		    if (this.eigenMaterial != null) {
		        // This is set before the quantities. Loading is false here, so the category
		        // handler pushes the category onto both quantity controls, and the next two lines
		        // then overwrite them with the stored values.
		        cobKategorie.SelectedIndex = (this.eigenMaterial.MengeVar.AktEinheit.Kategorie).ID - 1;
                ucMengeV.WertEinheit = this.eigenMaterial.MengeVar;
                ucMengeF.WertEinheit = this.eigenMaterial.MengeFix;
		        // The fixed quantity takes over the variable unit with its number unchanged, not
		        // converted. Example: 3 in another unit becomes 3 in the variable unit.
		        if (ucMengeV.WertEinheit.AktEinheit.Kategorie != ucMengeF.WertEinheit.AktEinheit.Kategorie)
		        {
                    MessageBox.Show("Die Einheiten der variablen und fixen Mengen sind verschieden. Die Einheit der fixen Menge wird angeglichen.".Translate(), "Hinweis".Translate());
                    ucMengeF.WertEinheit = new WertEinheit(this.eigenMaterial.MengeFix.Wert, ucMengeV.WertEinheit.AktEinheit);
                }
                this.tbBemerkung.Text = this.eigenMaterial.Bemerkung;
                // Checked only while the box is enabled. Init(false) above leaves it enabled in
                // this constructor.
                this.cbOptional.Checked = this.eigenMaterial.IsOptional && cbOptional.Enabled;
                // A stored supplier unlocks the lead time. The final UpdateControls call
                // re-applies the locks that depend on the article type.
                if (EigenMaterial.Lieferant != null)
                {
                    lieferantenPicker1.Lieferant = this.eigenMaterial.Lieferant;
                    ucLieferzeit.Protected = false;
                }
                ucLieferzeit.WertEinheit = this.eigenMaterial.Lieferzeit;
		        tbEKP.Value = this.eigenMaterial.EKP;
		        // Direct articles have no material factor, so the field is emptied and its unit
		        // removed.
		        if (this.eigenMaterial.IsDirektArtikel)
		        {
		            tbMaterialFaktor.Text = "";
		            tbMaterialFaktor.Einheit = null;
		        }
                else
                {
                    // For stock articles the article is loaded by variant ID. It supplies the
                    // second description and the PPS unit in which the stored factor is shown.
                    WaWi.Artikel.Artikelstamm.Artikel a = WaWi.Artikel.Artikelstamm.Artikel.Load(this.eigenMaterial.VariantenID);
                    if (a != null)
                    {
                        tbBezeichnung2.Text = a.Beschreibung;
                        tbMaterialFaktor.WertEinheit = new WertEinheit(this.eigenMaterial.MaterialFaktor, a.BasisArtikel.PPSEinheit);
                    }
                }

                // Both radio buttons are set explicitly, so exactly one reflects the stored
                // reference basis.
                cbBezugAufDurchführungen.Checked = this.eigenMaterial.MaterialBaugruppenBezug == MatBgBezug.BezugAufDurchführungen;
                cbBezugAufAusbringgröße.Checked = !cbBezugAufDurchführungen.Checked;
                cbKundenbeistellung.Checked = this.eigenMaterial.IsKundenbeistellung;

                // A stored place that no longer fits the flag or article type is reset to 0 on the
                // object being edited.
                if (!SetLagerPlatzInGUI(this.eigenMaterial.LagerplatzID, !eigenMaterial.IsDirektArtikel))
                    this.eigenMaterial.LagerplatzID = 0;
            }

            // Runs last, so its locks override those set while filling the controls.
            UpdateControls();
		}

        /// <summary>
        /// Edit constructor for a MaterialPosition. The Init and fill order is the same as for
        /// EigenleistungMaterial, and it also takes the table of variant IDs to ignore.
        /// </summary>
        public AGMaterialDialog(Arbeitsgang arbeitsgang, 
                                PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition matPos, 
                                Hashtable kollisionenIgnorierenVIDs, 
                                bool isFertigungsauftrag)
        {
            if (arbeitsgang != null)
            {
                ausbringmengeAG = arbeitsgang.Bearbeitungsmenge;
            }

            // Same role as in the EigenleistungMaterial constructor.
            this.alteArtikelID = matPos.Artikel != null ? matPos.Artikel.ID : -1;
            InitializeComponent();
            Init(isFertigungsauftrag);
            this.arbeitsgang = arbeitsgang;
            this.eigenleistung = arbeitsgang.Eigenleistung;
            this.eigenMaterial = null;
            this.materialPosition = matPos;
            this.isNew = false;

            // A null table is replaced so lookups never need a null check.
            this.kollisionenIgnorierenVIDs = kollisionenIgnorierenVIDs == null ? new Hashtable() : kollisionenIgnorierenVIDs;
            tbEKP.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS.ToString();
            this.ucMaterialPicker.Select();
            this.ucMaterialPicker.Focus();
            this.buNächster.Text = "OK".Translate();
            this.Text = "Materialzuordnung bearbeiten".Translate();
            this.cobKategorie.Protected = matPos.IsDirektArtikel ? false : true;
            this.ucMaterialPicker.Init(matPos);
            // The category comes from the unit of GetMengeVar(), with index = ID - 1. Setting it
            // before the quantities keeps the handler's category push from overwriting the stored
            // values.
            cobKategorie.SelectedIndex = (matPos.GetMengeVar().AktEinheit.Kategorie).ID - 1;
			ucMengeV.WertEinheit = matPos.GetMengeVar();
			ucMengeF.WertEinheit = matPos.MengeFix;
			// Same adjustment as for EigenleistungMaterial: the number is kept and only the unit
			// is replaced.
			if (ucMengeV.WertEinheit.AktEinheit.Kategorie != ucMengeF.WertEinheit.AktEinheit.Kategorie)
			{
				MessageBox.Show("Die Einheiten der variablen und fixen Mengen sind verschieden. Die Einheit der fixen Menge wird angeglichen.".Translate(), "Hinweis".Translate());
				ucMengeF.WertEinheit = new WertEinheit(matPos.MengeFix.Wert, ucMengeV.WertEinheit.AktEinheit);
			}
            this.tbBemerkung.Text = matPos.Bemerkung;
            // Any state other than NonOptional checks the box. On save a checked box is written as
            // OptionalAndNonSelected, so another optional state comes back as that one.
            this.cbOptional.Checked = (matPos.OptionalSelected != PPS.Planung.Technologien.OptionalSelected.NonOptional && cbOptional.Enabled);
            #region Lieferant
            if (matPos.Lieferant != null)
            {
                lieferantenPicker1.Lieferant = matPos.Lieferant;
                ucLieferzeit.Protected = false;
            }
            else
            {
                // Without a supplier the picker is cleared and the lead time locked.
                // UpdateControls at the end still applies the article-type locks.
                lieferantenPicker1.Lieferant = null;
                ucLieferzeit.Protected = true;
            }
            #endregion
            #region Lieferzeit
            ucLieferzeit.WertEinheit = matPos.Lieferzeit;
            #endregion
            tbEKP.Value = matPos.EKP;
            if (matPos.IsDirektArtikel)
            {
                tbMaterialFaktor.Text = "";
                tbMaterialFaktor.Einheit = null;
            }
            else
            {
                WaWi.Artikel.Artikelstamm.Artikel a = WaWi.Artikel.Artikelstamm.Artikel.Load(matPos.VariantenID);
                if (a != null)
                {
                    tbBezeichnung2.Text = a.Beschreibung;
                    tbMaterialFaktor.WertEinheit = new WertEinheit(matPos.MaterialFaktor, a.BasisArtikel.PPSEinheit);
                }
            }
            cbBezugAufDurchführungen.Checked = matPos.MaterialBaugruppenBezug == MatBgBezug.BezugAufDurchführungen;
            cbBezugAufAusbringgröße.Checked = !cbBezugAufDurchführungen.Checked;
            cbKundenbeistellung.Checked = matPos.IsKundenbeistellung;
            // A stored place that is invalid for the flag or article type is set to 0 on the
            // passed position.
            if (!SetLagerPlatzInGUI(matPos.LagerplatzID, !matPos.IsDirektArtikel))
                matPos.LagerplatzID = 0;

            UpdateControls();
        }
        /// <summary>
        /// Limits the warehouse picker to customer-supplied or normal storage, matching the
        /// checkbox. It returns false when storage is off (direct article), when the lookup throws,
        /// or when the place's type does not match. Callers then store 0 as the place.
        /// </summary>
        private bool SetLagerPlatzInGUI(int lagerplatzID, bool lagerAn)
        {
            // The allowed types are rebuilt on every call, so exactly one type is allowed,
            // matching the checkbox state at the time of the call.
            ucLager.ZulässigeLagerTypen.Clear();
            if (cbKundenbeistellung.Checked)
                ucLager.ZulässigeLagerTypen.Add(LagerTyp.Kundenbeistelllager);
            else
                ucLager.ZulässigeLagerTypen.Add(LagerTyp.Normal);

            if (lagerAn)
            {
                // When storage is on, the warehouse controls are locked exactly when the material
                // picker is.
                ucLager.Protected = ucMaterialPicker.Protected;
                cobLager.Protected = ucMaterialPicker.Protected;
            }
            else
            {
                ucLager.Protected = true;
                cobLager.Protected = true;
                ucLager.Lagerplatz = null;
                return false;
            }
            // An ID of 0 or below clears the area and still counts as valid.
            if (lagerplatzID > 0)
            {
                // An ID above 0 is resolved to a place: first from the picker's current place,
                // otherwise through LagerManager.
                LagerPlatz lagerplatz = null;
                // The place already shown is reused when the ID matches, which avoids a second
                // lookup.
                if (ucLager.Lagerplatz != null && ucLager.Lagerplatz.ID == lagerplatzID)
                {
                    lagerplatz = ucLager.Lagerplatz;
                }
                else
                {
                    // Any exception from the lookup counts as an invalid place: the picker is
                    // cleared and false is returned.
                    try
                    {
                        lagerplatz = LagerManager.GetLagerPlatz(lagerplatzID);
                    }
                    catch
                    {
                        ucLager.Lagerplatz = null;
                        return false;
                    }
                }

                if (lagerplatz != null)
                {
                    // Rejects a place whose area has the wrong type. Example: the checkbox is
                    // checked and the place lies in a Normal area; the picker is cleared and false
                    // is returned.
                    if (cbKundenbeistellung.Checked && lagerplatz.LagerBereich.LagerTyp != LagerTyp.Kundenbeistelllager
                        || cbKundenbeistellung.Checked == false && lagerplatz.LagerBereich.LagerTyp != LagerTyp.Normal)
                    {
                        ucLager.Lagerplatz = null;
                        return false;
                    }
                    // Only a place that passed every check is shown in the picker.
                    ucLager.Lagerplatz = lagerplatz;
                    // The combo shows the place's name only for a default place.
                    if (!lagerplatz.IsDefault)
                        cobLager.Text = "";
                    else
                        cobLager.Text = lagerplatz.ToString();
                }
            }
            else
                ucLager.LagerBereich = null;
            return true;
        }

        #endregion



	    /// <summary>
	    /// Simple wrapper. Code sets it to true around changes made by the program so that the
	    /// category handler ignores them.
	    /// </summary>
	    private bool Loading
	    {
	        get { return isLoading; }
	        set { isLoading = value; }
	    }

	    /// <summary>
	    /// Loaded once per dialog and reused for all decimal-place settings.
	    /// </summary>
	    private ZephirEinrichtung aktEinrichtung
        {
            get 
            {
                if (einrichtung != null)
                    return einrichtung;
                // The assignment also returns the loaded value. If GetEinrichtung returns null,
                // the next access loads again.
                return einrichtung = ZephirEinrichtung.GetEinrichtung();
            }
        }
        #region Properties

        /// <summary>
        /// Gibt die Daten vom ausgewählten Material zurück
        /// </summary>
        public PPS.Betriebsmittel.Material GewähltesMaterial
        {
            // Read live from the picker on each access, not stored at save time.
            get { return this.ucMaterialPicker.Material; }
        }


        /// <summary>
        /// Null in MaterialPosition mode and in new mode before the first Save. After that, a
        /// subscriber of AddEigenleistungHandler gets the object just written.
        /// </summary>
        public EigenleistungMaterial EigenMaterial
        {
            get { return this.eigenMaterial; }
        }

        public PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition MaterialPosition
        {
            get { return this.materialPosition; }
        }

        /// <summary>
        /// Drives the locks in UpdateControls and the branch chosen in ucMaterialPicker_Validating.
        /// </summary>
        public bool DirektArtikel
        {
            get { return ucMaterialPicker.DirektArtikel; }
        }
        #endregion

        #region Eventhandler
        
		/// <summary>
		/// The designer also sets this button's CausesValidation to false, so a field whose
		/// Validating cancels, such as a negative lead time, does not block cancelling.
		/// </summary>
		private void buAbbrechen_Click(object sender, System.EventArgs e)
        {			
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion
 
	    /// <summary>
	    /// Resets values but keeps the units chosen so far. A standard quantity unit is created
	    /// only where none exists, so consecutive entries keep their unit.
	    /// </summary>
	    private void DialogLeeren()
	    {
	        // Loading stays true while the combo index and quantities are reset, so the category
	        // handler does not run against the cleared values.
	        Loading = true;
            ucMaterialPicker.PickerLeeren();
            // The customer-supplied flag starts unchecked and locked. A material must be picked
            // before it can be set.
            cbKundenbeistellung.Checked = false;
	        cbKundenbeistellung.Protected = true;
	        tbBezeichnung2.Text = "";
	        if (ucMengeF.WertEinheit == null)
	            ucMengeF.WertEinheit = new WertEinheit(EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge));
	        else
	            ucMengeF.Wert = 0;
	        if (ucMengeV.WertEinheit == null)
	            ucMengeV.WertEinheit = new WertEinheit(EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge));
	        else
	            ucMengeV.Wert = 0;
	        tbBemerkung.Text = "";
	        cbOptional.Checked = false;
	        cbBezugAufAusbringgröße.Checked = true;
	        // Lead time is reset to 0 in the unit returned by GetEinheitByID(14).
	        ucLieferzeit.WertEinheit = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(14));
	        lieferantenPicker1.Lieferant = null;
	        // Selects the standard quantity category only when nothing is selected yet.
	        if ((cobKategorie.SelectedIndex == -1) && EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge).ID < cobKategorie.Items.Count)
	            cobKategorie.SelectedIndex = EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge).ID - 1;
	        tbEKP.Text = "";
	        // The factor is reset to 0 and its unit removed; a stock article's PPS unit is
	        // assigned again when a material is picked.
	        tbMaterialFaktor.Wert = 0;
	        tbMaterialFaktor.Einheit = null;
	        Loading = false;
	    }

        /// <summary>
        /// For direct articles, supplier, lead time, price and category are typed in and the factor
        /// is locked. For stock articles these come from the article in
        /// ucMaterialPicker_Validating, so they are locked and the factor value is editable while
        /// its unit is not.
        /// </summary>
        private void UpdateControls()
        {
            // Both branches lock and unlock the picker, quantities, reference, remark, optional
            // and customer-supplied controls the same way. They differ only in supplier, lead
            // time, price, factor and category.
            if (DirektArtikel)
            {
                ucMaterialPicker.Protected = false;
                ucMengeV.Protected = false;
                ucMengeF.Protected = false;
                cbBezugAufAusbringgröße.Protected = false;
                cbBezugAufDurchführungen.Protected = false;
                tbBemerkung.Protected = false;
                cbOptional.Protected = false;
                this.lieferantenPicker1.Protected = false;
                this.ucLieferzeit.Protected = false;
                this.tbEKP.Protected = false;
                this.tbMaterialFaktor.Protected = true;
                cobKategorie.Protected = false;
                cbKundenbeistellung.Protected = false;
            }
            else
            {
                ucMaterialPicker.Protected = false;
                ucMengeV.Protected = false;
                ucMengeF.Protected = false;
                cbBezugAufAusbringgröße.Protected = false;
                cbBezugAufDurchführungen.Protected = false;
                tbBemerkung.Protected = false;
                cbOptional.Protected = false;
                this.lieferantenPicker1.Protected = true;
                this.ucLieferzeit.Protected = true;
                this.tbEKP.Protected = true;
                this.tbMaterialFaktor.Protected = false;
                // For stock articles only the factor's unit combo is locked, so its unit stays the
                // article's PPS unit while the value can be typed.
                this.tbMaterialFaktor.ComboboxProtected = true;
                this.cobKategorie.Protected = true;
                cbKundenbeistellung.Protected = false;
            }
        }
        /// <summary>
        /// Tag holds the current state that buErweitern_Click toggles. Collapsed height hides the
        /// lower controls. Image 2 is the up arrow and image 3 the down arrow.
        /// </summary>
        private void ExpandDialog(bool bExpand)
	    {
	        if (bExpand)
	        {
	            // Expanded height 399 shows every control in the group box. The collapsed height
	            // 281 cuts off everything below the buttons.
	            this.ClientSize = new System.Drawing.Size(594, 399);
	            buErweitern.Text = "verringern".Translate();
	            buErweitern.ImageIndex = 2;
	            // Tag must always hold a bool, because buErweitern_Click casts it without a check.
	            buErweitern.Tag = true;
	        }
	        else
	        {
	            this.ClientSize = new System.Drawing.Size(594, 281);
	            buErweitern.Text = "erweitern".Translate();
	            buErweitern.ImageIndex = 3;
	            buErweitern.Tag = false;
	        }
	    }

        /// <summary>
        /// Wenn auf den Weiter-Button geklickt wird,
        /// Dann erfolgt die Überprüfung, ob die Pflichtfelder ausgefüllt sind.
        /// Wenn ja, dann wird das ausgewählte Material dem Arbeitsgang hinzugefügt
        /// und die Eingabemaske bereinigt.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buNächster_Click(object sender, System.EventArgs e)
        {
            // An empty designation ends the click without any message.
            if (ucMaterialPicker.Bezeichnung.Length == 0)
            {
                return;
            }

            // Blocked articles are refused only when the WaWi article ID is greater than 1.
            if (ucMaterialPicker.Material != null && ucMaterialPicker.Material.WaWiArtikel != null &&
                ucMaterialPicker.Material.WaWiArtikel.BasisArtikel != null &&
                ucMaterialPicker.Material.WaWiArtikel.BasisArtikel.ArtikelSperre &&
                ucMaterialPicker.Material.WaWiArtikel.ID > 1)
            {
                // The blocked check looks only at the base article of the picked material's WaWi
                // article.
                MessageBox.Show("Das ausgewählte Material ist gesperrt und kann deshalb dem Arbeitsgang nicht zugewiesen werden.".Translate(), "Hinweis".Translate(),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            # region ValidateData()
            // Validation covers only the quantity categories. The duplicate check that follows
            // applies only to a valid entry.
            if (ValidateData() == true)
            {
                // The duplicate check needs a picked material and a list to compare with, either
                // TechPos or the work step.
                if (ucMaterialPicker.Material != null && (this.TechPos != null || this.arbeitsgang != null))
                {
                    // The duplicate check runs only when the article differs from the one present
                    // when the dialog opened. Otherwise editing an entry would find itself in the
                    // list. Direct articles never count as duplicates.
                    if (ucMaterialPicker.Material.ID > 0 && ucMaterialPicker.Material.ID != alteArtikelID)
                    {
                        //  Material prüfen, falls kein direkt Artikel
                        if (this.TechPos != null) //Technologieposition bearbeiten
                        {
                            // alle Material- oder Eigenleistungspositionen durchlaufen
                            foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition m in this.TechPos.MaterialCollection)
                                if (m.Artikel != null && m.Artikel.ID == ucMaterialPicker.Material.ID && (!m.IsDirektArtikel) && !kollisionenIgnorierenVIDs.ContainsKey(m.VariantenID))
                                {
                                    // A match ends the click without saving, and the form keeps
                                    // its input for correction.
                                    MessageBox.Show("Das ausgewählte Material ist bereits in der Materialliste vorhanden.", "Hinweis".Translate());
                                    return;
                                }
                        }
                        else //Arbeitsgang bearbeiten
                        {
                            // For the work step's own materials the table of ignored variant IDs
                            // is not consulted; any stock article with the same ID blocks the
                            // save.
                            foreach (EigenleistungMaterial m in this.arbeitsgang.Eigenleistung.Materialien)
                                if ((!m.IsDirektArtikel) && m.Artikel != null && m.Artikel.ID == ucMaterialPicker.Material.ID)
                                {
                                    MessageBox.Show("Das ausgewählte Material ist bereits in der Materialliste vorhanden.", "Hinweis".Translate());
                                    return;
                                }
                        }
                    }
                }
                // Daten in ein Materialobjekt schreiben und hinzufügen
                Save();
                // The event fires in both modes, after the data has been written.
                if (AddEigenleistungHandler != null)
                    AddEigenleistungHandler(this, new EventArgs());
                // Check: wenn bearbeitet wurde, dann Dialogergebnis setzen
        		if (this.isNew == false)
				{
                    // Setting DialogResult and calling Close ends an edit. Execution continues
                    // after Close, so DialogLeeren below runs in both modes.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                // Dialog leeren
                DialogLeeren();

                // Focus auf Picker
                ucMaterialPicker.Select();
                ucMaterialPicker.Focus();
            }
            # endregion // ValidateData() == true
            else
            {
			    // Reached only when ValidateData fails, that is when a quantity is outside the
			    // selected category.
			    MessageBox.Show("Die Einheiten der variablen- oder fixen Menge sind verschieden!".Translate(), "Hinweis".Translate(), 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);	
            }
        }

        /// <summary>
        /// Prüft die eingegebenen Daten.
        /// </summary>
        /// <returns> 
        /// true, wenn die Abfragekriterien erfüllt sind
        /// false, wenn nicht 
        /// </returns>
        private bool ValidateData()
        {
           
            // Item index plus 1 is the category ID. Example: index 0 means category 1. Both
            // quantity controls must be in the selected category.
            int index = cobKategorie.SelectedIndex + 1;

            #region // verschiedene Einheiten
            // Example: with index 2 selected the category ID is 3. Both controls must report
            // category ID 3; otherwise false is returned and nothing is saved.
            if ((ucMengeV.EinheitKategorie.ID != index) || (ucMengeF.EinheitKategorie.ID != index))
            {
                return false;
            }
            #endregion

            // Falls alles stimmt wird true zurück gegebe.
            return true;
        }
        /// <summary>
        /// Die eingegebenen Daten aus dem Dialog in die
        /// übergebene Materialposition schreiben
        /// </summary>
        ///
        /// <param name="matPos">
        /// Die MaterialPosition, die mit den Daten gefüllt wird
        /// </param>
        private void DatenAusDialog(PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition matPos)
        {
            // Fills a MaterialPosition. Unlike the EigenleistungMaterial overload, it first aligns
            // the units of the two quantities.
            if (matPos == null)
                throw new ArgumentNullException();

            #region Ermittlung der variablen und fixen Mengen

            // The adjustments below change the AktEinheit of these objects, and matPos then stores
            // them.
            WertEinheit varMenge = ucMengeV.WertEinheit;
            WertEinheit fixMenge = ucMengeF.WertEinheit;

            #region 1. Var. Menge
            // Unit alignment before storing. A zero quantity takes the other quantity's unit. When
            // both are non-zero, both are converted to the unit their sum is expressed in, so
            // MengeVar and MengeFix always share one unit.
            if (varMenge.Wert == 0) // Fall A)
            {
                // Example: variable 0 g and fixed 2 kg. The variable quantity takes kg, so 0 kg
                // and 2 kg are stored.
                varMenge.AktEinheit = fixMenge.AktEinheit;
            }
            #endregion

            #region 2. Fixe Menge
            if (fixMenge.Wert == 0) // Fall A
            {
                fixMenge.AktEinheit = varMenge.AktEinheit;
            }
            #endregion

            #region 3. Angleichung der Einheiten

            // Example: 500 g variable and 2 kg fixed. If the sum comes out in kg, both are
            // converted to it, and 0.5 kg and 2 kg are stored.
            if (varMenge.Wert != 0 && fixMenge.Wert != 0)
            {
                WertEinheit tmp = varMenge + fixMenge;
                varMenge.ConvertTo(tmp.AktEinheit);
                fixMenge.ConvertTo(tmp.AktEinheit);
            }

            #endregion
            
            matPos.MengeVar = varMenge;
            matPos.MengeFix = fixMenge;
            
            #endregion

            // Bezug auslesen 
            if (cbBezugAufDurchführungen.Checked)
            {
                matPos.MaterialBaugruppenBezug = MatBgBezug.BezugAufDurchführungen;
            }
            else if (cbBezugAufAusbringgröße.Checked)
            {
                matPos.MaterialBaugruppenBezug = MatBgBezug.BezugAufAusbringgröße;
            }
            else
            {
                // At least one reference basis must be checked. Otherwise nothing is written past
                // the quantities.
                throw new ApplicationException("Es muss eine Auswahl getroffen werden auf was sich die variable Menge bezieht!".Translate());
            }

            matPos.Bemerkung = tbBemerkung.Text;
            // Only two states are ever written: OptionalAndNonSelected when checked and
            // NonOptional otherwise.
            matPos.OptionalSelected = cbOptional.Checked ? PPS.Planung.Technologien.OptionalSelected.OptionalAndNonSelected : PPS.Planung.Technologien.OptionalSelected.NonOptional;
            PPS.Betriebsmittel.Material material = ucMaterialPicker.Material;
            // Stores the material's ID, or 1 when the picker has no Material.
            matPos.VariantenID = material != null ? material.ID : 1;
            // The picker's designation text is stored for every article, not only for direct ones.
            matPos.DirektArtikelBezeichnung = ucMaterialPicker.Bezeichnung;
            matPos.IsDirektArtikel = ucMaterialPicker.DirektArtikel;
            matPos.Lieferzeit = ucLieferzeit.WertEinheit;
            matPos.Lieferant = lieferantenPicker1.Lieferant;
            matPos.EKP = tbEKP.Value;
            matPos.MaterialFaktor = tbMaterialFaktor.Wert;
            matPos.IsKundenbeistellung = cbKundenbeistellung.Checked;
            matPos.MaterialBaugruppenBezug = cbBezugAufDurchführungen.Checked ? MatBgBezug.BezugAufDurchführungen : MatBgBezug.BezugAufAusbringgröße;

            // The place is stored only if it still passes SetLagerPlatzInGUI for the current flag
            // and article type. Otherwise 0 is stored. The call also refreshes the picker.
            int lagerplatzID = ucLager.Lagerplatz == null ? 0 : ucLager.Lagerplatz.ID;
            if (lagerplatzID == 0 || !SetLagerPlatzInGUI(lagerplatzID, !matPos.IsDirektArtikel))
                matPos.LagerplatzID = 0;
            else
                matPos.LagerplatzID = lagerplatzID;
        }

        /// <summary>
        /// Same fields as the MaterialPosition overload, but the quantities are stored as the
        /// controls return them, without unit alignment, and the optional state is a plain bool.
        /// </summary>
        private void DatenAusDialog(EigenleistungMaterial eigMat)
        {
            if (eigMat == null)
                throw new ArgumentNullException();

            eigMat.MengeVar = ucMengeV.WertEinheit;
            eigMat.MengeFix = ucMengeF.WertEinheit;


            // Bezug auslesen 
            if (cbBezugAufDurchführungen.Checked)
            {
                eigMat.MaterialBaugruppenBezug = MatBgBezug.BezugAufDurchführungen;
            }
            else if (cbBezugAufAusbringgröße.Checked)
            {
                eigMat.MaterialBaugruppenBezug = MatBgBezug.BezugAufAusbringgröße;
            }
            else
            {
                throw new ApplicationException("Es muss eine Auswahl getroffen werden auf was sich die variable Menge bezieht!".Translate());
            }

            eigMat.Bemerkung = tbBemerkung.Text;
            // Stored as checked. A hidden, unchecked optional box therefore writes false.
            eigMat.IsOptional = cbOptional.Checked;
            PPS.Betriebsmittel.Material material = ucMaterialPicker.Material;
            eigMat.VariantenID = material != null ? material.ID : 1;
            eigMat.DirektArtikelBezeichnung = ucMaterialPicker.Bezeichnung;
            eigMat.IsDirektArtikel = ucMaterialPicker.DirektArtikel;
            eigMat.Lieferzeit = ucLieferzeit.WertEinheit;
            eigMat.Lieferant = lieferantenPicker1.Lieferant;
            eigMat.EKP = tbEKP.Value;
            eigMat.MaterialFaktor = tbMaterialFaktor.Wert;
            eigMat.IsKundenbeistellung = cbKundenbeistellung.Checked;
            eigMat.MaterialBaugruppenBezug = cbBezugAufDurchführungen.Checked ? MatBgBezug.BezugAufDurchführungen : MatBgBezug.BezugAufAusbringgröße;

            // The same warehouse rule as the MaterialPosition overload: the place is kept only if
            // SetLagerPlatzInGUI still accepts it, otherwise 0 is stored.
            int lagerplatzID = ucLager.Lagerplatz == null ? 0 : ucLager.Lagerplatz.ID;
            if (lagerplatzID == 0 || !SetLagerPlatzInGUI(lagerplatzID, !eigMat.IsDirektArtikel))
                eigMat.LagerplatzID = 0;
            else
                eigMat.LagerplatzID = lagerplatzID;
        }

        /// <summary>
        /// materialPosition wins over eigenMaterial. In new mode each save creates a fresh
        /// EigenleistungMaterial, which EigenMaterial exposes to the AddEigenleistungHandler
        /// subscriber.
        /// </summary>
        private void Save()
        {
            // The MaterialPosition is written in place, and no new object is created.
            if (this.materialPosition != null)
            {
                DatenAusDialog(this.materialPosition);
            }
            else
            {
                // Edit mode updates the passed EigenleistungMaterial in place. Otherwise a new
                // object is created.
                if (this.isNew || this.eigenMaterial == null)
                {
                    this.eigenMaterial = new EigenleistungMaterial();
                }
                // The link to the work step's Eigenleistung is set before the dialog data is
                // copied.
                this.eigenMaterial.EigenleistungID = this.eigenleistung.EigenleistungID;
                DatenAusDialog(this.eigenMaterial);
            }
        }

        /// <summary>
        /// Toggles between expanded and collapsed, based on the bool stored in Tag.
        /// </summary>
        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            this.ExpandDialog((bool) this.buErweitern.Tag == false);
        } 

	    /// <summary>
	    /// Ignored while loading, so programmatic selection does not replace quantity units.
	    /// </summary>
	    private void cobKategorie_SelectedIndexChanged(object sender, System.EventArgs e)
	    {
            if (!Loading)
            {
                // Both quantity controls get the same category, which keeps ValidateData satisfied
                // for entries made through the combo.
                ucMengeV.EinheitKategorie = (EinheitKategorie)this.cobKategorie.SelectedItem;
                ucMengeF.EinheitKategorie = (EinheitKategorie)this.cobKategorie.SelectedItem;
            }
	    }

        /// <summary>
        /// Standard pattern: the container owns the image list and other components created in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			if(disposing && this.components != null)
            {
				this.components.Dispose();
			}
			base.Dispose(disposing);
        }
        #region Vom Designer generierter Code

        /// <summary>
        /// Designer layout. Every control sits in gbCollapseGroupBox, so shrinking ClientSize hides
        /// the lower rows. It wires the change and validating handlers of the quantities, radio
        /// buttons, pickers, lead time, category combo and customer-supplied checkbox. ucMengeF
        /// gets no ContentChanged handler, so the per-step total follows only the variable
        /// quantity.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AGMaterialDialog));
            this.ucMengeV = new EinheitenControl();
            this.ucMengeF = new EinheitenControl();
            this.label1 = new ZephirLabel();
            this.buNächster = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.label5 = new ZephirLabel();
            this.gbCollapseGroupBox = new System.Windows.Forms.GroupBox();
            this.zephirLabel8 = new ZephirLabel();
            this.zephirLabel7 = new ZephirLabel();
            this.cobLager = new ZephirComboBox();
            this.ucLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.cbKundenbeistellung = new ZephirCheckBox();
            this.labelProAusbringmenge = new ZephirLabel();
            this.ucMengeVproAG = new EinheitenControl();
            this.tbMaterialFaktor = new EinheitenControl();
            this.zephirLabel1 = new ZephirLabel();
            this.tbBezeichnung2 = new ZephirTextBox();
            this.lMaterialfaktor = new System.Windows.Forms.Label();
            this.buErweitern = new ZephirButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cbBezugAufDurchführungen = new ZephirRadioButton();
            this.label2 = new ZephirLabel();
            this.cbOptional = new ZephirCheckBox();
            this.label3 = new ZephirLabel();
            this.label4 = new ZephirLabel();
            this.tbBemerkung = new ZephirTextBox();
            this.ucMaterialPicker = new MaterialPicker();
            this.lieferantenPicker1 = new LieferantenPicker();
            this.zephirLabel2 = new ZephirLabel();
            this.ucLieferzeit = new EinheitenControl();
            this.zephirLabel3 = new ZephirLabel();
            this.tbEKP = new DecimalTextBox();
            this.zephirLabel5 = new ZephirLabel();
            this.zephirLabel4 = new ZephirLabel();
            this.cobKategorie = new ZephirComboBox();
            this.zephirLabel6 = new ZephirLabel();
            this.cbBezugAufAusbringgröße = new ZephirRadioButton();
            this.gbCollapseGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ucMengeV
            // 
            this.ucMengeV.ComboboxProtected = false;
            this.ucMengeV.EinheitenListe = null;
            this.ucMengeV.Location = new System.Drawing.Point(104, 71);
            this.ucMengeV.Name = "ucMengeV";
            this.ucMengeV.Protected = false;
            this.ucMengeV.Size = new System.Drawing.Size(152, 24);
            this.ucMengeV.TabIndex = 0x2;
            this.ucMengeV.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengeV.TextboxProtected = false;
            this.ucMengeV.TextboxProtectedSperre = false;
            this.ucMengeV.ContentChanged += new System.EventHandler(this.ucMengeV_ContentChanged);
            // 
            // ucMengeF
            // 
            this.ucMengeF.ComboboxProtected = false;
            this.ucMengeF.EinheitenListe = null;
            this.ucMengeF.Location = new System.Drawing.Point(104, 96);
            this.ucMengeF.Name = "ucMengeF";
            this.ucMengeF.Protected = false;
            this.ucMengeF.Size = new System.Drawing.Size(152, 24);
            this.ucMengeF.TabIndex = 0x3;
            this.ucMengeF.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengeF.TextboxProtected = false;
            this.ucMengeF.TextboxProtectedSperre = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 24);
            this.label1.TabIndex = 6;
            this.label1.Text = "Artikel";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buNächster
            // 
            this.buNächster.Location = new System.Drawing.Point(418, 242);
            this.buNächster.Name = "buNächster";
            this.buNächster.Size = new System.Drawing.Size(80, 24);
            this.buNächster.TabIndex = 0xa;
            this.buNächster.Text = "Weiter";
            this.buNächster.Click += new System.EventHandler(this.buNächster_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.CausesValidation = false;
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(504, 242);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
            this.buAbbrechen.TabIndex = 0xb;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 156);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 15);
            this.label5.TabIndex = 0xb;
            this.label5.Text = "Kurztext";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbCollapseGroupBox
            // 
            this.gbCollapseGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCollapseGroupBox.Controls.Add(this.zephirLabel8);
            this.gbCollapseGroupBox.Controls.Add(this.zephirLabel7);
            this.gbCollapseGroupBox.Controls.Add(this.cobLager);
            this.gbCollapseGroupBox.Controls.Add(this.ucLager);
            this.gbCollapseGroupBox.Controls.Add(this.cbKundenbeistellung);
            this.gbCollapseGroupBox.Controls.Add(this.labelProAusbringmenge);
            this.gbCollapseGroupBox.Controls.Add(this.ucMengeVproAG);
            this.gbCollapseGroupBox.Controls.Add(this.tbMaterialFaktor);
            this.gbCollapseGroupBox.Controls.Add(this.zephirLabel1);
            this.gbCollapseGroupBox.Controls.Add(this.tbBezeichnung2);
            this.gbCollapseGroupBox.Controls.Add(this.lMaterialfaktor);
            this.gbCollapseGroupBox.Controls.Add(this.buErweitern);
            this.gbCollapseGroupBox.Controls.Add(this.cbBezugAufDurchführungen);
            this.gbCollapseGroupBox.Controls.Add(this.label2);
            this.gbCollapseGroupBox.Controls.Add(this.cbOptional);
            this.gbCollapseGroupBox.Controls.Add(this.label3);
            this.gbCollapseGroupBox.Controls.Add(this.label4);
            this.gbCollapseGroupBox.Controls.Add(this.ucMengeV);
            this.gbCollapseGroupBox.Controls.Add(this.ucMengeF);
            this.gbCollapseGroupBox.Controls.Add(this.tbBemerkung);
            this.gbCollapseGroupBox.Controls.Add(this.label5);
            this.gbCollapseGroupBox.Controls.Add(this.ucMaterialPicker);
            this.gbCollapseGroupBox.Controls.Add(this.label1);
            this.gbCollapseGroupBox.Controls.Add(this.buNächster);
            this.gbCollapseGroupBox.Controls.Add(this.buAbbrechen);
            this.gbCollapseGroupBox.Controls.Add(this.lieferantenPicker1);
            this.gbCollapseGroupBox.Controls.Add(this.zephirLabel2);
            this.gbCollapseGroupBox.Controls.Add(this.ucLieferzeit);
            this.gbCollapseGroupBox.Controls.Add(this.zephirLabel3);
            this.gbCollapseGroupBox.Controls.Add(this.tbEKP);
            this.gbCollapseGroupBox.Controls.Add(this.zephirLabel5);
            this.gbCollapseGroupBox.Controls.Add(this.zephirLabel4);
            this.gbCollapseGroupBox.Controls.Add(this.cobKategorie);
            this.gbCollapseGroupBox.Controls.Add(this.zephirLabel6);
            this.gbCollapseGroupBox.Controls.Add(this.cbBezugAufAusbringgröße);
            this.gbCollapseGroupBox.Location = new System.Drawing.Point(2, 0);
            this.gbCollapseGroupBox.Name = "gbCollapseGroupBox";
            this.gbCollapseGroupBox.Size = new System.Drawing.Size(594, 391);
            this.gbCollapseGroupBox.TabIndex = 0x11;
            this.gbCollapseGroupBox.TabStop = false;
            // 
            // zephirLabel8
            // 
            this.zephirLabel8.AutoSize = true;
            this.zephirLabel8.Location = new System.Drawing.Point(8, 128);
            this.zephirLabel8.Name = "zephirLabel8";
            this.zephirLabel8.Size = new System.Drawing.Size(81, 15);
            this.zephirLabel8.TabIndex = 0x2c;
            this.zephirLabel8.Text = "Bezug Menge";
            this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel7
            // 
            this.zephirLabel7.AutoSize = true;
            this.zephirLabel7.Location = new System.Drawing.Point(7, 365);
            this.zephirLabel7.Name = "zephirLabel7";
            this.zephirLabel7.Size = new System.Drawing.Size(92, 15);
            this.zephirLabel7.TabIndex = 0x2b;
            this.zephirLabel7.Text = "Entnahmelager";
            this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobLager
            // 
            this.cobLager.BackColor = System.Drawing.Color.Beige;
            this.cobLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobLager.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobLager.Location = new System.Drawing.Point(400, 362);
            this.cobLager.Name = "cobLager";
            this.cobLager.Protected = true;
            this.cobLager.Size = new System.Drawing.Size(161, 23);
            this.cobLager.TabIndex = 0x2a;
            this.cobLager.TabStop = false;
            // 
            // ucLager
            // 
            this.ucLager.LagerAuswahlAusInventur = false;
            this.ucLager.Location = new System.Drawing.Point(104, 363);
            this.ucLager.Name = "ucLager";
            this.ucLager.Protected = true;
            this.ucLager.Size = new System.Drawing.Size(288, 21);
            this.ucLager.TabIndex = 0x27;
            this.ucLager.TabStop = false;
            // 
            // cbKundenbeistellung
            // 
            this.cbKundenbeistellung.AutoSize = true;
            this.cbKundenbeistellung.Location = new System.Drawing.Point(104, 250);
            this.cbKundenbeistellung.Name = "cbKundenbeistellung";
            this.cbKundenbeistellung.Protected = true;
            this.cbKundenbeistellung.Size = new System.Drawing.Size(130, 19);
            this.cbKundenbeistellung.TabIndex = 8;
            this.cbKundenbeistellung.TabStop = false;
            this.cbKundenbeistellung.Text = "Kundenbeistellung";
            this.cbKundenbeistellung.CheckedChanged += new System.EventHandler(this.cbKundenbeistellung_CheckedChanged);
            // 
            // labelProAusbringmenge
            // 
            this.labelProAusbringmenge.AutoSize = true;
            this.labelProAusbringmenge.Location = new System.Drawing.Point(469, 74);
            this.labelProAusbringmenge.Name = "labelProAusbringmenge";
            this.labelProAusbringmenge.Size = new System.Drawing.Size(116, 15);
            this.labelProAusbringmenge.TabIndex = 0x26;
            this.labelProAusbringmenge.Text = "pro Ausbringmenge";
            this.labelProAusbringmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMengeVproAG
            // 
            this.ucMengeVproAG.ComboboxProtected = true;
            this.ucMengeVproAG.EinheitenListe = null;
            this.ucMengeVproAG.Location = new System.Drawing.Point(312, 72);
            this.ucMengeVproAG.Name = "ucMengeVproAG";
            this.ucMengeVproAG.Protected = true;
            this.ucMengeVproAG.Size = new System.Drawing.Size(152, 24);
            this.ucMengeVproAG.TabIndex = 0x25;
            this.ucMengeVproAG.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengeVproAG.TextboxProtected = true;
            this.ucMengeVproAG.TextboxProtectedSperre = false;
            // 
            // tbMaterialFaktor
            // 
            this.tbMaterialFaktor.ComboboxProtected = false;
            this.tbMaterialFaktor.EinheitenListe = null;
            this.tbMaterialFaktor.Location = new System.Drawing.Point(400, 335);
            this.tbMaterialFaktor.Name = "tbMaterialFaktor";
            this.tbMaterialFaktor.Protected = false;
            this.tbMaterialFaktor.ShowBerechnenButton = false;
            this.tbMaterialFaktor.Size = new System.Drawing.Size(160, 23);
            this.tbMaterialFaktor.TabIndex = 0x24;
            this.tbMaterialFaktor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMaterialFaktor.TextboxProtected = false;
            this.tbMaterialFaktor.TextboxProtectedSperre = false;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(224, 42);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(88, 15);
            this.zephirLabel1.TabIndex = 0x23;
            this.zephirLabel1.Text = "Bezeichnung 2";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung2
            // 
            this.tbBezeichnung2.BackColor = System.Drawing.Color.Beige;
            this.tbBezeichnung2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung2.Location = new System.Drawing.Point(312, 41);
            this.tbBezeichnung2.Name = "tbBezeichnung2";
            this.tbBezeichnung2.Protected = true;
            this.tbBezeichnung2.ProtectedSperre = true;
            this.tbBezeichnung2.ReadOnly = true;
            this.tbBezeichnung2.Size = new System.Drawing.Size(272, 21);
            this.tbBezeichnung2.TabIndex = 0x22;
            this.tbBezeichnung2.TabStop = false;
            // 
            // lMaterialfaktor
            // 
            this.lMaterialfaktor.AutoSize = true;
            this.lMaterialfaktor.Location = new System.Drawing.Point(312, 338);
            this.lMaterialfaktor.Name = "lMaterialfaktor";
            this.lMaterialfaktor.Size = new System.Drawing.Size(80, 15);
            this.lMaterialfaktor.TabIndex = 0x21;
            this.lMaterialfaktor.Text = "Materialfaktor";
            // 
            // buErweitern
            // 
            this.buErweitern.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buErweitern.ImageIndex = 3;
            this.buErweitern.ImageList = this.imageList1;
            this.buErweitern.Location = new System.Drawing.Point(324, 242);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(88, 24);
            this.buErweitern.TabIndex = 0x9;
            this.buErweitern.Text = "erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "up.gif");
            this.imageList1.Images.SetKeyName(3, "down.gif");
            // 
            // cbBezugAufDurchführungen
            // 
            this.cbBezugAufDurchführungen.AutoSize = true;
            this.cbBezugAufDurchführungen.Location = new System.Drawing.Point(328, 126);
            this.cbBezugAufDurchführungen.Name = "cbBezugAufDurchführungen";
            this.cbBezugAufDurchführungen.Size = new System.Drawing.Size(221, 19);
            this.cbBezugAufDurchführungen.TabIndex = 5;
            this.cbBezugAufDurchführungen.Text = "Durchführungen des Arbeitsganges";
            this.cbBezugAufDurchführungen.CheckedChanged += new System.EventHandler(this.cbBezugAufDurchführungen_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(279, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 15);
            this.label2.TabIndex = 0x10;
            this.label2.Text = "=";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbOptional
            // 
            this.cbOptional.AutoSize = true;
            this.cbOptional.Location = new System.Drawing.Point(104, 226);
            this.cbOptional.Name = "cbOptional";
            this.cbOptional.Size = new System.Drawing.Size(132, 19);
            this.cbOptional.TabIndex = 7;
            this.cbOptional.Text = "Optionales Material";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 15);
            this.label3.TabIndex = 0xd;
            this.label3.Text = "Fixe Menge";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 15);
            this.label4.TabIndex = 0xc;
            this.label4.Text = "Variable Menge";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBemerkung
            // 
            this.tbBemerkung.AcceptsReturn = true;
            this.tbBemerkung.AcceptsTab = true;
            this.tbBemerkung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBemerkung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkung.HideSelection = false;
            this.tbBemerkung.Location = new System.Drawing.Point(104, 155);
            this.tbBemerkung.MaxLength = 255;
            this.tbBemerkung.Multiline = true;
            this.tbBemerkung.Name = "tbBemerkung";
            this.tbBemerkung.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBemerkung.Size = new System.Drawing.Size(480, 64);
            this.tbBemerkung.TabForwardHandling = false;
            this.tbBemerkung.TabIndex = 6;
            this.tbBemerkung.TabStop = false;
            // 
            // ucMaterialPicker
            // 
            this.ucMaterialPicker.Location = new System.Drawing.Point(104, 16);
            this.ucMaterialPicker.Name = "ucMaterialPicker";
            this.ucMaterialPicker.Size = new System.Drawing.Size(480, 24);
            this.ucMaterialPicker.TabIndex = 1;
            this.ucMaterialPicker.Validating += new System.ComponentModel.CancelEventHandler(this.ucMaterialPicker_Validating);
            this.ucMaterialPicker.AuswahlGeändert += new System.EventHandler(this.OnMaterialAuswahlGeändert);
            // 
            // lieferantenPicker1
            // 
            this.lieferantenPicker1.InStaffelpreiseRabatte = false;
            this.lieferantenPicker1.Location = new System.Drawing.Point(104, 279);
            this.lieferantenPicker1.Name = "lieferantenPicker1";
            this.lieferantenPicker1.Size = new System.Drawing.Size(456, 20);
            this.lieferantenPicker1.TabIndex = 0xc;
            this.lieferantenPicker1.Validating += new System.ComponentModel.CancelEventHandler(this.OnLieferantValidating);
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.AutoSize = true;
            this.zephirLabel2.Location = new System.Drawing.Point(7, 284);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(55, 15);
            this.zephirLabel2.TabIndex = 0x17;
            this.zephirLabel2.Text = "Lieferant";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucLieferzeit
            // 
            this.ucLieferzeit.ComboboxProtected = true;
            this.ucLieferzeit.EinheitenListe = null;
            this.ucLieferzeit.Location = new System.Drawing.Point(104, 305);
            this.ucLieferzeit.Name = "ucLieferzeit";
            this.ucLieferzeit.Protected = true;
            this.ucLieferzeit.ShowBerechnenButton = false;
            this.ucLieferzeit.Size = new System.Drawing.Size(144, 23);
            this.ucLieferzeit.TabIndex = 0xc;
            this.ucLieferzeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucLieferzeit.TextboxProtected = true;
            this.ucLieferzeit.TextboxProtectedSperre = false;
            this.ucLieferzeit.Validating += new System.ComponentModel.CancelEventHandler(this.OnLieferzeit_Validating);
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.AutoSize = true;
            this.zephirLabel3.Location = new System.Drawing.Point(7, 309);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(63, 15);
            this.zephirLabel3.TabIndex = 0x19;
            this.zephirLabel3.Text = "Vorlaufzeit";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbEKP
            // 
            this.tbEKP.BackColor = System.Drawing.SystemColors.Window;
            this.tbEKP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbEKP.Location = new System.Drawing.Point(400, 307);
            this.tbEKP.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbEKP.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbEKP.Name = "tbEKP";
            this.tbEKP.Size = new System.Drawing.Size(160, 21);
            this.tbEKP.TabIndex = 0xd;
            this.tbEKP.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.Location = new System.Drawing.Point(560, 306);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(28, 24);
            this.zephirLabel5.TabIndex = 0x1c;
            this.zephirLabel5.Text = "€";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.AutoSize = true;
            this.zephirLabel4.Location = new System.Drawing.Point(311, 311);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(75, 15);
            this.zephirLabel4.TabIndex = 0x1b;
            this.zephirLabel4.Text = "EKP/Einheit";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobKategorie
            // 
            this.cobKategorie.BackColor = System.Drawing.SystemColors.Window;
            this.cobKategorie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobKategorie.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobKategorie.Location = new System.Drawing.Point(104, 334);
            this.cobKategorie.Name = "cobKategorie";
            this.cobKategorie.Size = new System.Drawing.Size(145, 23);
            this.cobKategorie.TabIndex = 0xe;
            this.cobKategorie.SelectedIndexChanged += new System.EventHandler(this.cobKategorie_SelectedIndexChanged);
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.AutoSize = true;
            this.zephirLabel6.Location = new System.Drawing.Point(7, 339);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(59, 15);
            this.zephirLabel6.TabIndex = 0x20;
            this.zephirLabel6.Text = "Einheiten";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbBezugAufAusbringgröße
            // 
            this.cbBezugAufAusbringgröße.AutoSize = true;
            this.cbBezugAufAusbringgröße.Checked = true;
            this.cbBezugAufAusbringgröße.Location = new System.Drawing.Point(104, 126);
            this.cbBezugAufAusbringgröße.Name = "cbBezugAufAusbringgröße";
            this.cbBezugAufAusbringgröße.Size = new System.Drawing.Size(218, 19);
            this.cbBezugAufAusbringgröße.TabIndex = 4;
            this.cbBezugAufAusbringgröße.TabStop = true;
            this.cbBezugAufAusbringgröße.Text = "Ausbringeinheit des Arbeitsganges";
            this.cbBezugAufAusbringgröße.CheckedChanged += new System.EventHandler(this.cbBezugAufAusbringgröße_CheckedChanged);
            // 
            // AGMaterialDialog
            // 
            this.ClientSize = new System.Drawing.Size(598, 396);
            this.Controls.Add(this.gbCollapseGroupBox);
            this.Name = "AGMaterialDialog";
            this.Text = "Material hinzufügen";
            this.gbCollapseGroupBox.ResumeLayout(false);
            this.gbCollapseGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Switching the reference fires both radio handlers; the recalculation gives the same
        /// result either way.
        /// </summary>
        private void cbBezugAufAusbringgröße_CheckedChanged(object sender, EventArgs e)
        {
            ucMengeV_ContentChanged(sender, e);
        }

        private void cbBezugAufDurchführungen_CheckedChanged(object sender, EventArgs e)
        {
            ucMengeV_ContentChanged(sender, e);
        }

        /// <summary>
        /// Recomputes the per-work-step total and the enabled state of its controls from the
        /// variable quantity, the reference choice and ausbringmengeAG.
        /// </summary>
        private void ucMengeV_ContentChanged(object sender, EventArgs e)
        {
            // The "per output quantity" display only means something when the amount is based on
            // the output unit, so it is greyed out otherwise.
            labelProAusbringmenge.Enabled = cbBezugAufAusbringgröße.Checked;
            label2.Enabled = cbBezugAufAusbringgröße.Checked;
            ucMengeVproAG.Enabled = cbBezugAufAusbringgröße.Checked;
            // With the reference on executions, the total is removed, not just greyed out.
            if(cbBezugAufDurchführungen.Checked){
                ucMengeVproAG.WertEinheit = null;
            } else {
                // Without a Bearbeitungsmenge or a variable quantity, the per-unit value is shown
                // unmultiplied.
                if(ausbringmengeAG == null || ucMengeV.WertEinheit == null){
                    ucMengeVproAG.WertEinheit = ucMengeV.WertEinheit;
                } else {
                    // Shows the total for the work step. Example: 2 m per output unit times a
                    // Bearbeitungsmenge of 50 gives 100 m. When the amount is based on executions,
                    // the total is cleared because it does not apply.
                    ucMengeVproAG.WertEinheit = ucMengeV.WertEinheit * ausbringmengeAG.Wert;
                }
            }
        }

        /// <summary>
        /// Locks are re-applied after the supplier field is left.
        /// </summary>
        private void OnLieferantValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Also runs from ucMaterialPicker_Validating, so each article change ends with the
            // standard locks.
            UpdateControls();
        }

        /// <summary>
        /// A negative lead time keeps focus in the field.
        /// </summary>
        private void OnLieferzeit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling Validating keeps focus in the field until the value is 0 or more.
            if (ucLieferzeit.Wert < 0)
                e.Cancel = true;
        }

        /// <summary>
        /// Loading stays true while the article's category is put into cobKategorie, so
        /// cobKategorie_SelectedIndexChanged does not overwrite the quantities just set. It is
        /// reset before the warehouse is checked against the new article.
        /// </summary>
        private void ucMaterialPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Loading = true;
            // Only direct articles let the user choose the category. For stock articles it comes
            // from the PPS unit.
            this.cobKategorie.Protected = ucMaterialPicker.DirektArtikel ? false : true;
            // Stock-article defaults are loaded only when the selection really changed, not each
            // time focus leaves the picker.
            if (!ucMaterialPicker.DirektArtikel && materialChanged)
            {
                tbBezeichnung2.Text = "";
                PPS.Betriebsmittel.Material tmpmat = ucMaterialPicker.Material;
                // The article is loaded by the picked material's ID.
                WaWi.Artikel.Artikelstamm.Artikel art = WaWi.Artikel.Artikelstamm.Artikel.Load(tmpmat.ID);
                // A supplier from the article replaces the current one and unlocks the lead time.
                // Without one, the previous supplier remains in the picker.
                if (art.BasisArtikel.Lieferant != null)
                {
                    lieferantenPicker1.Lieferant = art.BasisArtikel.Lieferant;
                    ucLieferzeit.Protected = false;
                }
                tbBezeichnung2.Text = art.Beschreibung;
                // The lead time comes from the default variant's order lead time, or 0 in the
                // standard time unit.
                if (art.BasisArtikel.DefaultVariante.VorlaufBestellung != null){
                    ucLieferzeit.WertEinheit = new WertEinheit(art.BasisArtikel.DefaultVariante.VorlaufBestellung);
                }else{
                    ucLieferzeit.WertEinheit = new WertEinheit(0.0M, EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Zeit));
                }
                // Purchase price follows the article's EKP scheme. Any scheme not listed gives 0.
                if (art.BasisArtikel.EkpSchema == WaWi.Artikel.Artikelstamm.EkpSchema.ImmerLetzter)
                    tbEKP.Value = art.LetzterEKP;
                else if (art.BasisArtikel.EkpSchema == WaWi.Artikel.Artikelstamm.EkpSchema.ImmerDurchschnitt)
                    tbEKP.Value = art.DurchschnittEKP;
                else if (art.BasisArtikel.EkpSchema == WaWi.Artikel.Artikelstamm.EkpSchema.ImmerDurchschnittAllerEKP)
                    tbEKP.Value = art.DurchschnittAllerEKP;
                else if (art.BasisArtikel.EkpSchema == WaWi.Artikel.Artikelstamm.EkpSchema.EkpManuell)
                    tbEKP.Value = art.EKPmanuell;
                else if (art.BasisArtikel.EkpSchema == WaWi.Artikel.Artikelstamm.EkpSchema.ImmerEkpHauptlieferant)
                    tbEKP.Value = art.LetzterEKPHauptlief;
                else
                    tbEKP.Value = 0.00M;

                // The factor starts at 0 in the article's PPS unit.
                tbMaterialFaktor.WertEinheit = new WertEinheit(0, art.BasisArtikel.PPSEinheit);
                // The factor value is editable for stock articles. UpdateControls later locks only
                // its unit combo.
                tbMaterialFaktor.Protected = false;
                if (art.BasisArtikel.PPSEinheit != null)
                {
                    if (art.BasisArtikel.PPSEinheit.Kategorie == null)
                    {
                        // Without a category, only a notice is shown and the quantities keep their
                        // units.
                        ZephirEvents.Notification("In den Stammdaten des Materials wurde keine Einheit festgelegt!\nBitte legen Sie eine Einheit fest um mit diesem Material weiterarbeiten zu können!".Translate());
                    }
                    else
                    {
                        // If a quantity is in another category than the article's PPS unit, it is
                        // replaced. The variable quantity becomes 1 and the fixed quantity becomes
                        // 0, both in that unit.
                        if (ucMengeV.EinheitKategorie != art.BasisArtikel.PPSEinheit.Kategorie)
                            ucMengeV.WertEinheit = new WertEinheit(1.0M, art.BasisArtikel.PPSEinheit);
                        if (ucMengeF.EinheitKategorie != art.BasisArtikel.PPSEinheit.Kategorie)
                            ucMengeF.WertEinheit = new WertEinheit(0.0M, art.BasisArtikel.PPSEinheit);
                        // Set while Loading is true, so the handler does not push the category
                        // onto the quantities just set.
                        cobKategorie.SelectedIndex = (art.BasisArtikel.PPSEinheit.Kategorie).ID - 1;
                        // A missing fixed quantity is created at 0 in the PPS unit, so the zero
                        // check below can read it.
                        if (ucMengeF.WertEinheit == null)
                            ucMengeF.WertEinheit = new WertEinheit(0.0M, art.BasisArtikel.PPSEinheit);
                        // With both quantities at zero the variable quantity defaults to 1, so a
                        // freshly picked material never starts with no consumption.
                        if (ucMengeV.WertEinheit == null ||(ucMengeV.WertEinheit.Wert == 0 && ucMengeF.WertEinheit.Wert == 0))
                            ucMengeV.WertEinheit = new WertEinheit(1.0M, art.BasisArtikel.PPSEinheit);
                        // Both quantities are given the PPS unit itself, not just a unit of the
                        // same category.
                        ucMengeF.WertEinheit.AktEinheit = art.BasisArtikel.PPSEinheit;
                        ucMengeV.WertEinheit.AktEinheit = art.BasisArtikel.PPSEinheit;
                        // Example: 0.5 kg per output unit with a Bearbeitungsmenge of 200 shows
                        // 100 kg for the whole work step.
                        ucMengeVproAG.WertEinheit = ausbringmengeAG == null ? ucMengeV.WertEinheit : ucMengeV.WertEinheit * ausbringmengeAG.Wert;
                    }
                }
                else
                {
                    ZephirEvents.Notification("Das Material besitzt keine Einheit. Legen Sie diese fest um den Betriebsstoff verwenden zu können!".Translate());
                }

                // The customer-supplied checkbox gets the same lock state as the optional
                // checkbox.
                cbKundenbeistellung.Protected = cbOptional.Protected;
            }
            else if (ucMaterialPicker.DirektArtikel)
            {
                // A direct article has no second description and no factor, and the factor stays
                // locked.
                tbBezeichnung2.Text = "";
                // A new direct article with zero variable quantity starts at 1.
                if (materialChanged && isNew && ucMengeV.WertEinheit != null && ucMengeV.Wert == 0.0M)
                    ucMengeV.Wert = 1.0M;
                tbMaterialFaktor.Text = "";
                tbMaterialFaktor.Protected = true;
                tbMaterialFaktor.Einheit = null;
                // Same lock rule for the customer-supplied checkbox as in the stock-article
                // branch.
                cbKundenbeistellung.Protected = cbOptional.Protected;
            }
            // Runs UpdateControls last, so its locks override those set in this handler.
            OnLieferantValidating(sender, e);
            Loading = false;
            // Re-checks the chosen place against the new article. For a direct article it is
            // cleared.
            SetLagerPlatzInGUI(ucLager.Lagerplatz == null ? 0 : ucLager.Lagerplatz.ID, !ucMaterialPicker.DirektArtikel);
        }

        /// <summary>
        /// The flag is true only while this call runs, so defaults for supplier, lead time,
        /// purchase price, factor and units are loaded only when the selection really changed. They
        /// are not reloaded each time focus leaves the picker.
        /// </summary>
        private void OnMaterialAuswahlGeändert(object sender, EventArgs e)
        {
            materialChanged = true;
            // A fresh CancelEventArgs is passed, and its Cancel value is not read afterwards.
            ucMaterialPicker_Validating(sender, new System.ComponentModel.CancelEventArgs());
            materialChanged = false;
        }

        /// <summary>
        /// Escape cancels directly. The save key behaves like the OK/Weiter button with no sender.
        /// </summary>
        protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
        {

            // Escape only sets DialogResult. For a modally shown form this closes it. Returning
            // true marks the key as handled.
            if( keyData == ( Keys.Escape ) )
            {
                DialogResult = DialogResult.Cancel;
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Speichern))
            {
                buNächster_Click(null, null);
                return true;
            }

            // Every other key goes through the normal processing.
            return base.ProcessCmdKey( ref msg, keyData );
        }

        /// <summary>
        /// Passing 0 drops the chosen place, because the allowed warehouse type has just switched.
        /// </summary>
        private void cbKundenbeistellung_CheckedChanged(object sender, EventArgs e)
        {
            // Storage is on only while the warehouse picker is unlocked. For a direct article the
            // place therefore stays cleared and locked.
            SetLagerPlatzInGUI(0, !ucLager.Protected);
        }

        /// <summary>
        /// Same signature as EventHandler. The dialog always raises it with an empty EventArgs.
        /// </summary>
        public delegate void AddEigenleistungEventHandler(object sender, EventArgs e);
    }
}
