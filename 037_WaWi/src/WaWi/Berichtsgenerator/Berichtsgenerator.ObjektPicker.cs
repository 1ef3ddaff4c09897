/*
 * Lets the user choose an object type from a drop-down list and then a record of that type.
 * Choosing a type fetches a matching picker control from FeldTypConverter and puts it into the
 * placeholder panel. The record ID is then read and written through that picker, so ObjektTyp must
 * be set before a nonzero ObjektID is assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.KategorienControls;
using Fenvito.Dal;

namespace WaWi.Berichtsgenerator
{
   public class ObjektPicker : UserControl, WindowsControlLibrary.Berichtsgenerator.IObjektPicker
   {
      private WindowsControlLibrary.Interfaces.IBasePicker picker;
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Panel paPickerDummy;
      private System.Windows.Forms.Label label13;
      private WindowsControlLibrary.BaseControls.ZephirComboBox cobObjektTyp;
      public ObjektPicker()
      {
         // Dieser Aufruf ist für den Windows-Formular-Designer erforderlich.
         InitializeComponent();
         // Without a current user the constructor stops here and the type list stays empty.
         if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
            return;

          // Only types whose ID lies in the object-type range are offered, minus Kategorie,
          // Anschrift and Land.
          foreach(WindowsControlLibrary.Berichtsgenerator.FeldTyp feldTyp in WindowsControlLibrary.Berichtsgenerator.FeldTyp.GetValues())
            if ((feldTyp.ID >= WindowsControlLibrary.Berichtsgenerator.FeldTyp.MinObjectType && feldTyp.ID <= WindowsControlLibrary.Berichtsgenerator.FeldTyp.MaxObjectType) && feldTyp != WindowsControlLibrary.Berichtsgenerator.FeldTyp.Kategorie && feldTyp != WindowsControlLibrary.Berichtsgenerator.FeldTyp.Anschrift && feldTyp != WindowsControlLibrary.Berichtsgenerator.FeldTyp.Land)
               cobObjektTyp.Items.Add(feldTyp);
      }

    public WindowsControlLibrary.Berichtsgenerator.FeldTyp ObjektTyp
    {
      get
      {
        return this.cobObjektTyp.SelectedItem as WindowsControlLibrary.Berichtsgenerator.FeldTyp;
      }
      set
      {
        this.cobObjektTyp.SelectedItem = value;
      }
    }

    /// <summary>
    /// Reads 0 while no picker exists. Setting 0 without a picker is ignored, and any other value
    /// throws because there is nowhere to store it.
    /// </summary>
    public int ObjektID
    {
      get
      {
        if (this.picker != null)
          return this.picker.DatensatzID;
        return 0;
      }
      set
      {
        if (this.picker == null && value != 0)
          throw new DatabaseLibrary.Base.ZephirIllegalOperationException(Sprachtools.Translate("bitte zuerst feldtyp zuweisen"));
        if (this.picker == null)
          return;
        this.picker.DatensatzID = value;
      }
    }

    private void cobObjektTyp_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.picker = FeldTypConverter.GetPickerByFeldTyp(this.ObjektTyp);
      // The panel's first child is swapped for the new picker. At first that child is the hidden
      // dummy label.
      ObjectSupport.SwapControls(this.paPickerDummy.Controls[0], (Control) this.picker);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.paPickerDummy = new System.Windows.Forms.Panel();
      this.label13 = new System.Windows.Forms.Label();
      this.cobObjektTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.paPickerDummy.SuspendLayout();
      this.SuspendLayout();
      this.paPickerDummy.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.paPickerDummy.Controls.Add((System.Windows.Forms.Control) this.label13);
      this.paPickerDummy.Location = new System.Drawing.Point(0, 32);
      this.paPickerDummy.Name = "paPickerDummy";
      this.paPickerDummy.Size = new System.Drawing.Size(176, 21);
      this.paPickerDummy.TabIndex = 10;
      this.label13.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.label13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.label13.Location = new System.Drawing.Point(0, 0);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(176, 21);
      this.label13.TabIndex = 0;
      this.label13.Text = "< Picker Dummy > ";
      this.label13.Visible = false;
      this.cobObjektTyp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.cobObjektTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobObjektTyp.Location = new System.Drawing.Point(0, 0);
      this.cobObjektTyp.Name = "cobObjektTyp";
      this.cobObjektTyp.Size = new System.Drawing.Size(176, 21);
      this.cobObjektTyp.TabIndex = 11;
      this.cobObjektTyp.SelectedIndexChanged += new System.EventHandler(this.cobObjektTyp_SelectedIndexChanged);
      this.Controls.Add((System.Windows.Forms.Control) this.cobObjektTyp);
      this.Controls.Add((System.Windows.Forms.Control) this.paPickerDummy);
      this.Name = "ObjektPicker";
      this.Size = new System.Drawing.Size(176, 56);
      this.paPickerDummy.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
