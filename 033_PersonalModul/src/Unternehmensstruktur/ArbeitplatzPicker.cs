/*
 * Lets the user pick an Arbeitsplatz by typing its number into tbNummer or by choosing it in
 * ArbeitsplatzFormular through Suchen. Setting ArbeitsplatzNummer, directly, through Text or on
 * validation, loads the record by number. Setting Arbeitsplatz shows its number and Bezeichnung.
 * Both paths raise OnAuswahlGeändert. On Validating the typed text is loaded again, and a failure
 * shows an error next to the control and cancels validation, which keeps the focus here.
 */
using WindowsControlLibrary.Base;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using DatabaseLibrary.Base;

namespace Unternehmensstruktur
{
	/// <summary>
	/// Summary description for ArbeitsplatzPicker.
	/// </summary>
	public class ArbeitplatzPicker: BasePicker
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Current selection; null when the box is empty or the last number could not be loaded.
		/// </summary>
		private Arbeitsplatz aktArbeitsplatz;
		private string arbeitsplatznummer="";

		public ArbeitplatzPicker() : base(true)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Ist das Nummernfeld gerade im Fokus?
		/// </summary>
		public bool getFocus 
		{ 
			get
			{
				return tbNummer.Focused;
			}
		}

		/// <summary>
		/// Dem Nummernfeld den Fokus geben.
		/// </summary>
		public void setFocus()
		{
			tbNummer.Focus();
		}



		#region Eigenschaften

		/// <summary>
		/// Liefert die Nummer des Arbeitsplatzes.
		/// </summary>
		public string ArbeitsplatzNummer
		{
			set
			{
				try 
				{
					// Null and empty text both clear the selection instead of loading.
					if (value!=null && value!="") 
					{
						// If Load throws, the catch below handles it.
						Arbeitsplatz arbeitsplatz = Arbeitsplatz.Load( value );
						Arbeitsplatz = arbeitsplatz;
					} 
					else 
					{
						Arbeitsplatz = null;
					}
					arbeitsplatznummer = value;

				} 
				catch(Exception) 
				{
					// Clears only the field, not through the property, so the typed text stays
					// visible and tbBezeichnung keeps its old text; listeners are notified and the
					// exception goes on to the caller, such as ArbeitsplatzPicker_Validating.
					aktArbeitsplatz=null;
					tbNummer.Text = value;
					OnAuswahlGeändert();
					throw;
				}
			}
			get
			{
				// Returns the box text, which after a failed set is the rejected input.
				return tbNummer.Text;
			}
		}

		/// <summary>
		/// Liefert den im Feld tbNummer eingegegebenen Arbeitsplatz.
		/// </summary>
		public Arbeitsplatz Arbeitsplatz
		{
			set 
			{
				aktArbeitsplatz=value;
				if (value!=null) 
				{
					tbNummer.Text = aktArbeitsplatz.Nummer.ToString();
					tbBezeichnung.Text = aktArbeitsplatz.Bezeichnung;
				} 
				else 
				{
					tbNummer.Text = "";
					tbBezeichnung.Text = "";
				}
				// Raised on every assignment, null included, after both boxes are updated.
				OnAuswahlGeändert();
			}
			get { return aktArbeitsplatz; }
		}

		public override int DatensatzID 
		{
            get { return DatensatzToolkit.GetNullSafeID(this.Arbeitsplatz); }
            // An ID rejected by IsValidID clears the selection; otherwise a new Arbeitsplatz is
            // built from the ID.
            set { this.Arbeitsplatz = DatensatzToolkit.IsValidID(value) ? new Arbeitsplatz(value) : null; }
		}
		#endregion



		protected override void PickerValidating()
		{
			// Exceptions from loading propagate to ArbeitsplatzPicker_Validating.
			this.ArbeitsplatzNummer = tbNummer.Text;
		}

		protected override bool Suchen()
		{
			// The typed number is passed to the search dialog; only an OK result takes over its
			// choice and returns true.
			using (ArbeitsplatzFormular dialog = new ArbeitsplatzFormular(true, tbNummer.Text))
			{
				if (dialog.ShowDialog()==DialogResult.OK) 
				{
					this.Arbeitsplatz = dialog.GewaehlterArbeitsplatz;
					return true;
				} 
				else return false;
			}
		}

		public override string Text
		{
			get { return tbNummer.Text; }
			set { this.ArbeitsplatzNummer = value; }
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
			// buSuchen
			// 
			this.buSuchen.Size = new System.Drawing.Size(19, 22);
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Size = new System.Drawing.Size(123, 21);
			// 
			// ArbeitsplatzPicker
			// 
			this.Name = "ArbeitplatzPicker";
			this.Size = new System.Drawing.Size(240, 22);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.ArbeitsplatzPicker_Validating);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void ArbeitsplatzPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try 
			{
				this.PickerValidating();
				error.SetError(this, "");
			} 
			catch(ApplicationException) 
			{
				// Only ApplicationException also clears the selection and the description;
				// FormatException and ArgumentNullException only set the message, and any other
				// exception type is not caught here.
				aktArbeitsplatz=null;
				tbBezeichnung.Text="";
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Arbeitsplatznummer ein."));
				e.Cancel=true;
			} 
			catch(System.FormatException)
			{
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Arbeitsplatznummer ein."));
				e.Cancel=true;
			} 
			catch(ArgumentNullException) 
			{
				error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Arbeitsplatznummer ein."));
				e.Cancel=true;
			} 
		}
	}
}
