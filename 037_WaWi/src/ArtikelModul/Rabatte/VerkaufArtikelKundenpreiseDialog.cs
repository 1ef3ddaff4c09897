/*
 * Sets up a customer price and discount dialog on top of RabattDialog. The constructor can preset
 * a customer and lock it, and it picks the initial focus. OnClosing blocks confirmation until
 * either a customer is entered or a customer category is selected.
 */
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvito;
using WindowsControlLibrary.Globalization;
using Object=System.Object;
using KundenModul;
using WindowsControlLibrary;

namespace ArtikelModul.Rabatte
{
	public class VerkaufArtikelKundenpreiseDialog : RabattDialog
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected override void Dispose( bool disposing )
		{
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
			gbDaten.Size = new System.Drawing.Size(466, 242);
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
			// VerkaufArtikelKundenpreiseDialog
			// 
			AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			ClientSize = new System.Drawing.Size(466, 413);
			MinimumSize = new System.Drawing.Size(472, 200);
			Name = "VerkaufArtikelKundenpreiseDialog";
			Text = "Kundenpreise & Rabatte";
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

		public VerkaufArtikelKundenpreiseDialog(Rabatt rabatt,AnzeigeFilter anzeigeFilter,Kunden kunde) : base(rabatt,anzeigeFilter)
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
			SetHauptControl(ucKunde);	
	

			// A passed customer is preset and protected. Null leaves the customer control
			// editable.
			if(kunde!=null)
			{
				ucKunde.Protected = true;
				ucKunde.Kunde=kunde;	
			}

			// A root customer group counts as no target. For example, a discount with only the
			// root group and no customer starts focus on the customer field.
			if(rabatt.Kunde!=null || (rabatt.Kundengruppe!=null && !rabatt.Kundengruppe.IsRoot))
				ActiveControl = tbMenge;
			else
				ActiveControl = ucKunde;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Only OK is checked, so closing any other way skips validation. Setting e.Cancel and
			// returning before base.OnClosing keeps the dialog open.
			if(DialogResult==DialogResult.OK)
			{
				if(ucKunde.Kunde==null && !ucKundenKat.KategorieIstAusgewählt)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Sie müssen einen Kunden eingeben."));
					e.Cancel = true;
					return;
				}

			}
			base.OnClosing (e);
			
		}
	
	}
}
