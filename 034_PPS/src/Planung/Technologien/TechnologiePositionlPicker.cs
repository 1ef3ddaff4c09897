using PPS.Planung.Technologien.PositionenUndCollections;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary.Base;
using PPS.Planung.Arbeitsgänge;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Picker zur Namensgebenden Auswahl einer TechnologiePosition unabhängig von einem Positionstyp. TechnologiePosition muss über statische Propertys bestimmt werden.
	/// </summary>
	public class TechnologiePositionlPicker : BasePicker
	{
		/// <summary>
		/// der aktuell im Picker anzuzeigende Arbeitsgang
		/// </summary>
		Arbeitsgang aktArbeitsgang;
		/// <summary>
		/// der aktuele Positionstyp des Pickers
		/// </summary>
		FAPositionsTyp aktPositionTyp;
		/// <summary>
		/// Set when the last number assignment failed. It is reset only on the non-work-step path.
		/// </summary>
		private bool techPosNichtGefunden;
		/// <summary>
		/// ErrorProvider im Picker zur Meldung von Validierungsfehlern
		/// </summary>
		protected ErrorProvider errorProvider;
		/// <summary>
		/// Zwischenspeicher falscher Nummerneingaben
		/// </summary>
		string technologiepositionnummer = string.Empty;
		/// <summary>
		/// Vom Komponenten-Designer benötigte Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// legt fest, ob erst nach Suchen eine Neue Position ausgewählt werden kann auch wenn die aktuelle Position editierbar ist
		/// </summary>
		public bool NurEinmalAuswählen = true;

		/// <summary>
		/// Standardkonstruktor
		/// </summary>
		public TechnologiePositionlPicker() : base(true)
		{
			InitializeComponent();
			errorProvider = new ErrorProvider();
			UpdateControls();
		}

		#region propertys

		/// <summary>
		/// gibt zurück ob der focus im Nummerfeld(editbereich ist)
		/// </summary>
		public bool getFocus {
			get {
				return tbNummer.Focused;
			}
		}
		/// <summary>
		/// aktiviert das Editfeld
		/// </summary>
		public void setFocus() {
			tbNummer.Select();
			tbNummer.Focus();

		}

		/// <summary>
		/// Wird von Binding Confilct Manager verwendet um die Nummerneingabe zu setzten
		/// Vergibt aktuell nur Arbeitsgänge kann ausgebaut werden wenn bestimmeter Typ gewählt
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TechnologiePositionNummer {
			get {
				return tbNummer.Text;
			}
			set {
				try {
					// Nothing happens if the number equals the current position, which avoids
					// reloading and firing AuswahlGeändert again.
					if (TechnologiePosition == null || TechnologiePosition.Nummer != value) {
						this.technologiepositionnummer = value;
						if (!String.IsNullOrEmpty(value))
						{
							// Only work steps are resolved. For any other type the typed number is
							// kept, with no position.
							if (this.PositionsTyp == FAPositionsTyp.Arbeitsgang) {
								TechnologiePosition = new Arbeitsgang(this.technologiepositionnummer);
								techPosNichtGefunden = false;
							}
							else
							{
								techPosNichtGefunden = false;
							}
						}
						else
						{
							TechnologiePosition = null;
						}
						OnAuswahlGeändert();
					}

				} catch (Exception ex) {
					this.tbNummer.Text = value;
					this.tbBezeichnung.Text = String.Empty;
					this.techPosNichtGefunden = true;
					if (!this.NurEinmalAuswählen)
					{
						TechnologiePosition = null;
					}
					// Rethrown after the fields are updated, so that
					// TechnologiePositionPicker_Validating can show the error and cancel.
					// Rethrowing with "throw ex" resets the stack trace.
					throw ex;
				}
				// Clearing the number always clears the position too, even if the assignment above
				// returned early.
				if (value == String.Empty) {
					this.tbNummer.Text = String.Empty;
					this.tbBezeichnung.Text = String.Empty;
					TechnologiePosition = null;
				}


			}
		}
		/// <summary>
		/// Gibt den aktuellen Positionstyp zurück oder setzt diesen
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FAPositionsTyp PositionsTyp {
			get {
				return this.aktPositionTyp;
			}
			set {
				this.aktPositionTyp = value;
			}
		}
		/// <summary>
		/// aktulle TechnologiePosition des Auftsrages
		/// </summary>
		public ITechnologiePositionInterface TechnologiePosition {
			get {
				// Any type other than Arbeitsgang always returns null here.
				if (this.PositionsTyp == FAPositionsTyp.Arbeitsgang) {
					return this.aktArbeitsgang;
				}
				return null;
			}
			set {
				if (value != null) {
					try {
						if (this.PositionsTyp == FAPositionsTyp.Arbeitsgang) {
							// A direct cast, so for the work-step type value must be an
							// Arbeitsgang, or the cast throws.
							Arbeitsgang arbeitsgang = (Arbeitsgang)value;
							this.aktArbeitsgang = arbeitsgang;
							this.tbNummer.Text = aktArbeitsgang.ArbeitsgangNummer;
							//Bezeichnungsfelder nur freigeben bei kompletter Nummerneingabe
							if (this.tbNummer.Text.Length > 0) this.tbBezeichnung.Protected = false;
							this.tbBezeichnung.Text = aktArbeitsgang.Bezeichnung;
							this.OnAuswahlGeändert();
						}
					} catch (ZephirRecordNotFoundException ex) {
						ZephirEvents.Notification(ex.Message);
					}
				}
				else {
					this.aktArbeitsgang = null;
					this.tbNummer.Text = String.Empty;
					this.tbBezeichnung.Text = String.Empty;
				}
			}
		}

		#endregion
		#region override
		/// <summary>
		/// Gibt aktuelle Nummer/Eingabe im Nummernfeld zurück
		/// Legt Nummer/Eingabe im Nummernfeld fest (noch keine Funktionalität)
		/// </summary>
		public override string Text {
			get {
				return tbNummer.Text;
			}
			set {
				// Only the cache field is updated, so the text box and the selection stay as they
				// are.
				technologiepositionnummer = value;
			}
		}

		#endregion

		/// <summary>
		/// legt fest ob eine Position zu der angegebenen Nummer gefunden wurde
		/// </summary>
		public bool TechPositionNichtGefunden
		{
			get {
				return this.techPosNichtGefunden;
			}
		}

		/// <summary>
		/// führt einen Positionstypabhängigen Validierungsvorgang durch
		/// </summary>
		protected override void PickerValidating() {
			this.TechnologiePositionNummer = tbNummer.Text;
		}



		/// <summary>
		/// öffnet das Suchfenster für den aktuellen Positionstyp
		/// </summary>
		/// <returns></returns>
		protected override bool Suchen() {
			if (this.PositionsTyp == FAPositionsTyp.Arbeitsgang) {
				using (ArbeitsgangFormular frmArbeitsgang = new ArbeitsgangFormular(true,this.tbNummer.Text))
				{
					if (frmArbeitsgang.ShowDialog(this.FindForm() ?? ZephirBaseForm4.MainWindow) == DialogResult.OK) {
						this.TechnologiePosition = frmArbeitsgang.GewaehlterArbeitsgang();
						return true;
					}
				}
			}
			return false; 

		}
        
		private void TechnologiePositionPicker_Validating(object sender, CancelEventArgs e) {
			try {
				PickerValidating();
				// After a valid but empty entry the focus stays in the number field.
				if (this.tbNummer.Text.Length == 0) this.setFocus();
			}
			catch (System.ApplicationException) {
				this.aktArbeitsgang = null;
				this.tbBezeichnung.Text = String.Empty;
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Technologiepositionnummer ein."));
				e.Cancel = true;
			}
			catch (System.FormatException) {
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Technologiepositionnummer ein."));
				e.Cancel = true;
			}
			catch (System.ArgumentNullException) {
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Technologiepositionnummer ein."));
				e.Cancel = true;
			}
		}
		/// <summary>
		/// aktualisiert die Oberfläche
		/// </summary>
		public void UpdateControls()
		{

			// Once a work step is chosen, NurEinmalAuswählen locks the number and the search, and
			// only the description remains editable.
			if ((this.tbNummer.Text.Length > 0) && (this.aktArbeitsgang != null)) {
				this.tbNummer.Protected = this.NurEinmalAuswählen;
				this.buSuchen.Protected = this.NurEinmalAuswählen;
				this.tbBezeichnung.Protected = false;
			}
			else 
			{
				this.tbNummer.Protected = false;
				this.buSuchen.Protected = false;
				this.tbBezeichnung.Protected = true;
			}
		}
		private void OnNummerValidating(object sender, CancelEventArgs e) {
			// This only runs while the description is unlocked and selection is one-time. An empty
			// number then sets an error, but validation is not cancelled.
			if (!this.tbBezeichnung.Protected && this.NurEinmalAuswählen)
			{
				if (tbNummer.Text.Length > 0){
					this.PickerValidating();
				}
				else {
					errorProvider.SetError(this, Sprachtools.Translate("Es muss ein gültiger Arbeitgsgang angegeben werden."));
					this.setFocus();
				}
				UpdateControls();
			}
		}
		private void OnBezeichnungChanged(object sender, EventArgs e) {
			if (this.aktArbeitsgang != null && !this.tbBezeichnung.Protected) {
				if (this.tbBezeichnung.Text.Length > 0) {
					errorProvider.SetError(this, String.Empty);
					// Edits are written straight to the selected Arbeitsgang object, and an empty
					// description is flagged but not written.
					this.aktArbeitsgang.Bezeichnung = this.tbBezeichnung.Text;
				}
				else {
					errorProvider.SetError(this, Sprachtools.Translate("Das Bezeichnungfeld darf nicht leer sein."));
				}
				UpdateControls();
			}
		}
		/// <summary>
		/// Setzt alle Fehleranzeigen im Picker zurück
		/// </summary>
		public void ResetErrorProvider()
		{
			errorProvider.SetError(this, String.Empty);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			this.tbNummer.Validating += new System.ComponentModel.CancelEventHandler(this.OnNummerValidating);
			this.buSuchen.Size = new System.Drawing.Size(19, 22);
			this.toolTip.SetToolTip(this.buSuchen, "F3 - Suchen");
			this.tbBezeichnung.Size = new System.Drawing.Size(171, 21);
			this.tbBezeichnung.ContentChanged += new System.EventHandler(this.OnBezeichnungChanged);
			this.Name = "TechnologiePositionlPicker";
			this.Size = new System.Drawing.Size(240, 22);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.TechnologiePositionPicker_Validating);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
