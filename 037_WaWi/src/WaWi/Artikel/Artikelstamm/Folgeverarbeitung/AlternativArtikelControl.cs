/*
 * Edits one Alternativartikel record. Laden copies its target article, quantity and three usage
 * flags into the picker, the quantity box and three check boxes, and Save writes them back into
 * the same object after rejecting the parent article as its own alternative. The two
 * CheckedChanged handlers keep the boxes consistent: 'Immer anbieten' forces and locks both
 * availability boxes, and 'indirekt verfügbar' forces 'nicht verfügbar'. The area combo box only
 * ever shows Verkauf, because Laden and Save both set it regardless of input. Laden must run
 * before Save, since Save reads the object stored by Laden.
 */
using DatabaseLibrary.Base;
using FiBuModul.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;


namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung;

public class AlternativArtikelControl : FolgeverarbeitungsControl
{
    /// <summary>
    /// Set by Laden and modified in place by Save; calling Save before Laden throws on this null
    /// reference.
    /// </summary>
    Alternativartikel folgeArtikel;

    public AlternativArtikelControl()
    {
        // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
        InitializeComponent();

        if (User.Current == null)
            return;

        // The display format takes its decimal places from the quantity setting, so a setting of 3
        // yields the format "n3".
        tbMenge.Format = "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString();

        cobGültigkeitsbereich.Items.AddRange(WaWiBereich.GetValues());
        // Filled with every area but protected, because Laden and Save fix the value to Verkauf.
        cobGültigkeitsbereich.Protected = true;
    }

    public override void Laden(FolgeverarbeitungsObjekt fvobj)
    {
        folgeArtikel = (Alternativartikel)fvobj;

        cobGültigkeitsbereich.SelectedItem = WaWiBereich.Verkauf;
        ucArtikel.Artikel = folgeArtikel.FolgeArtikel;
        tbMenge.Value = folgeArtikel.Menge;
        // Each box mirrors one bit of the flags value. Setting Checked here runs the
        // CheckedChanged handlers, so order matters: stored flags holding only ImmerVorschlagen
        // end with all three boxes checked once the last box is set, and a following Save then
        // stores all three flags.
        cbArtikelNichtLieferbar.Checked = (folgeArtikel.AlternativartikelAnwendung & AlternativartikelAnwendung.WennNichtLieferbar) != 0;
        cbArtikelNurIndirektLieferbar.Checked = (folgeArtikel.AlternativartikelAnwendung & AlternativartikelAnwendung.WennNurIndirektLieferbar) != 0;
        cbImmerAnbieten.Checked = (folgeArtikel.AlternativartikelAnwendung & AlternativartikelAnwendung.ImmerVorschlagen) != 0;
    }

    public override void Save()
    {
        // Vergleich rejects choosing the parent article itself; the dialog catches this
        // ApplicationException, rolls back and keeps the dialog open.
        if (ucArtikel.Artikel.Vergleich(folgeArtikel.ParentArtikel))
            throw new System.ApplicationException(Sprachtools.Translate("Ein Artikel darf nicht Folgeartikel für sich selbst sein"));

        folgeArtikel.GültigkeitsBereich = WaWiBereich.Verkauf;

        folgeArtikel.FolgeArtikel = ucArtikel.Artikel;
        folgeArtikel.Menge = tbMenge.Value;
        // Each flag is set with OR or cleared with AND NOT, so bits other than the three handled
        // here keep their stored value; for example, with a box unchecked and its bit set, AND NOT
        // removes just that bit.
        if (cbArtikelNichtLieferbar.Checked)
        {
            folgeArtikel.AlternativartikelAnwendung = folgeArtikel.AlternativartikelAnwendung | AlternativartikelAnwendung.WennNichtLieferbar;
        }
        else
        {
            folgeArtikel.AlternativartikelAnwendung = folgeArtikel.AlternativartikelAnwendung & ~AlternativartikelAnwendung.WennNichtLieferbar;
        }
        if (cbArtikelNurIndirektLieferbar.Checked)
        {
            folgeArtikel.AlternativartikelAnwendung = folgeArtikel.AlternativartikelAnwendung | AlternativartikelAnwendung.WennNurIndirektLieferbar;
        }
        else
        {
            folgeArtikel.AlternativartikelAnwendung = folgeArtikel.AlternativartikelAnwendung & ~AlternativartikelAnwendung.WennNurIndirektLieferbar;
        }

        if (cbImmerAnbieten.Checked)
        {
            folgeArtikel.AlternativartikelAnwendung = folgeArtikel.AlternativartikelAnwendung | AlternativartikelAnwendung.ImmerVorschlagen;
        }
        else
        {
            folgeArtikel.AlternativartikelAnwendung = folgeArtikel.AlternativartikelAnwendung & ~AlternativartikelAnwendung.ImmerVorschlagen;
        }
    }

    private void cbArtikelNurIndirektLieferbar_CheckedChanged(object sender, System.EventArgs e)
    {
        // Unchecking this box leaves cbArtikelNichtLieferbar as it is.
        if (cbArtikelNurIndirektLieferbar.Checked)
            cbArtikelNichtLieferbar.Checked = true; //Wenn er nur indirekt Lieferbar ist, ist er sowieso nicht da
    }

    private void cbImmerAnbieten_CheckedChanged(object sender, System.EventArgs e)
    {
        bool ImmerAnbieten = cbImmerAnbieten.Checked;
        if (ImmerAnbieten)
        {
            cbArtikelNichtLieferbar.Checked = true;
            cbArtikelNurIndirektLieferbar.Checked = true;
        }
        // Unchecking releases the lock but leaves both boxes checked.
        cbArtikelNichtLieferbar.Protected = ImmerAnbieten;
        cbArtikelNurIndirektLieferbar.Protected = ImmerAnbieten;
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
        this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
        this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
        this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.cbImmerAnbieten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
        this.cbArtikelNurIndirektLieferbar = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
        this.cbArtikelNichtLieferbar = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
        this.lbAnbietenWenn = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.cobGültigkeitsbereich = new WindowsControlLibrary.BaseControls.ZephirComboBox();
        this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
        this.SuspendLayout();
        // 
        // ucArtikel
        // 
        this.ucArtikel.AllowEmpty = false;
        this.ucArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.ucArtikel.Artikel = null;
        this.ucArtikel.ArtikelNummer = "";
        this.ucArtikel.ArtikelValidieren = true;
        this.ucArtikel.Location = new System.Drawing.Point(138, 8);
        this.ucArtikel.Name = "ucArtikel";
        this.ucArtikel.Size = new System.Drawing.Size(309, 21);
        this.ucArtikel.Suchmodus = false;
        this.ucArtikel.TabIndex = 1;
        // 
        // label3
        // 
        this.label3.Location = new System.Drawing.Point(0, 40);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(108, 23);
        this.label3.TabIndex = 2;
        this.label3.Text = "Menge";
        this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // tbMenge
        // 
        this.tbMenge.AllowEmpty = false;
        this.tbMenge.AllowZero = false;
        this.tbMenge.BackColor = System.Drawing.SystemColors.Window;
        this.tbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
        this.tbMenge.Location = new System.Drawing.Point(138, 40);
        this.tbMenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
        this.tbMenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
        this.tbMenge.Name = "tbMenge";
        this.tbMenge.Size = new System.Drawing.Size(104, 21);
        this.tbMenge.TabIndex = 3;
        this.tbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
        // 
        // label1
        // 
        this.label1.Location = new System.Drawing.Point(0, 8);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(108, 23);
        this.label1.TabIndex = 0;
        this.label1.Text = "Artikel";
        this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // cbImmerAnbieten
        // 
        this.cbImmerAnbieten.Location = new System.Drawing.Point(138, 102);
        this.cbImmerAnbieten.Name = "cbImmerAnbieten";
        this.cbImmerAnbieten.Size = new System.Drawing.Size(160, 24);
        this.cbImmerAnbieten.TabIndex = 7;
        this.cbImmerAnbieten.Text = "Immer anbieten";
        this.cbImmerAnbieten.CheckedChanged += new System.EventHandler(this.cbImmerAnbieten_CheckedChanged);
        // 
        // cbArtikelNurIndirektLieferbar
        // 
        this.cbArtikelNurIndirektLieferbar.Location = new System.Drawing.Point(138, 150);
        this.cbArtikelNurIndirektLieferbar.Name = "cbArtikelNurIndirektLieferbar";
        this.cbArtikelNurIndirektLieferbar.Size = new System.Drawing.Size(160, 24);
        this.cbArtikelNurIndirektLieferbar.TabIndex = 9;
        this.cbArtikelNurIndirektLieferbar.Text = "Artikel indirekt verfügbar";
        this.cbArtikelNurIndirektLieferbar.CheckedChanged += new System.EventHandler(this.cbArtikelNurIndirektLieferbar_CheckedChanged);
        // 
        // cbArtikelNichtLieferbar
        // 
        this.cbArtikelNichtLieferbar.Location = new System.Drawing.Point(138, 126);
        this.cbArtikelNichtLieferbar.Name = "cbArtikelNichtLieferbar";
        this.cbArtikelNichtLieferbar.Size = new System.Drawing.Size(160, 24);
        this.cbArtikelNichtLieferbar.TabIndex = 8;
        this.cbArtikelNichtLieferbar.Text = "Artikel nicht verfügbar";
        // 
        // lbAnbietenWenn
        // 
        this.lbAnbietenWenn.Location = new System.Drawing.Point(0, 102);
        this.lbAnbietenWenn.Name = "lbAnbietenWenn";
        this.lbAnbietenWenn.Size = new System.Drawing.Size(108, 19);
        this.lbAnbietenWenn.TabIndex = 6;
        this.lbAnbietenWenn.Text = "Anbieten wenn";
        this.lbAnbietenWenn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // cobGültigkeitsbereich
        // 
        this.cobGültigkeitsbereich.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cobGültigkeitsbereich.Location = new System.Drawing.Point(138, 72);
        this.cobGültigkeitsbereich.Name = "cobGültigkeitsbereich";
        this.cobGültigkeitsbereich.SelectedID = 0;
        this.cobGültigkeitsbereich.Size = new System.Drawing.Size(121, 23);
        this.cobGültigkeitsbereich.TabIndex = 5;
        this.toolTip.SetToolTip(this.cobGültigkeitsbereich, "Gibt an ob der Artikel nur im Einkauf, Verkauf oder in beiden Bereichen berücksich" +
                "tigt wird");
        // 
        // label6
        // 
        this.label6.Location = new System.Drawing.Point(0, 72);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(108, 23);
        this.label6.TabIndex = 4;
        this.label6.Text = "Bereich";
        this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // AlternativArtikelControl
        // 
        this.Controls.Add(this.cobGültigkeitsbereich);
        this.Controls.Add(this.ucArtikel);
        this.Controls.Add(this.cbImmerAnbieten);
        this.Controls.Add(this.cbArtikelNurIndirektLieferbar);
        this.Controls.Add(this.cbArtikelNichtLieferbar);
        this.Controls.Add(this.label6);
        this.Controls.Add(this.lbAnbietenWenn);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.tbMenge);
        this.Controls.Add(this.label1);
        this.Name = "AlternativArtikelControl";
        this.Controls.SetChildIndex(this.label1, 0);
        this.Controls.SetChildIndex(this.tbMenge, 0);
        this.Controls.SetChildIndex(this.label3, 0);
        this.Controls.SetChildIndex(this.lbAnbietenWenn, 0);
        this.Controls.SetChildIndex(this.label6, 0);
        this.Controls.SetChildIndex(this.cbArtikelNichtLieferbar, 0);
        this.Controls.SetChildIndex(this.cbArtikelNurIndirektLieferbar, 0);
        this.Controls.SetChildIndex(this.cbImmerAnbieten, 0);
        this.Controls.SetChildIndex(this.ucArtikel, 0);
        this.Controls.SetChildIndex(this.cobGültigkeitsbereich, 0);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Designer fields; tbMenge is configured to reject empty and zero input, and ucArtikel to
    /// reject an empty article.
    /// </summary>
    private ArtikelPicker ucArtikel;
    private ZephirLabel label3;
    private DecimalTextBox tbMenge;
    private ZephirLabel label1;
    private ZephirCheckBox cbImmerAnbieten;
    private ZephirCheckBox cbArtikelNurIndirektLieferbar;
    private ZephirCheckBox cbArtikelNichtLieferbar;
    private ZephirLabel lbAnbietenWenn;
    private ZephirComboBox cobGültigkeitsbereich;
    private ZephirLabel label6;
}
