/*
 * Modal dialog for choosing a Kalkulationsschema through a picker control, with OK usable only
 * while a schema is selected. The picker's AuswahlGeändert event and the Kalkulationsschema setter
 * both run ucKalk_AuswahlGeändert, which sets buOK.Enabled from whether the picker holds a schema.
 * ProcessCmdKey maps the configured confirm and cancel keys onto the same click handlers, setting
 * DialogResult first. Callers can preset the schema through the property and read the choice back
 * after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;




using WaWi.Artikel.Artikelstamm;

using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;



namespace WaWi.Artikel.Kalkulation
{
  /// <summary>
  /// Dialog zur Auswahl eines Kalkulationsschemas
  /// </summary>
  public class KalkulationsschemaAuswahlDialog : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblPrompt;
    private System.Windows.Forms.Button buOK;
    private System.Windows.Forms.Button buCancel;
    private WaWi.Artikel.Kalkulation.KalkulationsschemenPicker ucKalk;

    public KalkulationsschemaAuswahlDialog()
    {
      InitializeComponent();
      
      // The picker starts with no schema, so OK stays off until a selection or the property setter
      // turns it on.
      buOK.Enabled = false;
    }

    /// <summary>
    /// OK wurde gedrückt... den Dialog schließen.
    /// </summary>
    private void buOK_Click(object sender, System.EventArgs e)
    {
      // This guard matters for the key path, which calls this handler even while the button is
      // disabled, so a confirm key with nothing selected does not close the dialog.
      if (buOK.Enabled)
      {
        this.Close();
      }
    }

    /// <summary>
    /// Schließt den Dialog.
    /// </summary>
    private void buCancel_Click(object sender, System.EventArgs e)
    {
      this.Close();
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if ((keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Endeingabe)) ||
          (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Enter)))
      {
        // With no selection, DialogResult is left alone and the key is still consumed, so the
        // dialog stays open.
        if (buOK.Enabled)
          DialogResult = DialogResult.OK;
        buOK_Click(null, null);
        return true;
      }
      else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Abbrechen))
      {
        DialogResult = DialogResult.Cancel;
        buCancel_Click(null, null);
        return true;
      }
      // Any other key gets the normal form handling.
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Das ausgewählte Kalkulationsschema.
    /// </summary>
    public Kalkulationsschema Kalkulationsschema
    {
      get { return ucKalk.Kalkulationsschema; }
      set
      {
        ucKalk.Kalkulationsschema = value;
        // The handler is called directly so that OK follows a schema set from code, for example
        // being disabled again when null is assigned.
        this.ucKalk_AuswahlGeändert(null, null);
      }
    }

    /// <summary>
    /// Die Auswahl wurde verändert!
    /// </summary>
    private void ucKalk_AuswahlGeändert(object sender, EventArgs e)
    {
      if(ucKalk.Kalkulationsschema == null)
        buOK.Enabled = false;
      else
        buOK.Enabled = true;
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

    #region Vom Windows-Formular-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblPrompt = new System.Windows.Forms.Label();
      this.buOK = new System.Windows.Forms.Button();
      this.buCancel = new System.Windows.Forms.Button();
      this.ucKalk = new KalkulationsschemenPicker();
      this.SuspendLayout();
      //
      // lblPrompt
      //
      this.lblPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.lblPrompt.BackColor = System.Drawing.SystemColors.Control;
      this.lblPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblPrompt.Location = new System.Drawing.Point(26, 8);
      this.lblPrompt.Name = "lblPrompt";
      this.lblPrompt.Size = new System.Drawing.Size(256, 23);
      this.lblPrompt.TabIndex = 3;
      this.lblPrompt.Text = "Wählen Sie ein Kalkulationsschema aus.";
      //
      // buOK
      //
      this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buOK.Location = new System.Drawing.Point(70, 64);
      this.buOK.Name = "buOK";
      this.buOK.Size = new System.Drawing.Size(70, 24);
      this.buOK.TabIndex = 1;
      this.buOK.Text = "&OK";
      this.buOK.Click += new System.EventHandler(this.buOK_Click);
      //
      // buCancel
      //
      this.buCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buCancel.Location = new System.Drawing.Point(150, 64);
      this.buCancel.Name = "buCancel";
      this.buCancel.Size = new System.Drawing.Size(70, 24);
      this.buCancel.TabIndex = 2;
      this.buCancel.Text = "&Abbrechen";
      this.buCancel.Click += new System.EventHandler(this.buCancel_Click);
      //
      // ucKalk
      //
      this.ucKalk.ComboBox = null;
      this.ucKalk.Kalkulationsschema = null;
      this.ucKalk.Location = new System.Drawing.Point(32, 32);
      this.ucKalk.Name = "ucKalk";
      this.ucKalk.Size = new System.Drawing.Size(234, 21);
      this.ucKalk.TabIndex = 4;
      this.ucKalk.AuswahlGeändert += new System.EventHandler(this.ucKalk_AuswahlGeändert);
      //
      // KalkulationsschemaAuswahlDialog
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(295, 100);
      this.Controls.Add(this.ucKalk);
      this.Controls.Add(this.buCancel);
      this.Controls.Add(this.buOK);
      this.Controls.Add(this.lblPrompt);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "KalkulationsschemaAuswahlDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Kalkulieren";
      this.ResumeLayout(false);

    }
    #endregion
  }
}
