/*
 * Holds one profile's ID, name and type behind a picker with a number box and a name box. Suchen
 * opens EdifactProfilDialog, passing the current ProfilTyp unless it is null, and on OK copies the
 * chosen name, ID and type into the fields and shows the name and ID in tbBezeichnung and
 * tbNummer. DatensatzID writes the ID into both profilID and the number box. PickerValidating
 * parses the number box back into profilID.
 */
namespace EDIFACT {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Fenvito;
	using WindowsControlLibrary.Globalization;
	using System.Xml;
    using Fenvito.Dal;
	
    public class ProfilPicker : WindowsControlLibrary.Base.BasePicker {	
		
		private System.ComponentModel.IContainer components;

		#region Attribute
		#region outerVariables
		/// <summary>
		/// Stored and returned only through XDoc; nothing else in this class reads it.
		/// </summary>
		private XmlDocument xDoc;
		private string profilTyp = "";
		private string profilName = "";
		/// <summary>
		/// Stays 0 until set; PickerValidating sets it to -1 when the number box cannot be parsed.
		/// </summary>
		private int profilID = 0;
		#endregion
		#endregion
		#region Konstruktor
        public ProfilPicker() : base(true) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion
		#region propertys

		public string ProfilName {
			get {
				return this.profilName;
			}
			set {
				profilName = value;
			}
		}
		public string ProfilTyp {
			get {
				return this.profilTyp;
			}
			set {
				profilTyp = value;
			}
		}
		public int ProfilID {
			get {
				return this.profilID;
			}
			set {
				this.profilID = value;
			}
		}
		public XmlDocument XDoc {
			get {
				return xDoc;
			}
			set {
                xDoc = value;
			}
		}
		
		/// <summary>
		/// The getter reads base.Bezeichnung, but the setter writes the text box directly and
		/// leaves profilName unchanged.
		/// </summary>
		public string Bezeichnung {
			get {
				return base.Bezeichnung;
			}
			set {
				tbBezeichnung.Text = value;
			}
		}
		#endregion
		

		#region overrides
		protected override bool Suchen() {			
			EDIFACT.Dialoge.EdifactProfilDialog dlg;
            // profilTyp starts as "", so the type-filtered dialog is used unless ProfilTyp has
            // been set to null.
            if (this.profilTyp != null) {
                dlg = new EDIFACT.Dialoge.EdifactProfilDialog(User, ProfilTyp);
            } else {
                dlg = new EDIFACT.Dialoge.EdifactProfilDialog(User);
            }
			if(dlg.ShowDialog() == DialogResult.OK) {
				this.profilName = dlg.ProfilName;
				this.profilID = dlg.ProfilID;
				this.ProfilTyp = dlg.ProfilTyp;
				tbBezeichnung.Text = this.ProfilName;
				tbNummer.Text = this.ProfilID.ToString();
			}
			// Returns true whether the dialog was confirmed or cancelled.
			return true;
		}

		/// <summary>
		/// Eintrag löschen
		/// </summary>
		public void EintragLöschen() {
			// Only the two text boxes are cleared; profilID, profilName and profilTyp keep their
			// values.
			tbNummer.Clear();
			tbBezeichnung.Clear();
		}


		public override string Nummer {
			get {
				// Gives "" instead of failing while tbNummer is null.
				if(tbNummer == null) {
					return "";
				} else {
					return tbNummer.Text;
				}
			}
			set {
				tbNummer.Text = value;
			}
		}

		public WindowsControlLibrary.BaseControls.ZephirTextBox TbNummer {
			get { return tbNummer; }
		}

        public override int DatensatzID {
            get {
                return this.profilID;
            }
            set {
                // Keeps the field and the box in step: setting 42 stores 42 and shows "42".
                this.profilID = value;
                Nummer = value.ToString();
            }
        }

        /// <summary>
        /// A FormatException or OverflowException from int.Parse on a non-numeric, empty or
        /// out-of-range number resets profilID to -1 and is passed on (the base allows an empty number).
        /// </summary>
        protected override void PickerValidating() {
            try {
                this.profilID = int.Parse(tbNummer.Text);
            } catch (FormatException fex) {
                System.Diagnostics.Debug.WriteLine(fex.Message);
                profilID = -1;
                throw;
            } catch (OverflowException oex) {
                System.Diagnostics.Debug.WriteLine(oex.Message);
                profilID = -1;
                throw;
            } catch (ApplicationException aex) {
                System.Diagnostics.Debug.WriteLine(aex.Message);
                System.Diagnostics.Debug.WriteLine(aex.StackTrace);
                profilID = -1;
                // The bare throw passes each exception on with its original stack trace.
                throw;
            }
        }
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDIFACT.ProfilPicker));
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // tbNummer
            // 
            resources.ApplyResources(this.tbNummer, "tbNummer");
            // 
            // ProfilPicker
            // 
            this.Name = "ProfilPicker";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
