/*
 * Windows Forms picker that holds one account and shows its number and description in two text
 * boxes. The selection can come from the Konto property, from an ID through KontoID or
 * DatensatzID, from the search dialog in Suchen, or from the number typed and checked in
 * PickerValidating. Every one of these paths ends in the Konto setter, which refreshes both text
 * boxes and raises OnAuswahlGeändert.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;

namespace FiBuModul.Sachkonto
{
	public class SachKontoPicker : WindowsControlLibrary.Base.BasePicker, WindowsControlLibrary.BaseControls.IEmptyableControl
	{
		/// <summary>
		/// Holds the whole selection; KontoID and DatensatzID are derived from it.
		/// </summary>
		private IKontoInterface konto = null;
		private bool isProtected = false;
		private bool textBoxVisible = false;
		private KontoFunktion kontoFunktion;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Delegates to KontoID, so -1 here also means no account.
		/// </summary>
		public override int DatensatzID
		{
			get
			{
				return this.KontoID;
			}

			set
			{
				this.KontoID = value;
			}
		}

		public SachKontoPicker() : base(true)
		{
			InitializeComponent();
		}

		[Browsable(false),
			DesignerSerializationVisibility(
				DesignerSerializationVisibility.Hidden)]
		public IKontoInterface Konto
		{
			get
			{
				return this.konto;
			}

			set
			{
				konto = value;

				if (value != null)
				{
					tbNummer.Text = konto.KontoNr.ToString();
					tbBezeichnung.Text = konto.Bezeichnung;
				}
				else
				{
					tbNummer.Text = "";
					tbBezeichnung.Text = "";
				}

				// Raised on every assignment, including null or the same account again.
				OnAuswahlGeändert();
			}
		}

		[Browsable(false),
			DesignerSerializationVisibility(
				DesignerSerializationVisibility.Hidden)]
		public int KontoID
		{
			get
			{
				if (this.Konto != null)
					return Konto.ID;
				else
					return -1;
			}

			set
			{
				// -1 is the sentinel for no account; any other value builds a SachKonto from that
				// ID, e.g. KontoID = 42 gives new SachKonto(42).
				if (value == -1)
				{
					this.Konto = null;
				}
				else
				{
					this.Konto = new SachKonto(value);
				}
			}
		}

		[Browsable(false),
			DesignerSerializationVisibility(
				DesignerSerializationVisibility.Hidden)]
		public KontoFunktion Funktion
		{
			get
			{
				return this.kontoFunktion;
			}

			set
			{
				this.kontoFunktion = value;
			}
		}

		public override bool Protected
		{
			get
			{
				return this.isProtected;
			}

			// Protecting disables the search button, protects the number box and takes the control
			// out of the tab order.
			set
			{
				this.isProtected = value;
				this.buSuchen.Enabled = !this.isProtected;
				this.tbNummer.Protected = this.isProtected;
				this.TabStop = !this.isProtected;
			}
		}

		protected override bool Suchen()
		{
			// The dialog is opened with the typed number text and the picker's account function.
			using (SachKontoFormular skf = new SachKontoFormular(this.User, true, this.tbNummer.Text))
			{
			skf.Kontofunktion = this.kontoFunktion;

			if (skf.ShowDialog() == DialogResult.OK)
			{
				if (skf.AusgewähltesSachKonto != null)
				{
					// The account is rebuilt through KontoFactory from the chosen ID rather than
					// taken from the dialog's object.
					this.Konto = KontoFactory.CreateKonto(this.User, 
                        skf.AusgewähltesSachKonto.ID, KontoArt.Sachkonto);
				}
				else
				{
					this.Konto = null;
				}

				// OK returns true even when no account was chosen; cancel returns false and leaves
				// Konto unchanged.
				return true;
			}
			else
			{
				return false;
			}
			}
		}

		private void tbCode_GotFocus(object sender, System.EventArgs e)
		{
			this.tbNummer.Focus();
		}

		public bool TextBoxVisible
		{
			get
			{
				// Reading the property also hides the description box when the flag is false.
				if (!this.textBoxVisible)
					this.tbBezeichnung.Visible = this.textBoxVisible;
				return this.textBoxVisible;
			}

			set
			{
				this.textBoxVisible = value;
				this.tbBezeichnung.Visible = this.textBoxVisible;
			}
		}

		/// <summary>
		/// An emptied mask (LeereMaskeLaden) has no account chosen.
		/// </summary>
		public void Empty()
		{
			this.Konto = null;
		}

		protected override void PickerValidating()
		{
			// Empty text clears the selection; any other text must parse as an Int32 account
			// number, which is looked up by number (not as the account's ID).
			if (tbNummer.Text != "")
			{
				this.Konto = SachKonto.SachKontoLaden(Int32.Parse(tbNummer.Text));
			}
			else
			{
				this.Konto = null;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base class is disposed whether or not disposing is true.
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// tbNummer
			// 
			this.tbNummer.Size = new System.Drawing.Size(69, 21);
			// 
			// buSuchen
			// 
			this.buSuchen.Location = new System.Drawing.Point(119, 0);
			this.buSuchen.Size = new System.Drawing.Size(19, 20);
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Location = new System.Drawing.Point(136, 0);
			this.tbBezeichnung.Size = new System.Drawing.Size(0, 21);
			// 
			// SachKontoPicker
			// 
			this.Name = "SachKontoPicker";
			this.Size = new System.Drawing.Size(86, 20);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
