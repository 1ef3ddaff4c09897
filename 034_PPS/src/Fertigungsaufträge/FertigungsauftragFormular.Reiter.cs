using System;
using System.Drawing;
using System.Windows.Forms;
using CallaTia;

#pragma warning disable CS1591 // No XML comment warnings

namespace PPS.Fertigungsaufträge
    {
    /// <summary>
    /// Summary description for Fertigungsauftrag.
    /// </summary>
    public partial class FertigungsauftragFormular : WindowsControlLibrary.Base.ZephirBaseForm3, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.IFertigungsauftragGetter
        {
#if false // FertigungsauftragFormular.cs declares these members
        #region Fields

        /// <summary>
        /// Die Lizenz für dieses Formular.
        /// </summary>
        private Lizenz lizenz;

        /// <summary>Der aktuelle Fertigungsauftrag.</summary>
        private Fertigungsauftrag aktAuftrag;
        /// <summary>Wird nur einmalig konfiguriert, danach einfach Activate() ohne Initialize().</summary>
        private bool docControlGeladen;

        private System.ComponentModel.IContainer components;

        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private System.Windows.Forms.TabPage tabStammdaten;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcMehrsprachentexte;
        private System.Windows.Forms.GroupBox gbMenge;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splitFaktura;
        private System.Windows.Forms.GroupBox gbZeitenKosten;
        private System.Windows.Forms.TabPage tabLager;
        public PPS.Fertigungsaufträge.FertigungsauftragSuchPanel ucSuchPanel;
        private bool lvBGLagerGeladen;
        private System.Windows.Forms.TabPage tabDokumente;
        private System.Windows.Forms.GroupBox groupBox4;
        private WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl docControl;
        private System.Windows.Forms.TabPage tabBDE;
        private System.Windows.Forms.TabPage tabBemerkungen;
        private WindowsControlLibrary.SpecialControls.MehrsprachenTextTab tabmsBemerkungen;
        private bool lvHistoryGeladen;
        private WindowsControlLibrary.BaseControls.ZephirSplitter spZeiterfassung;
        private System.Windows.Forms.TabPage tabKurztext;
        private System.Windows.Forms.TabPage tabLangtext;
        private WindowsControlLibrary.SpecialControls.MehrsprachenTextTab tabmsKurztext;
        private WindowsControlLibrary.SpecialControls.MehrsprachenTextTab tabmsLangtext;
        #endregion Konstanten und Variablen

        #region Form Designer
        private bool lvNummernGeladen = false;
        private FertigungsauftragZeiterfassungPanel ucZeiterfassung;

        #endregion Form Designer


        #region Eigene Eigenschaften

        /// <summary>
        /// Zeigt das ListView mit den Fertigungsaufträgen.
        /// </summary>
        public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView => ucSuchPanel.ActiveListView;

        #endregion Eigene Eigenschaften
#endif

        /// <summary>
        /// Ermittelt die Aktion zur gedrückten Taste.
        /// </summary>
        /// <param name="KD">Die gedrückten Tasten.</param>
        /// <returns>Die zugeordnete Aktion.</returns>
        private Enumerations.eKCO_FA_F SelectKeyDruckCase(Keys KD)
            {
            if(KD == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Archivierung))
                return Enumerations.eKCO_FA_F.FunktionArchivieren;
            else if(KD == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.DruckMaterialliste))
                return Enumerations.eKCO_FA_F.DruckMaterial;
            else if(KD == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.DruckDurchlauf))
                return Enumerations.eKCO_FA_F.DruckDurchlauf;
            else if(KD == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.DruckLohn))
                return Enumerations.eKCO_FA_F.DruckLohn;
            else if(KD == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Schnelldruck))
                return Enumerations.eKCO_FA_F.Schnelldruck;
            else if(KD == (Keys.Control | Keys.Alt | Keys.D8)) // Schnelldruck + Lohnscheine: Strg+Alt+8.
                return Enumerations.eKCO_FA_F.Schnelldruck_Lohnschein;
            else if(KD == (Keys.Control | Keys.Alt | Keys.D0)) // Schnelldruck + ProduktionsDLScheine: Strg+Alt+0.
                return Enumerations.eKCO_FA_F.Schnelldruck_ProdDLSchein;
            else if(KD == (Keys.Control | Keys.Alt | Keys.D9)) // Etikettendruck
                return Enumerations.eKCO_FA_F.Schnelldruck_EtikettenDruck;
            else if(KD == (Keys.Control | Keys.Alt | Keys.D7)) // Materialliste
                return Enumerations.eKCO_FA_F.Schnelldruck_MaterialListe;
            else if(KD == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.ArchAuftrag))
                return Enumerations.eKCO_FA_F.AuftragArchivieren;

            return Enumerations.eKCO_FA_F.None;
            }

        /// <summary>
        /// Rechenalgorithmus zur Anpassung der Größe der GBs im Leistungsreiter
        /// so dass alle auf einmal sichtbar sind.
        /// </summary>
        private void tcFormular_Resize(object sender, EventArgs e)
            {
            // The 260 and 200 pixel margins leave room below the quantity and time/cost group
            // boxes; each box only shrinks once the tab control gets shorter than its splitter
            // position, and never below 70 pixels. Example: a tab control 300 high gives max(70,
            // 40) = 70 for the quantity box.
            if(tcFormular.Height - 260 < splitFaktura.Location.Y)
                {
                gbMenge.Size = new Size(gbMenge.Size.Width, Math.Max(70, tcFormular.Height - 260));
                }
            if(tcFormular.Height - 200 < spZeiterfassung.Location.Y)
                {
                // The width is taken from groupBox4, not from gbZeitenKosten itself, and the
                // height also subtracts groupBox4's height plus 16 pixels of spacing.
                gbZeitenKosten.Size = new Size(groupBox4.Size.Width, Math.Max(70, tcFormular.Height - (200 + 16) - groupBox4.Size.Height));
                }
            }

        /// <summary>
        /// Behandelt den Wechsel der Tabs im Tabcontrol
        /// </summary>
        private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
            {
            // This records whether this call started the progress dialog, so the finally block
            // only closes a dialog it opened itself, including when loading throws.
            bool ladebalken = false;
            try
                {
                if(tcFormular.SelectedTab == tabStammdaten)
                    { // Tab Stammdaten
                    // This line is reached only when the Stammdaten tab is selected; the other
                    // tabs load their data lazily behind the loaded flags.
                    ucSuchPanel.ActiveListView.Focus();
                    }
                if(tcFormular.SelectedTab == tabBDE)
                    { // Tab Zeiterfassung
                    // Time recording is recalculated on every switch to this tab, but the history
                    // list loads only once until a filter change clears lvHistoryGeladen.
                    ucZeiterfassung.ZeiterfassungBerechnen();
                    if(lvHistoryGeladen == false)
                        {
                        // If a progress dialog is already running, none is started, but the
                        // history is still loaded.
                        if(WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.Status == WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogStatus.DialogNotActive)
                            { // kein erneutes Starten eine bereits laufenden Ladebalkens.
                            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.StartProgressbar(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungsauftrag wird geladen..."));
                            ladebalken = true;
                            }
                        UpdateHistory();
                        // The flag is set only after UpdateHistory returns, so an exception leaves
                        // it false and the next switch to the tab tries again.
                        lvHistoryGeladen = true;
                        }
                    }
                if(tcFormular.SelectedTab == tabDokumente)
                    { // Tab Dokumente
                    // Documents load once per docControlGeladen reset; without a current order or
                    // main position the tab stays empty and the flag stays false, so a later
                    // switch tries again.
                    if(docControlGeladen == false && aktAuftrag != null && aktAuftrag.HauptPosition != null)
                        {
                        WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad pfad = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(user);
                        // The control is emptied before the three Initialize/Activate pairs, so
                        // the order, technology and article documents are added together without
                        // old entries.
                        docControl.Empty();

                        PPS.Planung.Technologien.Technologie tech = aktAuftrag.Technologie;
                        WaWi.Artikel.Artikelstamm.Artikel artikel = aktAuftrag.HauptPosition.WaWiArtikel;
                        WaWi.Artikel.Artikelstamm.BasisArtikel baArt = artikel?.BasisArtikel;
                        string techStr = " (" + WindowsControlLibrary.Globalization.Sprachtools.Translate("Technologie") + ")";
                        string artStr = " (" + WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikel") + ")";

                        docControl.Initialize("FertigungsDokumente");
                        // Each Initialize must come right before its Activate; the last argument
                        // is false only for the order's own documents and true for the technology
                        // and article documents.
                        docControl.Activate(aktAuftrag.ID, aktAuftrag.VolleNummer, pfad.PPS_Fertigung, 1, false);

                        if(tech != null)
                            {
                            docControl.Initialize("TechnologieDokumente");
                            docControl.Activate(tech.GetStammtechnologieID(), tech.Nummer + " " + techStr, pfad.Artikel, 1, true);
                            }
                        if(artikel != null)
                            {
                            docControl.Initialize("ArtikelDokumente");
                            // baArt comes from artikel with a null check, but here it is used
                            // unchecked, so it must not be null whenever artikel is set.
                            docControl.Activate(baArt.ArtikelID, artikel.Artikelnummer + " " + artStr, pfad.Artikel, 1, true);
                            }
                        docControlGeladen = true;
                        ucSuchPanel.ActiveListView.Focus();
                        }
                    }
                if(tcFormular.SelectedTab == tabLager)
                    { //Tab Nummern/Chargen/Lager
                    // Stock and serial numbers keep separate flags, so a failure in one reload
                    // does not repeat the part that already loaded.
                    if(lvBGLagerGeladen == false || lvNummernGeladen == false)
                        {
                        if(WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.Status == WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogStatus.DialogNotActive)
                            { // kein erneutes Starten eine bereits laufenden Ladebalkens.
                            WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.StartProgressbar(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Fertigungsauftrag wird geladen..."));
                            ladebalken = true;
                            }
                        if(lvBGLagerGeladen == false)
                            {
                            UpdateLager();
                            lvBGLagerGeladen = true;
                            }
                        if(lvNummernGeladen == false)
                            {
                            UpdateNummern();
                            lvNummernGeladen = true;
                            }
                        ucSuchPanel.ActiveListView.Focus();
                        }
                    }
                }
            finally
                {
                if(ladebalken)
                    WindowsControlLibrary.SpecialControls.ProgressDialoge.ProgressDialogAsync.DisposeProgressbar();
                }
            }
        /// <summary>
        /// Behandelt den Wechsel der Mehrsprachen-Tabs im TabControlMehrsprachentexte
        /// </summary>
        private void tcMehrsprachentexte_SelectedIndexChanged(object sender, EventArgs e)
            {
            if(tcMehrsprachentexte.SelectedTab == tabKurztext)
                { //Kurztext
                // The ?. covers a missing order as well as a current order with no Technologie.
                tabmsKurztext.MehrsprachenText = aktAuftrag?.Technologie?.KurzBeschreibung;
                }
            if(tcMehrsprachentexte.SelectedTab == tabLangtext)
                { //Langtext
                tabmsLangtext.MehrsprachenText = aktAuftrag?.Technologie?.LangBeschreibung;
                }
            if(tcMehrsprachentexte.SelectedTab == tabBemerkungen)
                {//Bemerkungen
                tabmsBemerkungen.MehrsprachenText = aktAuftrag?.LangText;
                }
            }

        /// <summary>
        /// Löst die Events für die Anzeigen der Werte der Übersicht im Zeiterfassungspanel aus.
        /// </summary>
        private void ucFilterPersonal_AuswahlGeändert(object sender, EventArgs e)
            {
            // Clearing the flag and calling the tab handler reloads the history, but only while
            // the time-recording tab is selected; otherwise the reload happens on the next switch
            // to it.
            lvHistoryGeladen = false;
            // Passing null sender and args is valid because the handler ignores both.
            this.tcFormular_SelectedIndexChanged(null, null);
            }

        /// <summary>
        /// Löst die Events für die Anzeigen der Werte der Übersicht im Zeiterfassungspanel aus.
        /// </summary>
        private void ucHistoryMaschine_AuswahlGeändert(object sender, EventArgs e)
            {
            lvHistoryGeladen = false;
            this.tcFormular_SelectedIndexChanged(null, null);
            }

        /// <summary>
        /// Gibt die Lizenz und die verwendeten Ressourcen frei.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            // The licence is released whether disposing is true or false and then set to null, so
            // a second Dispose call does not close it twice.
            if(lizenz != null)
                {
                Lizenzen.CloseLicense(lizenz);
                lizenz = null;
                }

            // Managed components are disposed only on an explicit Dispose, not from a finalizer.
            if(disposing)
                {
                if(components != null)
                    {
                    components.Dispose();
                    }
                }

            base.Dispose(disposing);
            }
        }
    }
