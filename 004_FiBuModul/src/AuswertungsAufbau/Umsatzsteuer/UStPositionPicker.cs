using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using DatabaseLibrary.Base;
using FiBuModul.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;


namespace FiBuModul.AuswertungsAufbau.Umsatzsteuer
{
	/// <summary>
	/// Auswahlfeld für eine Umsatzsteuer-Position.
	/// </summary>
	public class UStPositionPicker : WindowsControlLibrary.Base.BasePicker
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public UStPositionPicker()
			: base(false)
		{
			//
			// Required for Windows Form Designer support
			//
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
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Designer generierter Code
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

		private UStPosition aktPosition;	

		/// <summary>
		/// Die aktuell ausgewählte Position.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UStPosition Position
		{
			get{ return aktPosition; }
			// The change event fires after the text boxes are updated, so handlers see the new
			// Position together with the new text.
			set
			{
				aktPosition = value;
				if(value != null)
				{
				tbCode.Text = value.Kennzahl.ToString();
				tbBezeichnung.Text = value.Detailliert;
				}
				else
				{
					tbCode.Text = "";
					tbBezeichnung.Text = "";
				}
				this.OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// ID der aktuell ausgewählten Position.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int UStPositionID
		{
			get
			{
				if(aktPosition != null)
					return aktPosition.ID;
				else
					return -1;
			}
			set
			{
				UStPosition temp = null;
				// -1 means "no position", matching what the getter returns when nothing is
				// selected.
				if(value!=-1)
				{
					temp = new UStPosition(User, value);					
				}
				this.Position = temp;
				
			}
		}

		private FiBuModul.Base.UStVoranmeldungArt typ;//Wird gebraucht für die Suchmaske

		/// <summary>
		/// UStVoranmeldungArt. Monatliche, Vierteljährliche, Jährliche
		/// </summary>
		public FiBuModul.Base.UStVoranmeldungArt Typ
		{
			set{ typ = value; }
			get{ return typ; }
		}

		/// <summary>
		/// Wird beim Verlassen des Feldes aufgerufen wenn der Text im Textfeld sich geändert hat.
		/// Sucht die Position in der Datenbank raus.
		/// </summary>
		protected override void PickerValidating()
		{
			try
			{
				// An empty or invalid code clears the selection instead of querying the database.
				if(tbCode.Text == "" || !DatensatzToolkit.IsValidID(tbCode.Value))
				{
					this.Position = null; //Positon löschen
				}
				else
				{
					this.Position = UStPosition.UStPositionLaden(User, tbCode.Text, 
						UStPosition.PositionsTyp.Erklärung);									
				}
			}
			catch(ApplicationException)
			{
				// The field is cleared and the change event fires while the typed code stays
				// visible; the error is only passed on when validation is on.
				aktPosition = null;
				tbBezeichnung.Text = "";
				OnAuswahlGeändert();
				if(positionValidieren)
					throw;
			}
		}
		
		private string kennzahl = "";

		/// <summary>
		/// Kennzahl der ausgewählten Position
		/// </summary>
		public string Kennzahl
		{
			set
			{
				try 
				{	
					if(value != null && value != "")
					{
						// A non-empty code that cannot be loaded lands in the catch, which keeps
						// the typed code in the text box.
						UStPosition zeigePosition = UStPosition.UStPositionLaden(User, value, UStPosition.PositionsTyp.Erklärung);
						this.Position = zeigePosition;
					}
					else
						Position = null;
				
					// Only reached on success, so after a failure the field keeps its previous
					// value; the getter reads the text box, not this field.
					kennzahl = value;					
				}
				catch(Exception exc)
				{
					aktPosition = null;
					tbCode.Text = value;
					OnAuswahlGeändert();
					if(positionValidieren)
						throw exc;
				}
			}
			get{ return tbCode.Text; }
		}

		private bool positionValidieren = true;

		/// <summary>
		/// Legt fest ob die ausgewählte Position beim Verlassen 
		/// des Pickers validiert werden soll.
		/// </summary>
		public bool PositionValidieren
		{
			set{ positionValidieren = value; }
			get{ return positionValidieren; }
		}
		
		/// <summary>
		/// Führt eine benutzerdefinierte suche nach etwas aus.
		/// </summary>
		protected override bool Suchen()
		{

			// The search dialog is filtered by the filing frequency in typ, so Typ should be set
			// before the search button is used.
			UstAufbauFormular mask = new UstAufbauFormular(User, true, typ); //Maske zum AUswählen
			
			if(mask.ShowDialog()== DialogResult.OK)
			{
				try
				{
					this.Position = mask.AusgewähltePosition;
				}
				catch(System.InvalidOperationException exc)
				{
					ZephirEvents.Notification(exc);	
				}

				
				// True is returned after OK even when taking over the position failed and only a
				// notification was shown.
				mask.Dispose();
				return true;
			}

			mask.Dispose();
			return false;

		}


	}
}
