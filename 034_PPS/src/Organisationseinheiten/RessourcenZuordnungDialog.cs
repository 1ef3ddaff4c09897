/*
 * A dialog that assigns one chosen resource (Arbeitskraft, Maschine or Werkzeug) to a given
 * Werkbereich and saves it. The user first picks a structure type in the combo box, which sets the
 * type of the embedded RessourcenPicker and clears any earlier pick. The OK handler then edits and
 * saves the picked resource with the Werkbereich handed to the constructor. The dialog closes with
 * OK only after the save went through.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using PPS.Ressourcen;
using WindowsControlLibrary.BaseControls;

namespace PPS.Organisationseinheiten
{
  /// <summary>
  /// Dialog, der Zuordnungen von Ressourcen zu einem Werkbereich ermöglicht
  /// </summary>
  public class RessourcenZuordnungDialog : ZephirBaseDialog, IRessourcenZuordnungDialog
  {
    /// <summary>
    /// Target that buOK_Click writes into the chosen resource; only the Werkbereich constructor
    /// sets it.
    /// </summary>
    private Werkbereich werkbereich;

    private System.ComponentModel.IContainer components;
    private GroupBox groupBox1;
    private ZephirLabel label1;
    private Button buOK;
    private Button buAbbrechen;
    private ZephirLabel label3;
    private ZephirComboBox cobTyp;
    private RessourcenPicker ucRessPicker;
    public RessourcenZuordnungDialog()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    public RessourcenZuordnungDialog(IRessourcenInterface iri)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      cobTyp.Items.Add(StrukturTyp.Werkzeuge);
      cobTyp.Items.Add(StrukturTyp.Arbeitskraft);
      cobTyp.Items.Add(StrukturTyp.Maschine);
      cobTyp.Focus();
      cobTyp.SelectedIndexChanged += new EventHandler(cobTyp_SelectedIndexChanged);
      cobTyp.Validating += new CancelEventHandler(cobTyp_Validating);
    }

    /// <summary>
    /// Fills the combo with the three assignable types and remembers the target Werkbereich.
    /// </summary>
    public RessourcenZuordnungDialog(Werkbereich werkbereich)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      cobTyp.Items.Add(StrukturTyp.Werkzeuge);
      cobTyp.Items.Add(StrukturTyp.Arbeitskraft);
      cobTyp.Items.Add(StrukturTyp.Maschine);
      cobTyp.Focus();
      cobTyp.SelectedIndexChanged += new EventHandler(cobTyp_SelectedIndexChanged);
      cobTyp.Validating += new CancelEventHandler(cobTyp_Validating);      
      this.werkbereich = werkbereich;
    }

    public IRessourcenInterface GewählteRessource
    {
      get { return ucRessPicker.Ressource; }
    }

    private void cobTyp_SelectedIndexChanged(object sender, EventArgs e)
    {
      ucRessPicker.Typ = (StrukturTyp)cobTyp.SelectedItem;
      // Clearing the resource keeps a pick of the previous type from being saved under the new
      // one.
      ucRessPicker.Ressource = null;
    }

    private void cobTyp_Validating(object sender, CancelEventArgs e)
    {
      // Without a selected type, validation is cancelled so focus cannot leave the combo box;
      // Abbrechen has CausesValidation off, so the dialog can still be cancelled.
      if (cobTyp.SelectedIndex == -1)
      {
        cobTyp.Focus();
        e.Cancel = true;
        return;
      }
      ucRessPicker.Typ = (StrukturTyp)cobTyp.SelectedItem;
    }

    private void buOK_Click(object sender, EventArgs e)
    {
      if (ucRessPicker.Ressource != null)
      {
        try
        {
          // Each type runs the same sequence on its concrete class: enter edit mode, set
          // Werkbereich, save, leave edit mode.
          if (ucRessPicker.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
          {
            ((PPS.Ressourcen.Mitarbeiter.Arbeitskraft)ucRessPicker.Ressource).QueryEditmode();
            ((PPS.Ressourcen.Mitarbeiter.Arbeitskraft)ucRessPicker.Ressource).Werkbereich = werkbereich;
            ((PPS.Ressourcen.Mitarbeiter.Arbeitskraft)ucRessPicker.Ressource).Save();
            ((PPS.Ressourcen.Mitarbeiter.Arbeitskraft)ucRessPicker.Ressource).LeaveEditmode();
          }
          else if (ucRessPicker.Ressource.StrukturTyp == StrukturTyp.Maschine)
          {
            ((PPS.Ressourcen.Maschinen.Maschine)ucRessPicker.Ressource).QueryEditmode();
            ((PPS.Ressourcen.Maschinen.Maschine)ucRessPicker.Ressource).Werkbereich = werkbereich;
            ((PPS.Ressourcen.Maschinen.Maschine)ucRessPicker.Ressource).Save();
            ((PPS.Ressourcen.Maschinen.Maschine)ucRessPicker.Ressource).LeaveEditmode();
          }
          else if (ucRessPicker.Ressource.StrukturTyp == StrukturTyp.Werkzeuge)
          {
            ((PPS.Ressourcen.Werkzeug.Werkzeug)ucRessPicker.Ressource).QueryEditmode();
            ((PPS.Ressourcen.Werkzeug.Werkzeug)ucRessPicker.Ressource).Werkbereich = werkbereich;
            ((PPS.Ressourcen.Werkzeug.Werkzeug)ucRessPicker.Ressource).Save();
            ((PPS.Ressourcen.Werkzeug.Werkzeug)ucRessPicker.Ressource).LeaveEditmode();
          }
          // Setting DialogResult closes the modal dialog; this is reached only when no step threw.
          this.DialogResult = DialogResult.OK;
        }
        catch (Exception ex)
        {
          // On failure the message is shown and the dialog stays open for another try.
          MessageBox.Show(this, ex.Message, Sprachtools.Translate("Fehler!"));
        }
      }
      else
        ZephirEvents.Notification(Sprachtools.Translate("Bitte Ressource auswählen!"));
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
    /// The DropDownList style limits cobTyp to the three added types, and the picker starts with
    /// type Werkzeuge until a type is chosen.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.cobTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.ucRessPicker = new PPS.Ressourcen.RessourcenPicker();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.buAbbrechen = new System.Windows.Forms.Button();
      this.buOK = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      //
      // groupBox1
      //
      this.groupBox1.Controls.Add(this.cobTyp);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.ucRessPicker);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(605, 88);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      //
      // cobTyp
      //
      this.cobTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobTyp.Location = new System.Drawing.Point(136, 17);
      this.cobTyp.Name = "cobTyp";
      this.cobTyp.Size = new System.Drawing.Size(115, 23);
      this.cobTyp.TabIndex = 0;
      //
      // label3
      //
      this.label3.Location = new System.Drawing.Point(8, 17);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(117, 25);
      this.label3.TabIndex = 8;
      this.label3.Text = "StrukturTyp";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // ucRessPicker
      //
      this.ucRessPicker.Location = new System.Drawing.Point(136, 52);
      this.ucRessPicker.Name = "ucRessPicker";
      this.ucRessPicker.Ressource = null;
      this.ucRessPicker.RessourcenNummer = "";
      this.ucRessPicker.Size = new System.Drawing.Size(456, 23);
      this.ucRessPicker.TabIndex = 1;
      this.ucRessPicker.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeuge;
      //
      // label1
      //
      this.label1.Location = new System.Drawing.Point(8, 52);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(117, 24);
      this.label1.TabIndex = 1;
      this.label1.Text = "Ressource";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // buAbbrechen
      //
      this.buAbbrechen.CausesValidation = false;
      this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buAbbrechen.Location = new System.Drawing.Point(504, 96);
      this.buAbbrechen.Name = "buAbbrechen";
      this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
      this.buAbbrechen.TabIndex = 5;
      this.buAbbrechen.Text = "Abbrechen";
      //
      // buOK
      //
      this.buOK.Location = new System.Drawing.Point(408, 96);
      this.buOK.Name = "buOK";
      this.buOK.Size = new System.Drawing.Size(90, 25);
      this.buOK.TabIndex = 4;
      this.buOK.Text = "OK";
      this.buOK.Click += new System.EventHandler(this.buOK_Click);
      //
      // RessourcenZuordnungDialog
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(604, 127);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.buOK);
      this.Controls.Add(this.buAbbrechen);
      this.Name = "RessourcenZuordnungDialog";
      this.Text = "Zuordnung von Ressourcen zu einer bestimmten Maschine";
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
