/*
 * Lets the user pick a calculation scheme either from a combo box or through the scheme list
 * dialog, and keeps the text box, the combo and the stored scheme in step. Both combo selections
 * and dialog results go through the Kalkulationsschema setter, which updates the text, refills the
 * combo and raises OnAuswahlGeändert. Combo positions map to schemes by enumeration order, with
 * position 0 as the blank entry.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;

namespace WaWi.Artikel.Kalkulation;

public class KalkulationsschemenPicker : BasePicker
{
    private Kalkulationsschema schema;

    private FenvitoComboBox combo;

    private KalkulationsschemenCollection schemen;

    private IContainer components;

    public Kalkulationsschema Kalkulationsschema
    {
        get
        {
            return schema;
        }
        set
        {
            schema = value;
            if (schema == null)
            {
                tbBezeichnung.Text = "";
            }
            else
            {
                tbBezeichnung.Text = schema.Bezeichnung;
            }
            AktualisiereCombobox();
            OnAuswahlGeändert();
        }
    }

    public KalkulationsschemenPicker()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Opens the list without an article, so no preview is shown. Only an OK result changes the
    /// scheme, and true is returned either way.
    /// </summary>
    protected override bool Suchen()
    {
        using (KalkulationsSchemenForm form = new KalkulationsSchemenForm(null))
        {
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                Kalkulationsschema = form.Kalkulationsschema;
                AktualisiereCombobox();
            }
            return true;
        }
    }

    public FenvitoComboBox ComboBox
    {
        get
        {
            return combo;
        }
        set
        {
            combo = value;
            if (combo != null)
            {
                combo.SelectedValueChanged += AktualisiereSchema;
            }
            AktualisiereCombobox();
        }
    }

    /// <summary>
    /// Position 0 is the blank entry and clears the scheme. Any other position n is resolved by
    /// walking schemen to its nth item; for example, index 2 picks the second scheme. This lines up
    /// because schemen is the same instance that filled the combo.
    /// </summary>
    private void AktualisiereSchema(object sender, EventArgs args)
    {
        if (schemen != null)
        {
            if (combo.SelectedIndex == 0)
            {
                Kalkulationsschema = null;
                return;
            }
            int num = 1;
            {
                foreach (Kalkulationsschema item in schemen)
                {
                    if (combo.SelectedIndex == num)
                    {
                        Kalkulationsschema = item;
                        break;
                    }
                    num++;
                }
                return;
            }
        }
    }

    /// <summary>
    /// False while the combo is being refilled, so events that reach the setter during a refill do
    /// not start a nested one.
    /// </summary>
    private bool AktualisiereCombobox_Active = true;

    private void AktualisiereCombobox()
    {
        if (combo != null && AktualisiereCombobox_Active)
        {
            AktualisiereCombobox_Active = false;
            schemen = new KalkulationsschemenCollection();
            combo.Items.Clear();
            combo.Items.Add("");
            // Index to select. It stays 0 (blank) unless a scheme with the current ID is found:
            // with entries blank, A and B, a match on B gives 2. The match uses ID because the
            // collection has just been reloaded.
            int num = 0;
            int num2 = 1;
            foreach (Kalkulationsschema item in schemen)
            {
                combo.Items.Add(item.Bezeichnung);
                if (Kalkulationsschema != null && item.ID == Kalkulationsschema.ID)
                {
                    num = num2;
                }
                num2++;
            }
            // The handler is detached while the index is set, so restoring the selection does not
            // run the setter again.
            combo.SelectedValueChanged -= new EventHandler(AktualisiereSchema);
            combo.SelectedIndex = num;
            combo.SelectedValueChanged += new EventHandler(AktualisiereSchema);
            AktualisiereCombobox_Active = true;
        }
    }

    protected override void PickerValidating()
    {
    }

    protected override void Dispose(bool disposing)
    {
        if(disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code
    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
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
}
