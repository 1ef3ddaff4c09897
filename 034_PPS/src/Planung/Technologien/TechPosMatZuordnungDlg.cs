/*
 * Shows a modal dialog that attaches either a material or a sub-assembly (Baugruppe) to a
 * technology position, or edits an existing sub-assembly assignment. A constructor records the
 * kind of assignment and the position, then Init builds the controls and shows only those that fit
 * that kind. The pickers' Validating handlers reject unusable choices and preset the quantity
 * units through SetControlEinheiten, and a read-only field mirrors the variable quantity scaled to
 * the work step. When the dialog closes with OK, OnClosing validates the input, checks for
 * duplicates against a table of collisions the caller allows, and writes quantities, remark,
 * optional flag and reference into a new or reused position. The caller reads that position
 * afterwards through the public properties.
 */
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PPS.Enumerations;
using Fenvito;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Planung.Arbeitsgänge;
using PPS.Betriebsmittel;

namespace PPS.Planung.Technologien
{
    public class TechPosMatZuordnungDlg : ZephirDialog
    {
        private System.Windows.Forms.GroupBox gbZuordnung;
        private ZephirLabel lbArt;
        private ZephirLabel lbMenge;
        private ZephirLabel label1;
        private EinheitenControl ucMengefix;
        private EinheitenControl ucMengeVar;
        private TechnologiePicker uctechnologie;
        private MaterialPicker ucMaterial;
        private ZephirLabel label3;
        private ZephirTextBox tbBemerkung;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private ZephirCheckBox ucEigenfertigung;
        private ZephirCheckBox ucLagerentnahme;
        private ZephirCheckBox cbOptional;
        private ZephirRadioButton cbBezugAufAusbringgröße;
        private ZephirRadioButton cbBezugAufDurchführungen;
        private ZephirLabel label2;

        /// <summary>
        /// Target position for a new assignment; stays null when the edit constructor is used.
        /// </summary>
        private TechnologiePosition techPos;
        /// <summary>
        /// Position used only by the edit path for its duplicate and containment checks.
        /// </summary>
        private TechnologiePosition techPosReferenz;
        /// <summary>
        /// Decides which controls Init shows and which branch OnClosing, CheckDialog and
        /// SetControlEinheiten take.
        /// </summary>
        private MatZuordnungArt art;
        private BaugruppenPosition bgPos;
        private MaterialPosition matPos;
        /// <summary>
        /// True for the new-record constructor; it controls whether SetControlEinheiten resets
        /// values or only units.
        /// </summary>
        private bool isnew;
        private DecimalTextBox tbMatFaktor;
        private ZephirLabel laEinheit;
        private ZephirCheckBox cbMatFaktor;
        private EinheitenControl ucMengeVarProAG;
        private ZephirLabel label4;
        private ZephirLabel laProAusbring;
        private ZephirLabel laProEinheit;

        /// <summary>
        /// Cache behind aktEinrichtung, filled on first read.
        /// </summary>
        private ZephirEinrichtung einrichtung;





        private ZephirEinrichtung aktEinrichtung
        {
            // Fetches the settings object on first access and stores it, so later reads return the
            // same instance.
            get
            {
                if (einrichtung != null) return einrichtung;
                return einrichtung = ZephirEinrichtung.GetEinrichtung();
            }
        }

        /// <returns>wenn eine Neuanlage vorgenommen wird, wird diese zurückgeliefert</returns>
        public MaterialPosition MaterialPosition
        {
            // Assigned only in OnClosing's material branch; it stays null if that branch returns
            // early on a duplicate or a missing techPos.
            get { return matPos; }
        }

        /// <summary>
        /// abgelehnte Kollision, kann bei Neuanlage bereits vorhanden sein
        /// </summary>
        public MatZuordnungBase IgnorierteKollision
        {
            // Set in OnClosing when an existing position with the same material or technology is
            // found and its key is in the ignore table; that position is then reused instead of
            // creating a new one.
            get { return this.ignorierteKollision; }
        }

        /// <returns>wenn eine Neuanlage vorgenommen wird, wird diese zurückgeliefert</returns>
        public BaugruppenPosition BaugruppenPosition
        {
            get { return bgPos; }
        }

        private MatZuordnungBase ignorierteKollision;


        /// <summary>
        /// Keyed by variant ID for materials and by Stammtechnologie ID for sub-assemblies; only
        /// ContainsKey is used on it, so any value stored under a key just marks that key as
        /// allowed.
        /// </summary>
        private Hashtable kollisionenIgnorierenMatZuo = new Hashtable();
        /// <summary>
        /// Standard-Konstruktor, der aber nicht genutzt werden darf, sondern nur in VS.NET bei Verwendung
        /// des collapsible Designers benutzt wird!!!
        /// </summary>
        public TechPosMatZuordnungDlg()
        {
            // Builds the controls so the designer can render the form; at run time this
            // constructor throws straight after.
            InitializeComponent();
            if (!DesignMode) throw new InvalidOperationException(Sprachtools.Translate("CTOR darf nicht aufgerufen werden!"));
        }

        /// <summary>
        /// c'tor für einen neuen Datensatz (Neuanlage)
        /// </summary>
        /// <param name="techPos">die Technologieposition, für die die Zuordnung vorgenommen werden soll</param>
        public TechPosMatZuordnungDlg(MatZuordnungArt art, TechnologiePosition techPos, Hashtable kollisionenIgnorierenMatZuo)
        {
            // art and techPos must be set before Init, because Init branches on art.
            this.art = art;
            this.techPos = techPos;
            isnew = true;

            // bgPos and matPos are still null here, so Init leaves the quantity fields empty.
            Init();

            // In new-record mode OK reads "Weiter" and Cancel reads "Schließen".
            this.OkButton.Text = Sprachtools.Translate("Weiter");
            this.AbbrechenButton.Text = Sprachtools.Translate("Schließen");

            // A null table is replaced by an empty one, so the ContainsKey calls in OnClosing need
            // no null check.
            this.kollisionenIgnorierenMatZuo = kollisionenIgnorierenMatZuo == null ? new Hashtable() : kollisionenIgnorierenMatZuo;
            cbBezugAufAusbringgröße.Checked = true;
        }


        /// <summary>
        /// c'tor für die bestehenden Daten der Technologie/Baugruppe, für die der Dialog geöffnet wird
        /// </summary>
        /// <param name="bgPos">die Baugruppenposition, die geändert werden soll</param>
        /// <param name="techPos">die Technologieposition, an die aufgehangen wurde</param>
        public TechPosMatZuordnungDlg(TechnologiePosition techPos, BaugruppenPosition bgPos, Hashtable kollisionenIgnorierenMatZuo)
        {
            // The edit constructor always handles a sub-assembly, and techPos stays null, so
            // ucMengeVar_ContentChanged mirrors the quantity unscaled.
            this.bgPos = bgPos;
            this.art = MatZuordnungArt.Baugruppe;

            this.isnew = false;

            this.techPosReferenz = techPos;

            this.kollisionenIgnorierenMatZuo = kollisionenIgnorierenMatZuo == null ? new Hashtable() : kollisionenIgnorierenMatZuo;

            // Init runs after bgPos is set so that it can fill the controls from the existing
            // position.
            Init();
        }


        /// <summary>
        /// Creates the controls, applies the decimal settings and then shows either the material or
        /// the technology picker with their matching options and labels, prefilling values from an
        /// existing position when one is set.
        /// </summary>
        private void Init()
        {
            InitializeComponent();

            EinrichtenPPS();

            // Clears the quantities; the picker's Validating handler later fills them in the unit
            // of the chosen material or technology.
            ucMengefix.WertEinheit = null;
            ucMengeVar.WertEinheit = null;
            ucMengeVarProAG.WertEinheit = null;

            if (art == MatZuordnungArt.Material)
            {
                this.Text = Sprachtools.Translate("Materialzuordnung");
                cbOptional.Text = Sprachtools.Translate("optionales Material");
                uctechnologie.Visible = false;
                uctechnologie.Enabled = false;
                ucMaterial.Visible = true;
                ucMaterial.Enabled = true;
                lbArt.Text = Sprachtools.Translate("Material");
                ucMaterial.User = Benutzerverwaltung.User.Current;

                this.ucEigenfertigung.Visible = false;
                this.ucLagerentnahme.Visible = false;


                cbMatFaktor.Visible = true;
                this.tbMatFaktor.Visible = true;
                laEinheit.Text = Sprachtools.Translate("");
                laEinheit.Visible = true;


                // Prefills from an existing material position; the unit label shows the base
                // article's PPS unit.
                if (matPos != null)
                {
                    this.ucMengefix.WertEinheit = matPos.MengeFix;
                    this.ucMengeVar.WertEinheit = matPos.GetMengeVar();
                    this.cbOptional.Checked = matPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected ||
                        matPos.OptionalSelected == OptionalSelected.OptionalAndSelected;

                    // The reference is set to Ausbringgröße before the radio buttons are read, so
                    // the Ausbringgröße button ends up checked.
                    matPos.MaterialBaugruppenBezug = MatBgBezug.BezugAufAusbringgröße;
                    this.cbBezugAufDurchführungen.Checked = matPos.MaterialBaugruppenBezug == MatBgBezug.BezugAufDurchführungen;
                    this.cbBezugAufAusbringgröße.Checked = matPos.MaterialBaugruppenBezug == MatBgBezug.BezugAufAusbringgröße;

                    this.tbBemerkung.Text = matPos.Bemerkung;
                    this.tbMatFaktor.Value = matPos.MaterialFaktor;

                    // A factor of exactly 0 counts as "no factor", so the checkbox is checked for
                    // any other value.
                    cbMatFaktor.Checked = matPos.MaterialFaktor != 0.0M; // nur der Standardwert entspricht false
                    laEinheit.Text = matPos.Artikel.BasisArtikel.PPSEinheit.ToString();
                }

                ucMaterial.Focus();

            }
            else if (art == MatZuordnungArt.Baugruppe)
            {
                this.Text = Sprachtools.Translate("Baugruppenzuordnung");
                cbOptional.Text = Sprachtools.Translate("optionale Baugruppe");
                ucMaterial.Visible = false;
                ucMaterial.Enabled = false;
                uctechnologie.Visible = true;
                uctechnologie.Enabled = true;
                lbArt.Text = Sprachtools.Translate("Technologie");
                uctechnologie.User = Benutzerverwaltung.User.Current;

                this.ucEigenfertigung.Visible = true;
                this.ucLagerentnahme.Visible = true;

                cbMatFaktor.Visible = false;
                this.tbMatFaktor.Visible = false;
                laEinheit.Text = Sprachtools.Translate("");
                laEinheit.Visible = false;


                if (bgPos != null)
                {
                    // The picker gets a Technologie built from the stored ID.
                    this.uctechnologie.Technologie = new Technologie(bgPos.TechnologieID);
                    this.ucMengefix.WertEinheit = bgPos.MengeFix;
                    this.ucMengeVar.WertEinheit = bgPos.GetMengeVar();
                    this.ucEigenfertigung.Checked = bgPos.CanEigenleistung;
                    this.ucLagerentnahme.Checked = bgPos.CanEinkauf;
                    this.cbOptional.Checked =
                        bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected ||
                        bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected;

                    // As in the material branch, the reference is forced to Ausbringgröße before
                    // the radio buttons are set.
                    bgPos.MaterialBaugruppenBezug = MatBgBezug.BezugAufAusbringgröße;
                    this.cbBezugAufDurchführungen.Checked = bgPos.MaterialBaugruppenBezug == MatBgBezug.BezugAufDurchführungen;
                    this.cbBezugAufAusbringgröße.Checked = bgPos.MaterialBaugruppenBezug == MatBgBezug.BezugAufAusbringgröße;

                    this.tbBemerkung.Text = bgPos.Bemerkung;
                }

                uctechnologie.Focus();
            }
        }

        /// <summary>
        /// All checks run only for an OK result; setting e.Cancel keeps the dialog open so the user
        /// can correct the input.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                // The lock check applies only to sub-assemblies; the unit check below applies
                // whenever Eigenfertigung is ticked.
                if (this.uctechnologie.Technologie != null && this.uctechnologie.Technologie.BasisArtikel != null)
                {
                    if (this.uctechnologie.Technologie.BasisArtikel.ArtikelSperre && art == MatZuordnungArt.Baugruppe)
                    {
                        MessageBox.Show(Sprachtools.Translate("Die ausgewählte Technologie ist gesperrt und kann deshalb dem Arbeitsgang nicht zugewiesen werden."),
                            Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        e.Cancel = true;
                        return;
                    }
                    // In-house production needs the output unit of the technology's last work step
                    // to match its lot-size unit.
                    if (this.ucEigenfertigung.Checked && this.uctechnologie.Technologie.EinheitenkonfliktLosgrößeLetzterAG())
                    {
                        MessageBox.Show(Sprachtools.Translate("Einheiten von Ausbringmenge des letzten Arbeitsganges und der Losgröße der Technologie sind verschieden."),
                            Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        e.Cancel = true;
                        return;

                    }
                }



                // CheckDialog signals bad input by throwing ApplicationException, which is caught
                // below and cancels the close; other exception types are not caught here.
                try
                {
                    if (CheckDialog())
                    {
                        if (art == MatZuordnungArt.Material)
                        {

                            if (isnew)
                            {
                                if (techPos != null)
                                {
                                    // Looks for an existing material with the same variant. Any
                                    // match whose key is missing from the ignore table stops the
                                    // save with a notice; an allowed match is remembered, and if
                                    // several match, the last one wins.
                                    foreach (MaterialPosition mp in techPos.MaterialCollection)
                                    {
                                        if (mp.Artikel.VariantenID == ucMaterial.Material.ID)
                                        {
                                            if (!kollisionenIgnorierenMatZuo.ContainsKey(mp.VariantenID))
                                            {
                                                ZephirEvents.Notification(Sprachtools.Translate("Dieses Material wurde bereits der Materialliste hinzugefügt!"));
                                                return;
                                            }
                                            this.ignorierteKollision = mp;
                                        }
                                    }
                                    // Without an allowed collision a new MaterialPosition is
                                    // created on techPos; otherwise the colliding position is
                                    // updated in place.
                                    if (this.ignorierteKollision == null)
                                        matPos = new MaterialPosition(techPos, ucMaterial.Material.ID);
                                    else
                                        matPos = (MaterialPosition)this.ignorierteKollision;

                                }
                                else
                                    return;
                            }
                            else
                            {
                                // For an existing material position, only the variant and the
                                // VonAG flag are replaced here, before the shared field updates.
                                matPos.VariantenID = ucMaterial.Material.ID;
                                matPos.VonAG = false;
                            }

                            // Makes both quantities use one unit. If the variable quantity is 0 it
                            // takes the fixed quantity's unit, and the other way round; for
                            // example var 0 and fix 5 g gives var 0 g. If both are non-zero, both
                            // are converted to the unit of their sum, whichever unit the
                            // WertEinheit addition chooses.
                            WertEinheit mengeVar = ucMengeVar.WertEinheit;
                            WertEinheit mengeFix = ucMengefix.WertEinheit;

                            if (mengeVar.Wert == 0)
                                mengeVar.AktEinheit = mengeFix.AktEinheit;
                            else if (mengeFix.Wert == 0)
                                mengeFix.AktEinheit = mengeVar.AktEinheit;
                            else
                            {
                                WertEinheit wertSumme = mengeVar + mengeFix;
                                mengeVar.ConvertTo(wertSumme.AktEinheit); mengeFix.ConvertTo(wertSumme.AktEinheit);
                            }


                            matPos.MengeVar = mengeVar;
                            matPos.MengeFix = mengeFix;

                            matPos.Bemerkung = this.tbBemerkung.Text;
                            // An empty text box stores 0, the value that means "no material
                            // factor".
                            matPos.MaterialFaktor = tbMatFaktor.Text != "" ? tbMatFaktor.Value : 0.0M;

                            // Maps the checkbox onto the three-state flag: non-optional plus
                            // checked becomes OptionalAndNonSelected, and an optional state plus
                            // unchecked becomes NonOptional. An optional state that stays checked
                            // keeps its current selection state.
                            if (matPos.OptionalSelected == OptionalSelected.NonOptional && cbOptional.Checked)
                                matPos.OptionalSelected = OptionalSelected.OptionalAndNonSelected;
                            else if (matPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected
                                || matPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
                                if (!cbOptional.Checked)
                                    matPos.OptionalSelected = OptionalSelected.NonOptional;

                            // If neither radio button is checked, the stored reference is left
                            // unchanged.
                            if (this.cbBezugAufDurchführungen.Checked)
                                matPos.MaterialBaugruppenBezug = MatBgBezug.BezugAufDurchführungen;
                            else if (this.cbBezugAufAusbringgröße.Checked)
                                matPos.MaterialBaugruppenBezug = MatBgBezug.BezugAufAusbringgröße;
                        }
                        else if (art == MatZuordnungArt.Baugruppe)
                        {

                            if (isnew)
                            {
                                if (techPos != null)
                                {
                                    // Duplicates are found by technology number, but the ignore
                                    // table is looked up by the Stammtechnologie ID of the
                                    // existing position.
                                    foreach (BaugruppenPosition bgp in techPos.BaugruppenCollection)
                                    {
                                        if (bgp.Technologie.Nummer == this.uctechnologie.Technologie.Nummer)
                                        {
                                            if (!kollisionenIgnorierenMatZuo.ContainsKey(bgp.StammtechnologieID))
                                            {
                                                ZephirEvents.Notification(Sprachtools.Translate("Diese Baugruppe wurde bereits der Baugruppenliste hinzugefügt!"));
                                                return;
                                            }
                                            this.ignorierteKollision = bgp;
                                        }
                                    }
                                    // Rejects a sub-assembly whose technology contains the parent
                                    // technology of this position, and clears any remembered
                                    // collision so that no reused position is reported.
                                    if (BaugruppenCheck.IsTechInBGTech(new Technologie(techPos.ParentTechnologieID),
                                        this.uctechnologie.Technologie))
                                    {
                                        MessageBox.Show(Sprachtools.Translate("Diese Baugruppe enthält die Technologie '{0}'! Zuordnung nicht möglich!",
                                            techPos.Technologie.Bezeichnung));
                                        this.ignorierteKollision = null;
                                        return;
                                    }
                                    if (this.ignorierteKollision == null)
                                        bgPos = new BaugruppenPosition(techPos, uctechnologie.Technologie.ID);
                                    else
                                    {
                                        // A reused sub-assembly position is pointed at the newly
                                        // chosen technology ID.
                                        bgPos = (BaugruppenPosition)this.ignorierteKollision;
                                        bgPos.TechnologieID = uctechnologie.Technologie.ID;
                                    }
                                }
                                else
                                    return;
                            }
                            else
                            {
                                // When editing, duplicate and containment checks run only if the
                                // technology number actually changed; otherwise the position is
                                // rewritten directly.
                                if (this.techPosReferenz != null && this.uctechnologie.Technologie != null
                                    && bgPos.Technologie.Nummer != this.uctechnologie.Technologie.Nummer)
                                {
                                    foreach (BaugruppenPosition bgp in techPosReferenz.BaugruppenCollection)
                                    {
                                        if (bgp.Technologie.Nummer == this.uctechnologie.Technologie.Nummer)
                                        {
                                            if (!kollisionenIgnorierenMatZuo.ContainsKey(bgp.StammtechnologieID))
                                            {
                                                ZephirEvents.Notification(Sprachtools.Translate("Diese Baugruppe wurde bereits der Baugruppenliste hinzugefügt!"));
                                                return;
                                            }
                                            this.ignorierteKollision = bgp;
                                        }
                                    }
                                    if (BaugruppenCheck.IsTechInBGTech(new Technologie(techPosReferenz.ParentTechnologieID),
                                        this.uctechnologie.Technologie))
                                    {
                                        MessageBox.Show(Sprachtools.Translate("Diese Baugruppe enthält die Technologie '{0}'! Zuordnung nicht möglich!",
                                            techPosReferenz.Technologie.Bezeichnung));
                                        this.ignorierteKollision = null;
                                        return;
                                    }
                                }
                                bgPos.Technologie = this.uctechnologie.Technologie;
                                bgPos.VonAG = false;
                            }


                            // The quantities are stored as entered, without the unit alignment
                            // that the material branch applies.
                            bgPos.MengeFix = this.ucMengefix.WertEinheit;
                            bgPos.MengeVar = this.ucMengeVar.WertEinheit;
                            bgPos.Bemerkung = this.tbBemerkung.Text;
                            bgPos.CanEigenleistung = this.ucEigenfertigung.Checked;
                            bgPos.CanEinkauf = this.ucLagerentnahme.Checked;

                            // Same optional-flag mapping as in the material branch.
                            if (bgPos.OptionalSelected == OptionalSelected.NonOptional && cbOptional.Checked)
                                bgPos.OptionalSelected = OptionalSelected.OptionalAndNonSelected;
                            else if (bgPos.OptionalSelected == OptionalSelected.OptionalAndNonSelected
                                || bgPos.OptionalSelected == OptionalSelected.OptionalAndSelected)
                                if (!cbOptional.Checked)
                                    bgPos.OptionalSelected = OptionalSelected.NonOptional;

                            if (this.cbBezugAufDurchführungen.Checked)
                                bgPos.MaterialBaugruppenBezug = MatBgBezug.BezugAufDurchführungen;
                            else if (this.cbBezugAufAusbringgröße.Checked)
                                bgPos.MaterialBaugruppenBezug = MatBgBezug.BezugAufAusbringgröße;
                        }
                    }
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex);
                    e.Cancel = true;
                }
            }
        }


        /// <summary>
        /// Either throws ApplicationException with the message for the user or returns true, so
        /// callers need to catch the exception rather than test for false.
        /// </summary>
        private bool CheckDialog()
        {
            if (art == MatZuordnungArt.Material)
            {
                if (ucMaterial.Material == null)
                    throw new ApplicationException(Sprachtools.Translate("Es wurde kein Material ausgewählt!"));
            }
            else if (art == MatZuordnungArt.Baugruppe)
            {
                if (uctechnologie.Technologie == null)
                    throw new ApplicationException(Sprachtools.Translate("Es wurde keine Technologie/Baugruppe ausgewählt!"));
            }
            else
                throw new ApplicationException(Sprachtools.Translate("Es wurde eine ungültige Zuordnungsart ausgewählt!"));

            // Both quantity controls still null means no material or technology was validated,
            // since validation is what fills them.
            if (ucMengefix.WertEinheit == null
                && ucMengeVar.WertEinheit == null)
                throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie die Zuweisungsmenge an!"));

            // Passes if at least one quantity is positive: fix 0 with var 0.5 passes, while both 0
            // (or negative) fail.
            if (ucMengefix.Wert <= 0 && ucMengeVar.Wert <= 0)
                throw new ApplicationException(Sprachtools.Translate("Mindestens die variable Menge oder die fixe Menge muss größer als 0 sein."));

            return true;
        }


        /// <summary>
        /// Applies the configured number of decimal places for PPS quantities to all three quantity
        /// controls.
        /// </summary>
        private void EinrichtenPPS()
        {
            ZephirEinrichtung einrichtung = ZephirEinrichtung.GetEinrichtung();
            ucMengefix.MaxNachkommaStellen = einrichtung.MengenAngabenNKS_PPS;
            ucMengeVar.MaxNachkommaStellen = einrichtung.MengenAngabenNKS_PPS;
            ucMengeVarProAG.MaxNachkommaStellen = einrichtung.MengenAngabenNKS_PPS;
        }

        /// <summary>
        /// Setting e.Cancel and refocusing keeps the user in the picker until a usable material is
        /// chosen. The checks run in this order because SetControlEinheiten dereferences
        /// EinheitPPS.
        /// </summary>
        private void ucMaterial_Validating(object sender, CancelEventArgs e)
        {
            if (ucMaterial.Material == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Wählen Sie ein Material aus!"));
                e.Cancel = true;
                ucMaterial.Focus();
                return;
            }

            // The article settings record appears in the picker but cannot be used as a material;
            // it is recognised by its description text.
            if (ucMaterial.Material.Bezeichnung == "Artikel Voreinstellungen")
            {
                ZephirEvents.Notification(Sprachtools.Translate("Die 'Artikel Voreinstellungen'können nicht als Material ausgewählt werden."));
                e.Cancel = true;
                ucMaterial.Focus();
                return;
            }

            if (ucMaterial.Material.EinheitPPS == null)//Nicht bekannte Zwischenform
            {
                ZephirEvents.Notification(Sprachtools.Translate("Diese Material besitzt keine Einheit."));
                e.Cancel = true;
                ucMaterial.Focus();
                return;
            }

            if (ucMaterial.Material.EinheitPPS.Kategorie == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Diese Material besitzt keine konsistente Einheit."));
                e.Cancel = true;
                ucMaterial.Focus();
                return;
            }

            SetControlEinheiten(ucMaterial.Material.EinheitPPS);
        }

        /// <summary>
        /// Rejects an empty choice, a missing lot size or lot-size unit, and any technology that is
        /// not certified, before the units are set from the lot size.
        /// </summary>
        private void uctechnologie_Validating(object sender, CancelEventArgs e)
        {
            if (uctechnologie.Technologie == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Wählen Sie eine Technologie aus!"));
                e.Cancel = true;
                uctechnologie.Focus();
                return;
            }

            if (uctechnologie.Technologie.Losgröße == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Diese Technologie besitzt keine Losgröße."));
                e.Cancel = true;
                uctechnologie.Focus();
                return;
            }

            if (uctechnologie.Technologie.Losgröße.AktEinheit == null)//Nicht bekannte Zwischenform
            {
                ZephirEvents.Notification(Sprachtools.Translate("Diese Technologie besitzt keine konsitente Einheit."));
                e.Cancel = true;
                uctechnologie.Focus();
                return;
            }

            if (uctechnologie.Technologie.Status != TechnologieStatus.Zertifiziert)
            {
                MessageBox.Show(Sprachtools.Translate("Die gewünschte Technologie ist nicht zertifiziert und kann deshalb nicht verwendet werden!"),
                    Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                uctechnologie.Focus();
                return;
            }

            SetControlEinheiten(uctechnologie.Technologie.Losgröße.AktEinheit);

            // The in-house and stock-withdrawal checkboxes are unlocked only after a valid
            // technology passes these checks.
            this.ucEigenfertigung.Protected = false;
            this.ucLagerentnahme.Protected = false;
        }

        private void cbMatFaktor_CheckedChanged(object sender, System.EventArgs e)
        {
            // Unchecking disables the box and resets the factor to 0, which OnClosing stores as
            // "no factor".
            if (cbMatFaktor.Checked)
                tbMatFaktor.Enabled = true;
            else
            {
                tbMatFaktor.Enabled = false;
                tbMatFaktor.Value = 0.0M; // Standardwert Materialfaktor
            }
        }

        /// <summary>
        /// Setzt entweder die globale Einheit konsitent zur Materialeinheit oder Losgrößeneinheit
        /// </summary>
        private void SetControlEinheiten(Einheit einheitMatTech)
        {
            // For a new record, sets the variable quantity to 1 and the fixed quantity to 0, both
            // in the material's or lot size's unit. When editing, it replaces only the units and
            // keeps the entered values. The unit always comes from the current picker, not from
            // the parameter.
            if (art == MatZuordnungArt.Material)
            {
                if (this.isnew)
                {
                    ucMengeVar.WertEinheit = new WertEinheit(1.0M, ucMaterial.Material.EinheitPPS);
                    ucMengefix.WertEinheit = new WertEinheit(0.0M, ucMengeVar.Einheit);
                    // Unchecking the factor box also resets the factor to 0 through
                    // cbMatFaktor_CheckedChanged, and the unit label follows the new variable
                    // unit.
                    this.cbMatFaktor.Checked = false;
                    this.laEinheit.Text = ucMengeVar.Einheit.ToString();
                }
                else
                {
                    ucMengeVar.Einheit = ucMaterial.Material.EinheitPPS;
                    ucMengefix.Einheit = ucMengeVar.Einheit;
                }
            }
            else if (art == MatZuordnungArt.Baugruppe)
            {
                if (this.isnew)
                {
                    ucMengeVar.WertEinheit = new WertEinheit(1.0M, uctechnologie.Technologie.Losgröße.AktEinheit);
                    ucMengefix.WertEinheit = new WertEinheit(0.0M, ucMengeVar.Einheit);
                }
                else
                {
                    ucMengeVar.Einheit = uctechnologie.Technologie.Losgröße.AktEinheit;
                    ucMengefix.Einheit = ucMengeVar.Einheit;
                }
            }
            else throw new ApplicationException(Sprachtools.Translate("Ungültige Zuordnungsart!"));
        }

        /// <summary>
        /// Shows the variable quantity multiplied by the work step's processing quantity, for
        /// example 2 kg per unit times 10 gives 20 kg. Without a techPos, work step or processing
        /// quantity, it shows the value unscaled.
        /// </summary>
        private void ucMengeVar_ContentChanged(object sender, EventArgs e)
        {
            if (techPos != null && techPos.Arbeitsgang != null && techPos.Arbeitsgang.Bearbeitungsmenge != null
                && this.ucMengeVar.WertEinheit != null)
            {
                ucMengeVarProAG.WertEinheit = ucMengeVar.WertEinheit * techPos.Arbeitsgang.Bearbeitungsmenge.Wert;
            }
            else
                ucMengeVarProAG.WertEinheit = ucMengeVar.WertEinheit;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape sets DialogResult to Cancel, which closes the modal dialog; OnClosing then
            // skips all checks because the result is not OK.
            if (keyData == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, and with it the error provider, only on an explicit
            // Dispose.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode sollte nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbZuordnung = new System.Windows.Forms.GroupBox();
            this.tbMatFaktor = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.cbMatFaktor = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.laEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBemerkung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.cbBezugAufAusbringgröße = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.cbBezugAufDurchführungen = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbOptional = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ucLagerentnahme = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ucEigenfertigung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ucMaterial = new PPS.Betriebsmittel.MaterialPicker();
            this.uctechnologie = new PPS.Planung.Technologien.TechnologiePicker();
            this.ucMengeVar = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucMengefix = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbArt = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.ucMengeVarProAG = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laProEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laProAusbring = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbZuordnung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // gbZuordnung
            // 
            this.gbZuordnung.Controls.Add(this.label4);
            this.gbZuordnung.Controls.Add(this.laProAusbring);
            this.gbZuordnung.Controls.Add(this.laProEinheit);
            this.gbZuordnung.Controls.Add(this.ucMengeVarProAG);
            this.gbZuordnung.Controls.Add(this.tbMatFaktor);
            this.gbZuordnung.Controls.Add(this.cbMatFaktor);
            this.gbZuordnung.Controls.Add(this.laEinheit);
            this.gbZuordnung.Controls.Add(this.label3);
            this.gbZuordnung.Controls.Add(this.tbBemerkung);
            this.gbZuordnung.Controls.Add(this.cbBezugAufAusbringgröße);
            this.gbZuordnung.Controls.Add(this.label2);
            this.gbZuordnung.Controls.Add(this.cbOptional);
            this.gbZuordnung.Controls.Add(this.ucLagerentnahme);
            this.gbZuordnung.Controls.Add(this.ucEigenfertigung);
            this.gbZuordnung.Controls.Add(this.ucMaterial);
            this.gbZuordnung.Controls.Add(this.uctechnologie);
            this.gbZuordnung.Controls.Add(this.ucMengeVar);
            this.gbZuordnung.Controls.Add(this.ucMengefix);
            this.gbZuordnung.Controls.Add(this.label1);
            this.gbZuordnung.Controls.Add(this.lbMenge);
            this.gbZuordnung.Controls.Add(this.lbArt);
            this.gbZuordnung.Controls.Add(this.cbBezugAufDurchführungen);
            this.gbZuordnung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbZuordnung.Location = new System.Drawing.Point(0, 0);
            this.gbZuordnung.Name = "gbZuordnung";
            this.gbZuordnung.Size = new System.Drawing.Size(434, 303);
            this.gbZuordnung.TabIndex = 1;
            this.gbZuordnung.TabStop = false;
            // 
            // tbMatFaktor
            // 
            this.tbMatFaktor.Enabled = false;
            this.tbMatFaktor.Location = new System.Drawing.Point(200, 272);
            this.tbMatFaktor.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMatFaktor.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbMatFaktor.Name = "tbMatFaktor";
            this.tbMatFaktor.Size = new System.Drawing.Size(64, 21);
            this.tbMatFaktor.TabIndex = 26;
            this.toolTip.SetToolTip(this.tbMatFaktor, "Wenn hier ein Wert eingetragen wird, dann wird in der Kalkulation\nund der Materia" +
                    "lentnahme die Materialmenge auf diesen Wert aufgerundet.");
            this.tbMatFaktor.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // cbMatFaktor
            // 
            this.cbMatFaktor.Location = new System.Drawing.Point(104, 272);
            this.cbMatFaktor.Name = "cbMatFaktor";
            this.cbMatFaktor.Size = new System.Drawing.Size(104, 24);
            this.cbMatFaktor.TabIndex = 29;
            this.cbMatFaktor.Text = "Materialfaktor";
            this.cbMatFaktor.CheckedChanged += new System.EventHandler(this.cbMatFaktor_CheckedChanged);
            // 
            // laEinheit
            // 
            this.laEinheit.Location = new System.Drawing.Point(272, 272);
            this.laEinheit.Name = "laEinheit";
            this.laEinheit.Size = new System.Drawing.Size(80, 23);
            this.laEinheit.TabIndex = 28;
            this.laEinheit.Text = "Einheit";
            this.laEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.OrangeRed;
            this.label4.Location = new System.Drawing.Point(112, 152);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(304, 72);
            this.label4.TabIndex = 25;
            this.label4.Text = "Achtung! Die Größe des Fensters wird je nach Typ (Material oder Baugruppe) angepas" +
                "st, da die Felder Eigenfertigung und Lagerentnahme nur für Baugruppen sind!";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label4.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 144);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 23);
            this.label3.TabIndex = 24;
            this.label3.Text = "Kurztext";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBemerkung
            // 
            this.tbBemerkung.AcceptsTab = true;
            this.tbBemerkung.HideSelection = false;
            this.tbBemerkung.Location = new System.Drawing.Point(104, 144);
            this.tbBemerkung.Multiline = true;
            this.tbBemerkung.Name = "tbBemerkung";
            this.tbBemerkung.Protected = false;
            this.tbBemerkung.Size = new System.Drawing.Size(320, 88);
            this.tbBemerkung.TabIndex = 23;
            this.tbBemerkung.TabStop = false;
            this.tbBemerkung.Text = "";
            // 
            // cbBezugAufAusbringgröße
            // 
            this.cbBezugAufAusbringgröße.Checked = true;
            this.cbBezugAufAusbringgröße.Enabled = false;
            this.cbBezugAufAusbringgröße.Location = new System.Drawing.Point(104, 80);
            this.cbBezugAufAusbringgröße.Name = "cbBezugAufAusbringgröße";
            this.cbBezugAufAusbringgröße.Protected = true;
            this.cbBezugAufAusbringgröße.Size = new System.Drawing.Size(224, 24);
            this.cbBezugAufAusbringgröße.TabIndex = 21;
            this.cbBezugAufAusbringgröße.TabStop = true;
            this.cbBezugAufAusbringgröße.Text = "Ausbringeinheit des Arbeitsganges";
            this.cbBezugAufAusbringgröße.Visible = false;
            // 
            // cbBezugAufDurchführungen
            // 
            this.cbBezugAufDurchführungen.Enabled = false;
            this.cbBezugAufDurchführungen.Location = new System.Drawing.Point(104, 104);
            this.cbBezugAufDurchführungen.Name = "cbBezugAufDurchführungen";
            this.cbBezugAufDurchführungen.Protected = true;
            this.cbBezugAufDurchführungen.Size = new System.Drawing.Size(224, 24);
            this.cbBezugAufDurchführungen.TabIndex = 22;
            this.cbBezugAufDurchführungen.Text = "Durchführungen des Arbeitsganges";
            this.cbBezugAufDurchführungen.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 24);
            this.label2.TabIndex = 20;
            this.label2.Text = "=";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbOptional
            // 
            this.cbOptional.Location = new System.Drawing.Point(104, 240);
            this.cbOptional.Name = "cbOptional";
            this.cbOptional.Size = new System.Drawing.Size(200, 24);
            this.cbOptional.TabIndex = 7;
            this.cbOptional.Text = "optionale(s) Material/Baugruppe";
            // 
            // ucLagerentnahme
            // 
            this.ucLagerentnahme.Location = new System.Drawing.Point(216, 272);
            this.ucLagerentnahme.Name = "ucLagerentnahme";
            this.ucLagerentnahme.Size = new System.Drawing.Size(112, 24);
            this.ucLagerentnahme.TabIndex = 6;
            this.ucLagerentnahme.Text = "Lagerentnahme";
            // 
            // ucEigenfertigung
            // 
            this.ucEigenfertigung.Location = new System.Drawing.Point(104, 272);
            this.ucEigenfertigung.Name = "ucEigenfertigung";
            this.ucEigenfertigung.Size = new System.Drawing.Size(104, 24);
            this.ucEigenfertigung.TabIndex = 4;
            this.ucEigenfertigung.Text = "Eigenfertigung";
            // 
            // ucMaterial
            // 
            this.ucMaterial.Location = new System.Drawing.Point(104, 16);
            this.ucMaterial.Name = "ucMaterial";
            this.ucMaterial.Size = new System.Drawing.Size(320, 23);
            this.ucMaterial.TabIndex = 0;
            this.ucMaterial.Validating += new System.ComponentModel.CancelEventHandler(this.ucMaterial_Validating);
            // 
            // uctechnologie
            // 
            this.uctechnologie.Location = new System.Drawing.Point(104, 16);
            this.uctechnologie.Name = "uctechnologie";
            this.uctechnologie.Size = new System.Drawing.Size(320, 21);
            this.uctechnologie.TabIndex = 0;
            this.uctechnologie.Validating += new System.ComponentModel.CancelEventHandler(this.uctechnologie_Validating);
            // 
            // ucMengeVar
            // 
            this.ucMengeVar.ComboboxProtected = false;
            this.ucMengeVar.EinheitenListe = null;
            this.ucMengeVar.Location = new System.Drawing.Point(104, 48);
            this.ucMengeVar.Name = "ucMengeVar";
            this.ucMengeVar.Protected = false;
            this.ucMengeVar.Size = new System.Drawing.Size(168, 24);
            this.ucMengeVar.TabIndex = 2;
            this.ucMengeVar.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengeVar.TextboxProtected = false;
            this.ucMengeVar.ContentChanged += new System.EventHandler(this.ucMengeVar_ContentChanged);
            // 
            // ucMengefix
            // 
            this.ucMengefix.ComboboxProtected = false;
            this.ucMengefix.EinheitenListe = null;
            this.ucMengefix.Location = new System.Drawing.Point(104, 112);
            this.ucMengefix.Name = "ucMengefix";
            this.ucMengefix.Protected = false;
            this.ucMengefix.Size = new System.Drawing.Size(168, 24);
            this.ucMengefix.TabIndex = 3;
            this.ucMengefix.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengefix.TextboxProtected = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "variable Menge";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMenge
            // 
            this.lbMenge.Location = new System.Drawing.Point(8, 112);
            this.lbMenge.Name = "lbMenge";
            this.lbMenge.Size = new System.Drawing.Size(72, 23);
            this.lbMenge.TabIndex = 1;
            this.lbMenge.Text = "fixe Menge";
            this.lbMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbArt
            // 
            this.lbArt.Location = new System.Drawing.Point(8, 16);
            this.lbArt.Name = "lbArt";
            this.lbArt.Size = new System.Drawing.Size(96, 23);
            this.lbArt.TabIndex = 0;
            this.lbArt.Text = "label1";
            this.lbArt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ucMengeVarProAG
            // 
            this.ucMengeVarProAG.ComboboxProtected = true;
            this.ucMengeVarProAG.EinheitenListe = null;
            this.ucMengeVarProAG.Location = new System.Drawing.Point(104, 80);
            this.ucMengeVarProAG.Name = "ucMengeVarProAG";
            this.ucMengeVarProAG.Protected = true;
            this.ucMengeVarProAG.Size = new System.Drawing.Size(168, 24);
            this.ucMengeVarProAG.TabIndex = 30;
            this.ucMengeVarProAG.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengeVarProAG.TextboxProtected = true;
            // 
            // laProEinheit
            // 
            this.laProEinheit.Location = new System.Drawing.Point(280, 48);
            this.laProEinheit.Name = "laProEinheit";
            this.laProEinheit.Size = new System.Drawing.Size(136, 24);
            this.laProEinheit.TabIndex = 31;
            this.laProEinheit.Text = "pro Produktionseinheit";
            this.laProEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laProAusbring
            // 
            this.laProAusbring.Location = new System.Drawing.Point(280, 80);
            this.laProAusbring.Name = "laProAusbring";
            this.laProAusbring.Size = new System.Drawing.Size(136, 24);
            this.laProAusbring.TabIndex = 32;
            this.laProAusbring.Text = "pro Ausbringmenge";
            this.laProAusbring.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TechPosMatZuordnungDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(434, 343);
            this.Controls.Add(this.gbZuordnung);
            this.Name = "TechPosMatZuordnungDlg";
            this.Text = "TechPosMatZuordnungDlg";
            this.Controls.SetChildIndex(this.gbZuordnung, 0);
            this.gbZuordnung.ResumeLayout(false);
            this.gbZuordnung.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
