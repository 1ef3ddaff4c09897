/*
 * A purchasing price control tied to one project: setting ProjektID or Projekt loads that
 * project's purchase article prices into the inherited Rabatte list, and editing an entry opens an
 * EinkaufProjektArtikelpreiseDialog. ProjektID turns an ID into a new Projekt, and the Projekt
 * setter then reloads Rabatte, so both properties share the one projekt field.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using ProjektModul;
using WindowsControlLibrary;


namespace ArtikelModul.Rabatte
{
	public class EinkaufProjektArtikelpreiseControl : RabatteControl , WindowsControlLibrary.Interfaces.IProjektRabatteControl
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Projekt projekt = null;

		public EinkaufProjektArtikelpreiseControl()
		{
			InitializeComponent();
			// The project column is dropped because every listed row comes from the single project
			// set on this control.
			lvStaffelpreise.Columns.Remove(chProjekt);
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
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


		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// lvStaffelpreise
			// 
			this.lvStaffelpreise.Size = new System.Drawing.Size(560, 184);
			// 
			// EinkaufProjektArtikelpreiseControl
			// 
			this.Name = "EinkaufProjektArtikelpreiseControl";
			this.Size = new System.Drawing.Size(560, 184);
			this.ResumeLayout(false);

		}
		#endregion

		protected override RabattDialogBase GetRabattDialog(Rabatt rabatt)
		{
			// The dialog gets the control's current AnzeigeFilter.
			return new EinkaufProjektArtikelpreiseDialog(rabatt , AnzeigeFilter );
		}

		#region IProjektRabatteControl Member


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ProjektID
		{
			get
			{
                return DatensatzToolkit.GetNullSafeID(Projekt);
			}
			set
            {
                // An invalid ID clears the project, which also clears Rabatte.
                if (DatensatzToolkit.IsValidID(value))
					this.Projekt = new Projekt( value);
				else
					this.Projekt = null;
			}
		}
		
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public Projekt Projekt
		{
			get { return this.projekt; }
			set 
			{ 
				projekt = value;
				// A null project sets Rabatte to null instead of keeping the previous project's
				// prices.
				if( value != null )
					this.Rabatte = RabattCollection.EinkaufProjektArtikelpreise ( projekt );
				else
					this.Rabatte = null;
			}
		}

		#endregion
	}
}
