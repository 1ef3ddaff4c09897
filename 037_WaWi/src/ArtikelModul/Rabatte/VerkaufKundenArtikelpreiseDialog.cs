/*
 * Dialog for customer-specific sale prices and discounts, built on RabattDialog. The constructor
 * opens it in compact mode, makes the article picker the main control, and chooses the starting
 * focus from the given discount. Confirming with OK is refused until an article or a category has
 * been chosen.
 */
using System.ComponentModel;
using WindowsControlLibrary.Misc;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;


namespace ArtikelModul.Rabatte
{
	public class VerkaufKundenArtikelpreiseDialog : RabattDialog
	{
		private IContainer components;

		public VerkaufKundenArtikelpreiseDialog(Rabatt rabatt, AnzeigeFilter anzeigeFilter)
			: base(rabatt, anzeigeFilter)
		{
			InitializeComponent();

			this.Erweitert = false;
			this.SetHauptControl(this.ucArtikel);
			// An article or a non-root group counts as preset, so focus skips to the quantity; a
			// root group counts as unset.
			if (rabatt.Artikel != null || (rabatt.Artikelgruppe != null && !rabatt.Artikelgruppe.IsRoot))
				this.ActiveControl = this.tbMenge;
			else
				this.ActiveControl = this.ucArtikel;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK &&	this.ucArtikel.Artikel == null && !this.ucArtikelKat.KategorieIstAusgewählt)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Sie müssen einen Artikel oder eine Warengruppe eingeben."));
				// Cancelling keeps the dialog open for correction and skips the base closing
				// logic.
				e.Cancel = true;
				return;
			}
			base.OnClosing(e);
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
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
			// VerkaufKundenArtikelpreiseDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(466, 413);
			this.MinimumSize = new System.Drawing.Size(472, 200);
			this.Name = "VerkaufKundenArtikelpreiseDialog";
			this.Text = "Kundenpreise & Rabatte";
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
	}
}
