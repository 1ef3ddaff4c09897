/*
 * A WinForms picker control that holds one primary Arbeitsgang and a list of all selected ones,
 * showing them in a number box and a description box. The single-selection setters rebuild the
 * list so it mirrors the primary value, and each path then calls Changed(), which writes the text
 * boxes and raises OnAuswahlGeändert. Suchen opens ArbeitsgangFormular in single or multi-select
 * mode depending on MultiSelect. PickerValidating resolves a typed number through the
 * ArbeitsgangNummer setter, which rolls back on failure. The noChange flag suppresses refreshes
 * while Suchen performs a compound update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Steuerelemnt zum Auswählen und Bearbeiten eines Arbeitsganges.
	/// </summary>
	public class ArbeitsgangPicker : BasePicker
	{
        /// <summary>
        /// Primary selection; Changed() shows it unless MultiSelect is on and several operations
        /// are selected.
        /// </summary>
        private Arbeitsgang arbeitsgang;
        /// <summary>
        /// Filled only through AddIgnoredId and used as a set of IDs; every stored string value is
        /// empty.
        /// </summary>
        private Dictionary<int, string> ignoredids;

        /// <summary>
        /// All selected operations; after any single assignment it holds just the primary one, or
        /// nothing when that is null.
        /// </summary>
        private List<Arbeitsgang> arbeitsgänge;

		// Deklaration Variablen
		private bool changedAusgeruft;
        /// <summary>
        /// While true, Changed() neither updates the text boxes nor raises OnAuswahlGeändert.
        /// </summary>
        private bool noChange;
        /// <summary>
        /// When false, Changed() shows only the primary operation even if the list holds several,
        /// and Suchen opens the single-selection dialog.
        /// </summary>
        public bool MultiSelect;

		/// <summary>
		/// Erstellt die Instanz und initialisiert alle Komponenten.
		/// </summary>
		public ArbeitsgangPicker() : base(true)
		{
			this.arbeitsgang = null;
            arbeitsgänge = new List<Arbeitsgang>();

			InitializeComponent();
            ignoredids = new Dictionary<int, string>();
		}

        public Arbeitsgang Arbeitsgang
        {
            get
            {
                return this.arbeitsgang;
            }
            set
            {
                // Change is true when several operations were selected, or unless both are null or
                // both have the same ID, so reassigning an equal single operation does not refresh the display.
                bool change = arbeitsgänge.Count > 1 || (!(this.arbeitsgang == null && value == null) && (this.arbeitsgang == null || (value == null || this.arbeitsgang.ID != value.ID)));
                // The list is rebuilt before Changed() runs, so the display and GetArbeitsgänge
                // agree. For example, with three selected, reassigning the same ID still counts as
                // a change and collapses the list to one.
                this.arbeitsgang = value;
                arbeitsgänge.Clear();
                if (this.arbeitsgang != null)
                {
                    arbeitsgänge.Add(this.arbeitsgang);
                }
                if (change)
                {
                    Changed();
                }
            }
        }

        /// <summary>
        /// Returns a new list, so callers can add or remove entries without altering the picker's
        /// own list.
        /// </summary>
        public List<Arbeitsgang> GetArbeitsgänge()
        {
            List<Arbeitsgang> ret = new List<Arbeitsgang>();
            foreach (var item in arbeitsgänge)
            {
                ret.Add(item);
            }
            return ret;
        }
        public void SetArbeitsgänge(List<Arbeitsgang> arbeitsgänge)
        {
            // Null or empty input is ignored and leaves the selection untouched; clearing goes
            // through Arbeitsgang = null.
            if (arbeitsgänge != null && arbeitsgänge.Count > 0)
            {
                // Snapshots for rollback: if copying or Changed() throws, the previous list and
                // primary selection are restored and the exception is swallowed.
                List<Arbeitsgang> bu = new List<Arbeitsgang>(this.arbeitsgänge);
                Arbeitsgang bu2 = this.arbeitsgang;
                try
                {
                    // The first entry becomes the primary selection; the entries are copied into
                    // the picker's own list rather than keeping the caller's list.
                    this.arbeitsgang = arbeitsgänge[0];
                    this.arbeitsgänge.Clear();
                    foreach (var item in arbeitsgänge)
                    {
                        this.arbeitsgänge.Add(item);
                    }
                    Changed();
                }
                catch
                {
                    this.arbeitsgänge = bu;
                    this.arbeitsgang = bu2;
                }
            }
        }

        public string ArbeitsgangNummer
        {
            get
            {
                // Returns an empty string rather than null when nothing is selected.
                if (this.arbeitsgang == null)
                {
                    return "";
                }
                return this.arbeitsgang.ArbeitsgangNummer;
            }
            set
            {
                if (value != null && !value.Equals(""))
                {
                    // Reloads only when nothing is selected, the number differs, or a multiple
                    // selection must be collapsed. For example, setting the same number with one
                    // selected does nothing, and changedAusgeruft stays false.
                    if (this.arbeitsgang == null || !value.Equals(this.arbeitsgang.ArbeitsgangNummer) || arbeitsgänge.Count > 1)
                    {
                        Arbeitsgang bu = this.arbeitsgang;
                        try
                        {
                            // Any exception from constructing the operation from the number is
                            // treated as an invalid number.
                            this.arbeitsgang = new Arbeitsgang(value);
                            this.arbeitsgänge.Clear();
                            this.arbeitsgänge.Add(arbeitsgang);
                            Changed();
                            this.changedAusgeruft = true;
                        }
                        catch (Exception e)
                        {
                            this.arbeitsgang = bu;
                            this.arbeitsgänge.Clear();
                            // The previous operation is put back as the only entry, unless
                            // nothing was selected before.
                            if (bu != null)
                            {
                                this.arbeitsgänge.Add(bu);
                            }
                            // Refreshes the display to the restored state before rethrowing with a
                            // translated message, keeping the original exception as inner
                            // exception.
                            Changed();
                            throw new DatabaseLibrary.Base.ZephirConstraintException(Sprachtools.Translate("Die übergebene Arbeitsgangnummer ist ungültig."), e);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Duplicate IDs are skipped, so repeated calls do not throw.
        /// </summary>
        public void AddIgnoredId(int id)
        {
            if (!ignoredids.ContainsKey(id))
            {
                ignoredids.Add(id, "");
            }
        }

		/// <summary>
		/// Ermittelt welcher Arbeitsgang nun in der Textbox steht.
		/// </summary>
		public void Changed()
		{
            if (!noChange)
            {
                if (arbeitsgang == null)
                {
                    tbNummer.Text = "";
                    tbBezeichnung.Text = "";
                }
                else
                {
                    // With several selected in MultiSelect mode, the number box is emptied and the
                    // description shows all names joined.
                    if (!MultiSelect || arbeitsgänge.Count==1)
                    {
                        tbBezeichnung.Text = this.arbeitsgang.Bezeichnung;
                        tbNummer.Text = this.arbeitsgang.ArbeitsgangNummer;
                    }
                    else
                    {
                        multiBezeichnung();
                        tbNummer.Text = "";
                    }
                }
                // Raised on every refresh that is not suppressed, including clearing and the
                // refresh after a failed lookup.
                this.OnAuswahlGeändert();
            }
		}

		/// <summary>
		/// Ruft den Dialog zum Suchen eines Arbeitsganges auf.
		/// </summary>
		/// <returns>Zeigt an ob der Dialog aufrufen wurde.</returns>
		protected override bool Suchen()
        {
            if (!MultiSelect)
            {
                // The dialog is preloaded with the typed number and lists only activated entries.
                // On OK, assigning through the property refreshes the display only if the
                // selection changed.
                using (ArbeitsgangFormular bf = new ArbeitsgangFormular(true, tbNummer.Text))
                {
                    bf.ShowOnlyActivated(true);
                    if (bf.ShowDialog(this.FindForm() ?? ZephirBaseForm4.MainWindow) == DialogResult.OK)
                    {
                        this.Arbeitsgang = bf.GewaehlterArbeitsgang();
                        return true;
                    }
                }
                return false;
            }
            else
            {
                // The multi-select dialog receives the current list so existing selections can be
                // shown there.
                using (ArbeitsgangFormular bf = new ArbeitsgangFormular(arbeitsgänge))
                {
                    bf.ShowOnlyActivated(true);
                    if (bf.ShowDialog(this.FindForm() ?? ZephirBaseForm4.MainWindow) == DialogResult.OK)
                    {
                        // Suppresses the refresh, because the property setter would collapse the
                        // list to one entry and display it before the dialog's full list is
                        // installed.
                        noChange = true;
                        this.Arbeitsgang = bf.GewaehlterArbeitsgang();
                        noChange = false;
                        // The field now refers to the dialog's list object itself.
                        this.arbeitsgänge = bf.GewaehlteArbeitsgänge;
                        Changed();
                        if (this.arbeitsgänge.Count > 1)
                        {
                            // Rewrites the joined descriptions and empties the number box under
                            // noChange, so OnAuswahlGeändert is not raised a second time.
                            noChange = true;
                            multiBezeichnung();
                            tbNummer.Text = "";
                            noChange = false;
                        }
                        return true;
                    }

                }
                return false;
            }
		}

        /// <summary>
        /// Joins descriptions in list order, e.g. entries A and B give "A; B". With zero or one
        /// entry the description box is left empty.
        /// </summary>
        private void multiBezeichnung()
        {
            tbBezeichnung.Text = "";
            if (arbeitsgänge.Count > 1)
            {
                tbBezeichnung.Text = arbeitsgänge[0].Bezeichnung;
                for (int i = 1; i < arbeitsgänge.Count; i++)
                {
                    tbBezeichnung.Text = tbBezeichnung.Text + "; " + arbeitsgänge[i].Bezeichnung;
                }
            }
        }

        /// <summary>
        /// Bearbeitet die Arbeitsgangnummer in der Textbox
        /// </summary>
        public override string Text
        {
            get
            {
                // Returns the raw box contents, which may differ from the selection until
                // validation runs.
                return this.tbNummer.Text;
            }
            set
            {
                // Goes through ArbeitsgangNummer, so an empty value is ignored and an invalid
                // number throws.
                this.ArbeitsgangNummer = value;
            }
        }

        /// <summary>
        /// ermittelt den Arbeitsgang anhand der Textbox
        /// </summary>
		protected override void PickerValidating()
		{
			Arbeitsgang bu = this.arbeitsgang;
            this.changedAusgeruft = false;
            // An empty box clears the selection only when fewer than two are selected, because
            // with several the number box is intentionally empty.
            if (this.tbNummer.Text.Equals(""))
            {
                if (arbeitsgänge.Count < 2)
                {
                    this.Arbeitsgang = null;
                }
            }
            else
            {
                try
                {
                    // If this throws, the setter has already restored the previous selection and
                    // reset the number box to it, so the invalid text disappears.
                    this.ArbeitsgangNummer = this.tbNummer.Text;
                    // When the setter did not reload (same number), Changed() still rewrites the
                    // boxes from the current selection.
                    if (!changedAusgeruft)
                    {
                        Changed();
                    }
                }
                catch (Exception)
                {
                    // The exception is swallowed; validation does not report the invalid number to
                    // the caller.
                    this.arbeitsgang = bu;
                }
            }
		}

        public bool getFocus
        {
            get
            {
                // Reports focus of the number box only, not of the control as a whole.
                return this.tbNummer.Focused;
            }
        }

        public void setFocus()
        {
            this.tbNummer.Focus();
        }


        #region Designcode

        /// <summary>
        /// Die im Designer erstellten Komponenten (nicht bearbeiten!!!)
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen säubern.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are disposed only on explicit disposal, while the base class is
            // always called.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        // Hier kommen alle Designcodes für die einzelnen Steuerelemente rein.
        #region InitializeComponent
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// ArbeitsgangPicker
			// 
			this.Name = "ArbeitsgangPicker";
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#endregion
	}
}
