/*
 * Lets the user pick a workplace record either by typing its number or by choosing it in a search
 * dialog, and shows the chosen record's number and description in two text boxes. When the control
 * is validated, ArbeitsplatzPicker_Validating calls PickerValidating, which passes the typed text
 * to the ArbeitsplatzNummer setter. That setter looks the record up with Arbeitsplatz.Load and
 * assigns the result to the Arbeitsplatz property. The Arbeitsplatz setter fills both boxes and
 * raises the base class's selection-changed notification. A failed lookup puts an error marker on
 * the control and cancels validation, so focus stays on the control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;

namespace PersonalModul.Arbeitsplatz
{
	/// <summary>
	/// Summary description for ArbeitsplatzPicker.
	/// </summary>
	public class ArbeitplatzPicker : WindowsControlLibrary.Base.BasePicker
	{
		#region Private Felder
		/// <summary>
		/// Currently selected record; null when nothing is chosen or after a failed lookup.
		/// </summary>
		private PersonalModul.Arbeitsplatz.Arbeitsplatz aktArbeitsplatz;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set only by the ArbeitsplatzNummer setter, and only after a successful lookup or clear.
		/// </summary>
		private string arbeitsplatznummer="";
		#endregion

		#region Konstruktor

		public ArbeitplatzPicker() : base(true)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion
		#region public methods
		/// <summary>
		/// True while the number text box has the keyboard focus.
		/// </summary>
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
		#endregion
		#region public properties

		/// <summary>
		/// The getter returns the raw text in the box, which after a failed lookup no longer
		/// matches any loaded record. The setter looks up a non-empty value by number and clears
		/// the selection for null or "".
		/// </summary>
		public string ArbeitsplatzNummer
		{
			get
			{
				return this.tbNummer.Text;
			}
			set
			{
				try
				{
					if((value!=null)&&(value!=""))
					{
						Arbeitsplatz a=Arbeitsplatz.Load(value);
						this.Arbeitsplatz=a;
					}
					else
					{
						this.Arbeitsplatz=null;
					}
					this.arbeitsplatznummer=value;
					
				}
				catch (Exception ex)
				{
					// On failure the selection is cleared but the typed text stays visible, and
					// the change notification still fires before the exception goes on to the
					// Validating handler.
					aktArbeitsplatz=null;

					tbNummer.Text=value;
					base.OnAuswahlGeändert();

					throw ex;
				}

			}
		}
		/// <summary>
		/// Only this setter fills both text boxes and raises the change notification; null empties
		/// both boxes.
		/// </summary>
		public PersonalModul.Arbeitsplatz.Arbeitsplatz Arbeitsplatz
		{
			get
			{
				return (aktArbeitsplatz);
			}
			set
			{
				aktArbeitsplatz=value;
				if(value!=null)
				{
					this.tbNummer.Text=aktArbeitsplatz.Nummer.ToString();
					this.tbBezeichnung.Text=aktArbeitsplatz.Bezeichnung;
				}
				else
				{
					this.tbNummer.Text="";
					this.tbBezeichnung.Text="";
				}
				base.OnAuswahlGeändert();
			}
		}

		public override int DatensatzID
		{
			get
			{
				return DatensatzToolkit.GetNullSafeID(this.Arbeitsplatz);
			}
			set
			{
				// A valid ID builds the record with the ID constructor, which loads its row;
				// anything else clears the selection.
				this.Arbeitsplatz=DatensatzToolkit.IsValidID(value)?new Arbeitsplatz(value):null;
			}
		}
		#endregion

		#region protected methods
		protected override void PickerValidating()
		{
			this.ArbeitsplatzNummer=tbNummer.Text;
		}

		protected override bool Suchen()
		{
			// The dialog opens with the typed number. Only OK replaces the selection, and the
			// method returns whether it did.
			using(ArbeitsplatzFormular frm=new ArbeitsplatzFormular(true,this.tbNummer.Text))
			{
				if(frm.ShowDialog(this)==DialogResult.OK)
				{
					this.Arbeitsplatz=frm.GewaehlterArbeitsplatz;
					return (true);
				}
			}
			return (false);
		}
		#endregion

		#region public Properties

		/// <summary>
		/// Text mirrors the number box, and setting it runs the same lookup as ArbeitsplatzNummer.
		/// </summary>
		public override string Text
		{
			get
			{
				return (this.tbNummer.Text);
			}
			set
			{
				this.ArbeitsplatzNummer=value;
			}
		}


		#endregion

		/// <summary>
		/// Maps the three caught exception types to one translated error and cancels validation.
		/// Only the ApplicationException case also drops the selection and blanks the description.
		/// Any other exception propagates, and success clears the error marker.
		/// </summary>
		private void ArbeitsplatzPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				this.PickerValidating();
				this.error.SetError(this,"");
			}	
			catch(ApplicationException)
			{
				aktArbeitsplatz=null;
				tbBezeichnung.Text="";
				this.error.SetError(this,Sprachtools.Translate ("Geben Sie eine gültige Arbeitsplatznummer ein."));
				e.Cancel=true;
			}
			catch(FormatException)
			{
				this.error.SetError(this,Sprachtools.Translate ("Geben Sie eine gültige Arbeitsplatznummer ein."));
				e.Cancel=true;
			}
			catch(ArgumentNullException)
			{
				this.error.SetError(this,Sprachtools.Translate ("Geben Sie eine gültige Arbeitsplatznummer ein."));
				e.Cancel=true;
			}

			
		}

		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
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
			// ArbeitplatzPicker
			// 
			this.Name = "ArbeitplatzPicker";
			this.Size = new System.Drawing.Size(240, 22);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.ArbeitsplatzPicker_Validating);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
