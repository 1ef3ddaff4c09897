/*
 * A Windows Forms picker for choosing a Werkbereich, either by typing its number or through the
 * Unternehmensstruktur search dialog, with the number and its Bereich Bezeichnung shown side by
 * side. Typed input reaches the Organisationseinheit setter through OrganisationseinheitNummer
 * when the control validates. The search path assigns the chosen Werkbereich to that setter
 * directly. The setter updates both text boxes and aktWerkbereich, and raises OnAuswahlGeändert
 * when the selection really differs. Only the Werkbereich structure type is handled; for other
 * types the lookups return null and the search does nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using PersonalModul.Unternehmensstruktur;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;

namespace PPS.Organisationseinheiten
{
  public class OrganisationseinheitPicker: WindowsControlLibrary.Base.BasePicker, WindowsControlLibrary.Interfaces.IOrganisationseinheitPicker
  {
    /// <summary>
    /// Last Werkbereich set or built by the Organisationseinheit accessors; the setter compares the
    /// incoming ID against it to decide whether a change event is due.
    /// </summary>
    private Werkbereich aktWerkbereich;
    private WindowsControlLibrary.Strukturen.StrukturTyp aktStrukturTyp;
    private string organisationseinheitnummer = "";//zum speichern der Nummer für den set-Accessor
    private bool auswahlgeändert;

    /// <summary>
    /// When false, assigning null to Organisationseinheit still clears both text boxes, through the
    /// branch that ignores the structure type.
    /// </summary>
    public bool AllowNullSelect;
    /// <summary>
    /// Handed to UnternehmensstrukturFormular as its second constructor argument when searching.
    /// </summary>
    public bool Terminal;

    private System.ComponentModel.IContainer components;

    public OrganisationseinheitPicker()
      : base(true)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    public bool getFocus
    {
      get { return tbNummer.Focused; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string OrganisationseinheitNummer
    {
      get { return tbNummer.Text; }
      // A non-empty number is resolved to a Werkbereich and assigned through Organisationseinheit,
      // which fills both text boxes; an empty or null number clears the selection.
      set
      {
        try
        {
          organisationseinheitnummer = value;
          if (value != null && value != "")
          {
            String bez = "";
            if (aktStrukturTyp == WindowsControlLibrary.Strukturen.StrukturTyp.Werkbereich)
            {
              this.Organisationseinheit = new Werkbereich(organisationseinheitnummer);
              bez = ((Werkbereich)this.Organisationseinheit).Bereich.Bezeichnung;
            }
            //Fehler in Organisationseinheit aufgetreten?
            if (this.Organisationseinheit == null)
            {
              tbBezeichnung.Text = bez;
            }
          }
          else
          {
            tbBezeichnung.Text = "";
            this.Organisationseinheit = null;
          }
        }
        catch (Exception)
        {
          // Any failure while building the Werkbereich clears the selection, flags the control
          // through the error provider and puts the cursor back into the number box.
          this.Organisationseinheit = null;
          error.SetError(this, Sprachtools.Translate("Die eingegebene Organisationsnummer ist ungültig!"));
          tbNummer.Focus();
          tbNummer.Select();
        }
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public WindowsControlLibrary.Strukturen.StrukturTyp StrukturTyp
    {
      get { return aktStrukturTyp; }
      set { aktStrukturTyp = value; }
    }

    public override string Text
    {
      get { return tbNummer.Text; }
      set { organisationseinheitnummer = value; }
    }

    /// <summary>
    /// Organisationseinheit-Objekt
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public WindowsControlLibrary.Interfaces.IOrganisationseinheitInterface Organisationseinheit
    {
      // Each read builds a fresh Werkbereich from the typed number and caches it in
      // aktWerkbereich, so the result follows tbNummer.
      get
      {
        if (aktStrukturTyp == StrukturTyp.Werkbereich)
        {
          if (tbNummer.Text == "")
          {
            this.aktWerkbereich = null;
            return null;
          }
          else
          {
            this.aktWerkbereich = new Werkbereich(tbNummer.Text);
            return this.aktWerkbereich;
          }
        }
        return null;
      }
      set
      {
        // The change test runs before aktWerkbereich is replaced: with current ID 5, assigning ID
        // 5 raises nothing, ID 7 raises the event, and null raises it only if something was
        // selected.
        if (value != null)
        {
          if (aktWerkbereich == null)
            this.auswahlgeändert = true;
          else
            this.auswahlgeändert = (((Werkbereich)value).ID != aktWerkbereich.ID);
        }
        else
          this.auswahlgeändert = (aktWerkbereich != null);


        if (value != null || this.AllowNullSelect == true)
        {
          try
          {
            if (aktStrukturTyp == StrukturTyp.Werkbereich)
            {
              if (value == null)
              {
                aktWerkbereich = null;
                tbNummer.Text = "";
                tbBezeichnung.Text = "";
              }
              else
              {
                aktWerkbereich = (Werkbereich)value;
                tbNummer.Text = aktWerkbereich.Nummer;
                tbBezeichnung.Text = aktWerkbereich.Bereich.Bezeichnung;
              }
            }
          }
          catch (DatabaseLibrary.Base.ZephirRecordNotFoundException e)
          {
            ZephirEvents.Notification(e.Message);
          }
        }
        else
        {
          aktWerkbereich = null;
          tbNummer.Text = "";
          tbBezeichnung.Text = "";
        }
        
        // The event fires only after both text boxes and aktWerkbereich hold the new value.
        if (this.auswahlgeändert == true)
        {
          this.auswahlgeändert = false;
          this.OnAuswahlGeändert();
        }
      }
    }

    public void setFocus()
    {
      tbNummer.Focus();
    }

    /// <summary>
    /// Pushes the typed number through the OrganisationseinheitNummer setter, which does the lookup
    /// and the error reporting.
    /// </summary>
    protected override void PickerValidating()
    {
      try
      {
        OrganisationseinheitNummer = tbNummer.Text;

      }
      catch (ApplicationException)
      {
        this.aktWerkbereich = null;
      }
    }

    protected override bool Suchen()
    {
      if (aktStrukturTyp == StrukturTyp.Werkbereich)
      {
        using (var usf = new UnternehmensstrukturFormular(true, Terminal))
        {
          // The dialog is owned by the enclosing form, or by the main window when the picker sits
          // on no form; only OK takes over its selected Werkbereich.
          if (usf.ShowDialog((FindForm() ?? ZephirBaseForm4.MainWindow)) == DialogResult.OK)
          {
            Organisationseinheit = (Werkbereich)usf.aktBereich.Werkbereich;
            return true;
          }
        }
      }


      return false;
    }

    private void OrganisationseinheitPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      PickerValidating();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Besides layout, this wires the control's Validating event to PickerValidating, which is what
    /// resolves typed numbers.
    /// </summary>
    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
      this.SuspendLayout();
      //
      // buSuchen
      //
      this.buSuchen.Size = new System.Drawing.Size(19, 22);
      this.toolTip.SetToolTip(this.buSuchen, "F3 - Suchen");
      //
      // tbBezeichnung
      //
      this.tbBezeichnung.Size = new System.Drawing.Size(171, 21);

      // 
      // OrganisationseinheitPicker
      // 
      this.Name = "OrganisationseinheitPicker";
      this.Size = new System.Drawing.Size(240, 22);
      this.Validating += new System.ComponentModel.CancelEventHandler(this.OrganisationseinheitPicker_Validating);
      ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
