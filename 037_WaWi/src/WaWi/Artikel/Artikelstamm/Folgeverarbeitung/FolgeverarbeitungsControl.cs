/*
 * Base class for the input panels of the follow-up processing dialog: the dialog creates one
 * subclass instance for the selected type, calls Laden with the object to edit after placing the
 * control in its panel, and calls Save inside a database transaction when OK is confirmed. Both
 * virtual methods do nothing here.
 */
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;


namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung;

public class FolgeverarbeitungsControl : ZephirUserControl
{
    public FolgeverarbeitungsControl()
    {
        // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
        InitializeComponent();

        if (User.Current == null)
            return;
    }

    public virtual void Laden(FolgeverarbeitungsObjekt FVObj)
    {
    }

    public virtual void Save()
    {
    }

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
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
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
        this.panel1 = new System.Windows.Forms.Panel();
        this.SuspendLayout();
        // 
        // panel1
        // 
        this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
        this.panel1.Location = new System.Drawing.Point(110, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(2, 226);
        this.panel1.TabIndex = 0;
        this.panel1.Visible = false;
        // 
        // FolgeverarbeitungsControl
        // 
        this.Controls.Add(this.panel1);
        this.Name = "FolgeverarbeitungsControl";
        this.Size = new System.Drawing.Size(450, 232);
        this.ResumeLayout(false);
    }
    #endregion
    private Panel panel1;
    /// <summary>
    /// Shared with subclasses so they can attach tooltips, as AlternativArtikelControl does for its
    /// area box.
    /// </summary>
    protected ToolTip toolTip = new ToolTip();
}
