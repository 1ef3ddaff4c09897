/*
 * Lists the supplier catalog articles loaded for every variant passed in, one checked row per
 * article, so the user can choose which ones go along with the master article or variant being
 * deleted. Each row's Tag holds the catalog article ID. Clicking OK snapshots the checked and
 * unchecked IDs into two lists, and the caller reads those lists after the dialog closes. Until OK
 * is clicked, both lists stay as the constructor left them.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

#endregion


namespace WaWi.Artikel.Lieferantenkatalog
{
	#region LieferantenartikelMitStammartikelLöschenDlg

	public class LieferantenartikelMitStammartikelLöschenDlg : ZephirDialog
	{
    
		#region    --- Membervariablen	
    /// <summary>
    /// IDs of rows ticked at the moment OK was clicked. This list does not follow later check
    /// changes. It stays null when the parameterless constructor or the early return without a user
    /// was used.
    /// </summary>
    private System.Collections.Generic.List<int> artikelChecked;
    private System.Collections.Generic.List<int> artikelUnchecked;
		#endregion

		#region Konstruktoren 
    /// <summary>Konstruktor LieferantenartikelMitStammartikelLöschenDlg</summary>
		public LieferantenartikelMitStammartikelLöschenDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

		}
    /// <summary>Konstruktor LieferantenartikelMitStammartikelLöschenDlg</summary>
    public LieferantenartikelMitStammartikelLöschenDlg(VariantenCollection Varianten, bool Stammartikel)
		{

      //
      // Required for Windows Form Designer support
      //
      this.InitializeComponent();
      // Without a current user, this returns before the header, the OK handler and both lists are
      // set up. Both accessors then return null and the list stays empty.
      if (User.Current == null) return;

      WindowState = FormWindowState.Normal;
      FormBorderStyle = FormBorderStyle.FixedDialog;
 
      if (Stammartikel)
        laHeader.Text = Sprachtools.Translate("Wählen Sie die Katalogartikel aus, die mit dem Stammartikel gelöscht werden sollen.");
      else
        laHeader.Text = Sprachtools.Translate("Wählen Sie die Katalogartikel aus, die mit der Variante gelöscht werden sollen.");

      // The handler is attached only in this constructor, so a dialog built with the parameterless
      // constructor never fills the result lists.
      this.OkButton.Click += new EventHandler(this.OkButton_Click);
      this.artikelChecked = new System.Collections.Generic.List<int>();
      this.artikelUnchecked = new System.Collections.Generic.List<int>();
      foreach (Artikelstamm.Artikel artikel in Varianten)
      {
        Lieferantenkatalog[] lArray = Lieferantenkatalog.KatalogartikelFürArtikelLaden(artikel.ID);
        for (int index = 0; index < lArray.Length; ++index)
        {
          // The array creates one subitem per column, so every column's Index is a valid SubItems
          // position. For example, six columns give SubItems 0 to 5, and SubItems[0] is the item's
          // own text.
          ListViewItem listViewItem = new ListViewItem(new string[lvArtikel.Columns.Count]);
          // The boxed ID is unboxed with an int cast when the results are collected, so it must be
          // an int.
          listViewItem.Tag = (object) lArray[index].ID;
          listViewItem.SubItems[this.chBestellnummer.Index].Text = lArray[index].Bestellnummer;
          listViewItem.SubItems[this.chBez1.Index].Text = lArray[index].Bezeichnung1;
          listViewItem.SubItems[this.chBez2.Index].Text = lArray[index].Bezeichnung2;
          listViewItem.SubItems[this.chLieferant.Index].Text = lArray[index].Lieferant.FirmBez1;
          listViewItem.SubItems[this.chHersteller.Index].Text = lArray[index].Hersteller;
          listViewItem.SubItems[this.chHstnr.Index].Text = lArray[index].Herstellernummer;
          // Every row starts checked, so by default all listed catalog articles are selected for
          // deletion.
          listViewItem.Checked = true;
          lvArtikel.Items.Add(listViewItem);
        }
      }
		}
		#endregion
    
    #region Methoden      
    /// <summary>Methode - CheckedLieferantenartikel</summary>
    public List<int> CheckedLieferantenartikel()
    {
      // Returns the snapshot taken at OK, not the live check state of the list.
      return this.artikelChecked;
    }
    /// <summary>Methode - Lieferantenartikel</summary>
    private List<int> Lieferantenartikel(bool BChecked)
    {
      List<int> list = new List<int>();
      foreach (ListViewItem listViewItem in this.lvArtikel.Items)
      {
        // Rows are split by comparing the check state with the requested flag, so the true and
        // false calls together cover every row exactly once.
        if (listViewItem.Checked == BChecked)
          list.Add((int) listViewItem.Tag);
      }
      return list;
    }
    /// <summary>Methode - UnCheckedLieferantenartikel</summary>
    public List<int> UnCheckedLieferantenartikel()
    {
      return this.artikelUnchecked;
    }    
    #endregion

    #region Properties
    /// <summary>
    /// Lets the caller see whether any catalog articles were found, for example to skip showing an
    /// empty dialog.
    /// </summary>
    public int ListViewItemsCount
    {
      get { return this.lvArtikel.Items.Count;}
    }
		#endregion
 
    #region Events

    private void OkButton_Click(object sender, EventArgs e)
    {
      // Both lists are rebuilt from the current rows. If the dialog is closed without OK, they
      // keep the empty lists from the constructor.
      this.artikelChecked = this.Lieferantenartikel(true);
      this.artikelUnchecked = this.Lieferantenartikel(false);      
    }
    #endregion

    #region Disposed

    /// <summary>Overrides - Dispose</summary>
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
		#endregion
    

    #region Windows Form Designer generated code
    private System.ComponentModel.IContainer components = null;
    private ColumnHeader chBestellnummer;
    private ColumnHeader chBez1;
    private ColumnHeader chBez2;
    private ColumnHeader chLieferant;
    private ColumnHeader chHersteller;
    private ColumnHeader chHstnr;
    private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvArtikel;
    private WindowsControlLibrary.BaseControls.ZephirLabel laHeader;

    /// <summary>	Required method for Designer support - do not modify
		/// 			the contents of this method with the code editor.
		/// </summary>
    private void InitializeComponent()
    {
      this.lvArtikel = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
      this.chBestellnummer = new System.Windows.Forms.ColumnHeader();
      this.chBez1 = new System.Windows.Forms.ColumnHeader();
      this.chBez2 = new System.Windows.Forms.ColumnHeader();
      this.chLieferant = new System.Windows.Forms.ColumnHeader();
      this.chHersteller = new System.Windows.Forms.ColumnHeader();
      this.chHstnr = new System.Windows.Forms.ColumnHeader();
      this.laHeader = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.SuspendLayout();
      // 
      // lvArtikel
      // 
      this.lvArtikel.AllowColumnReorder = true;
      this.lvArtikel.BackColor = System.Drawing.SystemColors.Window;
      this.lvArtikel.CheckBoxes = true;
      this.lvArtikel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBestellnummer,
            this.chBez1,
            this.chBez2,
            this.chLieferant,
            this.chHersteller,
            this.chHstnr});
      this.lvArtikel.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvArtikel.FullRowSelect = true;
      this.lvArtikel.GridLines = true;
      this.lvArtikel.HideSelection = false;
      this.lvArtikel.Location = new System.Drawing.Point(6, 26);
      this.lvArtikel.Name = "lvArtikel";
      this.lvArtikel.Protected = false;
      this.lvArtikel.Size = new System.Drawing.Size(490, 168);
      this.lvArtikel.TabIndex = 1001;
      this.lvArtikel.UseCompatibleStateImageBehavior = false;
      this.lvArtikel.View = System.Windows.Forms.View.Details;
      // 
      // chBestellnummer
      // 
      this.chBestellnummer.Text = "Bestellnummer";
      this.chBestellnummer.Width = 100;
      // 
      // chBez1
      // 
      this.chBez1.Text = "Bezeichnung";
      this.chBez1.Width = 105;
      // 
      // chBez2
      // 
      this.chBez2.Text = "Bezeichnung 2";
      this.chBez2.Width = 112;
      // 
      // chLieferant
      // 
      this.chLieferant.Text = "Lieferant";
      this.chLieferant.Width = 119;
      // 
      // chHersteller
      // 
      this.chHersteller.Text = "Hersteller";
      this.chHersteller.Width = 133;
      // 
      // chHstnr
      // 
      this.chHstnr.Text = "Herstellernr.";
      this.chHstnr.Width = 127;
      // 
      // laHeader
      // 
      this.laHeader.AutoSize = true;
      this.laHeader.Location = new System.Drawing.Point(6, 7);
      this.laHeader.Name = "laHeader";
      this.laHeader.Size = new System.Drawing.Size(0, 15);
      this.laHeader.TabIndex = 1002;
      this.laHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LieferantenartikelMitStammartikelLöschenDlg
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(502, 232);
      this.Controls.Add(this.laHeader);
      this.Controls.Add(this.lvArtikel);
      this.Name = "LieferantenartikelMitStammartikelLöschenDlg";
      this.Text = "Lieferantenartikel löschen";
      this.Controls.SetChildIndex(this.lvArtikel, 0);
      this.Controls.SetChildIndex(this.laHeader, 0);
      this.ResumeLayout(false);
      this.PerformLayout();

    }


    #endregion

  }
	#endregion
  
}
