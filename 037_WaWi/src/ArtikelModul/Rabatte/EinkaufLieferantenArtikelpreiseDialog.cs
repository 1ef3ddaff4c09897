/*
 * Sets up a supplier price and discount dialog on top of RabattDialog by adjusting the shared
 * controls after the designer layout. The supplier section is always read-only and the extended
 * options start hidden. If the discount has no article, the article/group selector is fixed to its
 * second entry and protected. Otherwise the article section is locked. Initial focus then depends
 * on whether an article is already set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Object=System.Object;
using LieferantenModul;
using Fenvito;
using WindowsControlLibrary.Globalization;

namespace ArtikelModul.Rabatte
{
	
	public class EinkaufLieferantenArtikelpreiseDialog : RabattDialog
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		public EinkaufLieferantenArtikelpreiseDialog(Rabatt r,AnzeigeFilter anzeigeFilter) : base(r,anzeigeFilter)
		{
			InitializeComponent();

			SetHauptControl(ucArtikel);	
	

	

			// Without an article the selector is pinned to its second entry. With an article the
			// whole article box is made read-only, so the existing article cannot be swapped.
			if(r.Artikel==null)
			{
				cobArtikelOderArtikelgruppe.SelectedIndex=1;
				cobArtikelOderArtikelgruppe.Protected = true;
			}
			else
			{
				SetEditable(gbArtikel,false);
			}

			SetEditable(gbLieferant,false);
			Erweitert=false;


			// An existing article sends focus straight to the quantity field. Otherwise the user
			// starts at the article control.
			if(r.Artikel!=null)
				ActiveControl = tbMenge;
			else
				ActiveControl = ucArtikel;
			
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
			
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer code never assigns components, so it stays null and only the base
			// disposal runs.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			gbRabatt.SuspendLayout();
			gbDaten.SuspendLayout();
			gbArtikel.SuspendLayout();
			gbKunden.SuspendLayout();
			gbLieferant.SuspendLayout();
			SuspendLayout();
			// 
			// gbRabatt
			// 
			gbRabatt.Size = new System.Drawing.Size(466, 130);
			// 
			// gbDaten
			// 
			gbDaten.Size = new System.Drawing.Size(466, 243);
			// 
			// cobBezeichnung
			// 
			cobBezeichnung.Size = new System.Drawing.Size(320, 23);
			// 
			// buErweitert
			// 
			toolTip.SetToolTip(buErweitert, "Zeigt erweiterte Optionen an - F6");
			// 
			// cobRabattTyp
			// 
			cobRabattTyp.Size = new System.Drawing.Size(112, 23);
			// 
			// cobArtikelOderArtikelgruppe
			// 
			cobArtikelOderArtikelgruppe.Size = new System.Drawing.Size(112, 23);
			// 
			// cobKundeOderKundegruppe
			// 
			cobKundeOderKundegruppe.Size = new System.Drawing.Size(112, 23);
			// 
			// cobWährung
			// 
			cobWährung.Size = new System.Drawing.Size(72, 23);
			// 
			// EinkaufLieferantenArtikelpreiseDialog
			// 
			AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			ClientSize = new System.Drawing.Size(466, 413);
			MinimumSize = new System.Drawing.Size(472, 200);
			Name = "EinkaufLieferantenArtikelpreiseDialog";
			Text = "Lieferantenpreise & Rabatte";
			gbRabatt.ResumeLayout(false);
			gbRabatt.PerformLayout();
			gbDaten.ResumeLayout(false);
			gbDaten.PerformLayout();
			gbArtikel.ResumeLayout(false);
			gbKunden.ResumeLayout(false);
			gbLieferant.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
	}
}
