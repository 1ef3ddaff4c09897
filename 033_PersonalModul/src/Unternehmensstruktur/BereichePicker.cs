using WindowsControlLibrary.Base;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using System.Drawing.Design;
using System.ComponentModel;
using DatabaseLibrary.Base;

namespace Unternehmensstruktur
{
	/// <summary>
	/// Auswahlfeld für einen Bereich der Unternehmensstruktur.
	/// </summary>
	public class BereichePicker : BasePicker, IBereichsPicker
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public BereichePicker()
			: base(true)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Docking is set after InitializeComponent so it overrides the layout the designer set
			// in the base picker.
			tbNummer.Dock = System.Windows.Forms.DockStyle.Fill;
			buSuchen.Dock = System.Windows.Forms.DockStyle.Right;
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
			base.Dispose(disposing);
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
			// buSuchen
			// 
			this.buSuchen.Size = new System.Drawing.Size(19, 24);
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Size = new System.Drawing.Size(59, 21);
			// 
			// BereichePicker
			// 
			this.Name = "BereichePicker";
			this.Size = new System.Drawing.Size(176, 24);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region ISpeziellerDatensatz Member

		public override int DatensatzID
		{
			get { return this.Bereich.GetNullSafeID(); }
			// Invalid IDs clear the selection instead of loading a Bereich.
			set { this.Bereich = value.IsValidID()? new Bereich(value) : null; }
		}

		Bereich bereich;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Bereich Bereich
		{
			get { return bereich; }
			set
			{
				// Only a non-null value updates the path text; tbNummer is cleared on null but
				// never set on select.
				if (value != null)
				{
					bereich = value;
					tbBezeichnung.Text = Bereich.FullPath(value.BereichID);
				}
				else
				{
					tbNummer.Text = "";
					tbBezeichnung.Text = "";
				}

				bereich = value;
				// Fires on every assignment, even if the value is unchanged.
				OnAuswahlGeändert();
			}
		}

		#endregion

		#region IBereichsPicker Member

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int BereichsID
		{
			get { return this.Bereich.GetNullSafeID(); }
			set
			{
				if (value.IsValidID())
					this.Bereich = new Bereich(value);
				else
					this.Bereich = null;

				// The Bereich setter raises the event for each change.
			}
		}

		protected override bool Suchen()
		{
			using (UnternehmensstrukturFormular form = new UnternehmensstrukturFormular(true))
			{
				DialogResult result = form.ShowDialog();

				if (result == DialogResult.OK)
				{
					Bereich = form.aktBereich;
					return true;
				}
				else if (result == DialogResult.Abort)
				{
					Bereich = null;
					return true;
				}

				return false;
			}
		}
		#endregion


		protected override void PickerValidating()
		{
			// nichts zu tun
		}

        ///<summary>
        ///Diese Eigenschaft wird benutzt um zu klären, ob ein Eingabefelder ausgewählt werden/bearbeitet werden dürfen.
        ///</summary>
        public override bool Protected
        {
            get
            {
                return base.Protected;
            }
            set
            {
                base.Protected = value;
                // The number field stays protected whatever value is set, so only the search
                // dialog can change the selection.
                tbNummer.Protected = true;
            }
        }
	}
}
