using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Steuerschlüssel;

namespace FiBuModul
{
	/// <summary>
	/// Summary description for SteuerschlüsselPicker.
	/// </summary>
	public class SteuerschlüsselPicker : BasePicker
	{
		public Steuerschlüssel.Steuerschlüssel aktSteuerschlüssel;
		/// <summary>
		/// NullSchlüssel is the default key type until Schlüsselart is set.
		/// </summary>
		private SchlüsselArt schlüsselart = SchlüsselArt.NullSchlüssel;
		private bool nullschlüsselZulässig =false;
		private bool isProtected = false;

		private System.ComponentModel.IContainer components = null;

		public SteuerschlüsselPicker() : base(false)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			// SteuerschlüsselPicker
			// 
			this.Name = "SteuerschlüsselPicker";
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Gibt bzw. Setzt den Steuerschlüssel mit der angegebenen ID.
		/// </summary>
		public override int DatensatzID
		{
			get 
			{ 
				return StSchlID;
			}
			set 
			{ 
				// 0 is mapped to -1, so setting DatensatzID to 0 clears the key instead of loading
				// the key with ID 0.
				StSchlID = value == 0 ? -1:value;
			}
		}

		/// <summary>
		/// Gibt den aktuellen Steuerschlüssel zurück.
		/// </summary>
		/// <value>The tax key.</value>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public Steuerschlüssel.Steuerschlüssel Steuerschlüssel
		{
			get { return aktSteuerschlüssel; }
			set 
			{ 
				// Wert des aktuellen Steuerschlüssels setzen
				bool changed = !(
					(aktSteuerschlüssel == null && value == null)
						||(aktSteuerschlüssel!=null && value!=null && aktSteuerschlüssel.ID == value.ID)
					);

				// A key with ID 0 is accepted only when NullZulässig is set; a refused key is not kept.
				if (!NullZulässig && value != null && value.ID == 0) 
					throw new ArgumentException(Sprachtools.Translate("Der Nullschlüssel ist nicht zulässig."));
				aktSteuerschlüssel = value;
				// Anzeige aktualisieren
				if ( value != null )
				{
					tbCode.Value = value.StSchlNr;
					tbBezeichnung.Text = value.Bezeichnung;
				}
				else
				{
					tbCode.Text = "";
					tbBezeichnung.Text = "";
				}
				if (changed)
					OnAuswahlGeändert();
			}
		}

		/// <summary>
		/// Gibt die aktuelle Steuerschlüssel-ID zurück.
		/// </summary>
		/// <value>The tax key ID. -1 = nicht definiert.</value>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
		public int StSchlID
		{
			get 
			{ 
				if ( aktSteuerschlüssel != null ) return aktSteuerschlüssel.ID; 
				return -1;
			}
			set 
			{ 
				// -1 clears the key. Any other value is loaded with the current user.
				this.Steuerschlüssel = value == -1 ? null : new Steuerschlüssel.Steuerschlüssel(this.User,value);
			}
		}

		/// <summary>
		/// Gibt bzw. setzt, ob der Suchknopf zugänglich ist.
		/// </summary>
		public override bool Protected
		{
			get { return isProtected; }
			set 
			{
				isProtected = value;
				// Protecting the control disables search and code entry and removes it from the
				// tab order.
				buSuchen.Enabled = !isProtected;
				tbCode.Protected = isProtected;
				base.TabStop = !isProtected;
			}
		}

		/// <summary>
		/// Diese Methode öffnet das Auswahlfenster und gibt true zurück, wenn die Daten eingetragen werden
		/// sollen, false, wenn keine Eintragung vorgenommen werden soll.
		/// </summary>
		/// <returns>true wenn ein Steuerschlüssel gewählt wurde.</returns>
		protected override bool Suchen()
		{
			// The typed code is passed to the dialog, whose choice is limited to the picker's key
			// type.
			SteuerschlüsselDialog auSelect = new SteuerschlüsselDialog(this.User,true,tbCode.Text);
			auSelect.Schlüsselart = this.Schlüsselart;
			if( auSelect.ShowDialog() == DialogResult.OK)
			{
				this.Steuerschlüssel = auSelect.Steuerschlüssel;
				return true;
			}
			return false;
		}

		protected override void PickerValidating()
		{
			// When the code still matches the current key, it is not reloaded and no event fires.
			if (tbCode.Text != "") 
				if (this.aktSteuerschlüssel != null && this.aktSteuerschlüssel.StSchlNr == this.tbCode.Value)
					return;
				else
				{
					this.Steuerschlüssel = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(this.User,this.tbCode.Value);
					// A key of type NullSchlüssel is accepted for any Schlüsselart. Any other key
					// must match the picker's key type.
					if (this.Steuerschlüssel.Schlüsselart != this.Schlüsselart && this.Steuerschlüssel.Schlüsselart != SchlüsselArt.NullSchlüssel) 
						throw new ApplicationException(Sprachtools.Translate("Ungültige Schlüsselart! Prüfen Sie Mehrwertsteuer- oder Vorsteuer-Zugehörigkeit!"));
				}
			else 
				if (this.aktSteuerschlüssel != null)
					this.Steuerschlüssel = null; 
		}

		public SchlüsselArt Schlüsselart
		{
			get{return schlüsselart;}
			set{schlüsselart = value;}
		}

		public bool NullZulässig
		{
			get { return nullschlüsselZulässig; }
			set { nullschlüsselZulässig = value; }
		}
	}
}
