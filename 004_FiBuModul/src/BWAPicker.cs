/*
 * Lets the user pick a BWA position through the BWA structure form and shows the chosen position's
 * full label in the number box, with the label box hidden. A position can be assigned directly, by
 * ID or through the search dialog. Each of these paths ends by storing the position, updating the
 * text and raising the selection-changed event. PickerValidating is empty, so typed text is never
 * turned back into a position.
 */
using WindowsControlLibrary.Base;
using FiBuModul.AuswertungsAufbau.BWA;
using System;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary;
using DatabaseLibrary.Base;
using System.Data.OleDb;

namespace FiBuModul
{
	/// <summary>
	/// Zusammenfassung für BWAPicker.
	/// </summary>
	public class BWAPicker : BasePicker
	{
		/// <summary>
		/// Currently selected position, where null means none. It is written by the BWAPosition
		/// setter and cleared directly by the PositionID error path.
		/// </summary>
		private BWAposition bwaPosition;
		private bool isProtected;
		private System.ComponentModel.IContainer components;

		//####################################################
		// Startteil
		//####################################################
		public BWAPicker () : base (true)
		{
			InitializeComponent ();

			// The label box is hidden and the number box widened to 250 because the number box
			// shows the full label rather than a number.
			BezeichnungVisible = false;
			tbNummer.Size = new System.Drawing.Size (250, 21);
		}

		#region Eigenschaften

		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public BWAposition BWAPosition
		{
			get
			{
				return bwaPosition;
			}

			set
			{
				bwaPosition = value;
				// The change event fires after the text box is updated, so handlers see the
				// current text.
				if (value != null)
					tbNummer.Text = value.VollBezeichnung;
				else
					tbNummer.Text = "";

				OnAuswahlGeändert ();
			}
		}

		[System.ComponentModel.DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public int PositionID
		{
			get
			{
				// Returns -1 when nothing is selected.
				if (bwaPosition != null)
					return bwaPosition.ID;
				else
					return -1;
			}

			set
			{
				try
				{
					// An ID that fails IsValidID leaves pos null, which clears the selection
					// through the BWAPosition setter.
					BWAposition pos = null;
					if (value.IsValidID ())					
						pos = new BWAposition (User, value);
					BWAPosition = pos;  
				}
				catch (Exception)
				{
					// Any exception from loading or assigning clears the selection with the same
					// three effects as assigning null, without rethrowing.
					bwaPosition = null;
					tbNummer.Text = "";
					OnAuswahlGeändert ();
				}
			}
		}

		public override bool Protected 
		{
			set 
			{
				isProtected = value;
				this.TabStop = !isProtected;
				buSuchen.Enabled   = !isProtected;
				// The number box stays protected whatever the value, so its text only changes
				// through the properties or the search dialog.
				tbNummer.Protected = true;
			}		
			get 
			{
				return isProtected;
			}
		}

		#endregion

		#region Methoden

		protected override void PickerValidating()
		{
		}

		protected override bool Suchen()
		{
			// The using block disposes the form even when taking the selection fails.
			using (BWAaufbauFormular frmBWAaufbau = new BWAaufbauFormular (User, true))
			{
				if (frmBWAaufbau.ShowDialog () == System.Windows.Forms.DialogResult.OK)
				{
					try
					{
						BWAPosition = frmBWAaufbau.AusgewähltePosition;
					}
					catch (InvalidOperationException ex)
					{
						// The exception is reported and swallowed, and the method still returns
						// true because the dialog was confirmed.
						ZephirEvents.Notification (ex);
					}

					return true;
				}

				return false;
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
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit ();
			this.SuspendLayout ();
			// 
			// buSuchen
			// 
			this.buSuchen.TabStop = true;
			// 
			// BWAPicker
			// 
			this.Name = "BWAPicker";
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit ();
			this.ResumeLayout (false);
			this.PerformLayout ();

		}
		#endregion
		#endregion
	}
}
