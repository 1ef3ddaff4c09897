/*
 * Modal picker for one ArtikelOptionsWert2 out of an ArtikelOption2's OptionsWerte. Each change in
 * the search box rebuilds the list from the values whose Nummer contains the text. Activating a
 * row or pressing OK ends with DialogResult.OK, and ArtikelOptionsWert then returns the first
 * selected row's Tag. Escape or Abbrechen end with Cancel. The DB_Connection is only stored.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using ArtikelModul;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace ArtikelModul
{
	public class WerteAuswahlForm : ZephirBaseDialog
	{

		private ArtikelOption2 ao;
		private DB_Connection dbConn;
		private ZephirTextBox tbSuchbegriffe;
		private System.ComponentModel.IContainer components;
		private ZephirListView lvList;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chNummer;
		private Button buCancel;
		private Button buOK;

		public WerteAuswahlForm(DB_Connection dbConn, ArtikelOption2 ao)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.ao=ao;
			this.dbConn=dbConn;
			VisibleChanged+=new EventHandler(VisibleWasChanged);
			tbSuchbegriffe.TextChanged+=new EventHandler(SuchTextChanged);
			lvList.ItemActivate+=new EventHandler(ItemActivated);
			// The box is still empty here, and an empty string is found at index 0 of every
			// Nummer, so the list starts with all values.
			Suchen("");
		}

		private void ItemActivated(object sender, EventArgs e)
		{
			// Activating a row accepts it in the same way as the OK button.
			this.DialogResult=DialogResult.OK;
			Close();
		}

		public ArtikelOptionsWert2 ArtikelOptionsWert
		{
			get
			{
				// Returns null when no row is selected; otherwise it returns the value that Suchen
				// stored in the Tag of the first selected item.
				if(lvList.SelectedItems.Count==0)
					return null;
				return (ArtikelOptionsWert2)lvList.SelectedItems[0].Tag;
			}
		}

		private void VisibleWasChanged(object sender, EventArgs e)
		{
		}

		private void SuchTextChanged(object sender, EventArgs e)
		{
			Suchen(tbSuchbegriffe.Text);
		}

		private void Suchen(string text)
		{
			lvList.Items.Clear();
			// Filtering reads the box's current text, not the text parameter.
			string suchbegr=tbSuchbegriffe.Text;
			
			foreach(ArtikelOptionsWert2 aw in ao.OptionsWerte)
			{
                // This is a case-sensitive substring test on Nummer only. For example, "12"
                // matches "A120" and "312", while Bezeichnung is never searched.
                if (aw.Nummer.IndexOf(suchbegr) != -1)
				{//Gefunden
					ListViewItem newItem=new ListViewItem(new string[]{aw.Nummer,aw.Bezeichnung});
					// The Tag holds the value object so that ArtikelOptionsWert can return it
					// without a lookup.
					newItem.Tag=aw;
					lvList.Items.Add(newItem);
				}
			}
		}



		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Escape is handled here and closes the dialog with Cancel; every other key reports
			// false.
			switch (keyData) 
			{
				case Keys.Escape :
					this.DialogResult=DialogResult.Cancel;
					Close();
					return true;
				default:
					return false;
			}
		}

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

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tbSuchbegriffe = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lvList = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.buCancel = new Button();
            this.buOK = new Button();
            this.SuspendLayout();
            // 
            // tbSuchbegriffe
            // 
            this.tbSuchbegriffe.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchbegriffe.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbSuchbegriffe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchbegriffe.Location = new System.Drawing.Point(0, 0);
            this.tbSuchbegriffe.Name = "tbSuchbegriffe";
            this.tbSuchbegriffe.Size = new System.Drawing.Size(393, 21);
            this.tbSuchbegriffe.TabIndex = 4;
            // 
            // lvList
            // 
            this.lvList.AllowColumnReorder = true;
            this.lvList.BackColor = System.Drawing.SystemColors.Window;
            this.lvList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                     this.chNummer,
                                                                                     this.chBezeichnung});
            this.lvList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvList.FullRowSelect = true;
            this.lvList.GridLines = true;
            this.lvList.HideSelection = false;
            this.lvList.Location = new System.Drawing.Point(0, 24);
            this.lvList.Name = "lvList";
            this.lvList.Protected = false;
            this.lvList.Size = new System.Drawing.Size(392, 181);
            this.lvList.TabIndex = 5;
            this.lvList.UseCompatibleStateImageBehavior = false;
            this.lvList.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 120;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 200;
            // 
            // buCancel
            // 
            this.buCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buCancel.Location = new System.Drawing.Point(304, 224);
            this.buCancel.Name = "buCancel";
            this.buCancel.Size = new System.Drawing.Size(80, 25);
            this.buCancel.TabIndex = 6;
            this.buCancel.Text = "Abbrechen";
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(208, 224);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(80, 25);
            this.buOK.TabIndex = 7;
            this.buOK.Text = "OK";
            // 
            // WerteAuswahlForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buCancel;
            this.ClientSize = new System.Drawing.Size(393, 258);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.buCancel);
            this.Controls.Add(this.tbSuchbegriffe);
            this.Controls.Add(this.lvList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "WerteAuswahlForm";
            this.Text = "Werte Auswählen";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
