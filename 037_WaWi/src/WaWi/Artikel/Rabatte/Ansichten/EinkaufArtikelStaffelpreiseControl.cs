/*
 * Shows the purchase tiered prices and discounts of one article in the inherited list. Because the
 * list always belongs to a single article, the constructor hides the article, drawing-number and
 * article-number columns and flags each with 1 in SpaltenGeschützt. Assigning Artikel loads the
 * matching collection into Rabatte, and Reload repeats that query for the same article. Opening an
 * entry goes through GetRabattDialog, which creates an EinkaufArtikelStaffelpreiseDialog.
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

using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Rabatte.Ansichten
{
	/// <summary>
	/// Zusammenfassung für EinkaufArtikelStaffelpreiseControl.
	/// </summary>
  public class EinkaufArtikelStaffelpreiseControl : RabatteControl
  {
    private IContainer components;
    private WaWi.Artikel.Artikelstamm.Artikel artikel;


    public EinkaufArtikelStaffelpreiseControl()
    {
      InitializeComponent();
      // With no logged-in user the control keeps only its designer layout and skips the column and
      // AllowNew setup.
      if (User.Current == null)
        return;

      lvStaffelpreise.HideColumn(chArtikel);
      lvStaffelpreise.SpaltenGeschützt[chArtikel.Index] = 1;

      lvStaffelpreise.HideColumn(chZeichnungsnummer);
      lvStaffelpreise.SpaltenGeschützt[chZeichnungsnummer.Index] = 1;

      lvStaffelpreise.HideColumn(chArtikelnummer);
      lvStaffelpreise.SpaltenGeschützt[chArtikelnummer.Index] = 1;

      // AllowNew is switched off while the inherited Initialisierung flag is set, and the flag is
      // reset right after.
      Initialisierung = true;
      AllowNew = false; 
      Initialisierung = false;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public WaWi.Artikel.Artikelstamm.Artikel Artikel
    {
      get { return artikel; }
      set 
      { 
        artikel = value;

        if (value != null)
        {
          // The cursor is saved first and written back in the finally block, so the parent form
          // gets its cursor back even if the query throws.
          System.Windows.Forms.Cursor c = Cursor;
          try
          {
            if (ParentForm != null)
              ParentForm.Cursor = Cursors.WaitCursor;
            // The inherited UngueltigePreiseAusblenden setting is passed through, so the loaded
            // list follows the control's current filter.
            Rabatte = RabattCollection.EinkaufArtikelStaffelpreise(artikel, 0, true, 0, 0, true, UngueltigePreiseAusblenden, -1);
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
      // The dialog receives the control's AnzeigeFilter together with the selected entry.
      return new EinkaufArtikelStaffelpreiseDialog(Rabatt, AnzeigeFilter);
    }

    public void Reload()
    {
      // Reassigning the stored article runs the setter again, which repeats the database query and
      // replaces Rabatte.
      Artikel = artikel;
    }

    #region Vom Komponenten-Designer generierter Code
    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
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
      // EinkaufArtikelStaffelpreiseControl
      // 
      this.Name = "EinkaufArtikelStaffelpreiseControl";
      this.Size = new System.Drawing.Size(856, 184);
      this.ResumeLayout(false);

    }
    #endregion

    #endregion
  }
}
