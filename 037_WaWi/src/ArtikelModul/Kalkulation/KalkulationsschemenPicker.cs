/*
 * Keeps one selected calculation scheme in sync with the picker's text box and an optional combo
 * box. Setting Kalkulationsschema, whether from code, from the search dialog or from the combo,
 * updates the text, rebuilds the combo from a freshly loaded scheme collection and raises the
 * selection-changed event. The combo's first entry is empty and means "no scheme", and each later
 * index maps to the scheme at the same position in that collection. A flag and a temporary
 * unsubscribe keep the rebuild from feeding back into itself.
 */
using WindowsControlLibrary.Base;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;

namespace ArtikelModul.Kalkulation
{
  /// <summary>
  /// Alles für die Auswahl der Kalkulationsschemen wie PickerControl.
  /// </summary>
  public class KalkulationsschemenPicker : BasePicker
  {
    #region Private Fields
    /// <summary>
    /// Current selection; null means no scheme is chosen.
    /// </summary>
    private Kalkulationsschema schema;
    private FenvitoComboBox combo;
    /// <summary>
    /// Collection loaded by the last combo rebuild, so its order matches the combo items after the
    /// empty first entry.
    /// </summary>
    private KalkulationsschemenCollection schemen;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
      this.SuspendLayout();
      // 
      // tbNummer
      // 
      this.tbNummer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tbNummer.Size = new System.Drawing.Size(182, 21);
      this.tbNummer.Visible = false;
      // 
      // buSuchen
      // 
      this.buSuchen.Dock = System.Windows.Forms.DockStyle.Right;
      this.buSuchen.Location = new System.Drawing.Point(215, 0);
      this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
      // 
      // tbBezeichnung
      // 
      this.tbBezeichnung.Location = new System.Drawing.Point(50, 0);
      this.tbBezeichnung.Size = new System.Drawing.Size(165, 21);
      // 
      // KalkulationsschemenPicker
      // 
      this.Name = "KalkulationsschemenPicker";
      ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
    #endregion

    #region Public Properties
    /// <summary>
    /// Das beinhaltete Schema.
    /// </summary>
    public Kalkulationsschema Kalkulationsschema
    {
      get { return schema; }
      set
      {
        // Stored before the combo rebuild so the rebuild can preselect this scheme by ID.
        schema = value;
        if (schema == null)
          tbBezeichnung.Text = Sprachtools.Translate("");
        else
          tbBezeichnung.Text = schema.Bezeichnung;
        AktualisiereCombobox();
        OnAuswahlGeändert();
      }
    }
    #endregion
    #region Constructors
    public KalkulationsschemenPicker()
    {
      InitializeComponent();
    }
    #endregion
    #region Protected Methods
    ///<summary>Öffnet die Auswahl der Kalkulationsschemen.</summary>
    protected override bool Suchen()
    {
      // The dialog result alone decides whether the selection changes; the method returns true
      // either way.
      using (KalkulationsSchemenForm f = new KalkulationsSchemenForm(null))
      {
        if (f.ShowDialog() == DialogResult.OK)
        {
          Kalkulationsschema = f.Kalkulationsschema;
          AktualisiereCombobox();
        }
      }
      return true;
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Combobox, die mit der Auswahl synchronisiert wird.
    /// </summary>
    public FenvitoComboBox ComboBox
    {
      get { return combo; }
      set
      {
        combo = value;
        if (combo != null)
          combo.SelectedValueChanged += AktualisiereSchema;
        AktualisiereCombobox();
      }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Maps the combo index back to a scheme: index 0 selects null, and index k selects the k-th
    /// scheme of schemen, so index 2 picks the second scheme; an index past the end leaves the
    /// selection unchanged.
    /// </summary>
    private void AktualisiereSchema(object sender, System.EventArgs args)
    {
      // schemen stays null until the first rebuild, because no mapping exists before then.
      if (schemen == null) return;
      if (combo.SelectedIndex == 0)
      {
        Kalkulationsschema = null;
        return;
      }
      int i = 1;
      foreach (Kalkulationsschema ks in schemen)
      {
        if (combo.SelectedIndex == i)
        {
          Kalkulationsschema = ks;
          return;
        }
        i++;
      }
    }
    /// <summary>
    /// Re-entry guard: while a rebuild runs, any nested call coming through the setter returns at
    /// once.
    /// </summary>
    private bool AktualisiereCombobox_Active = true;
    private void AktualisiereCombobox()
    {
      if (combo == null || AktualisiereCombobox_Active == false) return;
      AktualisiereCombobox_Active = false;
      // Reloaded on every rebuild, so the positions used by AktualisiereSchema always match the
      // items added below.
      schemen = new KalkulationsschemenCollection();
      combo.Items.Clear();
      combo.Items.Add("");
      // selIdx stays 0, the empty entry, when no scheme is set or no ID matches.
      int selIdx = 0, idx = 1;
      foreach (Kalkulationsschema ks in schemen)
      {
        combo.Items.Add(ks.Bezeichnung);
        if ((Kalkulationsschema != null) && (ks.ID == Kalkulationsschema.ID)) selIdx = idx;
        idx++;
      }
      // Detached while the index is set so this programmatic selection does not call the setter
      // again.
      combo.SelectedValueChanged -= AktualisiereSchema;
      combo.SelectedIndex = selIdx;
      combo.SelectedValueChanged += AktualisiereSchema;
      AktualisiereCombobox_Active = true;
    }
    /// <summary>
    /// No validation is done for this picker.
    /// </summary>
    protected override void PickerValidating()
    {
    }
    #endregion
  }
}
