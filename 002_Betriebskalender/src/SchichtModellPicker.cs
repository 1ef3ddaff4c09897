/*
 * Lets the user pick a shift model either by typing its number or through a search dialog, and
 * shows the model's Bezeichnung next to the number. A typed number goes through
 * SchichtmodellNummer (also reached via Text and on validation), which builds a SchichtModell from
 * that number; the search dialog instead hands a finished model to the SchichtModell property.
 * Both setters raise the base class's OnAuswahlGeändert after a successful update. On Validating,
 * the typed text is re-applied, and any load failure becomes an error-provider message that
 * cancels the focus change.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using WindowsControlLibrary;

using Betriebskalender.SchichtModell;

// Fenvito
using Fenvito;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Betriebskalender.SchichtModell
{
	/// <summary>
	/// Auswahl eines Schichtmodells.
	/// </summary>
	public class SchichtModellPicker : WindowsControlLibrary.Base.BasePicker
	{
		private System.ComponentModel.Container components = null;

		#region Constructor 
		public SchichtModellPicker() : base(true)
		{
			InitializeComponent();
		}
		#endregion

		public bool getFocus 
		{
			get
			{
				return tbNummer.Focused;
			}
		}

		public FenvitoButton BuSuchen 
		{
			get
			{
				return buSuchen;
			}
		}

		public void setFocus() 
		{
			tbNummer.Focus();
		}

		#region Hilfsvariablen
		private global::Betriebskalender.SchichtModell.SchichtModell aktSchichtmodell;
		private string schichtmodellnummer = "";
		#endregion


		#region Hilfsfunktionen
		/// <summary>
		/// Schichtmodellnummer abfragen und Setzen. Initialisiert gegebenenfalls das
		/// Schichtmodell und die Bezeichnung
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SchichtmodellNummer
		{
			get
			{
				return this.tbNummer.Text;
			}

			set
			{
				try
				{
					// The number is stored and shown before loading, so a failed load still leaves
					// the typed value visible.
					this.schichtmodellnummer = value;
					this.tbNummer.Text = value;
					// Holen des Schichtmodells
					if ((value != null) && (value != ""))
					{
						// Exceptions from constructing the model propagate to the Validating
						// handler, which maps ApplicationException, FormatException and
						// ArgumentNullException to an error message.
						this.aktSchichtmodell = new global::Betriebskalender.SchichtModell.SchichtModell(this.schichtmodellnummer);
						if (this.aktSchichtmodell != null)
						{
							// Setzen der Bezeichnung
							tbBezeichnung.Text = this.aktSchichtmodell.Bezeichnung;
						}
					}
					else
					{
						// initialisiere alle Controls
						tbBezeichnung.Text = Sprachtools.Translate("");
						this.aktSchichtmodell = null;
					}
				}
				catch(Exception exc)
				{
					// Rethrowing skips OnAuswahlGeändert below, so listeners are only told about a
					// number that loaded or was cleared.
					this.tbNummer.Text = value;
					throw exc;
				}

				base.OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Liefert gewählten Schichtmodell
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public global::Betriebskalender.SchichtModell.SchichtModell SchichtModell
		{
			get
			{
				return this.aktSchichtmodell;
			}
			set
			{
				// A null model clears both boxes but, unlike a non-null one, raises no
				// OnAuswahlGeändert.
				this.aktSchichtmodell = value;
				if(value != null)
				{
					try 
					{
						this.tbNummer.Text = aktSchichtmodell.Nummer;
						this.tbBezeichnung.Text = aktSchichtmodell.Bezeichnung;
						base.OnAuswahlGeändert();
					}
					catch (FenvitoRecordNotFoundException ex)
					{
						// A missing record is reported as a notification instead of being thrown,
						// and OnAuswahlGeändert is then skipped.
						FenvitoEvents.Notification(ex.Message);
					}
				}
				else
				{
					this.tbNummer.Text = Sprachtools.Translate("");
					this.tbBezeichnung.Text = Sprachtools.Translate("");
				}
			}
		}

		protected override void PickerValidating()
		{
			// Re-runs the number setter on whatever was typed, so leaving the box reloads the
			// model and refreshes the description.
			this.SchichtmodellNummer = tbNummer.Text;
		}

		protected override bool Suchen()
		{
			using (SchichtModellFormular f = new SchichtModellFormular(true))
			{
				// Only an OK result changes the selection; cancelling leaves the current model and
				// returns false.
				if (f.ShowDialog() == DialogResult.OK)
				{
					// Assigning through the property updates number, description and the change
					// notification in one step.
					this.SchichtModell = f.GewaehlterSchichtModell;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The text associated with the control.
		/// </summary>
		public override string Text
		{
			get
			{
				return this.tbNummer.Text;
			}
			set
			{
				// Setting Text is equivalent to setting the number, including the model lookup and
				// any exception it throws.
				this.SchichtmodellNummer = value;
			}
		}

		#endregion

		#region Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
				if(components != null)
					components.Dispose();
			base.Dispose (disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "SchichtmodellPicker";
			this.Size = new System.Drawing.Size(240, 22);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.SchichtmodellPicker_Validating);

		}
		#endregion

		private void SchichtmodellPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				PickerValidating();
			}
			catch(ApplicationException)
			{
				// Only this case drops the model and description; the other two leave them as they
				// were and just show the error and keep focus.
				aktSchichtmodell = null;
				tbBezeichnung.Text = Sprachtools.Translate("");
				base.error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Schichtmodellnummer ein."));
				e.Cancel = true;
			}
			catch(FormatException)
			{
				base.error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Schichtmodellnummer ein."));
				e.Cancel = true;
			}
			catch (ArgumentNullException)
			{
				base.error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Schichtmodellnummer ein."));
				e.Cancel = true;
			}
		}

		#endregion
	}
}
