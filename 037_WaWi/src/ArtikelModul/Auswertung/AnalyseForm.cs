/*
 * Shows a sales analysis in a docked UmsatzAnalyseMaske below a toolbar and routes toolbar clicks
 * to close, refresh or print. Construction builds the controls first, then Init stores the user,
 * initializes the mask and clears it; that order matters because Init calls into ucUmsatz, which
 * InitializeComponent creates. Printing reruns the mask's query sorted by Summe descending and
 * hands the rows to a preview window.
 */
#region Using Directives

using WindowsControlLibrary.Base.Helper;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;

#endregion

namespace ArtikelModul.Auswertung
{
	/// <summary>
	/// Zusammenfassende Beschreibung f?r AnalyseForm.
	/// </summary>
	public class AnalyseForm : ZephirBaseWindow
	{
		private User user;
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.ZephirToolBar zephirToolBar2;
		private System.Windows.Forms.ToolBarButton buAktualisieren;
		private System.Windows.Forms.ToolBarButton buDrucken;
		private System.Windows.Forms.ToolBarButton buHilfe;
		private System.Windows.Forms.ToolBarButton buBeenden;
		private System.Windows.Forms.ImageList imageList1;
		private UmsatzAnalyseMaske ucUmsatz;
	    
		public AnalyseForm(User user): base(HandBuchTyp.ArtikelUmsatzAnalyse)
		{
			this.InitializeComponent();

			Init(user);
		}

		/// <summary>
		/// Init is public and can run again on an existing form; each call replaces the stored user
		/// and resets the mask to empty.
		/// </summary>
		public void Init(User user)
		{
			this.user = user;
			ucUmsatz.Init();

			LeereMaskenLaden();
		}

		/// <summary>
		/// Buttons are matched by reference; a click on any button without a branch here, such as
		/// buHilfe, passes through all branches and does nothing.
		/// </summary>
		private void zephirToolBar2_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if(e.Button == buBeenden)
			{
				this.Close();
			}
			else if(e.Button == buAktualisieren)
			{
				ucUmsatz.Aktualisieren();
			}
			else if(e.Button == buDrucken)
			{
				Drucken();
			}
		}

		private void Drucken()
		{
			//Freie Parameter
			ArrayList ParameterList = new ArrayList();

			//Daten fuer den Drucker
			DataSet Artikelnummerndaten = new DataSet("ArtikelUmsätze");

			DataTable tab = new DataTable("ArtikelUmsätze");
			tab.Columns.Add("artikelnummer", typeof(string));
			tab.Columns.Add("bezeichnung", typeof(string));
			tab.Columns.Add("umsatz", typeof(decimal));
			
			Artikelnummerndaten.Tables.Add(tab);

			// The mask's query gets an ORDER BY clause appended, so its result must supply
			// artikelnummer, bezeichnung and summe and must not already end in an ORDER BY. The
			// using block disposes the reader even if a read throws.
			using(DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(ucUmsatz.UmsatzAnalyse.Query + " Order by Summe desc"))
			{
				while(dr.Read())
				{
					DataRow row = tab.NewRow();
					row["artikelnummer"] = dr.GetString("artikelnummer");
					row["bezeichnung"] = dr.GetString("bezeichnung");
					row["umsatz"] = dr.GetDecimal("summe");

					tab.Rows.Add(row);
				}
			}

			// The dataset goes to the preview with an empty parameter list, and the preview opens
			// as an MDI child of this form rather than as a modal dialog.
			PreviewForm fm = new PreviewForm(User.Current,4,1,11,0,ParameterList,Artikelnummerndaten);
			MdiHelper.AddChild(fm, this);
		}

        public void LeereMaskenLaden()
		{
			ucUmsatz.Leeren();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal, not when called from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode f?r die Designerunterst?tzung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge?ndert werden.
		/// </summary>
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
			this.ucUmsatz = new ArtikelModul.Auswertung.UmsatzAnalyseMaske();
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
