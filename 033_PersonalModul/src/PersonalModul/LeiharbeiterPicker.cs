using WindowsControlLibrary.Base;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Dieser Personalpicker erlaubt die Direkteingabe oder Suche von Leiharbeiter-Datensätzen.
	/// </summary>
	public class LeiharbeiterPicker : BasePicker, ILeiharbeiterPicker
	{
		/// <summary>
		/// Der aktuell ausgewählte Leiharbeiter.
		/// </summary>
		private Leiharbeiter leiharbeiter;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The true passed to BasePicker comes from the shown code; what it controls is defined in
		/// BasePicker.
		/// </summary>
		public LeiharbeiterPicker() : base(true)
		{
			InitializeComponent();
		}

		public override int DatensatzID
		{
			get
			{
				// Returns the null-safe ID of the current temporary worker, so an empty picker
				// still gives a value.
				return DatensatzToolkit.GetNullSafeID(Leiharbeiter);
			}
			set
			{
				// IDs that are not valid clear the selection instead of loading a record.
				Leiharbeiter = DatensatzToolkit.IsValidID(value) ? new Leiharbeiter(value) : null;
			}
		}

		public byte[] Image
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.ImageData;
				return null;
			}
		}

		/// <summary>
		/// Der gegenwärtig ausgewählte Leiharbeiter bzw. null.
		/// </summary>
		public Leiharbeiter Leiharbeiter
		{
			get
			{
				return leiharbeiter;
			}
			set
			{
				// The field is set before the text boxes and the event, so that AuswahlGeändert
				// handlers already read the new worker.
				leiharbeiter = value;
				if (value != null)
				{
					tbNummer.Text = value.Nummer.ToString();
					tbBezeichnung.Text = value.VollName;
				}
				else
				{
					// Clearing the number box also makes PickerValidating treat the picker as
					// empty.
					tbNummer.Text = "";
					tbBezeichnung.Text = "";
				}
				OnAuswahlGeändert();
			}
		}


		#region ILeiharbeiterPicker Members
		/// <summary>
		/// LeihArbID entspricht ID
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int LeihArbID
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.ID;
				return 0;
			}
			set
			{
				// Zero means no selection. Any other value, negative ones included, constructs a
				// Leiharbeiter from it.
				if (value == 0)
				{
					Leiharbeiter = null;
					return;
				}
				Leiharbeiter = new Leiharbeiter(value);
			}
		}

		/// <summary>
		/// Gibt die Anschrift zurück
		/// </summary>
		public Anschrift Anschrift
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.Anschrift;
				return null;
			}
		}
    
		/// <summary>
		/// Gibt die Abteilung zurück
		/// </summary>
		public string Abteilung
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.Abteilung;
				return "";
			}
		}

		/// <summary>
		/// Gibt den Nachnamen zurück
		/// </summary>
		public string Nachname
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.Name;
				return "";
			}
		}
    
		/// <summary>
		/// Gibt den Vornamen zurück
		/// </summary>
		public string Vorname
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.Vorname;
				return "";
			}
		}
    
		/// <summary>
		/// Gibt die Funktion zurück
		/// </summary>
		public string Funktion
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.Funktion;
				return "";
			}
		}

		public string Vorw
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.Vorw;
				return "";
			}
		}

		/// <summary>
		/// Gibt die Telefonnummer zurück
		/// </summary>
		public string Tel
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.Tel;
				return "";
			}
		}

		public string FaxVorw
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.FaxVorw;
				return "";
			}
		}
    
		/// <summary>
		/// Gibt die Faxnummer zurück
		/// </summary>
		public string Fax
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.Fax;
				return "";
			}
		}

		public string HandyVorw
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.HandyVorw;
				return "";
			}
		}
    
		/// <summary>
		/// Gibt die Handynummer zurück
		/// </summary>
		public string Handy
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.Handy;
				return "";
			}
		}

		/// <summary>
		/// Gibt die Email Adresse zurück
		/// </summary>
		public string Email
		{
			get
			{
				if (leiharbeiter != null) return leiharbeiter.Email;
				return "";
			}
		}

		/// <summary>
		/// Anrede, Titel, Vorname and Nachname are joined in that order, and empty parts are
		/// skipped; e.g. "Herr", "", "Max", "Muster" gives "Herr Max Muster".
		/// </summary>
		public string VollerName
		{
			get
			{
				string vollName = "";
				if (Anrede != "") vollName = vollName + Anrede + " ";
				if (Titel != "") vollName = vollName + Titel + " ";
				if (Vorname != "") vollName = vollName + Vorname + " ";
				if (Nachname != "") vollName = vollName + Nachname + " ";
				return vollName.Trim();
			}
		}

		/// <summary>
		/// Gibt den Titel zurück
		/// </summary>
		public string Titel
		{
			get 
			{ 
				if (leiharbeiter != null) return leiharbeiter.Titel;
				return "";
			}
		}

		/// <summary>
		/// Gibt die Anrede zurück
		/// </summary>
		public string Anrede
		{
			get 
			{ 
				if (leiharbeiter != null) return leiharbeiter.Anrede;
				return "";
			}
		}
		#endregion

		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating (e);
			// The record with ID 1 is the standard temporary worker. It must not be chosen, so
			// validation is cancelled and focus stays in the picker.
			if (leiharbeiter != null && leiharbeiter.ID == 1)
			{
				MessageBox.Show(Sprachtools.Translate("Der Standardleiharbeiter darf nicht verwendet werden."), Sprachtools.Translate("Hinweis"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				e.Cancel = true;
			}
		}

		protected override bool Suchen()
		{
			// The text already typed in the number box is handed to the search form as its
			// starting term.
			LeiharbeiterFormular formular = new LeiharbeiterFormular(User, true, tbNummer.Text);
			if (formular.ShowDialog() == DialogResult.OK)
			{
				Leiharbeiter = formular.Leiharbeiter;
				return true;
			}
			return false;
		}

		protected override void PickerValidating()
		{
			// An empty number box clears the selection without any error.
			if (tbNummer.Text == "")
			{
				Leiharbeiter = null;
				return;
			}
			try
			{
				// A number that is not an integer makes int.Parse throw; a number that is an
				// integer is looked up.
				int nummer = int.Parse(tbNummer.Text);
				Leiharbeiter = Leiharbeiter.LeiharbeiterLaden(nummer);
			}
			catch (Exception)
			{
				// The selection is cleared before the exception is rethrown, so a failed entry
				// never leaves the previous worker selected.
				Leiharbeiter = null;
				throw;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// LeiharbeiterPicker
			// 
			this.Name = "LeiharbeiterPicker";
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
