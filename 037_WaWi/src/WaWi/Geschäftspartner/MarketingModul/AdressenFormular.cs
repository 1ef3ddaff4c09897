/*
 * Customer address form built on GeschäftspartnerFormular, with an added Marketing tab for
 * contacts, appointments, categories, representatives, sales territory and an ABC rating. The
 * working constructor passes the base form the Kunde partner type and a role, then sets up the
 * toolbar, the document position list and the contact person list, and applies the search
 * preselection. The base form calls the overrides to create, load, show and save a partner:
 * OnMaskenLaden binds the marketing controls to the loaded partner, and OnSave copies three values
 * back. The Activated flags on the group boxes hold the shared state. The focus handlers set and
 * clear them, and Neu, Bearbeiten and Löschen read fgbKontakte.Activated to decide whether to act
 * on a contact or on the partner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;

using FiBuModul.Base;

using WaWi.Geschäftspartner.TermineControl;

namespace WaWi.Geschäftspartner.MarketingModul
{
    /// <summary>
    /// Maske Adressen
    /// </summary>
	public class AdressenFormular : GeschäftspartnerFormular
	{
		private System.ComponentModel.IContainer components;

    /// <summary>
    /// The Marketing tab. Only while this tab is selected can New, Edit and Delete go to the
    /// contact control.
    /// </summary>
    protected System.Windows.Forms.TabPage tabPageKontakte;
    private System.Windows.Forms.Panel panel1;
    /// <summary>
    /// Its Activated flag is the switch read by Neu, Bearbeiten and Löschen.
    /// KontaktControlListView_GotFocus sets it, and the lost-focus handler, the customer list, tab
    /// changes and the other section handlers clear it.
    /// </summary>
    private WindowsControlLibrary.FocusableGroupBox fgbKontakte;
    /// <summary>
    /// OnMaskenLaden binds it to the loaded partner through TeilnehmerID and TeilnehmerTyp.
    /// </summary>
    private KontaktControl ucKontaktControl1;
    private System.Windows.Forms.Panel paTerminKontakt;
    private WindowsControlLibrary.FocusableGroupBox fgbTermine;
    /// <summary>
    /// Bound to the partner the same way as the contact control, by ID and participant type.
    /// </summary>
    private WaWi.Geschäftspartner.TermineControl.TermineControl ucTermine;
    private System.Windows.Forms.Panel paVertreterKategorien;
    private System.Windows.Forms.Panel paKategorien;
    private WindowsControlLibrary.FocusableGroupBox fgbVerkaufsgebiete;
    private WaWi.Geschäftspartner.VerkaufsgebieteModul.VerkaufsgebietPicker ucVerkaufsgebiet;
    private WindowsControlLibrary.FocusableGroupBox fgbKategorien;
    private WindowsControlLibrary.KategorienControls.KategorienListenAnzeige ucKategorienListenAnzeige;
    /// <summary>
    /// The designer starts this group with Activated set to true, unlike the other marketing
    /// groups.
    /// </summary>
    private WindowsControlLibrary.FocusableGroupBox fgbVertreter;
    private WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls.VertreterListenAnzeige ucVertreter;
    private WindowsControlLibrary.BaseControls.ZephirSplitter spliTermineUndKontakte;
    private WindowsControlLibrary.BaseControls.ZephirSplitter splMarketingUndTermine;
    private System.Windows.Forms.GroupBox groupBox6;
    /// <summary>
    /// DropDownList holding the ABC rating. OnMaskenLaden fills its Text from the partner and
    /// OnSave writes its Text back.
    /// </summary>
    protected WindowsControlLibrary.BaseControls.ZephirComboBox cobABC;
    private ToolStripSplitButton tsFunktionen;
    /// <summary>
    /// Its Click logic lives in miZahlungbedinung_Click, which allows only the user "admin".
    /// </summary>
    private ToolStripMenuItem miZahlungbedinung;

        /// <summary>
        /// Only builds the designer controls. None of the user-dependent setup of the other
        /// constructor runs here.
        /// </summary>
        public AdressenFormular()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The User argument is not used; the form opens with no search and an empty number.
        /// </summary>
        public AdressenFormular(User User)
            : this(false, "")
        { }
        /// <summary>
        /// The partner type is always Kunde, and the role is taken from the three purchasing and
        /// sales roles listed.
        /// </summary>
        public AdressenFormular(bool Suche, string Nummer)
            : base(GeschäftspartnerTyp.Kunde, Suche, Nummer, CallaTia.LizenzTyp.WaWi, Rolle.GetValidRole(new Rolle[] { Rolle.WaWi_Einkauf_Lieferanten, Rolle.WaWi_Einkauf_Hersteller, Rolle.WaWi_Verkauf_Kunden }))
        {
            // This must run first, because every line below uses controls that it creates.
            InitializeComponent();
            // Without a current user, the form keeps its designer state and skips the toolbar
            // setup and the preselection below.
            if (User.Current == null) return;

            // Replaces the designer caption "?" with the text translated in the Kunden domain.
            this.fgbKontakte.Text = WindowsControlLibrary.Globalization.Sprachtools.TranslateDom(WindowsControlLibrary.Globalization.Domain.Kunden, "Kontakte");
            // These toolbar actions start out disabled.
            tsBearbeiten.Enabled = false;
            tsKopieren.Enabled = false;
            tsLöschen.Enabled = false;
            tsSpeichern.Enabled = false;
            tsVerwerfen.Enabled = false;

            this.ucVertreter.AnzeigeTyp = WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls.AnzeigeTyp.Kunde;
            // The representatives list gets the form's user field, not User.Current.
            this.ucVertreter.User = user;
            
            // Purchase-side behaviour for the document positions, with the customer article number
            // column hidden.
            ucBelege.lvPositionen.IsVerkaufsbelegelistview = false;
            ucBelege.lvPositionen.HideColumn(ucBelege.lvPositionen.chKundenartikelnummer);

            // The list view name must be set before ResetUserSettingsLoaded and
            // SetListViewColumns, because the columns are loaded for the name set here.
            OnInit();
            ucSuchPanel.lvAnsp.Name = "Adressen.AnprechpartnerListView";
            ucSuchPanel.lvAnsp.ResetUserSettingsLoaded();
            ucSuchPanel.lvAnsp.SetListViewColumns();

            // The preselection shows interested parties and customers but not suppliers.
            VorauswahlSetzen(Nummer, true, true, false);
        }

        /// <summary>
        /// Attaches the document control to the loaded partner by its ID and its number as a
        /// string.
        /// </summary>
        protected override void ActivateDocControl()
        {
            // DocPfad is built from the form's user and supplies both the customer and the
            // supplier folders. Only one of them is used.
            WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad pfad = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(user);

            // Customers store documents under the customer path with kind 1. Every other partner
            // type goes under the supplier path with kind 2.
            if (kunde.Typ.ToString() == GeschäftspartnerTyp.Kunde.ToString())
            {
                docControl.Activate(kunde.ID, kunde.Nummer.ToString(), pfad.Kunde, 1);
            }
            else
            {
                docControl.Activate(kunde.ID, kunde.Nummer.ToString(), pfad.Lieferanten, 2);
            }
        }

        protected override void Bearbeiten()
        {
            // Contact editing is routed to the contact control only when three conditions hold:
            // the contacts group is active, the form is in edit mode, and the Marketing tab is
            // selected. Without edit permission nothing happens, and the call does not fall
            // through to the partner edit.
            if (this.fgbKontakte.Activated && this.editiermodus && (this.tcFormular.SelectedTab == tabPageKontakte))
            { if (PermSet.Edit) this.ucKontaktControl1.EditKontakt(true); }
            else
                base.Bearbeiten();
        }

        /// <summary>
        /// The base form uses this factory for a new partner, so new records here are always Kunden
        /// objects.
        /// </summary>
        protected override Geschäftspartner GeschäftspartnerErzeugen()
        {
            return new Kunden();
        }
        /// <summary>
        /// Loads through the static Kunden loader whatever the current partner type. Precondition:
        /// ID identifies an existing partner.
        /// </summary>
        protected override Geschäftspartner GeschäftspartnerLaden(int ID)
        {
            return Kunden.GeschäftspartnerLaden(ID);
        }
        protected override void Löschen()
        {
            // Same three-condition routing as Bearbeiten. Without Delete permission nothing is
            // deleted, and the call does not fall through to deleting the partner.
            if (this.fgbKontakte.Activated && this.editiermodus && (this.tcFormular.SelectedTab == tabPageKontakte))
            { if (PermSet.Delete) this.ucKontaktControl1.DeleteKontakt(); }
            else
                base.Löschen();
        }
        /// <summary>
        /// As with editing and deleting, a new contact is created only in the active Marketing
        /// contacts section. Otherwise a new partner is created through the base form.
        /// </summary>
        protected override void Neu()
        {
            if (this.fgbKontakte.Activated && this.editiermodus && (this.tcFormular.SelectedTab == tabPageKontakte))
            {
                // The call never falls through to a new partner here, even without New permission.
                if (PermSet.New)
                {
                    // The currently selected contact person is carried into the new contact as its
                    // preset.
                    if (this.AusgewählterAnsprechpartner != null) { this.ucKontaktControl1.VoreingestellterAnsp = this.AusgewählterAnsprechpartner; }
                    // The preset must be assigned before NeuerKontakt so the new contact picks it
                    // up.
                    this.ucKontaktControl1.NeuerKontakt();
                }
            }
            else
                base.Neu();
        }

        #region Methods

        /// <summary>
        /// Dereferences kunde throughout, so it needs a loaded partner. Every TeilnehmerTyp is
        /// chosen the same way: Kunde gives KundeInteressent, and any other partner type gives
        /// LieferantHersteller.
        /// </summary>
        protected override void OnMaskenLaden()
        {
            // Kontaktcontrol
            this.LinkAnspEmail.TeilnehmerTyp = (kunde.Typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde) ? WindowsControlLibrary.TeilnehmerTyp.KundeInteressent : WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller;
            this.LinkEmail.TeilnehmerTyp = (kunde.Typ == GeschäftspartnerTyp.Kunde) ? WindowsControlLibrary.TeilnehmerTyp.KundeInteressent : WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller;

            // Read from the partner's Bonitaet object. OnSave writes the combo text back to the
            // same field.
            this.CobZahlungserfahrung.Text = kunde.Bonitaet.Zahlungserf;

            // An empty rating matches the "" entry of the list.
            this.cobABC.Text = kunde.ABC;

            // The marketing controls are bound to the partner at every load, whichever tab is
            // selected.
            {
                this.ucKontaktControl1.TeilnehmerTyp = (kunde.Typ == GeschäftspartnerTyp.Kunde) ? WindowsControlLibrary.TeilnehmerTyp.KundeInteressent : WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller;
                this.ucTermine.TeilnehmerTyp = (kunde.Typ == GeschäftspartnerTyp.Kunde) ? WindowsControlLibrary.TeilnehmerTyp.KundeInteressent : WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller;
                // The control gets the partner's own category list, not a separate one.
                this.ucKategorienListenAnzeige.KategorienListe = kunde.KategorienListe;
                // Representatives, contacts and appointments are all keyed by the partner ID. A
                // new, unsaved partner passes whatever ID it has at that point.
                this.ucVertreter.FremdID = kunde.ID;
                this.ucKontaktControl1.TeilnehmerID = kunde.ID;
                this.ucTermine.TeilnehmerID = kunde.ID;

                // Shown here and read back from the picker in OnSave. The picker starts with ID 0
                // in the designer.
                this.ucVerkaufsgebiet.VerkaufsgebietID = this.kunde.VerkaufsGebietID;  
            }
        }
                
        /// <summary>
        /// This writes back only the sales territory, the payment experience and the ABC rating.
        /// Categories, representatives and contacts are not copied here.
        /// </summary>
        protected override void OnSave()
        {
            // Kundeneigenschaften 
            this.kunde.VerkaufsGebietID = this.ucVerkaufsgebiet.VerkaufsgebietID;

            // Assumes kunde.Bonitaet is not null, as OnMaskenLaden does.
            kunde.Bonitaet.Zahlungserf = this.CobZahlungserfahrung.Text;

            // cobABC is a DropDownList holding "", "A", "B" and "C", so the rating saved here is
            // one of those four strings.
            this.kunde.ABC = cobABC.Text;
        }

        /// <summary>
        /// Public, so callers can change the preselection later. The constructor calls it with
        /// interested parties and customers on and suppliers off.
        /// </summary>
        public void VorauswahlSetzen(string Nummer, bool Interessenten, bool Kunden, bool Lieferanten)
        {
            // The search flags are set while Loading is true, and the preselection runs only after
            // Loading is cleared again, so it sees all three flags at once.
            this.ucSuchPanel.Loading = true;
            // The search panel type is always Kunde, whichever of the three flags are set.
            this.ucSuchPanel.Typ = GeschäftspartnerTyp.Kunde;
            this.ucSuchPanel.CBInteressenten = Interessenten;
            this.ucSuchPanel.CBKunden = Kunden;
            this.ucSuchPanel.CBLieferanten = Lieferanten;

            this.ucSuchPanel.Loading = false;
            // The number is passed through unchanged. The User constructor passes "", so that form
            // opens without a number preselected.
            this.ucSuchPanel.VorauswahlSetzen(Nummer);
        }

        /// <summary>
        /// When the contacts group loses focus, selection returns to the customer search group.
        /// </summary>
        private void fgbKontakte_LostFocus(object sender, System.EventArgs e)
        {
            // With no partner loaded, focus loss changes no flags.
            if (this.kunde != null)
            {
                // Kundensuchauswahl wieder aktiv, Ansprechpartnersuchauswahl nicht mehr aktiv!!!
                this.ucSuchPanel.KundenGroupBox.Activated = true;
                // Leaves the customer group as the only active search group.
                this.ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                this.fgbKontakte.Activated = false;
            }
        }

        /// <summary>
        /// Focus on categories activates that section only in edit mode. It disables the other
        /// groups and most toolbar actions, so editing stays within this section.
        /// </summary>
        private void Kategorien_GotFocus(object sender, System.EventArgs e)
        {
            // With no partner or outside edit mode, focus changes nothing.
            if (this.kunde != null)
            {
                if (this.editiermodus)
                {
                    // Deactivates the search groups and contacts, so New, Edit and Delete no
                    // longer go to contacts.
                    this.ucSuchPanel.KundenGroupBox.Activated = false;
                    this.ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                    this.fgbKontakte.Activated = false;
                    this.fgbKategorien.Activated = true;
                    if (editiermodus)
                    {
                        // These three are switched off only if they are on. The next three are
                        // switched off unconditionally, including tsBeenden.
                        if (tsKopieren.Enabled) tsKopieren.Enabled = false;
                        if (tsSpeichern.Enabled) tsSpeichern.Enabled = false;
                        if (tsVerwerfen.Enabled) tsVerwerfen.Enabled = false;
                        tsBeenden.Enabled = false;
                        tsNeu.Enabled = false;
                        tsLöschen.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only tsNeu is re-enabled here. The other toolbar actions disabled on focus stay
        /// disabled.
        /// </summary>
        private void Kategorien_LostFocus(object sender, System.EventArgs e)
        {
            if (this.kunde != null)
            {
                // Re-enabled even when it was off before focus came in.
                tsNeu.Enabled = true;
                fgbKategorien.Activated = false;
            }
        }

        /// <summary>
        /// Entering the contact list in edit mode makes the contacts group the target of New, Edit
        /// and Delete.
        /// </summary>
        private void KontaktControlListView_GotFocus(object sender, System.EventArgs e)
        {
            // Unlike the category handlers, this one leaves tsBeenden, tsNeu and tsLöschen
            // enabled, so New and Delete stay available and go to the contact control.
            if (this.kunde != null)
            {
                if (this.editiermodus)
                {
                    this.ucSuchPanel.KundenGroupBox.Activated = false;
                    this.ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                    // From now on Neu, Bearbeiten and Löschen act on contacts as long as the
                    // Marketing tab stays selected.
                    this.fgbKontakte.Activated = true;
                    this.ucKontaktControl1.KontaktControlListView.Focus();
                    if (editiermodus)
                    {
                        if (tsKopieren.Enabled) tsKopieren.Enabled = false;
                        if (tsSpeichern.Enabled) tsSpeichern.Enabled = false;
                        if (tsVerwerfen.Enabled) tsVerwerfen.Enabled = false;
                    }
                }
            }
            // This preset is assigned even when no partner is loaded.
            this.ucKontaktControl1.VoreingestellterAnsp = AusgewählterAnsprechpartner;
        }

        /// <summary>
        /// Keeps the kontakt field in step with the list selection. Only the first selected item
        /// counts.
        /// </summary>
        private void KontaktControlListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The selected item's Tag must hold the contact ID as an int, or the cast throws. With
            // no selection or a null Tag, the current contact is cleared.
            if (this.ucKontaktControl1.KontaktControlListView.SelectedItems.Count != 0 && this.ucKontaktControl1.KontaktControlListView.SelectedItems[0].Tag != null)
                kontakt = new Kontakt(User.Current, (int)this.ucKontaktControl1.KontaktControlListView.SelectedItems[0].Tag);
            else
                kontakt = null;
        }

        /// <summary>
        /// Focus on the customer list activates the customer search group when it is not active.
        /// </summary>
        private void lvKunden_GotFocus(object sender, System.EventArgs e)
        {
            // Kundensuchauswahl aktiv, Ansprechpartnersuchauswahl nicht aktiv auch wenn Maske noch nicht läuft!!!
            if (!this.ucSuchPanel.KundenGroupBox.Activated)
            {
                // Runs only when the group is not yet active, so repeated focus does not reset the
                // flags each time.
                this.ucSuchPanel.KundenGroupBox.Activated = true;
                this.ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                // Clearing the contacts group here sends New, Edit and Delete back to the partner.
                this.fgbKontakte.Activated = false;
            }
        }

        /// <summary>
        /// Opens the payment terms update dialog for the user "admin" only.
        /// </summary>
        private void miZahlungbedinung_Click(object sender, EventArgs e)
        {
            // Only the user name "admin" is accepted, and the comparison is ordinal and
            // case-sensitive.
            if (user.Username != "admin")
            {
                // Other users get a translated notice and the dialog is not opened.
                MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Nur Benutzer 'Admin' darf diese Funktion durchführen."), WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                // The using block disposes the dialog once ShowDialog returns.
                using (ZahlungsbedinungUpdateDialog dialog = new ZahlungsbedinungUpdateDialog(user))
                    dialog.ShowDialog(this);
            }
            catch (Exception ex)
            {
                // Any exception from creating or showing the dialog is shown with its message and
                // not rethrown.
                MessageBox.Show(this, ex.Message, WindowsControlLibrary.Globalization.Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
                
        }

        /// <summary>
        /// Leaving the Marketing tab deactivates the contacts group, so New, Edit and Delete go
        /// back to the partner.
        /// </summary>
        private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Selecting the Marketing tab activates nothing. Only focusing the contact list does
            // that.
            if (this.tcFormular.SelectedTab != tabPageKontakte)
            {
                if (this.fgbKontakte.Activated)
                    this.fgbKontakte.Activated = false;
            }
        }

        /// <summary>
        /// This works like the categories handler, but it also deactivates categories before
        /// activating the sales territory group.
        /// </summary>
        private void Verkaufsgebiete_GotFocus(object sender, System.EventArgs e)
        {
            if (this.kunde != null)
            {
                if (this.editiermodus)
                {
                    this.ucSuchPanel.KundenGroupBox.Activated = false;
                    this.ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                    this.fgbKontakte.Activated = false;
                    // Categories are cleared as well, so only the sales territory group stays
                    // active.
                    this.fgbKategorien.Activated = false;
                    this.fgbVerkaufsgebiete.Activated = true;
                    if (editiermodus)
                    {
                        if (tsKopieren.Enabled) tsKopieren.Enabled = false;
                        if (tsSpeichern.Enabled) tsSpeichern.Enabled = false;
                        if (tsVerwerfen.Enabled) tsVerwerfen.Enabled = false;
                        // As with categories, tsBeenden, tsNeu and tsLöschen are switched off
                        // without a check. Only tsNeu comes back on when focus leaves.
                        tsBeenden.Enabled = false;
                        tsNeu.Enabled = false;
                        tsLöschen.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Restores only tsNeu and clears the sales territory flag, and does so only when a partner
        /// is loaded.
        /// </summary>
        private void Verkaufsgebiete_LostFocus(object sender, System.EventArgs e)
        {
            if (this.kunde != null)
            {
                tsNeu.Enabled = true;
                fgbVerkaufsgebiete.Activated = false;
            }
        }

        /// <summary>
        /// This works like the other section handlers, and it deactivates every other marketing
        /// group first.
        /// </summary>
        private void Vertreter_GotFocus(object sender, System.EventArgs e)
        {
            if (this.kunde != null)
            {
                if (this.editiermodus)
                {
                    this.ucSuchPanel.KundenGroupBox.Activated = false;
                    this.ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
                    this.fgbKontakte.Activated = false;
                    this.fgbKategorien.Activated = false;
                    this.fgbVerkaufsgebiete.Activated = false;
                    // Every other marketing group and both search groups are off before this one
                    // is set, so only one section is active.
                    this.fgbVertreter.Activated = true;
                    if (editiermodus)
                    {
                        if (tsKopieren.Enabled) tsKopieren.Enabled = false;
                        if (tsSpeichern.Enabled) tsSpeichern.Enabled = false;
                        if (tsVerwerfen.Enabled) tsVerwerfen.Enabled = false;
                        tsBeenden.Enabled = false;
                        tsNeu.Enabled = false;
                        tsLöschen.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// As with the other sections, only tsNeu is restored on leaving.
        /// </summary>
        private void Vertreter_LostFocus(object sender, System.EventArgs e)
        {
            if (this.kunde != null)
            {
                tsNeu.Enabled = true;
                this.fgbVertreter.Activated = false;
            }
        }

        #endregion Methods

        /// <summary>
        /// The designer components are disposed before the base form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing)
                if (components != null)
                    components.Dispose();

            // Runs in every case so the base form's controls are released as well.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the Marketing tab into the inherited tab control and resizes inherited controls.
        /// It also wires tcFormular.SelectedIndexChanged. Inside the tab, the category box at the
        /// top left has the sales territory box beneath it and the representatives box to its
        /// right. A splitter follows, then the appointments box on top and the contacts box filling
        /// the rest. Each inherited container is suspended and later resumed around these changes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdressenFormular));
            this.tabPageKontakte = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.paTerminKontakt = new System.Windows.Forms.Panel();
            this.fgbKontakte = new WindowsControlLibrary.FocusableGroupBox();
            this.ucKontaktControl1 = new KontaktControl();
            this.spliTermineUndKontakte = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.fgbTermine = new WindowsControlLibrary.FocusableGroupBox();
            this.ucTermine = new WaWi.Geschäftspartner.TermineControl.TermineControl();
            this.splMarketingUndTermine = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.paVertreterKategorien = new System.Windows.Forms.Panel();
            this.paKategorien = new System.Windows.Forms.Panel();
            this.fgbVerkaufsgebiete = new WindowsControlLibrary.FocusableGroupBox();
            this.ucVerkaufsgebiet = new WaWi.Geschäftspartner.VerkaufsgebieteModul.VerkaufsgebietPicker();
            this.fgbKategorien = new WindowsControlLibrary.FocusableGroupBox();
            this.ucKategorienListenAnzeige = new WindowsControlLibrary.KategorienControls.KategorienListenAnzeige();
            this.fgbVertreter = new WindowsControlLibrary.FocusableGroupBox();
            this.ucVertreter = new WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls.VertreterListenAnzeige();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cobABC = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tsFunktionen = new ToolStripSplitButton();
            this.miZahlungbedinung = new ToolStripMenuItem();
            this.gbVDA.SuspendLayout();
            this.tabPageBelege.SuspendLayout();
            this.tabPageFaktura.SuspendLayout();
            this.tabPageKunde.SuspendLayout();
            this.tabPageLogistik.SuspendLayout();
            this.tcFormular.SuspendLayout();
            this.gbFaktBank.SuspendLayout();
            this.gbStamm.SuspendLayout();
            this.gbMahnwesen.SuspendLayout();
            this.panelDetails.SuspendLayout();
            this.splitterDetails.SuspendLayout();
            this.buttonpanel.SuspendLayout();
            this.tabPageKontakte.SuspendLayout();
            this.panel1.SuspendLayout();
            this.paTerminKontakt.SuspendLayout();
            this.fgbKontakte.SuspendLayout();
            this.fgbTermine.SuspendLayout();
            this.paVertreterKategorien.SuspendLayout();
            this.paKategorien.SuspendLayout();
            this.fgbVerkaufsgebiete.SuspendLayout();
            this.fgbKategorien.SuspendLayout();
            this.fgbVertreter.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcFormular
            // 
            this.tcFormular.Controls.Add(this.tabPageKontakte);
            this.tcFormular.Size = new System.Drawing.Size(600, 638);
            this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
            this.tcFormular.Controls.SetChildIndex(this.tabPageBelege, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageLogistik, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageKonditionen, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageAnsprech, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPagePlanung, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageDokumente, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageFaktura, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageKontakte, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageKunde, 0);
            // 
            // ucBelege
            // 
            this.ucBelege.Size = new System.Drawing.Size(592, 608);
            // 
            // docControl
            // 
            this.docControl.Size = new System.Drawing.Size(586, 333);
            // 
            // buMandat
            // 
            this.buMandat.Protected = false;
            // 
            // panelDetails
            // 
            this.panelDetails.Size = new System.Drawing.Size(600, 638);
            // 
            // splitterDetails
            // 
            this.splitterDetails.Size = new System.Drawing.Size(21, 638);
            // 
            // buttonD
            // 
            this.buttonD.Location = new System.Drawing.Point(0, 606);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buttonpanel
            // 
            this.buttonpanel.Location = new System.Drawing.Point(0, 646);
            // 
            // tabPageKontakte
            // 
            this.tabPageKontakte.Controls.Add(this.panel1);
            this.tabPageKontakte.Location = new System.Drawing.Point(4, 24);
            this.tabPageKontakte.Name = "tabPageKontakte";
            this.tabPageKontakte.Size = new System.Drawing.Size(592, 608);
            this.tabPageKontakte.TabIndex = 9;
            this.tabPageKontakte.Text = "Marketing";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.paTerminKontakt);
            this.panel1.Controls.Add(this.splMarketingUndTermine);
            this.panel1.Controls.Add(this.paVertreterKategorien);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(592, 608);
            this.panel1.TabIndex = 12;
            // 
            // paTerminKontakt
            // 
            this.paTerminKontakt.Controls.Add(this.fgbKontakte);
            this.paTerminKontakt.Controls.Add(this.spliTermineUndKontakte);
            this.paTerminKontakt.Controls.Add(this.fgbTermine);
            this.paTerminKontakt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paTerminKontakt.Location = new System.Drawing.Point(0, 143);
            this.paTerminKontakt.Name = "paTerminKontakt";
            this.paTerminKontakt.Size = new System.Drawing.Size(592, 465);
            this.paTerminKontakt.TabIndex = 16;
            // 
            // fgbKontakte
            // 
            this.fgbKontakte.Controls.Add(this.ucKontaktControl1);
            this.fgbKontakte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgbKontakte.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.fgbKontakte.ForeColor = System.Drawing.Color.Black;
            this.fgbKontakte.Location = new System.Drawing.Point(0, 127);
            this.fgbKontakte.Name = "fgbKontakte";
            this.fgbKontakte.Size = new System.Drawing.Size(592, 338);
            this.fgbKontakte.TabIndex = 14;
            this.fgbKontakte.TabStop = false;
            this.fgbKontakte.Text = "?";
            // 
            // ucKontaktControl1
            // 
            this.ucKontaktControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKontaktControl1.ForeColor = System.Drawing.Color.Black;
            this.ucKontaktControl1.KontaktArt = WindowsControlLibrary.Interfaces.KontaktArt.Sonstige;
            this.ucKontaktControl1.Location = new System.Drawing.Point(3, 17);
            this.ucKontaktControl1.Name = "ucKontaktControl1";
            this.ucKontaktControl1.Protected = false;
            this.ucKontaktControl1.Size = new System.Drawing.Size(586, 318);
            this.ucKontaktControl1.TabIndex = 7;
            // 
            // spliTermineUndKontakte
            // 
            this.spliTermineUndKontakte.Dock = System.Windows.Forms.DockStyle.Top;
            this.spliTermineUndKontakte.Location = new System.Drawing.Point(0, 112);
            this.spliTermineUndKontakte.MinExtra = 50;
            this.spliTermineUndKontakte.MinSize = 50;
            this.spliTermineUndKontakte.Name = "spliTermineUndKontakte";
            this.spliTermineUndKontakte.Size = new System.Drawing.Size(592, 15);
            this.spliTermineUndKontakte.TabIndex = 13;
            this.spliTermineUndKontakte.TabStop = false;
            // 
            // fgbTermine
            // 
            this.fgbTermine.Controls.Add(this.ucTermine);
            this.fgbTermine.Dock = System.Windows.Forms.DockStyle.Top;
            this.fgbTermine.ForeColor = System.Drawing.Color.Black;
            this.fgbTermine.Location = new System.Drawing.Point(0, 0);
            this.fgbTermine.Name = "fgbTermine";
            this.fgbTermine.Size = new System.Drawing.Size(592, 112);
            this.fgbTermine.TabIndex = 12;
            this.fgbTermine.TabStop = false;
            this.fgbTermine.Text = "Termine";
            // 
            // ucTermine
            // 
            this.ucTermine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucTermine.Location = new System.Drawing.Point(3, 17);
            this.ucTermine.Name = "ucTermine";
            this.ucTermine.Padding = new System.Windows.Forms.Padding(2);
            this.ucTermine.Protected = false;
            this.ucTermine.Size = new System.Drawing.Size(586, 92);
            this.ucTermine.TabIndex = 0;
            // 
            // splMarketingUndTermine
            // 
            this.splMarketingUndTermine.Dock = System.Windows.Forms.DockStyle.Top;
            this.splMarketingUndTermine.Location = new System.Drawing.Point(0, 128);
            this.splMarketingUndTermine.MinExtra = 50;
            this.splMarketingUndTermine.MinSize = 50;
            this.splMarketingUndTermine.Name = "splMarketingUndTermine";
            this.splMarketingUndTermine.Size = new System.Drawing.Size(592, 15);
            this.splMarketingUndTermine.TabIndex = 14;
            this.splMarketingUndTermine.TabStop = false;
            // 
            // paVertreterKategorien
            // 
            this.paVertreterKategorien.Controls.Add(this.paKategorien);
            this.paVertreterKategorien.Controls.Add(this.fgbVertreter);
            this.paVertreterKategorien.Dock = System.Windows.Forms.DockStyle.Top;
            this.paVertreterKategorien.Location = new System.Drawing.Point(0, 0);
            this.paVertreterKategorien.Name = "paVertreterKategorien";
            this.paVertreterKategorien.Size = new System.Drawing.Size(592, 128);
            this.paVertreterKategorien.TabIndex = 13;
            // 
            // paKategorien
            // 
            this.paKategorien.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.paKategorien.Controls.Add(this.fgbVerkaufsgebiete);
            this.paKategorien.Controls.Add(this.fgbKategorien);
            this.paKategorien.Location = new System.Drawing.Point(0, 0);
            this.paKategorien.Name = "paKategorien";
            this.paKategorien.Size = new System.Drawing.Size(288, 128);
            this.paKategorien.TabIndex = 13;
            // 
            // fgbVerkaufsgebiete
            // 
            this.fgbVerkaufsgebiete.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fgbVerkaufsgebiete.Controls.Add(this.ucVerkaufsgebiet);
            this.fgbVerkaufsgebiete.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.fgbVerkaufsgebiete.ForeColor = System.Drawing.Color.Black;
            this.fgbVerkaufsgebiete.Location = new System.Drawing.Point(0, 80);
            this.fgbVerkaufsgebiete.Name = "fgbVerkaufsgebiete";
            this.fgbVerkaufsgebiete.Size = new System.Drawing.Size(288, 48);
            this.fgbVerkaufsgebiete.TabIndex = 13;
            this.fgbVerkaufsgebiete.TabStop = false;
            this.fgbVerkaufsgebiete.Text = "Verkaufsgebiet";
            // 
            // ucVerkaufsgebiet
            // 
            this.ucVerkaufsgebiet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucVerkaufsgebiet.Location = new System.Drawing.Point(8, 16);
            this.ucVerkaufsgebiet.Name = "ucVerkaufsgebiet";
            this.ucVerkaufsgebiet.Size = new System.Drawing.Size(272, 21);
            this.ucVerkaufsgebiet.TabIndex = 0;
            this.ucVerkaufsgebiet.Verkaufsgebiet = null;
            this.ucVerkaufsgebiet.VerkaufsgebietID = 0;
            this.ucVerkaufsgebiet.Verkaufsgebietsnummer = null;
            // 
            // fgbKategorien
            // 
            this.fgbKategorien.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fgbKategorien.Controls.Add(this.ucKategorienListenAnzeige);
            this.fgbKategorien.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.fgbKategorien.ForeColor = System.Drawing.Color.Black;
            this.fgbKategorien.Location = new System.Drawing.Point(0, 0);
            this.fgbKategorien.Name = "fgbKategorien";
            this.fgbKategorien.Size = new System.Drawing.Size(288, 80);
            this.fgbKategorien.TabIndex = 11;
            this.fgbKategorien.TabStop = false;
            this.fgbKategorien.Text = "Kategorien";
            // 
            // ucKategorienListenAnzeige
            // 
            this.ucKategorienListenAnzeige.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKategorienListenAnzeige.KategorienListe = null;
            this.ucKategorienListenAnzeige.Location = new System.Drawing.Point(3, 17);
            this.ucKategorienListenAnzeige.Name = "ucKategorienListenAnzeige";
            this.ucKategorienListenAnzeige.Protected = false;
            this.ucKategorienListenAnzeige.Size = new System.Drawing.Size(282, 60);
            this.ucKategorienListenAnzeige.StrukturListe = null;
            this.ucKategorienListenAnzeige.TabIndex = 0;
            // 
            // fgbVertreter
            // 
            this.fgbVertreter.Activated = true;
            this.fgbVertreter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fgbVertreter.Controls.Add(this.ucVertreter);
            this.fgbVertreter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.fgbVertreter.ForeColor = System.Drawing.Color.Blue;
            this.fgbVertreter.Location = new System.Drawing.Point(288, 0);
            this.fgbVertreter.Name = "fgbVertreter";
            this.fgbVertreter.Size = new System.Drawing.Size(304, 80);
            this.fgbVertreter.TabIndex = 11;
            this.fgbVertreter.TabStop = false;
            this.fgbVertreter.Text = "Vertreter";
            // 
            // ucVertreter
            // 
            this.ucVertreter.AnzeigeTyp = WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls.AnzeigeTyp.Kunde;
            this.ucVertreter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucVertreter.Location = new System.Drawing.Point(3, 17);
            this.ucVertreter.Name = "ucVertreter";
            this.ucVertreter.Protected = false;
            this.ucVertreter.Size = new System.Drawing.Size(298, 60);
            this.ucVertreter.TabIndex = 0;
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox6.Controls.Add(this.cobABC);
            this.groupBox6.Location = new System.Drawing.Point(296, 80);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(304, 48);
            this.groupBox6.TabIndex = 14;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "ABC Kennzahl";
            // 
            // cobABC
            // 
            this.cobABC.BackColor = System.Drawing.SystemColors.Window;
            this.cobABC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobABC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobABC.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C"});
            this.cobABC.Location = new System.Drawing.Point(16, 16);
            this.cobABC.Name = "cobABC";
            this.cobABC.SelectedID = 0;
            this.cobABC.Size = new System.Drawing.Size(56, 21);
            this.cobABC.TabIndex = 88;
            // 
            // tsFunktionen
            // 
            this.tsFunktionen.AutoSize = false;
            this.tsFunktionen.DropDownItems.AddRange(new ToolStripItem[] {
            this.miZahlungbedinung});
            this.tsFunktionen.Image = ((System.Drawing.Image)(resources.GetObject("tsFunktionen.Image")));
            this.tsFunktionen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsFunktionen.ImageScaling = ToolStripItemImageScaling.None;
            this.tsFunktionen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFunktionen.Name = "tsFunktionen";
            this.tsFunktionen.Size = new System.Drawing.Size(81, 36);
            this.tsFunktionen.Text = "Funktionen";
            this.tsFunktionen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsFunktionen.TextImageRelation = TextImageRelation.Overlay;
            // 
            // miZahlungbedinung
            // 
            this.miZahlungbedinung.Name = "miZahlungbedinung";
            this.miZahlungbedinung.Size = new System.Drawing.Size(250, 22);
            this.miZahlungbedinung.Text = "Zahlungsbedingung aktualisieren";
            // 
            // AdressenFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7, 15);
            this.ClientSize = new System.Drawing.Size(1008, 683);
            this.Name = "AdressenFormular";
            this.Text = "Adressen";
            this.gbVDA.ResumeLayout(false);
            this.gbVDA.PerformLayout();
            this.tabPageBelege.ResumeLayout(false);
            this.tabPageFaktura.ResumeLayout(false);
            this.tabPageKunde.ResumeLayout(false);
            this.tabPageLogistik.ResumeLayout(false);
            this.tcFormular.ResumeLayout(false);
            this.gbFaktBank.ResumeLayout(false);
            this.gbStamm.ResumeLayout(false);
            this.gbStamm.PerformLayout();
            this.gbMahnwesen.ResumeLayout(false);
            this.gbMahnwesen.PerformLayout();
            this.panelDetails.ResumeLayout(false);
            this.splitterDetails.ResumeLayout(false);
            this.buttonpanel.ResumeLayout(false);
            this.tabPageKontakte.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.paTerminKontakt.ResumeLayout(false);
            this.fgbKontakte.ResumeLayout(false);
            this.fgbTermine.ResumeLayout(false);
            this.paVertreterKategorien.ResumeLayout(false);
            this.paKategorien.ResumeLayout(false);
            this.fgbVerkaufsgebiete.ResumeLayout(false);
            this.fgbKategorien.ResumeLayout(false);
            this.fgbVertreter.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
