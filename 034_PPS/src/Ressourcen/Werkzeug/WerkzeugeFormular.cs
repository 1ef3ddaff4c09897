/*
 * Implements a master-detail form for tool records: a search panel lists tools, and selecting one
 * loads a Werkzeug into aktWerkzeug, which MaskenLaden copies into the tab pages (only the visible
 * tab unless bearbeiten is set). Editing starts in Bearbeiten, which requests edit mode on the
 * record; DatenAusDialog copies the controls back, Speichern validates and saves, and Verwerfen
 * rejects the changes. After a load or a save, WerkzeugStilllegen derives the shut-down flag from
 * the current standstill messages and may save the tool on its own. The inserting flag stops the
 * form's own list-item changes from being handled as user selections. UpdateButtons recomputes the
 * toolbar after each action.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Enumerations;
using PPS.Konstanten;
using PPS.Organisationseinheiten;
using PPS.Planung.Technologien.Logging;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Meldungen;
using PPS.Ressourcen.Ressourcenstundensatzrechnung;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.ZephirEinrichtung;
using CallaTia;
using IPPSControl = WaWi.Artikel.Artikelstamm.IPPSControl;

namespace PPS.Ressourcen.Werkzeug;

public partial class WerkzeugeFormular : ZephirBaseForm3
{
    #region Member

    /// <summary>
    /// True while this form inserts or rewrites list items itself, so
    /// WerkzeugeListView_SelectedIndexChanged and Neu return early instead of treating the change
    /// as a user selection.
    /// </summary>
    private bool inserting;

    /// <summary>
    /// When true, MaskenLaden fills every tab, not only the selected one. Neu, Bearbeiten and
    /// copying set it; Verwerfen and KeinWerkzeugAusgewählt clear it.
    /// </summary>
    private bool bearbeiten;

    /// <summary>
    /// Search mode flag from the constructor, passed on to InitZephirBaseClass and PrepareButtons.
    /// </summary>
    private bool suche;

    /// <summary>
    /// The tool shown in the mask, or null when nothing is selected; Datensatz and
    /// GewaehltesWerkzeug expose it.
    /// </summary>
    private Werkzeug? aktWerkzeug;

    /// <summary>
    /// Cache behind währungBez, filled on first read.
    /// </summary>
    private string? währung;
    private TabPage tabPageStammdaten;
    private ZephirLabel label12;
    private GroupBox groupBox3;
    private ZephirLabel label10;
    private ZephirLabel label9;
    private GroupBox groupBox1;
    private ZephirLabel label7;
    private ZephirLabel labBezeichnung;
    private ZephirLabel label2;
    private ZephirLabel labSeriennummer;
    private TabPage tabPageFaktura;
    private TabPage tabPageInfo;
    private ZephirTextBox tbSerienNummer;
    private ZephirTextBox tbNummer;
    private ZephirTextBox tbBezeichnung;
    private ZephirTabControl tabControl2;
    private ZephirDatePicker dateAngelegtAm;
    private ZephirDatePicker dateLetzteAenderung;
    private ZephirTextBox tbMatchCode;
    private IContainer components;

    /// <summary>
    /// Cache behind aktEinrichtung.
    /// </summary>
    private ZephirEinrichtung? einrichtung;

    /// <summary>
    /// Created on demand by UpdatePPSControls from a type loaded by name; it stays null if that
    /// load yields no control, which is why several callers use null-conditional access.
    /// </summary>
    private IPPSControl? artikelControl;
    private WerkzeugeSuchPanel? werkzeugeSuchPanel1;
    private StrukturenPicker? ucUntertyp;
    private ZephirRichTextBox? rtbBeschrbeibung;
    private ZephirLabel label8;
    private ZephirLabel label1;
    private ZephirDatePicker dateGültigBis;
    private ZephirDatePicker dateGültigVon;
    private ZephirLabel label3;
    private ZephirLabel label4;
    private ZephirRichTextBox? rtbBeschrbeibungHistory;
    private ZephirLabel label11;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox? tbVersion;
    private ZephirLabel label65;
    private ZephirLabel label15;
    private OrganisationseinheitPicker? ucWerkbereich;
    private MeldungControl? ucMeldung;
    private ImageList? imageList1;
    private TabPage tabDokumente;
    private GroupBox groupBox2;
    private DocControl? docControl;
    private WindowsControlLibrary.SpecialControls.PictureHolder? ucWerkzeugbild;
    private TabPage tabAufträge;
    private ToolStripButton tsMeldung;
    private Auftragsverfolgung? ucAuftragsverfolgung;
    private GroupBox groupBox4;
    private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucVorlaufBestellung;
    private ZephirLabel label40;
    private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucVorlaufBereitstellung;
    private ZephirLabel label39;
    private WaWi.Artikel.Lagerverwaltung.LagerPicker? ucLagerort;
    private ZephirLabel laLagerort;
    private ZephirTextBox tbStatus;
    private TabPage tabPageArtikel;
    /// <summary>
    /// Placeholder on the Artikel tab; UpdatePPSControls swaps it for the loaded article control.
    /// </summary>
    private Panel? dummypanel1;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox? tbAusbringmenge;
    private ZephirLabel laAusbringmenge;
    private ZephirComboBox cobVerwendungsart;
    private ZephirLabel laVerwendungsart;
    private RessourcenkostenControl? ucRessourcenkostenControl;
    private ToolStripButton tsWSSR;
    /// <summary>
    /// Reads the short currency name of the current user's Mandant once and then returns the cached
    /// value; the first read requires User.Current to be set.
    /// </summary>
    private string währungBez
    {
        get
        {
            if (währung == null)
            {
                währung = User.Current!.Mandant.Währung.Kurzbez;
            }

            return währung;
        }
    }

    /// <summary>
    /// Loads the installation settings on first access and reuses the same object afterwards.
    /// </summary>
    private ZephirEinrichtung aktEinrichtung
    {
        get
        {
            if (einrichtung != null)
            {
                return einrichtung;
            }

            return einrichtung = ZephirEinrichtung.GetEinrichtung();
        }
    }

    #endregion Member

    #region Properties

    /// <summary>
    /// Returns aktWerkzeug, so it is null whenever no tool is loaded.
    /// </summary>
    public Werkzeug? GewaehltesWerkzeug => aktWerkzeug;

    #endregion Properties

    #region Konstruktor, Init

    /// <summary>
    /// Presets the search panel with the given number and runs the search.
    /// </summary>
    public WerkzeugeFormular(bool suche, string nummer)
        : base(LizenzTyp.PPSMaschine, "58")
    {
        // Set before Initialize, because the document handling reads user.
        user = User.Current;

        Initialize(suche, nummer);
        // Subscribed after Initialize, because ucMeldung only exists once InitializeComponent has
        // run; each validation of the message list re-derives the shut-down state of the loaded
        // tool.
        ucMeldung!.lvMeldungen.Validated += lvMeldungen_Validated;
    }

    /// <summary>
    /// Looks up the tool with the given ID directly instead of running a number search.
    /// </summary>
    public WerkzeugeFormular(bool suche, int id)
        : base(LizenzTyp.PPSMaschine, "58")
    {
        user = User.Current;

        Initialize(suche, "", id);
        ucMeldung!.lvMeldungen.Validated += lvMeldungen_Validated;
    }

    /// <summary>
    /// Opens the form without a preset search number.
    /// </summary>
    public WerkzeugeFormular()
        : base(LizenzTyp.PPSMaschine, "58")
    {
        user = User.Current;

        Initialize(false, null);
        ucMeldung!.lvMeldungen.Validated += lvMeldungen_Validated;
    }

    /// <summary>
    /// InitializeComponent must run first, because every later step uses the controls it creates.
    /// Without a current user the method stops after the base initialisation, so the toolbar,
    /// combobox and list events stay unwired. An id of 0 means a number search with nummer as
    /// preset, and nummer may be null.
    /// </summary>
    private void Initialize(bool suche, string? nummer, int id = 0)
    {
        this.suche = suche;
        InitializeComponent();
        InitializeSchriftartRTB();
        InitZephirBaseClass(werkzeugeSuchPanel1, tabControl2, suche, null);

        if (User.Current == null)
        {
            return;
        }

        werkzeugeSuchPanel1!.User = User.Current;

        if (id == 0)
        {
            werkzeugeSuchPanel1.VorauswahlSetzen(nummer);
            werkzeugeSuchPanel1.SucheBeginnen();
            werkzeugeSuchPanel1.SuchfeldFokussieren();
        }
        else
        {
            werkzeugeSuchPanel1.WerkzeugGezieltSuchen(id);
        }

        // Puts the two extra buttons at positions 6 and 7 of the base toolbar.
        toolStripBase.Items.Insert(6, tsWSSR);
        toolStripBase.Items.Insert(7, tsMeldung);
        tsKopieren.Visible = true;
        cobVerwendungsart.Items.Clear();
        // MaskenLaden selects the entry through the integer conversion of the tool's
        // Verwendungsart, so the order returned by GetValues must match those integers.
        cobVerwendungsart.Items.AddRange(Verwendungsart.GetValues());

        InitDokumente();

        LeereMaskeLaden(tabControl2);

        UpdateButtons();

        Editiermodus(false);

        // Without a PPSWerkzeuge licence the Artikel tab is removed completely.
        if (Lizenzen.GetLicenseCount(LizenzTyp.PPSWerkzeuge) == 0)
        {
            tabControl2.TabPages.Remove(tabPageArtikel);
        }

        ucUntertyp!.User = User.Current;
        ucVorlaufBereitstellung.EinheitKategorie = EinheitKategorie.Zeit;
        ucVorlaufBestellung.EinheitKategorie = EinheitKategorie.Zeit;

        ucUntertyp.StrukturTyp = StrukturTyp.Werkzeuge;
        ucWerkbereich!.StrukturTyp = StrukturTyp.Werkbereich;
        ucUntertyp.BuSuchenVisible = true;

        werkzeugeSuchPanel1.ActiveListView!.Load_CustomSortColumn(dbConn);
        // Installs change tracking on all controls in the tab control; the order-tracking control
        // is taken out of it again further down.
        ChangedHandlerInstallieren(tabControl2);

        werkzeugeSuchPanel1.ActiveListView.SelectedIndexChanged += WerkzeugeListView_SelectedIndexChanged;
        werkzeugeSuchPanel1.ActiveListView.ItemActivate += WerkzeugeListView_ItemActivate;

        einrichtenPPS();
        ucMeldung!.SetEditable(editiermodus);
        ChangedHandlerDeinstallieren(ucAuftragsverfolgung);
        tsÄnderungen.Visible = true;

        // A search with exactly one hit selects it, which fires SelectedIndexChanged and loads
        // that tool.
        if (werkzeugeSuchPanel1.ActiveListView.Items!.Count == 1)
        {
            werkzeugeSuchPanel1.ActiveListView!.SelectNextItem();
        }
    }

    private void InitializeSchriftartRTB()
    {
        rtbBeschrbeibung.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
        rtbBeschrbeibungHistory.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
    }

    /// <summary>
    /// Activating a list item enters edit mode only when the edit button is enabled, so the
    /// conditions in UpdateButtons also gate this path.
    /// </summary>
    private void WerkzeugeListView_ItemActivate(object? sender, EventArgs e)
    {
        if (tsBearbeiten.Enabled)
            Bearbeiten();
    }

    /// <summary>
    /// Ignores selection changes the form makes itself, and also ignores them when Speicherabfrage
    /// for the current record returns false.
    /// </summary>
    private void WerkzeugeListView_SelectedIndexChanged(object? sender, EventArgs e)
    {
        if (inserting || !Speicherabfrage())
        {
            return;
        }

        if (werkzeugeSuchPanel1!.ActiveListView.SelectedItems.Count > 0)
        {
            // Each list item's Tag holds the tool ID as an int.
            WerkzeugeLaden((int)werkzeugeSuchPanel1.ActiveListView.Items[werkzeugeSuchPanel1.ActiveListView.SelectedIndices[0]].Tag!);
            ucAuftragsverfolgung!.Ressource = aktWerkzeug;
            miDatensatzÄnderungen.Enabled = true;
            // Loading can change the shut-down state, and WerkzeugStilllegen then saves the tool
            // at once.
            WerkzeugStilllegen(aktWerkzeug!);
        }
        else
        {
            // With no selection the usage type falls back to Ohne, which also hides the output
            // quantity through the combobox handler.
            cobVerwendungsart.SelectedItem = Verwendungsart.Ohne;
            KeinWerkzeugAusgewählt();

            miDatensatzÄnderungen.Enabled = false;
        }

        UpdateButtons();
    }

    /// <summary>
    /// Lädt das Werkzeug mit der gegebenen Id aus der DB.
    /// </summary>
    /// <param name="id">ID des zu ladenden Werkzeugs.</param>
    private void WerkzeugeLaden(int id)
    {
        // Leaves any previous edit before the new Werkzeug is read from the database. If the base
        // flag pageflag is set, edit mode is requested right after loading. pageflag is reset
        // afterwards in every case. If the constructor throws, aktWerkzeug keeps the previous
        // object, editing is switched off and the error is shown.
        try
        {
            BearbeitenVerlassen(false);

            aktWerkzeug = new Werkzeug(id);
            ucAuftragsverfolgung!.Ressource = aktWerkzeug;
            MaskenLaden();
            if (pageflag)
            {
                aktWerkzeug.QueryEditmode();
            }
        }
        catch (ApplicationException ex)
        {
            Editiermodus(false);
            ZephirEvents.Notification(ex);
        }

        pageflag = false;
    }

    /// <summary>
    /// The Meldungen button first enters edit mode; message entry opens only if the message control
    /// has been initialised.
    /// </summary>
    protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
    {
        base.OnToolstripItemClick(e);

        if (e.ClickedItem == tsMeldung)
        {
            Bearbeiten();
            if (ucMeldung!.IsInited)
            {
                ucMeldung.MeldungEingeben();
            }
        }
        else if (e.ClickedItem == tsWSSR)
        {
            Werkzeugstundensatzrechnung();
        }
    }
    #endregion Konstruktor, Init

    #region Buttonleiste

    protected override void Kopieren()
    {
        WerkzeugKopieren();
    }

    /// <summary>
    /// Copies only after a Yes. A new, unsaved tool in edit mode must first pass Speichern and then
    /// Speicherabfrage; if either fails, nothing is copied. The source leaves edit mode, and the
    /// copy becomes aktWerkzeug in edit mode with its own list item.
    /// </summary>
    private void WerkzeugKopieren()
    {
        if (MessageBox.Show(
        this,
        Sprachtools.Translate("Möchten Sie das aktuelle Werkzeug kopieren?"),
        Sprachtools.Translate("Kopieren"),
        MessageBoxButtons.YesNo) != DialogResult.Yes)
        {
            return;
        }

        if (aktWerkzeug != null)
        {
            try
            {
                if (aktWerkzeug.Editiermodus && aktWerkzeug.IsNew)
                {
                    if (!Speichern())
                    {
                        return;
                    }

                    if (!Speicherabfrage())
                    {
                        return;
                    }
                }

                aktWerkzeug.LeaveEditmode();
                aktWerkzeug = aktWerkzeug.Copy(false);

                Editiermodus(true);
                bearbeiten = true;
                inserting = true;
                ListViewItem listitem = new();

                // inserting is set around the insertion so that the selection event does not
                // reload or query the copy.
                listitem = werkzeugeSuchPanel1!.ActiveListView.InsertNewItem(aktWerkzeug.ID);
                listitem.SubItems[0].Text = aktWerkzeug.Nummer;

                inserting = false;

                MaskenLaden();
                UpdateButtons();
                tbNummer.Focus();

                isLoading = true;
                // Builds a detached item with one empty cell per column and fills it from the
                // copy; isLoading is set while this happens.
                ListViewItem it = new(new string[werkzeugeSuchPanel1!.ActiveListView.Columns.Count]);
                werkzeugeSuchPanel1.UpdateListView(it, aktWerkzeug);
                isLoading = false;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }
    }

    /// <summary>
    /// Unsaved changes must be saved first, daten.Prüfen must accept the data, and the dialog must
    /// end with OK. The values reach the tool and the cost control only when WerteÜbernehmen is
    /// set. After OK the record is marked changed even when no values were taken over.
    /// </summary>
    private void Werkzeugstundensatzrechnung()
    {
        if (aktWerkzeug!.Modified && !SpeicherabfrageOhneVerwerfen())
        {
            return;
        }

        var daten = new RessourcenstundensatzrechnungDaten(aktWerkzeug);
        if (!daten.Prüfen(this))
        {
            return;
        }

        using var dlg = new RessourcenstundensatzrechnungFormular(daten);
        if (dlg.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        var werte = dlg.Werte;

        if (dlg.WerteÜbernehmen)
        {
            aktWerkzeug!.NutzungsdauerKalkulatorisch = werte.NutzungsdauerKalkulatorisch;
            aktWerkzeug.NutzungsdauerBilanziell = werte.NutzungsdauerBilanziell;
            aktWerkzeug.Anschaffungsjahr = werte.Anschaffungsjahr;
            aktWerkzeug.Anschaffungskosten = werte.Anschaffungskosten;
            aktWerkzeug.Wiederbeschaffungskosten = werte.Wiederbeschaffungskosten;
            aktWerkzeug.Schrottwert = werte.Schrottwert;
            aktWerkzeug.Zinssatz = werte.Zinssatz;

            ucRessourcenkostenControl!.DatenÜbernehmen(dlg);
        }

        DatensatzWurdeVerändert();
    }

    /// <summary>
    /// KeinWerkzeugAusgewählt leert alle Maskenfelder.
    /// </summary>
    private void KeinWerkzeugAusgewählt()
    {
        artikelControl?.MaskeLeeren();

        BearbeitenVerlassen(true);

        if (!pageflag)
        {
            LeereMaskeLaden(this);
        }

        bearbeiten = false;

        aktWerkzeug = null;
        ucAuftragsverfolgung!.Ressource = null;
        artikelControl?.FocusForm();
        UpdateButtons();
    }

    /// <summary>
    /// The record the base form works on, which is always the current tool.
    /// </summary>
    protected override IDatensatz? Datensatz
    {
        get
        {
            return aktWerkzeug;
        }
    }

    /// <summary>
    /// Both lead-time controls use the number of decimal places for time values from the
    /// installation settings.
    /// </summary>
    private void einrichtenPPS()
    {
        ucVorlaufBereitstellung.MaxNachkommaStellen = aktEinrichtung.ZeitangabenNKS;
        ucVorlaufBestellung.MaxNachkommaStellen = aktEinrichtung.ZeitangabenNKS;
    }

    /// <summary>
    /// Applies only to the tool list. It removes miSeparator3 and, when a tool is loaded, adds a
    /// Verwendung entry between two separators.
    /// </summary>
    protected override void OnContextMenuAnpassen(ZephirListView lv)
    {
        if (werkzeugeSuchPanel1!.ActiveListView == lv)
        {
            itemMenu.MenuItems.Remove(miSeparator3);
            if (aktWerkzeug != null)
            {
                itemMenu.MenuItems.Add("-");
                itemMenu.MenuItems.Add(Sprachtools.Translate("Verwendung"), miVerwendung_Click);
                itemMenu.MenuItems.Add("-");
            }
        }
    }

    /// <summary>
    /// Shows where the tool's resource header is used. The entry is only added while a tool is
    /// loaded, which the null-forgiving access relies on.
    /// </summary>
    private void miVerwendung_Click(object? sender, EventArgs e)
    {
        using RessourcenVerwendungsDlg dlg = new(aktWerkzeug!.RessourcenHeaderID);
        dlg.ShowDialog(this);
    }

    /// <summary>
    /// Erstellt die Dokumentenhierarchie.
    /// </summary>
    private void InitDokumente()
    {
        if (aktWerkzeug != null)
        {
            DocPfad dp = new(user!);

            //Dokumentenhierarchie aufbauen und mit Daten füllen
            docControl!.TreeViewVisible = true;
            docControl.Empty();
            docControl.Initialize("PPSRessourcenDokumente");
            docControl.Activate(
                aktWerkzeug.RessourcenHeaderID,
                aktWerkzeug.Nummer + Sprachtools.Translate(" (Werkzeug)"),
                dp.PPS_Ressourcen,
                1,
                false);

            if (aktWerkzeug.BasisArtikel != null && aktWerkzeug.BasisArtikel.DefaultVariante != null)
            {
                docControl.Initialize("ArtikelDokumente");
                docControl.Activate(
                    aktWerkzeug.BasisArtikel.ArtikelID,
                    aktWerkzeug.BasisArtikel.DefaultVariante.Nummer + Sprachtools.Translate(" (Artikel)"),
                    dp.Artikel,
                    1,
                    true);
            }
        }

        werkzeugeSuchPanel1!.ActiveListView.Focus();
    }

    #endregion Buttonleiste

    #region Artikelbestände

    /// <summary>
    /// Relies on artikelControl existing; MaskenLaden calls UpdatePPSControls before it reaches
    /// this method.
    /// </summary>
    private void InitArtikel()
    {
        if (aktWerkzeug == null)
        {
            return;
        }

        artikelControl!.LadenDaten(aktWerkzeug);
    }
    #endregion Artikelbestände

    /// <summary>
    /// The tabs are filled lazily, so switching tabs outside edit mode loads the newly shown tab.
    /// During editing every tab is already filled because bearbeiten is set.
    /// </summary>
    private void tabControl2_SelectedIndexChanged(object? sender, EventArgs e)
    {
        if (!editiermodus)
        {
            MaskenLaden();
        }
    }

    /// <summary>
    /// After the message list is edited and validated, the shut-down state is re-derived from the
    /// messages.
    /// </summary>
    private void lvMeldungen_Validated(object? sender, EventArgs e)
    {
        if (aktWerkzeug != null)
        {
            WerkzeugStilllegen(aktWerkzeug);
        }
    }

    #region Vom Control zu überschreibende Events & Methoden

    /// <summary>
    /// Save and discard are enabled only for a modified or new tool. The calculation button needs
    /// edit mode, and the Meldungen button needs a tool and edit rights. With a list selection,
    /// tsBearbeiten is set again from edit mode alone. Without a selection, only tsNeu stays
    /// enabled among the four buttons set here. PrepareButtons runs last with the search flag.
    /// </summary>
    protected override void UpdateButtons()
    {
        bool modifyenabled = aktWerkzeug != null && (aktWerkzeug.Modified || aktWerkzeug.IsNew);

        tsVerwerfen.Enabled = modifyenabled;
        tsSpeichern.Enabled = modifyenabled;

        tsBearbeiten.Enabled = aktWerkzeug != null && !editiermodus;
        // Meldung starts Bearbeiten, so it needs the edit right (and the licence) as Bearbeiten does.
        tsMeldung.Enabled = aktWerkzeug != null && HatRecht(RoleAccess.Edit);
        tsWSSR.Enabled = aktWerkzeug != null && editiermodus;

        if (werkzeugeSuchPanel1!.ActiveListView.SelectedItems.Count > 0)
        {
            tsLöschen.Enabled = aktWerkzeug != null && !aktWerkzeug.IsNew;
            tsBearbeiten.Enabled = !editiermodus;
            tsNeu.Enabled = aktWerkzeug != null;
            tsKopieren.Enabled = aktWerkzeug != null && !editiermodus;
        }
        else
        {
            tsBearbeiten.Enabled = false;
            tsLöschen.Enabled = false;
            tsNeu.Enabled = true;
            tsKopieren.Enabled = false;
        }

        PrepareButtons(suche);
    }

    /// <summary>
    /// editiermodus is saved, forced to false while the controls are filled, and restored at the
    /// end. Controls that read it during the fill therefore see false. For example, the cost
    /// control becomes editable here only for a new tool, and the message control is never editable
    /// here; Bearbeiten sets both to the real edit mode afterwards.
    /// </summary>
    protected override void MaskenLaden()
    {
        bool em = editiermodus;
        editiermodus = false;

        if (aktWerkzeug != null)
        {
            // Creates the article control on the first load of any tool.
            UpdatePPSControls();

            if (tabControl2.SelectedTab == tabPageStammdaten || bearbeiten)
            {
                tbBezeichnung.Text = aktWerkzeug.Bezeichnung;
                tbNummer.Text = aktWerkzeug.Nummer;
                tbMatchCode.Text = aktWerkzeug.MatchCode;
                dateAngelegtAm.ZephirValue = aktWerkzeug.AngelegtAm;
                dateLetzteAenderung.ZephirValue = aktWerkzeug.LetzteÄnderung;
                rtbBeschrbeibung.Rtf = aktWerkzeug.BeschreibungRTF;
                tbSerienNummer.Text = aktWerkzeug.SerienNummer;
                rtbBeschrbeibungHistory.Rtf = aktWerkzeug.BeschreibungHistoryRTF;
                tbStatus.Text = aktWerkzeug.StatusRessource.Bezeichnung;

                tbVersion!.Text = aktWerkzeug.Version.ToString();
                cobVerwendungsart.SelectedIndex = (int)aktWerkzeug.Verwendungsart;
                tbAusbringmenge!.Value = aktWerkzeug.Fachzahl;

                // Sets the status again from the text that was just filled in.
                RessourcenStatusSetzen();

                AktualisiereDatum_Gesperrt(aktWerkzeug);

                // Without a subtype, the picker's Tag is cleared instead of setting a structure
                // ID.
                if (aktWerkzeug.UnterTyp != null)
                {
                    ucUntertyp!.StrukturenID = aktWerkzeug.UnterTyp.StrukturID;
                }
                else
                {
                    ucUntertyp!.Tag = null;
                }

                ucWerkbereich!.Organisationseinheit = aktWerkzeug.Werkbereich!;
                ucLagerort!.Lagerplatz = aktWerkzeug.Lagerplatz;

                ucWerkzeugbild!.ImageData = aktWerkzeug.ImageData;
            }

            if (tabControl2.SelectedTab == tabPageFaktura || bearbeiten)
            {
                ucRessourcenkostenControl!.Init(aktWerkzeug);
                ucRessourcenkostenControl.setEditable(editiermodus || aktWerkzeug.IsNew);
                werkzeugeSuchPanel1!.ActiveListView.Focus();
            }

            if (tabControl2.SelectedTab == tabAufträge || bearbeiten)
            {
                ucAuftragsverfolgung!.Fill();
                werkzeugeSuchPanel1!.ActiveListView.Focus();
            }

            if (tabControl2.SelectedTab == tabPageInfo || bearbeiten)
            {
                ucMeldung!.SetEditable(editiermodus);
                ucMeldung.Init(aktWerkzeug);
                werkzeugeSuchPanel1!.ActiveListView.Focus();
            }

            if (tabControl2.SelectedTab == tabDokumente || bearbeiten)
            {
                InitDokumente();
                werkzeugeSuchPanel1!.ActiveListView.Focus();
            }

            if (tabControl2.SelectedTab == tabPageArtikel || bearbeiten)
            {
                InitArtikel();
                werkzeugeSuchPanel1!.ActiveListView.Focus();
            }

            // The Stammdaten fields are filled above; here focus only returns to the list.
            if (tabControl2.SelectedTab == tabPageStammdaten)
            {
                werkzeugeSuchPanel1!.ActiveListView.Focus();
            }
        }

        editiermodus = em;
    }

    /// <summary>
    /// Creates the article control only once. The type is loaded by name, change tracking is
    /// installed on it, and it replaces dummypanel1. It is then translated, its events are wired
    /// and Init is called. If the loaded object is not a Control, artikelControl stays null and the
    /// load is tried again on the next call.
    /// </summary>
    private void UpdatePPSControls()
    {
        if (aktWerkzeug == null)
        {
            return;
        }

        if (artikelControl == null)
        {
            Control? ctrl = ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Werkzeugartikel.WerkzeugBestandControl") as Control;
            ChangedHandlerInstallieren(ctrl);

            if (ctrl != null)
            {
                ObjectSupport.SwapControls(dummypanel1!, ctrl);
                ctrl.Dock = DockStyle.Fill;
                Sprachtools.ControlÜbersetzen(ctrl);
                artikelControl = ctrl as IPPSControl;
                artikelControl!.DatensatzÖffnen += artikelControl_TechnologieÖffnen;

                artikelControl.FormGeschlossen += artikelControl_ArtikelFormGeschlossen;
                artikelControl.ArtikelFormular = this;
                artikelControl.Init();
            }
        }
    }

    /// <summary>
    /// Before the article control opens another record, pending changes must be saved; otherwise
    /// the open is cancelled through e.Cancel.
    /// </summary>
    private void artikelControl_TechnologieÖffnen(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        if (SpeicherabfrageOhneVerwerfen())
        {
            BearbeitenVerlassen(true);
        }
        else
        {
            e.Cancel = true;
        }
    }

    /// <summary>
    /// When the article form closes while this form is visible, the tool's basis article is reset
    /// and edit mode is requested again. Bearbeiten returns at once if the tool is already being
    /// edited.
    /// </summary>
    private void artikelControl_ArtikelFormGeschlossen(object? sender, EventArgs e)
    {
        if (Visible && aktWerkzeug != null)
        {
            aktWerkzeug.ResetBasisartikel();
            Bearbeiten();
        }
    }

    /// <summary>
    /// Sets AlleMeldungen to null before AktualisiereDatum_Gesperrt reads the messages again, so
    /// the status text, the blocking dates and the list row are refreshed from that new read.
    /// </summary>
    public void StatusAnzeigeAktualisieren()
    {
        aktWerkzeug!.AlleMeldungen = null;
        tbStatus!.Text = aktWerkzeug.StatusRessource.Bezeichnung;
        AktualisiereDatum_Gesperrt(aktWerkzeug);
        UpdateListView();
    }

    /// <summary>
    /// Finds the row by the tool ID and pads it with empty cells up to the column count, so cells 0
    /// to 4 exist. It writes number, name, match code, status and subtype, then sorts again. If no
    /// row carries the ID, nothing changes. inserting is set so that the rewrite does not fire
    /// selection handling.
    /// </summary>
    private void UpdateListView()
    {
        inserting = true;
        ListViewItem? item = werkzeugeSuchPanel1!.ActiveListView.FindByTag(aktWerkzeug!.ID);

        if (item != null)
        {
            while (item.SubItems.Count < werkzeugeSuchPanel1.ActiveListView.Columns.Count)
            {
                item.SubItems.Add("");
            }

            item.SubItems[0].Text = aktWerkzeug.Nummer;
            item.SubItems[1].Text = aktWerkzeug.Bezeichnung;
            item.SubItems[2].Text = aktWerkzeug.MatchCode;
            item.SubItems[3].Text = aktWerkzeug.StatusRessource.Bezeichnung;
            item.SubItems[4].Text = aktWerkzeug.UnterTyp?.Bezeichnung ?? "";

            werkzeugeSuchPanel1.ActiveListView.SortBy();
        }
        inserting = false;
    }

    /// <summary>
    /// Copies the mask into the tool and lets the cost control write its own values.
    /// </summary>
    private void DatenAusDialog()
    {
        aktWerkzeug!.Nummer = tbNummer.Text;
        aktWerkzeug.Bezeichnung = tbBezeichnung.Text;
        aktWerkzeug.MatchCode = tbMatchCode.Text;
        aktWerkzeug.SerienNummer = tbSerienNummer.Text;
        aktWerkzeug.Version = tbVersion!.Value;
        aktWerkzeug.BeschreibungRTF = rtbBeschrbeibung!.Rtf;
        aktWerkzeug.BeschreibungHistoryRTF = rtbBeschrbeibungHistory!.Rtf;
        aktWerkzeug.UnterTyp = ucUntertyp!.Struktur!;

        aktWerkzeug.Fachzahl = tbAusbringmenge!.Value;

        aktWerkzeug.Verwendungsart = cobVerwendungsart.SelectedItem as Verwendungsart;

        ucRessourcenkostenControl!.DatenAusControl();

        // Each history entry takes the old lead time from the tool and the new one from the
        // control, so it must be created before the assignments below overwrite the old value.
        aktWerkzeug.History.AddEntry(new HistoryCheckEntry(aktWerkzeug.VorlaufBereitstellung, ucVorlaufBereitstellung.WertEinheit, WerkzeugKonstanten.VORLAUF_BEREITSTELLUNG_PROPNAME));
        aktWerkzeug.History.AddEntry(new HistoryCheckEntry(aktWerkzeug.VorlaufBestellung, ucVorlaufBestellung.WertEinheit, WerkzeugKonstanten.VORLAUF_BESTELLUNG_PROPNAME));
        aktWerkzeug.VorlaufBereitstellung = ucVorlaufBereitstellung.WertEinheit;
        aktWerkzeug.VorlaufBestellung = ucVorlaufBestellung.WertEinheit;

        aktWerkzeug.Werkbereich = (Werkbereich)ucWerkbereich!.Organisationseinheit;
        aktWerkzeug.Lagerplatz = ucLagerort!.Lagerplatz;

        aktWerkzeug.ImageData = ucWerkzeugbild!.ImageData;

        // Maintenance values are logged to the tool history first and then written into the
        // maintenance data, and only when the tool has maintenance data.
        if (aktWerkzeug.Wartungsdaten != null)
        {
            ucMeldung!.LogHistory(aktWerkzeug.Wartungsdaten, aktWerkzeug.History);
            ucMeldung.SaveWartungValues(aktWerkzeug.Wartungsdaten);
        }
    }

    /// <summary>
    /// Maps the status text back to a status. Only the exact texts "Gesperrt" and "in Produktion"
    /// match; any other text, including an empty one, gives Frei.
    /// </summary>
    private void RessourcenStatusSetzen()
    {
        if (aktWerkzeug != null)
        {
            switch (tbStatus!.Text)
            {
                case "Gesperrt":
                    aktWerkzeug.StatusRessource = RessourcenStatus.Gesperrt;
                    break;

                case "in Produktion":
                    aktWerkzeug.StatusRessource = RessourcenStatus.InProd;
                    break;

                default:
                    aktWerkzeug.StatusRessource = RessourcenStatus.Frei;
                    break;
            }
        }
    }

    #endregion Vom Control zu überschreibende Events & Methoden

    /// <summary>
    /// Not allowed during an insertion, when Speicherabfrage returns false, or when the button is
    /// disabled. Edit mode is set before the Stammdaten tab is selected, so the tab-change handler
    /// does not reload the mask. The dates and the status are protected because they are derived
    /// from messages.
    /// </summary>
    protected override void Neu()
    {
        if (inserting)
        {
            return;
        }

        if (!Speicherabfrage() || !tsNeu!.Enabled)
        {
            return;
        }

        BearbeitenVerlassen(true);
        LeereMaskeLaden(tabControl2);

        Editiermodus(true);
        bearbeiten = true;
        tbNummer.Focus();

        aktWerkzeug = new Werkzeug();
        inserting = true;
        ListViewItem listItem;
        listItem = werkzeugeSuchPanel1!.ActiveListView.InsertNewItem(aktWerkzeug.ID);
        listItem.SubItems[0].Text = aktWerkzeug.Nummer;

        tabControl2.SelectedTab = tabPageStammdaten;

        inserting = false;

        dateAngelegtAm.Protected = true;
        dateLetzteAenderung.Protected = true;
        dateGültigVon.Protected = true;
        dateGültigBis.Protected = true;
        tbStatus!.Protected = true;

        MaskenLaden();
        UpdateButtons();
    }

    /// <summary>
    /// Among all messages of any type, picks the one active today with the latest end date; a
    /// missing end counts as DateTime.MaxValue, and on equal end dates the later message in the
    /// list wins. Example: today is 7 March, A runs 1 to 10 March, and B starts 5 March with no
    /// end. A first sets datum to 10 March, then B's open end beats it, so von shows 5 March and
    /// bis stays empty. If nothing matches, meldung stays the newly constructed object, and the
    /// fields stay empty while its DatetimeVon is null.
    /// </summary>
    private void AktualisiereDatum_Gesperrt(Werkzeug werkzeug)
    {
        Meldung meldung = new();
        DateTime datum = new(1900, 1, 1);
        ZephirDate heute = new(DateTime.Now);

        dateGültigVon.ZephirValue = null;
        dateGültigBis.ZephirValue = null;

        foreach (Meldung m in werkzeug.AlleMeldungen)
        {
            ZephirDate datetimeBis = m.DatetimeBis != null ? m.DatetimeBis : DateTime.MaxValue;

            if (m.DatetimeVon.Date <= heute && datetimeBis >= heute && datetimeBis >= datum)
            {
                meldung = m;
                datum = datetimeBis.Date;
            }
        }

        if (meldung.DatetimeVon != null)
        {
            dateGültigVon.ZephirValue = meldung.DatetimeVon;
            dateGültigBis.ZephirValue = meldung.DatetimeBis;
        }
    }

    /// <summary>
    /// Does nothing without a tool or when the tool is already in edit mode. When QueryEditmode
    /// succeeds, the mask is loaded again before bearbeiten is set. The second MaskenLaden then
    /// fills every tab. Afterwards the message and cost controls get the real edit mode, and the
    /// derived fields are protected. An ApplicationException is shown, and the buttons are updated
    /// in both cases.
    /// </summary>
    protected override void Bearbeiten()
    {
        if (aktWerkzeug == null || aktWerkzeug.Editiermodus)
        {
            return;
        }

        try
        {
            if (aktWerkzeug.QueryEditmode())
            {
                MaskenLaden();
            }

            bearbeiten = true;

            Editiermodus(true);
            MaskenLaden();

            ucMeldung!.SetEditable(editiermodus);
            ucRessourcenkostenControl!.setEditable(editiermodus);

            tbNummer.Focus();
            dateAngelegtAm.Protected = true;
            dateLetzteAenderung.Protected = true;
            tbStatus!.Protected = true;
            dateGültigVon.Protected = true;
            dateGültigBis.Protected = true;
        }
        catch (ApplicationException ex)
        {
            ZephirEvents.Notification(ex);
        }

        UpdateButtons();
    }

    /// <summary>
    /// Fails without saving if validation fails or the save button is disabled, and also when no
    /// Werkbereich is chosen. After the controls are copied into the tool, the shut-down state is
    /// re-derived, which may save the tool once already, and then the tool is saved. With a basis
    /// article, the article control is reloaded, the modified state is reset and edit mode is
    /// requested again. The method returns true only after Save succeeds.
    /// </summary>
    protected override bool Speichern()
    {
        if (!ValidateAllControls(tabControl2) || !tsSpeichern!.Enabled)
        {
            UpdateButtons();
            return false;
        }

        try
        {
            if (ucWerkbereich!.Organisationseinheit == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Einem Werkzeug muss ein Werkbereich zugeordnet werden"));

                return false;
            }

            _ = aktWerkzeug!.DateStillgelegt;

            DatenAusDialog();

            _ = aktWerkzeug.DateStillgelegt;
            WerkzeugStilllegen(aktWerkzeug);

            aktWerkzeug.Save();

            if (aktWerkzeug.BasisArtikel != null)
            {
                UpdatePPSControls();
                artikelControl!.LadenDaten(aktWerkzeug);
                aktWerkzeug.ResetModified();
                aktWerkzeug.QueryEditmode();
            }

            UpdateButtons();
            UpdateListView();
            return true;
        }
        catch (ApplicationException ex)
        {
            ZephirEvents.Notification(ex);
            return false;
        }
    }

    /// <summary>
    /// Only a modified or new tool in edit mode is rejected. If the tool is marked Deleted after
    /// Reject, its list row is removed. Both branches leave edit mode and reload the mask.
    /// </summary>
    protected override void Verwerfen()
    {
        if (editiermodus && tsVerwerfen!.Enabled && (aktWerkzeug!.Modified || aktWerkzeug.IsNew))
        {
            aktWerkzeug.Reject();
            if (aktWerkzeug.Deleted)
            {
                werkzeugeSuchPanel1!.ActiveListView.DeleteItem(aktWerkzeug.ID);
            }

            Editiermodus(false);
        }
        else
        {
            Editiermodus(false);
        }

        bearbeiten = false;
        UpdateButtons();
        MaskenLaden();
    }

    /// <summary>
    /// Keeps the Stillgelegt flag and DateStillgelegt in step with the standstill messages and
    /// saves the tool as soon as either changes. If the tool was not in edit mode, edit mode is
    /// requested only for that save and released afterwards, also when an exception occurs.
    /// </summary>
    private void WerkzeugStilllegen(Werkzeug werkzeug)
    {
        bool stilllegen = false;

        // With no messages at all, the else branch below only clears an existing shut-down flag.
        if (werkzeug.AlleMeldungen.Count != 0)
        {
            // Aktuell gültigen Stillstand suchen
            foreach (Meldung meldung in werkzeug.AlleMeldungen)
            {
                ZephirDate datetimeBis = meldung.DatetimeBis != null ? meldung.DatetimeBis : DateTime.MaxValue;

                if (meldung.MeldungsTyp.ID != MeldungsTyp.Stillstand.ID)
                {
                    continue;
                }

                // A standstill counts as current if VergleicheDatum accepts the database time for
                // both bounds, or if it started before that time and has no end. Example: a
                // standstill from 1 May with no end, checked on 3 May, sets DateStillgelegt to 1
                // May. The first matching message wins.
                if (MeldeDialog.VergleicheDatum(meldung.DatetimeVon.Date, datetimeBis, dbConn.GetDateTime(), dbConn.GetDateTime())
                    || (meldung.DatetimeVon.Date < dbConn.GetDateTime() && datetimeBis == DateTime.MaxValue))
                {
                    werkzeug.DateStillgelegt = meldung.DatetimeVon.Date;
                    stilllegen = true;
                    break;
                }
            }

            // The date above is written even when the tool is already shut down, but the tool is
            // saved here only when the flag changes from false to true.
            if (stilllegen && !werkzeug.Stillgelegt)
            {
                bool flag = werkzeug.Editiermodus;
                try
                {
                    if (!flag)
                    {
                        _ = werkzeug.QueryEditmode();
                    }

                    werkzeug.WerkzeugStillegen();

                    werkzeug.Stillgelegt = true;
                    werkzeug.Save();
                    if (!flag)
                    {
                        werkzeug.LeaveEditmode();
                    }
                }
                catch (Exception ex)
                {
                    // Irgendeine Exception, um in jedem Fall
                    // zurückspringen zu können.
                    ZephirEvents.Notification(ex);
                    if (!flag && werkzeug.Editiermodus)
                    {
                        werkzeug.LeaveEditmode();
                    }
                }
            }
            else if (!stilllegen && werkzeug.Stillgelegt)
            {
                // No current standstill is left, so the flag and the date are cleared; failures
                // are ignored without a message.
                try
                {
                    bool flag = werkzeug.Editiermodus;
                    if (!flag)
                    {
                        _ = werkzeug.QueryEditmode();
                    }

                    werkzeug.DateStillgelegt = null;
                    werkzeug.Stillgelegt = false;
                    werkzeug.Save();
                    if (!flag)
                    {
                        werkzeug.LeaveEditmode();
                    }
                }
                catch
                {
                    // Irgendeine Exception, um in jedem Fall
                    // zurückspringen zu können.
                }
            }

            // The message control is reloaded only when the tool is not in edit mode, so that
            // entries still being edited are not replaced.
            if (ucMeldung != null)
            {
                bool stillstandVorhanden = false;

                if (werkzeug != null && !werkzeug.Editiermodus)
                {
                    ucMeldung.Init(aktWerkzeug);
                }

                // The tool is still marked shut down with a date, but there is no current
                // standstill and the list is empty. An open-ended standstill message is created
                // from DateStillgelegt, the list is reloaded, and the method ends.
                if (ucMeldung.lvMeldungen.Items.Count < 1 && !stilllegen && werkzeug.DateStillgelegt != null && werkzeug.Stillgelegt)
                {
                    Meldung.SaveNewMeldung(
                        werkzeug.RessourcenHeaderID,
                        0,
                        werkzeug.DateStillgelegt,
                        null,
                        Sprachtools.Translate("Automatisch erstellte Meldung aufgrund eines Programmupdates"),
                        MeldungsTyp.Stillstand);
                    ucMeldung.LadeMeldungen(werkzeug.RessourcenHeaderID);
                    return;
                }

                // Same situation with a non-empty list: a message is created only if no standstill
                // message of any date exists.
                if (!stilllegen && werkzeug.DateStillgelegt != null && werkzeug.Stillgelegt)
                {
                    foreach (Meldung meldung in werkzeug.AlleMeldungen)
                    {
                        if (meldung.MeldungsTyp.ID == MeldungsTyp.Stillstand.ID)
                        {
                            stillstandVorhanden = true;
                            break;
                        }
                    }

                    if (!stillstandVorhanden)
                    {
                        Meldung.SaveNewMeldung(
                            werkzeug.RessourcenHeaderID,
                            0,
                            werkzeug.DateStillgelegt,
                            null,
                            "Automatisch erstellte Meldung aufgrund eines Programmupdates",
                            MeldungsTyp.Stillstand);
                        ucMeldung.LadeMeldungen(werkzeug.RessourcenHeaderID);
                    }
                }
            }
        }
        else
        {
            // keine Meldung mehr da, möglicherweise durch
            // das Löschen des aktuellen Stillstands ->Stillegen flag löschen
            if (werkzeug.Stillgelegt)
            {
                // The flag is cleared when the last message is gone; exceptions are swallowed.
                try
                {
                    bool flag = werkzeug.Editiermodus;
                    if (!flag)
                    {
                        _ = werkzeug.QueryEditmode();
                    }

                    werkzeug.DateStillgelegt = null;
                    werkzeug.Stillgelegt = false;
                    werkzeug.Save();
                    if (!flag)
                    {
                        werkzeug.LeaveEditmode();
                    }
                }
                catch
                {
                    // Irgendeine Exception, um in jedem fall
                    // zurückspringen zu können.
                }
            }
        }
    }

    /// <summary>
    /// Needs the enabled button, a selected row and a Yes answer; the dialog's default button is
    /// No. The search runs again afterwards, even after an error.
    /// </summary>
    protected override void Löschen()
    {
        if (!tsLöschen!.Enabled || werkzeugeSuchPanel1!.ActiveListView.SelectedItems.Count <= 0)
        {
            UpdateButtons();
            return;
        }

        if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie dieses Werkzeug wirklich löschen?"),
                                    Sprachtools.Translate("Werkzeug löschen"),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
        {
            return;
        }

        try
        {
            if (aktWerkzeug != null)
            {
                // Die Dokumente müssen erst von der Hierarchie gelöst werden,
                // bevor die Werkzeuge gelöscht werden, da sonst die Hierarchie nicht
                // mehr erreichbar ist.
                DocPfad dp = new(user!);

                //Dokumentenhierarchie aufbauen und mit Daten füllen
                docControl!.TreeViewVisible = true;
                docControl.Empty();
                docControl.Initialize("PPSRessourcenDokumente");
                docControl.Activate(
                    aktWerkzeug.RessourcenHeaderID,
                    aktWerkzeug.Nummer + Sprachtools.Translate(" (Werkzeug)"),
                    dp.PPS_Ressourcen,
                    1,
                    false);
                docControl.KillColumn(aktWerkzeug.RessourcenHeaderID);
            }
            aktWerkzeug!.Delete();
            // The row is removed through the Tag of the selected item, not through the tool ID.
            werkzeugeSuchPanel1!.ActiveListView.DeleteItem(werkzeugeSuchPanel1.ActiveListView.SelectedItems[0].Tag!);
        }
        catch (ApplicationException ex)
        {
            ZephirEvents.Notification(ex);
        }

        MySuchPanel!.SucheBeginnen();
        UpdateButtons();
    }
    #region Tastatur

    /// <summary>
    /// The technology key opens the article view only for a basis article of type Werkzeugartikel
    /// while the article control exists. Otherwise it returns false without passing the key to the
    /// base form.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Technologie))
        {
            if (artikelControl != null && aktWerkzeug?.BasisArtikel != null && aktWerkzeug.BasisArtikel.ArtikelTyp == ArtikelTyp.Werkzeugartikel)
            {
                artikelControl.LadenMitTaste(aktWerkzeug);
                artikelControl.FocusForm();

                return true;
            }
            return false;
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }
    #endregion Tastatur

    /// <summary>
    /// Shows the change history of the current tool in the Werkzeug history table; without a tool
    /// it does nothing.
    /// </summary>
    protected override void ÄnderungsHistorie()
    {
        if (aktWerkzeug == null)
        {
            return;
        }

        using PPSHistoryAnzeigeDialog historyDlg = new(HistoryTables.Werkzeug, aktWerkzeug.ID, aktWerkzeug.Nummer);
        historyDlg.ShowDialog(this);
    }

    /// <summary>
    /// Shows the change overview for all tools, independent of the selection.
    /// </summary>
    protected override void ÄnderungsÜbersicht()
    {
        using PPSÄnderungsübersichtFormular übersicht = new(HistoryTables.Werkzeug);
        übersicht.ShowDialog(this);
    }

    /// <summary>
    /// The output quantity and its label are shown for every usage type except Ohne.
    /// </summary>
    private void cobVerwendungsart_SelectedIndexChanged(
        object? sender,
        EventArgs e)
    {
        if (cobVerwendungsart.SelectedItem == null)
        {
            return;
        }

        laAusbringmenge.Visible =
            tbAusbringmenge!.Visible =
                (Verwendungsart)cobVerwendungsart.SelectedItem != Verwendungsart.Ohne;
    }

    #region Vom Designer generierter Code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Only the designer component container is disposed here; the base form disposes
        // everything else.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out every control and wires the tab and combobox events; Initialize calls
    /// it first because all later setup touches these controls.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        System.ComponentModel.ComponentResourceManager resources = new(typeof(WerkzeugeFormular));
        tabControl2 = new ZephirTabControl();
        tabPageStammdaten = new TabPage();
        groupBox3 = new GroupBox();
        label11 = new ZephirLabel();
        tbVersion = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
        label4 = new ZephirLabel();
        label10 = new ZephirLabel();
        dateLetzteAenderung = new ZephirDatePicker();
        dateAngelegtAm = new ZephirDatePicker();
        label9 = new ZephirLabel();
        rtbBeschrbeibungHistory = new ZephirRichTextBox();
        groupBox1 = new GroupBox();
        cobVerwendungsart = new ZephirComboBox();
        laVerwendungsart = new ZephirLabel();
        tbAusbringmenge = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
        laAusbringmenge = new ZephirLabel();
        tbStatus = new ZephirTextBox();
        laLagerort = new ZephirLabel();
        ucLagerort = new LagerPicker();
        ucWerkzeugbild = new WindowsControlLibrary.SpecialControls.PictureHolder();
        ucWerkbereich = new OrganisationseinheitPicker();
        label15 = new ZephirLabel();
        label1 = new ZephirLabel();
        dateGültigBis = new ZephirDatePicker();
        dateGültigVon = new ZephirDatePicker();
        label3 = new ZephirLabel();
        label8 = new ZephirLabel();
        ucUntertyp = new StrukturenPicker();
        label7 = new ZephirLabel();
        labBezeichnung = new ZephirLabel();
        tbMatchCode = new ZephirTextBox();
        tbSerienNummer = new ZephirTextBox();
        tbNummer = new ZephirTextBox();
        label2 = new ZephirLabel();
        labSeriennummer = new ZephirLabel();
        tbBezeichnung = new ZephirTextBox();
        rtbBeschrbeibung = new ZephirRichTextBox();
        label12 = new ZephirLabel();
        label65 = new ZephirLabel();
        tabPageFaktura = new TabPage();
        ucRessourcenkostenControl = new RessourcenkostenControl();
        groupBox4 = new GroupBox();
        ucVorlaufBestellung = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
        label40 = new ZephirLabel();
        ucVorlaufBereitstellung = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
        label39 = new ZephirLabel();
        tabDokumente = new TabPage();
        groupBox2 = new GroupBox();
        docControl = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl();
        tabPageInfo = new TabPage();
        ucMeldung = new MeldungControl();
        tabAufträge = new TabPage();
        ucAuftragsverfolgung = new Auftragsverfolgung();
        tabPageArtikel = new TabPage();
        dummypanel1 = new Panel();
        imageList1 = new ImageList(components);
        tsMeldung = new ToolStripButton();
        werkzeugeSuchPanel1 = new WerkzeugeSuchPanel();
        tsWSSR = new ToolStripButton();
        this.panelDetails.SuspendLayout();
        this.splitterDetails.SuspendLayout();
        this.buttonpanel.SuspendLayout();
        this.tabControl2.SuspendLayout();
        this.tabPageStammdaten.SuspendLayout();
        this.groupBox3.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.tabPageFaktura.SuspendLayout();
        this.groupBox4.SuspendLayout();
        this.tabDokumente.SuspendLayout();
        this.groupBox2.SuspendLayout();
        this.tabPageInfo.SuspendLayout();
        this.tabAufträge.SuspendLayout();
        this.tabPageArtikel.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelDetails
        // 
        this.panelDetails.Controls.Add(this.tabControl2);
        this.panelDetails.Location = new System.Drawing.Point(409, 45);
        this.panelDetails.Size = new System.Drawing.Size(609, 652);
        // 
        // splitterDetails
        // 
        this.splitterDetails.Location = new System.Drawing.Point(388, 45);
        this.splitterDetails.MinExtra = 388;
        this.splitterDetails.MinSize = 609;
        this.splitterDetails.Size = new System.Drawing.Size(21, 652);
        // 
        // buttonD
        // 
        this.buttonD.Location = new System.Drawing.Point(0, 934);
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
        this.buttonpanel.Location = new System.Drawing.Point(0, 660);
        this.buttonpanel.Size = new System.Drawing.Size(388, 37);
        // 
        // tabControl2
        // 
        this.tabControl2.ControlGuid = new System.Guid("24bbdc88-9322-4e7c-b71e-65469aee2694");
        this.tabControl2.Controls.Add(this.tabPageStammdaten);
        this.tabControl2.Controls.Add(this.tabPageFaktura);
        this.tabControl2.Controls.Add(this.tabDokumente);
        this.tabControl2.Controls.Add(this.tabPageInfo);
        this.tabControl2.Controls.Add(this.tabAufträge);
        this.tabControl2.Controls.Add(this.tabPageArtikel);
        this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabControl2.Location = new System.Drawing.Point(0, 0);
        this.tabControl2.Name = "tabControl2";
        this.tabControl2.SelectedIndex = 0;
        this.tabControl2.Size = new System.Drawing.Size(609, 652);
        this.tabControl2.TabIndex = 48;
        this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
        // 
        // tabPageStammdaten
        // 
        this.tabPageStammdaten.Controls.Add(this.groupBox3);
        this.tabPageStammdaten.Controls.Add(this.groupBox1);
        this.tabPageStammdaten.Location = new System.Drawing.Point(4, 24);
        this.tabPageStammdaten.Name = "tabPageStammdaten";
        this.tabPageStammdaten.Size = new System.Drawing.Size(601, 624);
        this.tabPageStammdaten.TabIndex = 0;
        this.tabPageStammdaten.Text = "Stammdaten";
        // 
        // groupBox3
        // 
        this.groupBox3.Controls.Add(this.label11);
        this.groupBox3.Controls.Add(this.tbVersion);
        this.groupBox3.Controls.Add(this.label4);
        this.groupBox3.Controls.Add(this.label10);
        this.groupBox3.Controls.Add(this.dateLetzteAenderung);
        this.groupBox3.Controls.Add(this.dateAngelegtAm);
        this.groupBox3.Controls.Add(this.label9);
        this.groupBox3.Controls.Add(this.rtbBeschrbeibungHistory);
        this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
        this.groupBox3.Location = new System.Drawing.Point(0, 349);
        this.groupBox3.Name = "groupBox3";
        this.groupBox3.Size = new System.Drawing.Size(601, 275);
        this.groupBox3.TabIndex = 16;
        this.groupBox3.TabStop = false;
        this.groupBox3.Text = "Sonstiges";
        // 
        // label11
        // 
        this.label11.Location = new System.Drawing.Point(8, 54);
        this.label11.Name = "label11";
        this.label11.Size = new System.Drawing.Size(91, 20);
        this.label11.TabIndex = 43;
        this.label11.Text = "Bemerkung";
        this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // tbVersion
        // 
        this.tbVersion.BackColor = System.Drawing.SystemColors.Window;
        this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
        this.tbVersion.Location = new System.Drawing.Point(113, 24);
        this.tbVersion.MaxLength = 11;
        this.tbVersion.Name = "tbVersion";
        this.tbVersion.Size = new System.Drawing.Size(97, 21);
        this.tbVersion.TabIndex = 22;
        // 
        // label4
        // 
        this.label4.Location = new System.Drawing.Point(8, 24);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(91, 20);
        this.label4.TabIndex = 21;
        this.label4.Text = "Version";
        this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // label10
        // 
        this.label10.Location = new System.Drawing.Point(388, 24);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(105, 20);
        this.label10.TabIndex = 20;
        this.label10.Text = "letzte Änderung";
        this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // dateLetzteAenderung
        // 
        this.dateLetzteAenderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.dateLetzteAenderung.Location = new System.Drawing.Point(496, 24);
        this.dateLetzteAenderung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
        this.dateLetzteAenderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
        this.dateLetzteAenderung.Name = "dateLetzteAenderung";
        this.dateLetzteAenderung.Size = new System.Drawing.Size(88, 21);
        this.dateLetzteAenderung.TabIndex = 19;
        this.dateLetzteAenderung.Uhrzeit = System.TimeSpan.Parse("00:00:00");
        this.dateLetzteAenderung.Uhrzeitmöglich = false;
        // 
        // dateAngelegtAm
        // 
        this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.dateAngelegtAm.Location = new System.Drawing.Point(298, 24);
        this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
        this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
        this.dateAngelegtAm.Name = "dateAngelegtAm";
        this.dateAngelegtAm.Size = new System.Drawing.Size(88, 21);
        this.dateAngelegtAm.TabIndex = 18;
        this.dateAngelegtAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
        this.dateAngelegtAm.Uhrzeitmöglich = false;
        // 
        // label9
        // 
        this.label9.Location = new System.Drawing.Point(216, 24);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(79, 20);
        this.label9.TabIndex = 17;
        this.label9.Text = "angelegt am";
        this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // rtbBeschrbeibungHistory
        // 
        this.rtbBeschrbeibungHistory.AcceptsTab = true;
        this.rtbBeschrbeibungHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
        this.rtbBeschrbeibungHistory.BilderNichtMöglich = true;
        this.rtbBeschrbeibungHistory.ForeColor = System.Drawing.SystemColors.ControlText;
        this.rtbBeschrbeibungHistory.HideSelection = false;
        this.rtbBeschrbeibungHistory.IsBeschreibung = true;
        this.rtbBeschrbeibungHistory.Location = new System.Drawing.Point(113, 54);
        this.rtbBeschrbeibungHistory.Maxspeicherplatz = 0;
        this.rtbBeschrbeibungHistory.Name = "rtbBeschrbeibungHistory";
        this.rtbBeschrbeibungHistory.Palette = null;
        this.rtbBeschrbeibungHistory.Protected = false;
        this.rtbBeschrbeibungHistory.Size = new System.Drawing.Size(471, 255);
        this.rtbBeschrbeibungHistory.TabIndex = 42;
        this.rtbBeschrbeibungHistory.TabStop = false;
        this.rtbBeschrbeibungHistory.Text = "zephirRichTextBox2";
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.cobVerwendungsart);
        this.groupBox1.Controls.Add(this.laVerwendungsart);
        this.groupBox1.Controls.Add(this.tbAusbringmenge);
        this.groupBox1.Controls.Add(this.laAusbringmenge);
        this.groupBox1.Controls.Add(this.tbStatus);
        this.groupBox1.Controls.Add(this.laLagerort);
        this.groupBox1.Controls.Add(this.ucLagerort);
        this.groupBox1.Controls.Add(this.ucWerkzeugbild);
        this.groupBox1.Controls.Add(this.ucWerkbereich);
        this.groupBox1.Controls.Add(this.label15);
        this.groupBox1.Controls.Add(this.label1);
        this.groupBox1.Controls.Add(this.dateGültigBis);
        this.groupBox1.Controls.Add(this.dateGültigVon);
        this.groupBox1.Controls.Add(this.label3);
        this.groupBox1.Controls.Add(this.label8);
        this.groupBox1.Controls.Add(this.ucUntertyp);
        this.groupBox1.Controls.Add(this.label7);
        this.groupBox1.Controls.Add(this.labBezeichnung);
        this.groupBox1.Controls.Add(this.tbMatchCode);
        this.groupBox1.Controls.Add(this.tbSerienNummer);
        this.groupBox1.Controls.Add(this.tbNummer);
        this.groupBox1.Controls.Add(this.label2);
        this.groupBox1.Controls.Add(this.labSeriennummer);
        this.groupBox1.Controls.Add(this.tbBezeichnung);
        this.groupBox1.Controls.Add(this.rtbBeschrbeibung);
        this.groupBox1.Controls.Add(this.label12);
        this.groupBox1.Controls.Add(this.label65);
        this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
        this.groupBox1.Location = new System.Drawing.Point(0, 0);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(601, 349);
        this.groupBox1.TabIndex = 14;
        this.groupBox1.TabStop = false;
        // 
        // cobVerwendungsart
        // 
        this.cobVerwendungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cobVerwendungsart.FormattingEnabled = true;
        this.cobVerwendungsart.Location = new System.Drawing.Point(113, 136);
        this.cobVerwendungsart.Name = "cobVerwendungsart";
        this.cobVerwendungsart.SelectedID = 0;
        this.cobVerwendungsart.Size = new System.Drawing.Size(130, 23);
        this.cobVerwendungsart.TabIndex = 51;
        this.toolTip.SetToolTip(this.cobVerwendungsart, "Geben Sie an, ob genau (Fachzahl) oder bis zur (Gestellzahl) Ausbringmenge herges" +
        "tellt werden soll");
        this.cobVerwendungsart.SelectedIndexChanged += new System.EventHandler(this.cobVerwendungsart_SelectedIndexChanged);
        // 
        // laVerwendungsart
        // 
        this.laVerwendungsart.Location = new System.Drawing.Point(6, 136);
        this.laVerwendungsart.Name = "laVerwendungsart";
        this.laVerwendungsart.Size = new System.Drawing.Size(108, 23);
        this.laVerwendungsart.TabIndex = 50;
        this.laVerwendungsart.Text = "Verwendungsart";
        this.laVerwendungsart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.toolTip.SetToolTip(this.laVerwendungsart, "Geben Sie an, ob genau (Fachzahl) oder bis zur (Gestellzahl) Ausbringmenge herges" +
        "tellt werden soll");
        // 
        // tbAusbringmenge
        // 
        this.tbAusbringmenge.Location = new System.Drawing.Point(356, 136);
        this.tbAusbringmenge.MaxLength = 10;
        this.tbAusbringmenge.MinValue = 1;
        this.tbAusbringmenge.Name = "tbAusbringmenge";
        this.tbAusbringmenge.Size = new System.Drawing.Size(68, 21);
        this.tbAusbringmenge.TabIndex = 49;
        this.tbAusbringmenge.Value = 1;
        // 
        // laAusbringmenge
        // 
        this.laAusbringmenge.Location = new System.Drawing.Point(244, 136);
        this.laAusbringmenge.Name = "laAusbringmenge";
        this.laAusbringmenge.Size = new System.Drawing.Size(108, 23);
        this.laAusbringmenge.TabIndex = 48;
        this.laAusbringmenge.Text = "Ausbringmenge";
        this.laAusbringmenge.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // tbStatus
        // 
        this.tbStatus.BackColor = System.Drawing.Color.Beige;
        this.tbStatus.ForeColor = System.Drawing.SystemColors.ControlText;
        this.tbStatus.Location = new System.Drawing.Point(113, 226);
        this.tbStatus.MaxLength = 32767;
        this.tbStatus.Name = "tbStatus";
        this.tbStatus.Protected = true;
        this.tbStatus.ReadOnly = true;
        this.tbStatus.Size = new System.Drawing.Size(130, 21);
        this.tbStatus.TabIndex = 47;
        this.tbStatus.TabStop = false;
        // 
        // laLagerort
        // 
        this.laLagerort.Location = new System.Drawing.Point(8, 196);
        this.laLagerort.Name = "laLagerort";
        this.laLagerort.Size = new System.Drawing.Size(93, 23);
        this.laLagerort.TabIndex = 46;
        this.laLagerort.Text = "Lagerort";
        this.laLagerort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // ucLagerort
        // 
        this.ucLagerort.LagerAuswahlAusInventur = false;
        this.ucLagerort.Location = new System.Drawing.Point(113, 196);
        this.ucLagerort.Name = "ucLagerort";
        this.ucLagerort.Size = new System.Drawing.Size(311, 21);
        this.ucLagerort.TabIndex = 45;
        // 
        // ucWerkzeugbild
        // 
        this.ucWerkzeugbild.BackColor = System.Drawing.SystemColors.Window;
        this.ucWerkzeugbild.Cursor = System.Windows.Forms.Cursors.Hand;
        this.ucWerkzeugbild.ForeColor = System.Drawing.SystemColors.ControlText;
        this.ucWerkzeugbild.Größeändern = true;
        this.ucWerkzeugbild.ImageData = null;
        this.ucWerkzeugbild.Location = new System.Drawing.Point(432, 16);
        this.ucWerkzeugbild.Maxbreite = 152;
        this.ucWerkzeugbild.Maxhöhe = 201;
        this.ucWerkzeugbild.Name = "ucWerkzeugbild";
        this.ucWerkzeugbild.Protected = false;
        this.ucWerkzeugbild.Size = new System.Drawing.Size(152, 201);
        this.ucWerkzeugbild.TabIndex = 44;
        this.ucWerkzeugbild.Title = "Bild";
        this.toolTip.SetToolTip(this.ucWerkzeugbild, "Werkzeugbild");
        this.ucWerkzeugbild.Zentrieren = true;
        // 
        // ucWerkbereich
        // 
        this.ucWerkbereich.Location = new System.Drawing.Point(113, 166);
        this.ucWerkbereich.Name = "ucWerkbereich";
        this.ucWerkbereich.Size = new System.Drawing.Size(311, 22);
        this.ucWerkbereich.TabIndex = 43;
        // 
        // label15
        // 
        this.label15.Location = new System.Drawing.Point(8, 166);
        this.label15.Name = "label15";
        this.label15.Size = new System.Drawing.Size(93, 23);
        this.label15.TabIndex = 42;
        this.label15.Text = "Werkbereich";
        this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // label1
        // 
        this.label1.Location = new System.Drawing.Point(431, 226);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(62, 21);
        this.label1.TabIndex = 41;
        this.label1.Text = "bis";
        this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // dateGültigBis
        // 
        this.dateGültigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.dateGültigBis.Location = new System.Drawing.Point(496, 226);
        this.dateGültigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
        this.dateGültigBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
        this.dateGültigBis.Name = "dateGültigBis";
        this.dateGültigBis.Protected = true;
        this.dateGültigBis.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.dateGültigBis.Size = new System.Drawing.Size(88, 21);
        this.dateGültigBis.TabIndex = 40;
        this.dateGültigBis.TabStop = false;
        this.dateGültigBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
        this.dateGültigBis.Uhrzeitmöglich = false;
        // 
        // dateGültigVon
        // 
        this.dateGültigVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.dateGültigVon.Location = new System.Drawing.Point(338, 228);
        this.dateGültigVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
        this.dateGültigVon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
        this.dateGültigVon.Name = "dateGültigVon";
        this.dateGültigVon.Protected = true;
        this.dateGültigVon.Size = new System.Drawing.Size(88, 21);
        this.dateGültigVon.TabIndex = 39;
        this.dateGültigVon.TabStop = false;
        this.dateGültigVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
        this.dateGültigVon.Uhrzeitmöglich = false;
        // 
        // label3
        // 
        this.label3.Location = new System.Drawing.Point(242, 226);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(93, 23);
        this.label3.TabIndex = 38;
        this.label3.Text = "gesperrt von";
        this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // label8
        // 
        this.label8.Location = new System.Drawing.Point(8, 226);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(91, 23);
        this.label8.TabIndex = 37;
        this.label8.Text = "Status";
        this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // ucUntertyp
        // 
        this.ucUntertyp.Location = new System.Drawing.Point(113, 76);
        this.ucUntertyp.Name = "ucUntertyp";
        this.ucUntertyp.Protected = false;
        this.ucUntertyp.Size = new System.Drawing.Size(312, 21);
        this.ucUntertyp.TabIndex = 4;
        // 
        // label7
        // 
        this.label7.Location = new System.Drawing.Point(8, 76);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(93, 23);
        this.label7.TabIndex = 15;
        this.label7.Text = "Untertyp";
        this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // labBezeichnung
        // 
        this.labBezeichnung.Location = new System.Drawing.Point(8, 46);
        this.labBezeichnung.Name = "labBezeichnung";
        this.labBezeichnung.Size = new System.Drawing.Size(93, 23);
        this.labBezeichnung.TabIndex = 11;
        this.labBezeichnung.Text = "Bezeichnung";
        this.labBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // tbMatchCode
        // 
        this.tbMatchCode.BackColor = System.Drawing.SystemColors.Window;
        this.tbMatchCode.ForeColor = System.Drawing.SystemColors.ControlText;
        this.tbMatchCode.Location = new System.Drawing.Point(328, 16);
        this.tbMatchCode.MaxLength = 32767;
        this.tbMatchCode.Name = "tbMatchCode";
        this.tbMatchCode.Size = new System.Drawing.Size(96, 21);
        this.tbMatchCode.TabIndex = 2;
        this.tbMatchCode.Text = "zephirTextBox4";
        // 
        // tbSerienNummer
        // 
        this.tbSerienNummer.BackColor = System.Drawing.SystemColors.Window;
        this.tbSerienNummer.ForeColor = System.Drawing.SystemColors.ControlText;
        this.tbSerienNummer.Location = new System.Drawing.Point(113, 106);
        this.tbSerienNummer.MaxLength = 32767;
        this.tbSerienNummer.Name = "tbSerienNummer";
        this.tbSerienNummer.Size = new System.Drawing.Size(311, 21);
        this.tbSerienNummer.TabIndex = 5;
        this.tbSerienNummer.Text = "zephirTextBox3";
        // 
        // tbNummer
        // 
        this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
        this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
        this.tbNummer.Location = new System.Drawing.Point(113, 16);
        this.tbNummer.MaxLength = 32767;
        this.tbNummer.Name = "tbNummer";
        this.tbNummer.Size = new System.Drawing.Size(138, 21);
        this.tbNummer.TabIndex = 0;
        this.tbNummer.Text = "zephirTextBox1";
        // 
        // label2
        // 
        this.label2.Location = new System.Drawing.Point(8, 16);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(93, 23);
        this.label2.TabIndex = 7;
        this.label2.Text = "Nummer";
        this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // labSeriennummer
        // 
        this.labSeriennummer.Location = new System.Drawing.Point(6, 106);
        this.labSeriennummer.Name = "labSeriennummer";
        this.labSeriennummer.Size = new System.Drawing.Size(95, 23);
        this.labSeriennummer.TabIndex = 8;
        this.labSeriennummer.Text = "Serien-Nr.";
        this.labSeriennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // tbBezeichnung
        // 
        this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
        this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
        this.tbBezeichnung.Location = new System.Drawing.Point(113, 46);
        this.tbBezeichnung.MaxLength = 32767;
        this.tbBezeichnung.Name = "tbBezeichnung";
        this.tbBezeichnung.Size = new System.Drawing.Size(311, 21);
        this.tbBezeichnung.TabIndex = 1;
        this.tbBezeichnung.Text = "zephirTextBox2";
        // 
        // rtbBeschrbeibung
        // 
        this.rtbBeschrbeibung.AcceptsTab = true;
        this.rtbBeschrbeibung.BilderNichtMöglich = true;
        this.rtbBeschrbeibung.ForeColor = System.Drawing.SystemColors.ControlText;
        this.rtbBeschrbeibung.HideSelection = false;
        this.rtbBeschrbeibung.Location = new System.Drawing.Point(113, 256);
        this.rtbBeschrbeibung.Maxspeicherplatz = 0;
        this.rtbBeschrbeibung.Name = "rtbBeschrbeibung";
        this.rtbBeschrbeibung.Palette = null;
        this.rtbBeschrbeibung.Protected = false;
        this.rtbBeschrbeibung.Size = new System.Drawing.Size(471, 84);
        this.rtbBeschrbeibung.TabIndex = 7;
        this.rtbBeschrbeibung.TabStop = false;
        this.rtbBeschrbeibung.Text = "zephirRichTextBox2";
        // 
        // label12
        // 
        this.label12.Location = new System.Drawing.Point(8, 254);
        this.label12.Name = "label12";
        this.label12.Size = new System.Drawing.Size(91, 23);
        this.label12.TabIndex = 22;
        this.label12.Text = "Kurztext";
        this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // label65
        // 
        this.label65.Location = new System.Drawing.Point(250, 16);
        this.label65.Name = "label65";
        this.label65.Size = new System.Drawing.Size(75, 23);
        this.label65.TabIndex = 13;
        this.label65.Text = "Matchcode";
        this.label65.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // tabPageFaktura
        // 
        this.tabPageFaktura.Controls.Add(this.ucRessourcenkostenControl);
        this.tabPageFaktura.Controls.Add(this.groupBox4);
        this.tabPageFaktura.Location = new System.Drawing.Point(4, 24);
        this.tabPageFaktura.Name = "tabPageFaktura";
        this.tabPageFaktura.Size = new System.Drawing.Size(601, 624);
        this.tabPageFaktura.TabIndex = 1;
        this.tabPageFaktura.Text = "Kosten";
        this.tabPageFaktura.Visible = false;
        // 
        // ucRessourcenkostenControl
        // 
        this.ucRessourcenkostenControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.ucRessourcenkostenControl.Location = new System.Drawing.Point(0, 0);
        this.ucRessourcenkostenControl.Name = "ucRessourcenkostenControl";
        this.ucRessourcenkostenControl.Protected = false;
        this.ucRessourcenkostenControl.Ressource = null;
        this.ucRessourcenkostenControl.Size = new System.Drawing.Size(598, 472);
        this.ucRessourcenkostenControl.TabIndex = 5;
        // 
        // groupBox4
        // 
        this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.groupBox4.Controls.Add(this.ucVorlaufBestellung);
        this.groupBox4.Controls.Add(this.label40);
        this.groupBox4.Controls.Add(this.ucVorlaufBereitstellung);
        this.groupBox4.Controls.Add(this.label39);
        this.groupBox4.Location = new System.Drawing.Point(0, 475);
        this.groupBox4.Name = "groupBox4";
        this.groupBox4.Size = new System.Drawing.Size(598, 64);
        this.groupBox4.TabIndex = 4;
        this.groupBox4.TabStop = false;
        this.groupBox4.Text = "Vorlaufzeiten";
        // 
        // ucVorlaufBestellung
        // 
        this.ucVorlaufBestellung.ComboboxProtected = false;
        this.ucVorlaufBestellung.EinheitenListe = null;
        this.ucVorlaufBestellung.Location = new System.Drawing.Point(430, 26);
        this.ucVorlaufBestellung.Name = "ucVorlaufBestellung";
        this.ucVorlaufBestellung.Protected = false;
        this.ucVorlaufBestellung.Size = new System.Drawing.Size(152, 24);
        this.ucVorlaufBestellung.TabIndex = 1;
        this.ucVorlaufBestellung.TbWertForeColor = System.Drawing.SystemColors.ControlText;
        this.ucVorlaufBestellung.TextboxProtected = false;
        this.ucVorlaufBestellung.TextboxProtectedSperre = false;
        // 
        // label40
        // 
        this.label40.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        this.label40.Location = new System.Drawing.Point(303, 24);
        this.label40.Name = "label40";
        this.label40.Size = new System.Drawing.Size(120, 24);
        this.label40.TabIndex = 27;
        this.label40.Text = "Vorlauf Bestellung";
        this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // ucVorlaufBereitstellung
        // 
        this.ucVorlaufBereitstellung.ComboboxProtected = false;
        this.ucVorlaufBereitstellung.EinheitenListe = null;
        this.ucVorlaufBereitstellung.Location = new System.Drawing.Point(132, 24);
        this.ucVorlaufBereitstellung.Name = "ucVorlaufBereitstellung";
        this.ucVorlaufBereitstellung.Protected = false;
        this.ucVorlaufBereitstellung.Size = new System.Drawing.Size(152, 24);
        this.ucVorlaufBereitstellung.TabIndex = 0;
        this.ucVorlaufBereitstellung.TbWertForeColor = System.Drawing.SystemColors.ControlText;
        this.ucVorlaufBereitstellung.TextboxProtected = false;
        this.ucVorlaufBereitstellung.TextboxProtectedSperre = false;
        // 
        // label39
        // 
        this.label39.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        this.label39.Location = new System.Drawing.Point(8, 24);
        this.label39.Name = "label39";
        this.label39.Size = new System.Drawing.Size(128, 24);
        this.label39.TabIndex = 25;
        this.label39.Text = "Vorlauf Bereitstellung";
        this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // tabDokumente
        // 
        this.tabDokumente.Controls.Add(this.groupBox2);
        this.tabDokumente.Location = new System.Drawing.Point(4, 24);
        this.tabDokumente.Name = "tabDokumente";
        this.tabDokumente.Size = new System.Drawing.Size(601, 624);
        this.tabDokumente.TabIndex = 3;
        this.tabDokumente.Text = "Dokumente";
        // 
        // groupBox2
        // 
        this.groupBox2.Controls.Add(this.docControl);
        this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.groupBox2.Location = new System.Drawing.Point(0, 0);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.Size = new System.Drawing.Size(601, 624);
        this.groupBox2.TabIndex = 1;
        this.groupBox2.TabStop = false;
        // 
        // docControl
        // 
        this.docControl.Activated = false;
        this.docControl.DocDataTable = null;
        this.docControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.docControl.HalfProtected = false;
        this.docControl.Location = new System.Drawing.Point(3, 17);
        this.docControl.Name = "docControl";
        this.docControl.Protected = false;
        this.docControl.RootName = null;
        this.docControl.Size = new System.Drawing.Size(595, 604);
        this.docControl.TabIndex = 0;
        this.docControl.TableName = null;
        // 
        // tabPageInfo
        // 
        this.tabPageInfo.Controls.Add(this.ucMeldung);
        this.tabPageInfo.Location = new System.Drawing.Point(4, 24);
        this.tabPageInfo.Name = "tabPageInfo";
        this.tabPageInfo.Size = new System.Drawing.Size(601, 624);
        this.tabPageInfo.TabIndex = 2;
        this.tabPageInfo.Text = "Wartung";
        this.tabPageInfo.Visible = false;
        // 
        // ucMeldung
        // 
        this.ucMeldung.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ucMeldung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.ucMeldung.Location = new System.Drawing.Point(0, 0);
        this.ucMeldung.Name = "ucMeldung";
        this.ucMeldung.Size = new System.Drawing.Size(601, 624);
        this.ucMeldung.TabIndex = 0;
        // 
        // tabAufträge
        // 
        this.tabAufträge.Controls.Add(this.ucAuftragsverfolgung);
        this.tabAufträge.Location = new System.Drawing.Point(4, 24);
        this.tabAufträge.Name = "tabAufträge";
        this.tabAufträge.Size = new System.Drawing.Size(601, 624);
        this.tabAufträge.TabIndex = 4;
        this.tabAufträge.Text = "Aufträge";
        // 
        // ucAuftragsverfolgung
        // 
        this.ucAuftragsverfolgung.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ucAuftragsverfolgung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
        this.ucAuftragsverfolgung.Location = new System.Drawing.Point(0, 0);
        this.ucAuftragsverfolgung.Name = "ucAuftragsverfolgung";
        this.ucAuftragsverfolgung.Protected = false;
        this.ucAuftragsverfolgung.Ressource = null;
        this.ucAuftragsverfolgung.Size = new System.Drawing.Size(601, 624);
        this.ucAuftragsverfolgung.TabIndex = 2;
        // 
        // tabPageArtikel
        // 
        this.tabPageArtikel.BackColor = System.Drawing.SystemColors.Control;
        this.tabPageArtikel.Controls.Add(this.dummypanel1);
        this.tabPageArtikel.Location = new System.Drawing.Point(4, 24);
        this.tabPageArtikel.Name = "tabPageArtikel";
        this.tabPageArtikel.Size = new System.Drawing.Size(601, 624);
        this.tabPageArtikel.TabIndex = 5;
        this.tabPageArtikel.Text = "Artikel";
        // 
        // dummypanel1
        // 
        this.dummypanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dummypanel1.Location = new System.Drawing.Point(0, 0);
        this.dummypanel1.Name = "dummypanel1";
        this.dummypanel1.Size = new System.Drawing.Size(601, 624);
        this.dummypanel1.TabIndex = 2;
        // 
        // imageList1
        // 
        this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
        this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
        this.imageList1.Images.SetKeyName(0, "bild.gif");
        // 
        // tsMeldung
        // 
        this.tsMeldung.AutoSize = false;
        this.tsMeldung.Image = ((System.Drawing.Image)(resources.GetObject("tsMeldung.Image")));
        this.tsMeldung.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
        this.tsMeldung.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.tsMeldung.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsMeldung.Name = "tsMeldung";
        this.tsMeldung.Size = new System.Drawing.Size(70, 36);
        this.tsMeldung.Text = "Meldungen";
        this.tsMeldung.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        this.tsMeldung.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
        // 
        // werkzeugeSuchPanel1
        // 
        this.werkzeugeSuchPanel1.AutomatischeSuche = true;
        this.werkzeugeSuchPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.werkzeugeSuchPanel1.Location = new System.Drawing.Point(0, 45);
        this.werkzeugeSuchPanel1.MinimumSize = new System.Drawing.Size(380, 616);
        this.werkzeugeSuchPanel1.Name = "werkzeugeSuchPanel1";
        this.werkzeugeSuchPanel1.ProtectedSperre = true;
        this.werkzeugeSuchPanel1.Size = new System.Drawing.Size(388, 616);
        this.werkzeugeSuchPanel1.SucheBeimStart = true;
        this.werkzeugeSuchPanel1.TabIndex = 49;
        // 
        // tsWSSR
        // 
        this.tsWSSR.AutoSize = false;
        this.tsWSSR.Image = ((System.Drawing.Image)(resources.GetObject("tsWSSR.Image")));
        this.tsWSSR.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
        this.tsWSSR.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.tsWSSR.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsWSSR.Name = "tsWSSR";
        this.tsWSSR.Size = new System.Drawing.Size(70, 36);
        this.tsWSSR.Text = "MKSR";
        this.tsWSSR.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
        this.tsWSSR.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
        this.tsWSSR.ToolTipText = "Öffnet die Maschinenkostensatzrechnung";
        // 
        // WerkzeugeFormular
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.ClientSize = new System.Drawing.Size(1018, 697);
        this.Controls.Add(this.werkzeugeSuchPanel1);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MinimumSize = new System.Drawing.Size(1034, 735);
        this.Name = "WerkzeugeFormular";
        this.Text = "Werkzeug";
        this.Controls.SetChildIndex(this.panelDetails, 0);
        this.Controls.SetChildIndex(this.splitterDetails, 0);
        this.Controls.SetChildIndex(this.buttonpanel, 0);
        this.Controls.SetChildIndex(this.werkzeugeSuchPanel1, 0);
        this.panelDetails.ResumeLayout(false);
        this.splitterDetails.ResumeLayout(false);
        this.buttonpanel.ResumeLayout(false);
        this.tabControl2.ResumeLayout(false);
        this.tabPageStammdaten.ResumeLayout(false);
        this.groupBox3.ResumeLayout(false);
        this.groupBox3.PerformLayout();
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.tabPageFaktura.ResumeLayout(false);
        this.groupBox4.ResumeLayout(false);
        this.tabDokumente.ResumeLayout(false);
        this.groupBox2.ResumeLayout(false);
        this.tabPageInfo.ResumeLayout(false);
        this.tabAufträge.ResumeLayout(false);
        this.tabPageArtikel.ResumeLayout(false);
        this.ResumeLayout(false);

    }


    #endregion
}
