using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;

namespace FiBuModul
{
	/// <summary>
	/// Summary description for UStPositionPicker.
	/// </summary>
	public class UStPositionPicker : BasePicker
	{
		private UStPosition aktPosition;
		private string kennzahl = "";
		private UStVoranmeldungArt typ;
		private bool positionValidieren = true;
		private System.ComponentModel.IContainer components = null;

		public UStPositionPicker() : base(false)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gibt die aktuelle Steuerschlüsselposition zurück.
		/// </summary>
		/// <value>The position.</value>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public UStPosition Position
		{
			get { return aktPosition; }
			set 
			{ 
				// Wert der aktuellen Position setzen
				aktPosition = value;
				// Anzeige aktualisieren
				if ( value != null )
				{
					tbCode.Text = value.Kennzahl.ToString();
					tbBezeichnung.Text = value.Detailliert;
				}
				else
				{
					tbCode.Text = "";
					tbBezeichnung.Text = "";
				}
				// The change event fires after the text boxes are updated, and on every
				// assignment, even when the position is the same.
				OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Gibt die aktuelle Steuerschlüsselpositions-ID zurück.
		/// </summary>
		/// <value>The position ID.</value>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public int UStPositionID
		{
			get 
			{ 
				if ( aktPosition != null ) return aktPosition.ID; 
				// -1 means no position is selected.
				return -1;
			}
			set 
			{ 
				// Position neu laden.
				UStPosition up = null;
						
				// -1 clears the selection. Any other value is loaded as a position with that ID.
				if ( value != -1 ) up = new UStPosition(User, value);
				this.Position = up;
			}
		}

		public UStVoranmeldungArt Typ
		{
			set { typ = value; }
			get { return typ; }
		}

		#region Überschriebene Methoden
		protected override void PickerValidating()
		{
			try
			{
				// An empty or invalid code clears the position without raising an error.
				if ( tbCode.Text == "" || ! DatensatzToolkit.IsValidID(tbCode.Value) )
				{
					this.Position = null;
					return;
				}
                // A typed code is always looked up as a position of type Erklärung.
                this.Position = UStPosition.UStPositionLaden(User, tbCode.Text, UStPosition.PositionsTyp.Erklärung);
			}
			catch ( ApplicationException )
			{
				// The field is cleared and the change event fires while the rejected code
				// stays visible. The error is passed on only when PositionValidieren is set.
				this.aktPosition = null;
				tbBezeichnung.Text = "";
				OnAuswahlGeändert();
				if ( positionValidieren ) throw;
			}
		}


		public string Kennzahl
		{
			get { return tbCode.Text; }
			set
			{
				try
				{
					if ( value != null
						&& value != "")
					{
						UStPosition up = UStPosition.UStPositionLaden(User, value, UStPosition.PositionsTyp.Erklärung);
						this.Position = up;
					}
					else
					{
						this.Position = null;
					}
					// The code is remembered only after a successful load.
					kennzahl = value;
				}
				catch ( Exception e )
				{
					this.aktPosition = null;
					// On failure the rejected code stays in the box with no position behind it.
					// Listeners are notified of that state.
					tbCode.Text = value;
					OnAuswahlGeändert();
					if (positionValidieren) throw e;
				}
			}
		}

		public bool PositionValidieren
		{
			get { return positionValidieren; }
			set { positionValidieren = value; }
		}

		/// <summary>
		/// Diese Methode öffnet das Auswahlfenster und gibt true zurück, wenn die Daten eingetragen werden
		/// sollen, false, wenn keine Eintragung vorgenommen werden soll.
		/// </summary>
		/// <returns>true wenn eine Position gewählt wurde.</returns>
		protected override bool Suchen()
		{
			UstAufbauFormular auSelect = new UstAufbauFormular(User, true, typ);
			if( auSelect.ShowDialog() == DialogResult.OK)
			{
				// für den Fall, dass die anzugebende Kennzahl noch nicht existiert
				try
				{
					// A position that cannot be taken over is reported as a notification, but the
					// dialog still counts as a choice.
					Position = auSelect.AusgewähltePosition;
				}
				catch (InvalidOperationException ioe)
				{
					ZephirEvents.Notification(ioe);
				}
				auSelect.Dispose();
				return true;
			}
			auSelect.Dispose();
			return false;
		}

		#endregion
		#region Vom Komponenten-Designer generierter Code

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode muss mit dem Code-Editor nicht geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// buSuchen
			// 
			this.buSuchen.Size = new System.Drawing.Size(19, 20);
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Size = new System.Drawing.Size(163, 21);
			// 
			// UStPositionPicker
			// 
			this.Name = "UStPositionPicker";
			this.Size = new System.Drawing.Size(280, 20);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
