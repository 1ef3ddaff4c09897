/*
 * A picker control that holds one GuVPosition and shows its line number and description in the
 * text boxes. A position can be set directly, by id, from the typed number during validation, or
 * from GuVSuchDialog via the search. Every path goes through the GuVPosition setter, which keeps
 * the text boxes in sync and raises OnAuswahlGeändert.
 */
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;

namespace FiBuModul
{
	public class GuVPicker : WindowsControlLibrary.Base.BasePicker
	{
		#region Variablendeklarationen
		private System.ComponentModel.IContainer components;
		private GuVPosition		guvPosition;
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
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
			// GuVPicker
			// 
			this.Name = "GuVPicker";
			this.Size = new System.Drawing.Size(280, 20);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Konstruktor
		public GuVPicker() : base( true )
		{
			InitializeComponent();
			BezeichnungVisible = true;
		}
		#endregion

		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GuVPosition GuVPosition
		{
			get { return guvPosition; }
			set 
			{
				guvPosition = value;
				// Listeners are notified after the text boxes change, so they see the new number
				// and description.
				if ( value != null )
				{
					tbNummer.Text			= value.GuVZeile;
					tbBezeichnung.Text		= value.Bezeichnung;
				}
				else
				{
					// A null value clears both boxes, but listeners are still notified.
					tbNummer.Text			= "";
					tbBezeichnung.Text		= "";
				}
				OnAuswahlGeändert();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int GuVPositionID
		{
			get 
			{ 
				if ( guvPosition != null ) return guvPosition.ID;
				// -1 stands for "no position selected".
				return -1;
			}
			set 
			{ 
				// Ids that DatensatzToolkit rejects clear the selection instead of loading a
				// record.
				if ( DatensatzToolkit.IsValidID( value ) )
				{
					GuVPosition = new GuVPosition( User, value );
				}
				else
				{
					GuVPosition = null;
				}
			}
		}
		#endregion

		#region Suche
		protected override void PickerValidating()
		{
			if ( tbNummer.Text == "" )
			{
				// An empty number clears the selection. Any other text is looked up as a GuV line
				// for the picker's User.
				GuVPosition = null;
			}
			else
			{
				GuVPosition = FiBuModul.GuVPosition.GuVPositionLaden( User, tbNummer.Text );
			}
		}

		// wird im BasePicker i.A.in buSuchen_Click aufgerufen.
		protected override bool Suchen()
		{
			// The using block disposes the dialog once the chosen position has been read.
			using ( GuVSuchDialog dialog = new GuVSuchDialog( User ) )
			{
			if ( dialog.ShowDialog() == DialogResult.OK )
			{
				try
				{
					GuVPosition = dialog.AusgewähltePosition;
				}
				catch (InvalidOperationException ioe)
				{
					// The InvalidOperationException is reported rather than rethrown. Suchen still
					// returns true because the user confirmed the dialog.
					ZephirEvents.Notification( ioe );
				}
				return true;
			}
			// On cancel the current selection is left unchanged.
			return false;
			}
		}
		#endregion
	}
}
