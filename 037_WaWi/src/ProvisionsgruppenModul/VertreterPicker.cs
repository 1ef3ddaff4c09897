/*
 * Lets the user pick one representative by typing a number or searching, and shows its number and
 * name in the picker's text boxes. Setting by ID, by number or through a search all end in the
 * Vertreter setter, which fills both text boxes and raises OnAuswahlGeändert. An ID of 0 or an
 * empty or null number clears the selection.
 */
namespace ProvisionsgruppenModul
{
  using WindowsControlLibrary.Base;
  using System.Windows.Forms;
  using System.ComponentModel;
  using WindowsControlLibrary;
  using DatabaseLibrary;
  using WaWi.Geschäftspartner.ProvisionsgruppenModul;

  public class VertreterPicker: BasePicker
  {
    private IContainer components;
    private Vertreter vertreter;

    #region Constructor/Dispose
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
      this.SuspendLayout();
      // 
      // toolTip
      // 
      this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
      // 
      // tbBezeichnung
      // 
      this.tbBezeichnung.Size = new System.Drawing.Size(107, 21);
      // 
      // VertreterPicker
      // 
      this.Name = "VertreterPicker";
      this.Size = new System.Drawing.Size(224, 21);
      ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    public VertreterPicker(): base(true)
    {
      this.InitializeComponent();
    }
    #endregion

    #region Properties
    /// <summary>
    /// Maps the base picker's generic record ID onto VertreterID, so both share the same
    /// zero-means-none rule.
    /// </summary>
    public override int DatensatzID
    {
      set 
      {
        this.VertreterID = value;
      }
      get 
      {
        return VertreterID;
      }
    }

    public Vertreter Vertreter
    {
      set
      {
        this.vertreter = value;
        if(value != null) 
        {
          this.tbNummer.Text = value.Nummer;
          this.tbBezeichnung.Text = value.Name;
        }
        else
        {
          // Clearing writes the translation of an empty string into both boxes.
          this.tbNummer.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("");
          this.tbBezeichnung.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("");
        }
        this.OnAuswahlGeändert();
      }
      get
      {
        return this.vertreter;
      }
    }

    public int VertreterID
    {
      set 
      {
        Vertreter pro;
        if(value == 0)
          pro = null;
        else
          pro = new Vertreter(this.User, value);

        this.Vertreter = pro;
      }
      get
      {
        if(vertreter != null)
        {
          return vertreter.ID;
        }
        else
          return 0;
      }
    }

    public string Vertreternummer
    {
      set 
      {
        Vertreter pro;
        if(value == "" || value == null)
          pro = null;
        else
          pro = new Vertreter(User, value);

        this.Vertreter = pro;
      }
      get 
      {
        if(vertreter != null)
          return vertreter.Nummer;
        else
          return null;
      }
    }
    #endregion

    #region eigene Methoden
    protected override bool Suchen()
    {
      // Opens the representative list dialog; only an OK result replaces the current selection.
      VertreterFormular svf = new VertreterFormular(User, true, null);
      if(svf.ShowDialog() == DialogResult.OK)
      {
        this.Vertreter = svf.vertreter;
        return true;
      }
      return false;
    }

    /// <summary>
    /// On validation, the typed number is resolved into a representative, or the selection is
    /// cleared when the box is empty.
    /// </summary>
    protected override void PickerValidating()
    {
      if(this.tbNummer.Text == "")
        this.Vertreternummer = "";
      else
        this.Vertreternummer = this.tbNummer.Text;
    } 
    #endregion
  }

}
