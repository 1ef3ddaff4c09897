/*
 * Provides a picker control that selects an Ort either from a search dialog or by typing its name.
 * Both paths end in the Ort setter, which writes the name into tbNummer and raises the
 * selection-changed event only when the selection really changes. DatensatzID and OrtID are
 * integer views of the same selection, and Protected switches the text box and search button
 * between editable and read-only.
 */
using System;
using System.Windows.Forms;

using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Stammdaten.Orte {
	
	/// <summary>
	///	Zusammenfassung für OrtePicker.
	/// </summary>
	public class OrtePicker : BasePicker {
		#region [Membervariablen]		
		private Ort		aktOrt;
		private bool	filterQStGwSt	= false;
		/// <summary>
		/// Passed unchanged to OrteFormular on each search; it stays -1 until Berechnungsintervall
		/// is assigned.
		/// </summary>
		private int		berechnungsintervall = -1;
		private bool	isProtected = false;

		private System.ComponentModel.IContainer components = null;
		#endregion


		#region [Konstruktor, Dispose] 
		public OrtePicker()	: base(true) {
			InitializeComponent();
			tbBezeichnung.Visible = false;
			User user = User.Current;
		}
		#endregion


		#region [Properties, Events]
		public override int DatensatzID {
			get { return OrtID; }
			set { 
				// An ID that IsValidID rejects is replaced with 0 before it goes through the OrtID
				// setter.
				OrtID = (DatensatzToolkit.IsValidID(value)) ? value : 0;
			}
		}

		public Ort Ort {
			get { return aktOrt; }
			set {
				// Traced cases: null to null gives false; null to an Ort, or an Ort to null, gives
				// true; two Orts give true only when their IDs differ. Reassigning an Ort with the
				// same ID therefore still refreshes the text box but fires no event.
				bool raiseEvent = (aktOrt != null || value == null) && (aktOrt == null || value != null) ? ((aktOrt != null && value != null) ? aktOrt.ID != value.ID : false) : true;
				aktOrt = value;
				if( value != null ) tbNummer.Text = value.Ortsname;
				else tbNummer.Text = "";
				if( raiseEvent ) OnAuswahlGeändert();
			}
		}

		public int OrtID {
			get { return (aktOrt != null) ? aktOrt.ID : 0; }
			// Builds a new Ort from the ID, so it goes through the Ort setter and its event rule.
			set { this.Ort = DatensatzToolkit.IsValidID(value) ? new Ort(value) : null; }
		}

		public int Berechnungsintervall {
			get { return berechnungsintervall; }
			set { berechnungsintervall = value; filterQStGwSt = true; }
		}

		public override bool Protected {
			get { return ProtectedSperre; }
			set { 
				// While ProtectedSperre is set, this only allows unprotecting; a request to
				// protect is ignored.
				if( !ProtectedSperre || value == false ) {
					isProtected = value;
					buSuchen.Enabled = !isProtected;
					this.tbNummer.Protected = isProtected;
					this.TabStop = !isProtected;
				}
			}
		}
		#endregion


		#region [Methoden]
		protected override bool Suchen() {
			// Searches using the current text together with the mandant's LandID and the interval;
			// the chosen Ort is applied only when the dialog returns OK.
			using( OrteFormular form = new OrteFormular(true, tbNummer.Text, User.Mandant.LandID, berechnungsintervall) ) {
				if( form.ShowDialog(this) == DialogResult.OK ) {
					this.Ort = form.Ort;
					return true;
				}			
				return false;
			}
		}


		protected override void PickerValidating() {
			if( tbNummer.Text != "" ) {
				// Skips the lookup when the text still matches the current Ort's name.
				if( aktOrt != null && aktOrt.Ortsname == tbNummer.Text ) return;
				try {
					int id = Ort.IDAusgeben(tbNummer.Text);
					if( DatensatzToolkit.IsValidID(id) ) this.Ort = new Ort(id); 
					else throw( new ApplicationException(Sprachtools.Translate("Ungültige Ortsname!")) );
				}
				catch( Exception ex ) {
					// Any failure, including the invalid-name exception thrown above, is passed on
					// as an ApplicationException with the same message.
					throw( new ApplicationException(ex.Message) );
				}		
			} 
			else {
				// Clearing the text removes the selection; the setter raises the event only if an
				// Ort was set.
				if( aktOrt == null ) return;
				this.Ort = null;
			}
		}
		#endregion


		#region [Vom Komponenten-Designer generierter Code]
		/// <summary> 
		/// Bereinigen der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			((System.ComponentModel.ISupportInitialize)this.error).BeginInit();
			this.SuspendLayout();
			// 
			// tbNummer
			// 
			this.tbNummer.Size = new System.Drawing.Size(150, 21);
			// 
			// buSuchen
			// 
			this.buSuchen.Location = new System.Drawing.Point(200, 0);
			// 
			// OrtePicker
			// 
			this.Name = "OrtePicker";
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.Size = new System.Drawing.Size(219, 21);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
