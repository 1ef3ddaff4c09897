/*
 * Lets the user pick a balance-sheet position for one side through a search dialog and shows the
 * chosen position's full label in the number box. A position can be set as an object, by ID or by
 * search, and each of these paths ends by firing the selection-change event. If loading by ID
 * fails, the picker is cleared. Seite must be set before searching, because the dialog opens for
 * that side and positions from the other side are rejected.
 */
using System;
using FiBuModul.AuswertungsAufbau.Bilanz;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul
{
	/// <summary>
	/// BilanzPicker
	/// </summary>
	public class BilanzPicker : WindowsControlLibrary.Base.BasePicker
	{
		private System.ComponentModel.Container components = null;	
		/// <summary>
		/// Currently chosen position; null means no selection.
		/// </summary>
		private Bilanzposition bilanzPosition;
		private BilanzSeite seite;
		private bool isProtected = false;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)this.error).BeginInit();
			this.SuspendLayout();
			// 
			// tbNummer
			// 
			this.tbNummer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tbNummer.Size = new System.Drawing.Size(415, 21);
			// 
			// buSuchen
			// 
			this.buSuchen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.buSuchen.Location = new System.Drawing.Point(465, 0);
			this.buSuchen.Size = new System.Drawing.Size(19, 20);
			this.buSuchen.TabStop = true;
			this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
			// 
			// tbBezeichnung
			//
			this.tbBezeichnung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tbBezeichnung.Location = new System.Drawing.Point(482, 0);
			this.tbBezeichnung.Size = new System.Drawing.Size(48, 21);
			// 
			// BilanzPicker
			// 
			this.Name = "BilanzPicker";
			this.Size = new System.Drawing.Size(530, 20);
			((System.ComponentModel.ISupportInitialize)this.error).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// Konstruktor
		/// </summary>
		public BilanzPicker() : base(true)
		{
			InitializeComponent();
			// The description box is hidden, so only the number box shows the position.
			BezeichnungVisible = false;
		}

		/// <summary>
		/// Setzt die Bilanzposition per Objekt oder liefert sie
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Bilanzposition BilanzPosition
		{
			set 
			{
				this.bilanzPosition = value;
				// The change event fires after tbNummer is updated, so handlers see the new position
				// and its text.
				if (value != null)
				{
					tbNummer.Text = value.VollBezeichnung;
				}
				else 
				{
					tbNummer.Text = string.Empty;
				}
				OnAuswahlGeändert();
			}
			get
			{
				return bilanzPosition;
			}
		}	

		/// <summary>
		/// Die gerade aktuelle Seite
		/// </summary>
		public BilanzSeite Seite
		{
			get 
			{
				return seite;
			}
			set
			{
				seite = value;
			}
		}

		/// <summary>
		/// Stellt ein, ob die Komponente nur gelesen werden darf
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool Protected 
		{
			get 
			{
				return isProtected;
			}
			set
			{
				isProtected = value;
				// A protected picker is skipped by tab navigation and its search button is
				// disabled.
				this.TabStop = !isProtected;
				
				buSuchen.Enabled = !isProtected;
				tbNummer.Protected = true;
			}
		}

		/// <summary>
		/// Nummer der Bilanzposition
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int BilanzPositionID
		{
			get
			{
				// -1 stands for no position, for example after clearing or after a failed load.
				if (bilanzPosition != null) return bilanzPosition.ID;
				else return -1;
			}
			set
			{
				try
				{
					Bilanzposition pos = null;
					// An invalid ID yields null, so setting for example -1 clears the picker
					// through the normal setter.
					if (DatensatzToolkit.IsValidID(value)) 
					{
						pos = new Bilanzposition(User, value);
					}
					this.BilanzPosition = pos;
				}
				catch (Exception)
				{
					// A failed load skips the BilanzPosition setter, so the field, the text and
					// the event are reset here by hand.
					bilanzPosition = null;
					tbNummer.Text = string.Empty;
					OnAuswahlGeändert();
				}
			}
		}

		/// <summary>
		/// Prüft ihre Eingabe
		/// </summary>
		protected override void PickerValidating()
		{
			// nothing to do
		}


		/// <summary>
		/// Sucht Posten
		/// </summary>
		protected override bool Suchen()
		{
			// The dialog is limited to the current side.
			BilanzaufbauFormular form = new BilanzaufbauFormular(User, true, seite);
			if (form.ShowDialog() == DialogResult.OK) 
			{
				try
				{
					this.BilanzPosition = form.AusgewähltePosition;
					if(this.BilanzPosition != null)
					{
						// A position from the wrong side throws; the catch below clears the
						// selection and shows the message.
						if(this.seite != this.BilanzPosition.Seite)
						{
							string error = "Bitte wählen Sie eine Position der {0}-Seite aus!";
							throw new InvalidOperationException(Sprachtools.Translate(error, this.seite.ToString()));
						}
					}
				}
				catch (InvalidOperationException ex)
				{
					this.BilanzPosition = null;
					ZephirEvents.Notification(ex);
				}			
				form.Dispose();
				// True is returned for every OK, including when the chosen position was rejected
				// and cleared.
				return true;
			}
			else
			{
				form.Dispose();
				return false;
			}
		}
	}
}
