/*
 * Lets the user pick a Kostenstelle or Kostenträger entry, depending on Typ, either by typing its
 * number or through the matching search form, and shows its number and description in two text
 * boxes. Every successful path funnels into the Kostenstelle setter. That setter rejects inactive
 * entries while KSTValidieren is true, stores the entry, raises the selection-changed event and
 * then fills the boxes. PickerValidating and KSTNummer load the entry from its number through
 * KostenstelleLaden with the current User and Typ. With KSTValidieren false, their load errors are
 * swallowed and the selection is left empty, while inactive entries are accepted.
 */
using WindowsControlLibrary.Base;
using FiBuModul.Kostenstelle;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using DatabaseLibrary.Base;
using System.Data.OleDb;
using WindowsControlLibrary.Benutzerverwaltung;
using Fenvito;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Kostenstelle
{
	/// <summary>
	/// Zusammenfassung für KostenstellePicker.
	/// </summary>
	public class KostenstellePicker : BasePicker
	{
		/// <summary>
		/// Selected entry, where null means none. The error paths clear it directly, skipping the
		/// setter's check and, in PickerValidating, the change event.
		/// </summary>
		Kostenstelle kst;
		private bool tbvisible = true;
		/// <summary>
		/// Written only after KSTNummer loads successfully. The KSTNummer getter reads the text box
		/// instead.
		/// </summary>
		private string nummer = "";
		private bool isProtected;
		/// <summary>
		/// When true, inactive entries are rejected and load errors are rethrown. When false, both
		/// are tolerated.
		/// </summary>
		private bool kstValidieren = true;
		/// <summary>
		/// Selects the search form in Suchen and is passed to KostenstelleLaden. A value other than
		/// the two handled cases makes Suchen throw.
		/// </summary>
		private KstKtrTyp typ;
		private System.ComponentModel.IContainer components;

		#region Konstruktoren
		//####################################################
		// Startteil
		//####################################################
		public KostenstellePicker () : base (true)
		{
			InitializeComponent ();
		}
		#endregion

		#region Eigenschaften

		public KstKtrTyp Typ
		{
			get
			{
				return typ;
			}
			set
			{
				typ = value;
			}
		}

		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public Kostenstelle Kostenstelle
		{
			get
			{
				return kst;
			}

			set
			{
				// Example: an entry with Aktiv false throws while validation is on, leaving the
				// previous selection and text unchanged. Null is always accepted.
				if (value != null && !value.Aktiv && kstValidieren)
				{
					throw new InvalidOperationException (Sprachtools.Translate ("{0} darf nicht verwendet werden.", typ.Bezeichnung));
				}

				kst = value;
				// The event is raised before the text boxes are updated, so handlers see the new
				// entry but the old text.
				OnAuswahlGeändert ();

				if (value != null)
				{
					tbNummer.Text = value.Nummer.ToString ();
					tbBezeichnung.Text = value.Bezeichnung;
				}
				else
				{
					tbNummer.Text = "";
					tbBezeichnung.Text = "";
				}
				
			}
		}

		public override bool Protected 
		{
			set 
			{
				isProtected = value;
				buSuchen.Enabled = !isProtected;
				tbNummer.Protected = isProtected;
				// The description box is always protected, and only the number box follows the
				// value.
				tbBezeichnung.Protected = true;
				this.TabStop = !isProtected;
			}		
			get 
			{
				return isProtected;
			}
		}

		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public int KostenstelleID
		{
			get
			{
				// Returns 0 when nothing is selected.
				if (kst != null)
					return kst.ID;
				else
					return 0;
			}

			set
			{
				// An invalid ID clears the selection. A valid one is loaded through the
				// constructor and still passes the setter's active check.
				if (!value.IsValidID ())
					Kostenstelle = null;
				else
					Kostenstelle = new Kostenstelle (User, value);
			}
		}


		public bool TextBoxVisible
		{
			set
			{
				tbvisible = value;
				tbBezeichnung.Visible = tbvisible;
			}
			get
			{
				return tbvisible;
			}
		}

		/// <summary>
		/// Neue User muss gesetzt werden, sonst gibt es ein Valdierungsfehler
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden),
		System.ComponentModel.Browsable(false)]
		public new Benutzerverwaltung.User user
		{
			get
			{
				return User;
			}
			// Declared with new to hide the base member, and forwards to the User property.
			set
			{
				User = value;
			}
		}

		#endregion

		#region Methoden
		protected override bool Suchen ()
		{
			KstKtrBaseForm frmKstKtr;

			// Destinktion der Kostenstellen:
			if (typ == KstKtrTyp.Kostenstelle)
			{
				// The current number text is handed to the form along with true.
				frmKstKtr = new KostenstelleForm (true, tbNummer.Text);
			}
			else if (typ == KstKtrTyp.Kostenträger)
			{
				frmKstKtr = new KostenträgerForm (true, tbNummer.Text);
			}
			else
			{
				throw new InvalidOperationException("Unbekannter Pickertyp [FiBuModul.Kostenstelle.KstKtrTyp]");
			}

			try
			{
				// Assigning the chosen entry can throw for an inactive one. That exception leaves
				// the method after the finally block disposes the form.
				if (frmKstKtr.ShowDialog () == System.Windows.Forms.DialogResult.OK)
				{
					Kostenstelle = frmKstKtr.GewählteKstKtr;
					return true;
				}

				return false;
			}
			finally
			{
				frmKstKtr.Dispose ();
			}
		}

		protected override void PickerValidating()
		{
			try
			{
				// Empty text clears the selection. Otherwise the text is parsed as an integer and
				// looked up for the current Typ.
				if (tbNummer.Text == "")
				{
					Kostenstelle = null;
				}
				else
				{
					Kostenstelle = Kostenstelle.KostenstelleLaden (User, int.Parse (tbNummer.Text), Typ);
				}
			}
			catch (ApplicationException)
			{
				// The selection is cleared without touching the text, and the exception is
				// rethrown only while validating.
				kst = null;

				if (kstValidieren)
					throw;
			}
		}
		#endregion


		#region Eigenschaften


		public string KSTNummer
		{
			set
			{
				try
				{
					if (value != null && value != "")
					{
						Kostenstelle tmpKst = Kostenstelle.KostenstelleLaden (User, int.Parse (value), Typ);

						if (!tmpKst.Aktiv && kstValidieren)
						{
							throw new InvalidOperationException (Sprachtools.Translate ("{0} darf nicht verwendet werden", typ.Bezeichnung));
						}

						Kostenstelle = tmpKst;
					}
					else
					{
						Kostenstelle = null;
					}
					
					nummer = value;
				}

				catch (Exception ex)
				{
					// Any failure, whether parse, load or inactive entry, clears the selection,
					// writes the raw value back into the number box and raises the change event.
					// Example: "12a" with validation off leaves kst null and the box showing 12a.
					kst = null;
					tbNummer.Text = value;
					OnAuswahlGeändert ();
					
					if (kstValidieren)
						throw ex;
				}
			}

			get
			{
				// Returns whatever the box shows, which may be text that did not load.
				return tbNummer.Text;
			}
			
		}

		public bool KSTValidieren
		{
			set
			{
				kstValidieren = value;
			}

			get
			{
				return kstValidieren;
			}
		}

		public override int DatensatzID
		{
			get
			{
				// The base record ID maps onto KostenstelleID, so 0 means none and setting it goes
				// through the same load.
				return KostenstelleID;
			}
			set
			{
				KostenstelleID = value;
			}
		}
		#endregion

		#region Designer Code
		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose ();
			}

			base.Dispose (disposing);
		}

		#region Vom Komponentendesigner generierter Code
		/// <summary>
		/// Designer code that only sets the control name, inside the error component's init calls
		/// and suspended layout.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit ();
			this.SuspendLayout ();
			// 
			// KostenstellePicker
			// 
			this.Name = "KostenstellePicker";
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit ();
			this.ResumeLayout (false);
			this.PerformLayout ();

		}
		#endregion
		#endregion
	}
}
