/*
 * Lets the user pick a participant by first choosing a type in a combo box, after which a matching
 * concrete picker is loaded by type name from another module and swapped into the place held by a
 * plain BasePicker placeholder. The current picker sits in ucTeilnehmer, and its AuswahlGeändert
 * event is forwarded as this control's own AuswahlGeändert. Person, DatensatzID and the contact
 * properties all read from that current picker, so the type must be chosen before a record ID is
 * set. A contact person applies only to business partners and is tracked by its ID in anspID, with
 * its name shown in a read-only text box.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Collections.Generic;
using System.ComponentModel;
using WindowsControlLibrary;
using GeschäftspartnerModul;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using PersonalModul;
using Fenvito;
using WindowsControlLibrary.Globalization;

namespace Fenvito.Personen
{
    public class PersonenPicker : WindowsControlLibrary.FenvitoUserControl
    {
        public event System.EventHandler AuswahlGeändert;
        /// <summary>
        /// The picker now in use: a loaded concrete picker, the placeholder when the type is Kein,
        /// or null before any type has been selected.
        /// </summary>
        private BasePicker ucTeilnehmer;
        /// <summary>
        /// ID of the chosen contact person; the Ansprechpartner getter resolves it against the
        /// current business partner's contacts each time it is read.
        /// </summary>
        private int anspID;
        private System.ComponentModel.IContainer components;
        private FenvitoLabel laOrt;
        /// <summary>
        /// Plain BasePicker that reserves the layout slot which loaded pickers are swapped into.
        /// </summary>
        private BasePicker ucTeilnehmerDummy;
        private FenvitoComboBox cobTeilnehmerTyp;
        private FenvitoTextBox tbAnsprechpartner;
        private FenvitoLabel label5;


        public PersonenPicker()
        {
            // The type list is filled only after InitializeComponent and nothing is selected, so
            // ucTeilnehmer stays null until the first selection and DatensatzID reads 0.
            InitializeComponent();

            cobTeilnehmerTyp.Items.Add(WindowsControlLibrary.TeilnehmerTyp.Kein);
            cobTeilnehmerTyp.Items.Add(WindowsControlLibrary.TeilnehmerTyp.KundeInteressent);
            cobTeilnehmerTyp.Items.Add(WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller);
            cobTeilnehmerTyp.Items.Add(WindowsControlLibrary.TeilnehmerTyp.PersonalBewerber);
            cobTeilnehmerTyp.Items.Add(WindowsControlLibrary.TeilnehmerTyp.Leiharbeiter);
        }

        public IPerson Person
        {
            get
            {
                // The concrete picker types are tested in turn; the exact BasePicker type is the
                // placeholder and yields null, while any other unlisted subclass throws.
                if (ucTeilnehmer is WaWi.Geschäftspartner.GeschäftspartnerPicker)
                    return (ucTeilnehmer as WaWi.Geschäftspartner.GeschäftspartnerPicker).Geschäftspartner;
                else if (ucTeilnehmer is PersonalModul.PersonalPicker)
                    return ((PersonalModul.PersonalPicker)ucTeilnehmer).Mitarbeiter;
                else if (ucTeilnehmer is PersonalModul.Leiharbeiter.LeiharbeiterPicker)
                    return ((PersonalModul.Leiharbeiter.LeiharbeiterPicker)ucTeilnehmer).Leiharbeiter;
                else if (ucTeilnehmer == null || ucTeilnehmer.GetType() == typeof(WindowsControlLibrary.Base.BasePicker))
                    return null;
                else
                    throw new FenvitoIllegalOperationException(
                        Sprachtools.Translate("unbekannter typ: {0}", ucTeilnehmer.GetType()));
            }
        }

        public Ansprechpartner Ansprechpartner
        {
            get
            {
                // Contacts exist only for business partners; for staff, agency workers or no
                // selection the result is null.
                if (Geschäftspartner == null) return null;
                foreach (Ansprechpartner a in Geschäftspartner.Ansprechpartner)
                {
                    if (a.ID == anspID)
                    {
                        return a;
                    }
                }

                return null;
            }
            set
            {
                // The text box is display-only and is filled solely here, with an empty text when
                // the contact is cleared.
                if (value == null)
                    tbAnsprechpartner.Text = "";
                else
                    tbAnsprechpartner.Text = value.VollName;

                anspID = DatensatzToolkit.GetNullSafeID(value);

                if (AuswahlGeändert != null)
                    AuswahlGeändert(this, EventArgs.Empty);
            }
        }


        public int AnsprechpartnerID
        {
            get
            {
                return anspID;
            }
            set
            {
                // The ID is stored first; if a matching contact is found, the Ansprechpartner
                // setter raises AuswahlGeändert and it is raised again below, and if none matches,
                // anspID keeps the given value and the text box is left unchanged.
                anspID = value;

                if (Geschäftspartner == null)
                {
                    // With no business partner, this setter replaces anspID with the ID derived
                    // from null, so the value just assigned is not kept.
                    Ansprechpartner = null;
                    return;
                }

                foreach (Ansprechpartner a in Geschäftspartner.Ansprechpartner)
                {
                    if (a.ID == anspID)
                    {
                        Ansprechpartner = a;
                    }
                }

                if (AuswahlGeändert != null)
                    AuswahlGeändert(this, EventArgs.Empty);
            }
        }

        private Geschäftspartner Geschäftspartner
        {
            get { return Person as Geschäftspartner; }
        }

        [System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WindowsControlLibrary.TeilnehmerTyp TeilnehmerTyp
        {
            get
            {
                return this.cobTeilnehmerTyp.SelectedItem as WindowsControlLibrary.TeilnehmerTyp;
            }
            set
            {
                // A type that is not in the list falls back to Kein; changing the selection raises
                // SelectedIndexChanged, which rebuilds the inner picker.
                if (this.cobTeilnehmerTyp.Items.Contains(value))
                {
                    this.cobTeilnehmerTyp.SelectedItem = value;
                }
                else
                {
                    this.cobTeilnehmerTyp.SelectedItem = WindowsControlLibrary.TeilnehmerTyp.Kein;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public int DatensatzID
        {
            get
            {
                // Returns 0 when there is no real picker: type Kein, the placeholder, or nothing
                // selected yet.
                if (TeilnehmerTyp == WindowsControlLibrary.TeilnehmerTyp.Kein || ucTeilnehmer == ucTeilnehmerDummy || ucTeilnehmer == null) return 0;
                return ucTeilnehmer.DatensatzID;
            }
            set
            {
                // The value is silently dropped without a real picker, so TeilnehmerTyp must be
                // set before DatensatzID.
                if (TeilnehmerTyp != WindowsControlLibrary.TeilnehmerTyp.Kein && ucTeilnehmer != ucTeilnehmerDummy && ucTeilnehmer != null)
                    ucTeilnehmer.DatensatzID = value;
            }
        }

        /// <summary>
        /// Replaces the inner picker whenever the type changes: the old picker is released, the
        /// contact is cleared, and a new picker is loaded and moved into the placeholder's slot.
        /// </summary>
        private void cobTeilnehmerTyp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The placeholder is put back into Controls whenever it has no parent, so the next
            // swap starts from it.
            if (ucTeilnehmerDummy.Parent == null)
                this.Controls.Add(ucTeilnehmerDummy);
            // Only loaded pickers are removed and disposed; the placeholder is kept for reuse, and
            // its handler is detached first so the disposed picker no longer reaches this control.
            if (ucTeilnehmer != ucTeilnehmerDummy && ucTeilnehmer != null && ucTeilnehmer.Parent != null)
            {
                this.Controls.Remove(ucTeilnehmer);
                ucTeilnehmer.AuswahlGeändert -= ucTeilnehmer_AuswahlGeändert;
                ucTeilnehmer.Dispose();
            }

            // Clears the text box and raises AuswahlGeändert before the new picker exists.
            Ansprechpartner = null;
            if ((WindowsControlLibrary.TeilnehmerTyp)this.cobTeilnehmerTyp.SelectedItem == WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller ||
                (WindowsControlLibrary.TeilnehmerTyp)this.cobTeilnehmerTyp.SelectedItem == WindowsControlLibrary.TeilnehmerTyp.KundeInteressent)
            {
                // Both partner types share one picker class; LieferantHersteller maps to Lieferant
                // and KundeInteressent to Kunde.
                ucTeilnehmer = (BasePicker)ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.WaWi, "WaWi.Geschäftspartner.GeschäftspartnerPicker");
                ObjectSupport.SwapControls(ucTeilnehmerDummy, ucTeilnehmer);
                WaWi.Geschäftspartner.GeschäftspartnerPicker picker = (WaWi.Geschäftspartner.GeschäftspartnerPicker)ucTeilnehmer;
                if ((WindowsControlLibrary.TeilnehmerTyp)this.cobTeilnehmerTyp.SelectedItem == WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller)
                {
                    picker.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
                }
                else
                {
                    picker.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Kunde;
                }
                picker.DatensatzID = DatensatzID;
                picker.Ansprechpartner = Ansprechpartner;
            }
            else if ((WindowsControlLibrary.TeilnehmerTyp)this.cobTeilnehmerTyp.SelectedItem == WindowsControlLibrary.TeilnehmerTyp.Leiharbeiter)
            {
                ucTeilnehmer = (BasePicker)ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.PersonalModul, "PersonalModul.Leiharbeiter.LeiharbeiterPicker");
                ObjectSupport.SwapControls(ucTeilnehmerDummy, ucTeilnehmer);
                WindowsControlLibrary.ILeiharbeiterPicker picker = (WindowsControlLibrary.ILeiharbeiterPicker)ucTeilnehmer;
                picker.DatensatzID = DatensatzID;
            }
            else if ((WindowsControlLibrary.TeilnehmerTyp)this.cobTeilnehmerTyp.SelectedItem == WindowsControlLibrary.TeilnehmerTyp.PersonalBewerber)
            {
                ucTeilnehmer = (BasePicker)ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.PersonalModul, "PersonalModul.PersonalPicker");
                ObjectSupport.SwapControls(ucTeilnehmerDummy, ucTeilnehmer);
                WindowsControlLibrary.IPersonalPicker picker = (WindowsControlLibrary.IPersonalPicker)ucTeilnehmer;
                picker.DatensatzID = DatensatzID;
            }
            else if ((WindowsControlLibrary.TeilnehmerTyp)this.cobTeilnehmerTyp.SelectedItem == WindowsControlLibrary.TeilnehmerTyp.Kein)
            {
                ucTeilnehmer = ucTeilnehmerDummy;
            }
            // Detaching before attaching keeps one subscription even when the same picker, such as
            // the placeholder on repeated Kein selections, passes through here again.
            ucTeilnehmer.AuswahlGeändert -= ucTeilnehmer_AuswahlGeändert;
            ucTeilnehmer.AuswahlGeändert += ucTeilnehmer_AuswahlGeändert;
        }

        void ucTeilnehmer_AuswahlGeändert(object sender, EventArgs e)
        {
            // For a business partner the inner picker's contact is copied in, which raises
            // AuswahlGeändert through the setter before the raise below, so listeners see it
            // twice.
            if (sender is WaWi.Geschäftspartner.GeschäftspartnerPicker)
            {
                GeschäftspartnerPicker picker = sender as GeschäftspartnerPicker;
                this.Ansprechpartner = picker.Ansprechpartner;
            }

            if (AuswahlGeändert != null)
                AuswahlGeändert(this, EventArgs.Empty);
        }

        #region Vom Komponenten-Designer generierter Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The placeholder at (272, 0) fixes the position and width that every swapped-in picker
        /// takes over.
        /// </summary>
        private void InitializeComponent()
        {
            this.laOrt = new WindowsControlLibrary.FenvitoLabel();
            this.ucTeilnehmerDummy = new WindowsControlLibrary.Base.BasePicker();
            this.cobTeilnehmerTyp = new WindowsControlLibrary.FenvitoComboBox();
            this.tbAnsprechpartner = new WindowsControlLibrary.FenvitoTextBox();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.SuspendLayout();
            // 
            // laOrt
            // 
            this.laOrt.Location = new System.Drawing.Point(0, 0);
            this.laOrt.Name = "laOrt";
            this.laOrt.Size = new System.Drawing.Size(88, 24);
            this.laOrt.TabIndex = 19;
            this.laOrt.Text = "Teilnehmer";
            this.laOrt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucTeilnehmerDummy
            // 
            this.ucTeilnehmerDummy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucTeilnehmerDummy.Location = new System.Drawing.Point(272, 0);
            this.ucTeilnehmerDummy.Name = "ucTeilnehmerDummy";
            this.ucTeilnehmerDummy.Protected = true;
            this.ucTeilnehmerDummy.Size = new System.Drawing.Size(264, 21);
            this.ucTeilnehmerDummy.TabIndex = 21;
            this.ucTeilnehmerDummy.TabStop = false;
            // 
            // cobTeilnehmerTyp
            // 
            this.cobTeilnehmerTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobTeilnehmerTyp.Location = new System.Drawing.Point(88, 0);
            this.cobTeilnehmerTyp.Name = "cobTeilnehmerTyp";
            this.cobTeilnehmerTyp.Size = new System.Drawing.Size(176, 23);
            this.cobTeilnehmerTyp.TabIndex = 20;
            this.cobTeilnehmerTyp.SelectedIndexChanged += new System.EventHandler(this.cobTeilnehmerTyp_SelectedIndexChanged);
            // 
            // tbAnsprechpartner
            // 
            this.tbAnsprechpartner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAnsprechpartner.BackColor = System.Drawing.Color.Beige;
            this.tbAnsprechpartner.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnsprechpartner.Location = new System.Drawing.Point(88, 32);
            this.tbAnsprechpartner.Name = "tbAnsprechpartner";
            this.tbAnsprechpartner.Protected = true;
            this.tbAnsprechpartner.ReadOnly = true;
            this.tbAnsprechpartner.Size = new System.Drawing.Size(448, 21);
            this.tbAnsprechpartner.TabIndex = 23;
            this.tbAnsprechpartner.TabStop = false;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(0, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 21);
            this.label5.TabIndex = 22;
            this.label5.Text = "Ansprechpartn.";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PersonenPicker
            // 
            this.Controls.Add(this.laOrt);
            this.Controls.Add(this.ucTeilnehmerDummy);
            this.Controls.Add(this.cobTeilnehmerTyp);
            this.Controls.Add(this.tbAnsprechpartner);
            this.Controls.Add(this.label5);
            this.Name = "PersonenPicker";
            this.Size = new System.Drawing.Size(536, 56);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        
    }
}
