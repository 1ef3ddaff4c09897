/*
 * A purchase price dialog for project articles built on RabattDialog. The base constructor
 * receives the discount and display filter first, and then the designer code resizes inherited
 * controls. The constructor hides the extended options and makes the supplier picker the main
 * control. OnClosing blocks closing with OK while no supplier is chosen.
 */
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using BasisModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	/// <summary>
	/// Bearbeitung eines Staffelpreises f黵 AP-Projektartikel, der dann zur Bestellung verwendet wird.
	/// </summary>
	public class EinkaufProjektArtikelpreiseDialog : RabattDialog
	{
		private System.ComponentModel.IContainer components;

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
		/// Erforderliche Methode f黵 die Designerunterst黷zung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge狑dert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbRabatt.SuspendLayout();
			this.gbDaten.SuspendLayout();
			this.gbArtikel.SuspendLayout();
			this.gbKunden.SuspendLayout();
			this.gbLieferant.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbRabatt
			// 
			this.gbRabatt.Size = new System.Drawing.Size(466, 130);
			// 
			// gbDaten
			// 
			this.gbDaten.Size = new System.Drawing.Size(466, 243);
			// 
			// cobBezeichnung
			// 
			this.cobBezeichnung.Size = new System.Drawing.Size(320, 23);
			// 
			// buErweitert
			// 
			this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
			// 
			// cobRabattTyp
			// 
			this.cobRabattTyp.Size = new System.Drawing.Size(112, 23);
			// 
			// cobArtikelOderArtikelgruppe
			// 
			this.cobArtikelOderArtikelgruppe.Size = new System.Drawing.Size(112, 23);
			// 
			// cobKundeOderKundegruppe
			// 
			this.cobKundeOderKundegruppe.Size = new System.Drawing.Size(112, 23);
			// 
			// cobWährung
			// 
			this.cobWährung.Size = new System.Drawing.Size(72, 23);
			// 
			// EinkaufProjektArtikelpreiseDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(466, 413);
			this.MinimumSize = new System.Drawing.Size(472, 200);
			this.Name = "EinkaufProjektArtikelpreiseDialog";
			this.Text = "Staffelpreise und Rabatte";
			this.gbRabatt.ResumeLayout(false);
			this.gbRabatt.PerformLayout();
			this.gbDaten.ResumeLayout(false);
			this.gbDaten.PerformLayout();
			this.gbArtikel.ResumeLayout(false);
			this.gbKunden.ResumeLayout(false);
			this.gbLieferant.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public EinkaufProjektArtikelpreiseDialog(Rabatt rabatt, AnzeigeFilter anzeigeFilter)
			: base(rabatt, anzeigeFilter)
		{
			this.InitializeComponent();

			this.Erweitert = false;

			this.SetHauptControl(this.ucLieferant);

			// Focus starts in the quantity box if the discount already names an article or a
			// non-root article group. Otherwise it starts in the supplier picker.
			if (rabatt.Artikel != null || (rabatt.Artikelgruppe != null && !rabatt.Artikelgruppe.IsRoot))
				this.ActiveControl = this.tbMenge;
			else
				this.ActiveControl = this.ucLieferant;
		
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				if (this.ucLieferant.Lieferant == null)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Sie müssen einen Lieferanten eingeben."));
					// Cancelling keeps the dialog open and returns before base.OnClosing, so the
					// base closing logic runs only once a supplier is set.
					e.Cancel = true;
					return;
				}
			}

			base.OnClosing(e);
		}
	}
}
