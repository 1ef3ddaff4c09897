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
  using BriefManager;
  using Phone;
  using PIMModul;
  using CrystalDecisions.CrystalReports.Engine;

  public partial class KundenFormular : GeschäftspartnerModul.GeschäftspartnerFormular
  {
    /// <summary>
    /// Container for designer-created components that belong to this form. It is released in
    /// Dispose(bool).
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox groupBox19;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox53;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox54;
    private WindowsControlLibrary.ZephirLabel label177;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox55;
    private WindowsControlLibrary.ZephirLabel label178;
    private WindowsControlLibrary.ZephirLabel label179;
    private WindowsControlLibrary.ZephirLabel label180;
    private WindowsControlLibrary.ZephirLabel label181;
    private WindowsControlLibrary.ZephirLabel label182;
    private WindowsControlLibrary.ZephirLabel label183;
    private WindowsControlLibrary.ZephirLabel label184;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox56;
    private WindowsControlLibrary.ZephirLabel label185;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox57;
    private WindowsControlLibrary.ZephirLabel label186;
    private WindowsControlLibrary.IntegerTextBox integerTextBox51;
    private WindowsControlLibrary.IntegerTextBox integerTextBox52;
    private WindowsControlLibrary.IntegerTextBox integerTextBox53;
    private WindowsControlLibrary.IntegerTextBox integerTextBox54;
    private WindowsControlLibrary.IntegerTextBox integerTextBox55;
    private System.Windows.Forms.GroupBox groupBox20;
    private System.Windows.Forms.GroupBox groupBox21;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox58;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox59;
    private WindowsControlLibrary.ZephirLabel label187;
    private WindowsControlLibrary.ZephirLabel label188;
    private WindowsControlLibrary.ZephirLabel label189;
    private WindowsControlLibrary.IntegerTextBox integerTextBox56;
    private WindowsControlLibrary.ZephirLabel label190;
    private WindowsControlLibrary.ZephirLabel label191;
    private WindowsControlLibrary.ZephirLabel label192;
    private WindowsControlLibrary.ZephirLabel label193;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox60;
    private WindowsControlLibrary.ZephirLabel label194;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox61;
    private WindowsControlLibrary.IntegerTextBox integerTextBox57;
    private WindowsControlLibrary.IntegerTextBox integerTextBox58;
    private WindowsControlLibrary.IntegerTextBox integerTextBox59;
    private WindowsControlLibrary.ZephirLabel label195;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox62;
    private WindowsControlLibrary.ZephirLabel label196;
    private WindowsControlLibrary.IntegerTextBox integerTextBox60;
    private WindowsControlLibrary.ZephirLabel label197;
    private WindowsControlLibrary.IntegerTextBox integerTextBox61;
    private WindowsControlLibrary.ZephirLabel label198;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox63;
    private WindowsControlLibrary.ZephirLabel label199;
    private WindowsControlLibrary.IntegerTextBox integerTextBox62;
    private WindowsControlLibrary.ZephirLabel label200;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox64;
    private WindowsControlLibrary.ZephirLabel label201;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox65;
    private WindowsControlLibrary.ZephirLabel label202;
    private WindowsControlLibrary.IntegerTextBox integerTextBox63;
    private System.Windows.Forms.GroupBox groupBox22;
    private WindowsControlLibrary.ZephirComboBox zephirComboBox3;
    private System.Windows.Forms.GroupBox groupBox23;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox66;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox67;
    private WindowsControlLibrary.ZephirLabel label203;
    private WindowsControlLibrary.ZephirLabel label204;
    private WindowsControlLibrary.ZephirLabel label205;
    private WindowsControlLibrary.IntegerTextBox integerTextBox64;
    private WindowsControlLibrary.ZephirLabel label206;
    private WindowsControlLibrary.ZephirLabel label207;
    private WindowsControlLibrary.ZephirLabel label208;
    private WindowsControlLibrary.ZephirLabel label209;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox68;
    private WindowsControlLibrary.ZephirLabel label210;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox69;
    private WindowsControlLibrary.IntegerTextBox integerTextBox65;
    private WindowsControlLibrary.IntegerTextBox integerTextBox66;
    private WindowsControlLibrary.IntegerTextBox integerTextBox67;
    private WindowsControlLibrary.ZephirLabel label211;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox70;
    private WindowsControlLibrary.ZephirLabel label212;
    private WindowsControlLibrary.IntegerTextBox integerTextBox68;
    private WindowsControlLibrary.ZephirLabel label213;
    private WindowsControlLibrary.IntegerTextBox integerTextBox69;
    private WindowsControlLibrary.ZephirLabel label214;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox71;
    private WindowsControlLibrary.ZephirLabel label215;
    private WindowsControlLibrary.IntegerTextBox integerTextBox70;
    private WindowsControlLibrary.ZephirLabel label216;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox72;
    private WindowsControlLibrary.ZephirLabel label217;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox73;
    private WindowsControlLibrary.ZephirLabel label218;
    private WindowsControlLibrary.IntegerTextBox integerTextBox71;
    private WindowsControlLibrary.ZephirLabel label219;
    private System.Windows.Forms.GroupBox groupBox18;
    private WindowsControlLibrary.IntegerTextBox integerTextBox47;
    private WindowsControlLibrary.ZephirLabel label168;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox48;
    private WindowsControlLibrary.ZephirLabel label169;
    private WindowsControlLibrary.ZephirLabel label170;
    private WindowsControlLibrary.ZephirLabel label171;
    private WindowsControlLibrary.ZephirLabel label172;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox49;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox50;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox51;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox52;
    private WindowsControlLibrary.ZephirLabel label173;
    private WindowsControlLibrary.ZephirLabel label174;
    private WindowsControlLibrary.ZephirLabel label175;
    private WindowsControlLibrary.ZephirLabel label176;
    private WindowsControlLibrary.IntegerTextBox integerTextBox48;
    private WindowsControlLibrary.IntegerTextBox integerTextBox49;
    private WindowsControlLibrary.IntegerTextBox integerTextBox50;
    private System.Windows.Forms.GroupBox groupBox11;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox27;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox29;
    private WindowsControlLibrary.ZephirLabel label33;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox30;
    private WindowsControlLibrary.ZephirLabel label44;
    private WindowsControlLibrary.ZephirLabel label128;
    private WindowsControlLibrary.ZephirLabel label129;
    private WindowsControlLibrary.ZephirLabel label130;
    private WindowsControlLibrary.ZephirLabel label131;
    private WindowsControlLibrary.ZephirLabel label132;
    private WindowsControlLibrary.ZephirLabel label133;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox31;
    private WindowsControlLibrary.ZephirLabel label134;
    private WindowsControlLibrary.DecimalTextBox decimalTextBox32;
    private WindowsControlLibrary.ZephirLabel label135;
    private WindowsControlLibrary.IntegerTextBox integerTextBox26;
    private WindowsControlLibrary.IntegerTextBox integerTextBox27;
    private WindowsControlLibrary.IntegerTextBox integerTextBox28;
    private WindowsControlLibrary.IntegerTextBox integerTextBox29;
    private WindowsControlLibrary.IntegerTextBox integerTextBox30;
    private System.Windows.Forms.Panel panel1;
    /// <summary>
    /// Qualified with WindowsControlLibrary even though that namespace is imported. The shorter
    /// name would resolve to the same type.
    /// </summary>
    private WindowsControlLibrary.ZephirComboBox cobPreisliste;
    private System.Windows.Forms.GroupBox gbPLZuordnung;
    private WindowsControlLibrary.ZephirLabel label53;
    private Panel paMarketing;
    private Panel paVertreterKategorien;
    private FocusableGroupBox fgbVertreter;
    /// <summary>
    /// The type comes from ProvisionsgruppenModul, which is not among the using directives, so it
    /// is written with its namespace.
    /// </summary>
    private ProvisionsgruppenModul.VertreterControls.VertreterListenAnzeige ucVertreter;
    private Panel paKategorien;
    private FocusableGroupBox fgbKategorien;
    private WindowsControlLibrary.KategorienListenAnzeige ucKategorienListenAnzeige;
    private FocusableGroupBox fgbVerkaufsgebiete;
    /// <summary>
    /// Fully qualified for the same reason: VerkaufsgebieteModul is not imported at the top of the
    /// file.
    /// </summary>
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
    /// Declared protected rather than private, so forms derived from this one can reach the ABC
    /// combo box directly.
    /// </summary>
    protected ZephirComboBox cobABC;
    private WindowsControlLibrary.ZephirCheckBox cbPreiseNichtAbspeichern;
    private GroupBox groupBox8;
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
    private System.Windows.Forms.Button zephirButton1;
    private ZephirDatePicker dateBegin;
    private ZephirDatePicker dateEnd;
    private ZephirLabel label79;
    private ZephirLabel label80;
    /// <summary>
    /// Protected so derived forms can access this tab page. Renaming or narrowing its access
    /// affects those subclasses at compile time.
    /// </summary>
    protected System.Windows.Forms.TabPage tabPageMarketing;
    private FocusableGroupBox gbKundenSpezPreise;
    private VerkaufKundenArtikelpreiseControl ucVerkaufKundenArtikelpreiseControl;
    private Panel pnlKonditionen;

    /// <summary>
    /// These are plain bool fields, so each one starts as false for every new form instance until
    /// code sets it.
    /// </summary>
    private bool tabMarketingLoaded;
    private bool tabKonditionenLoaded;

    /// <summary>
    /// Starts as false like the two flags above, since bool fields default to false.
    /// </summary>
    private bool bFernwartungLoaded;

    /// <summary>
    /// Overrides the standard dispose pattern. When disposing is true, the call comes from
    /// Dispose(), so managed objects may still be released here. When it is false, the call comes
    /// from the finalizer, and only the base class cleanup runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Managed members are touched only on explicit disposal. On the finalizer path they may
      // already have been finalized, so calling into them there is not reliable.
      if (disposing)
      {
        // components stays null when no designer component was registered in a container. Without
        // this check, disposing such a form would throw a NullReferenceException.
        if (components != null)
        {
          // This releases every component added to the container in one call, so those components
          // need no separate disposal here.
          components.Dispose();
        }
      }
      // Runs on both paths and after the local cleanup, so the base form still releases its own
      // controls and handles. Keep this call last and outside the if block.
      base.Dispose(disposing);
    }
  }
}
