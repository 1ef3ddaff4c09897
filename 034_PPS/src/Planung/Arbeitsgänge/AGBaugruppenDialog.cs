/*
 * Lets the user create a new assembly assignment for an operation or edit an existing one,
 * depending on which constructor opens the dialog. When the technology picker validates, the
 * quantity controls get the unit category of the technology's lot size; for a new entry they also
 * get default values and the technology's short text. Each change to the variable quantity or the
 * reference choice recomputes the read-only quantity per output amount. The stock checkbox
 * controls whether a withdrawal location can be picked, and SetLagerPlatzInGUI resolves that
 * location. Closing with OK runs OnClosing, which validates the input, aligns the quantity units
 * and saves the assignment.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using PPS.Planung.Technologien;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Betriebsmittel;
using System.Data;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using PPS.Enumerations;
using WindowsControlLibrary.ZephirEinrichtung;
using WaWi.Artikel.Lagerverwaltung;

namespace PPS.Planung.Arbeitsgänge
{
    public partial class AGBaugruppenDialog : WindowsControlLibrary.Base.ZephirBaseDialog
    {
        /// <summary>
        /// Stays null for a new entry until OnClosing builds and saves it; EigenBaugruppe returns
        /// it to the caller.
        /// </summary>
        private EigenleistungBaugruppe eigenleistungBaugruppe;
        private Eigenleistung eigenleistung;
        /// <summary>
        /// Chooses the create or edit branch in ucTechnologie_Validating and OnClosing; it is set
        /// only by the two parameterised constructors.
        /// </summary>
        private bool isNew;
        private ZephirEinrichtung einrichtung;
        /// <summary>
        /// Set only by the edit constructor; OnClosing compares against it so that keeping the same
        /// technology does not count as a duplicate of itself.
        /// </summary>
        private int originalTechnologieID;
        /// <summary>
        /// May be null; then the per-output quantity is copied from the variable quantity instead
        /// of being multiplied.
        /// </summary>
        private WertEinheit ausbringmengeAG;

        #region Winforms Designer

        private GroupBox groupBox1;
        private Button buNächster;
        private Button buAbbrechen;
        private ZephirLabel label1;
        private TechnologiePicker ucTechnologie;
        private EinheitenControl ucMengeV;
        private EinheitenControl ucMengeF;
        private ZephirLabel label2;
        private ZephirLabel label3;
        private ZephirRadioButton cbBezugAufDurchführungen;
        private ZephirLabel label4;
        private ZephirLabel label6;
        private ZephirTextBox tbBemerkung;
        private ZephirCheckBox cbOptional;
        private ZephirRadioButton cbBezugAufAusbringgröße;
        private ZephirCheckBox cbEigen;
        private ZephirCheckBox cbLager;
        private ZephirLabel zephirLabel2;
        private ZephirLabel zephirLabel1;
        private EinheitenControl ucMengeVproAG;
        private ZephirLabel zephirLabel3;
        private ZephirComboBox cobLager;
        private WaWi.Artikel.Lagerverwaltung.LagerPicker ucLager;
        private ZephirLabel zephirLabel4;

        #endregion

        /// <summary>
        /// Calls only InitializeComponent; Init is not run and every field keeps its default value.
        /// </summary>
        public AGBaugruppenDialog()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
        }

        /// <summary>
        /// Opens the dialog for a new assignment. Init runs first because it clears the quantity
        /// fields; the caller's values are applied afterwards.
        /// </summary>
        public AGBaugruppenDialog( Eigenleistung eigenleistung, WertEinheit ausbringmenge )
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            Init();
            ausbringmengeAG = ausbringmenge;
            isNew = true;
            this.eigenleistung = eigenleistung;
            this.eigenleistungBaugruppe = null;

            ucTechnologie.Select();
            ucTechnologie.Focus();
            cbBezugAufAusbringgröße.Checked = true;
            cbEigen.Checked = false;
            // Setting this raises cbLager_CheckedChanged, which unlocks the location picker to
            // match the technology picker's protection.
            cbLager.Checked = true;
        }

        /// <summary>
        /// Opens the dialog for an existing assignment. Baugruppe.Technologie must be non-null,
        /// because its ID is read at once.
        /// </summary>
        public AGBaugruppenDialog( Eigenleistung eigenleistung, EigenleistungBaugruppe eigenleistungBaugruppe, WertEinheit ausbringmenge )
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            Init();

            ausbringmengeAG = ausbringmenge;

            isNew = false;
            this.eigenleistung = eigenleistung;
            this.eigenleistungBaugruppe = eigenleistungBaugruppe;

            originalTechnologieID = this.eigenleistungBaugruppe.Baugruppe.Technologie.ID;

            buNächster.Text = Sprachtools.Translate("OK");
            this.Text = Sprachtools.Translate("Baugruppenzuordnung bearbeiten");

            ucTechnologie.Technologie = this.eigenleistungBaugruppe.Baugruppe.Technologie;

            ucMengeV.WertEinheit = this.eigenleistungBaugruppe.MengeVar;
            ucMengeF.WertEinheit = this.eigenleistungBaugruppe.MengeFix;

            tbBemerkung.Text = this.eigenleistungBaugruppe.Bemerkung;

            cbOptional.Checked = this.eigenleistungBaugruppe.IsOptional;
            cbEigen.Checked = this.eigenleistungBaugruppe.CanEigen;
            cbLager.Checked = this.eigenleistungBaugruppe.CanLager;
                  
            // The two radio buttons are mutually exclusive, so the second one is set to the
            // inverse of the stored reference.
            cbBezugAufDurchführungen.Checked = this.eigenleistungBaugruppe.MaterialBaugruppenBezug == MatBgBezug.BezugAufDurchführungen;
            cbBezugAufAusbringgröße.Checked = !cbBezugAufDurchführungen.Checked;

            ucTechnologie.Select();
            ucTechnologie.Focus();
            // A false return (stock unchecked, lookup threw, or a location that is not of type
            // Normal) resets the ID only on the object in memory; it is saved when the dialog
            // closes with OK.
            if( !SetLagerPlatzInGUI( eigenleistungBaugruppe.LagerplatzID) )
                eigenleistungBaugruppe.LagerplatzID = 0;

        }

        /// <summary>
        /// Shared setup for both constructors. The ZephirEinrichtung property loads the settings on
        /// first access; the quantity fields are cleared so that validation or the edit constructor
        /// fills them.
        /// </summary>
        private void Init()
        {
            ucMengeF.MaxNachkommaStellen = ZephirEinrichtung.MengenAngabenNKS_PPS;
            ucMengeV.MaxNachkommaStellen = ZephirEinrichtung.MengenAngabenNKS_PPS;
            ucMengeVproAG.MaxNachkommaStellen = ZephirEinrichtung.MengenAngabenNKS_PPS;
            ucTechnologie.User = WindowsControlLibrary.Benutzerverwaltung.User.Current;

            ucMengeF.WertEinheit = null;
            ucMengeV.WertEinheit = null;
            ucMengeVproAG.WertEinheit = null;

            cbBezugAufAusbringgröße.Checked = true;

            // Links the combo box to the location picker; SetLagerPlatzInGUI later writes the
            // default location's text into it.
            ucLager.LagerplatzCombo = cobLager;
        }

        /// <summary>
        /// Loads the settings at most once per dialog, unless GetEinrichtung returns null, in which
        /// case each access tries again.
        /// </summary>
        ZephirEinrichtung ZephirEinrichtung
        {
            get
            {
                if (einrichtung != null)
                    return einrichtung;

                return einrichtung = ZephirEinrichtung.GetEinrichtung();
            }
        }

        /// <summary>
        /// Liefert die konfigurierte EigenBaugruppe
        /// </summary>
        public EigenleistungBaugruppe EigenBaugruppe
        {
            get
            {
                return eigenleistungBaugruppe;
            }
        }

        /// <summary>
        /// Only shows a message and refocuses the picker; e.Cancel is never set, so focus can still
        /// leave the control. OnClosing checks the same conditions again through Eingabefehler.
        /// </summary>
        private void ucTechnologie_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ucTechnologie.Technologie == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte geben sie eine korrekte Technologienummer ein!"));
                ucTechnologie.Focus();
                return;
            }

            if (ucTechnologie.Technologie.Losgröße == null || ucTechnologie.Technologie.Losgröße.AktEinheit == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Die ausgewählte Technologie besitzt keine bzw. keine gültige Losgröße!"));
                ucTechnologie.Focus();
                return;
            }

            ucMengeV.EinheitKategorie = ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie;
            ucMengeF.EinheitKategorie = ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie;

            // For a new entry every validation overwrites the quantities and the short text, so
            // edits made before the technology is changed are lost. Edit mode keeps the stored
            // values and only updates the unit category.
            if (isNew)
	        {
                ucMengeV.WertEinheit = new WertEinheit(0.1M, ucTechnologie.Technologie.Losgröße.AktEinheit);
                // This tests the per-output field, not the variable quantity. Right after Init
                // that field is null, so the first pass copies 0.1 unchanged; later passes
                // multiply, e.g. 0.1 × output amount 5 = 0.5.
                if (ausbringmengeAG == null || ucMengeVproAG.WertEinheit == null)
                {
                    ucMengeVproAG.WertEinheit = ucMengeV.WertEinheit;
                }
                else
                {
                    ucMengeVproAG.WertEinheit = ucMengeV.WertEinheit * ausbringmengeAG.Wert;
                }
                ucMengeF.WertEinheit = new WertEinheit(0.0M, ucTechnologie.Technologie.Losgröße.AktEinheit);
                // Uses the short description in the language of the current user's client, turned
                // from RTF into plain text.
                tbBemerkung.Text = Converter.ConvertRtfToText(ucTechnologie.Technologie.KurzBeschreibung[WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.SprachID]);
            }

            // Re-resolves the location picker's current choice, which also reapplies the lock
            // state for the current stock setting.
            SetLagerPlatzInGUI(ucLager.Lagerplatz == null ? 0 : ucLager.Lagerplatz.ID);
        }

        /// <summary>
        /// Both radio handlers delegate here, so switching the reference runs the recomputation
        /// once for each button whose state changes.
        /// </summary>
        private void cbBezugAufDurchführungen_CheckedChanged(object sender, EventArgs e)
        {
            ucMengeV_ContentChanged( sender, e);
        }

        private void cbBezugAufAusbringgröße_CheckedChanged(object sender, EventArgs e)
        {
            ucMengeV_ContentChanged( sender, e);
        }

        /// <summary>
        /// Derives the quantity per output amount: with a variable quantity of 0.2 per production
        /// unit and an output amount of 10, it shows 2. With the reference set to executions the
        /// field is disabled and cleared.
        /// </summary>
        private void ucMengeV_ContentChanged(object sender, EventArgs e)
        {
            label4.Enabled = cbBezugAufAusbringgröße.Checked;
            ucMengeVproAG.Enabled = cbBezugAufAusbringgröße.Checked;
            zephirLabel2.Enabled = cbBezugAufAusbringgröße.Checked;

            if (cbBezugAufDurchführungen.Checked)
            {
                ucMengeVproAG.WertEinheit = null;
            }
            else
            {
                if (ausbringmengeAG == null || ucMengeV.WertEinheit == null)
                {
                    ucMengeVproAG.WertEinheit = ucMengeV.WertEinheit;
                }
                else
                {
                    ucMengeVproAG.WertEinheit = ucMengeV.WertEinheit * ausbringmengeAG.Wert;
                }
            }
        }

        /// <summary>
        /// With stock withdrawal off, the chosen location is discarded and both location controls
        /// are locked; with it on, they take the technology picker's protection.
        /// </summary>
        private void cbLager_CheckedChanged(object sender, EventArgs e)
        {
            if (cbLager.Checked)
            {// lagerentnahme vorgesehen
                ucLager.Protected = ucTechnologie.Protected;
                cobLager.Protected = ucTechnologie.Protected;
            }
            else
            {// lagerentnahme nicht vorgesehen
                ucLager.Lagerplatz = null;
                ucLager.Protected = true;
                cobLager.Protected = true;
            }
        }

        /// <summary>
        /// Mit dieser Funktion wird der Combobox ID, sowie Text für Lagerplätze entsprechend formatiert gesetzt
        /// </summary>
        bool SetLagerPlatzInGUI(int lagerplatzID)
        {
            if (!cbLager.Checked)
            {// lager bei dieser BG nicht betroffen
                ucLager.Protected = true;
                cobLager.Protected = true;
                ucLager.Lagerplatz = null;
                return false;
            }
            else
            {// Lager hat als Entnahmelager in Frage
                ucLager.Protected = ucTechnologie.Protected;
                cobLager.Protected = ucTechnologie.Protected;
            }

            LagerPlatz lagerplatz = null;
            /* Wird die ID über die Combobox zurück geliefert, dann schreibe die Werte zurück. Erst Check ob nicht die IDs identisch sind
              * Wenn ja, müssen die BGYMA Zuweisungen nicht über den Datenbankzugriff erelle Lagerplatz neu ermittelt werden */
            if (ucLager.Lagerplatz != null && ucLager.Lagerplatz.ID == lagerplatzID)
            {
                lagerplatz = ucLager.Lagerplatz;
            }
            else
            {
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
                if (lagerplatz.LagerBereich.LagerTyp != LagerTyp.Normal)
                {// Falsche Auswahl
                    ucLager.Lagerplatz = null;
                    return false;
                }

                ucLager.Lagerplatz = lagerplatz;
                // The combo box shows the location's text only for a default location and is
                // emptied otherwise.
                cobLager.Text = lagerplatz.IsDefault ? lagerplatz.ToString() : "";
            }

            return true;
        }

        /// <summary>
        /// Closing with OK hands all checks to OnClosing, which can cancel the close and keep the
        /// dialog open. The cancel button carries DialogResult.Cancel, so OnClosing skips all
        /// checks for it.
        /// </summary>
        void buNächster_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            base.Close();
        }

        /// <summary>
        /// Checks run in this order and stop at the first failure: input errors, locked base
        /// article, duplicate technology, and a technology that contains this operation. Only then
        /// are the values written and saved.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                if (Eingabefehler())
                {
                    e.Cancel = true;
                    return;
                }


                if  (this.ucTechnologie.Technologie != null)
                    if (this.ucTechnologie.Technologie.BasisArtikel != null)
                        if (this.ucTechnologie.Technologie.BasisArtikel.ArtikelSperre)
                        {
                            MessageBox.Show(
                                    this,
                                    Sprachtools.Translate("Die ausgewählte Technologie ist gesperrt und kann deshalb dem Arbeitsgang nicht zugewiesen werden"),
                                    Sprachtools.S_Hinweis);
                            e.Cancel = true;
                            return;

                        }

                if (isNew)
                {
                    if (eigenleistung.ExistBaugruppenZuordnug(ucTechnologie.Technologie.ID))
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Diese Technologie wurde diesem Arbeitsgang bereits als Baugruppe zugeordnet"));
                        e.Cancel = true;
                        return;
                    }

                    // Refuses a technology whose structure already contains this operation's
                    // parent, which would make the assignment refer back to itself.
                    if (BaugruppenCheck.IsAgInTech(eigenleistung.Parent, ucTechnologie.Technologie))
                    {
                        ZephirEvents.Notification(Sprachtools.Translate( "Die ausgewählte Baugruppen enthält diesen Arbeitsgang! Zuweisung nicht möglich!"));
                        e.Cancel = true;
                        return;
                    }


                    WertEinheit mengeV = ucMengeV.WertEinheit;
                    WertEinheit mengeF = ucMengeF.WertEinheit;
                    if (mengeV == null || mengeF == null)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Die ausgewählte Technologie besitzt keine bzw. keine gültige Losgröße!"));
                        e.Cancel = true;
                        return;
                    }
                    // Gives both quantities one unit. A zero side takes the other side's unit,
                    // e.g. variable 0 and fixed 2 kg make the variable 0 kg; if both are non-zero,
                    // both are converted to the unit that their sum yields.
                    if (mengeV.Wert == 0)
                    {
                        mengeV.AktEinheit = mengeF.AktEinheit;
                    }
                    else if (mengeF.Wert == 0)
                    {
                        mengeF.AktEinheit = mengeV.AktEinheit;
                    }
                    else
                    {
                        WertEinheit mengeSumme = mengeV + mengeF;
                        mengeV.ConvertTo(mengeSumme.AktEinheit);
                        mengeF.ConvertTo(mengeSumme.AktEinheit);
                    }

                    eigenleistungBaugruppe = new EigenleistungBaugruppe(new Baugruppe(ucTechnologie.Technologie), eigenleistung.EigenleistungID);
                    eigenleistungBaugruppe.MengeVar = mengeV;
                    eigenleistungBaugruppe.MengeFix = mengeF;
                    eigenleistungBaugruppe.Bemerkung = tbBemerkung.Text;


                    eigenleistungBaugruppe.IsOptional = cbOptional.Checked;
                    eigenleistungBaugruppe.CanEigen = cbEigen.Checked;
                    eigenleistungBaugruppe.CanLager = cbLager.Checked;
                    
                    eigenleistungBaugruppe.MaterialBaugruppenBezug = cbBezugAufDurchführungen.Checked ? MatBgBezug.BezugAufDurchführungen : MatBgBezug.BezugAufAusbringgröße;

                    // An ID of 0 skips SetLagerPlatzInGUI through short-circuiting; any other ID
                    // is checked again, and a failed check stores 0.
                    int lagerplatzID = ucLager.Lagerplatz == null ? 0 : ucLager.Lagerplatz.ID;
                    eigenleistungBaugruppe.LagerplatzID = lagerplatzID != 0 && SetLagerPlatzInGUI(lagerplatzID) ? lagerplatzID : 0;

                    // Saves before adding to the operation. DialogLeeren then clears the controls,
                    // while EigenBaugruppe still returns the saved object.
                    eigenleistungBaugruppe.Save();
                    eigenleistung.AddEigenleistungBaugruppe(eigenleistungBaugruppe);
                    DialogResult = DialogResult.OK;
                    DialogLeeren();

                }
                else
                {
                    // The duplicate check runs only when the technology was changed; the
                    // self-reference check below always runs.
                    if (originalTechnologieID != ucTechnologie.Technologie.ID)
                    {
                        if (eigenleistung.ExistBaugruppenZuordnug(ucTechnologie.Technologie.ID))
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Die neu ausgewählte Technologie ist diesem Arbeitsgang bereits als Baugruppe zugeordnet!"));
                            e.Cancel = true;
                            return;
                        }
                    }

                    if (BaugruppenCheck.IsAgInTech(eigenleistung.Parent, ucTechnologie.Technologie))
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Die ausgewählte Baugruppen enthält diesen Arbeitsgang! Zuweisung nicht möglich!"));
                        e.Cancel = true;
                        return;
                    }

                    WertEinheit mengeV = ucMengeV.WertEinheit;
                    WertEinheit mengeF = ucMengeF.WertEinheit;
                    if (mengeV.Wert == 0)
                    {
                        mengeV.AktEinheit = mengeF.AktEinheit;
                    }
                    else if (mengeF.Wert == 0)
                    {
                        mengeF.AktEinheit = mengeV.AktEinheit;
                    }
                    else
                    {
                        WertEinheit mengeSumme = mengeV + mengeF;
                        mengeV.ConvertTo(mengeSumme.AktEinheit);
                        mengeF.ConvertTo(mengeSumme.AktEinheit);
                    }

                    // The existing object is updated in place with a new assembly built from the
                    // chosen technology; it is saved but not added to the operation again.
                    eigenleistungBaugruppe.Baugruppe = new Baugruppe(ucTechnologie.Technologie);
                    eigenleistungBaugruppe.MengeVar = mengeV;
                    eigenleistungBaugruppe.MengeFix = mengeF;
                    eigenleistungBaugruppe.Bemerkung = tbBemerkung.Text;

                    eigenleistungBaugruppe.IsOptional = cbOptional.Checked;
                    eigenleistungBaugruppe.CanEigen = cbEigen.Checked;
                    eigenleistungBaugruppe.CanLager = cbLager.Checked;

                    eigenleistungBaugruppe.MaterialBaugruppenBezug = cbBezugAufDurchführungen.Checked ? MatBgBezug.BezugAufDurchführungen : MatBgBezug.BezugAufAusbringgröße;

                    int lagerplatzID = ucLager.Lagerplatz == null ? 0 : ucLager.Lagerplatz.ID;
                    eigenleistungBaugruppe.LagerplatzID = lagerplatzID != 0 && SetLagerPlatzInGUI( lagerplatzID) ? lagerplatzID : 0;

                    eigenleistungBaugruppe.Save();

                    DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// A missing lot size passes here. Only a lot size without a unit, or whose unit has no category, is rejected.
        /// </summary>
        bool Eingabefehler()
        {
            // Returns true at the first problem after showing a notification; only a missing
            // technology also moves focus back to the picker.
            if (ucTechnologie.Technologie == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte geben sie eine korrekte Technologienummer ein!"));
                ucTechnologie.Focus();
                return true;
            }

            if (ucTechnologie.Technologie.Losgröße != null)
            {
                if (ucTechnologie.Technologie.Losgröße.AktEinheit == null || ucTechnologie.Technologie.Losgröße.AktEinheit.Kategorie == null )
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Die Losgröße der Technologie ist nicht konsistent! (Einheit, Wert...)"));
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resets the technology, the quantities, the location and the reference after a new
        /// assignment is saved; the text field and the checkboxes keep their values.
        /// </summary>
        void DialogLeeren()
        {
            ucTechnologie.Technologie = null;
            ucMengeV.WertEinheit = null;
            ucMengeF.WertEinheit = null;
            ucLager.Lagerplatz = null;
            cbBezugAufAusbringgröße.Checked = true;
        }
    }
}
