using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Interfaces;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Misc;
using PersonalModul.Unternehmensstruktur;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;

namespace PersonalModul.Unternehmensstruktur
{
	/// <summary>
	/// Auswahlbox für die Werksbereiche.
	/// </summary>
	public class BereichePicker : WindowsControlLibrary.Base.BasePicker, IBereichsPicker
	{
		#region Variablen
		
		private Bereich bereich;
		private bool niederlassungsmodus;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion
		#region Events
		public event System.EventHandler ContentChanged;
		#endregion

		/// <summary>
		/// Initialisiert die Komponente im Niederlassungsmodus
		/// </summary>
		public BereichePicker(bool Niederlassungsmodus) : this() {
			// Set after the parameterless constructor has run, so InitializeComponent never sees
			// this flag; it only takes effect when Suchen opens the dialog.
			niederlassungsmodus = Niederlassungsmodus;
		}

		/// <summary>
		/// Initialisiert die Komponente
		/// </summary>
		public BereichePicker()
			: base(true) {
			InitializeComponent();

		

			// Felder ausfüllen
			tbNummer.Dock = DockStyle.Fill;
			buSuchen.Dock = DockStyle.Right;


			// Only tbBezeichnung is wired to ContentChanged; edits in tbNummer raise nothing.
			tbBezeichnung.TextChanged += new EventHandler(textBox_TextChanged);
		}

		/// <summary>
		/// Gibt die ID des Bereichs zurück oder setzt einen neuen Bereich per ID
		/// </summary>
		public override int DatensatzID {
			get {
				return DatensatzToolkit.GetNullSafeID(Bereich);
			}
			set {
				// An invalid ID clears the selection instead of building a Bereich from it.
				Bereich = DatensatzToolkit.IsValidID(value) ? new Bereich(value) : null;
			}
		}

		/// <summary>
		/// Liefert oder setzt den Bereich
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public Bereich Bereich {
			get {
				return bereich;
			}
			set {
				// The display path is only built for a non-null value; null clears both text
				// boxes.
				if (value != null) {
					bereich = value;

					// Die Bezeichnung anzeigen
					tbBezeichnung.Text = Bereich.FullPath(value.BereichID);
				}
				else {
					tbNummer.Text = "";
					tbBezeichnung.Text = "";
				}

				// Assigned again after the branches so that null is stored as well;
				// OnAuswahlGeändert fires on every assignment, even when the value is unchanged.
				bereich = value;
				OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Liefert oder setzt den Datensatz als ID.
		/// </summary>
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int BereichsID {
			get {
				return DatensatzToolkit.GetNullSafeID(Bereich);
			}
			set {
				if (DatensatzToolkit.IsValidID(value))
					Bereich = new Bereich(value);
				else
					Bereich = null;
				// The Bereich setter raises OnAuswahlGeändert.
			}
		}

		/// <summary>
		/// Die gewählte Bereich kann nicht geändert werden.
		/// </summary>
		public override bool Protected {
			get {
				return base.Protected;
			}
			set {
				base.Protected = value;
				// tbNummer stays locked whatever value is passed, so unprotecting the picker
				// leaves the number field read-only.
				tbNummer.Protected = true;
			}
		}
		#region Suchmethoden

		/// <summary>
		/// Die Suchmethode öffnet die Bereichssuche
		/// </summary>
		/// <returns></returns>
		protected override bool Suchen() {

			// The dialog is disposed after reading aktBereich, so the selection must be taken
			// before leaving the using block.
			using (UnternehmensstrukturFormular _strF = new UnternehmensstrukturFormular(true, niederlassungsmodus, false)) {
				DialogResult ret = _strF.ShowDialog(this);
				if (ret == DialogResult.OK) {
					Bereich = _strF.aktBereich;
					return true;
				} else if (ret == DialogResult.Abort) {
					this.Bereich = null;
					return true;
				}
				
			}
			return false;
		}
		#endregion
		

		/// <summary>
		/// Überprüft die Eingabe im Bereichpicker. nicht verwendet.
		/// </summary>
		protected override void PickerValidating() {

		}
		private void textBox_TextChanged(object sender, System.EventArgs e) {
			if (ContentChanged != null)
				ContentChanged(this, e);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent() {
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// buSuchen
			// 
			this.buSuchen.Size = new System.Drawing.Size(19, 24);
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Size = new System.Drawing.Size(59, 21);
			// 
			// BereichePicker
			// 
			this.Name = "BereichePicker";
			this.Size = new System.Drawing.Size(176, 24);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
