/*
 * Provides the booking entry form for the cash book, for open-item bookings and for carry-forward
 * bookings, with the variant chosen by the Herkunft passed to the constructor. The constructor
 * hands the user to every picker, subscribes the change handlers, fills the lookup combo boxes and
 * then removes the tab page and toolbar buttons the chosen variant does not use. The current
 * booking in aktBuchung is the record the base form works on. AufteilenPrüfen must run before
 * Aufteilen, because it builds the aktAufteilen object that Aufteilen hands to the split dialog.
 * Bearbeiten works on the open item held in aktOP and reloads it after a confirmed edit.
 */
using System;
using FiBuModul.Sachkonto;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using DatabaseLibrary.Base;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;

using WaWi.Belege.Base;

using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using FiBuModul;

using ReWeModul.Buchung.GUI;
using ReWeModul.Buchung.Data;
using ReWeModul.Sitzung;
using WaWi.Belege.Interfaces;


namespace ReWeModul.Kassenbuch;
public partial class BuchungFormular : WindowsControlLibrary.Base.ZephirBaseForm2
{
    /// <summary>
    /// aktOP is the open item that Bearbeiten works on; Bearbeiten does nothing while it is null
    /// and replaces it with a freshly loaded instance after a confirmed edit.
    /// </summary>
    private OffenePosten aktOP, tmpOP;
    private ZahlungsArt zahlungsart;
    /// <summary>
    /// Loaded once in the constructor; the combo box filters and the split checks in Aufteilen
    /// depend on it, so it stays null if that load throws.
    /// </summary>
    private FiBuParameter fibuParameter;
    /// <summary>
    /// The booking being edited; it is the value of Datensatz for the base form, and Aufteilen
    /// passes it by ref to the split dialog, so the dialog can replace the object this field refers
    /// to.
    /// </summary>
    private Standardbuchung aktBuchung;
    private ReWeModul.Sitzung.Sitzung aktSitzung;
    private IBeleg aktBeleg;
    /// <summary>
    /// Created by AufteilenPrüfen from the current booking and both account pickers; Aufteilen
    /// passes it to the split dialog as it stands, which may be null if AufteilenPrüfen has not
    /// run.
    /// </summary>
    private AufteilenBuchen aktAufteilen;
    /// <summary>
    /// Taken from the constructor's optional OPGZ argument, which defaults to OP_G_Z.Unbekannt.
    /// </summary>
    private OP_G_Z op_g_z;
    private RestbetragDialogResult opBuchungDialogResult;
    private Herkunft herkunftBuchung;

    private bool bezahlt;
    private bool extended;
    private bool kontenKonstellation;
    private bool kSTBuchenDialogAufgerufen;

    private decimal opBetrag, skonto;
    private int originalHeight;

    #region Designer
    private System.ComponentModel.IContainer components = null;
    private ErrorProvider errorProvider1;
    private ContextMenu contextMenu1;
    private MenuItem neueBuchung;
    private MenuItem neueSitzung;
    private ImageList imageList1;
    private MenuItem menuItem1;
    private MenuItem menuItem2;
    private TabPage tabOP;
    private GroupBox gbPersKonto;
    private GroupBox gbSachkonto;
    private ZephirLabel label47;
    private ZephirLabel label48;
    private ZephirLabel label50;
    private ZephirLabel label52;
    private ZephirTextBox tbPersKontoArt;
    private ZephirTextBox tbAnzeigePersKonto;
    private ZephirTextBox tbPersKontoBezeichnung;
    private ZephirTextBox tbSachKontoArt;
    private ZephirTextBox tbAnzeigeSachKonto;
    private ZephirTextBox tbSachKontoBezeichnung;
    private SitzungPicker ucSitzung2;
    private ZephirTabControl tcFormular;
    private System.Windows.Forms.ToolStripButton tsValuta;
    private System.Windows.Forms.ToolStripButton tsSitzungEnde;
    private System.Windows.Forms.ToolStripButton tsAufteilen;
    private System.Windows.Forms.ToolStripButton tsOhneOP;
    private System.Windows.Forms.ToolStripButton tsSkonto;
    private ZephirTextBox tbBearbeiterOP;
    private ZephirLabel label1;
    private ImageList imageList2;
    private GroupBox gbEingabe;
    private KontoPicker ucPersKonto;
    private SachKontoPicker ucSachkonto;
    private ZephirLabel label42;
    private ZephirLabel label43;
    private ZephirLabel label44;
    private OffenePostenSuchPanel opSuchPanel;
    private ZephirComboBox cobZahlungsart;
    private Button buOPBuchen;
    private ZephirLabel label2;
    private ZephirLabel label7;
    private ZephirLabel label34;
    private ZephirLabel label36;
    private ZephirLabel label37;
    private ZephirLabel label40;
    private ZephirLabel label45;
    private ZephirLabel label46;
    private ZephirLabel label53;
    private ZephirLabel label54;
    private ZephirLabel label55;
    private ZephirLabel label57;
    private BetragAnzeigePicker tbPVortragVorj;
    private BetragAnzeigePicker tbPSaldoVorj;
    private BetragAnzeigePicker tbPVortrag;
    private DecimalTextBox tbPHaben;
    private DecimalTextBox tbPSoll;
    private DecimalTextBox tbPHabenVorj;
    private DecimalTextBox tbPSollVorj;
    private BetragAnzeigePicker tbSVortragVorj;
    private BetragAnzeigePicker tbSSaldoVorj;
    private BetragAnzeigePicker tbSSaldo;
    private BetragAnzeigePicker tbSVortrag;
    private DecimalTextBox tbSHaben;
    private DecimalTextBox tbSSoll;
    private DecimalTextBox tbSHabenVorj;
    private DecimalTextBox tbSSollVorj;
    private BetragAnzeigePicker tbPSaldo;
    private ZephirLabel label4;

    private TabPage tabStandard;
    private GroupBox gbSitzung1;
    private GroupBox gbKontoSoll;
    private GroupBox gbKontoHaben;
    private ZephirTextBox tbBearbeiter;
    private ZephirLabel label51;
    private SitzungPicker ucSitzung1;
    private BetragAnzeigePicker tbSoVorjVortrag;
    private BetragAnzeigePicker tbSoVorjSald;
    private BetragAnzeigePicker tbSoAktJSaldo;
    private BetragAnzeigePicker tbSoAktJVortrag;
    private DecimalTextBox tbSoAktJHaben;
    private DecimalTextBox tbSoAktJSoll;
    private DecimalTextBox tbSoVorjHaben;
    private DecimalTextBox tbSoVorjSoll;
    private ZephirTextBox tbSoKontoArt;
    private ZephirTextBox tbAnzeigeKontoSoll;
    private ZephirLabel label32;
    private ZephirTextBox tbKontoSollBezeichnung;
    private ZephirLabel label15;
    private ZephirLabel label14;
    private ZephirLabel label13;
    private ZephirLabel label12;
    private ZephirLabel label10;
    private ZephirLabel label6;
    private ZephirLabel label9;
    private BetragAnzeigePicker tbHaAktJSaldo;
    private BetragAnzeigePicker tbHaAktJVortrag;
    private BetragAnzeigePicker tbHaVorjSaldo;
    private BetragAnzeigePicker tbHaVorjVortrag;
    private DecimalTextBox tbHaVorjHaben;
    private DecimalTextBox tbHaVorjSoll;
    private DecimalTextBox tbHaAktJHaben;
    private DecimalTextBox tbHaAktJSoll;
    private ZephirTextBox tbAnzeigeKontoHaben;
    private ZephirLabel label33;
    private ZephirTextBox tbKontoHabenBezeichnung;
    private ZephirLabel label19;
    private ZephirLabel label18;
    private ZephirLabel label17;
    private ZephirLabel label16;
    private ZephirLabel label20;
    private ZephirLabel label21;
    private ZephirLabel label31;
    private ZephirTextBox tbHaKontoArt;
    private KontoPicker ucKontoHaben;
    private KontoPicker ucKontoSoll;
    private ZephirLabel label11;
    private ZephirDatePicker tbBelegdatum;
    private ZephirLabel label35;
    private DecimalTextBox tbBetrag;
    private DecimalTextBox tbSteuer;
    private EditableComboBox cobBuchText;
    private ZephirLabel label29;
    private ZephirCheckBox cbPeriodischbuchen;
    private ZephirLabel label28;
    private ZephirLabel label27;
    private EditableComboBox cobDatevSchlüssel;
    private ZephirLabel label26;
    private ZephirLabel label25;
    private ZephirTextBox tbBelegNr2;
    private ZephirTextBox tbBelegNr1;
    private ZephirLabel label24;
    private ZephirLabel label23;
    private ZephirLabel label22;
    private Button buStBuchen;
    private SteuerschlüsselPicker ucStSchl1;
    private SteuerschlüsselPicker ucStSchl2;
    private ZephirLabel label3;
    private ZephirLabel label8;
    private ZephirLabel label58;
    private WaWi.Belege.BaseGUI.BelegPicker ucProforma;
    private ZephirDatePicker dateBeleg;
    private ZephirDatePicker dateFällig;
    private DecimalTextBox tbSkonto;
    private ZephirLabel label56;
    private ZephirLabel label39;
    private GroupBox gbSitzung2;
    private GroupBox gbBuchung;
    private BetragAnzeigePicker tbRestbetrag;
    private ZephirLabel label30;
    private ZephirLabel label38;
    private DecimalTextBox tbZahlungsbetrag;

    /// <summary>
    /// The two translated entries offered in cobZahlungsart; the field initializer translates them
    /// for each new form, before the constructor body adds them to the combo box.
    /// </summary>
    public string[] ZahlungGutschrift = new string[] { Sprachtools.TranslateDom(WindowsControlLibrary.Globalization.Domain.Fibu, "Z"), Sprachtools.TranslateDom(WindowsControlLibrary.Globalization.Domain.Fibu, "G") };
    private EditableComboBox cobBuText;
    private ZephirLabel label41;
    private ZephirTextBox tbBeleg1;
    private ZephirTextBox tbBeleg2;
    private ZephirLabel label5;
    private ZephirLabel label49;
    private GroupBox gbOPInfo;
    private Button buErweiternOP;

    #endregion
    /// <summary>
    /// Buchung is a ref parameter, but the form keeps the object it refers to in aktBuchung. OPGZ
    /// is optional, and Suche is passed on to InitZephirBaseClass.
    /// </summary>
    public BuchungFormular(User User, Herkunft Herkunft, bool Suche, ReWeModul.Sitzung.Sitzung Sitzung, ref Standardbuchung Buchung, OP_G_Z OPGZ = OP_G_Z.Unbekannt)
        : base(User, new CallaTia.LizenzTyp[] { CallaTia.LizenzTyp.ReWe, CallaTia.LizenzTyp.Kassenbuch }, "20")
    {
        // Stored before InitializeComponent so that user is available to everything after it; a
        // null user ends the constructor right after the base initialisation, with no pickers,
        // handlers or tab layout set up.
        user = User;

        //
        // Erforderlich für die Windows Form-Designerunterstützung
        //
        InitializeComponent();
        // tcFormular is handed to the base form here, before the loop below installs change
        // handlers on its pages.
        this.InitZephirBaseClass(null, tcFormular, Suche);
        if (null == user)
            return;

        this.op_g_z = OPGZ;
        this.herkunftBuchung = Herkunft;
        this.aktBuchung = Buchung;

        ucProforma.User = user;
        ucKontoSoll.user = user;
        ucKontoHaben.user = user;
        ucPersKonto.user = user;
        ucSachkonto.User = user;
        ucSitzung1.User = user;
        ucSitzung2.User = user;
        ucSitzung1.BezeichnungVisible = false;
        ucSitzung2.BezeichnungVisible = false;
        ucStSchl1.User = user;
        ucStSchl2.User = user;
        ucStSchl1.BezeichnungVisible = false;
        ucStSchl2.BezeichnungVisible = false;
        this.ucStSchl1.NullZulässig = true;
        this.ucStSchl2.NullZulässig = true;

        // The cash-account picker is limited to accounts whose function is Geldkonto, and the
        // personal-account picker only offers personal accounts.
        ucSachkonto.Funktion = KontoFunktion.Geldkonto;
        ucPersKonto.SetKontoArt();
        ucKontoSoll.SetKontoArt();
        ucKontoHaben.SetKontoArt();
        this.ucPersKonto.NurPersonKonto = true;

        this.opSuchPanel.DataBase = user.Datenbankverbindung;
        this.LoadDefaultButtons();

        // Fills the DATEV key list from the DatevSteuerschluessel table ordered by number;
        // SortInteger makes the combo box sort its entries as integers rather than as text.
        cobDatevSchlüssel.SetContent("Nummer", dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", " order by nummer");
        cobDatevSchlüssel.SortInteger = true;

        // Each picker raises AuswahlGeändert when its selection changes, and these handlers react
        // to that; the open-item list view drives selection and activation in the same way.
        ucKontoSoll.AuswahlGeändert += new EventHandler(KontoSollAusgewählt);
        ucKontoHaben.AuswahlGeändert += new EventHandler(KontoHabenAusgewählt);
        ucPersKonto.AuswahlGeändert += new EventHandler(PersKontoAusgewählt);
        ucSachkonto.AuswahlGeändert += new EventHandler(SachKontoAusgewählt);
        ucSitzung1.AuswahlGeändert += new EventHandler(SitzungAusgewählt1);
        ucSitzung2.AuswahlGeändert += new EventHandler(SitzungAusgewählt2);
        this.opSuchPanel.OPListView.SelectedIndexChanged += new EventHandler(OPListView_SelectedIndexChanged);
        this.opSuchPanel.OPListView.ItemActivate += new EventHandler(OPListView_ItemActivate);
        tbBetrag.Enter += new EventHandler(this.tbBetrag_Enter);
        tbZahlungsbetrag.Validated += new EventHandler(tbZahlungsbetrag_Validated);

        // Change tracking is installed on every tab page and each page starts read-only; the pages
        // become editable only through later calls such as Neu.
        foreach (TabPage tabPage in this.tcFormular.TabPages)
        {
            base.ChangedHandlerInstallieren(tabPage);
            this.SetEditable(tabPage, false);
        }

        // The empty mask is loaded for the whole tab control before the Herkunft switch removes
        // pages, so both pages start cleared.
        LeereMaskeLaden(this.tcFormular);

        try
        {
            // The FiBu parameters are loaded first because the two Buchungstext queries below
            // build their WHERE clause from SKRKolumbienEingestellt.
            fibuParameter = FiBuParameter.GetFibuParameter(user);
            cobZahlungsart.Items.AddRange(ZahlungGutschrift);
            // Both booking-text combo boxes get the same query on the Buchungstext table; with
            // FragenObHinzufügen set to false they do not ask before adding a typed text.
            this.cobBuchText.SetContent("Buchungstext", base.dbConn, "Buchungstext", "textID", "aText",
                "WHERE bSKR98eingestellt=" + this.fibuParameter.SKRKolumbienEingestellt + " ORDER BY aText");
            this.cobBuText.SetContent("Buchungstext", base.dbConn, "Buchungstext", "textID", "aText",
                "WHERE bSKR98eingestellt=" + this.fibuParameter.SKRKolumbienEingestellt + " ORDER BY aText");
            this.cobBuchText.FragenObHinzufügen = false;
            this.cobBuText.FragenObHinzufügen = false;
            this.cobBuchText.SKRKolumbienEingestellt = this.fibuParameter.SKRKolumbienEingestellt;
            this.cobBuText.SKRKolumbienEingestellt = this.fibuParameter.SKRKolumbienEingestellt;

            // Each case removes the tab page the variant does not use and selects the remaining
            // one. It then calls the tab-change handler directly with null arguments, starts a new
            // booking with Neu and presets the session picker. Any other Herkunft value leaves
            // both pages and all toolbar buttons in place.
            switch (this.herkunftBuchung)
            {
                case Herkunft.Kasse:
                    // Cash book: both account pickers on the standard page are protected and the
                    // valuta button is removed.
                    this.tcFormular.TabPages.Remove(this.tabOP);
                    this.tcFormular.SelectedTab = this.tabStandard;
                    this.tcFormular_SelectedIndexChanged(null, null);
                    this.Text = Sprachtools.Translate("Kassenbuch");
                    this.toolStripBase.Items.Remove(this.tsValuta);
                    this.Neu();
                    this.ucSitzung1.Sitzung = Sitzung;
                    this.ucKontoSoll.Protected = true;
                    this.ucKontoHaben.Protected = true;
                    break;
                case Herkunft.OP:
                    // Open item: the personal and cash account pickers on the open-item page are
                    // protected instead.
                    this.tcFormular.TabPages.Remove(this.tabStandard);
                    this.tcFormular.SelectedTab = this.tabOP;
                    this.tcFormular_SelectedIndexChanged(null, null);
                    this.Text = Sprachtools.Translate("OP - Buchung");
                    this.Neu();
                    this.ucSitzung2.Sitzung = Sitzung;
                    this.ucPersKonto.Protected = true;
                    this.ucSachkonto.Protected = true;
                    break;
                case Herkunft.Vorträge:
                    // Carry-forward: besides the valuta button, the split, without-open-item and
                    // discount buttons are removed, and the standard page is renamed and shown in
                    // blue.
                    this.tcFormular.TabPages.Remove(this.tabOP);
                    this.tcFormular.SelectedTab = this.tabStandard;
                    this.tcFormular_SelectedIndexChanged(null, null);
                    this.tabStandard.Text = Sprachtools.Translate("Vortragsbuchung");
                    this.Text = Sprachtools.Translate("Vortragsbuchung");
                    this.toolStripBase.Items.Remove(this.tsAufteilen);
                    this.toolStripBase.Items.Remove(this.tsOhneOP);
                    this.toolStripBase.Items.Remove(this.tsSkonto);
                    this.toolStripBase.Items.Remove(this.tsValuta);
                    this.tabStandard.ForeColor = Color.Blue;
                    this.Neu();
                    this.ucSitzung1.Sitzung = Sitzung;
                    this.ucKontoSoll.Protected = true;
                    this.ucKontoHaben.Protected = true;
                    break;
            }

            FocusSetzen();
        }
        catch (Exception ex)
        {
            // Any exception from loading the parameters or setting up the variant is shown to the
            // user and disables the New button, so no booking can be started on a form that is not
            // fully set up.
            System.Windows.Forms.MessageBox.Show(this, ex.Message, Sprachtools.S_Achtung, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            tsNeu.Enabled = false;
        }
    }

    #region Überschriebene Properties

    /// <summary>
    /// The base form reads and saves the current record through this property, which is always the
    /// booking held in aktBuchung.
    /// </summary>
    protected override IDatensatz Datensatz => this.aktBuchung;
    #endregion

    #region Sonstige Methoden


    /// <summary>
    /// Returns false after telling the user why, or true once the split dialog has been shown,
    /// whether the dialog was confirmed or not. Confirming the dialog sets this form's DialogResult
    /// to OK, which closes the form if it is shown modally.
    /// </summary>
    private bool Aufteilen()
    {
        if (!this.tbBetrag.ValidateAndAcceptChanges())
            return false;

        // A checked periodic booking runs before the account checks below, so it is carried out
        // even if one of those checks then returns false.
        if (this.cbPeriodischbuchen.Checked && !this.PeriodischVerbuchen(this.aktBuchung))
        {
            ZephirEvents.Notification(Sprachtools.Translate(
                "Fehler in der Buchung aufgetreten, bitte Systemadministrator verständigen!\n" +
                "Keine Änderungen vorgenommen!"));
            return false;
        }

        // With UmsatzAufteilen, at least one of the two accounts must have the function Mehrwertst
        // or Vorst. For example, a Soll account with function Vorst passes whatever the Haben
        // account is. With any other split type, at least one account must be a Sachkonto.
        if (this.fibuParameter.AufteilungBuchung == AufteilungsTyp.UmsatzAufteilen)
        {
            if (this.ucKontoHaben.Konto.Funktion != KontoFunktion.Mehrwertst &&
                this.ucKontoHaben.Konto.Funktion != KontoFunktion.Vorst &&
                this.ucKontoSoll.Konto.Funktion != KontoFunktion.Mehrwertst &&
                this.ucKontoSoll.Konto.Funktion != KontoFunktion.Vorst)
            {
                ZephirEvents.Notification(Sprachtools.Translate(
                    "Die Aufteilungsbuchung ist nicht möglich. " +
                    "Bitte prüfen Sie ob es um eine Umsatzbuchung handelt."));
                return false;
            }
        }
        else if (this.ucKontoSoll.Konto.KontoArt != KontoArt.Sachkonto &&
                 this.ucKontoHaben.Konto.KontoArt != KontoArt.Sachkonto)
        {
            ZephirEvents.Notification(Sprachtools.Translate("Die Aufteilungsbuchung ist nicht möglich."));
            return false;
        }

        // decimal.Parse uses the current culture, which matches how the amount box shows its text;
        // an empty box stops the split with a message.
        if (this.tbBetrag.Text != "")
            this.aktBuchung.Betrag = decimal.Parse(this.tbBetrag.Text);
        else
        {
            ZephirEvents.Notification(Sprachtools.Translate("Bitte erst Betrag eingeben!"));
            return false;
        }
        // The tax is worked out from the box's Value rather than from the parsed text, and only
        // the first entry of SteuerBetrag is shown in the tax box.
        this.aktBuchung.SteuernErmitteln(this.tbBetrag.Value);
        this.tbSteuer.Value = this.aktBuchung.SteuerBetrag[0];

        // Fills the booking with the remaining mask data before the dialog receives it.
        this.DatenFürBuchung();

        using (AufteilenBuchenDialog aufteilenDlg = new AufteilenBuchenDialog(ref this.aktBuchung, this.aktAufteilen, this.fibuParameter))
            if (aufteilenDlg.ShowDialog(this) == DialogResult.OK)
                base.DialogResult = DialogResult.OK;

        return true;
    }

    /// <summary>
    /// Copies the first tax key into the booking, builds aktAufteilen from the booking and the
    /// selected Soll and Haben accounts, and enables the split button only when that object's check
    /// against the FiBu parameters succeeds.
    /// </summary>
    private void AufteilenPrüfen()
    {
        this.aktBuchung.AktStSchl = this.ucStSchl1.Steuerschlüssel;
        this.aktAufteilen = new AufteilenBuchen(this.aktBuchung, this.ucKontoSoll.Konto, this.ucKontoHaben.Konto);
        this.tsAufteilen.Enabled = this.aktAufteilen.AufteilenPrüfen(this.fibuParameter);
    }

    /// <summary>
    /// Does nothing when the edit button is disabled or no open item is selected. Only
    /// ApplicationException is caught and shown; any other exception leaves the method.
    /// </summary>
    protected override void Bearbeiten()
    {
        if (!this.tsBearbeiten.Enabled)
            return;

        try
        {
            if (this.aktOP != null)
            {
                // Open items with ZVSammel set are refused here; the message points the user to
                // the 'Zahlungen buchen' function instead.
                if (this.aktOP != null && this.aktOP.ZVSammel)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht " +
                        "werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
                    return;
                }

                // The mask is reloaded from the open item when QueryEditmode returns true, before
                // the edit dialog opens.
                if (this.aktOP.QueryEditmode())
                    this.MaskenLaden(this.aktOP);

                using (OffenePostenEditFormular opEditFormular = new OffenePostenEditFormular(user, this.aktOP))
                {
                    if (opEditFormular.ShowDialog(this) == DialogResult.OK)
                    {
                        // After a confirmed edit, the discount deduction is applied for the
                        // document date and the selected personal account. The open item is then
                        // read again by its ID using User.Current rather than the form's user, and
                        // both the list entry and the mask are refreshed from that new instance.
                        ReWeModul.Buchung.Data.OffenePosten.Skontoabzug(this.dateBeleg.ZephirValue, this.ucPersKonto.Konto);
                        this.aktOP = new ReWeModul.Buchung.Data.OffenePosten(WindowsControlLibrary.Benutzerverwaltung.User.Current, this.aktOP.ID);
                        this.opSuchPanel.UpdateListView(this.aktOP);
                        this.MaskenLaden(this.aktOP);
                    }
                }

                this.tsBearbeiten.Enabled = true;
            }
        }
        catch (ApplicationException ex)
        {
            ZephirEvents.Notification(ex);
        }
    }
    #endregion
}
