/*
 * Provides a picker control that holds one selected user report. The search button opens the
 * report generator form for the assigned module, and the report chosen there is stored through the
 * Bericht setter. That setter updates the id, fills the read-only text box and raises the
 * selection-changed notification. Validation later rebuilds the report object from the stored id,
 * so the id and the held report stay tied together. Modul must be set before searching, or the
 * search does nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using CallaTia;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Fenvito.Berichtsgenerator;
using WindowsControlLibrary.Berichtsgenerator;

namespace AktionenModul
{
	/// <summary>
	/// Zusammenfassung für BerichtePicker.
	/// </summary>
	public class BerichtePicker : WindowsControlLibrary.Base.BasePicker
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Currently selected report, returned by Bericht and replaced during PickerValidating.
		/// </summary>
		private Fenvito.Berichtsgenerator.BenutzerReport	suchevoreinstellung	= null;
		private WindowsControlLibrary.Berichtsgenerator.Modul			modul;
		/// <summary>
		/// ID of the selected report, where 0 means none. PickerValidating reloads the report from
		/// this value.
		/// </summary>
		private int										id					= 0;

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
			// textBoxNummer
			// 
			this.tbNummer.BackColor = System.Drawing.Color.Beige;
			this.tbNummer.Protected = true;
			this.tbNummer.ReadOnly = true;
			this.tbNummer.Size = new System.Drawing.Size(300, 21);
			this.tbNummer.TabStop = false;
			// 
			// buSuchen
			// 
			this.buSuchen.Location = new System.Drawing.Point(350, 0);
			this.buSuchen.Size = new System.Drawing.Size(19, 21);
			this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
			// 
			// labelBezeichnung
			// 
			this.tbBezeichnung.Location = new System.Drawing.Point(368, 0);
			this.tbBezeichnung.Size = new System.Drawing.Size(0, 21);
			this.BezeichnungVisible = false;
			// 
			// BerichtePicker
			// 
			this.Name = "BerichtePicker";
			this.Size = new System.Drawing.Size(318, 21);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Der ausgewählte Bericht
		/// </summary>
		public Fenvito.Berichtsgenerator.BenutzerReport Bericht
		{
			set
			{
				// For a report, only its description is written into the number box, and the
				// description box is left as it is because InitializeComponent turns it off.
				if(value != null)
				{
					this.id = value.ID;
					this.tbNummer.Text = value.Bezeichnung;
				}
				else
				{
					this.id = 0;
					this.tbNummer.Text = Sprachtools.Translate("");
					this.tbBezeichnung.Text = Sprachtools.Translate("");
				}

				// OnAuswahlGeändert runs after the field is assigned, so anything that reads
				// Bericht during that notification gets the new report.
				this.suchevoreinstellung = value;
				OnAuswahlGeändert();
			}
			get 
			{
				return this.suchevoreinstellung;
			}
		}

		/// <summary>
		/// Das zugehörige Modul
		/// </summary>
		public WindowsControlLibrary.Berichtsgenerator.Modul Modul
		{
			set
			{
				this.modul = value;
			}
			get
			{
				return this.modul;
			}
		}

		/// <summary>
		/// Das zugrunde liegende TextfeldControl
		/// </summary>
		public WindowsControlLibrary.BaseControls.ZephirTextBox BerichtePickerTextfeld
		{
			get { return this.tbNummer; }
		}

		#endregion

		#region Konstruktor

		/// <summary>
		/// Konstruktor
		/// </summary>
		public BerichtePicker() : base(true)
		{
			//
			// Erforderlich für die Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// Fenster öffnen
		/// </summary>
		protected override bool Suchen()
		{
			// Without a module the form is not opened, and false reports that nothing was picked.
			if( this.Modul == null )
				return false;

			// The form is disposed once the dialog closes, and only an OK result takes over its
			// report through the Bericht setter.
			using( Fenvito.Berichtsgenerator.BerichtsgeneratorForm f = new Fenvito.Berichtsgenerator.BerichtsgeneratorForm(this.Modul, true, LizenzTyp.Full, "1E") )
			if( f.ShowDialog() == DialogResult.OK )
			{
				this.Bericht = f.BenutzerReport;
				return( true );
			}
			else
				return( false );
		}

		/// <summary>
		/// Überprüfen der Textbox
		/// </summary>
		protected override void PickerValidating()
		{
			try
			{
				// Rebuilds the report from the stored id. For example, id 0 clears the selection,
				// and an ApplicationException while loading also clears it instead of escaping
				// validation.
				if(id == 0)
					this.suchevoreinstellung = null;
				else
					this.suchevoreinstellung = new Fenvito.Berichtsgenerator.BenutzerReport(id);
			}
			catch(System.ApplicationException)
			{
				this.suchevoreinstellung = null;
			}
		}
	}
}
