/*
 * Provides a picker for one supplier catalog article, identified by the order number typed into
 * the base class's number box. Leaving the box resolves the text through Lieferantenkatalog.Laden
 * within the current supplier, while Suchen opens a search form. Both paths end in the
 * Lieferantenartikel setter, which syncs the text boxes and the supplier and raises the
 * selection-changed notification.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

using DatabaseLibrary.Base;
using FormularModul;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;

#endregion


namespace WaWi.Artikel.Lieferantenkatalog
{
  /// <summary>Summary for Lieferantenartikel.</summary>
  public class LieferantenartikelPicker : BasePicker
  {
    #region private members
    /// <summary>
    /// When true, a failed lookup in PickerValidating clears the selection and keeps the typed text
    /// instead of rethrowing.
    /// </summary>
    public bool AllowUngültigeArtikelnummer;

    private Lieferantenkatalog lieferantenartikel;
    private WaWi.Geschäftspartner.Lieferant lieferant;

    private System.ComponentModel.IContainer components;

    #endregion


    #region Constructors
    public LieferantenartikelPicker() : base(true)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // Overrides the base class width of the number box after designer initialization.
      tbNummer.Width = 87;
    }

    #endregion


    #region Dispose

    /// <summary>Overrides - Dispose</summary>
    protected override void Dispose(bool disposing) 
    {
      if(disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Properties

    /// <summary>Property - Lieferantenartikel</summary>
    public Lieferantenkatalog Lieferantenartikel
    {
      get { return lieferantenartikel; }
      set
      {
        lieferantenartikel = value;
        if (value != null)
        {
          // Taking the article's supplier makes later typed lookups and searches use that same
          // supplier.
          Lieferant = value.Lieferant;
          tbNummer.Text = value.Bestellnummer;
          tbBezeichnung.Text = value.Bezeichnung1;
        }
        else
        {
          tbNummer.Text = "";
          tbBezeichnung.Text = "";
        }
        // This is raised on every assignment, including null and the same value again.
        OnAuswahlGeändert();
      }
    }
    /// <summary>Property - Lieferant</summary>
    public WaWi.Geschäftspartner.Lieferant Lieferant
		{
			get { return lieferant; }
			set { lieferant = value; }
		}
    /// <summary>Property - DatensatzID</summary>
    public override int DatensatzID
    {
      // The ID comes from the selected article. Assignments through the setter are ignored.
      get { return DatensatzToolkit.GetNullSafeID(lieferantenartikel); }
      set {  }
    }

    public string ArtikelNummer
    {
      get { return tbNummer.Text; }
      set { tbNummer.Text = value; }
    }

    public bool getFocus
    {
      get { return tbNummer.Focused; }
    }
    #endregion

    protected override bool Suchen()
    {
      // With no selection, 0 is passed as the ID, together with the typed text and the current
      // supplier.
      int id = Lieferantenartikel == null ? 0 : Lieferantenartikel.ID;
      using (LieferantenkatalogFormular form = new LieferantenkatalogFormular(User, Lieferant, tbNummer.Text,id))
      {
        if (form.ShowDialog(this) == DialogResult.OK)
        {
          // Only OK replaces the selection. Cancel leaves both the article and the text unchanged.
          Lieferantenartikel = form.Lieferantenartikel;
          return true;
        }
      }
      return false;
    }

    protected override void PickerValidating()
    {
      if (tbNummer.Text == "")
      {
        Lieferantenartikel = null;
        return;
      }
      // Skips reloading when the text still matches the selected article's order number, so
      // repeated validation does not hit the lookup again.
      if (Lieferantenartikel != null && Lieferantenartikel.Bestellnummer == tbNummer.Text) return;
      try
      {
        Lieferantenartikel = Lieferantenkatalog.Laden(lieferant, tbNummer.Text);
      }
      catch (Exception ex)
      {
        // With invalid numbers allowed, the selection is cleared while the text shows the
        // unmatched number.
        if (!AllowUngültigeArtikelnummer) throw ex;
        // The field is set directly because the property setter would blank both text boxes.
        lieferantenartikel = null;
        OnAuswahlGeändert();
      }
    }

    public void setFocus() { tbNummer.Focus(); }

    #region Windows Form Designer generated Code

    /// <summary>Required method for Designer support - do not modify
    /// the contents of this method with the code editor.</summary>
    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
      this.SuspendLayout();
      // 
      // LieferantenartikelPicker
      // 
      this.Name = "LieferantenartikelPicker";
      ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

  }
}
