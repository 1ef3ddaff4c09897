/*
 * Lists the item positions of a document that have a predecessor position, one row each with
 * position number, article number, first description and the first entry of that predecessor's
 * info. Rows are filled once in the constructor; there is no refresh.
 */
using System.Windows.Forms;
using System.Drawing;

using WindowsControlLibrary;

namespace BelegeModul {
	/// <summary>
	/// Summary description for VorbelegeFormular.
	/// </summary>
	public class VorbelegeFormular : WindowsControlLibrary.Base.ZephirDialog {
		private System.Windows.Forms.ColumnHeader chPosition;
		private System.Windows.Forms.ColumnHeader chArtNr;
		private System.Windows.Forms.ColumnHeader chBez1;
		private System.Windows.Forms.ColumnHeader chQuellbeleg;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvQuellbelege;

		public VorbelegeFormular(IBeleg beleg) {
			InitializeComponent();
			
			string[] s_Info = new string[3];
			foreach (IArtikelPosition ap in beleg.ArtikelPositionen) {
				if (ap.VorgängerPosition != null) {
					s_Info = ap.VorgängerBelegPosInfo();
					lvQuellbelege.Items.Add(new ListViewItem(new string[] {ap.BelegPositionsNummer, ap.ArtikelNummer, ap.Bezeichnung1, s_Info[0]}));
				}
			}
			// With OK hidden and cancel relabelled as close, the dialog only displays and has
			// nothing to confirm.
			OkButton.Visible = false;
			AbbrechenButton.Text = "Schließen";
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			this.lvQuellbelege = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chPosition = new System.Windows.Forms.ColumnHeader();
			this.chArtNr = new System.Windows.Forms.ColumnHeader();
			this.chBez1 = new System.Windows.Forms.ColumnHeader();
			this.chQuellbeleg = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvQuellbelege
			// 
			this.lvQuellbelege.AllowColumnReorder = true;
			this.lvQuellbelege.BackColor = System.Drawing.Color.Beige;
			this.lvQuellbelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																														 this.chPosition,
																														 this.chArtNr,
																														 this.chBez1,
																														 this.chQuellbeleg});
			this.lvQuellbelege.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvQuellbelege.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvQuellbelege.FullRowSelect = true;
			this.lvQuellbelege.GridLines = true;
			this.lvQuellbelege.HideSelection = false;
			this.lvQuellbelege.Location = new System.Drawing.Point(0, 0);
			this.lvQuellbelege.Name = "lvQuellbelege";
			this.lvQuellbelege.Protected = true;
			this.lvQuellbelege.Size = new System.Drawing.Size(719, 396);
			this.lvQuellbelege.TabIndex = 1001;
			this.lvQuellbelege.UseCompatibleStateImageBehavior = false;
			this.lvQuellbelege.View = System.Windows.Forms.View.Details;
			// 
			// chPosition
			// 
			this.chPosition.Text = "Position";
			this.chPosition.Width = 69;
			// 
			// chArtNr
			// 
			this.chArtNr.Text = "Artikelnummer";
			this.chArtNr.Width = 109;
			// 
			// chBez1
			// 
			this.chBez1.Text = "Bezeichnung 1";
			this.chBez1.Width = 182;
			// 
			// chQuellbeleg
			// 
			this.chQuellbeleg.Text = "Quellbeleg";
			this.chQuellbeleg.Width = 350;
			// 
			// VorbelegeFormular
			// 
			this.ClientSize = new System.Drawing.Size(719, 436);
			this.Controls.Add(this.lvQuellbelege);
			this.Name = "VorbelegeFormular";
			this.Controls.SetChildIndex(this.lvQuellbelege, 0);
			this.ResumeLayout(false);
			this.Text = "Vorbelegeinformationsformular";
		}
		#endregion
	}
}
