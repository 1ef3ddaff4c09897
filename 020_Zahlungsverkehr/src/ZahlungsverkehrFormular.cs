/*
 * Holds the state and control fields of ZahlungsverkehrFormular, a partial class built on
 * ZephirBaseForm, and its disposal logic. The fields fall into two groups. The first is working
 * data: two name constants, current parameter, open-item, payment, position and assignment
 * objects, six Datensatz objects, a running count and decimal sum, and two currency-related
 * settings. The second is the Windows Forms controls of the form's tab pages, group boxes and list
 * views. None of these fields is assigned here beyond its initializer, so the rest of the partial
 * class must set them before they are read. Dispose releases the components container, when
 * present, and then hands off to the base form.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BankenModul;
using BuchungModul;
using Zahlungsverkehr.DTAUS;
using Zahlung = ReWeModul.Buchung.Data.Zahlung;
using Zahlungsposition = ReWeModul.Buchung.Data.Zahlungsposition;
using OPZahlungZuordnung = ReWeModul.Buchung.Data.OPZahlungZuordnung;
using DatabaseLibrary;
using FiBuModul;
using FormularModul;
using Stammdaten;
using WindowsControlLibrary;
namespace Zahlungsverkehr
{
    /// <summary>
    /// Zusammenfassende Beschreibung für ZahlungsverkehrFormular.
    /// </summary>
    public partial class ZahlungsverkehrFormular : ZephirBaseForm
    {
        #region Variable
        /// <summary>
        /// Private constant strings; the compiler substitutes their values wherever this class uses
        /// them, so editing one changes every use at once.
        /// </summary>
        private const string FILE_NAME = "DTAUS1";
        private const string FILE_NAME_DTAZV = "DTAZV1";

        /// <summary>
        /// The current working objects all start as null, so code elsewhere in the partial class
        /// must assign them before reading their members, or it will throw a
        /// NullReferenceException.
        /// </summary>
        private ZahlParameter aktZahlParameter = null;
        private OffenePosten aktOP = null;
        private OffenePosten tmpOP = null;
        /// <summary>
        /// Six record objects, one each for the Datensatz types A, C, E, Q, T and Z, all starting
        /// as null; each is its own field, so each keeps its own instance between calls.
        /// </summary>
        private DatensatzA A_Datensatz = null;
        private DatensatzC C_Datensatz = null;
        private DatensatzE E_Datensatz = null;
        private DatensatzQ Q_Datensatz = null;
        private DatensatzT T_Datensatz = null;
        private DatensatzZ Z_Datensatz = null;
        /// <summary>
        /// Zahlung, Zahlungsposition and OPZahlungZuordnung here are the ReWeModul.Buchung.Data
        /// types named by the using aliases at the top of the file.
        /// </summary>
        private Zahlung aktZahlung = null;
        private Zahlungsposition aktPosition = null;
        private OPZahlungZuordnung opZahlungZuordnung = null;

        /// <summary>
        /// The running count and total both start at zero; the total is decimal, so adding currency
        /// amounts keeps exact decimal fractions instead of picking up binary floating-point
        /// rounding.
        /// </summary>
        private int anzahl = 0;
        private decimal gesamtsumme = 0;

        /// <summary>
        /// Starts at 2 and sits next to isFremdwährung, which starts false; both are plain instance
        /// fields, so they keep whatever value was last written until code resets them.
        /// </summary>
        private int währungsNKS = 2;
        private bool isFremdwährung = false;

        /// <summary>
        /// Container for components that need disposal; it stays null unless something assigns it,
        /// which is why Dispose checks it before calling Dispose on it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Control fields for the form have no initializers, so they are null until the partial
        /// class creates them, and adding or removing one here must be matched in that creation
        /// code.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private System.Windows.Forms.GroupBox gbOPInfo;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBuchungstext;
        private WindowsControlLibrary.BaseControls.ZephirLabel label18;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeleg2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label17;
        private WindowsControlLibrary.BaseControls.ZephirLabel label15;
        private System.Windows.Forms.TabPage tabZahlung;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateOhneSkonto;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateSkonto2;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateSkonto1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label14;
        private WindowsControlLibrary.BaseControls.ZephirLabel label13;
        private WindowsControlLibrary.BaseControls.ZephirLabel label12;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeleg1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label16;
        private WindowsControlLibrary.BaseControls.ZephirLabel label25;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbVZ4;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbVZ3;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbVZ2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobZahlungsart;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbVZ1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkonto2;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkonto1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label24;
        private System.Windows.Forms.GroupBox gbZahlung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbSkontoEinAus1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbSkontoEinAus2;
        private System.Windows.Forms.ToolBarButton buEinrichten;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbNameKunde;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKundenNr;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkonto;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private System.Windows.Forms.GroupBox gbGesamt;
        private WindowsControlLibrary.BankenControls.KontenControls.BankverbindungPicker1 ucBankverbindung;
        private FiBuModul.BetragAnzeigePicker ucZahlungsbetragGesamt;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbGesperrt;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZahlungsbetrag;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private System.Windows.Forms.ToolBarButton buDTAUS;
        private WindowsControlLibrary.BaseControls.ZephirLabel label10;
        private WindowsControlLibrary.BaseControls.ZephirLabel label19;
        private WindowsControlLibrary.BaseControls.ZephirLabel label20;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbAnzahl;
        private WindowsControlLibrary.BaseControls.ZephirLabel label21;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbZVSammel;
        private WindowsControlLibrary.BaseControls.ZephirLabel label22;
        private System.Windows.Forms.ToolBarButton buVorschau;
        private FiBuModul.BetragAnzeigePicker ucBetrag;
        private FiBuModul.BetragAnzeigePicker ucOPabzglSK;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbZusammen;
        private ZahlungsverkehrSuchPanel ucSuchPanel;
        private WindowsControlLibrary.BaseControls.ZephirLabel label23;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBelegdatum;
        private System.Windows.Forms.ToolBarButton buZusammen;
        private WindowsControlLibrary.BaseControls.ZephirLabel laWährung1;
        private WindowsControlLibrary.BaseControls.ZephirLabel laWährung2;
        private WindowsControlLibrary.BaseControls.ZephirLabel laWährung3;
        private WindowsControlLibrary.BaseControls.ZephirLabel laWährung4;
        private WindowsControlLibrary.BaseControls.ZephirLabel laWährung5;
        private WindowsControlLibrary.BaseControls.ZephirLabel laWährung6;
        private WindowsControlLibrary.BaseControls.ZephirLabel laWährung7;
        private WindowsControlLibrary.BaseControls.ZephirLabel laWährung;
        private System.Windows.Forms.TabPage tabAusland;
        private System.Windows.Forms.GroupBox gbWeisungsschlüssel;
        private System.Windows.Forms.GroupBox gbEntgelt;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton raEntgelt_00;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton raEntgelt_01;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton raEntgelt_02;
        private WindowsControlLibrary.ZephirCheckedListBox clbWeisungsschlüssel;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label29;
        private WindowsControlLibrary.BaseControls.ZephirLabel label30;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbZusatzinfo;
        private WindowsControlLibrary.BaseControls.ZephirLabel label26;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbFirmennummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel label27;
        private WindowsControlLibrary.BaseControls.ZephirLabel label28;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbBundeslandnummer;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbZahlungsart;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnsprechpartner;
        private System.Windows.Forms.TabPage tabMeldedatensatz;
        private WindowsControlLibrary.FocusableGroupBox fgbTransithandel;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox2;
        private WindowsControlLibrary.SpecialControls.EditableListView lvSonstiges;
        private WindowsControlLibrary.SpecialControls.EditableListView lvTransithandel;
        private System.Windows.Forms.ColumnHeader chNummerT;
        private System.Windows.Forms.ColumnHeader chBezeichnungE;
        private System.Windows.Forms.ColumnHeader chLandE;
        private System.Windows.Forms.ColumnHeader chPreisE;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chFällig;
        private System.Windows.Forms.ColumnHeader chKapitelNrE;
        private System.Windows.Forms.ColumnHeader chBezeichnungV;
        private System.Windows.Forms.ColumnHeader chKapitelNrV;
        private System.Windows.Forms.ColumnHeader chVerkaufsland;
        private System.Windows.Forms.ColumnHeader chVerkaufspreis;
        private System.Windows.Forms.ColumnHeader chNummerS;
        private System.Windows.Forms.ColumnHeader chBelegart;
        private System.Windows.Forms.ColumnHeader chKennzahl;
        private System.Windows.Forms.ColumnHeader chGläubigerland;
        private System.Windows.Forms.ColumnHeader chAnlageland;
        private System.Windows.Forms.ColumnHeader chBetrag;
        private System.Windows.Forms.ColumnHeader chAngaben;
        private System.Windows.Forms.ColumnHeader chAngabenT;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbIstNichtZahlungspflichtig;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAngabenBeschränken;
        /// <summary>
        /// Declared with the short type name, which resolves through the using FiBuModul directive
        /// to the same type as ucBetrag and ucOPabzglSK.
        /// </summary>
        private BetragAnzeigePicker ucUrOP;
        #endregion

        #region Externe Members
        /// <summary>
        /// Follows the dispose pattern: disposing is true when reached through Dispose() and false
        /// when reached from a finalizer. Managed components are released only in the first case,
        /// because during finalization they may already have been finalized.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs in both cases and after the container is released, so the base class always
            // performs its own cleanup, whichever path called Dispose.
            base.Dispose(disposing);
        }
        #endregion
    }
}
