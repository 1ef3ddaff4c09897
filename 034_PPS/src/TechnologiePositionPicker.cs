using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.Base;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using WindowsControlLibrary;

namespace PPS
{
	/// <summary>
	/// Der TechnologiePositionPicker ist von der Struktur her wie der BasePicker.
	/// Er zeigt eine Technologieposition an. Aber wegen des Namens gleich eine direkt RIchtige.
	/// Aus welcher Tabelle sie geholt wird, bestimmt PositionsTyp.
	/// und wird üblicherweise im Form-Load Ereignis gestellt
	/// </summary>
	public class TechnologiePositionPicker : BasePicker
	{
		private string technologiepositionnummer = string.Empty;
		public bool NurEinmalAuswählen = true;
		private Planung.Arbeitsgänge.Arbeitsgang aktArbeitsgang;
		private Planung.Technologien.PositionsTyp aktPositionTyp;
		/// <summary>
		/// Wird gesetzt, wenn die Technologiepositionsnummer beim Validieren nicht gefunden wurde.
		/// </summary>
		bool techPosNichtGefunden = false;
		protected System.Windows.Forms.ErrorProvider errorProvider;
		private System.ComponentModel.Container components = null;
		public TechnologiePositionPicker() : base(true) 
		{
			InitializeComponent();
			errorProvider = new ErrorProvider();
			UpdateControls();
		}

		public bool getFocus
		{
			get
			{
				return tbNummer.Focused;
			}
		}

		public void setFocus()
		{
			tbNummer.Select();
			tbNummer.Focus();
		}



		/// <summary>
		/// Für Planung.Arbeitsgänge.Arbeitsgang muss aufgerufen werden von neuLaden der
		/// entsprechenden Form!
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public String TechnologiePositionNummer
		{
			get { return tbNummer.Text; }
			set
			{
				try
				{
					// Skips the lookup when the shown position already has this number, so
					// re-validating the same text does not reload it or raise the change event
					// again.
					if (TechnologiePosition == null || TechnologiePosition.Nummer != value)
					{
						technologiepositionnummer = value;

						// An empty value clears the position before the change event; the text
						// boxes are cleared further down, after the try block.
						if (!string.IsNullOrEmpty(value))
						{
							if (PositionsTyp == Planung.Technologien.PositionsTyp.Arbeitsgang)
							{
								// The lookup may throw; the catch block below then shows the
								// entered number with an empty description.
								TechnologiePosition = new Arbeitsgang(technologiepositionnummer);
								techPosNichtGefunden = false;
							}

							else
							{
								// Only the Arbeitsgang type has a lookup; for any other type the
								// number is accepted and the not-found flag is reset.
								techPosNichtGefunden = false;
							}
						}
						else
						{
							TechnologiePosition = null;
						}
						OnAuswahlGeändert();	// Sonst wird Ereignis nicht ausgelöst, da ein eigener Setter vorhanden ist

					}
				}
				catch (Exception e)
				{
					tbNummer.Text = value;
					tbBezeichnung.Text = String.Empty;
					techPosNichtGefunden = true;
					// When only one selection is allowed, the previous position is kept even
					// though the new number failed.
					if (!NurEinmalAuswählen)
					{
						TechnologiePosition = null;
					}
					// Rethrown so that the Validating handler can show the error and cancel the
					// focus change.
					throw e;
				}

				// Runs only when no exception was thrown, so an empty number always clears both
				// text boxes and the position.
				if (value == string.Empty)
				{
					tbNummer.Text = string.Empty;
					tbBezeichnung.Text = String.Empty;
					TechnologiePosition = null;
				}

			}
		}

		/// <summary>
		/// Wird nur zum Initialisieren benötigt. einmalig über die Eigenschaften zu festzustellen bestimmt
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Planung.Technologien.PositionsTyp PositionsTyp
		{
			get { return aktPositionTyp; }
			set { aktPositionTyp = value; }
		}




		public ITechnologiePositionInterface TechnologiePosition
		{
			get
			{
				// Only the Arbeitsgang type is backed by a field; every other type yields null,
				// including after a non-null assignment.
				if (PositionsTyp == Planung.Technologien.PositionsTyp.Arbeitsgang)
				{
					return aktArbeitsgang;
				}
				return null;
			}

			set
			{
				if (value != null)
				{

					try
					{
						if (PositionsTyp == Planung.Technologien.PositionsTyp.Arbeitsgang)
						{
							// A value of any other class than Arbeitsgang throws
							// InvalidCastException here, which the catch below does not handle.
							PPS.Planung.Arbeitsgänge.Arbeitsgang a = (PPS.Planung.Arbeitsgänge.Arbeitsgang)value;
							aktArbeitsgang = a;
							tbNummer.Text = aktArbeitsgang.ArbeitsgangNummer;
							if (tbNummer.Text.Length > 0)
							{
								// The description is made editable only when the position has a
								// number.
								tbBezeichnung.Protected = false;
							}
							tbBezeichnung.Text = aktArbeitsgang.Bezeichnung;
							OnAuswahlGeändert();
						}
					}
					catch (FenvitoRecordNotFoundException ex)
					{
						// Only a missing record is caught and reported; the earlier selection
						// stays in place.
						FenvitoEvents.Notification(ex.Message);
					}
				}
				else
				{
					aktArbeitsgang = null;
					tbNummer.Text = string.Empty;
					tbBezeichnung.Text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Aktueller Text für die Anzeige
		/// </summary>
		public override string Text
		{
			get
			{
				return tbNummer.Text;
			}
			set
			{
				// Only stores the number; the text box is left unchanged and no lookup runs.
				technologiepositionnummer = value;
			}
		}

		/// <summary>
		/// Statusvariable: Wenn Technologiepositionsnummer nicht auffindbar, wird dies hier angegeben.
		/// </summary>
		public bool TechPositionNichtGefunden
		{
			get
			{
				return techPosNichtGefunden;
			}
		}


		protected override void PickerValidating()
		{
			// Goes through the property setter so that the lookup, the not-found flag and the
			// change event all run.
			TechnologiePositionNummer = tbNummer.Text;
		}

		/// <summary>
		/// Suchen per MOd und Dialog
		/// </summary>
		protected override bool Suchen()
		{
			if (PositionsTyp == Planung.Technologien.PositionsTyp.Arbeitsgang)
			{
				ArbeitsgangFormular arbeitsgangDialog = new ArbeitsgangFormular(true, tbNummer.Text);
				if (arbeitsgangDialog.ShowDialog() == DialogResult.OK)
				{
					TechnologiePosition = arbeitsgangDialog.GewaehlterArbeitsgang();
					return true;
				}
				return false;
			}
			return false;
		}



		private void TechnologiePositionPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				PickerValidating();
				// An empty number is accepted, but focus is sent back to the number box.
				if (tbNummer.Text.Length == 0)
				{
					setFocus();
				}
			}
			catch (System.ApplicationException)
			{        //Es muss ein Eintrag vorhanden sein
				aktArbeitsgang = null;
				tbBezeichnung.Text = string.Empty;
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Technologiepositionnummer ein."));
				e.Cancel = true;
			}
			catch (System.FormatException)
			{ 
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Technologiepositionnummer ein."));
				e.Cancel = true;
			}
			catch (System.ArgumentNullException)
			{ //Es muss ein Eintrag vorhanden sein
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Technologiepositionnummer ein."));
				e.Cancel = true;
			}

		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// tbNummer
			// 
			this.tbNummer.Validating += new System.ComponentModel.CancelEventHandler(this.OnNummerValidating);
			// 
			// buSuchen
			// 
			this.buSuchen.Size = new System.Drawing.Size(17, 22);
			this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Size = new System.Drawing.Size(173, 21);
			this.tbBezeichnung.ContentChanged += new System.EventHandler(this.OnBezeichnungChanged);
			// 
			// TechnologiePositionPicker
			// 
			this.Name = "TechnologiePositionPicker";
			this.Size = new System.Drawing.Size(240, 22);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.TechnologiePositionPicker_Validating);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region OnValidate nach Protected

		/// <summary>
		/// Initiales Setzen der Schreib/Lese-Eigenschaften der Controls;
		/// </summary>
		public void UpdateControls()
		{
			// Editable state depends on both a loaded work operation and a non-empty number; if
			// either is missing, only number entry and search stay open.
			if(tbNummer.Text.Length>0 && aktArbeitsgang != null)
			{
				tbNummer.Protected = NurEinmalAuswählen;
				buSuchen.Protected = NurEinmalAuswählen;
				tbBezeichnung.Protected = false;
			}
			else
			{
				tbNummer.Protected = false;
				buSuchen.Protected = false;
				tbBezeichnung.Protected = true;
			}

		}
		#endregion

		/// <summary>
		/// Abfangen der Eingaben im tbNummer
		/// </summary>
		private void OnNummerValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Returns early when the description is locked or repeated selection is allowed, so
			// the number is checked only in the single-selection mode after a position was chosen.
			if (tbBezeichnung.Protected || !NurEinmalAuswählen) return;

			if (tbNummer.Text.Length > 0)
			{
				PickerValidating();
			}
			else
			{
				errorProvider.SetError(this, Sprachtools.Translate("Es muss ein gültiger Arbeitgsgang angegeben werden."));
				setFocus();
			}
			UpdateControls();
		}

		/// <summary>
		/// Event für Bezeichnungsänderung. Es wird nicht automatisch das Bezeichnungsfeld des Arbeitsganges
		/// geändert, sondern nur, wenn die neue Technologieposition mit Nummer zugewiesen wird
		/// </summary>
		private void OnBezeichnungChanged(object sender, EventArgs e)
		{
			// Typing is written straight into the loaded work operation; an empty description is
			// rejected and the previous description is kept.
			if (aktArbeitsgang != null && !tbBezeichnung.Protected)
			{
				if (tbBezeichnung.Text.Length > 0)
				{
					errorProvider.SetError(this, string.Empty);
					aktArbeitsgang.Bezeichnung = tbBezeichnung.Text;
				}
				else
				{
					errorProvider.SetError(this, Sprachtools.Translate("Das Bezeichnungfeld darf nicht leer sein."));
				}
				UpdateControls();
			}
		}
		/// <summary>
		/// Reset in BasePicker traegt einen Fehler ein.
		/// </summary>
		public void ResetErrorProvider()
		{
			errorProvider.SetError(this, string.Empty);

		}
	}
}
