/*
 * Lets the user choose hidden operations of a production order to restore. The constructor lists
 * each hidden sub-position of the main position as a row, with the position object stored in the
 * row's Tag. On any close other than Cancel, the selected rows' positions are copied into the list
 * that Auswahl returns. Callers read Auswahl after the dialog closes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Summary description for ArbeitsgängeWiederherstellenDialog.
	/// </summary>
	public class ArbeitsgängeWiederherstellenDialog : ZephirDialog
	{
		// Rückgabewert
		ArrayList returnValue;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private ZephirLabel laMeldung;
		private ZephirListView zlv;
		private ColumnHeader chNummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chGutmenge;
		private ColumnHeader chTyp;

		public ArbeitsgängeWiederherstellenDialog(Fertigungsauftrag auftrag)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The list is created before the null check, so Auswahl is an empty list rather than
			// null when no order is given.
			returnValue = new ArrayList();

			if(auftrag == null)
			{
				return;
			}

			foreach(FertigungsauftragPosition fap in auftrag.HauptPosition.VerdeckteUnterPositionen)
			{
				// Each row gets one empty subitem per column, so subitems can be addressed by
				// column index even after columns are reordered.
				ListViewItem lvi = new ListViewItem(new string[zlv.Columns.Count]);
				lvi.Tag = fap;
				// The good quantity is the actual quantity plus extra work.
				WertEinheit gut = (fap.IstMenge + fap.Mehrarbeit);
				// Builds the combined column text in its header's order: "FL" for external
				// production or "EL" otherwise, then whether BDE history exists, then whether
				// material was withdrawn, for example "EL / ja / nein".
				string system = (fap.IstFremdfertigung?Sprachtools.Translate( "FL" )+" / ":Sprachtools.Translate( "EL" )+" / ");
				system += (fap.History.Count>0? Sprachtools.Translate( "ja" )+" / ": Sprachtools.Translate( "nein" )+" / ");
				system += (fap.MaterialEntnommen()?Sprachtools.Translate("ja"):Sprachtools.Translate("nein"));
				lvi.SubItems[chNummer.Index].Text = fap.KomponentenNummer;
				lvi.SubItems[chBezeichnung.Index].Text = fap.Bezeichnung;
				lvi.SubItems[chGutmenge.Index].Text = gut.Wert.ToString("n"+WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
				lvi.SubItems[chTyp.Index].Text = system;
				zlv.Items.Add(lvi);
			}
		}

		public ArrayList Auswahl
		{
			get
			{
				return returnValue;
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// A cancelled dialog leaves Auswahl empty.
			if(this.DialogResult == DialogResult.Cancel)
			{
				return;
			}
			if(zlv.SelectedItems is object)
			{
				foreach(ListViewItem lvi in zlv.SelectedItems)
				{
					// Multiple selection is enabled, so several positions can be returned, in the
					// order of the selected items.
					returnValue.Add((FertigungsauftragPosition)lvi.Tag);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbeitsgängeWiederherstellenDialog));
			this.laMeldung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zlv = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chGutmenge = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// laMeldung
			// 
			this.laMeldung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.laMeldung.Location = new System.Drawing.Point(8, 8);
			this.laMeldung.Name = "laMeldung";
			this.laMeldung.Size = new System.Drawing.Size(398, 16);
			this.laMeldung.TabIndex = 1001;
			this.laMeldung.Text = "Wählen Sie den oder die wiederherzustellenden Arbeitsgänge aus.";
			this.laMeldung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zlv
			// 
			this.zlv.AllowColumnReorder = true;
			this.zlv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.zlv.BackColor = System.Drawing.SystemColors.Window;
			this.zlv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chGutmenge,
            this.chTyp});
			this.zlv.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zlv.FullRowSelect = true;
			this.zlv.GridLines = true;
			this.zlv.HideSelection = false;
			this.zlv.Location = new System.Drawing.Point(8, 32);
			this.zlv.MultiSelect = true;
			this.zlv.Name = "zlv";
			this.zlv.Protected = false;
			this.zlv.Size = new System.Drawing.Size(399, 135);
			this.zlv.TabIndex = 1002;
			this.zlv.UseCompatibleStateImageBehavior = false;
			this.zlv.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 80;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 200;
			// 
			// chGutmenge
			// 
			this.chGutmenge.Text = "Gutmenge";
			this.chGutmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chGutmenge.Width = 80;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ / BDE / Mat.-Entnahme";
			this.chTyp.Width = 160;
			// 
			// ArbeitsgängeWiederherstellenDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(415, 213);
			this.Controls.Add(this.laMeldung);
			this.Controls.Add(this.zlv);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(800, 600);
			this.MinimumSize = new System.Drawing.Size(421, 238);
			this.Name = "ArbeitsgängeWiederherstellenDialog";
			this.Text = "Arbeitsgänge wiederherstellen";
			this.Controls.SetChildIndex(this.zlv, 0);
			this.Controls.SetChildIndex(this.laMeldung, 0);
			this.ResumeLayout(false);
        }
		#endregion
	}
}
