/*
 * Declares the controls and state fields of UStErklärungFormular, one part of a partial form class
 * derived from ZephirBaseForm, and releases its component container when the form is disposed. The
 * fields cover a context menu, toolbar buttons, a tab control with tab pages, group boxes, labels,
 * decimal and text entry boxes, a period picker, a year combo box and a list view of positions,
 * plus a UStErklärung object and a remembered list selection. Apart from components and
 * lastSelectedItem, which are set to null explicitly, no field here is given a value. Dispose
 * disposes components first and then always calls the base implementation.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using FiBuModul.Buchungsperiode;
using WindowsControlLibrary.BaseControls;
using System.Windows.Forms;

using FiBuModul;
using WindowsControlLibrary;

using Mandanten = WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.SpecialControls;

namespace PeriodenAbschluss
{
    public partial class UStErklärungFormular : ZephirBaseForm
    {
        /// <summary>
        /// Starts as null, so Dispose checks it for null before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// ContextMenu and MenuItem, like the ToolBarButton fields below, are the classic Windows
        /// Forms menu and toolbar types rather than the Strip types.
        /// </summary>
        private ContextMenu contextMenu1;
        private MenuItem neueBuchung;
        private MenuItem neuePeriode;
        private ImageList imageList1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        /// <summary>
        /// Tab control field; tabUStErklärung, tabAnlageUR1 and tabAnlageUR2 are the TabPage fields
        /// declared further down, but nothing here links them to it.
        /// </summary>
        private ZephirTabControl tcFormular;
        private ToolBarButton buÜbersicht;
        private ToolBarButton buBerichtigt;
        /// <summary>
        /// BuchPeriodePicker comes from the FiBuModul.Buchungsperiode namespace imported above.
        /// </summary>
        private BuchPeriodePicker ucBuchPeriode;
        private GroupBox gbAnlageUR1;
        private ZephirLabel label137;
        private ZephirLabel label144;
        private ZephirLabel label147;
        private ZephirLabel label148;
        private ZephirLabel label155;
        private ZephirLabel label156;
        private ZephirLabel label157;
        private ZephirLabel label158;
        private ZephirLabel label165;
        private ZephirLabel label166;
        private ZephirLabel label167;
        private ZephirLabel label168;
        private ZephirLabel label170;
        private ZephirLabel label163;
        private ZephirLabel label160;
        private ZephirLabel label145;
        private ZephirLabel label146;
        private GroupBox gbAnlageUR2;
        private ZephirLabel label125;
        private ZephirLabel label126;
        private ZephirLabel label127;
        private ZephirLabel label128;
        private ZephirLabel label132;
        private ZephirLabel label133;
        private ZephirLabel label136;
        private ZephirLabel label141;
        private ZephirLabel label142;
        private ZephirLabel label143;
        private ZephirLabel label149;
        private GroupBox gbAnlageUR3;
        private ZephirLabel label130;
        private ZephirLabel label152;
        private ZephirLabel label153;
        private ZephirLabel label159;
        private ZephirLabel label215;
        private ZephirLabel label216;
        private ZephirLabel label217;
        private ZephirLabel label150;
        private ZephirLabel label169;
        private ZephirLabel label218;
        private ZephirLabel label219;
        /// <summary>
        /// Amount entries use DecimalTextBox, while the tbPar fields further down are
        /// ZephirTextBox. Each name is a separate field, so renaming one means renaming every
        /// reference to it.
        /// </summary>
        private DecimalTextBox tb748Z019_2;
        private DecimalTextBox tb746Z018_2;
        private DecimalTextBox tb743Z017_2;
        private DecimalTextBox tb747Z019_1;
        private DecimalTextBox tb746Z018_1;
        private DecimalTextBox tb743Z017_1;
        private DecimalTextBox tb742Z015_1;
        private DecimalTextBox tbAURZ013_2;
        private DecimalTextBox tb796Z012_2;
        private DecimalTextBox tb799Z011_2;
        private DecimalTextBox tb793Z010_2;
        private DecimalTextBox tb797Z009_2;
        private DecimalTextBox tb794Z012_1;
        private DecimalTextBox tb798Z011_1;
        private DecimalTextBox tb793Z010_1;
        private DecimalTextBox tb797Z009_1;
        private DecimalTextBox tb791Z007_1;
        private ToolBarButton buElster;
        private TabPage tabUStErklärung;
        private GroupBox groupBox1;
        /// <summary>
        /// ZephirComboBox field for the calendar year; nothing here fills it with items.
        /// </summary>
        private ZephirComboBox cobKalenderjahr;
        private ZephirLabel label12;
        private FocusableGroupBox fgbPositionen;
        /// <summary>
        /// ZephirListView field; the eight ColumnHeader fields that follow, chElsterNr through
        /// chNr, are its likely columns, though nothing here assigns them.
        /// </summary>
        private ZephirListView lvPositionen;
        private ColumnHeader chElsterNr;
        private ColumnHeader chKZ;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chZeile;
        private ColumnHeader chSpalte;
        private ColumnHeader chFormat;
        private ColumnHeader chWert;
        private ColumnHeader chNr;
        private TabPage tabAnlageUR1;
        private TabPage tabAnlageUR2;
        private ZephirLabel label201;
        private ZephirTextBox tbParZ048_0;
        private ZephirLabel label202;
        private ZephirLabel label188;
        private ZephirTextBox tbParZ049_0;
        private ZephirLabel label191;
        private ZephirLabel label192;
        private ZephirLabel label193;
        private DecimalTextBox tb240Z050_1;
        private DecimalTextBox tbAURZ049_1;
        private ZephirLabel label197;
        private DecimalTextBox tbAURZ048_1;
        private ZephirLabel label183;
        private ZephirTextBox tbParZ045_0;
        private ZephirLabel label190;
        private ZephirLabel label194;
        private ZephirLabel label195;
        private ZephirLabel label196;
        private DecimalTextBox tbAURZ046_1;
        private DecimalTextBox tb287Z045_1;
        private ZephirLabel label199;
        private DecimalTextBox tb286Z044_1;
        private ZephirLabel label200;
        private ZephirLabel label181;
        private ZephirLabel label189;
        private ZephirTextBox tbParZ039_0;
        private ZephirLabel label184;
        private DecimalTextBox tbAURZ038_1;
        private ZephirLabel label173;
        private ZephirLabel label175;
        private ZephirLabel label176;
        private ZephirLabel label177;
        private DecimalTextBox tb237Z042_1;
        private DecimalTextBox tbAURZ041_1;
        private ZephirLabel label178;
        private DecimalTextBox tbAURZ040_1;
        private DecimalTextBox tbAURZ039_1;
        private ZephirLabel label174;
        private ZephirLabel label171;
        private ZephirLabel label172;
        private ZephirLabel label179;
        private ZephirLabel label180;
        private ZephirLabel label182;
        private DecimalTextBox tbAURZ036_1;
        private DecimalTextBox tb749Z035_1;
        private ZephirLabel label185;
        private DecimalTextBox tb744Z034_1;
        private ZephirLabel label186;
        private DecimalTextBox tb741Z033_1;
        private ZephirLabel label187;
        private ZephirLabel label11;
        private ZephirLabel label13;
        private ZephirLabel label14;
        private ZephirLabel label15;
        private ZephirLabel label16;
        private ZephirLabel label17;
        private ZephirLabel label19;
        private ZephirLabel label21;
        private ZephirLabel label22;
        private ZephirLabel label23;
        private ZephirLabel label24;
        private ZephirLabel label25;
        private ZephirLabel label26;
        private ZephirLabel label27;
        private ZephirLabel label29;
        private DecimalTextBox tb884Z026_2;
        private DecimalTextBox tbCURZ027_2;
        private DecimalTextBox tb883Z026_1;
        private DecimalTextBox tb874Z023_2;
        private DecimalTextBox tb878Z025_2;
        private DecimalTextBox tb876Z024_2;
        private DecimalTextBox tb877Z025_1;
        private DecimalTextBox tb875Z024_1;
        private DecimalTextBox tb873Z023_1;
        private DecimalTextBox tbBURZ020_2;
        private DecimalTextBox tb871Z022_1;
        private ZephirLabel label30;
        private ZephirLabel label31;
        private ZephirLabel label32;
        private ZephirLabel label33;
        private ZephirLabel label34;
        private ZephirLabel label40;
        private DecimalTextBox tb852Z029_2;
        private DecimalTextBox tbDURZ029_1;
        private DecimalTextBox tb852Z029_1;
        private ZephirLabel label42;
        private ZephirLabel label43;
        private ZephirLabel label44;
        private GroupBox gbAnlageUR4;
        private GroupBox gbAnlageUR6;
        private GroupBox gbAnlageUR5;
        private DecimalTextBox tb872Z022_2;
        private DecimalTextBox tb208Z060_1;
        private DecimalTextBox tb208Z055_1;
        private DecimalTextBox tb204Z059_1;
        private DecimalTextBox tb205Z058_1;
        private DecimalTextBox tb207Z057_1;
        private DecimalTextBox tb206Z056_1;
        private DecimalTextBox tb209Z053_1;
        private DecimalTextBox tb000Z052_1;
        /// <summary>
        /// Holds a UStErklärung instance; it is declared without an initializer, so it is null
        /// until assigned.
        /// </summary>
        private UStErklärung UStE;
        /// <summary>
        /// Declared as the plain Windows Forms TextBox rather than a Zephir control type.
        /// </summary>
        private TextBox textBox;
        private ToolBarButton buAktualisieren;

        /// <summary>
        /// Has no access modifier, so C# makes it private. Null means no list item has been
        /// remembered yet, so any code reading it must handle null.
        /// </summary>
        ListViewItem lastSelectedItem = null;
 
        /// <summary>
        /// Written with its full namespace even though the file also declares a Mandanten alias.
        /// The field has no initializer and is null until assigned.
        /// </summary>
        private WindowsControlLibrary.Mandanten.warteWin wawi;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false the call comes from the finalizer, and other managed objects
            // must not be touched then. So the container is released only for an explicit Dispose
            // call, and only if it was ever created.
            if (disposing && (components != null))
            {
                // Disposing the container also disposes every component that was added to it.
                components.Dispose();
            }
            // Called on both paths so that ZephirBaseForm and the Windows Forms base classes can
            // release the window handle and their own resources. Leaving this call out would leak
            // them.
            base.Dispose(disposing);
        }
    }
}
