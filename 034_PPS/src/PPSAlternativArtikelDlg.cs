//zephir
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

//extern
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

//intern
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;

namespace PPS
{
	public class PPSAlternativArtikelDlg:ZephirDialog
	{
		#region private
		private WaWi.Artikel.Artikelstamm.Artikel parentartikel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbTop;
		private System.Windows.Forms.Label laMeldung;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvAlternativartikel;
		private System.Windows.Forms.ColumnHeader chArtikelNr;
		private System.Windows.Forms.ColumnHeader chBez;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chBestand;
		
		/// <summary>
		/// Returns the Alternativartikel stored in the Tag of the first selected row, or null when
		/// no row is selected; with single or multiple selection only the first item counts.
		/// </summary>
		public WaWi.Artikel.Artikelstamm.Folgeverarbeitung.Alternativartikel ausgewählerArtikel
		{
			get
			{
				if (lvAlternativartikel.SelectedItems.Count > 0)
					return (WaWi.Artikel.Artikelstamm.Folgeverarbeitung.Alternativartikel) lvAlternativartikel.SelectedItems[0].Tag;	
				else
					return null;
			}
		}
		
		#endregion private	

		#region construct and destruct
		public PPSAlternativArtikelDlg()
		{
			InitializeComponent();
		}
		public PPSAlternativArtikelDlg(WaWi.Artikel.Artikelstamm.Artikel artikel)
		{
			// Without a current user nothing below runs: no controls are built, parentartikel
			// stays null and the list is not filled.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			parentartikel = artikel;
			InitializeComponent();
			// OK stays disabled until a row is selected; lvAlternativartikel_SelectedIndexChanged
			// then enables it.
			OkButton.Enabled = false;
			laMeldung.Text = Sprachtools.Translate("Der Artikel '{0}' ist gesperrt.\nEs stehen folgende Alternativartikel zur Auswahl:", artikel.Bezeichnung);
			// Must follow InitializeComponent, because FillListView reads the column headers'
			// Index values and the list view's column count.
			FillListView();
		}

		/// <summary>
		/// Adds one row per alternative article whose base article is not blocked, filling article
		/// number, description, quantity and summed stock. Subitems are addressed through each
		/// header's Index rather than fixed positions.
		/// </summary>
		private void FillListView()
		{
			foreach (WaWi.Artikel.Artikelstamm.Folgeverarbeitung.Alternativartikel i in parentartikel.GetAlternativArtikel())
			{
				if (!i.FolgeArtikel.BasisArtikel.ArtikelSperre)
				{
					// The empty string array has one entry per column, so every SubItems index
					// used below exists.
					ListViewItem li = new ListViewItem(new string[ lvAlternativartikel.Columns.Count]);
					decimal bestand = 0;
				
					li.SubItems[chArtikelNr.Index].Text = i.FolgeArtikel.Nummer;
					li.SubItems[chBez.Index].Text = i.FolgeArtikel.Bezeichnung;
					li.SubItems[chMenge.Index].Text = i.Menge.ToString();
					foreach (LagerVariante lv in i.FolgeArtikel.LagerVarianten)
					{
						// Only stock in these storage area types is summed; for example, Normal 5
						// plus Wareneingangslager 2 shows 7, while any other type adds nothing.
						if( lv.LagerBereich.LagerTyp == LagerTyp.Normal ||
							lv.LagerBereich.LagerTyp == LagerTyp.Lieferantenkonsignationslager ||
							lv.LagerBereich.LagerTyp == LagerTyp.Lieferantenkonsignationslager ||
							lv.LagerBereich.LagerTyp == LagerTyp.Wareneingangslager)
						{
							bestand += lv.Bestand;
						}
					}
					li.SubItems[chBestand.Index].Text = bestand.ToString();
					// The Tag keeps the Alternativartikel itself, which ausgewählerArtikel reads
					// back after the dialog closes.
					li.Tag = i;
					lvAlternativartikel.Items.AddOptimiert(li);
				}
			}
			// Runs once after the loop, after all rows have been passed to AddOptimiert.
			lvAlternativartikel.Items.ShowAddedListViewItems();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion construct and destruct 

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbTop = new System.Windows.Forms.GroupBox();
			this.laMeldung = new System.Windows.Forms.Label();
			this.lvAlternativartikel = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chArtikelNr = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.chBez = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.chMenge = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.chBestand = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.gbTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 284);
			this.buttonPanel.Size = new System.Drawing.Size(606, 43);
			// 
			// gbTop
			// 
			this.gbTop.Controls.Add(this.laMeldung);
			this.gbTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbTop.Location = new System.Drawing.Point(0, 0);
			this.gbTop.Name = "gbTop";
			this.gbTop.Size = new System.Drawing.Size(606, 86);
			this.gbTop.TabIndex = 1002;
			this.gbTop.TabStop = false;
			//
			//laMeldung
			//
			this.laMeldung.AutoSize = true;
			this.laMeldung.Location = new System.Drawing.Point(10, 15);
			this.laMeldung.Name = "laMeldung";
			this.laMeldung.Size = new System.Drawing.Size(68, 15);
			this.laMeldung.TabIndex = 0;
			this.laMeldung.Text = "<Meldung>";
			// 
			// lvAlternativartikel
			// 
			this.lvAlternativartikel.AllowColumnReorder = true;
			this.lvAlternativartikel.BackColor = System.Drawing.SystemColors.Window;
			this.lvAlternativartikel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikelNr,
            this.chBez,
            this.chMenge,
            this.chBestand});
			this.lvAlternativartikel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAlternativartikel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAlternativartikel.FullRowSelect = true;
			this.lvAlternativartikel.GridLines = true;
			this.lvAlternativartikel.HideSelection = false;
			this.lvAlternativartikel.Location = new System.Drawing.Point(0, 86);
			this.lvAlternativartikel.Name = "lvAlternativartikel";
			this.lvAlternativartikel.Protected = false;
			this.lvAlternativartikel.Size = new System.Drawing.Size(606, 198);
			this.lvAlternativartikel.SpalteAnpassen = true;
			this.lvAlternativartikel.TabIndex = 0;
			this.lvAlternativartikel.UseCompatibleStateImageBehavior = false;
			this.lvAlternativartikel.View = System.Windows.Forms.View.Details;
			this.lvAlternativartikel.SelectedIndexChanged += new System.EventHandler(this.lvAlternativartikel_SelectedIndexChanged);
			// 
			// chArtikelNr
			// 
			this.chArtikelNr.Text = "Artikelnummer";
			this.chArtikelNr.Width = 94;
			// 
			// chBez
			// 
			this.chBez.Text = "Bezeichnung";
			this.chBez.Width = 140;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMenge.Width = 67;
			// 
			// chBestand
			// 
			this.chBestand.Text = "Bestand";
			this.chBestand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// PPSAlternativArtikelDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(606, 327);
			this.Controls.Add(this.lvAlternativartikel);
			this.Controls.Add(this.gbTop);
			this.Name = "PPSAlternativArtikelDlg";
			this.Text = "Artikelsperre: Alternativartikel übernehmen";
			this.Controls.SetChildIndex(this.gbTop, 0);
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.lvAlternativartikel, 0);
			this.gbTop.ResumeLayout(false);
			this.gbTop.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code


		/// <summary>
		/// Ties OK to the selection, so whenever OK is enabled, ausgewählerArtikel returns a
		/// non-null value.
		/// </summary>
		private void lvAlternativartikel_SelectedIndexChanged(object sender, EventArgs e)
		{
			OkButton.Enabled = (lvAlternativartikel.SelectedItems.Count > 0);
		}

	}
}
