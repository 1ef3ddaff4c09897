/*
 * Shows an article's history in a form built on HistorieFormular, which gets the current user, an
 * optional article, null and true from both constructors. The designer code only resizes the
 * inherited tab control, its tabs and the purchase and sales views. The article constructor starts
 * a search at once, but only when a user is logged in.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WaWi.Artikel.Auswertung.Historie
{
	/// <summary>
	/// Zusammenfassende Beschreibung für ArtikelHistorieFormular.
	/// </summary>
	public class ArtikelHistorieFormular : WaWi.Artikel.Auswertung.Historie.HistorieFormular
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
	
	    /// <summary>
	    /// Passes no article to the base form and starts no search.
	    /// </summary>
	    public ArtikelHistorieFormular() : base(WindowsControlLibrary.Benutzerverwaltung.User.Current, null, null, true) 
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			WindowsControlLibrary.Benutzerverwaltung.User user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
		}

		public ArtikelHistorieFormular(WaWi.Artikel.Artikelstamm.Artikel Artikel) : base (WindowsControlLibrary.Benutzerverwaltung.User.Current, Artikel, null, true)
		{
			InitializeComponent();
			// The base form has already been built with the current user, so this check only
			// decides whether Suchen runs.
			if(WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			Suchen();
		}
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only disposes the designer container on an explicit Dispose call, not when run from
			// a finalizer.
			if( disposing )
			{
				if (components != null) 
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
            this.tcFormular.SuspendLayout();
            this.tabEinkauf.SuspendLayout();
            this.tabVerkauf.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcFormular
            // 
            this.tcFormular.Location = new System.Drawing.Point(0, 39);
            this.tcFormular.Size = new System.Drawing.Size(1008, 592);
            // 
            // tabEinkauf
            // 
            this.tabEinkauf.Size = new System.Drawing.Size(1000, 564);
            // 
            // ucEinkauf
            // 
            this.ucEinkauf.Size = new System.Drawing.Size(1000, 564);
            // 
            // tabVerkauf
            // 
            this.tabVerkauf.Size = new System.Drawing.Size(1000, 564);
            // 
            // ucVerkauf
            // 
            this.ucVerkauf.Size = new System.Drawing.Size(1000, 564);
            // 
            // tabProduktion
            // 
            this.tabProduktion.Size = new System.Drawing.Size(1000, 564);
            // 
            // ArtikelHistorieFormular
            // 
            this.ClientSize = new System.Drawing.Size(1008, 653);
            this.MinimumSize = new System.Drawing.Size(1024, 675);
            this.Name = "ArtikelHistorieFormular";
            this.tcFormular.ResumeLayout(false);
            this.tabEinkauf.ResumeLayout(false);
            this.tabVerkauf.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion		
	}
}
