/*
 * Windows Forms form derived from ArtikelFormular that adjusts the sizes, a tooltip and the image
 * list of controls inherited from the base form. Each of the five constructors passes its
 * arguments to a base constructor, then runs InitializeComponent and finally sets the translated
 * title. The title must come last because InitializeComponent sets Text to the form name.
 * GewähltesMaterial wraps the variant selected in the base form as a Material.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Produktionsvorschläge;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using PPS.Ressourcen;
using ArtikelModul;


namespace PPS.Stammdaten
{
	public class MaterialFormular : ArtikelModul.ArtikelFormular
    {
        private System.ComponentModel.IContainer components;

        public MaterialFormular(sbyte s)
            : base(s)
        {
            // Formulardesignerserstellte Funktion
            InitializeComponent();
            // Set after InitializeComponent, which would otherwise leave the untranslated designer
            // title on the form.
            this.Text = Sprachtools.Translate("Artikelstamm");
        }

        public MaterialFormular()
        {
            // Formulardesignerserstellte Funktion
            InitializeComponent();

            this.Text = Sprachtools.Translate("Artikelstamm");
        }

        /// <summary>
        /// Passes true as the second base argument, where the next constructor passes false for the
        /// same search object and preselection.
        /// </summary>
        public MaterialFormular(ArtikelModul.Suche.SuchePPSinWaWi suche, string vorauswahl)
            : base(suche, true, vorauswahl)
        {
            // Formulardesignerserstellte Funktion
            InitializeComponent();

            this.Text = Sprachtools.Translate("Artikelstamm");
        }

        public MaterialFormular(ArtikelModul.Suche.SuchePPSinWaWi suchePPS, string vorauswahl, bool suche)
            : base(suchePPS, false, vorauswahl)
        {
            // Formulardesignerserstellte Funktion
            InitializeComponent();

            this.Text = Sprachtools.Translate("Artikelstamm");
        }

        /// <summary>
        /// Article and variant numbers go to the base together with fixed further arguments false,
        /// true, 0 and a null ArtikelTyp; the cast gives that null a type for overload resolution.
        /// </summary>
        public MaterialFormular(bool suche, string artikelnummer, string variantennummer)
            : base(
            suche, artikelnummer, variantennummer, false, true, 0, (ArtikelTyp)null)
        {
            // Formulardesignerserstellte Funktion
            InitializeComponent();
            this.Text = Sprachtools.Translate("Artikelstamm");
        }

        public Material GewähltesMaterial
        {
            get
            {
                // Null when nothing is selected; otherwise a new Material wraps the variant on
                // every read, so two reads give two different objects.
                if (GewählteVariante == null) return null;
                return new Material(GewählteVariante);
            }
        }

        /// <param name="disposing">true, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true; the base form is
            // disposed in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Code innerhalb dieser Methode muss nicht geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterialFormular));
            ((System.ComponentModel.ISupportInitialize)(this.dgVerkaufspreise)).BeginInit();
            this.SuspendLayout();
            // 
            // cobABC
            // 
            this.cobABC.Size = new System.Drawing.Size(56, 23);
            this.toolTip.SetToolTip(this.cobABC, "Kennzahl der ABC Umsatzanalyse des Artikels. Kann bei einer Analyse automatisch " +
                    "gesetzt, aber auch direkt manuell geändert werden");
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
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(1012, 50);
            // 
            // MaterialFormular
            // 
            this.ClientSize = new System.Drawing.Size(1012, 574);
            this.Name = "MaterialFormular";
            this.Text = "MaterialFormular";
            ((System.ComponentModel.ISupportInitialize)(this.dgVerkaufspreise)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
