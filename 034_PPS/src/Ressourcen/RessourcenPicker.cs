/*
 * A picker control that turns a typed resource number into a loaded resource object of one of six
 * kinds (worker, worker group, tool, machine, labour pool or machine pool), chosen by Typ, and
 * shows that object's description next to the number. Typed input flows through RessourcenNummer,
 * which loads the record and caches it in the field for that kind. A search dialog flows through
 * Suchen into Ressource, which takes an already built object. Both paths leave at most one cache
 * filled, with the pool field serving both pool kinds, and raise OnAuswahlGeändert so listeners
 * see the new selection. Lookup failures are rethrown after the control is reset, and the
 * Validating handler turns them into an error-provider message.
 */
using WindowsControlLibrary;
using System;
using System.Data.OleDb;
using DatabaseLibrary.Base;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Werkzeug;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Pool;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Ressourcen
{
    /// <summary>
    /// The number box tbNummer, the description box tbBezeichnung, the search button buSuchen and
    /// the error provider error are inherited from BasePicker, and Suchen and PickerValidating
    /// override its hooks.
    /// </summary>
    public class RessourcenPicker : BasePicker
    {
        /// <summary>
        /// One cache per resource kind. The setters clear the others before filling one, so at most
        /// one of these five fields is non-null at a time.
        /// </summary>
        private Arbeitskraft aktArbeitskraft;
        private ArbeitskraftGruppe aktArbeitskraftgruppe;
        private PPS.Ressourcen.Werkzeug.Werkzeug aktWerkzeug;
        private Maschine aktMaschine;
        private PoolBase aktPool;
        /// <summary>
        /// Selects which kind RessourcenNummer loads and which form Suchen opens. Assigning it
        /// neither reloads nor clears any cache.
        /// </summary>
        private StrukturTyp typ;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Last number handed to the setters, possibly with a P or L prefix added by the worker
        /// fallback. It is used for change detection and for building lookups, while the
        /// RessourcenNummer getter reads the text box instead.
        /// </summary>
        private string ressourcennummer = "";

        /// <summary>
        /// When false, a failed worker lookup shows no popup notification. The Validating handler
        /// switches it off so that the error provider reports the problem instead.
        /// </summary>
        private bool RessourcenNumme_EnableNotification = true;

        /// <summary>
        /// Inizialisiert eine neue Instanz der RessourcenPicker class.
        /// </summary>
        public RessourcenPicker() : base(true)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gibt an, ob das Textfeld der Ressourcennummer die aktuelle Eingabemarke besitzt. 
        /// </summary>
        public bool getFocus { get { return tbNummer.Focused; } }

        /// <summary>
        /// Setzt den Fokus auf das Textfeld der Ressourcennummer.
        /// </summary>
        public void setFocus()
        {
            tbNummer.Focus();
        }

        /// <summary>
        /// Setting this looks up the number for the current Typ and fills the description. Getting
        /// it returns the raw text of the number box, which may not match the last loaded object.
        /// </summary>
        public string RessourcenNummer
        {
            get
            {
                return tbNummer.Text;
            }
            set
            {

                try
                {
                    // The new value is compared with the stored number before that number is
                    // overwritten. On success, OnAuswahlGeändert therefore fires only for a
                    // different value, while the error path below fires it regardless.
                    bool changed = !String.Equals(ressourcennummer, value);

                    this.ressourcennummer = value;
                    bool zusatzgeprueft = false;

                    if (value != null && value != "")
                    {
                        // Drops the caches of other kinds but keeps the current kind's cache, so
                        // the Nummer checks below can skip reloading the same record.
                        AndereCachesLeeren();
                        if (this.typ == StrukturTyp.Arbeitskraft)
                        {
                            try
                            {
                                // A worker number that cannot be loaded makes the constructor
                                // throw, and the number is then retried with the prefix P and
                                // after that with L. For example, typing 123 tries 123, then P123,
                                // then L123.
                                if (this.aktArbeitskraft == null || aktArbeitskraft.Nummer != value)
                                {
                                    this.aktArbeitskraft = new Arbeitskraft(ressourcennummer);
                                }
                            }
                            catch (Exception)
                            {
                                // Marks that a prefixed form is being tried, so that a later
                                // success rewrites the number box with that form.
                                zusatzgeprueft = true;
                                ressourcennummer = "P" + value;
                                try
                                {
                                    // Each retry repeats the cache check with the prefixed number,
                                    // so an already cached P123 is not loaded a second time.
                                    if (aktArbeitskraft == null || aktArbeitskraft.Nummer != ressourcennummer)
                                    {
                                        this.aktArbeitskraft = new Arbeitskraft(ressourcennummer);
                                    }
                                }
                                catch (Exception)
                                {
                                    // ressourcennummer is overwritten again, so after a failed P
                                    // attempt it holds the L form.
                                    ressourcennummer = "L" + value;
                                    try
                                    {
                                        if (aktArbeitskraft == null || aktArbeitskraft.Nummer != ressourcennummer)
                                        {
                                            this.aktArbeitskraft = new Arbeitskraft(ressourcennummer);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // All three lookups failed, so the text box is not
                                        // rewritten, the cached worker is dropped and the error is passed on.
                                        zusatzgeprueft = false;

                                        if (this.RessourcenNumme_EnableNotification)
                                        {
                                            FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben Sie eine gültige Nummer ein."));
                                        }
                                        throw;
                                    }
                                }
                            }
                            if (aktArbeitskraft != null)
                            {
                                tbBezeichnung.Text = aktArbeitskraft.Bezeichnung;
                                // The number box changes from what was typed only when a prefixed
                                // retry succeeded; for example, 123 is shown as P123.
                                if (zusatzgeprueft)
                                {
                                    tbNummer.Text = ressourcennummer;
                                }
                            }
                        }
                        else if (this.typ == StrukturTyp.Werkzeuge)
                        {
                            // The other kinds have no prefix fallback, so a failing constructor
                            // goes straight to the outer catch.
                            if (this.aktWerkzeug == null || aktWerkzeug.Nummer != value)
                            {
                                this.aktWerkzeug = new PPS.Ressourcen.Werkzeug.Werkzeug(ressourcennummer);
                            }
                            if (aktWerkzeug != null)
                            {
                                tbBezeichnung.Text = aktWerkzeug.Bezeichnung;
                            }
                        }
                        else if (this.typ == StrukturTyp.Arbeitskraftgruppe)
                        {
                            if (this.aktArbeitskraftgruppe == null || aktArbeitskraftgruppe.Nummer != value)
                            {
                                this.aktArbeitskraftgruppe = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe(ressourcennummer);
                            }
                            if (aktArbeitskraftgruppe != null)
                            {
                                tbBezeichnung.Text = aktArbeitskraftgruppe.Bezeichnung;
                            }
                        }
                        else if (this.typ == StrukturTyp.Maschine)
                        {
                            if (this.aktMaschine == null || aktMaschine.Nummer != value)
                            {
                                this.aktMaschine = new PPS.Ressourcen.Maschinen.Maschine(ressourcennummer);
                            }
                            if (aktMaschine != null)
                            {
                                tbBezeichnung.Text = aktMaschine.Bezeichnung;
                            }
                        }
                        else if (this.typ == StrukturTyp.Arbeitskraftpool)
                        {
                            // Labour and machine pools share one cached field, so the cache is
                            // reused only while both the pool type and the number match.
                            if (this.aktPool == null || !(aktPool is PPS.Ressourcen.Pool.Lohnpool) || aktPool.Nummer != value)
                            {
                                this.aktPool = new PPS.Ressourcen.Pool.Lohnpool(ressourcennummer);
                            }
                            if (aktPool != null)
                            {
                                tbBezeichnung.Text = aktPool.Bezeichnung;
                            }
                        }
                        else if (this.typ == StrukturTyp.Maschinenpool)
                        {
                            // The same type-and-number check as for labour pools prevents a cached
                            // Lohnpool from being reused when Typ asks for a machine pool.
                            if (this.aktPool == null || !(aktPool is PPS.Ressourcen.Pool.Maschinenpool) || aktPool.Nummer != value)
                            {
                                this.aktPool = new PPS.Ressourcen.Pool.Maschinenpool(ressourcennummer);
                            }
                            if (aktPool != null)
                            {
                                tbBezeichnung.Text = aktPool.Bezeichnung;
                            }
                        }
                    }
                    else
                    {
                        // Null or empty input clears every cache and the description but leaves
                        // the number box text as it is.
                        tbBezeichnung.Text = "";
                        this.aktWerkzeug = null;
                        this.aktArbeitskraft = null;
                        this.aktMaschine = null;
                        this.aktPool = null;
                        this.aktArbeitskraftgruppe = null;
                    }

                    if (changed)
                    {
                        OnAuswahlGeändert();
                    }
                }
                catch (Exception)
                {
                    // Any lookup failure resets the control to an unselected state, keeps the
                    // typed text visible, notifies listeners and rethrows, so the caller decides
                    // how to report the failure.
                    CachesLeeren();
                    tbBezeichnung.Text = "";
                    tbNummer.Text = value;
                    this.OnAuswahlGeändert();
                    throw;
                }
            }
        }

        /// <summary>
        /// Ruft ein RessourcenObjekt ab, das von dem Picker ausgewählt wurde, oder legt sie fest.
        /// </summary>
        public IRessourcenInterface Ressource
        {
            get
            {
                // The first non-null cache wins, in this fixed order; setting a resource clears
                // the caches of the other types.
                if (this.aktArbeitskraft != null)
                {
                    return this.aktArbeitskraft;
                }
                else if (this.aktWerkzeug != null)
                {
                    return this.aktWerkzeug;
                }
                else if (this.aktMaschine != null)
                {
                    return this.aktMaschine;
                }
                else if (this.aktPool != null)
                {
                    return this.aktPool;
                }
                else if (aktArbeitskraftgruppe != null)
                {
                    return this.aktArbeitskraftgruppe;
                }
                else 
                {
                    return null;
                }
            }
            set
            {
                // Accepts an object that is already loaded. The matching cache is set after all
                // others are cleared, then the number and description are copied from the object,
                // and no lookup constructor is called.
                if (value != null)
                {
                    try
                    {
                        if (value is PPS.Ressourcen.Werkzeug.Werkzeug)
                        {
                            CachesLeeren();
                            this.aktWerkzeug = (PPS.Ressourcen.Werkzeug.Werkzeug)value;
                        }
                        else if (value is PPS.Ressourcen.Mitarbeiter.Arbeitskraft)
                        {
                            CachesLeeren();
                            this.aktArbeitskraft = (PPS.Ressourcen.Mitarbeiter.Arbeitskraft)value;
                        }
                        else if (value is PPS.Ressourcen.Maschinen.Maschine)
                        {
                            CachesLeeren();
                            this.aktMaschine = (PPS.Ressourcen.Maschinen.Maschine)value;
                        }
                        else if (value is PPS.Ressourcen.Pool.Maschinenpool)
                        {
                            CachesLeeren();
                            this.aktPool = (PPS.Ressourcen.Pool.Maschinenpool)value;
                        }
                        else if (value is PPS.Ressourcen.Pool.Lohnpool)
                        {
                            CachesLeeren();
                            this.aktPool = (PPS.Ressourcen.Pool.Lohnpool)value;
                        }
                        else if (value is PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe)
                        {
                            CachesLeeren();
                            this.aktArbeitskraftgruppe = (PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe)value;
                        }
                        // Number and description are read through AbstractDetaildatensatz whatever
                        // the kind. ressourcennummer is updated as well, so a later
                        // RessourcenNummer call with the same number counts as unchanged.
                        tbNummer.Text = ((PPS.Betriebsmittel.AbstractDetaildatensatz)value).Nummer;
                        tbBezeichnung.Text = ((PPS.Betriebsmittel.AbstractDetaildatensatz)value).Bezeichnung;
                        ressourcennummer = ((PPS.Betriebsmittel.AbstractDetaildatensatz)value).Nummer;
                    }
                    catch (DatabaseLibrary.Base.FenvitoRecordNotFoundException e)
                    {
                        FenvitoEvents.Notification(e.Message);
                        this.aktArbeitskraft = null;
                        this.aktMaschine = null;
                        this.aktWerkzeug = null;
                        this.aktPool = null;
                        this.aktArbeitskraftgruppe = null;
                    }
                }
                else 
                {
                    // Null deselects everything, including both text boxes.
                    this.aktArbeitskraft = null;
                    this.aktMaschine = null;
                    this.aktWerkzeug = null;
                    this.aktPool = null;
                    this.aktArbeitskraftgruppe = null;
                    this.ressourcennummer = "";
                    this.tbNummer.Text = "";
                    this.tbBezeichnung.Text = "";
                }
                // Raised on every assignment, even when the same object is assigned again.
                this.OnAuswahlGeändert();

            }
        }

        /// <summary>
        /// Ruft Text ab oder legt ihn fest.
        /// </summary>
        public override string Text
        {
            get
            {
                return this.tbNummer.Text;
            }
            set
            {
                // Routing through RessourcenNummer makes a Text assignment perform the same
                // lookup, and it can throw the same exceptions.
                RessourcenNummer = value;
            }
        }

        /// <summary>
        /// Ruft den Typ des Pickers ab oder legt ihn fest.
        /// </summary>
        public StrukturTyp Typ
        {
            get
            {
                return typ;
            }
            set
            {
                typ = value;
            }
        }

        /// <summary>
        /// Reloads from whatever is typed. Notifications are switched back on only when the setter
        /// does not throw, and the Validating handler's finally block covers the throwing case.
        /// </summary>
        protected override void PickerValidating()
        {
            this.RessourcenNummer = this.tbNummer.Text;
            RessourcenNumme_EnableNotification = true;
        }

        public bool SucheStarten()
        {
           return this.Suchen();
        }

        /// <summary>
        /// Opens the search form for the current Typ, prefilled with the typed text. On OK the
        /// chosen object goes through Ressource, which fills both boxes and raises the change
        /// event. Cancel, or a Typ without a form, returns false and leaves the selection
        /// untouched.
        /// </summary>
        protected override bool Suchen()
        {
            if (this.typ == StrukturTyp.Arbeitskraft)
            {
                using (ArbeitskraftFormular arbeitskraftFormular = new ArbeitskraftFormular(true, this.tbNummer.Text))
                {
                    if (arbeitskraftFormular.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.Ressource = arbeitskraftFormular.GewählteArbeitskraft;
                        return true;
                    }
                }
            }
            else if (this.typ == StrukturTyp.Arbeitskraftgruppe)
            { 
                using(ArbeitskraftGruppeFormular arbeitskraftgruppenFormular = new ArbeitskraftGruppeFormular(true, this.tbNummer.Text))
                {
                    if (arbeitskraftgruppenFormular.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.Ressource = arbeitskraftgruppenFormular.GewaehlteArbeitskraftGruppe;
                        return true;
                    }
                }
            }
            else if (this.typ == StrukturTyp.Werkzeuge)
            {
                using (WerkzeugeFormular werkzeugFormular = new WerkzeugeFormular(true, this.tbNummer.Text))
                {
                    if (werkzeugFormular.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.Ressource = werkzeugFormular.GewaehltesWerkzeug;
                        return true;
                    }
                }
            }
            else if (this.typ == StrukturTyp.Maschine)
            {
                using (MaschinenFormular maschinenFormular = new MaschinenFormular(true, false, this.tbNummer.Text))
                {
                    if (maschinenFormular.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.Ressource = maschinenFormular.GewaehlteMaschine;
                        return true;
                    }
                }
            }
            else if (this.typ == StrukturTyp.Arbeitskraftpool)
            {
                using (ResPoolFormular resPoolFormular = new ResPoolFormular(true, this.tbNummer.Text, PoolTyp.LohnPool))
                {
                    if (resPoolFormular.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.Ressource = resPoolFormular.GewaehlterPool;
                        return true;
                    }
                }
            }
            else if (this.typ == StrukturTyp.Maschinenpool)
            {
                using (ResPoolFormular resPoolFormular = new ResPoolFormular(true, this.tbNummer.Text, PoolTyp.MaschinenPool))
                {
                    if (resPoolFormular.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.Ressource = resPoolFormular.GewaehlterPool;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Validation suppresses the popup notification so that only the error provider shows the
        /// message, and setting Cancel keeps focus in the picker. Only ApplicationException also
        /// clears the caches and the description here. Exception types other than the three caught
        /// ones propagate.
        /// </summary>
        private void RessourcenPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                RessourcenNumme_EnableNotification = false;
                this.PickerValidating();
            }
            catch (ApplicationException)
            {
                this.aktArbeitskraft = null;
                this.aktMaschine = null;
                this.aktWerkzeug = null;
                this.aktPool = null;
                this.aktArbeitskraftgruppe = null;
                tbBezeichnung.Text = "";
                this.error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Nummer ein."));
                e.Cancel = true;
            }
            catch (FormatException)
            {
                this.error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Nummer ein."));
                e.Cancel = true;

            }
            catch (ArgumentNullException)
            {
                this.error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Nummer ein."));
                e.Cancel = true;
            }
            finally
            {
                // Restores notifications even when an uncaught exception leaves the handler.
                RessourcenNumme_EnableNotification = true;
            }
        }

        /// <summary>
        /// Used before a known object is assigned and after a failed lookup, so that no stale
        /// object can be returned by Ressource.
        /// </summary>
        private void CachesLeeren()
        {
            this.aktArbeitskraft = null;
            this.aktArbeitskraftgruppe = null;
            this.aktWerkzeug = null;
            this.aktMaschine = null;
            this.aktPool = null;
        }

        /// <summary>
        /// The pool field is kept for either pool Typ because it holds both pool kinds. The type
        /// check in the setter then decides whether the cached pool can be reused.
        /// </summary>
        private void AndereCachesLeeren()
        {
            if (this.typ != StrukturTyp.Arbeitskraft) this.aktArbeitskraft = null;
            if (this.typ != StrukturTyp.Arbeitskraftgruppe) this.aktArbeitskraftgruppe = null;
            if (this.typ != StrukturTyp.Werkzeuge) this.aktWerkzeug = null;
            if (this.typ != StrukturTyp.Maschine) this.aktMaschine = null;
            if (this.typ != StrukturTyp.Arbeitskraftpool && this.typ != StrukturTyp.Maschinenpool) this.aktPool = null;
        }

        /// <summary>
        /// Disposes the designer container before the base class cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only resizes the search button and the description box inherited from BasePicker and
        /// sets the control's own size. The error provider is wrapped in BeginInit and EndInit
        /// because it supports initialization.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // buSuchen
            // 
            this.buSuchen.Size = new System.Drawing.Size(19, 22);
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Size = new System.Drawing.Size(121, 21);
            // 
            // RessourcenPicker
            // 
            this.Name = "RessourcenPicker";
            this.Size = new System.Drawing.Size(240, 22);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
