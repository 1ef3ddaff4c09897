/*
 * A Windows Forms picker control, built on BasePicker, where the user enters or searches for an
 * organisational unit by number and sees its description beside it. Only the Werkbereich structure
 * type is handled. For any other type, the getters return null and the setters and the search do
 * nothing. The Organisationseinheit setter fills tbNummer and tbBezeichnung from a Werkbereich.
 * The OrganisationseinheitNummer setter builds a Werkbereich from a number and passes it through
 * that setter, and Suchen feeds the unit chosen in WerkbereichFormular back the same way.
 * StrukturTyp must be set before a number or unit is assigned, because every branch depends on it.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS;
using PPS.Stammdaten;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;

namespace PPS
{
	/// <summary>
	/// Zusammenfassung für OrganisationseinheitPicker.
	/// </summary>
	public class OrganisationseinheitPicker : WindowsControlLibrary.Base.BasePicker
	{
        /// <summary>
        /// When false, assigning null to Organisationseinheit is ignored, and tbNummer_Validating
        /// restores the previous unit instead of clearing the field.
        /// </summary>
        public bool AllowNullSelect;
		/// <summary>
		/// Holds the last value given to the OrganisationseinheitNummer or Text setter; both
		/// getters read tbNummer instead.
		/// </summary>
		string organisationseinheitnummer  = "";
		/// <summary>
		/// The selected Werkbereich, returned by Organisationseinheit only while tbNummer is not
		/// empty.
		/// </summary>
		PPS.Organisationseinheiten.Werkbereich         aktWerkbereich;

		private StrukturTyp aktStrukturTyp;
        /// <summary>
        /// Re-entry guard for tbNummer_Validating: it is false while that handler rewrites
        /// tbNummer.Text, and the handler returns at once when it is false.
        /// </summary>
        private bool tbNummer_ContentChanged_active = true;

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public OrganisationseinheitPicker() : base(true)
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            
			InitializeComponent();


		}

		/// <summary>
		/// Reports the focus of the number textbox only, not of the picker as a whole.
		/// </summary>
		public bool getFocus
		{
			get
			{
				return this.tbNummer.Focused;
			} 
		}

	
		public void setFocus()
		{
			this.tbNummer.Focus();
		}

		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
		public string OrganisationseinheitNummer
		{
			get 
			{
				// Returns the textbox text, which can differ from the value last assigned when
				// that lookup failed.
				return this.tbNummer.Text;
			}
			set
			{
				try 
				{
					organisationseinheitnummer = value;

					// A null or empty value only clears the description; tbNummer and the selected
					// unit stay unchanged.
					if (value != null && value != "")
					{
						String bezeichnung = "";

						switch (aktStrukturTyp)
						{
							case StrukturTyp st_ when st_ == StrukturTyp.Werkbereich:
                                // The Werkbereich constructor may throw for an unknown number; the
                                // catch below handles that. Assigning through Organisationseinheit
                                // fills both textboxes.
                                this.Organisationseinheit = new PPS.Organisationseinheiten.Werkbereich(organisationseinheitnummer);
                                bezeichnung = ((PPS.Organisationseinheiten.Werkbereich)Organisationseinheit).Bezeichnung;
                                break;
                        }

						// The getter returns null for other structure types or an empty tbNummer,
						// and only then is the description written here; for other types
						// bezeichnung is still empty, so the box is cleared.
						if (Organisationseinheit == null)
						{
                            this.tbBezeichnung.Text = bezeichnung;
                        }
                    }
					else
					{
                        this.tbBezeichnung.Text = "";
                    }
                }
				catch (Exception)
				{
                    // This null assignment is ignored unless AllowNullSelect is true, so the
                    // previous unit may remain selected while the error is shown.
                    Organisationseinheit = null;
					error.SetError(this, Sprachtools.Translate("Die übergebene Organisationsnummer ist ungültig!"));
					this.tbNummer.Focus();
					this.tbNummer.Select();
				}
			}
		}

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
        public StrukturTyp StrukturTyp
        {
            get
            {
                return this.aktStrukturTyp;
            }
            set
            {
                this.aktStrukturTyp = value;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  
        public WindowsControlLibrary.Interfaces.IOrganisationseinheitInterface Organisationseinheit
        {
            get
            {
                // For Werkbereich an empty tbNummer yields null even when aktWerkbereich is still
                // set.
                switch (aktStrukturTyp)
                {
                    case StrukturTyp st_ when st_ == StrukturTyp.Werkbereich:
                        if (this.tbNummer.Text == "")
                            return null;
                        return this.aktWerkbereich;
                    default:
                        return null;
                }
            }
            set
            {
                // With AllowNullSelect false a null is dropped silently. With it true, null clears
                // aktWerkbereich and both textboxes.
                if (value == null && !this.AllowNullSelect)
                    return;
                try
                {
                    switch (aktStrukturTyp)
                    {
                        case StrukturTyp st_ when st_ == StrukturTyp.Werkbereich:
                            if (value == null)
                            {
                                this.aktWerkbereich = null;
                                this.tbNummer.Text = "";
                                this.tbBezeichnung.Text = "";
                            }
                            else
                            {
                                // The value must be a Werkbereich. Any exception other than
                                // ZephirRecordNotFoundException, such as an InvalidCastException,
                                // propagates to the caller.
                                this.aktWerkbereich = (PPS.Organisationseinheiten.Werkbereich)value;
                                this.tbNummer.Text = this.aktWerkbereich.Nummer;
                                this.tbBezeichnung.Text = this.aktWerkbereich.Bezeichnung;
                            }
                            break;
                    }
                }
                catch (ZephirRecordNotFoundException e)
                {
                    // A ZephirRecordNotFoundException raised inside the switch is reported as a
                    // notification instead of being thrown.
                    ZephirEvents.Notification(e.Message);
                }
            }
        }
        protected override void PickerValidating()
        {
            try
            {
                // Re-runs the number setter with the current text, so the unit and description
                // match what the user typed.
                OrganisationseinheitNummer = this.tbNummer.Text;
            }
            catch (ApplicationException)
            {
                this.aktWerkbereich = null;
            }
        }

        protected override bool Suchen()
        {
            switch (aktStrukturTyp)
            {
                case StrukturTyp st_ when st_ == StrukturTyp.Werkbereich:
                    // Opens the Werkbereich form with the current text passed in. Only an OK
                    // result assigns the chosen unit and returns true; a cancel or another
                    // structure type returns false.
                    PPS.Stammdaten.WerkbereichFormular frmWerkbereich = new PPS.Stammdaten.WerkbereichFormular(true, this.tbNummer.Text);
                    if (frmWerkbereich.ShowDialog() == DialogResult.OK)
                    {

                        Organisationseinheit = frmWerkbereich.GewaehlterWerkbereich;
                        return true;
                    }
                    break;

            }
            return false;
        }

       
		
		public override string Text
		{
			get 
			{
				return this.tbNummer.Text;
			}
			set
			{
				// The setter only stores the value. It neither changes tbNummer nor triggers a
				// lookup, so the getter keeps returning the textbox text.
				organisationseinheitnummer = value;
			}
		}

        private void OrganisationseinheitPicker_Validating(object sender, CancelEventArgs e)
        {
            this.PickerValidating();
        }

		private void tbNummer_ContentChanged(object sender, EventArgs e)
		{
		}

		public void tbNummer_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // The fallback is null when AllowNullSelect is true, otherwise the current unit.
            // Example: with AllowNullSelect false and unit "10" selected, input "  " trims to
            // empty and "10" is restored. An unknown "99" also restores "10". With AllowNullSelect
            // true, both cases clear the field. tbBezeichnung is not changed here.
            if (!this.tbNummer_ContentChanged_active || this.aktStrukturTyp != StrukturTyp.Werkbereich)
                return;
            PPS.Organisationseinheiten.Werkbereich tmpWerkbereich = this.AllowNullSelect ? null : this.aktWerkbereich;
            // Clearing the flag blocks re-entry while tbNummer.Text is rewritten below; the flag
            // is set again at the end.
            this.tbNummer_ContentChanged_active = false;
            this.tbNummer.Text = this.tbNummer.Text.Trim();
            if (this.tbNummer.Text == "")
            {
                this.aktWerkbereich = tmpWerkbereich;
                if (tmpWerkbereich != null)
                    this.tbNummer.Text = tmpWerkbereich.Nummer;
                else
                    this.tbNummer.Text = "";
            }
            else
            {
                try
                {
                    // Any exception from the lookup selects the fallback instead of leaving an
                    // invalid number in the field.
                    this.aktWerkbereich = new PPS.Organisationseinheiten.Werkbereich(this.tbNummer.Text);
                }
                catch
                {
                    this.aktWerkbereich = tmpWerkbereich;
                    if (tmpWerkbereich != null)
                        this.tbNummer.Text = tmpWerkbereich.Nummer;
                    else
                        this.tbNummer.Text = "";
                }
            }
            this.tbNummer_ContentChanged_active = true;
        }
		/// <summary> 
		/// Bereinigung der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on explicit disposal, while the base class
			// is always called.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // tbNummer
            // 
            this.tbNummer.ContentChanged += new System.EventHandler(this.tbNummer_ContentChanged);
            this.tbNummer.Validating += new System.ComponentModel.CancelEventHandler(this.tbNummer_Validating);
            // 
            // buSuchen
            // 
            this.buSuchen.Size = new System.Drawing.Size(19, 22);
            this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Size = new System.Drawing.Size(123, 21);
            // 
            // OrganisationseinheitPicker
            // 
            this.Name = "OrganisationseinheitPicker";
            this.Size = new System.Drawing.Size(240, 22);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.OrganisationseinheitPicker_Validating);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
