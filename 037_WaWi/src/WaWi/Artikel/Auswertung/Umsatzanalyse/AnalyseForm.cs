/*
 * Shows a sales analysis in a window whose toolbar refreshes the embedded analysis control, prints
 * or closes the window. The constructor builds the controls and, only when a current user exists,
 * passes that user to Init, which initialises and then clears the analysis control. Printing takes
 * the SQL text held by the control's UmsatzAnalyse object and runs it sorted by total. It copies
 * each row into an in-memory table and opens that table in a preview child window.
 */
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using FormularModul;
using System.Data;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using Formular = FormularModul.Formular;

namespace WaWi.Artikel.Auswertung.Umsatzanalyse
{
	/// <summary>
	/// Zusammanfassung für Analyse
	/// </summary>
    public class AnalyseForm : WindowsControlLibrary.Base.ZephirBaseWindow
    {
        /// <summary>
        /// Set only through Init, so it stays null when the constructor returns early.
        /// </summary>
        private WindowsControlLibrary.Benutzerverwaltung.User user;
        private WindowsControlLibrary.ZephirToolBar zephirToolBar2;
        private System.Windows.Forms.ToolBarButton buAktualisieren;
        private System.Windows.Forms.ToolBarButton buDrucken;
        private System.Windows.Forms.ToolBarButton buHilfe;
        private System.Windows.Forms.ToolBarButton buBeenden;
        private System.Windows.Forms.ImageList imageList1;
        private UmsatzAnalyseMaske ucUmsatz;
        /// <summary>
		/// Der Designer benötigt diese Variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        

		public AnalyseForm(User User)
            : base(WindowsControlLibrary.Base.Helper.HandBuchTyp.UmsatzAnalyse)
        {
			
			
			InitializeComponent();
			
			// Without a current user the form is still built, but Init is skipped, so the analysis
			// control is neither initialised nor cleared.
			if (User.Current == null)
			{
				return;
			}

            Init(User);
            

		}
        

		/// <summary>
		/// Erstellt eine Vorschau der Artikelumsätze
		/// </summary>
		private void Drucken()
		{
			// Passed empty to the preview, which gets its rows through the DataSet instead.
			System.Collections.ArrayList SQLStrings = new System.Collections.ArrayList();

            System.Data.DataSet ds = new System.Data.DataSet("ArtikelUmsätze");

            System.Data.DataTable dt = new System.Data.DataTable("ArtikelUmsätze");
            dt.Columns.Add("artikelnummer", typeof(string));
            dt.Columns.Add("bezeichnung", typeof(string));
            dt.Columns.Add("umsatz", typeof(decimal));
            ds.Tables.Add(dt);

            // Reuses the query last built for the analysis control and sorts by the summed amount,
            // highest totals first, so the preview lists rows in that order.
            using (DataReaderEx dataReader = User.Current.Datenbankverbindung.getResultReaderEx(ucUmsatz.UmsatzAnalyse.Query + " Order by Summe desc"))
            {
                while (dataReader.Read())
                {
                    System.Data.DataRow dr = dt.NewRow();

                    dr["artikelnummer"] = dataReader.GetString("artikelnummer");
                    dr["bezeichnung"] = dataReader.GetString("bezeichnung");
                    // The query's summe column fills the umsatz column of the preview table.
                    dr["umsatz"] = dataReader.GetDecimal("summe");

                    dt.Rows.Add(dr);
                }
            }

			MdiHelper.AddChild(new PreviewForm(User.Current, ModulNummer.LagerModul, FormularModul.Formular.Maske.viertelBasisMaske, FormularModul.Formular.SubMaske.AlleMaske, 0, SQLStrings, null, -1, ds), this) ;
		}

		public void Init(User User)
		{
            user = User;
            ucUmsatz.Init();
            LeereMaskenLaden();
        }

        public void LeereMaskenLaden()
        {
            ucUmsatz.Leeren();
        }
		#region Controlevents

		/// <summary>
		/// Each branch returns after handling its button, and a click on any other button, such as
		/// Hilfe, does nothing here.
		/// </summary>
		private void zephirToolBar2_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            if (e.Button == this.buBeenden)
            {
                Close();
                return;
            }
            if (e.Button == this.buAktualisieren)
            {
                this.ucUmsatz.Aktualisieren();
                return;
            }
            if (e.Button == this.buDrucken)
            {
                Drucken();
                return;
            }

        }

        
		#endregion

        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Bereinigen der verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalyseForm));
            this.zephirToolBar2 = new WindowsControlLibrary.ZephirToolBar();
            this.buAktualisieren = new System.Windows.Forms.ToolBarButton();
            this.buDrucken = new System.Windows.Forms.ToolBarButton();
            this.buHilfe = new System.Windows.Forms.ToolBarButton();
            this.buBeenden = new System.Windows.Forms.ToolBarButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ucUmsatz = new UmsatzAnalyseMaske();
            this.SuspendLayout();
            // 
            // zephirToolBar2
            // 
            this.zephirToolBar2.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.zephirToolBar2.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buAktualisieren,
            this.buDrucken,
            this.buHilfe,
            this.buBeenden});
            this.zephirToolBar2.ButtonSize = new System.Drawing.Size(80, 40);
            this.zephirToolBar2.DropDownArrows = true;
            this.zephirToolBar2.ImageList = this.imageList1;
            this.zephirToolBar2.Location = new System.Drawing.Point(0, 0);
            this.zephirToolBar2.Name = "zephirToolBar2";
            this.zephirToolBar2.ShowToolTips = true;
            this.zephirToolBar2.Size = new System.Drawing.Size(736, 44);
            this.zephirToolBar2.TabIndex = 0;
            this.zephirToolBar2.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.zephirToolBar2_ButtonClick);
            // 
            // buAktualisieren
            // 
            this.buAktualisieren.ImageIndex = 0;
            this.buAktualisieren.Name = "buAktualisieren";
            this.buAktualisieren.Text = "Aktualisieren";
            // 
            // buDrucken
            // 
            this.buDrucken.ImageIndex = 1;
            this.buDrucken.Name = "buDrucken";
            this.buDrucken.Text = "Drucken";
            // 
            // buHilfe
            // 
            this.buHilfe.ImageIndex = 3;
            this.buHilfe.Name = "buHilfe";
            this.buHilfe.Text = "Hilfe";
            // 
            // buBeenden
            // 
            this.buBeenden.ImageIndex = 2;
            this.buBeenden.Name = "buBeenden";
            this.buBeenden.Text = "Beenden";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // ucUmsatz
            // 
            this.ucUmsatz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucUmsatz.Location = new System.Drawing.Point(0, 44);
            this.ucUmsatz.Name = "ucUmsatz";
            this.ucUmsatz.Size = new System.Drawing.Size(736, 465);
            this.ucUmsatz.TabIndex = 1;
            // 
            // AnalyseForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(736, 509);
            this.Controls.Add(this.ucUmsatz);
            this.Controls.Add(this.zephirToolBar2);
            this.Name = "AnalyseForm";
            this.Text = "Umsatzanalyse";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
