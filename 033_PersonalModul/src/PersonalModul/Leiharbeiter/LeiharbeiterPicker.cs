/*
 * A Windows Forms picker control that holds one selected Leiharbeiter and shows its number and
 * full name in the tbNummer and tbBezeichnung text boxes. A selection can be set directly, by ID
 * through DatensatzID or LeihArbID, by typing a number that PickerValidating resolves through
 * LeiharbeiterLaden, or through the search dialog in Suchen. Each of these paths ends in the
 * Leiharbeiter setter, which refreshes both text boxes and raises OnAuswahlGeändert. The read-only
 * projected properties return the selected person's data, or an empty string, null or 0 when
 * nothing is selected. OnValidating rejects the record with ID 1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace PersonalModul.Leiharbeiter
{
	public class LeiharbeiterPicker : BasePicker, ILeiharbeiterPicker
	{
		/// <summary>
		/// Null means no selection, and every projected property checks for it before reading.
		/// </summary>
		private Leiharbeiter leiharbeiter = null;
		private IContainer components;

		#region Constructors: LeiharbeiterPicker()
		public LeiharbeiterPicker()
			: base(true)
		{
			InitializeComponent();

			_ = WindowsControlLibrary.Benutzerverwaltung.User.Current;
		}
		#endregion

		#region Properties: Leiharbeiter/LeihArbID/Anschrift/Image/BereichID
		public Leiharbeiter Leiharbeiter
		{
			get
			{
				return leiharbeiter;
			}
			set
			{
				this.leiharbeiter = value;

				// Clearing also empties both text boxes, so the display never shows a person who
				// is no longer selected.
				if (value != null)
				{
					this.tbNummer.Text = value.Nummer.ToString();
					this.tbBezeichnung.Text = value.VollName;
				}
				else
				{
					this.tbNummer.Text = "";
					this.tbBezeichnung.Text = ""; ;
				}

				// Raised on every assignment, including null and a repeat of the current value.
				OnAuswahlGeändert();
			}
		}

		public Anschrift Anschrift
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.Anschrift;
				return null;
			}
		}

		public byte[] Image
		{
			get
			{
				if (this.Leiharbeiter != null)
					return this.Leiharbeiter.ImageData;
				return null ;
			}
		}

		/// <summary>
		/// Hidden keeps the designer from writing this runtime value into generated code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int BereichID
		{
			get
			{
				// Returns 0 both when nothing is selected and when the selection has no Bereich.
				if (this.leiharbeiter != null && leiharbeiter.Bereich != null)
					return leiharbeiter.Bereich.ID;
				return 0;
			}
		}
		#endregion

		#region  Public Overrides: DatensatzID
		public override int DatensatzID
		{
			get
			{
				return this.Leiharbeiter.GetNullSafeID();
			}
			set
			{
				// IsValidID decides between building a new Leiharbeiter from the ID and clearing
				// the selection.
				if (value.IsValidID())
					this.Leiharbeiter = new Leiharbeiter(value);
				else
					this.Leiharbeiter = null;
			}
		}

		#endregion

		#region Properties: LeihArbID
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int LeihArbID
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.ID;
				return 0;
			}
			set
			{
				// Only 0 clears the selection here; any other value, negative ones included,
				// constructs a Leiharbeiter.
				if (value == 0)
				{
					this.Leiharbeiter = null ;
					return;
				}

				this.Leiharbeiter = new Leiharbeiter(value);
			}
		}
		#endregion

		#region Projected Properties: Anrede/VollerName/Titel/Vorname/Nachname/Vorw/Abteilung/Telefon/Mobil/MobilVorw/Email/Fax/FaxVorw/Funktion
		public string Abteilung
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.Abteilung;
				return "";
			}
		}

		public string Anrede
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.Anrede;
				return "";
			}

		}

		public string Email
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.Email;
				return "";
			}
		}

		public string Fax
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.Fax;
				return "";
			}
		}

		public string FaxVorw
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.FaxVorw;
				return "";
			}
		}

		public string Funktion
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.Funktion;
				return "";
			}
		}

		public string Handy
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.Handy;
				return "";
			}
		}

		public string HandyVorw
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.HandyVorw;
				return "";
			}
		}

		public string Nachname
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.Name;
				return "";
			}
		}

		public string Tel
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.Tel;
				return "";
			}
		}

		public string Titel
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.Titel;
				return "";
			}
		}

		public string VollerName
		{
			get
			{
				// Each non-empty part is added with a trailing space, and Trim removes the last
				// one. For example, Anrede "Herr", Titel "", Vorname "A" and Nachname "B" give
				// "Herr A B".
				string x = "";
				if (Anrede != "")
					x += Anrede + " ";
				if (Titel != "")
					x += Titel + " ";
				if (Vorname != "")
					x += Vorname + " ";
				if (Nachname != "")
					x += Nachname + " ";
				return x.Trim();
			}
		}

		public string Vorname
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.Vorname;
				return "";
			}
		}

		public string Vorw
		{
			get
			{
				if (this.leiharbeiter != null)
					return this.leiharbeiter.Vorw;
				return "";
			}
		}
		#endregion

		protected override void PickerValidating()
		{
			// An empty box clears the selection without any lookup.
			if (tbNummer.Text == "")
			{
				Leiharbeiter = null;
				return;
			}

			try
			{
				// int.Parse throws on non-numeric text such as "12a". The catch then clears the
				// selection and rethrows, so the exception still reaches the caller.
				int nummer = int.Parse(this.tbNummer.Text);
				this.Leiharbeiter = PersonalModul.Leiharbeiter.Leiharbeiter.LeiharbeiterLaden(nummer);
			}
			catch (Exception)
			{
				this.Leiharbeiter = null;
				throw;
			}
		}

		protected override bool Suchen()
		{
			// The typed number is handed to the search form, and the form is disposed when the
			// block ends. The selection changes only when the dialog returns OK.
			using (LeiharbeiterFormular f = new LeiharbeiterFormular(this.User, true, this.tbNummer.Text))
				if (f.ShowDialog(this) == DialogResult.OK)
				{
					this.Leiharbeiter = f.Leiharbeiter;
					return true;
				}
			return false;
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			// The base call runs first, so the normal validation has finished before the ID check.
			base.OnValidating(e);

			// The record with ID 1 is refused: the user sees a message and validation is
			// cancelled.
			if (leiharbeiter != null && leiharbeiter.ID == 1)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Standardleiharbeiter darf nicht verwendet werden."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				e.Cancel = true;
			}

		}

		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit dispose, not from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The error component is inherited; BeginInit and EndInit bracket its setup while layout
		/// is suspended.
		/// </summary>
		private void InitializeComponent()
		{
			((ISupportInitialize)this.error).BeginInit();
			this.SuspendLayout();
			this.Name = "LeiharbeiterPicker";
			((ISupportInitialize)this.error).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
