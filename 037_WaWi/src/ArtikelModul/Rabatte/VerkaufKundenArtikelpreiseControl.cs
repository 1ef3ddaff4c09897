/*
 * Windows Forms control, built on RabatteControl, that lists the customer-specific sales article
 * prices of one customer. Assigning Kunde loads that customer's entries through
 * RabattCollection.VerkaufKundenArtikelpreise, and editing an entry opens a
 * VerkaufKundenArtikelpreiseDialog that is given the current AnzeigeFilter.
 */
namespace ArtikelModul.Rabatte
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using KundenModul;

	public class VerkaufKundenArtikelpreiseControl : RabatteControl {
		private Kunden kunde;
		private System.ComponentModel.IContainer components;

		public VerkaufKundenArtikelpreiseControl() {
			InitializeComponent();
			// After InitializeComponent, the inherited price list drops its customer and
			// delivery-time columns for this view.
			lvStaffelpreise.Columns.Remove(chKunde);
			lvStaffelpreise.Columns.Remove(chLieferzeit);
		}

		protected override RabattDialogBase GetRabattDialog(Rabatt rabatt) {
			return new VerkaufKundenArtikelpreiseDialog(rabatt, this.AnzeigeFilter);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Kunden Kunde {
			get { return kunde; }
			set {
				kunde = value;
				// Assigning null sets Rabatte to null rather than loading anything, which empties
				// the list.
				if (value != null)
					this.Rabatte = RabattCollection.VerkaufKundenArtikelpreise(kunde);
				else
					this.Rabatte = null;
			}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if (disposing ) 
				if (components != null) 
					components.Dispose();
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
			// VerkaufKundenArtikelpreiseControl
			// 
			this.Name = "VerkaufKundenArtikelpreiseControl";
			this.Size = new System.Drawing.Size(560, 184);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
