/*
 * Shows the purchase tiered prices of one supplier catalog entry. Beyond the article columns it
 * also hides the supplier column, because a catalog entry already fixes the supplier. Assigning
 * Lieferantenartikel loads the entries into Rabatte. The overridden Rabatte setter then turns
 * adding new entries on or off depending on whether the collection's default values carry a
 * supplier. Opening an entry creates an EinkaufKatalogartikelStaffelpreiseDialog.
 */
#nullable disable
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Artikel.Rabatte.Ansichten
{
	/// <summary>
	/// Zusammenfassung für EinkaufKatalogartikelStaffelpreiseControl.
	/// </summary>
	public class EinkaufKatalogartikelStaffelpreiseControl : RabatteControl
	{
    private System.ComponentModel.IContainer components;

    public EinkaufKatalogartikelStaffelpreiseControl()
    {
      InitializeComponent();
      // Without a logged-in user only the designer layout is built and no columns are hidden.
      if (User.Current == null)
        return;

      lvStaffelpreise.HideColumn(chArtikel);
      lvStaffelpreise.SpaltenGeschützt[chArtikel.Index] = 1;

      lvStaffelpreise.HideColumn(chZeichnungsnummer);
      lvStaffelpreise.SpaltenGeschützt[chZeichnungsnummer.Index] = 1;
      
      lvStaffelpreise.HideColumn(chArtikelnummer);
      lvStaffelpreise.SpaltenGeschützt[chArtikelnummer.Index] = 1;

      lvStaffelpreise.HideColumn(chLieferant);
      lvStaffelpreise.SpaltenGeschützt[chLieferant.Index] = 1;
    }

    /// <summary>
    /// Extends the base property so that the ability to add entries is re-evaluated every time a
    /// collection is assigned.
    /// </summary>
    public override RabattCollection Rabatte
    {
      get { return base.Rabatte; }
      set 
      { 
        base.Rabatte = value;

        // When null is assigned, AllowNew keeps whatever value it had before.
        if (Rabatte != null)
        {
          // New entries are only allowed when the defaults name a supplier. For example, a catalog
          // entry whose defaults have a supplier enables adding, and one with no supplier disables
          // it.
          AllowNew = Rabatte.DefaultWerte.Lieferant != null;
        }
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Lieferantenartikel
    {
      get { return lieferantenartikel; }
      set 
      { 
        lieferantenartikel = value;

        if (value != null)
        {
          // The cursor is restored in finally, so a failing query does not leave the parent form
          // with the wait cursor.
          System.Windows.Forms.Cursor c = Cursor;
          try
          {
            if (ParentForm != null)
              ParentForm.Cursor = Cursors.WaitCursor;
            // Assigning through the Rabatte property here also triggers the AllowNew decision
            // above.
            Rabatte = RabattCollection.EinkaufKatalogartikelStaffelpreise(lieferantenartikel);
          }
          finally
          {
            if (ParentForm != null)
              ParentForm.Cursor = c;
          }
        }
        else
          Rabatte = null;

      }
    }

    protected override RabattDialogBase GetRabattDialog(Rabatt Rabatt)
    {
      // The dialog gets the control's AnzeigeFilter together with the chosen entry.
      return new EinkaufKatalogartikelStaffelpreiseDialog(Rabatt, AnzeigeFilter);
    }

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Vom Komponenten-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // lvStaffelpreise
      // 
      this.lvStaffelpreise.Size = new System.Drawing.Size(856, 184);
      // 
      // EinkaufKatalogartikelStaffelpreiseControl
      // 
      this.Name = "EinkaufKatalogartikelStaffelpreiseControl";
      this.Size = new System.Drawing.Size(856, 184);
      this.ResumeLayout(false);

    }
    #endregion
	}
}
