/*
 * A picker control for choosing one document of a set document type, either by typing its number
 * or through a search dialog. Typed numbers go through BelegNummer, which looks up the BelegID in
 * the database, loads the document and passes it to the Beleg setter. DatensatzID loads a document
 * by ID directly and takes over that document's type. The Beleg setter is where every path ends:
 * it checks the type, writes the number into tbNummer and raises OnAuswahlGeändert. Suchen opens a
 * purchasing or a sales search form, depending on belegTyp, and hands the chosen document to Beleg
 * as well.
 */
using System;
using WindowsControlLibrary.Belege;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using Stammdaten;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using WindowsControlLibrary.Benutzerverwaltung;
using VerkaufsModul;
using WindowsControlLibrary.Globalization;

namespace BelegeModul
{
    /// <summary>
    /// Zur Auswahl von Belegen.
    /// </summary>
    public class BelegPicker : WindowsControlLibrary.Base.BasePicker
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wird benötigt um BelegID zu berechnen.
        /// </summary>
        private IBeleg beleg;

        /// <summary>
        /// Zulässiger Belegtyp.
        /// </summary>
        private BelegTyp belegTyp;

        /// <summary>
        /// Legt fest, ob der Picker geschützt ist.
        /// </summary>
        private bool isProtected;

        /// <summary>
        /// 0-beide LEF-Belege sind suchbar
        /// 1-Nur Verkaufs-lef's/Vororders suchbar
        /// 2-Nur Einkaufs-lef's suchbar
        /// </summary>
        public LEFsuchmodus LefSuchmodus;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // tbNummer
            // 
            this.tbNummer.Dock = System.Windows.Forms.DockStyle.None;
            this.tbNummer.Location = new System.Drawing.Point(3, 3);
            this.tbNummer.Size = new System.Drawing.Size(153, 21);
            // 
            // buSuchen
            // 
            this.buSuchen.Dock = System.Windows.Forms.DockStyle.None;
            this.buSuchen.Location = new System.Drawing.Point(159, 0);
            this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Location = new System.Drawing.Point(50, 0);
            this.tbBezeichnung.Size = new System.Drawing.Size(182, 21);
            // 
            // BelegPicker
            // 
            this.BezeichnungVisible = false;
            this.Name = "BelegPicker";
            this.Size = new System.Drawing.Size(176, 21);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <inheritdoc cref="VerkaufsModul.VerkaufsBelegeFormular.BelegEditFormMDI" />
        public bool BelegEditFormMDI = true;

        #region Konstruktoren
        /// <summary>
        /// Replaces the fixed positions set by InitializeComponent with docking, so that only the
        /// number box and the search button remain visible.
        /// </summary>
        public BelegPicker()
            : base (true)
        {
            InitializeComponent();
            this.SuspendLayout();
            // WinForms docks controls starting from the end of Controls, and a Fill control must
            // be docked last. That is why tbNummer is added before buSuchen, which then takes the
            // right edge first.
            Controls.Remove(tbNummer);
            Controls.Remove(buSuchen);
            Controls.Remove(tbCode);
            Controls.Remove(tbBezeichnung);    
            buSuchen.Dock = System.Windows.Forms.DockStyle.Right;
            tbNummer.Dock = System.Windows.Forms.DockStyle.Fill;
            Controls.Add(tbNummer);
            Controls.Add(buSuchen);
            this.ResumeLayout(false);
            this.PerformLayout();
            tbBezeichnung.Visible = false;
        }
        #endregion

        /// <summary>
        /// Allowed type, compared by BelegNummer and Beleg and used by Suchen to pick the form. The
        /// DatensatzID setter overwrites it with the loaded document's type.
        /// </summary>
        public BelegTyp BelegTyp
        {
            set { this.belegTyp = value; }
            get { return this.belegTyp; }
        }

        private string belegnummer = "";

        [System.ComponentModel.DesignerSerializationVisibility
        (System.ComponentModel.DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public string BelegNummer
        {
            // A type mismatch throws before Beleg is assigned. On any failure the typed text stays
            // in tbNummer, beleg is cleared and the change event fires before the exception is
            // passed on, so listeners see an empty selection while the user's input stays visible.
            set
            {
                try
                {
                    // Null or empty input clears the selection through Beleg = null, which also
                    // empties tbNummer.
                    if (value != null && value != "")
                    {
                        beleg = Belege.BelegLaden(BelegIdErmitteln(value));
                        if (beleg.BelegTyp != belegTyp)
                        {
                            throw new InvalidOperationException(
                                Sprachtools.Translate("Falscher Belegtyp. Zulässig ist:{0}",
                                    new object[] { BelegTypenEnum.GetByID((int)BelegTyp).Bezeichnung }));
                        }
                        Beleg = beleg;
                    }
                    else
                    {
                        Beleg = null;
                    }

                    belegnummer = value;
                }
                catch (Exception ex)
                {
                    this.beleg = null;
                    this.tbNummer.Text = value;
                    OnAuswahlGeändert();
                    throw ex;
                }
            }
            get
            {
                // Reads the text box rather than a stored value, so it also returns typing that
                // has not been validated yet.
                return this.tbNummer.Text;
            }
        }

        /// <summary>
        /// Trims and parses the number, so text that is not numeric becomes 0. It then queries
        /// BelegID by number and the current BelegTyp; for example, " 4711 " with type 3 queries
        /// belegNummer=4711 and BelegTyp=3. int.Parse throws if the returned text is not an
        /// integer.
        /// </summary>
        private int BelegIdErmitteln(string nummer)
        {
            int.TryParse(nummer.Trim(), out int belegNr);
            return int.Parse(User.Current.Datenbankverbindung.gettext("select BelegID from einkaufbeleg where belegNummer=" + belegNr + 
                " and BelegTyp=" + (int)BelegTyp));
        }

        public IBeleg Beleg
        {
            set
            {
                if (value != null)
                {
                    // A belegTyp of 0 accepts a document of any type.
                    if (this.belegTyp != 0 && value.BelegTyp != belegTyp)
                    {
                        throw new InvalidOperationException(
                            Sprachtools.Translate("Falscher Belegtyp. Zulässig ist:{0}",
                                new object[] { BelegTypenEnum.GetByID((int)BelegTyp).Bezeichnung }));
                    }
                    this.tbNummer.Text = value.BelegNummer.ToString();
                }
                else
                {
                    this.tbNummer.Text = Sprachtools.Translate("");                  
                }
                // Assigned only after the check, so a rejected value leaves the previous selection
                // in place. The event fires on every accepted assignment, including null.
                beleg = value;
                OnAuswahlGeändert();
            }
            get
            {
                return this.beleg;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override int DatensatzID
        {
            set 
            {
                // An ID of 0 means no record and clears the selection.
                if (value == 0)
                {
                    this.Beleg = null;
                    return;
                }
                IBeleg b = Belege.BelegLaden(value);
                // The loaded type is taken over first, so the type check in the Beleg setter
                // passes for any record.
                BelegTyp = b.BelegTyp;
                this.Beleg = b;
            }
            get { return DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID((IDatabaseRow)this.Beleg); }
        }

        /// <summary>
        /// Legt fest, ob der Picker geschützt ist.
        /// </summary>
        [DefaultValue(false)]
        public override bool Protected
        {
            get { return this.isProtected; }
            set
            {
                // Protection makes the number box protected, disables the search button and
                // removes the control from tab order together.
                this.isProtected = value;
                this.tbNummer.Protected = isProtected;
                this.buSuchen.Enabled = !isProtected;
                this.TabStop = !isProtected;
            }
        }

        protected override void PickerValidating()
        {  
            try
            {
                // Commits the typed text, which loads and type-checks the document.
                BelegNummer = this.tbNummer.Text;
            }
            catch (System.ApplicationException)
            {
                // Clears the selection before passing the exception on to the validation caller.
                this.beleg = null;
                throw;
            }
        }

        /// <summary>
        /// Public entry point to the protected search, returning whether a document was chosen.
        /// </summary>
        public bool RechnungSuchen()
        {
            return Suchen() ;
        }

        /// <summary>
        /// Both branches show a modal form seeded with the current text and type. Only OK assigns
        /// the result through Beleg and returns true; any other result leaves the selection
        /// unchanged and returns false.
        /// </summary>
        protected override bool Suchen()
        {
            if (BelegTypen.IsEinkaufbeleg(belegTyp))
            {
                EinkaufsModul.EinkaufsBelegeFormular _Form = 
                    new EinkaufsModul.EinkaufsBelegeFormular(true, tbNummer.Text, belegTyp);
                // The using block disposes the form once the dialog closes, whatever its result.
                using (_Form)
                {
                    _Form.BelegEditFormMDI = this.BelegEditFormMDI;
                    if (_Form.ShowDialog() == DialogResult.OK)
                    {
                        this.Beleg = _Form.Beleg;
                        return true;
                    }
                }
            }
            else
            {
                VerkaufsBelegeFormular _Form;
                // BeideVerkaufslefs uses the three-argument constructor. Any other mode passes as
                // the fourth argument whether the mode is NurVerkaufslefs.
                if (LefSuchmodus == LEFsuchmodus.BeideVerkaufslefs)
                {
                    _Form = new VerkaufsBelegeFormular(true, tbNummer.Text, belegTyp);
                }
                else
                {
                    _Form = new VerkaufsBelegeFormular(
                        true, tbNummer.Text, belegTyp, LefSuchmodus == LEFsuchmodus.NurVerkaufslefs);
                }
                using (_Form)
                {
                    _Form.BelegEditFormMDI = this.BelegEditFormMDI;
                    if (_Form.ShowDialog() == DialogResult.OK)
                    {
                        this.Beleg = _Form.Beleg;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Liefert bzw. schreibt die Belegnummer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override string Text
        {
            get
            {
                return this.tbNummer.Text;
            }
            // Routes through BelegNummer, so setting Text loads and validates the document and can
            // throw.
            set
            {
                this.BelegNummer = value;
            }
        }
    }
}
