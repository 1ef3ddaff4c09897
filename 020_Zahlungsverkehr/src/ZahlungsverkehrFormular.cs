using System.ComponentModel;
using System.Windows.Forms;
using BankenModul;
using BuchungModul;
using DatabaseLibrary;
using FiBuModul;
using FormularModul;
using ReportingModul;
using Stammdaten;
using StringLib;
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
        /// Fixed name for the domestic transfer file. It has no extension or path; any folder
        /// choice is left to the save dialog.
        /// </summary>
        private const string FILE_NAME = "DTAUS1";
        /// <summary>
        /// Fixed name for the foreign transfer file, kept separate so the two formats never
        /// overwrite each other under one name.
        /// </summary>
        private const string FILE_NAME_DTAZV = "DTAZV1";

        /// <summary>
        /// Null until parameters are loaded. Code that reads it must not assume it is set when the
        /// form opens.
        /// </summary>
        private ZahlParameter aktZahlParameter = null;
        private OffenePosten aktOP = null;
        private OffenePosten tmpOP = null;
        /// <summary>
        /// One field per record type. Each starts as null and holds only the record currently being
        /// built, so it is not safe to reuse across two files at once.
        /// </summary>
        private DatensatzA A_Datensatz = null;
        private DatensatzC C_Datensatz = null;
        private DatensatzE E_Datensatz = null;
        private DatensatzQ Q_Datensatz = null;
        private DatensatzT T_Datensatz = null;
        private DatensatzZ Z_Datensatz = null;
        private Zahlung aktZahlung = null;
        private Zahlungsposition aktPosition = null;
        private OPZahlungZuordnung opZahlungZuordnung = null;

        /// <summary>
        /// Running count and total belong together. Reset both before starting a new file, or the
        /// totals will not match the records written.
        /// </summary>
        private int anzahl = 0;
        private decimal gesamtsumme = 0;

        /// <summary>
        /// Number of decimal places used for amounts. It starts at two and applies to the local
        /// currency until a different currency is chosen.
        /// </summary>
        private int währungsNKS = 2;
        /// <summary>
        /// Starts false, so amounts are treated as local currency until set otherwise. Keep it in
        /// step with the decimal places above.
        /// </summary>
        private bool isFremdwährung = false;

        /// <summary>
        /// Designer-owned container. It is released only in Dispose below.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private WindowsControlLibrary.ZephirTabControl tcFormular;
        private System.Windows.Forms.GroupBox gbOPInfo;
        private WindowsControlLibrary.ZephirTextBox tbBuchungstext;
        private WindowsControlLibrary.ZephirLabel label18;
        private WindowsControlLibrary.ZephirTextBox tbBeleg2;
        private WindowsControlLibrary.ZephirLabel label17;
        private WindowsControlLibrary.ZephirLabel label15;
        private System.Windows.Forms.TabPage tabZahlung;
        private WindowsControlLibrary.ZephirDatePicker dateOhneSkonto;
        private WindowsControlLibrary.ZephirDatePicker dateSkonto2;
        private WindowsControlLibrary.ZephirDatePicker dateSkonto1;
        private WindowsControlLibrary.ZephirLabel label14;
        private WindowsControlLibrary.ZephirLabel label13;
        private WindowsControlLibrary.ZephirLabel label12;
        private WindowsControlLibrary.ZephirLabel label11;
        private WindowsControlLibrary.ZephirTextBox tbBeleg1;
        private WindowsControlLibrary.ZephirLabel label16;
        private WindowsControlLibrary.ZephirLabel label25;
        private WindowsControlLibrary.ZephirTextBox tbVZ4;
        private WindowsControlLibrary.ZephirTextBox tbVZ3;
        private WindowsControlLibrary.ZephirTextBox tbVZ2;
        private WindowsControlLibrary.ZephirLabel label7;
        private WindowsControlLibrary.ZephirLabel label6;
        private WindowsControlLibrary.ZephirComboBox cobZahlungsart;
        private WindowsControlLibrary.ZephirTextBox tbVZ1;
        private WindowsControlLibrary.DecimalTextBox tbSkonto2;
        private WindowsControlLibrary.DecimalTextBox tbSkonto1;
        private WindowsControlLibrary.ZephirLabel label24;
        private System.Windows.Forms.GroupBox gbZahlung;
        private WindowsControlLibrary.ZephirLabel label4;
        private WindowsControlLibrary.ZephirCheckBox cbSkontoEinAus1;
        private WindowsControlLibrary.ZephirCheckBox cbSkontoEinAus2;
        private System.Windows.Forms.ToolBarButton buEinrichten;
        private WindowsControlLibrary.ZephirTextBox tbNameKunde;
        private WindowsControlLibrary.ZephirLabel label8;
        private WindowsControlLibrary.ZephirTextBox tbKundenNr;
        private WindowsControlLibrary.ZephirLabel label1;
        private WindowsControlLibrary.DecimalTextBox tbSkonto;
        private WindowsControlLibrary.ZephirLabel label2;
        private WindowsControlLibrary.ZephirLabel label3;
        private System.Windows.Forms.GroupBox gbGesamt;
        private BankenModul.BankverbindungPicker1 ucBankverbindung;
        private FiBuModul.BetragAnzeigePicker ucZahlungsbetragGesamt;
        private WindowsControlLibrary.ZephirCheckBox cbGesperrt;
        private WindowsControlLibrary.DecimalTextBox tbZahlungsbetrag;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private WindowsControlLibrary.ZephirLabel label5;
        private System.Windows.Forms.ToolBarButton buDTAUS;
        private WindowsControlLibrary.ZephirLabel label10;
        private WindowsControlLibrary.ZephirLabel label19;
        private WindowsControlLibrary.ZephirLabel label20;
        private WindowsControlLibrary.IntegerTextBox tbAnzahl;
        private WindowsControlLibrary.ZephirLabel label21;
        private WindowsControlLibrary.ZephirCheckBox cbZVSammel;
        private WindowsControlLibrary.ZephirLabel label22;
        private System.Windows.Forms.ToolBarButton buVorschau;
        private FiBuModul.BetragAnzeigePicker ucBetrag;
        private FiBuModul.BetragAnzeigePicker ucOPabzglSK;
        private WindowsControlLibrary.ZephirCheckBox cbZusammen;
        private ZahlungsverkehrSuchPanel ucSuchPanel;
        private WindowsControlLibrary.ZephirLabel label23;
        private WindowsControlLibrary.ZephirDatePicker dateBelegdatum;
        private System.Windows.Forms.ToolBarButton buZusammen;
        private WindowsControlLibrary.ZephirLabel laWährung1;
        private WindowsControlLibrary.ZephirLabel laWährung2;
        private WindowsControlLibrary.ZephirLabel laWährung3;
        private WindowsControlLibrary.ZephirLabel laWährung4;
        private WindowsControlLibrary.ZephirLabel laWährung5;
        private WindowsControlLibrary.ZephirLabel laWährung6;
        private WindowsControlLibrary.ZephirLabel laWährung7;
        private WindowsControlLibrary.ZephirLabel laWährung;
        private System.Windows.Forms.TabPage tabAusland;
        private System.Windows.Forms.GroupBox gbWeisungsschlüssel;
        private System.Windows.Forms.GroupBox gbEntgelt;
        private WindowsControlLibrary.ZephirRadioButton raEntgelt_00;
        private WindowsControlLibrary.ZephirRadioButton raEntgelt_01;
        private WindowsControlLibrary.ZephirRadioButton raEntgelt_02;
        private WindowsControlLibrary.ZephirCheckedListBox clbWeisungsschlüssel;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.ZephirLabel label29;
        private WindowsControlLibrary.ZephirLabel label30;
        private WindowsControlLibrary.ZephirLabel label9;
        private WindowsControlLibrary.ZephirTextBox tbZusatzinfo;
        private WindowsControlLibrary.ZephirLabel label26;
        private WindowsControlLibrary.IntegerTextBox tbFirmennummer;
        private WindowsControlLibrary.ZephirLabel label27;
        private WindowsControlLibrary.ZephirLabel label28;
        private WindowsControlLibrary.IntegerTextBox tbBundeslandnummer;
        private WindowsControlLibrary.IntegerTextBox tbZahlungsart;
        private WindowsControlLibrary.ZephirTextBox tbAnsprechpartner;
        private System.Windows.Forms.TabPage tabMeldedatensatz;
        private WindowsControlLibrary.FocusableGroupBox fgbTransithandel;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox2;
        private WindowsControlLibrary.EditableListView lvSonstiges;
        private WindowsControlLibrary.EditableListView lvTransithandel;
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
        private WindowsControlLibrary.ZephirCheckBox cbIstNichtZahlungspflichtig;
        private WindowsControlLibrary.ZephirCheckBox cbAngabenBeschränken;
        private BetragAnzeigePicker ucUrOP;
        #endregion

        #region Externe Members
        /// <summary>
        /// Runs both from Dispose() and from the finalizer path. Only when disposing is true may
        /// other managed objects be touched, because during finalization they may already have been
        /// collected.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The designer creates the container only when a component on the form needs one,
                // so it can be null here.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Always called, whichever path is taken, so the base form releases its own resources
            // even when no container exists.
            base.Dispose(disposing);
        }
        #endregion
    }
}
