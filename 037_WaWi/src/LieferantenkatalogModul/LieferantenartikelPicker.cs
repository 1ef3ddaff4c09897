using WindowsControlLibrary.Base;
using System;
using System.Windows.Forms;
using LieferantenModul;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace LieferantenkatalogModul
{
	/// <summary>
	/// Eingabefeld f黵 Lieferantenartikel
	/// </summary>
	public class LieferantenartikelPicker : BasePicker
	{
		/// <summary>
		/// Designervariable
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// True, wenn Artikelnummern angeda seien d黵fen, die nicht im Lieferantenkatalog stehen.
		/// </summary>
		public bool AllowUngültigeArtikelnummer = false;

		/// <summary>
		/// Erzeugt einen neuen LieferantenartikelPicker
		/// </summary>
		public LieferantenartikelPicker() : base(true)
		{
			this.InitializeComponent();

			// Narrows the number field inherited from BasePicker.
			this.tbNummer.Width = 87;
		}

		private Lieferantenkatalog lieferantenartikel;
		private Lieferant lieferant;

		/// <summary>
		/// Gew鋒lter Lieferantenartikel
		/// </summary>
		public Lieferantenkatalog Lieferantenartikel
		{
			get
			{
				return this.lieferantenartikel;
			}
			// A non-null entry also replaces Lieferant with the entry's supplier. Null clears the
			// texts but keeps the supplier. The change notification fires on every assignment,
			// even an unchanged one.
			set
			{
				this.lieferantenartikel = value;

				if(value != null)
				{
					this.Lieferant = value.Lieferant;
					this.tbNummer.Text = value.Bestellnummer;
					this.tbBezeichnung.Text= value.Bezeichnung1;
				}
				else
				{
					this.tbNummer.Text = "";
					this.tbBezeichnung.Text= "";
				}
				base.OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Gew鋒lter Lieferant
		/// </summary>
		public Lieferant Lieferant
		{
			get
			{
				return this.lieferant;
			}
			set
			{
				this.lieferant = value;
			}
		}

		/// <summary>
		/// Gibt den Integer-Wert zur黖k, falls ein Artikel mit Doppelklick gew鋒lt wird
		/// bzw. im Katalog markiert worden ist.
		/// </summary>
		public override int DatensatzID
		{
			get
			{
				return DatensatzToolkit.GetNullSafeID(this.lieferantenartikel);
			}
			// Ignores assigned values; the ID always follows the selected entry.
			set
			{
			}
		}

		/// <summary>
		/// Suche im Katalog nach einem Lieferantenartikel. Rückgabe true falls
		/// etwas gewählt worden ist.
		/// </summary>
		/// <returns></returns>
		protected override bool Suchen()
		{
			bool result = false;
			// 0 is passed to the catalogue form when nothing is selected.
			int lieferantenartikelID = this.Lieferantenartikel == null ? 0 : this.Lieferantenartikel.ID;

			using (LieferantenkatalogFormular frm = new LieferantenkatalogFormular(this.User, this.lieferant, this.tbNummer.Text, lieferantenartikelID))
			{
				// Only OK replaces the selection; any other result keeps it and returns false.
				if(frm.ShowDialog() == DialogResult.OK)
				{
					this.Lieferantenartikel = frm.Lieferantenartikel;
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Das Picker-Entry ist nach Verlassen der Texteingabe nicht leer sowie das ID-Feld nicht 
		/// initialisiert. Es kann jedoch ein neuer Wert noch nicht leerem Feld eingegeben werden. 
		/// Deren Eingabe wird in dieser Methode 黚erpr黤t.
		/// </summary>
		protected override void PickerValidating()
		{
			// Empty text clears the selection and raises the change notification.
			if (this.tbNummer.Text == "")
			{
				this.Lieferantenartikel = null;
				return;
			}

			// When the text still matches the selected order number, the entry is not reloaded.
			if (this.Lieferantenartikel != null && this.Lieferantenartikel.Bestellnummer == this.tbNummer.Text)
				return;

			try 
			{
				this.Lieferantenartikel = Lieferantenkatalog.Laden(this.lieferant, this.tbNummer.Text);
			}
			catch(Exception exc)
			{
				// When invalid numbers are allowed, a failed lookup clears the selection
				// and leaves the typed text in place.
				if (!this.AllowUngültigeArtikelnummer)
					throw exc;
				this.lieferantenartikel = null;
				base.OnAuswahlGeändert();
			}
		}

		public string ArtikelNummer
		{
			get
			{
				return this.tbNummer.Text;
			}
			// Changes only the text, not the selected entry; the entry is resolved when
			// PickerValidating runs.
			set
			{
				this.tbNummer.Text = value;
			}
		}

		public bool getFocus
		{
			get
			{
				return this.tbNummer.Focused;
			}
		}

		public void setFocus()
		{
			this.tbNummer.Focus();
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
			// LieferantenartikelPicker
			// 
			this.Name = "LieferantenartikelPicker";
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
