/*
 * Provides the booking dialog of the bookkeeping module, covering cash book bookings, open item
 * (OP) bookings and carry-forward bookings. The constructor hands the user to every picker and
 * wires their events, fills the combo boxes from the database connection and sets every tab to
 * read-only. It then keeps only the tab that matches the Herkunft passed in and removes the
 * toolbar buttons that case does not use. On the OP tab, selecting list entries loads an
 * OffenePosten into aktOP and the mask, and activating an entry either closes the dialog with OK,
 * starts a partial payment or refuses the booking. The booking in aktBuchung is exposed through
 * Datensatz and drives UpdateButtons, while Editiermodus and the tab change handler share the
 * editiermodus flag.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlClient;
using WindowsControlLibrary;
using FiBuModul.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using CallaTia;
using FormularModul;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using FiBuModul;
using Stammdaten;
using BelegeModul;

namespace BuchungModul
{
    /// <summary>
    /// Eine Maske für Buchungen in der FiBu,je nach Herkunft können OP-Buchungen,
    /// Festbuchungen wie auch Vortragsbuchungen erstellt bzw. verändert werden.
    /// </summary>
    public partial class BuchungFormular : ZephirBaseForm
    {

        #region Data

        /// <summary>
        /// Open item currently shown on the OP tab; set when list entries are selected, cleared by
        /// KeinOPAusgewählt, and used by the payment type handler to build the booking text.
        /// </summary>
        private OffenePosten aktOP;
        private OffenePosten tmpOP;
        /// <summary>
        /// Reset to zero together with opBetrag whenever no open item is selected.
        /// </summary>
        private decimal skonto;
        private decimal opBetrag;
        /// <summary>
        /// Set only by the payment type handler: combo index 0 gives Lastschrift, any other index
        /// gives Überweisung.
        /// </summary>
        private ZahlungsArt zahlungsart;
        private FiBuParameter fibuParameter;
        /// <summary>
        /// Booking being shown or entered; it starts as the object passed to the constructor, is
        /// replaced by BuchungAusgewählt and set to null by KeineBuchungAusgewählt, and every
        /// button state in UpdateButtons depends on it.
        /// </summary>
        private Standardbuchung aktBuchung;
        /// <summary>
        /// Session used to refill the session pickers on a tab change and to decide whether the
        /// end-of-session button may be enabled.
        /// </summary>
        private Sitzung aktSitzung;
        private IBeleg aktBeleg;
        private AufteilenBuchen aktAufteilen; // die Buchung wurde aufgeteilt und soll auch dargestellt werden
        /// <summary>
        /// Result of the OP booking flow; item activation sets it to OK unless it already holds
        /// OK_Skonto_OK, so a discount result chosen earlier is kept.
        /// </summary>
        private RestbetragDialogResult opBuchungDialogResult;
        /// <summary>
        /// Kept from the constructor so Editiermodus can lock the first tax key picker for
        /// carry-forward bookings.
        /// </summary>
        private Herkunft herkunftBuchung;
        private bool extended = false;
        private int originalHeight;
        private bool kontenKonstellation;
        private bool kSTBuchenDialogAufgerufen;
        private bool bezahlt;
        /// <summary>
        /// Items of the payment type combo in this order; the payment type handler relies on index
        /// 0 meaning payment and index 1 meaning credit note.
        /// </summary>
        public string[] ZahlungGutschrift = new string[] { "Z", "G" };

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem neueBuchung;
        private System.Windows.Forms.MenuItem neueSitzung;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.TabPage tabOP;
        private System.Windows.Forms.GroupBox gbPersKonto;
        private System.Windows.Forms.GroupBox gbSachkonto;
        private WindowsControlLibrary.BaseControls.ZephirLabel label47;
        private WindowsControlLibrary.BaseControls.ZephirLabel label48;
        private WindowsControlLibrary.BaseControls.ZephirLabel label50;
        private WindowsControlLibrary.BaseControls.ZephirLabel label52;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbPersKontoArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnzeigePersKonto;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbPersKontoBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSachKontoArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnzeigeSachKonto;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSachKontoBezeichnung;
        private SitzungPicker ucSitzung2;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private System.Windows.Forms.ToolBarButton buValuta;
        private System.Windows.Forms.ToolBarButton buSitzungEnde;
        private System.Windows.Forms.ToolBarButton buAufteilen;
        private System.Windows.Forms.ToolBarButton buOhneOP;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBearbeiterOP;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.GroupBox gbEingabe;
        private System.Windows.Forms.Button buErweiternOP;
        private FiBuModul.BetragAnzeigePicker tbRestbetrag;
        private WindowsControlLibrary.BaseControls.ZephirLabel label30;
        private WindowsControlLibrary.BaseControls.ZephirLabel label38;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBeleg;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbZahlungsbetrag;
        private FiBuModul.KontoPicker ucPersKonto;
        private SachKontoPicker ucSachkonto;
        private WindowsControlLibrary.BaseControls.ZephirLabel label42;
        private WindowsControlLibrary.BaseControls.ZephirLabel label43;
        private WindowsControlLibrary.BaseControls.ZephirLabel label44;
        private System.Windows.Forms.GroupBox gbOPInfo;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeleg2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobBuText;
        private WindowsControlLibrary.BaseControls.ZephirLabel label41;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeleg1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label49;
        private OffenePostenSuchPanel opSuchPanel;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobZahlungsart;
        private System.Windows.Forms.ToolBarButton buSkonto;
        private System.Windows.Forms.Button buOPBuchen;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.BaseControls.ZephirLabel label34;
        private WindowsControlLibrary.BaseControls.ZephirLabel label36;
        private WindowsControlLibrary.BaseControls.ZephirLabel label37;
        private WindowsControlLibrary.BaseControls.ZephirLabel label40;
        private WindowsControlLibrary.BaseControls.ZephirLabel label45;
        private WindowsControlLibrary.BaseControls.ZephirLabel label46;
        private WindowsControlLibrary.BaseControls.ZephirLabel label53;
        private WindowsControlLibrary.BaseControls.ZephirLabel label54;
        private WindowsControlLibrary.BaseControls.ZephirLabel label55;
        private WindowsControlLibrary.BaseControls.ZephirLabel label57;
        private FiBuModul.BetragAnzeigePicker tbPVortragVorj;
        private FiBuModul.BetragAnzeigePicker tbPSaldoVorj;
        private FiBuModul.BetragAnzeigePicker tbPVortrag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPHaben;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPSoll;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPHabenVorj;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbPSollVorj;
        private FiBuModul.BetragAnzeigePicker tbSVortragVorj;
        private FiBuModul.BetragAnzeigePicker tbSSaldoVorj;
        private FiBuModul.BetragAnzeigePicker tbSSaldo;
        private FiBuModul.BetragAnzeigePicker tbSVortrag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSHaben;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSSoll;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSHabenVorj;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSSollVorj;
        private FiBuModul.BetragAnzeigePicker tbPSaldo;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        private WindowsControlLibrary.BaseControls.ZephirLabel label56;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dateFällig;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkonto;
        private WindowsControlLibrary.BaseControls.ZephirLabel label39;
        private System.Windows.Forms.TabPage tabStandard;
        private System.Windows.Forms.GroupBox gbSitzung1;
        private System.Windows.Forms.GroupBox gbKontoSoll;
        private System.Windows.Forms.GroupBox gbKontoHaben;
        private System.Windows.Forms.GroupBox gbBuchung;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBearbeiter;
        private WindowsControlLibrary.BaseControls.ZephirLabel label51;
        private SitzungPicker ucSitzung1;
        private FiBuModul.BetragAnzeigePicker tbSoVorjVortrag;
        private FiBuModul.BetragAnzeigePicker tbSoVorjSald;
        private FiBuModul.BetragAnzeigePicker tbSoAktJSaldo;
        private FiBuModul.BetragAnzeigePicker tbSoAktJVortrag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSoAktJHaben;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSoAktJSoll;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSoVorjHaben;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSoVorjSoll;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSoKontoArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnzeigeKontoSoll;
        private WindowsControlLibrary.BaseControls.ZephirLabel label32;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKontoSollBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label15;
        private WindowsControlLibrary.BaseControls.ZephirLabel label14;
        private WindowsControlLibrary.BaseControls.ZephirLabel label13;
        private WindowsControlLibrary.BaseControls.ZephirLabel label12;
        private WindowsControlLibrary.BaseControls.ZephirLabel label10;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private FiBuModul.BetragAnzeigePicker tbHaAktJSaldo;
        private FiBuModul.BetragAnzeigePicker tbHaAktJVortrag;
        private FiBuModul.BetragAnzeigePicker tbHaVorjSaldo;
        private FiBuModul.BetragAnzeigePicker tbHaVorjVortrag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbHaVorjHaben;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbHaVorjSoll;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbHaAktJHaben;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbHaAktJSoll;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnzeigeKontoHaben;
        private WindowsControlLibrary.BaseControls.ZephirLabel label33;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbKontoHabenBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label19;
        private WindowsControlLibrary.BaseControls.ZephirLabel label18;
        private WindowsControlLibrary.BaseControls.ZephirLabel label17;
        private WindowsControlLibrary.BaseControls.ZephirLabel label16;
        private WindowsControlLibrary.BaseControls.ZephirLabel label20;
        private WindowsControlLibrary.BaseControls.ZephirLabel label21;
        private WindowsControlLibrary.BaseControls.ZephirLabel label31;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbHaKontoArt;
        private FiBuModul.KontoPicker ucKontoHaben;
        private FiBuModul.KontoPicker ucKontoSoll;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker tbBelegdatum;
        private WindowsControlLibrary.BaseControls.ZephirLabel label35;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBetrag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuer;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobBuchText;
        private WindowsControlLibrary.BaseControls.ZephirLabel label29;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbPeriodischbuchen;
        private WindowsControlLibrary.BaseControls.ZephirLabel label28;
        private WindowsControlLibrary.BaseControls.ZephirLabel label27;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobDatevSchlüssel;
        private WindowsControlLibrary.BaseControls.ZephirLabel label26;
        private WindowsControlLibrary.BaseControls.ZephirLabel label25;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegNr2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegNr1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label24;
        private WindowsControlLibrary.BaseControls.ZephirLabel label23;
        private WindowsControlLibrary.BaseControls.ZephirLabel label22;
        private System.Windows.Forms.Button buStBuchen;
        private FiBuModul.SteuerschlüsselPicker ucStSchl1;
        private FiBuModul.SteuerschlüsselPicker ucStSchl2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirLabel label58;
        private BelegeModul.BelegPicker ucProforma;
        private System.Windows.Forms.GroupBox gbSitzung2;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Shorter constructor that chains to the full one with the search flag set to false.
        /// </summary>
        public BuchungFormular (Benutzerverwaltung.User user, Herkunft herkunft, Sitzung sitzung, ref Standardbuchung buchung)
            : this(user, herkunft, false, sitzung, ref buchung)
        {
        }

        /// <summary>
        /// Builds the form for the given user and origin and leaves it on the single remaining tab
        /// with a new booking started; if the bookkeeping parameters cannot be loaded, it shows the
        /// error and disables the New button.
        /// </summary>
        public BuchungFormular (Benutzerverwaltung.User user, Herkunft herkunft, bool suche, Sitzung sitzung, ref Standardbuchung buchung)
            : base(user, LizenzTyp.Bronze, "20")
        {
            // The user is stored before the designer setup and before the pickers below read it.
            this.user = user;
            InitializeComponent();

            // Registers the tab control and the search flag with the base form before any picker
            // or button is configured.
            InitZephirBaseClass(null, tcFormular, suche);
            // übergebenen Parameter merken
            herkunftBuchung = herkunft;
            // The caller's booking becomes the record returned by Datensatz.
            aktBuchung = buchung;

            // die Pickerobjekte vor weiteren Aktionen initialisieren
            ucProforma.User = user;
            // Every picker gets the user before SetKontoArt and the later loading steps run, since
            // those come after this block.
            ucKontoSoll.user = this.user;
            ucKontoHaben.user = this.user;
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
            // Both tax key pickers accept an empty selection, so a booking can be entered without
            // a tax key.
            ucStSchl1.NullZulässig = true;
            ucStSchl2.NullZulässig = true;
            // The general ledger picker on the OP tab offers only accounts with the money account
            // function.
            ucSachkonto.Funktion = KontoFunktion.Geldkonto;

            //Konten ihren Kontoarten entsprechend bereitstellen
            ucPersKonto.SetKontoArt();
            ucKontoSoll.SetKontoArt();
            ucKontoHaben.SetKontoArt();
            // The personal account picker on the OP tab is limited to personal accounts.
            ucPersKonto.NurPersonKonto = true;

            opSuchPanel.DataBase = user.Datenbankverbindung;
            // The toolbar must hold its buttons before the switch below removes the ones a given
            // origin does not use.
            LoadDefaultButtons();

            // Adds "Z" and "G" in this order, which fixes the index meaning used by the payment
            // type handler.
            cobZahlungsart.Items.AddRange(ZahlungGutschrift);
            // Both booking text combos are filled from the same Buchungstext table, ordered by
            // text.
            cobBuchText.SetContent("Buchungstext", dbConn, "Buchungstext", "textID", "aText", "order by aText");
            cobBuText.SetContent("Buchungstext", dbConn, "Buchungstext", "textID", "aText", "order by aText");
            // Text typed into these combos is taken without asking whether to add it to the list.
            cobBuchText.FragenObHinzufügen = false;
            cobBuText.FragenObHinzufügen = false;

            // The Datev tax key combo is filled from DatevSteuerschluessel and flagged with
            // SortInteger so its numbers sort as integers.
            cobDatevSchlüssel.SetContent("Nummer", dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", " order by nummer");
            cobDatevSchlüssel.SortInteger = true;
            
            // Die EventHandler funktionen zur Auswahländerung müsssen außerhalb statt innerhalb der Konstruktoren der einzelnen Picker zugewiesen werden.
            // Änderung der Auswahl bei den Konten
            this.ucKontoSoll.AuswahlGeändert += new System.EventHandler(this.KontoSollAusgewählt);
            this.ucKontoHaben.AuswahlGeändert += new System.EventHandler(this.KontoHabenAusgewählt);
            this.ucPersKonto.AuswahlGeändert += new System.EventHandler(this.PersKontoAusgewählt);
            this.ucSachkonto.AuswahlGeändert += new System.EventHandler(this.SachKontoAusgewählt);
            this.ucSitzung1.AuswahlGeändert += new System.EventHandler(this.SitzungAusgewählt1);
            this.ucSitzung2.AuswahlGeändert += new System.EventHandler(this.SitzungAusgewählt2);

            // Auswahländerung eines OP's
            this.opSuchPanel.OPListView.SelectedIndexChanged +=new EventHandler(OPListView_SelectedIndexChanged);
            this.opSuchPanel.OPListView.ItemActivate += new EventHandler(OPListView_ItemActivate);

            // Eventhandler gemeinsam genutzter Textboxen
            tbBetrag.Enter += new System.EventHandler(this.tbBetrag_Enter); //Betrag
            tbZahlungsbetrag.Validated += new EventHandler(tbZahlungsbetrag_Validated); //OPBuchen

            // Change tracking is installed on each tab first, and then the tab is made read-only;
            // the whole tab control is cleared afterwards.
            foreach (TabPage tpage in tcFormular.TabPages)
            {
                ChangedHandlerInstallieren(tpage);
                SetEditable(tpage, false);
            }
            // Eventhandler ChangeHandler Installieren, und alle TabPages von Editierbar = false
            LeereMaskeLaden(tcFormular);

            // Loading the bookkeeping parameters or starting a new booking can throw; the catch
            // below reports the message and disables the New button.
            try
            {
                fibuParameter = FiBuParameter.GetFibuParameter(user);
                // Wenn die Herkunft Standardbuchung ist, dann die Registerkarte OP entfernen
                switch (herkunft)
                {
                    // Cash book: the OP tab is removed and the standard tab shown; the button
                    // visibility handler is called directly with null arguments because it ignores
                    // both.
                    case Herkunft.Buchung:
                        tcFormular_SelectedIndexChanged(null, null);
                        tcFormular.TabPages.Remove(tabOP);
                        tcFormular.SelectedTab = tabStandard;
                        this.Text = Sprachtools.Translate("Kassenbuch");
                        // The valuta button is not offered for cash book bookings.
                        toolBar.Buttons.Remove(buValuta);
                        // The session is assigned after Neu, and the account pickers are locked
                        // only after that.
                        Neu();
                        ucSitzung1.Sitzung = sitzung;
                        // die vorher schon instanziierten Konten als gesperrt anzeigen
                        ucKontoSoll.Protected = true;
                        ucKontoHaben.Protected = true;
                        break;

                    // OP booking: the standard tab is removed, and the session and locked pickers
                    // belong to the OP tab.
                    case Herkunft.OPBuchung:
                        tcFormular_SelectedIndexChanged(null, null);
                        tcFormular.TabPages.Remove(tabStandard);
                        tcFormular.SelectedTab = tabOP;
                        this.Text = Sprachtools.Translate("OP - Buchung");
                        Neu();
                        ucSitzung2.Sitzung = sitzung;
                        // die vorher schon instanziierten Konten als gesperrt anzeigen
                        ucPersKonto.Protected = true;
                        ucSachkonto.Protected = true;
                        break;

                    // Carry-forward booking: it uses the standard tab under its own title and
                    // removes the split, without-OP, discount and valuta buttons.
                    case Herkunft.Vortragsbuchung:
                        tcFormular_SelectedIndexChanged(null, null);
                        tcFormular.TabPages.Remove(tabOP);
                        tcFormular.SelectedTab = tabStandard;
                        tabStandard.Text = Sprachtools.Translate("Vortragsbuchung");
                        this.Text = Sprachtools.Translate("Vortragsbuchung");
                        toolBar.Buttons.Remove(buAufteilen);
                        toolBar.Buttons.Remove(buOhneOP);
                        toolBar.Buttons.Remove(buSkonto);
                        toolBar.Buttons.Remove(buValuta);
                        // The blue tab title sets this case apart from a cash book booking on the
                        // same tab.
                        tabStandard.ForeColor = Color.Blue;
                        Neu();
                        ucSitzung1.Sitzung = sitzung;
                        // die vorher schon instanziierten Konten als gesperrt anzeigen
                        ucKontoSoll.Protected = true;
                        ucKontoHaben.Protected = true;
                        break;
                }
                // Focus is set only after the tab for the current origin has been chosen.
                FocusSetzen();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                buNeu.Enabled = false;
            }
        }

        #endregion
		
        #region Properties

        /// <summary>
        /// The base form reads the current record through this property; Speicherabfrage uses it to
        /// check for unsaved changes.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz
        {
            get
            {
                return aktBuchung;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Reloads the open item when the list selection changes; the OPs already attached to the
        /// booking are cleared first.
        /// </summary>
        private void OPListView_SelectedIndexChanged (object sender, EventArgs e)
        {
            try
            {
                // die bereits evtl. ausgewählten OPs löschen und den aktOP neu laden
                if (aktBuchung != null)
                    aktBuchung.OPs.Clear();
                // Only a booking that is still new gets an open item loaded, so a saved booking
                // just loses its attached OPs here.
                if (aktBuchung != null && aktBuchung.IsNew)
                {
                    // den aktuellen OP laden
                    if (opSuchPanel.OPListView.SelectedItems.Count != 0)
                    {
                        // The list item's Tag holds the open item's ID; only the first selected
                        // index is loaded, even when several entries are selected.
                        int opID = (int)opSuchPanel.OPListView.Items[opSuchPanel.OPListView.SelectedIndices[0]].Tag;
                        aktOP = new OffenePosten(user, opID);
                        MaskenLaden(aktOP);
                        // Once an open item fills the mask, the proforma document picker is
                        // locked.
                        ucProforma.Protected = true;

                        // den im ListView angezeigten OP in den sichtbaren Bereich scrollen
                        opSuchPanel.OPListView.EnsureVisible(opSuchPanel.OPListView.Items[opSuchPanel.OPListView.SelectedIndices[0]].Index);

                        // wenn nur einer gewählt ist, dann soll Buchen möglich sein
                        if (opSuchPanel.OPListView.SelectedItems.Count == 1)
                        {
                            buBearbeiten.Enabled = true;
                            buSkonto.Enabled = true;
                            tbSkonto.Protected = false;
                        }
                        else
                        {
                            buBearbeiten.Enabled = false;
                            buSkonto.Enabled = false;
                            tbSkonto.Protected = true;
                        }
                    }
                    else
                    {
                        // alle OPs anzeigen
                        KeinOPAusgewählt();
                    }
                }
            }
            catch (ApplicationException ap)
            {
                // Only ApplicationException is caught and shown as a notification here.
                ZephirEvents.Notification(ap);
            }
        }

        /// <summary>
        /// Books the activated open item. This needs a new booking and a payment amount that passes
        /// validation, and open items flagged ZVSammel are refused with a notice.
        /// </summary>
        private void OPListView_ItemActivate (object sender, EventArgs e)
        {
            if (aktBuchung != null && aktBuchung.IsNew && tbZahlungsbetrag.ValidateAndAcceptChanges())
            {
                if (aktOP != null && aktOP.ZVSammel)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
                    return;
                }
                // Buchung ausführen
                if (tbRestbetrag.Betrag == 0m)
                {
                    // A discount result chosen earlier stays in place; otherwise the result
                    // becomes plain OK before the check.
                    if (opBuchungDialogResult != RestbetragDialogResult.OK_Skonto_OK)
                    {
                        opBuchungDialogResult = RestbetragDialogResult.OK;
                    }
                    // The dialog is closed with OK only if BuchenPrüfen accepts the booking; if it
                    // fails, the form stays open.
                    if (BuchenPrüfen())
                    {
                        // weil hier ein DialogResult gesetzt ist, wird BuchenAll gar nicht mehr ausgeführt, da es vorher bereits verschwindet.
                        // allerdings ist das gut so, da zwei Buchungen entstehen würden, da jetzt auch, BuchenAll und Buchen_Click aufgerufen wird
                        // man kommt also nie mehr in BuchenAll herein. Wenn DialogResult gesetzt ist verschwinden sämtliche Objekte zuerst.
                        this.DialogResult = DialogResult.OK;
                    }
                    // dann ist die Restzahlung komplett bezahlt
                }
                else
                {
                    // wenn mehr als ein ListViewItem darin ist, dann brauchen wir die Teilzahlung gar nicht
                    if (opSuchPanel.OPListView.SelectedItems.Count == 1)
                    {
                        TeilZahlung();
                    }
                    else
                    {
                        // der RestBetrag ist weiterhin als OP bestehend
                        MessageBox.Show(Sprachtools.Translate("Der Restbetrag darf nicht weiterhin als OP bestehen bleiben\nda die Herkunft dieses neuen Offenen Postens später sehr schwer nachvollziehbar ist"), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        /// <summary>
        /// Adjusts the toolbar to the visible tab. In edit mode with a new booking, it resets the
        /// target tab and carries the document date over from the other tab.
        /// </summary>
        private void tcFormular_SelectedIndexChanged (object sender, System.EventArgs e)
        {
            // in den anderen Maskenteilen auftretende Fehlermeldungen auf dem Formular müssen zurückgenommen werden
            // da sonst die ComboBox ein Ausrufezeichen an ihrer Zeichnungsfläche anzeigt, wenn doppelzahlung auf OP steht
            errorProvider1.SetError(tcFormular, "");
            // The standard tab shows split and valuta, and the OP tab shows without-OP and
            // discount.
            if (tcFormular.SelectedTab == tabStandard)
            {
                buAufteilen.Visible = true;
                buValuta.Visible = true;
                buOhneOP.Visible = false;
                buSkonto.Visible = false;
            }
            else
            {
                buAufteilen.Visible = false;
                buValuta.Visible = false;
                buOhneOP.Visible = true;
                buSkonto.Visible = true;
            }
            if (editiermodus)
            {
                // wenn die aktuelle Buchung noch neu ist, darf die Maske geleert werden
                // damit diese einfach aktualisiert werden kann
                if (aktBuchung != null && aktBuchung.IsNew)
                {
                    try
                    {
                        // Switching to the standard tab copies the OP tab's document date into
                        // tbBelegdatum, and switching to the OP tab copies it back, so the date
                        // survives the switch.
                        if (tcFormular.SelectedTab == tabStandard)
                        {
                            ucSitzung1.Sitzung = aktSitzung;
                            // The editor field is filled with the user's first and last name.
                            tbBearbeiter.Text = Sprachtools.Translate("{0} {1}",user.Vorname.ToString(),user.Nachname.ToString());
                            LeereMaskeLaden(gbBuchung);
                            tbBelegdatum.Value = dateBeleg.Value;
                            LeereMaskeLaden(gbKontoHaben);
                            LeereMaskeLaden(gbKontoSoll);
                            tbBelegdatum.Focus();
                        }
                        else if (tcFormular.SelectedTab == tabOP)
                        {
                            ucSitzung2.Sitzung = aktSitzung;
                            tbBearbeiterOP.Text = Sprachtools.Translate("{0} {1}",user.Vorname.ToString(),user.Nachname.ToString());
                            LeereMaskeLaden(gbEingabe);
                            dateBeleg.Value = tbBelegdatum.Value;
                            LeereMaskeLaden(gbOPInfo);
                            LeereMaskeLaden(gbPersKonto);
                            LeereMaskeLaden(gbSachkonto);
                            // The payment type is reset to index 0, the payment entry.
                            cobZahlungsart.SelectedIndex = 0;
                            ucPersKonto.Focus();
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // In edit mode on a booking that is not new, all four tab-specific buttons are
                    // hidden on either tab.
                    buAufteilen.Visible = false;
                    buValuta.Visible = false;
                    buOhneOP.Visible = false;
                    buSkonto.Visible = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the booking text and the payment type when the payment type changes, but only
        /// in edit mode.
        /// </summary>
        private void cobZahlungsart_SelectedIndexChanged (object sender, System.EventArgs e)
        {
            // wird die Zahlungsart gewechselt, dann auch den Text des Buchungstext anpassen
            // aber nur, wenn editiermodus, denn sonst wird sogleich beim Laden der Buchung der Text geändert
            if (editiermodus)
            {
                // Index 0 ("Z") gives payment text and Lastschrift; index 1 ("G") gives credit
                // note text and Überweisung.
                if (cobZahlungsart.SelectedIndex == 0)
                {
                    cobBuText.Text = Sprachtools.Translate("Zahlung ");
                    zahlungsart = ZahlungsArt.Lastschrift;
                }
                else
                {
                    cobBuText.Text = Sprachtools.Translate("Gutschrift ");
                    zahlungsart = ZahlungsArt.Überweisung;
                }
                // je nachdem, ob ein OP ausgewählt ist oder nicht, wird der buchungstext unterschiedlich angepaßt
                if (aktOP != null)
                {
                    cobBuText.Text = Sprachtools.Translate("{0}{1}/RNr.{2}",cobBuText.Text,aktOP.KontoNr,aktOP.BelegnummerFürVerwendungszweck);
                }
                else if (ucPersKonto.Konto != null)
                {
                    cobBuText.Text = cobBuText.Text + ucPersKonto.Konto.KontoArt + ucPersKonto.Konto.KontoNr;
                }

                // Zahlungsbetrag anhängen
                cobBuText.Text = Sprachtools.Translate("{0}/ZB {1}",cobBuText.Text,Math.Abs(tbZahlungsbetrag.Value));

                //wenn bereits Konten gewählt wurden, wird der Restbetrag ausgerechnet, dies würde vorher nicht durchgeführt, da noch keine Zahlungsart gewählt wurde!
                if (aktBuchung.KontoHaben != null && aktBuchung.KontoSoll != null)
                {
                    RestbetragAusrechnen();
                }
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Leaves edit mode and forgets the current booking and session, so UpdateButtons falls
        /// back to its no-booking branch.
        /// </summary>
        private void KeineBuchungAusgewählt ()
        {
            BearbeitenVerlassen(true);
            // The mask is cleared only when pageflag is false.
            if (!pageflag)
            {
                LeereMaskeLaden(tcFormular);
            }
            aktBuchung = null;
            aktSitzung = null;
        }

        /// <summary>
        /// Resets everything tied to a selected open item; the remaining amount becomes the full
        /// payment amount, so a payment of 80 leaves a remainder of 80.
        /// </summary>
        private void KeinOPAusgewählt ()
        {
            skonto = 0m;
            opBetrag = 0m;
            tbRestbetrag.Betrag = tbZahlungsbetrag.Value;
            aktOP = null;
            LeereMaskeLaden(gbOPInfo);
            gbOPInfo.Text = "";
            gbOPInfo.ForeColor = Color.Black;
            // OPs already attached to the booking are removed so none stays assigned.
            if (aktBuchung != null)
            {
                aktBuchung.OPs.Clear();
            }
            // Without a selected item there is nothing to discount or edit.
            buSkonto.Enabled = false;
            buBearbeiten.Enabled = false;
        }

        /// <summary>
        /// Loads the booking with the given ID and shows it; if loading throws, the error is
        /// notified and aktBuchung keeps its previous value.
        /// </summary>
        private void BuchungAusgewählt (int buchungID)
        {
            try
            {
                aktBuchung = new Standardbuchung(user,buchungID);
                MaskenLaden();
            }
            catch (System.Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }
        #endregion
		
        #region überschriebene Methoden

        /// <summary>
        /// Switches the form between editing and read-only. Every tab follows the flag first, and
        /// then the account detail groups and the display-only fields are locked again in both
        /// modes.
        /// </summary>
        protected override void Editiermodus (bool editable)
        {
            editiermodus = editable;
            foreach (TabPage tpage in tcFormular.TabPages)
            {
                SetEditable(tpage, editable);
            }
            // The account groups only display balances and details, so they stay read-only even
            // while editing.
            SetEditable(gbSachkonto, false);
            SetEditable(gbPersKonto, false);
            SetEditable(gbKontoHaben, false);
            SetEditable(gbKontoSoll, false);
            tbBearbeiter.Protected = true;
            tbBearbeiterOP.Protected = true;
            tbSteuer.Protected = true;
            tbSkonto.Protected = true;
            ucProforma.Protected = true;
            if (editable)
            {
                // While editing, the first tax key picker is unlocked only for bookings that are
                // not carry-forward bookings.
                ucStSchl1.Protected = herkunftBuchung == Herkunft.Vortragsbuchung; // bei einer Vortragsbuchung kann kein StSchlüssel gewählt werden
            }
            errorProvider1.Dispose();
            errorProvider1.SetError(tcFormular, "");
        }

        /// <summary>
        /// Rebuilds the toolbar with its nine default buttons and sets the starting enabled states,
        /// including those of buttons that are not in the toolbar list.
        /// </summary>
        private void LoadDefaultButtons ()
        {
            // Clearing first stops a button from being added twice when the toolbar is rebuilt.
            toolBar.Buttons.Clear();
            toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                buSpeichern,
                buVerwerfen,
                buLöschen,
                buOhneOP,
                buSkonto,
                buAufteilen,
                buValuta,
                buHilfe,
                buBeenden});
            // Only New and Exit start enabled; every action on a booking waits for UpdateButtons.
            buNeu.Enabled = true;
            buBearbeiten.Enabled = false;
            buBeenden.Enabled = true;
            buOhneOP.Enabled = false;
            buSkonto.Enabled = false;
            buVerwerfen.Enabled = false;
            buStBuchen.Enabled = false;
            buOPBuchen.Enabled = false;

            buSitzungEnde.Enabled = false;
            buSpeichern.Enabled = false;
            buAufteilen.Enabled = false;
            buValuta.Enabled = false;
            buLöschen.Enabled = false;
        }

        /// <summary>
        /// Derives the button states from aktBuchung, the edit mode and the active tab. For
        /// example, a new, unchanged booking enables Discard, disables Save and Delete, and labels
        /// the save button "Buchen-F2".
        /// </summary>
        protected override void UpdateButtons ()
        {
            // falls eine Buchung ausgewählt ist, können folgende Maßnahmen ausgeführt werden

            if (aktBuchung != null)
            {
                buNeu.Enabled = true;
                // Editing and deleting are allowed only for bookings whose batch flag is Normal.
                buBearbeiten.Enabled = !editiermodus && aktBuchung.StapelKennzeichen == StapelKennzeichenTyp.Normal;
                buVerwerfen.Enabled = aktBuchung.Modified || aktBuchung.IsNew;
                buSpeichern.Enabled = !aktBuchung.IsNew && aktBuchung.Modified;
                buLöschen.Enabled = !aktBuchung.IsNew && aktBuchung.StapelKennzeichen == StapelKennzeichenTyp.Normal;
                buSitzungEnde.Enabled = aktSitzung != null && aktSitzung.Aktiv && !editiermodus;
                buSpeichern.Text = aktBuchung.IsNew ? "Buchen-F2" : "Speichern-F2"; //buchen
                // falls eine Buchung aus der Liste ausgewählt wurde, so ist sie Buchbar
                // buchen kann auch dann gesetzt werden, wenn ein Buchungstext bereits vorgeschlagen wurde.
                if (this.opSuchPanel.OPListView.SelectedItems.Count == 1)
                {
                    this.buBearbeiten.Enabled = true;
                }

                // On the standard tab, a new booking with a nonzero amount runs the amount
                // validation handler directly to update the related state.
                if (aktBuchung.IsNew && tcFormular.SelectedTab == tabStandard && tbBetrag.Value != 0)
                {
                    tbBetrag_Validated(null, null);
                }
                else if (aktBuchung.IsNew && tcFormular.SelectedTab == tabOP && tbZahlungsbetrag.Value != 0)
                {
                    buOPBuchen.Enabled = true;
                    buSpeichern.Enabled = true;
                    buOhneOP.Enabled = true;
                    buSkonto.Enabled = this.opSuchPanel.OPListView.SelectedItems.Count == 1;
                }
            }
            else
            {
                buNeu.Enabled = true;
                buBearbeiten.Enabled = false;
                buVerwerfen.Enabled = false;
                buSpeichern.Enabled = false;
                buLöschen.Enabled = false;
                buSitzungEnde.Enabled = false;
            }
        }

        /// <summary>
        /// Discards the changes of a modified record instead of asking, and returns true in both
        /// branches, so callers can always go on.
        /// </summary>
        protected override bool Speicherabfrage ()
        {
            if (Datensatz != null && Datensatz.Modified)
            {
                Verwerfen();
                return true;
            }
            else
            {
                return true;
            }
        }
        #endregion
    }
}
