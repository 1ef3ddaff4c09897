/*
 * A Windows Forms dialog that loads the discounts and price tiers that apply to one document
 * position and lets the user tick the ones to insert into the document. The constructor reads the
 * current date from the database connection, builds the discount collection for the position and
 * its partner from it, and hands that collection to the embedded tier control, which holds all
 * state. The public properties pass values straight through to that control, and the chosen
 * entries are read back through AusgewählteRabatte.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Belege.BaseGUI {
	/// <summary>
	/// Zusammenfassung für StaffelpositionenErzeugenDialog.
	/// </summary>
	public class StaffelpositionenErzeugenDialog : WindowsControlLibrary.Base.ZephirDialog {

		/// <summary>
		/// Container for designer-created components; Dispose releases it when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSelektion;
		private System.Windows.Forms.Button buAllesAuswählen;
		private System.Windows.Forms.Button buNichtsAuswählen;
		private System.Windows.Forms.Button buAuswahlUmkehren;
		private WaWi.Artikel.Rabatte.Ansichten.PositionsStaffelpreiseControl ucStaffelpreise;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;

		public StaffelpositionenErzeugenDialog(WaWi.Belege.Interfaces.IArtikelPosition pos, DateTime gültigBis, DatabaseLibrary.ZephirDate gültigAb, WindowsControlLibrary.Belege.BelegTyp belegTyp, string angebot)	{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// The reference date for the discount lookup comes from the database connection, not
			// from the local clock.
			DateTime datum = User.Current.Datenbankverbindung.GetDate();
			WaWi.Artikel.Rabatte.RabattCollection rabatte = WaWi.Artikel.Rabatte.RabattCollection.BelegPositionsrabatte(pos, 0, pos.ZugeordneterGeschäftspartner, datum);

			// The control shows only fixed-price entries, each with a checkbox, so the user can
			// choose which tiers to insert.
			ucStaffelpreise.AnzeigeFilter = WaWi.Artikel.Rabatte.AnzeigeFilter.Festpreise;
			this.ucStaffelpreise.ShowCheckBoxes = true;
			this.ucStaffelpreise.Rabatte = rabatte;
			// Validity range, document type and offer number go to the tier dialogs the control opens.
			ucStaffelpreise.GültigBis = gültigBis;
			ucStaffelpreise.GültigAb = gültigAb.Date;
			ucStaffelpreise.BelegTyp = belegTyp;
			ucStaffelpreise.Angebot = angebot;
		}

		/// <summary>
		/// This and the following properties store nothing in the dialog; each get or set reads or
		/// writes the tier control directly.
		/// </summary>
		public bool StaffelnOhneAblaufdatum {
			get { return ucStaffelpreise.StaffelnOhneAblaufdatum; }
			set { ucStaffelpreise.StaffelnOhneAblaufdatum = value; }
		}

		public long BelegNummer {
			get { return ucStaffelpreise.BelegNummer; }
			set { ucStaffelpreise.BelegNummer = value; }
		}

		public bool IsLieferant {
			get { return ucStaffelpreise.IsLieferant; }
			set { ucStaffelpreise.IsLieferant = value; }
		}

		public string BelegNummer2 {
			get { return ucStaffelpreise.BelegNummer2; }
			set { ucStaffelpreise.BelegNummer2 = value; }
		}
		/// <summary>
		/// Read-only: the result depends on which entries are checked in the tier control.
		/// </summary>
		public WaWi.Artikel.Rabatte.Rabatt[] AusgewählteRabatte {
			get { return ucStaffelpreise.AusgewählteRabatte;}
		}

		private void buAllesAuswählen_Click(object sender, System.EventArgs e) {
		}

		private void buNichtsAuswählen_Click(object sender, System.EventArgs e) {
		}

		private void buAuswahlUmkehren_Click(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// Die verwendeten Ressourcen
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Owned components are released only on an explicit Dispose, not on the finalizer
			// path.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode fürDesigner-Unterstützung - Der Inhalt der
		/// Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.laSelektion = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buAllesAuswählen = new System.Windows.Forms.Button();
			this.buNichtsAuswählen = new System.Windows.Forms.Button();
			this.buAuswahlUmkehren = new System.Windows.Forms.Button();
			this.ucStaffelpreise = new WaWi.Artikel.Rabatte.Ansichten.PositionsStaffelpreiseControl();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.SuspendLayout();
			// 
			// laSelektion
			// 
			this.laSelektion.Location = new System.Drawing.Point(8, 48);
			this.laSelektion.Name = "laSelektion";
			this.laSelektion.Size = new System.Drawing.Size(80, 23);
			this.laSelektion.TabIndex = 1002;
			this.laSelektion.Text = "Selektion";
			this.laSelektion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buAllesAuswählen
			// 
			this.buAllesAuswählen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buAllesAuswählen.Location = new System.Drawing.Point(88, 48);
			this.buAllesAuswählen.Name = "buAllesAuswählen";
			this.buAllesAuswählen.Size = new System.Drawing.Size(72, 23);
			this.buAllesAuswählen.TabIndex = 1003;
			this.buAllesAuswählen.Text = "Alle";
			this.buAllesAuswählen.Click += new System.EventHandler(this.buAllesAuswählen_Click);
			// 
			// buNichtsAuswählen
			// 
			this.buNichtsAuswählen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buNichtsAuswählen.Location = new System.Drawing.Point(168, 48);
			this.buNichtsAuswählen.Name = "buNichtsAuswählen";
			this.buNichtsAuswählen.Size = new System.Drawing.Size(72, 23);
			this.buNichtsAuswählen.TabIndex = 1004;
			this.buNichtsAuswählen.Text = "Keine";
			this.buNichtsAuswählen.Click += new System.EventHandler(this.buNichtsAuswählen_Click);
			// 
			// buAuswahlUmkehren
			// 
			this.buAuswahlUmkehren.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buAuswahlUmkehren.Location = new System.Drawing.Point(248, 48);
			this.buAuswahlUmkehren.Name = "buAuswahlUmkehren";
			this.buAuswahlUmkehren.Size = new System.Drawing.Size(72, 23);
			this.buAuswahlUmkehren.TabIndex = 1005;
			this.buAuswahlUmkehren.Text = "Umkehren";
			this.buAuswahlUmkehren.Click += new System.EventHandler(this.buAuswahlUmkehren_Click);
			// 
			// ucStaffelpreise
			// 
			this.ucStaffelpreise.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucStaffelpreise.Location = new System.Drawing.Point(0, 40);
			this.ucStaffelpreise.Name = "ucStaffelpreise";
			this.ucStaffelpreise.Protected = false;
			this.ucStaffelpreise.Rabatte = null;
			this.ucStaffelpreise.Size = new System.Drawing.Size(600, 376);
			this.ucStaffelpreise.StaffelImportierenMöglich = false;
			this.ucStaffelpreise.TabIndex = 1006;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(584, 23);
			this.label1.TabIndex = 1002;
			this.label1.Text = "Wählen Sie die Staffeln aus, die in den Beleg eingefügt werden sollen.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StaffelpositionenErzeugenDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(602, 455);
			this.Controls.Add(this.ucStaffelpreise);
			this.Controls.Add(this.laSelektion);
			this.Controls.Add(this.buAllesAuswählen);
			this.Controls.Add(this.buNichtsAuswählen);
			this.Controls.Add(this.buAuswahlUmkehren);
			this.Controls.Add(this.label1);
			this.Name = "StaffelpositionenErzeugenDialog";
			this.Text = "Staffelpositionen einfügen";
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.buAuswahlUmkehren, 0);
			this.Controls.SetChildIndex(this.buNichtsAuswählen, 0);
			this.Controls.SetChildIndex(this.buAllesAuswählen, 0);
			this.Controls.SetChildIndex(this.laSelektion, 0);
			this.Controls.SetChildIndex(this.ucStaffelpreise, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
