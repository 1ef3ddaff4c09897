/*
 * Shows the article master form as a material picker and returns the user's choice as a Material.
 * Each constructor passes its arguments to a different ArtikelFormular constructor, then builds
 * the designer layout and sets the translated window title. GewähltesMaterial reads the base
 * form's selected variant once the dialog has closed.
 */
using PPS.Planung.Arbeitsgänge;
using System.Data.SqlClient;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using Globalization = WindowsControlLibrary.Globalization;

namespace PPS.Betriebsmittel
{
	public class MaterialFormular : ArtikelFormular
    {
		private System.ComponentModel.IContainer components;

		public MaterialFormular(sbyte s)
			: base(s)
		{
			this.InitializeComponent();
			// The title is set after InitializeComponent because the designer code overwrites Text
			// with "MaterialFormular".
			this.Text = Globalization.Sprachtools.Translate("Artikelstamm");
		}

		public MaterialFormular()
		{
			this.InitializeComponent();
			this.Text = Globalization.Sprachtools.Translate("Artikelstamm");
		}

		public MaterialFormular(WaWi.Artikel.Artikelstamm.Artikelsuche.SuchePPSinWaWi suche, string vorauswahl)
			: base(suche, true, vorauswahl)
		{
			this.InitializeComponent();
			this.Text = Globalization.Sprachtools.Translate("Artikelstamm");
		}

		/// <summary>
		/// Unlike the previous constructor, this one passes false as the second base argument.
		/// </summary>
		public MaterialFormular(WaWi.Artikel.Artikelstamm.Artikelsuche.SuchePPSinWaWi suchePPS, string vorauswahl, bool suche)
			: base(suchePPS, false, vorauswahl)
		{
			this.InitializeComponent();
			Text = Globalization.Sprachtools.Translate("Artikelstamm");
		}

		public MaterialFormular(bool suche, string artikelnummer, string variantennummer)
            : base(suche, artikelnummer, variantennummer, false, true, 0, null)
		{
			this.InitializeComponent();
			this.Text = Globalization.Sprachtools.Translate("Artikelstamm");
		}

		public Material GewähltesMaterial
		{
			get
			{
				// A new Material is built on each read, and the result is null while no variant is
				// selected.
				Variante gewählteVariante = this.GewählteVariante;
				if (gewählteVariante != null)
					return new Material(gewählteVariante);
				return null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterialFormular));
			((System.ComponentModel.ISupportInitialize)(this.dgVerkaufspreise)).BeginInit();
			this.splitterDetails.SuspendLayout();
			this.buttonpanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// cobABC
			// 
			this.cobABC.Size = new System.Drawing.Size(56, 23);
			this.toolTip.SetToolTip(this.cobABC, "Kennzahl der ABC Umsatzanalyse des Artikels. Kann bei einer Analyse automatisch gesetzt, aber auch direkt manuell geändert werden");
			// 
			// panelDetails
			// 
			this.panelDetails.Size = new System.Drawing.Size(630, 529);
			// 
			// splitterDetails
			// 
			this.splitterDetails.Size = new System.Drawing.Size(21, 529);
			// 
			// buttonD
			// 
			this.buttonD.Location = new System.Drawing.Point(0, 497);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			// 
			// buttonpanel
			// 
			this.buttonpanel.Location = new System.Drawing.Point(0, 537);
			// 
			// MaterialFormular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.ClientSize = new System.Drawing.Size(1039, 574);
			this.Name = "MaterialFormular";
			this.Text = "MaterialFormular";
			((System.ComponentModel.ISupportInitialize)(this.dgVerkaufspreise)).EndInit();
			this.splitterDetails.ResumeLayout(false);
			this.buttonpanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
