/*
 * Creates or edits one follow-up processing entry of an article. The type combo box drives
 * everything: each selection change disposes the current input control, creates the control for
 * the chosen type, replaces the edited object with a new one for the article unless it already has
 * the matching class, and calls Laden. On OK, OnClosing validates and then writes the control's
 * input and the object in one database transaction, rolling back and keeping the dialog open on
 * any exception. Callers read the result through the FolgeverarbeitungsObjekt property.
 */
#nullable disable
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung;

public class FolgeverarbeitungsDialog : ZephirDialog
{    
    /// <summary>
    /// Creation mode: every type except Unbekannt is offered, and Packplan is preselected.
    /// </summary>
    public FolgeverarbeitungsDialog(Artikel Artikel)
    {
        //
        // Erforderlich für die Windows Form-Designerunterstützung
        //        
        InitializeComponent();

        if (User.Current == null)
            return;

        // Must be assigned before the selection below, because setting SelectedItem raises
        // SelectedIndexChanged, which builds the panel and creates a new object from this article.
        artikel = Artikel;

        cobTyp.Items.AddRange(FolgeverarbeitungsTyp.GetValues());
        cobTyp.Items.Remove(FolgeverarbeitungsTyp.Unbekannt);
        cobTyp.SelectedItem = FolgeverarbeitungsTyp.Packplan;

        ActiveControl = cobTyp;
    }

    /// <summary>
    /// Edit mode: the type list holds every value and is locked, and artikel stays null, so any
    /// object the selection handlers create gets a null article.
    /// </summary>
    public FolgeverarbeitungsDialog(FolgeverarbeitungsObjekt FVObj)
    {
        //
        // Erforderlich für die Windows Form-Designerunterstützung
        //
        InitializeComponent();

        if (User.Current == null)
            return;

        // Assigned before the selection so the handler can keep this object when its class matches
        // the selected type.
        fvobj = FVObj;

        cobTyp.Items.AddRange(FolgeverarbeitungsTyp.GetValues());
        cobTyp.SelectedItem = fvobj.FolgeverarbeitungsTyp;
        cobTyp.Protected = true;
    }

    /// <summary>
    /// Returns the object last bound to the input control, which differs from the one passed in
    /// when the type changed.
    /// </summary>
    public FolgeverarbeitungsObjekt FolgeverarbeitungsObjekt => fvobj;

    /// <summary>
    /// Mirrors cobTyp_SelectedIndexChanged, rebuilding the panel for the committed selection and
    /// adding the new control to paEingabefelder.
    /// </summary>
    private void cobTyp_SelectionChangeCommitted(object sender, EventArgs e)
    {
        // The old control is removed from the panel before it is disposed; a fresh control is
        // created on every change.
        paEingabefelder.Controls.Clear();
        if (folgeverarbeitungsControl != null)
        {
            folgeverarbeitungsControl.Dispose();
            folgeverarbeitungsControl = null;
        }

        if ((cobTyp.SelectedItem as FolgeverarbeitungsTyp) == FolgeverarbeitungsTyp.Rohstoffaufpreis)
        {
            folgeverarbeitungsControl = new RohstoffAufpreisControl();

            // The existing object is reused only when it already has the class for this type;
            // otherwise a new one for the article replaces it, and the earlier input is dropped.
            if (fvobj is not RohstoffZuschlag)
                fvobj = new RohstoffZuschlag(artikel);
        }
        else if ((cobTyp.SelectedItem as FolgeverarbeitungsTyp) == FolgeverarbeitungsTyp.FolgeArtikel)
        {
            folgeverarbeitungsControl = new ZusatzartikelControl();

            if (fvobj is not Folgeartikel)
                fvobj = new Folgeartikel(artikel);
        }
        else if ((cobTyp.SelectedItem as FolgeverarbeitungsTyp) == FolgeverarbeitungsTyp.Gebindeträger)
        {
            folgeverarbeitungsControl = new GebindeträgerControl();

            if (fvobj is not WaWi.Artikel.Gebindeverwaltung.Gebindeträger)
                fvobj = new WaWi.Artikel.Gebindeverwaltung.Gebindeträger(artikel);
        }
        else if ((cobTyp.SelectedItem as FolgeverarbeitungsTyp) == FolgeverarbeitungsTyp.AlternativArtikel)
        {
            folgeverarbeitungsControl = new AlternativArtikelControl();

            if (fvobj is not Alternativartikel)
                fvobj = new Alternativartikel(artikel);
        }
        else if ((cobTyp.SelectedItem as FolgeverarbeitungsTyp) == FolgeverarbeitungsTyp.Packplan)
        {
            // PackplanControl is given a reference to the dialog's OK button.
            folgeverarbeitungsControl = new PackplanControl();
            ((PackplanControl)folgeverarbeitungsControl).OkButton = this.OkButton;

            if (fvobj is not PackplanZuordnung)
                fvobj = new PackplanZuordnung(artikel);
        }
        else
        {
            // The panel was already cleared, so an unsupported type leaves no input panel and the
            // previous object in place.
            ZephirEvents.Notification(Sprachtools.Translate("nicht unterstützt"));
            return;
        }

        OkButton.Enabled = true;

        Sprachtools.ControlÜbersetzen(folgeverarbeitungsControl);

        paEingabefelder.Controls.Add(folgeverarbeitungsControl);
        // Laden runs after the control is translated and placed in the panel, using the object
        // chosen above.
        folgeverarbeitungsControl.Laden(fvobj);
    }
    
    private void cobTyp_SelectedIndexChanged(object sender, EventArgs e)
    {
        // An empty selection is replaced by the first entry; setting SelectedIndex raises this
        // event again, and that second call builds the panel, so this one returns to avoid
        // building it twice.
        if (cobTyp.SelectedIndex == -1)
        {
            cobTyp.SelectedIndex = 0;
            return;
        }

        paEingabefelder.Controls.Clear();
        if (folgeverarbeitungsControl != null)
        {
            folgeverarbeitungsControl.Dispose();
            folgeverarbeitungsControl = null;
        }

        if ((cobTyp.SelectedItem as FolgeverarbeitungsTyp) == FolgeverarbeitungsTyp.Rohstoffaufpreis)
        {
            folgeverarbeitungsControl = new RohstoffAufpreisControl();

            if (fvobj is not RohstoffZuschlag)
                fvobj = new RohstoffZuschlag(artikel);
        }
        else if ((cobTyp.SelectedItem as FolgeverarbeitungsTyp) == FolgeverarbeitungsTyp.FolgeArtikel)
        {
            folgeverarbeitungsControl = new ZusatzartikelControl();

            if (fvobj is not Folgeartikel)
                fvobj = new Folgeartikel(artikel);
        }
        else if ((cobTyp.SelectedItem as FolgeverarbeitungsTyp) == FolgeverarbeitungsTyp.Gebindeträger)
        {
            folgeverarbeitungsControl = new GebindeträgerControl();

            if (fvobj is not WaWi.Artikel.Gebindeverwaltung.Gebindeträger)
                fvobj = new WaWi.Artikel.Gebindeverwaltung.Gebindeträger(artikel);
        }
        else if ((cobTyp.SelectedItem as FolgeverarbeitungsTyp) == FolgeverarbeitungsTyp.AlternativArtikel)
        {
            folgeverarbeitungsControl = new AlternativArtikelControl();

            if (fvobj is not Alternativartikel)
                fvobj = new Alternativartikel(artikel);
        }
        else if ((cobTyp.SelectedItem as FolgeverarbeitungsTyp) == FolgeverarbeitungsTyp.Packplan)
        {
            folgeverarbeitungsControl = new PackplanControl();
            ((PackplanControl)folgeverarbeitungsControl).OkButton = OkButton;

            if (fvobj is not PackplanZuordnung)
                fvobj = new PackplanZuordnung(artikel);
        }
        else
        {
            // An unsupported type leaves the panel empty and folgeverarbeitungsControl null, which
            // OnClosing rejects.
            ZephirEvents.Notification(Sprachtools.Translate("nicht unterstützt"));
            return;
        }

        OkButton.Enabled = true;

        Sprachtools.ControlÜbersetzen(folgeverarbeitungsControl);

        paEingabefelder.Controls.Add(folgeverarbeitungsControl);
        folgeverarbeitungsControl.Laden(fvobj);
    }

    #region Code

    /// <summary>
    /// Der aktuelle Artikel
    /// </summary>
    Artikel artikel;
    /// <summary>
    /// Owned by the dialog: disposed and replaced on each type change, and null while no supported
    /// type is shown.
    /// </summary>
    FolgeverarbeitungsControl folgeverarbeitungsControl;
    /// <summary>
    /// The edited object; it is replaced on a type change unless its class already matches.
    /// </summary>
    FolgeverarbeitungsObjekt fvobj;

    #endregion

    #region Designer

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.GroupBox groupBox;
    private ZephirLabel label2;
    private ZephirComboBox cobTyp;
    /// <summary>
    /// Hosts the single input control of the selected type.
    /// </summary>
    private Panel paEingabefelder;

    /// <summary>
    /// Attached to both the combo box and the dialog: a missing selection cancels validation,
    /// otherwise the type is locked against further changes.
    /// </summary>
    private void FolgeverarbeitungsDialog_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (cobTyp.SelectedItem == null)
            e.Cancel = true;
        else
            cobTyp.Protected = true;
    }

    /// <summary>
    /// Acts only for OK. The checks run in order (ZusatzartikelControl thresholds, then all
    /// controls, the selection and the presence of an input control), and each cancels the close
    /// before the database is touched.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);
        if (DialogResult == DialogResult.OK)
        {
            try
            {
                if (folgeverarbeitungsControl is ZusatzartikelControl && !(folgeverarbeitungsControl as ZusatzartikelControl).Validate())
                {
                    MessageBox.Show(this, Sprachtools.Translate("Bitte korrigieren Sie die Schwellenwerte."), Sprachtools.S_Fehler, MessageBoxButtons.OK);
                    e.Cancel = true;
                    return;
                }

                if (!ZephirDialogHelper.ValidateAllControls(this) || cobTyp.SelectedItem == null || folgeverarbeitungsControl == null)
                {
                    e.Cancel = true;
                    return;
                }

                // Save first copies the input into the object, and the object is stored next, so
                // both writes share one transaction and fail together.
                User.Current.Datenbankverbindung.BeginTransaction();
                folgeverarbeitungsControl.Save();
                if (FolgeverarbeitungsObjekt is WaWi.Artikel.Gebindeverwaltung.Gebindeträger)
                {
                    /* Das machen wir in GebindeTraegerControl.Save() direkt */
                }
                else
                {
                    FolgeverarbeitungsObjekt.Save();
                }
                User.Current.Datenbankverbindung.Commit();
            }
            catch (ApplicationException ex)
            {
                // An ApplicationException, such as the self-reference check of
                // AlternativArtikelControl, is reported as the exception itself, while other
                // exceptions are reported only by their message; in both cases the close is
                // cancelled so the input can be corrected.
                User.Current.Datenbankverbindung.Rollback();
                ZephirEvents.Notification(ex);
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                User.Current.Datenbankverbindung.Rollback();
                ZephirEvents.Notification(ex.Message);
                e.Cancel = true;
            }
        }
    }

    /// <summary>
    /// Die verwendeten Ressourcen bereinigen.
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
    
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.groupBox = new System.Windows.Forms.GroupBox();
        this.paEingabefelder = new System.Windows.Forms.Panel();
        this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.cobTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
        this.buttonPanel.SuspendLayout();
        this.groupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // buAbbrechen
        // 
        this.buAbbrechen.Location = new System.Drawing.Point(382, 8);
        // 
        // buOK
        // 
        this.buOK.Location = new System.Drawing.Point(294, 8);
        // 
        // buttonPanel
        // 
        this.buttonPanel.Location = new System.Drawing.Point(0, 301);
        this.buttonPanel.Size = new System.Drawing.Size(468, 40);
        // 
        // groupBox
        // 
        this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) | System.Windows.Forms.AnchorStyles.Bottom)));
        this.groupBox.Controls.Add(this.paEingabefelder);
        this.groupBox.Controls.Add(this.label2);
        this.groupBox.Controls.Add(this.cobTyp);
        this.groupBox.Location = new System.Drawing.Point(2, 0);
        this.groupBox.Name = "groupBox";
        this.groupBox.Size = new System.Drawing.Size(465, 301);
        this.groupBox.TabIndex = 1001;
        this.groupBox.TabStop = false;
        // 
        // paEingabefelder
        // 
        this.paEingabefelder.Location = new System.Drawing.Point(8, 53);
        this.paEingabefelder.Name = "paEingabefelder";
        this.paEingabefelder.Size = new System.Drawing.Size(450, 242);
        this.paEingabefelder.TabIndex = 4;
        // 
        // label2
        // 
        this.label2.Location = new System.Drawing.Point(8, 24);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(90, 25);
        this.label2.TabIndex = 3;
        this.label2.Text = "Typ";
        this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // cobTyp
        // 
        this.cobTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cobTyp.Location = new System.Drawing.Point(146, 24);
        this.cobTyp.Name = "cobTyp";
        this.cobTyp.SelectedID = 0;
        this.cobTyp.Size = new System.Drawing.Size(312, 23);
        this.cobTyp.TabIndex = 2;
        this.cobTyp.SelectedIndexChanged += new System.EventHandler(this.cobTyp_SelectedIndexChanged);
        this.cobTyp.SelectionChangeCommitted += new System.EventHandler(this.cobTyp_SelectionChangeCommitted);
        this.cobTyp.Validating += new System.ComponentModel.CancelEventHandler(this.FolgeverarbeitungsDialog_Validating);
        // 
        // FolgeverarbeitungsDialog
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
        this.ClientSize = new System.Drawing.Size(468, 341);
        this.Controls.Add(this.groupBox);
        this.Name = "FolgeverarbeitungsDialog";
        this.Text = "Folgeverarbeitung";
        this.Validating += new System.ComponentModel.CancelEventHandler(this.FolgeverarbeitungsDialog_Validating);
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.Controls.SetChildIndex(this.groupBox, 0);
        this.buttonPanel.ResumeLayout(false);
        this.groupBox.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion
}
