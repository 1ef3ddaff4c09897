/*
 * Declares the control fields and disposal logic for the customer form, which extends the
 * business-partner form from GeschäftspartnerModul. The fields hold the form's controls: numbered
 * group boxes filled with decimal and integer text boxes and labels, combo boxes such as
 * cobPreisliste and cobABC, panels, group boxes and splitters holding the representative,
 * category, sales-area, contact and appointment controls, remote-maintenance inputs, two date
 * pickers and a customer article price control. Three boolean fields are declared alongside and
 * start false until assigned. Dispose releases the form's components container before handing off
 * to the base form's own cleanup.
 */
using WindowsControlLibrary.BaseControls;
using MarketingModul;

namespace KundenModul
{
  using System.Windows.Forms;
  using Stammdaten;
  using ProjektModul;
  using WindowsControlLibrary;
  using DatabaseLibrary;
  using PersonalModul;
  using ArtikelModul;
  using ArtikelModul.Rabatte;
  using PIMModul;
  using CrystalDecisions.CrystalReports.Engine;

  public partial class KundenFormular : GeschäftspartnerModul.GeschäftspartnerFormular
  {
    /// <summary>
    /// Container for components that need disposal along with the form. Dispose releases it only
    /// when called with disposing set to true, and checks for null first so the form can be
    /// disposed without it ever having been created.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// The numbered group boxes, text boxes and labels from here down carry no descriptive names,
    /// so which control a field refers to can only be found from where it is created and placed.
    /// Renaming one means changing every reference to it in the same step, or the partial class
    /// stops compiling.
    /// </summary>
    private System.Windows.Forms.GroupBox groupBox19;
    /// <summary>
    /// DecimalTextBox and IntegerTextBox come from WindowsControlLibrary.SpecialControls and are
    /// written fully qualified. These declarations therefore do not depend on any of the using
    /// directives above.
    /// </summary>
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox53;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox54;
    private WindowsControlLibrary.BaseControls.ZephirLabel label177;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox55;
    private WindowsControlLibrary.BaseControls.ZephirLabel label178;
    private WindowsControlLibrary.BaseControls.ZephirLabel label179;
    private WindowsControlLibrary.BaseControls.ZephirLabel label180;
    private WindowsControlLibrary.BaseControls.ZephirLabel label181;
    private WindowsControlLibrary.BaseControls.ZephirLabel label182;
    private WindowsControlLibrary.BaseControls.ZephirLabel label183;
    private WindowsControlLibrary.BaseControls.ZephirLabel label184;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox56;
    private WindowsControlLibrary.BaseControls.ZephirLabel label185;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox57;
    private WindowsControlLibrary.BaseControls.ZephirLabel label186;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox51;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox52;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox53;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox54;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox55;
    private System.Windows.Forms.GroupBox groupBox20;
    private System.Windows.Forms.GroupBox groupBox21;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox58;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox59;
    private WindowsControlLibrary.BaseControls.ZephirLabel label187;
    private WindowsControlLibrary.BaseControls.ZephirLabel label188;
    private WindowsControlLibrary.BaseControls.ZephirLabel label189;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox56;
    private WindowsControlLibrary.BaseControls.ZephirLabel label190;
    private WindowsControlLibrary.BaseControls.ZephirLabel label191;
    private WindowsControlLibrary.BaseControls.ZephirLabel label192;
    private WindowsControlLibrary.BaseControls.ZephirLabel label193;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox60;
    private WindowsControlLibrary.BaseControls.ZephirLabel label194;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox61;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox57;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox58;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox59;
    private WindowsControlLibrary.BaseControls.ZephirLabel label195;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox62;
    private WindowsControlLibrary.BaseControls.ZephirLabel label196;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox60;
    private WindowsControlLibrary.BaseControls.ZephirLabel label197;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox61;
    private WindowsControlLibrary.BaseControls.ZephirLabel label198;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox63;
    private WindowsControlLibrary.BaseControls.ZephirLabel label199;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox62;
    private WindowsControlLibrary.BaseControls.ZephirLabel label200;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox64;
    private WindowsControlLibrary.BaseControls.ZephirLabel label201;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox65;
    private WindowsControlLibrary.BaseControls.ZephirLabel label202;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox63;
    private System.Windows.Forms.GroupBox groupBox22;
    private WindowsControlLibrary.BaseControls.ZephirComboBox zephirComboBox3;
    private System.Windows.Forms.GroupBox groupBox23;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox66;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox67;
    private WindowsControlLibrary.BaseControls.ZephirLabel label203;
    private WindowsControlLibrary.BaseControls.ZephirLabel label204;
    private WindowsControlLibrary.BaseControls.ZephirLabel label205;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox64;
    private WindowsControlLibrary.BaseControls.ZephirLabel label206;
    private WindowsControlLibrary.BaseControls.ZephirLabel label207;
    private WindowsControlLibrary.BaseControls.ZephirLabel label208;
    private WindowsControlLibrary.BaseControls.ZephirLabel label209;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox68;
    private WindowsControlLibrary.BaseControls.ZephirLabel label210;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox69;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox65;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox66;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox67;
    private WindowsControlLibrary.BaseControls.ZephirLabel label211;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox70;
    private WindowsControlLibrary.BaseControls.ZephirLabel label212;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox68;
    private WindowsControlLibrary.BaseControls.ZephirLabel label213;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox69;
    private WindowsControlLibrary.BaseControls.ZephirLabel label214;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox71;
    private WindowsControlLibrary.BaseControls.ZephirLabel label215;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox70;
    private WindowsControlLibrary.BaseControls.ZephirLabel label216;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox72;
    private WindowsControlLibrary.BaseControls.ZephirLabel label217;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox73;
    private WindowsControlLibrary.BaseControls.ZephirLabel label218;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox71;
    private WindowsControlLibrary.BaseControls.ZephirLabel label219;
    /// <summary>
    /// The numbering does not follow declaration order: groupBox18 and groupBox11 come after
    /// groupBox19 to groupBox23, and their text boxes and labels use lower number ranges. The
    /// numbers are therefore no guide to where a control sits on the form.
    /// </summary>
    private System.Windows.Forms.GroupBox groupBox18;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox47;
    private WindowsControlLibrary.BaseControls.ZephirLabel label168;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox48;
    private WindowsControlLibrary.BaseControls.ZephirLabel label169;
    private WindowsControlLibrary.BaseControls.ZephirLabel label170;
    private WindowsControlLibrary.BaseControls.ZephirLabel label171;
    private WindowsControlLibrary.BaseControls.ZephirLabel label172;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox49;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox50;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox51;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox52;
    private WindowsControlLibrary.BaseControls.ZephirLabel label173;
    private WindowsControlLibrary.BaseControls.ZephirLabel label174;
    private WindowsControlLibrary.BaseControls.ZephirLabel label175;
    private WindowsControlLibrary.BaseControls.ZephirLabel label176;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox48;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox49;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox50;
    private System.Windows.Forms.GroupBox groupBox11;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox27;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox29;
    private WindowsControlLibrary.BaseControls.ZephirLabel label33;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox30;
    private WindowsControlLibrary.BaseControls.ZephirLabel label44;
    private WindowsControlLibrary.BaseControls.ZephirLabel label128;
    private WindowsControlLibrary.BaseControls.ZephirLabel label129;
    private WindowsControlLibrary.BaseControls.ZephirLabel label130;
    private WindowsControlLibrary.BaseControls.ZephirLabel label131;
    private WindowsControlLibrary.BaseControls.ZephirLabel label132;
    private WindowsControlLibrary.BaseControls.ZephirLabel label133;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox31;
    private WindowsControlLibrary.BaseControls.ZephirLabel label134;
    private WindowsControlLibrary.SpecialControls.DecimalTextBox decimalTextBox32;
    private WindowsControlLibrary.BaseControls.ZephirLabel label135;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox26;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox27;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox28;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox29;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox integerTextBox30;
    private System.Windows.Forms.Panel panel1;
    private WindowsControlLibrary.BaseControls.ZephirComboBox cobPreisliste;
    private System.Windows.Forms.GroupBox gbPLZuordnung;
    private WindowsControlLibrary.BaseControls.ZephirLabel label53;
    /// <summary>
    /// From here on most types are written unqualified. They resolve through the using directives,
    /// both the two at the top of the file and those inside the namespace block, so removing one of
    /// those directives can break these declarations.
    /// </summary>
    private Panel paMarketing;
    private Panel paVertreterKategorien;
    private FocusableGroupBox fgbVertreter;
    /// <summary>
    /// The representative list, the category list and the sales-area picker are user controls from
    /// other namespaces, ProvisionsgruppenModul, WindowsControlLibrary.KategorienControls and
    /// VerkaufsgebieteModul. Each is referenced by its full namespace path.
    /// </summary>
    private ProvisionsgruppenModul.VertreterControls.VertreterListenAnzeige ucVertreter;
    private Panel paKategorien;
    private FocusableGroupBox fgbKategorien;
    private WindowsControlLibrary.KategorienControls.KategorienListenAnzeige ucKategorienListenAnzeige;
    private FocusableGroupBox fgbVerkaufsgebiete;
    private VerkaufsgebieteModul.VerkaufsgebietPicker ucVerkaufsgebiet;
    private Panel paTerminKontakt;
    private FocusableGroupBox fgbKontakte;
    private KontaktControl ucKontaktControl1;
    private ZephirSplitter splKontakteUndTermine;
    private FocusableGroupBox fgbTermine;
    private TermineControl ucTermine;
    private ZephirSplitter splMarketingUndTermine;
    private GroupBox groupBox06;
    /// <summary>
    /// Protected rather than private, so forms that derive from this one can read or change the ABC
    /// selection directly. tabPageMarketing is the only other protected field here, and the same
    /// applies to it.
    /// </summary>
    protected ZephirComboBox cobABC;
    private WindowsControlLibrary.BaseControls.ZephirCheckBox cbPreiseNichtAbspeichern;
    private GroupBox groupBox8;
    /// <summary>
    /// Windows Forms treats radio buttons that share one parent container as a single exclusive
    /// choice. Which of these three exclude each other therefore depends on the container they are
    /// added to, not on this declaration.
    /// </summary>
    private ZephirRadioButton zephirRadioButton3;
    private ZephirRadioButton zephirRadioButton2;
    private ZephirRadioButton zephirRadioButton1;
    private ZephirLabel label16;
    private ZephirLabel label29;
    private ZephirLabel label34;
    private ZephirCheckBox cbFernwartung;
    private ZephirTextBox tbFW_Password;
    private ZephirTextBox tbFW_User;
    private GroupBox gbSoftware;
    private ZephirTextBox tbFW_Server;
    /// <summary>
    /// Despite its name, this field is a standard System.Windows.Forms.Button, not a control from
    /// WindowsControlLibrary like most of its neighbours.
    /// </summary>
    private System.Windows.Forms.Button zephirButton1;
    private ZephirDatePicker dateBegin;
    private ZephirDatePicker dateEnd;
    private ZephirLabel label79;
    private ZephirLabel label80;
    protected System.Windows.Forms.TabPage tabPageMarketing;
    private FocusableGroupBox gbKundenSpezPreise;
    private VerkaufKundenArtikelpreiseControl ucVerkaufKundenArtikelpreiseControl;
    private Panel pnlKonditionen;

    /// <summary>
    /// Declared without initializers, so each of these flags is false when the form is constructed
    /// and stays false until code assigns it.
    /// </summary>
    private bool tabMarketingLoaded;
    private bool tabKonditionenLoaded;

    /// <summary>
    /// Declared apart from the two flags above but in the same way, so it also starts false.
    /// </summary>
    private bool bFernwartungLoaded;

    /// <summary>
    /// Follows the standard dispose pattern. Disposing is true when the call comes through
    /// Dispose() and false when it comes from a finalizer. Managed objects such as the components
    /// container may only be touched in the first case, because during finalization they may
    /// already have been collected.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Without this check, disposing the form would throw a NullReferenceException whenever the
        // container was never created. That exception would also stop the base class cleanup below
        // from running.
        if (components != null)
        {
          components.Dispose();
        }
      }
      // Called on both paths and always last, so the base form releases its own resources after
      // this class has released the components it owns. Leaving this call out would skip all
      // cleanup done by GeschäftspartnerFormular and the Form classes above it.
      base.Dispose(disposing);
    }
  }
}
