/*
 * Lets the user choose, for one production order, how it is to be scheduled (Terminierung) and how
 * its material is planned (Disposition), each as automatic, manual or none, and whether its
 * sub-orders are included. The constructor first disables the choices that the order's state, the
 * licence or the PPS settings rule out, then applies the user's stored choice to the buttons still
 * enabled. On closing, the checked buttons are read into the Terminierung and Disposition
 * properties and stored back as user preferences where the settings leave the choice open (QUERY),
 * and the checkbox state is copied into unteraufträgeeinsteuern. EinsteuernVoreinstellung is the
 * three-valued type used for both choices.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Einrichtung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using Logistik;
using WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge
{
    public partial class EinsteuernDialog : ZephirDialog
    {
        /// <summary>
        /// The order of calls matters: the controls must exist before SetRadioButtonStates touches
        /// them, and SetPreferences relies on termActive, dispoActive and the Enabled flags that
        /// SetRadioButtonStates has just set.
        /// </summary>
        public EinsteuernDialog(Fertigungsauftrag fa)
        {
            Text = Sprachtools.Translate("Einsteuern");
            this.fa = fa;
            InitializeComponent();
            SetRadioButtonStates();
            SetPreferences();
            // Without sub-orders the checkbox is hidden and keeps its designer default of
            // unchecked, so UnterAuftägeEinsteurn reports false.
            if (fa.UnterAufträge.Count == 0)
            {
                cbEinsteuern.Visible = false;
                return;
            }
            cbEinsteuern.Checked = PPSEinrichtung.UnteraufträgeTerminieren;
        }

        private Fertigungsauftrag fa;
        /// <summary>
        /// Filled only by SavePreferences when the dialog closes; until then both are null.
        /// </summary>
        private EinsteuernVoreinstellung terminierung;
        private EinsteuernVoreinstellung disposition;
        /// <summary>
        /// Cleared by DisableTerminierung and DisableDisposition; they decide whether
        /// SetPreferences and SavePreferences touch a group and are exposed as the Auswählbar
        /// properties.
        /// </summary>
        private bool dispoActive = true;
        private bool termActive = true;
        /// <summary>
        /// Copy of the checkbox taken in OnClosing, so callers can read it after the dialog has
        /// closed.
        /// </summary>
        public bool unteraufträgeeinsteuern;
        private PPSEinrichtung einrichtung;
        public PPSEinrichtung PPSEinrichtung
        {
            get
            {
                // Loaded on first use and then reused for every later settings lookup in this
                // dialog.
                if (einrichtung == null)
                {
                    return this.einrichtung = PPSEinrichtung.GetEinrichtung();
                }
                else
                {
                    return einrichtung;
                }
            }
        }

        public EinsteuernVoreinstellung Terminierung
        {
            get { return terminierung; }
        }

        public EinsteuernVoreinstellung Disposition
        {
            get { return disposition; }
        }

        public bool TerminierungAuswählbar => termActive;
        public bool DispositionAuswählbar => dispoActive;

        /// <summary>
        /// Unchecks and disables all three scheduling buttons; callers that want a fixed value
        /// check one again afterwards, because SetOutputVars still reads a button that is disabled
        /// but checked.
        /// </summary>
        private void DisableTerminierung()
        {
            rbTermAuto.Checked = false;
            rbTermAuto.Enabled = false;
            rbTermMan.Checked = false;
            rbTermMan.Enabled = false;
            rbKeineTerm.Checked = false;
            rbKeineTerm.Enabled = false;

            termActive = false;
        }

        private void DisableDisposition()
        {
            rbDispMan.Checked = false;
            rbDispMan.Enabled = false;
            rbDispAuto.Checked = false;
            rbDispAuto.Enabled = false;
            rbKeineDispo.Checked = false;
            rbKeineDispo.Enabled = false;

            dispoActive = false;
        }

        /// <summary>
        /// Both groups start on automatic. Scheduling is disabled when the order is simulated or
        /// already scheduled, when no capacity-planning licence exists, or when it has no start
        /// date; otherwise any schema other than QUERY disables the group but keeps the configured
        /// choice checked. For example, schema MANUAL gives three disabled buttons with rbTermMan
        /// checked, so Terminierung becomes manuell.
        /// </summary>
        private void SetRadioButtonStates()
        {
            rbTermAuto.Checked = true;
            rbDispAuto.Checked = true;

            // Terminierung ggf. ausblenden
            if (fa.Simuliert || fa.Status == FertigungsauftragStatus.Terminiert)
            {
                DisableTerminierung();
                toolTip.SetToolTip(gbTerminierung, Sprachtools.Translate("Es wurde schon terminiert"));
            }
            else if (Lizenzen.GetLicenseCount(LizenzTyp.PPS_KpzPlanung) == 0)
            {
                DisableTerminierung();
                toolTip.SetToolTip(gbTerminierung, Sprachtools.Translate("Keine Lizenz für die Kapazitätsplanung vorhanden"));
            }
            else if (fa.WunschStart == null)
            {
                DisableTerminierung();
                toolTip.SetToolTip(gbTerminierung, Sprachtools.Translate("Auftrag besitzt kein Startdatum"));
            }
            else
            {
                var t = PPSEinrichtung.TerminierungSchema;
                if (t != PPSEinrichtung.QUERY)
                {
                    DisableTerminierung();

                    if (t == PPSEinrichtung.MANUAL)
                    {
                        rbTermMan.Checked = true;
                        toolTip.SetToolTip(gbTerminierung, Sprachtools.Translate("Manuelle Terminierung in PPS-Einrichtung ausgewählt."));
                    }
                    else
                    {
                        rbTermAuto.Checked = true;
                        toolTip.SetToolTip(gbTerminierung, Sprachtools.Translate("Automatische Terminierung in PPS-Einrichtung ausgewählt."));
                    }
                }
            }

            // Dispo ggf. ausblenden
            if (fa.Status == FertigungsauftragStatus.Disponiert)
            {
                DisableDisposition();
                toolTip.SetToolTip(gbDisposition, Sprachtools.Translate("Es wurde schon disponiert."));
            }
            else
            {
                // With automatic removal at BDE enabled, QUERY and MANUAL both disable only the
                // manual button while automatic stays checked from the start; any other schema
                // disables the group and checks automatic only if the order has material,
                // otherwise nothing is checked and Disposition ends as keine.
                var d = PPSEinrichtung.DispositionSchema;
                if (PPSEinrichtung.AutomatischAuslagernBeiBDE)
                {
                    if (d == PPSEinrichtung.QUERY || d == PPSEinrichtung.MANUAL)
                    {
                        rbDispMan.Enabled = false;
                        rbDispMan.Checked = false;
                        toolTip.SetToolTip(gbDisposition, Sprachtools.Translate("Keine manuelle Disposition möglich. PPS-Einrichtung: 'Automatisches Auslagern Bei BDE' aktiviert."));
                    }
                    else
                    {
                        DisableDisposition();
                        rbDispAuto.Checked = fa.HasMaterial();
                        toolTip.SetToolTip(gbDisposition, Sprachtools.Translate("Automatische Disposition in PPS-Einrichtung ausgewählt."));
                    }
                }
                else if (d != PPSEinrichtung.QUERY)
                {
                    DisableDisposition();
                    if (d == PPSEinrichtung.MANUAL)
                    {
                        rbDispMan.Checked = fa.HasMaterial();
                        toolTip.SetToolTip(gbDisposition, Sprachtools.Translate("Manuelle Disposition in PPS-Einrichtung ausgewählt."));
                    }
                    else
                    {
                        rbDispAuto.Checked = fa.HasMaterial();
                        toolTip.SetToolTip(gbDisposition, Sprachtools.Translate("Automatische Disposition in PPS-Einrichtung ausgewählt."));
                    }
                }
                else if (!fa.HasMaterial())
                {
                    // Reached only with schema QUERY: without material the group defaults to none
                    // and automatic is disabled, while manual stays selectable.
                    rbKeineDispo.Checked = true;
                    rbDispAuto.Enabled = false;
                    toolTip.SetToolTip(gbDisposition, Sprachtools.Translate("Der Fertigungsauftrag hat keine Materialien zum Disponieren. Eine automatische Disposition ist nicht möglich."));
                }
            }
        }

        /// <summary>
        /// Applies the stored IDs, which default to 0 (automatisch). Assigning Enabled to Checked
        /// means that a stored choice whose button is disabled only unchecks that button and leaves
        /// the earlier selection in place; for example, stored automatisch with rbDispAuto disabled
        /// for lack of material keeps rbKeineDispo checked.
        /// </summary>
        private void SetPreferences()
        {
            if (termActive)
            {
                EinsteuernVoreinstellung t = EinsteuernVoreinstellung.GetByID(User.Current.GetIntValue(GetType(), "pps/fa/termauto", 0));
                if (t == EinsteuernVoreinstellung.automatisch)
                    rbTermAuto.Checked = rbTermAuto.Enabled;
                else if (t == EinsteuernVoreinstellung.manuell)
                    rbTermMan.Checked = rbTermMan.Enabled;
                else if (t == EinsteuernVoreinstellung.keine)
                    rbKeineTerm.Checked = rbKeineTerm.Enabled;
            }

            if (dispoActive)
            {
                EinsteuernVoreinstellung d = EinsteuernVoreinstellung.GetByID(User.Current.GetIntValue(GetType(), "pps/fa/dispauto", 0));
                if (d == EinsteuernVoreinstellung.automatisch)
                    rbDispAuto.Checked = rbDispAuto.Enabled;
                else if (d == EinsteuernVoreinstellung.manuell)
                    rbDispMan.Checked = rbDispMan.Enabled;
                else if (d == EinsteuernVoreinstellung.keine)
                    rbKeineDispo.Checked = rbKeineDispo.Enabled;
            }
        }

        private void SavePreferences()
        {
            // Resetting to keine first means that a group with no checked button, which can happen
            // once a group is disabled, yields keine instead of a stale or null value.
            this.terminierung = EinsteuernVoreinstellung.keine;
            this.disposition = EinsteuernVoreinstellung.keine;
            SetOutputVars();

            // Preferences are stored only while the user actually had the choice, so a fixed
            // schema or a disabled group never overwrites the stored value.
            if (dispoActive && PPSEinrichtung.DispositionSchema == PPSEinrichtung.QUERY)
            {
                User.Current.SetIntValue(GetType(), "pps/fa/dispauto", this.disposition.ID);
            }
            if (termActive && PPSEinrichtung.TerminierungSchema == PPSEinrichtung.QUERY)
            {
                User.Current.SetIntValue(GetType(), "pps/fa/termauto", this.terminierung.ID);
            }
        }

        /// <summary>
        /// Takes the first checked button of each group in the order automatic, manual, none,
        /// whether or not it is enabled; a group with nothing checked keeps its previous value.
        /// </summary>
        private void SetOutputVars()
        {
            if (rbTermAuto.Checked)
                this.terminierung = EinsteuernVoreinstellung.automatisch;
            else if (rbTermMan.Checked)
                this.terminierung = EinsteuernVoreinstellung.manuell;
            else if (rbKeineTerm.Checked)
                this.terminierung = EinsteuernVoreinstellung.keine;

            if (rbDispAuto.Checked)
                this.disposition = EinsteuernVoreinstellung.automatisch;
            else if (rbDispMan.Checked)
                this.disposition = EinsteuernVoreinstellung.manuell;
            else if (rbKeineDispo.Checked)
                this.disposition = EinsteuernVoreinstellung.keine;
        }

        /// <summary>
        /// Runs on every close, whatever the DialogResult, so the results and preferences are
        /// captured before the base class closes the form.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            SavePreferences();
            unteraufträgeeinsteuern = UnterAuftägeEinsteurn;
            base.OnClosing(e);
        }

        /// <summary>
        /// Falls back to the application's main window as owner when none is given.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window DlgOwner)
        {
            return base.ShowDialog(DlgOwner ?? ZephirBaseForm4.MainWindow);
        }

        /// <summary>
        /// defines if the mainorder and its child orders should be scheduled or not
        /// </summary>
        public bool UnterAuftägeEinsteurn
        {
            get
            {
                return this.cbEinsteuern.Checked;
            }
        }

        /// <summary>
        /// Clean up any used resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        private GroupBox gbTerminierung;
        private GroupBox gbDisposition;
    }



    /// <summary>
    /// Three fixed instances whose IDs 0, 1 and 2 are what SetPreferences and SavePreferences store
    /// for each user; their labels are translated once, when the type is first initialised.
    /// </summary>
    public class EinsteuernVoreinstellung : EnumWrapper
    {
        private EinsteuernVoreinstellung(int val, string bez) : base(val, bez)
        {
        }

        public static EinsteuernVoreinstellung[] GetValues()
        {
            return (EinsteuernVoreinstellung[])GetValues(typeof(EinsteuernVoreinstellung));
        }

        public static EinsteuernVoreinstellung GetByID(int val)
        {
            return (EinsteuernVoreinstellung)GetByID(typeof(EinsteuernVoreinstellung), val);
        }
        public static EinsteuernVoreinstellung automatisch = new EinsteuernVoreinstellung(0, Sprachtools.Translate("automatisch"));
        public static EinsteuernVoreinstellung manuell = new EinsteuernVoreinstellung(1, Sprachtools.Translate("manuell"));
        public static EinsteuernVoreinstellung keine = new EinsteuernVoreinstellung(2, Sprachtools.Translate("keine"));
    }
}
