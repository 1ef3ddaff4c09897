/*
 * Lists the purchase article prices of one LieferantenModul.Lieferant. Setting Lieferant reloads
 * Rabatte from RabattCollection, and GetRabattDialog hands the base control the dialog for editing
 * a Rabatt.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ArtikelModul.Rabatte
{
	public class EinkaufLieferantenArtikelpreiseControl : RabatteControl
	{
		private System.ComponentModel.IContainer components;
		private LieferantenModul.Lieferant lieferant;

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
			this.lvStaffelpreise.Size = new System.Drawing.Size(856, 184);
			// 
			// EinkaufLieferantenArtikelpreiseControl
			// 
			this.Name = "EinkaufLieferantenArtikelpreiseControl";
			this.Size = new System.Drawing.Size(856, 184);
			this.ResumeLayout(false);

		}
		#endregion

		public EinkaufLieferantenArtikelpreiseControl()
		{
            InitializeComponent();
			// Removes the inherited chLieferant column, which needs InitializeComponent to have
			// run first.
			lvStaffelpreise.Columns.Remove(chLieferant);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LieferantenModul.Lieferant Lieferant
		{
			get{return lieferant;}
			set
			{
				// The field is stored before the null check; a null value clears the list. Unlike
				// the article control, this load runs without a wait cursor.
				lieferant = value;
				if(value!=null)
				{
					Rabatte = RabattCollection.EinkaufLieferantenArtikelpreise(lieferant);
				}
				else
				{
					Rabatte= null;
				}
			}
		}

        protected override RabattDialogBase GetRabattDialog(Rabatt rabatt)
        {
            // Passes the current AnzeigeFilter on to the dialog along with the Rabatt.
            return new EinkaufLieferantenArtikelpreiseDialog(rabatt, AnzeigeFilter);
        }
	}
}
