using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Geschäftspartner.TermineControl;

partial class TermineControl
{
    private EditableListView lvTermine;
    private ZephirLabel laZeitraum;
    private ColumnHeader chBetreff;
    private ColumnHeader chDatum;
    private ColumnHeader chUhrzeit;
    private ColumnHeader chUser;
    private ImageList imageList;
    public ZephirCheckBox cbNurNichtErledigt;
    public ZephirComboBox cobZeitraum;
    private ZephirLabel laVonBis;
    private ColumnHeader chDringlichkeit;
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(TermineControl));
        lvTermine = new EditableListView();
        chDatum = new System.Windows.Forms.ColumnHeader();
        chUhrzeit = new System.Windows.Forms.ColumnHeader();
        chBetreff = new System.Windows.Forms.ColumnHeader();
        chUser = new System.Windows.Forms.ColumnHeader();
        chDringlichkeit = new System.Windows.Forms.ColumnHeader();
        cbNurNichtErledigt = new ZephirCheckBox();
        laZeitraum = new ZephirLabel();
        cobZeitraum = new ZephirComboBox();
        laVonBis = new ZephirLabel();
        imageList = new ImageList(components);
        SuspendLayout();
        // 
        // lvTermine
        // 
        lvTermine.AllowColumnReorder = true;
        lvTermine.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        lvTermine.BackColor = System.Drawing.SystemColors.Window;
        lvTermine.Columns.AddRange(new ColumnHeader[]
        {
            this.chDatum,
            this.chUhrzeit,
            this.chBetreff,
            this.chUser,
            this.chDringlichkeit
        });
        lvTermine.ForeColor = System.Drawing.SystemColors.ControlText;
        lvTermine.FullRowSelect = true;
        lvTermine.GridLines = true;
        lvTermine.HideSelection = false;
        lvTermine.ItemActivateAktion = ItemActivateAktion.Bearbeiten;
        lvTermine.Location = new System.Drawing.Point(2, 34);
        lvTermine.Name = "lvTermine";
        lvTermine.Protected = false;
        lvTermine.RecoverBackgroundColor = System.Drawing.Color.Empty;
        lvTermine.RecoverConditions = new bool[]
        {
            false,
            false,
            false,
            false,
            false
        };
        lvTermine.RecoverIndexes = new int[]
        {
            -1,
            -1
        };
        lvTermine.RecoverText = "";
        lvTermine.Size = new System.Drawing.Size(297, 212);
        lvTermine.SpalteAnpassen = true;
        lvTermine.SpaltenGeschützt = new int[]
        {
            0,
            0,
            0,
            0,
            0
        };
        lvTermine.TabIndex = 2;
        lvTermine.UseCompatibleStateImageBehavior = false;
        lvTermine.View = System.Windows.Forms.View.Details;
        // 
        // chDatum
        // 
        chDatum.Text = "Datum";
        // 
        // chUhrzeit
        // 
        chUhrzeit.Text = "Uhrzeit";
        // 
        // chBetreff
        // 
        chBetreff.Text = "Betreff";
        // 
        // chUser
        // 
        chUser.Text = "Bearbeiter";
        // 
        // chDringlichkeit
        // 
        chDringlichkeit.Text = "Dringlichkeit";
        // 
        // cbNurNichtErledigt
        // 
        cbNurNichtErledigt.Location = new System.Drawing.Point(2, 4);
        cbNurNichtErledigt.Name = "cbNurNichtErledigt";
        cbNurNichtErledigt.Size = new System.Drawing.Size(112, 22);
        cbNurNichtErledigt.TabIndex = 0;
        cbNurNichtErledigt.Text = "nicht erledigt";
        // 
        // laZeitraum
        // 
        laZeitraum.Location = new System.Drawing.Point(117, 2);
        laZeitraum.Name = "laZeitraum";
        laZeitraum.Size = new System.Drawing.Size(77, 23);
        laZeitraum.TabIndex = 6;
        laZeitraum.Text = "Zeitraum";
        laZeitraum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // cobZeitraum
        // 
        cobZeitraum.Location = new System.Drawing.Point(196, 2);
        cobZeitraum.Name = "cobZeitraum";
        cobZeitraum.SelectedID = 0;
        cobZeitraum.Size = new System.Drawing.Size(104, 23);
        cobZeitraum.TabIndex = 1;
        // 
        // laVonBis
        // 
        laVonBis.Location = new System.Drawing.Point(96, 24);
        laVonBis.Name = "laVonBis";
        laVonBis.Size = new System.Drawing.Size(184, 16);
        laVonBis.TabIndex = 8;
        laVonBis.TextAlign = System.Drawing.ContentAlignment.TopRight;
        laVonBis.Visible = false;
        // 
        // imageList
        // 
        imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList.ImageStream");
        imageList.TransparentColor = System.Drawing.Color.Transparent;
        imageList.Images.SetKeyName(0, "");
        imageList.Images.SetKeyName(1, "");
        // 
        // TermineControl
        // 
        Controls.Add(lvTermine);
        Controls.Add(laVonBis);
        Controls.Add(cobZeitraum);
        Controls.Add(laZeitraum);
        Controls.Add(cbNurNichtErledigt);
        Name = "TermineControl";
        Padding = new Padding(2);
        Size = new System.Drawing.Size(302, 248);
        ResumeLayout(false);
    }
}
