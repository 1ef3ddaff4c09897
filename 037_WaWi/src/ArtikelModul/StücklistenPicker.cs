/*
 * Provides a picker control for selecting a bill of materials by its number. The Stückliste setter
 * keeps the held object and both text boxes in step and raises the change notification. Suchen
 * opens the bill-of-materials form with a search text, and PickerValidating loads the list
 * matching the typed number or clears it. An optional external description box, registered through
 * SetBezeichnungsBox, can supply the search text and opens the search on the configured picker
 * key.
 */
using WindowsControlLibrary.Misc;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using CallaTia;

namespace WaWi.Stückliste
{
	/// <summary>
	/// Zusammenfassung für StücklistenPicker.
	/// </summary>
	public class StücklistenPicker : WindowsControlLibrary.Base.BasePicker
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Control bezeichnungsControl;
		/// <summary>
		/// When true, an empty number fails validation if a user is logged in. Defaults to true.
		/// </summary>
		private bool stklstValidieren = true;

		private WaWi.Stückliste.Stückliste stückliste;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public StücklistenPicker() : base(true)
		{
			//
			// Erforderlich für die Windows Form-Designer-Unterstützung
			//
			InitializeComponent();

			// With no current user the number box keeps its default width, otherwise it is set to
			// 85.
			if(Benutzerverwaltung.User.Current == null)
			{
				return;
			}

			this.tbNummer.Width = 85;
		}

		#region Dispose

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

		#endregion

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// labelBezeichnung
			// 
			this.BezeichnungVisible = false;
			// 
			// StücklistenPicker
			// 
			this.Name = "StücklistenPicker";
			this.Size = new System.Drawing.Size(118, 21);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region Eigenschaften

		public WaWi.Stückliste.Stückliste Stückliste
		{
			set
			{
				this.stückliste = value;
				// Both boxes show the new list, or are emptied for null, before the change
				// notification runs.
				if(value != null)
				{
					this.tbNummer.Text = value.SL_Nummer;
					this.tbBezeichnung.Text = value.SL_Bezeichnung;
				}
				else
				{
					this.tbNummer.Text = "";
					this.tbBezeichnung.Text = "";
				}
				OnAuswahlGeändert();
			}
			get 
			{
				return this.stückliste;
			}
		}

		#endregion

		#region Public

		/// <summary>
		/// Wird die Stücklisten-Bezeichnung im Stückliste-Pick-Dialog benötigt, so muss hier die entsprechende TextBox hinterlegt werden.
		/// </summary>
		/// <param name="bezeichnungsControl">
		/// Die TextBox für die Bezeichnung. Null, wenn kein entsprechendes Control vorhanden ist.
		/// </param>
		public void SetBezeichnungsBox(System.Windows.Forms.Control bezeichnungsControl)
		{
			this.bezeichnungsControl = bezeichnungsControl;
			if(bezeichnungsControl != null)
			{
				// Each call attaches another handler. Earlier controls keep theirs, and the same
				// control registered twice runs the search twice per key press.
				bezeichnungsControl.KeyDown += new KeyEventHandler(bezeichnungsControl_KeyDown);
			}
		}

		#endregion

		#region Überschriebene Methoden

		protected override bool Suchen()
		{
			string Parameter;
			// The typed number is the search text when no description box is set, or when the
			// picker has focus and its number box is not empty. Otherwise the description box's
			// text is used, so a search started from the description box searches by description.
			if(bezeichnungsControl == null || (this.ContainsFocus && this.tbNummer.Text != ""))
			{
				Parameter = this.tbNummer.Text;
			}
			else
			{
				Parameter = bezeichnungsControl.Text;
			}
			// The form is disposed after closing, and only OK takes over its list through the
			// setter.
			using(StücklistenModul.StücklistenFormular Stl = new StücklistenModul.StücklistenFormular(this.User, true, Parameter))
			{
				if(Stl.ShowDialog() == DialogResult.OK)
				{
					this.Stückliste = Stl.Stückliste;
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		protected override void PickerValidating()
		{
			// An empty number clears the selection first, then throws a translated
			// ApplicationException when validation is required and a user is logged in.
			if(this.tbNummer.Text == "")
			{
				this.Stückliste = null;
				if(this.stklstValidieren && Benutzerverwaltung.User.Current != null)
				{
					throw new System.ApplicationException(Sprachtools.Translate("Es muss eine Stückliste ausgewählt werden."));
				}
			}
			else
			{
				// The result of StücklisteLaden is assigned as is. If it returns null, the setter
				// empties both boxes.
				this.Stückliste = WaWi.Stückliste.Stückliste.StücklisteLaden(this.User.Datenbankverbindung, this.tbNummer.Text);
			}
		}

		#endregion

		#region EventHandling

		private void bezeichnungsControl_KeyDown(object sender, KeyEventArgs e)
		{
			// Only the key mapped to the picker-open action starts a search, and Suchen's return
			// value is ignored here.
			if(e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.PickerÖffnen))
			{
				Suchen();
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gibt an, ob eine Prüfung durchgeführt wird, ob der Picker auch mit einer Stückliste gefüllt ist.
		/// </summary>
		public bool StklstValidieren 
		{
			[System.Diagnostics.DebuggerStepThrough]
			get 
			{
				return this.stklstValidieren;
			}
			set
			{
				this.stklstValidieren = value;
			}
		}

		#endregion
	}
}
