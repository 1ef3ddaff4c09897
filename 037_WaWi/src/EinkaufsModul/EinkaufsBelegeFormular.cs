/*
 * Shows purchasing documents in a search panel and lets the user create new ones by type, through
 * the New menu, configured keys and a "Funktionen" toolbar drop-down, or archive the selected one.
 * One constructor opens it to pick source documents for transfer into a target document:
 * BelegFilterAnwenden narrows the panel's tabs, and an optional handler probes the edit lock of
 * each picked document. The other constructor opens it for browsing with a preselected document.
 * Creating a Liefervereinbarung first checks the supplier against the kunden rows flagged
 * bAuftragssperre=1. Archiving can extend to linked documents, whose IDs come from the UNION query
 * built by IDsVonFolgeBelegeFinden, and stops at the first linked document that is not complete.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using BelegeModul;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;
using Stammdaten;
using WindowsControlLibrary.SpecialControls;

namespace EinkaufsModul
{
    /// <summary>
    /// Beinhaltet die gemeinsamen Funktionalität für Auftragseingang, -ausgang, etc.
    /// </summary>
    public class EinkaufsBelegeFormular : BelegeModul.BelegeFormularBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Search panel for purchasing documents. It is handed to the base class through the
        /// SuchPanel property, so ucSuchPanel and SuchPanel are the same object.
        /// </summary>
        private EinkaufsBelegeSuchPanel ucSuchPanel;

        //Zusätzliche Menüpunkte

        private System.Windows.Forms.MenuItem miBestellung;

        /// <summary>
        /// The New menu items get their Index values in InitializeComponent, and those values must
        /// match their order in the AddRange call on NeuMenu.
        /// </summary>
        private System.Windows.Forms.MenuItem miWareneingang;
        /// <summary>
        /// Separator entry (Text "-") after the first two items of the New menu.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem3;

        /// <summary>
        /// Its menu text is "Rechnung", and the click handler creates a BelegTyp.Rechnung.
        /// </summary>
        private System.Windows.Forms.MenuItem miEingangsrechnung;
        /// <summary>
        /// Created with BelegTyp.Warenrückgabe, through its menu item, the Alt7 shortcut or the key
        /// set up for CreateBelegWarenrückgabe.
        /// </summary>
        private System.Windows.Forms.MenuItem miWarenrückgabe;
        /// <summary>
        /// Created with BelegTyp.Gutschrift. The key lookup in ProcessCmdKey uses the action name
        /// CreateBelegGutschrif as it stands.
        /// </summary>
        private System.Windows.Forms.MenuItem miGutschrift;
        /// <summary>
        /// Enabled again each time the New menu opens, from the EinlagerungErzeugen setting.
        /// </summary>
        private System.Windows.Forms.MenuItem miEinlagerung;
        /// <summary>
        /// Its menu text is "Proformarechnung", but the click handler creates a
        /// BelegTyp.Flexrechnung.
        /// </summary>
        private System.Windows.Forms.MenuItem miProformarechnung;
        /// <summary>
        /// Separator before the return-related entries of the New menu.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem1;
        /// <summary>
        /// Creates a BelegTyp.Rückgabeauftrag.
        /// </summary>
        private System.Windows.Forms.MenuItem miRückgabeauftrag;
        /// <summary>
        /// Creates a BelegTyp.Abrufbestellung. Its menu shortcut is Alt9.
        /// </summary>
        private System.Windows.Forms.MenuItem miAbrufbestellung;
        /// <summary>
        /// Separator before the BS-related entries (Rüstschein BS, Beistelllieferschein,
        /// Verbrauchsmeldung).
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem2;
        /// <summary>
        /// First entry of the New menu (Index 0). It creates a BelegTyp.Preisanfrage with no
        /// supplier block check.
        /// </summary>
        private System.Windows.Forms.MenuItem miPreisanfrage;
        /// <summary>
        /// Creates a BelegTyp.Rüstschein. It shares the RüstscheinErzeugen enable flag with
        /// miRüstscheinLBS.
        /// </summary>
        private System.Windows.Forms.MenuItem miRüstscheinWR;
        /// <summary>
        /// Creates a BelegTyp.RüstscheinLbs. ProcessCmdKey has no key action for it and the menu
        /// item has no shortcut.
        /// </summary>
        private System.Windows.Forms.MenuItem miRüstscheinLBS;
        /// <summary>
        /// Creates a BelegTyp.Beistelllieferschein. It is reached only through the menu or its
        /// CtrlB menu shortcut, not through ProcessCmdKey.
        /// </summary>
        private System.Windows.Forms.MenuItem miBeistelllieferschein;
        /// <summary>
        /// Creates a BelegTyp.Verbrauchsmeldung. It is reached through the menu or its CtrlL menu
        /// shortcut.
        /// </summary>
        private System.Windows.Forms.MenuItem miVerbrauchsmeldungLBS;
        /// <summary>
        /// Its menu text is "Stornierung" and it creates a BelegTyp.Stornobestellung. It has no
        /// shortcut and no key action.
        /// </summary>
        private System.Windows.Forms.MenuItem miStornobestellung;
        /// <summary>
        /// Holds three icons. InitEK copies them into the shared toolbar image list: indices 0 and
        /// 1 go into imgIdx1 and imgIdx2, and index 2 becomes the icon of the Funktionen button.
        /// </summary>
        private ImageList imageList3;

        /// <summary>
        /// Der ausgewählte Beleg, neu zeichne bei Änderung
        /// </summary>
        private IBeleg mAusgewaehlterBeleg;

        /// <summary>
        /// Created in code by InitEK rather than by the designer. OnToolbarButtonClick compares
        /// against it to open its drop-down menu by hand.
        /// </summary>
        private ToolBarButton buFunktionen;

        #region Designer implementierter Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components such as imageList3 are released only on an explicit Dispose
            // (disposing is true), not from the finalizer path.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            // Always forwarded so the base form releases its own controls, whatever the value of
            // disposing.
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EinkaufsBelegeFormular));
            this.miPreisanfrage = new System.Windows.Forms.MenuItem();
            this.miBestellung = new System.Windows.Forms.MenuItem();
            this.miWareneingang = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.miEingangsrechnung = new System.Windows.Forms.MenuItem();
            this.miWarenrückgabe = new System.Windows.Forms.MenuItem();
            this.miGutschrift = new System.Windows.Forms.MenuItem();
            this.miEinlagerung = new System.Windows.Forms.MenuItem();
            this.miProformarechnung = new System.Windows.Forms.MenuItem();
            this.ucSuchPanel = new EinkaufsModul.EinkaufsBelegeSuchPanel();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miRückgabeauftrag = new System.Windows.Forms.MenuItem();
            this.miAbrufbestellung = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.miRüstscheinWR = new System.Windows.Forms.MenuItem();
            this.miRüstscheinLBS = new System.Windows.Forms.MenuItem();
            this.miBeistelllieferschein = new System.Windows.Forms.MenuItem();
            this.miVerbrauchsmeldungLBS = new System.Windows.Forms.MenuItem();
            this.miStornobestellung = new System.Windows.Forms.MenuItem();
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // NeuMenu
            // 
            this.NeuMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miPreisanfrage,
            this.miAbrufbestellung,
            this.menuItem3,
            this.miBestellung,
            this.miProformarechnung,
            this.miWareneingang,
            this.miEinlagerung,
            this.miEingangsrechnung,
            this.miStornobestellung,
            this.menuItem2,
            this.miRüstscheinLBS,
            this.miBeistelllieferschein,
            this.miVerbrauchsmeldungLBS,
            this.menuItem1,
            this.miRückgabeauftrag,
            this.miRüstscheinWR,
            this.miWarenrückgabe,
            this.miGutschrift});
            this.NeuMenu.Popup += new System.EventHandler(this.NeuMenu_Popup);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(240, 640);
            this.buAbbrechen.Size = new System.Drawing.Size(96, 26);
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
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(1008, 50);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(344, 640);
            this.buErweitern.Size = new System.Drawing.Size(32, 26);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(144, 640);
            this.buOK.Size = new System.Drawing.Size(87, 26);
            // 
            // miPreisanfrage
            // 
            this.miPreisanfrage.Index = 0;
            this.miPreisanfrage.Shortcut = System.Windows.Forms.Shortcut.Alt0;
            this.miPreisanfrage.Text = "Preisanfrage";
            this.miPreisanfrage.Click += new System.EventHandler(this.miPreisanfrage_Click);
            // 
            // miBestellung
            // 
            this.miBestellung.Index = 3;
            this.miBestellung.Shortcut = System.Windows.Forms.Shortcut.Alt1;
            this.miBestellung.Text = "Bestellung";
            this.miBestellung.Click += new System.EventHandler(this.miBestellung_Click);
            // 
            // miWareneingang
            // 
            this.miWareneingang.Index = 5;
            this.miWareneingang.Shortcut = System.Windows.Forms.Shortcut.Alt2;
            this.miWareneingang.Text = "Wareneingang";
            this.miWareneingang.Click += new System.EventHandler(this.miWareneingang_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "-";
            // 
            // miEingangsrechnung
            // 
            this.miEingangsrechnung.Index = 7;
            this.miEingangsrechnung.Shortcut = System.Windows.Forms.Shortcut.Alt5;
            this.miEingangsrechnung.Text = "Rechnung";
            this.miEingangsrechnung.Click += new System.EventHandler(this.miEingangsrechnung_Click);
            // 
            // miWarenrückgabe
            // 
            this.miWarenrückgabe.Index = 16;
            this.miWarenrückgabe.Shortcut = System.Windows.Forms.Shortcut.Alt7;
            this.miWarenrückgabe.Text = "Warenrückgabe";
            this.miWarenrückgabe.Click += new System.EventHandler(this.miWarenrückgabe_Click);
            // 
            // miGutschrift
            // 
            this.miGutschrift.Index = 17;
            this.miGutschrift.Shortcut = System.Windows.Forms.Shortcut.Alt8;
            this.miGutschrift.Text = "Gutschrift";
            this.miGutschrift.Click += new System.EventHandler(this.miGutschrift_Click);
            // 
            // miEinlagerung
            // 
            this.miEinlagerung.Index = 6;
            this.miEinlagerung.Shortcut = System.Windows.Forms.Shortcut.Alt3;
            this.miEinlagerung.Text = "Einlagerung";
            this.miEinlagerung.Click += new System.EventHandler(this.miEinlagerung_Click);
            // 
            // miProformarechnung
            // 
            this.miProformarechnung.Index = 4;
            this.miProformarechnung.Shortcut = System.Windows.Forms.Shortcut.Alt4;
            this.miProformarechnung.Text = "Proformarechnung";
            this.miProformarechnung.Click += new System.EventHandler(this.miProformarechnung_Click);
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(376, 584);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 46;
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 13;
            this.menuItem1.Text = "-";
            // 
            // miRückgabeauftrag
            // 
            this.miRückgabeauftrag.Index = 14;
            this.miRückgabeauftrag.Shortcut = System.Windows.Forms.Shortcut.Alt6;
            this.miRückgabeauftrag.Text = "Rückgabeauftrag";
            this.miRückgabeauftrag.Click += new System.EventHandler(this.miRückgabeauftrag_Click);
            // 
            // miAbrufbestellung
            // 
            this.miAbrufbestellung.Index = 1;
            this.miAbrufbestellung.Shortcut = System.Windows.Forms.Shortcut.Alt9;
            this.miAbrufbestellung.Text = "Abrufbestellung";
            this.miAbrufbestellung.Click += new System.EventHandler(this.miAbrufbestellung_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 9;
            this.menuItem2.Text = "-";
            // 
            // miRüstscheinWR
            // 
            this.miRüstscheinWR.Index = 15;
            this.miRüstscheinWR.Text = "Rüstschein WR";
            this.miRüstscheinWR.Click += new System.EventHandler(this.miRüstscheinWR_Click);
            // 
            // miRüstscheinLBS
            // 
            this.miRüstscheinLBS.Index = 10;
            this.miRüstscheinLBS.Text = "Rüstschein BS";
            this.miRüstscheinLBS.Click += new System.EventHandler(this.miRüstscheinLBS_Click);
            // 
            // miBeistelllieferschein
            // 
            this.miBeistelllieferschein.Index = 11;
            this.miBeistelllieferschein.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
            this.miBeistelllieferschein.Text = "Beistelllieferschein";
            this.miBeistelllieferschein.Click += new System.EventHandler(this.miBeistelllieferschein_Click);
            // 
            // miVerbrauchsmeldungLBS
            // 
            this.miVerbrauchsmeldungLBS.Index = 12;
            this.miVerbrauchsmeldungLBS.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
            this.miVerbrauchsmeldungLBS.Text = "Verbrauchsmeldung";
            this.miVerbrauchsmeldungLBS.Click += new System.EventHandler(this.miVerbrauchsmeldungLBS_Click);
            // 
            // miStornobestellung
            // 
            this.miStornobestellung.Index = 8;
            this.miStornobestellung.Text = "Stornierung";
            this.miStornobestellung.Click += new System.EventHandler(this.miStornobestellung_Click);
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "");
            this.imageList3.Images.SetKeyName(1, "");
            this.imageList3.Images.SetKeyName(2, "");
            // 
            // EinkaufsBelegeFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1008, 673);
            this.Controls.Add(this.ucSuchPanel);
            this.Name = "EinkaufsBelegeFormular";
            this.Text = "Einkaufsbelege";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion

        /// <summary>
        /// Öffnet das Fenster ohne Vorauswahl auf der Belegseite
        /// </summary>
        public EinkaufsBelegeFormular() : this(false, string.Empty, BelegTyp.Zero) { }

        /// <summary>
        /// Öffnet das Fenster zur Überführung in den angegebenen Zielbeleg
        /// </summary>
        /// <param name="zielBeleg">der Zielbeleg der Überführung</param>
        /// <param name="belegSperren">zeigt an ob der ausgewählte Beleg auf Sperre geprüft werden soll</param>
        public EinkaufsBelegeFormular(IBeleg zielBeleg, bool belegSperren) : base(zielBeleg, LizenzTyp.Einkauf, "0B")
        {
            // Must run before everything below: the later calls use ucSuchPanel, imageList3 and
            // the toolbar, which are set up here.
            InitializeComponent();
            // Gives the position list a name that differs from the one in the browsing
            // constructor, so the transfer view's list can be told apart by its Name.
            this.lvPositionen.Name = "lvEinkaufsPositionenÜberführung";
            // Init gets false, so the form does not start on the search page. The SuchTimerStarten
            // call of the other constructor is also absent here, and BelegeLaden below loads the
            // documents instead.
            Init(false); //Suche immer starten
            // The search panel learns the target document before InitÜberführung and before
            // BelegeLaden, so the documents it loads fit the transfer target.
            this.SuchPanel.SetZielBeleg(zielBeleg);
            // Runs after SetZielBeleg, so the transfer setup sees the panel already tied to the
            // target document.
            InitÜberführung();
            // Restores the user's saved panel settings before the first load, so BelegeLaden runs
            // with them.
            ucSuchPanel.LoadUserSettings();
            // Every selection change in the panel is passed on to OnBelegAusgewählt, in both
            // constructors.
            ucSuchPanel.SelectionChanged += new EventHandler(ucSuchPanel_SelectionChanged);
            // Labels the business partner as "Lieferant", since purchasing documents belong to
            // suppliers.
            this.SetGeschäftspartnerBez("Lieferant");
            // Loads the panel's document list once, after the target document and the user
            // settings are in place.
            this.SuchPanel.BelegeLaden();
            // MenüAnpassen runs before InitEK, so it acts on the menus before the Funktionen
            // button and its drop-down are added.
            MenüAnpassen();
            // Adds the Funktionen drop-down button and the extra icons. It must run after
            // InitializeComponent because it reads imageList3 and inserts into toolBar.
            InitEK();
            // Only when belegSperren is true does each document change in the panel probe the
            // document's edit lock and protect lvPositionen if the lock cannot be taken.
            if (belegSperren)
            {
                // This subscription is never removed in this class, so the probe runs for the
                // lifetime of the form.
                ucSuchPanel.BelegChanged += new EventHandler(HandleUcSuchPanelBelegChangedEvent);
            }
        }

        /// <summary>
        /// Öffnet das Fenster mit einer Vorauswahl des angegebenen Belegs
        /// </summary>
        /// <param name="suche">zeigt an ob das Formular auf der suchen seite starten soll (true) oder auf der belege seite (false)</param>
        /// <param name="nummer">die Nummer des vorausgewählten Belegs</param>
        /// <param name="typ">der Typ des vorausgewählten Belegs</param>
        public EinkaufsBelegeFormular(bool suche, string nummer, BelegTyp typ)
            : base(LizenzTyp.Einkauf, "0B")
        {
            // Builds the designer controls first; the calls below need ucSuchPanel and the toolbar
            // to exist.
            InitializeComponent();
            // Name for the position list in browsing mode. The transfer constructor uses
            // "lvEinkaufsPositionenÜberführung" instead.
            this.lvPositionen.Name = "lvEinkaufsPositionen";
            // suche chooses the start page: true starts on the search page, false on the document
            // page. The parameterless constructor passes false.
            Init(suche);
            // Loads the saved panel settings before the search timer starts, so the first search
            // uses them.
            ucSuchPanel.LoadUserSettings();
            // Starts the panel's search timer directly, with this form as the sender and empty
            // event args.
            this.SuchPanel.SuchTimerStarten(this, EventArgs.Empty);
            // Each selection change in the panel is passed on to the base form through
            // OnBelegAusgewählt.
            ucSuchPanel.SelectionChanged += new EventHandler(ucSuchPanel_SelectionChanged);
            this.SetGeschäftspartnerBez("Lieferant");
            // Preselects the document by number and type. The parameterless constructor passes
            // string.Empty and BelegTyp.Zero.
            this.SuchPanel.Vorauswahl(nummer, typ);
            // Adjusts the menus before InitEK adds the Funktionen drop-down, the same order as in
            // the transfer constructor.
            MenüAnpassen();
            // Adds the Funktionen toolbar button and its icons, the same as in the transfer
            // constructor.
            InitEK();
        }

        /// <summary>
        /// Hands the designer-created ucSuchPanel to the base class as its search panel, so base
        /// code and this class work on one panel instance.
        /// </summary>
        protected override BelegeSuchPanelBase SuchPanel
        {
            // Returns the same instance on every call; it is null only before InitializeComponent
            // has run.
            get { return this.ucSuchPanel; }
        }

        #region Toolbar Menüs

        /// <summary>
        /// Builds the Funktionen drop-down. It always holds "Archivieren"; "Export XML" comes
        /// first, followed by a separator, only with the required permission and licence.
        /// </summary>
        private void InitEK()
        {
            //Button Funktionen
            this.buFunktionen = new ToolBarButton("Funktionen");
            // Inserted at position 5 of the existing toolbar buttons. Insert throws if the toolbar
            // holds fewer than five buttons at this point.
            this.toolBar.Buttons.Insert(5, this.buFunktionen);
            // A ContextMenu is used as the DropDownMenu, which lets OnToolbarButtonClick cast it
            // back and show it itself.
            ContextMenu buFunktionenMenu = new ContextMenu();

            // Export XML needs both full read/execute/insert/update/delete rights on this form's
            // permission and at least one XMLExportEinkauf licence. If either is missing, the item
            // and its separator are skipped.
            if (User.Current.RolePermission(this.Funktionsberechtigung, RoleAccess.AccessReadExecuteInsertUpdateDelete) && Lizenzen.GetLicenseCount(LizenzTyp.XMLExportEinkauf) > 0)
            {
                // Assigns the inherited miExportXML field inside the Add call, so the field refers
                // to the menu item that was added.
                buFunktionenMenu.MenuItems.Add(this.miExportXML = new MenuItem(Sprachtools.Translate("Export XML"), new EventHandler(this.miExportXML_Click)));
                // Starts disabled. Nothing in this class enables it again.
                this.miExportXML.Enabled = false;
            }

            // Adds a separator only if Export XML was added above, so the menu never begins with a
            // separator.
            if (buFunktionenMenu.MenuItems.Count != 0)
                buFunktionenMenu.MenuItems.Add("-");
            // Archivieren is always present. Its handler miLVArchivieren_Click calls Archivieren
            // for the current document.
            buFunktionenMenu.MenuItems.Add(new MenuItem(
            Sprachtools.Translate("Archivieren"),
            new EventHandler(this.miLVArchivieren_Click)));


            // Setting DropDownMenu and the DropDownButton style shows an arrow on the button; the
            // menu itself is opened by OnToolbarButtonClick.
            this.buFunktionen.DropDownMenu = buFunktionenMenu;
            this.buFunktionen.Style = ToolBarButtonStyle.DropDownButton;

            
            //Icons adden

            this.imgIdx1 = this.AddImageToImageList(this.imageList3.Images[0]);
            // The indices returned for images 0 and 1 go into the inherited imgIdx1 and imgIdx2
            // fields; this class does not read them itself.
            this.imgIdx2 = this.AddImageToImageList(this.imageList3.Images[1]);
            // Image 2 of imageList3 becomes the button icon, at the index it gets in the shared
            // toolbar image list.
            this.buFunktionen.ImageIndex = this.AddImageToImageList(this.imageList3.Images[2]);       

        }

        /// <summary>
        /// Prüft auf Toolbarbuttonclick
        /// </summary>
        /// <param name="e"></param>
        protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Only the Funktionen button is handled here; every other button goes to the base
            // class in the else branch.
            if (e.Button == this.buFunktionen)
            {
                // Ignores clicks while the button is disabled or hidden, so the drop-down never
                // opens then.
                if (!this.buFunktionen.Enabled || !this.buFunktionen.Visible)
                    return;

                // pt is in form client coordinates because Show(this, pt) places the menu relative
                // to this form.
                Point pt;
                // Rectangle is the button's bounds within the toolbar, so its X and Y serve as
                // client coordinates when the toolbar sits at the form's top left.
                Rectangle bcbounds = buFunktionen.Rectangle;
                // Places the menu 3 pixels below the button's bottom edge. Example: Y 2 and Height
                // 42 give pt.Y = 47.
                pt = new Point(bcbounds.X, buFunktionen.Rectangle.Y + buFunktionen.Rectangle.Height + 3);

                //Faulheitslösung für Anzeigeproblem deshalb noch einfacher..
                Point cursorPos = Cursor.Position;
                // Keeps the cursor's screen X and moves it to the screen Y of client row pt.Y +
                // 10, just inside where the menu opens. In the example that is client row 57.
                Cursor.Position = new Point(cursorPos.X, PointToScreen(new Point(0, pt.Y + 10)).Y);

                ((ContextMenu)this.buFunktionen.DropDownMenu).Show(this, pt);
            }
            else
            {
                // All buttons except Funktionen keep the base class behaviour.
                base.OnToolbarButtonClick(e);
            }
        }

        #endregion

        /// <summary>
        /// Wendet den Y-Filter auf die SelectedListView an
        /// </summary>
        protected override void BelegFilterAnwenden(IBeleg zielBeleg)
        {
            // so wird vermieden, daß auf jede einzeilne Änderung der Checkboxen eine immer wiederkehrende
            // Suche losgelassen wird
            SuchPanel.BeginNoSuche();

            // Price requests and Liefervereinbarung targets keep every tab and only switch to the
            // Preisanfragen tab.
            if (zielBeleg.BelegTyp == BelegTyp.Preisanfrage || zielBeleg.BelegTyp == BelegTyp.Liefervereinbarung)
            {
            	// Selecting the tab leaves the tab set unchanged, so the user can still switch to
            	// the other tabs.
            	this.SuchPanel.tabControl.SelectedTab = this.SuchPanel.tabPagePreisanfragen;
            }
            else if (zielBeleg.BelegTyp == BelegTyp.Flexrechnung || zielBeleg.BelegTyp == BelegTyp.Verbrauchsmeldung)
            {
                // For Flexrechnung and Verbrauchsmeldung targets both Bestellungen and
                // Preisanfragen tabs are removed, so neither can be chosen as a source.
                this.SuchPanel.tabControl.TabPages.Remove(this.SuchPanel.tabPageBestellungen);
                // The tab to select is not set here, so the panel shows whichever of its remaining
                // tabs becomes current.
                this.SuchPanel.tabControl.TabPages.Remove(this.SuchPanel.tabPagePreisanfragen);
            
            }
            else if (zielBeleg.BelegTyp == BelegTyp.Wareneingang)
            {
                // For the target types from here down to Beistelllieferschein the handling is the
                // same: drop the Preisanfragen tab and switch to the Belege tab.
                this.SuchPanel.tabControl.TabPages.Remove(this.SuchPanel.tabPagePreisanfragen);
                // The Belege tab is selected after the removal, so it is the visible tab when
                // searching resumes.
                this.SuchPanel.tabControl.SelectedTab = this.SuchPanel.tabPageBelege;
            }
            else if (zielBeleg.BelegTyp == BelegTyp.Rechnung)
            {
                // Same handling for Rechnung targets: no price requests as a source, Belege tab
                // selected.
                this.SuchPanel.tabControl.TabPages.Remove(this.SuchPanel.tabPagePreisanfragen);
                // Selects the document tab for Rechnung targets.
                this.SuchPanel.tabControl.SelectedTab = this.SuchPanel.tabPageBelege;
            }
            else if (zielBeleg.BelegTyp == BelegTyp.Einlagerung)
            {
                // Same handling for Einlagerung targets.
                this.SuchPanel.tabControl.TabPages.Remove(this.SuchPanel.tabPagePreisanfragen);
                // Selects the document tab for Einlagerung targets.
                this.SuchPanel.tabControl.SelectedTab = this.SuchPanel.tabPageBelege;
            }
            else if (zielBeleg.BelegTyp == BelegTyp.Rückgabeauftrag)
            {
                // Same handling for Rückgabeauftrag targets.
                this.SuchPanel.tabControl.TabPages.Remove(this.SuchPanel.tabPagePreisanfragen);
                // Selects the document tab for Rückgabeauftrag targets.
                this.SuchPanel.tabControl.SelectedTab = this.SuchPanel.tabPageBelege;
            }
            else if (zielBeleg.BelegTyp == BelegTyp.Rüstschein)
            {
                // Only BelegTyp.Rüstschein matches here. RüstscheinLbs and any other type not
                // listed leave the tabs as they are.
                this.SuchPanel.tabControl.TabPages.Remove(this.SuchPanel.tabPagePreisanfragen);
                // Selects the document tab for Rüstschein targets.
                this.SuchPanel.tabControl.SelectedTab = this.SuchPanel.tabPageBelege;
            }
            else if (zielBeleg.BelegTyp == BelegTyp.Warenrückgabe)
            {
                // Same handling for Warenrückgabe targets.
                this.SuchPanel.tabControl.TabPages.Remove(this.SuchPanel.tabPagePreisanfragen);
                // Selects the document tab for Warenrückgabe targets.
                this.SuchPanel.tabControl.SelectedTab = this.SuchPanel.tabPageBelege;
            }
            else if (zielBeleg.BelegTyp == BelegTyp.Gutschrift)
            {
                // Same handling for Gutschrift targets.
                this.SuchPanel.tabControl.TabPages.Remove(this.SuchPanel.tabPagePreisanfragen);
                // Selects the document tab for Gutschrift targets.
                this.SuchPanel.tabControl.SelectedTab = this.SuchPanel.tabPageBelege;
            }
            else if (zielBeleg.BelegTyp == BelegTyp.Beistelllieferschein)
            {
                // Same handling for Beistelllieferschein targets.
                this.SuchPanel.tabControl.TabPages.Remove(this.SuchPanel.tabPagePreisanfragen);
                // Selects the document tab for Beistelllieferschein targets.
                this.SuchPanel.tabControl.SelectedTab = this.SuchPanel.tabPageBelege;
            }
          
            // Ends the no-search bracket opened by BeginNoSuche, after every tab change is done.
            SuchPanel.EndNoSuche();
        }

        #region Nur für EK

        /// <summary>
        /// Public way to start a new search from outside this form. It only calls Neuladen.
        /// </summary>
        public void SucheBeginnen()
        {
            // Reloads through the inherited Neuladen method.
            Neuladen();
        }
        /// <summary>
        /// Picks the type for a new document and, for Liefervereinbarung, refuses when the supplier
        /// is blocked; every other type goes straight to NeuerBeleg.
        /// </summary>
        protected override void Neu()
        {
            // Set on every path before use: either from the configured default or from the last
            // used type.
            BelegTyp belegtyp;
            // With "always use last type" off, the configured NeuBelegTypEK is used every time.
            if (!User.Current.Konfig.ImmerletztenBelegTypEK)
                belegtyp = User.Current.Konfig.NeuBelegTypEK.BelegTyp;
            else
            {
                // On first use letzterBelegTyp is still Zero, so it is seeded from the configured
                // default and later calls reuse that value.
                if (letzterBelegTyp == BelegTyp.Zero)
                    letzterBelegTyp = User.Current.Konfig.NeuBelegTypEK.BelegTyp;
                // Uses the last used type, or the configured default if none was used before.
                belegtyp = letzterBelegTyp;
            }
            // Stays false unless one of the two lookups below finds the supplier among the blocked
            // numbers.
            bool blSperre = false;
            //Abfrage auf Bestellsperre beim Lieferanten
            if (belegtyp == BelegTyp.Liefervereinbarung)
            {
                // The block check uses the business partner chosen in the panel's partner field,
                // when there is one.
                if (ucSuchPanel.ucGeschäftspartner.Geschäftspartner != null)
                {
                    // Reads every customer number flagged bAuftragssperre=1 and compares each with
                    // the supplier; an empty result leaves blSperre false.
                    using (IDataReaderEx drxSperre = dbConn.getResultReaderEx("Select Nummer from kunden where bAuftragssperre=1"))
                    {
                        // Number of the supplier chosen in the panel's partner field.
                        int kdNr = ucSuchPanel.ucGeschäftspartner.Geschäftspartner.Nummer;
                        // Linear scan of all blocked numbers. The using block disposes the reader
                        // even after the early break.
                        while (drxSperre.Read())
                        {
                            // Reads the blocked customer number from the "Nummer" column of the
                            // current row.
                            int blockKdNr = drxSperre.GetInt32("Nummer");
                            // Stops scanning at the first matching number.
                            if (kdNr == blockKdNr)
                            {
                                // Marks the supplier as blocked.
                                blSperre = true;
                                // Leaves the scan once a match is found.
                                break;
                            }
                        }
                    }
                }
                // If no partner is chosen, falls back to the first selected row of the
                // lvBestellungen list. The check is skipped on any other list or with no
                // selection.
                if (ucSuchPanel.ucGeschäftspartner.Geschäftspartner == null && ucSuchPanel.ActiveListView.Name == "lvBestellungen" && ucSuchPanel.ActiveListView.SelectedItems.Count != 0)
                {
                    // Same blocked-number query, now against the supplier number taken from the
                    // selected order row.
                    using (IDataReaderEx drxSperre = dbConn.getResultReaderEx("Select Nummer from kunden where bAuftragssperre=1"))
                    {
                        // Reads the supplier number from sub-item 4 of the first selected row;
                        // int.Parse throws if that text is not an integer.
                        int kdNr = int.Parse(ucSuchPanel.ActiveListView.SelectedItems[0].SubItems[4].Text);
                        // Linear scan of the blocked numbers for the row's supplier.
                        while (drxSperre.Read())
                        {
                            // Reads the blocked customer number from the current row.
                            int blockKdNr = drxSperre.GetInt32("Nummer");
                            // Stops scanning at the first matching number.
                            if (kdNr == blockKdNr)
                            {
                                // Marks the supplier as blocked.
                                blSperre = true;
                                // Leaves the scan once a match is found.
                                break;
                            }
                        }
                    }
                }
            }
            // A block only stops creation of a Liefervereinbarung; blSperre can only be true for
            // that type anyway.
            if (blSperre && belegtyp == BelegTyp.Liefervereinbarung)
            {
                // The message text is not passed through Sprachtools.Translate.
                MessageBox.Show("Der Lieferant hat eine Bestellsperre!");
                // No document is created while the supplier is blocked.
                return;
            }

            // Creates the document of the chosen type; every type other than Liefervereinbarung
            // arrives here without a block check.
            NeuerBeleg(belegtyp);
        }

        /// <summary>
        /// Runs each time the New menu opens, so changes to the setup apply without reopening the
        /// form.
        /// </summary>
        private void NeuMenu_Popup(object sender, System.EventArgs e)
        {
            // Reads the current setup values that control which New menu items are enabled.
            WaWiEinrichtung wawiEinrichtung = WaWiEinrichtung.GetEinrichtung();

            // Einlagerung can only be created when the setup allows it.
            this.miEinlagerung.Enabled = wawiEinrichtung.EinlagerungErzeugen;
            // One setup flag controls both Rüstschein items.
            this.miRüstscheinWR.Enabled = wawiEinrichtung.RüstscheinErzeugen;
            // Same RüstscheinErzeugen flag as for Rüstschein WR.
            this.miRüstscheinLBS.Enabled = wawiEinrichtung.RüstscheinErzeugen;
        }

        /// <summary>
        /// Passes every selection change in the panel to the base form, with the panel as the
        /// sender.
        /// </summary>
        private void ucSuchPanel_SelectionChanged(object sender, EventArgs e)
        {
            // Hands the panel (sender) to the base form's selection handling.
            OnBelegAusgewählt(sender);
        }

        /// <summary>
        /// Archives or restores the current document after confirmation. When archiving, the user
        /// can choose the document alone (No) or the linked chain too (Yes); Cancel resets the
        /// checkbox.
        /// </summary>
        private void Archivieren()
        {

            // The current Archiv flag decides the direction: not archived leads to archiving,
            // archived leads to the restore dialog.
            if (!Beleg.Archiv)
            {
                // Price requests and order proposals can be archived at any time; every other type
                // must have its process marked complete.
                if (Beleg.BelegTyp != BelegTyp.Preisanfrage && Beleg.BelegTyp != BelegTyp.Bestellungsvorschlag && beleg.VorgangAbgeschlossen == false)
                {
                    // Shows a notice and stops without asking anything.
                    ZephirEvents.Notification(Sprachtools.Translate("Der Beleg kann nicht archiviert werden weil, da noch nicht komplett überführt wurde."));
                    // Stops without changing the document.
                    return;
                }
                // First confirmation. Choosing Cancel there leaves everything unchanged.
                if (MessageBox.Show(this, Sprachtools.Translate("Soll der Beleg wirklich archiviert werden?"), Sprachtools.Translate("Beleg archivieren"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // Only ApplicationException is caught and shown as a notification; other
                    // exceptions pass to the caller.
                    try
                    {
                        // Second dialog: Yes archives the linked chain too, No archives only this
                        // document, Cancel resets the flag and the checkbox.
                        DialogResult dr = MessageBox.Show(this, Sprachtools.Translate("Sollen die mit diesem Beleg verbundenen Belege auch archiviert werden?"), Sprachtools.Translate("Beleg archivieren"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        // Chain archiving only works from a main document; any other type archives
                        // only itself and returns.
                        if (dr == DialogResult.Yes)
                        {
                            //Archivieren von Bestellung und Lieferantenanfrage samt Belegen vom Rüstschein und Wareneingang
                            string sqlLPIDs = "";
                            // Only for a main document is the linked-ID query built, and the
                            // document itself is archived and saved right away.
                            if (BelegTypen.IsHauptbeleg(beleg.BelegTyp))
                            {
                                // Builds the SQL text only; the query runs further down.
                                sqlLPIDs = IDsVonFolgeBelegeFinden(this.beleg.ID);
                                // The current document is archived before the linked ones are
                                // checked, so it stays archived even if a linked document is
                                // incomplete.
                                Beleg.Archiv = true;
                                // Keeps the checkbox in line with the document's Archiv flag.
                                cbArchiv.Checked = true;
                                // Save happens between QueryEditmode and LeaveEditmode; here
                                // LeaveEditmode is skipped if Save throws.
                                beleg.QueryEditmode();
                                // Writes the archived state of the current document.
                                beleg.Save();
                                // Releases edit mode after saving.
                                beleg.LeaveEditmode();
                            }
                            else
                            {
                                // The user is told chain archiving needs a main document; this one
                                // is still archived on its own below.
                                MessageBox.Show(this, Sprachtools.Translate("Momentan kann man nur aus den Hauptbelegen heraus die belegkette archivieren."), Sprachtools.Translate("Rückmeldung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // Archives only the current document.
                                Beleg.Archiv = true;
                                // Keeps the checkbox in line with the document's Archiv flag.
                                cbArchiv.Checked = true;
                                // Takes edit mode for the save.
                                beleg.QueryEditmode();
                                // Writes the archived state.
                                beleg.Save();
                                // Releases edit mode after saving.
                                beleg.LeaveEditmode();

                                // Returns so the linked-ID query is never run for a document that
                                // is not a main document.
                                return;
                            }
                            // Runs the UNION query; each entry is one linked document ID, without
                            // duplicates because UNION removes them.
                            IList resolved = this.dbConn.getSingleColumn(sqlLPIDs);
                            // With no linked documents the user is told so; the current document
                            // has already been archived and saved above.
                            if (resolved.Count == 0)
                            {
                                // Informs the user that no linked documents exist.
                                MessageBox.Show(this, Sprachtools.Translate("Es wurden keine verbundenen Belege gefunden."), Sprachtools.Translate("Rückmeldung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // Returns with only the current document archived.
                                return;
                            }
                            // -1 means every linked document passed, and the loop below then
                            // archives all of them.
                            int nichtArchivieren = -1;
                            // Checks the linked documents in result order and stops at the first
                            // that is not complete.
                            foreach (object o in resolved)
                            {
                                // Loads each linked document by ID so its completion state can be
                                // checked.
                                IBeleg tmpneu = Belege.BelegLaden(Convert.ToInt32(o));
                                // Recomputes the completion state of the loaded document before
                                // its flags are read.
                                BelegBase.KomplettPrüfung(Convert.ToInt32(o), tmpneu);
                                // A document counts as complete only if its process is closed and
                                // both goods and invoice were received.
                                if (tmpneu.VorgangAbgeschlossen == false || tmpneu.WareErhalten == false || tmpneu.RechnungErhalten == false)
                                {
                                    // Remembers the ID of the first incomplete document; the
                                    // archive loop stops there.
                                    nichtArchivieren = tmpneu.ID;
                                    // Names the type and number of the document that cannot be
                                    // archived.
                                    MessageBox.Show(this, Sprachtools.Translate("{0} {1} kann nicht archiviert werden, da er noch nicht komplett überführt wurde.", tmpneu.BelegTyp, tmpneu.BelegNummer), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // Only the first incomplete document is reported.
                                    break;
                                }
                            }
                            //Belege bis zum ersten nicht kompletten Beleg der Kette archivieren
                            foreach (object o in resolved)
                            {
                                // Archives in the same result order up to the incomplete document.
                                // Example: IDs [12, 15, 20] with 15 incomplete archive only 12.
                                if (Convert.ToInt32(o) == nichtArchivieren)
                                    break;

                                // Sets bArchiv directly in EinkaufBeleg for each linked ID,
                                // without loading the documents.
                                this.dbConn.nonquery("UPDATE einkaufbeleg SET bArchiv=1 WHERE BelegID=" + o.ToString());
                            }
                            // Sets and saves the current document's archive state again after the
                            // chain is done.
                            Beleg.Archiv = true;
                            cbArchiv.Checked = true;
                            // Takes edit mode for the second save.
                            beleg.QueryEditmode();
                            // Saves the current document again.
                            beleg.Save();
                            // Releases edit mode.
                            beleg.LeaveEditmode();
                        }
                        else if (dr == DialogResult.No)
                        {
                            // No archives only the current document.
                            Beleg.Archiv = true;
                            // Keeps the checkbox in line with the document's Archiv flag.
                            cbArchiv.Checked = true;
                            // Takes edit mode for the save.
                            beleg.QueryEditmode();
                            // Here LeaveEditmode sits in finally, so edit mode is released even if
                            // Save throws.
                            try
                            {
                                // Writes the archived state.
                                beleg.Save();
                            }
                            finally
                            {
                                // Always releases edit mode, whether Save succeeded or not.
                                beleg.LeaveEditmode();
                            }
                        }
                        else if (dr == DialogResult.Cancel)
                        {
                            // Cancel in the second dialog resets the in-memory flag and the
                            // checkbox without saving.
                            Beleg.Archiv = false;
                            // Keeps the checkbox unchecked to match.
                            cbArchiv.Checked = false;
                        }
                    }
                    catch (ApplicationException aex)
                    {
                        // Shows the exception through the notification mechanism instead of
                        // letting it pass.
                        ZephirEvents.Notification(aex);
                    }
                }
            }
            else
            {
                // Restoring needs only one OK confirmation and does not touch linked documents.
                if (MessageBox.Show(this, Sprachtools.Translate("Soll das Archivieren des Belegs wirklich rückgängig gemacht werden?"), Sprachtools.Translate("Beleg abschließen"), MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // Only ApplicationException is caught here as well.
                    try
                    {
                        // Clears the archive flag on the current document only.
                        Beleg.Archiv = false;
                        // Keeps the checkbox unchecked to match.
                        cbArchiv.Checked = false;
                        // Takes edit mode for the save.
                        beleg.QueryEditmode();
                        // Writes the restored state.
                        beleg.Save();
                        // Releases edit mode after saving.
                        beleg.LeaveEditmode();
                    }
                    catch (ApplicationException aex)
                    {
                        // Shows the exception through the notification mechanism.
                        ZephirEvents.Notification(aex);
                    }
                }
            }
        }

        /// <summary>
        /// Price requests are created without any supplier block check.
        /// </summary>
        private void miPreisanfrage_Click(object sender, System.EventArgs e)
        {
            // Creates a new price request.
            NeuerBeleg(BelegTyp.Preisanfrage);
        }

        /// <summary>
        /// The "Bestellung" menu item creates a Liefervereinbarung and runs the same supplier block
        /// check as Neu does for that type.
        /// </summary>
        private void miBestellung_Click(object sender, System.EventArgs e)
        {
            // Stays false unless one of the two lookups finds the supplier blocked.
            bool blSperre = false;

            // First source: the business partner chosen in the panel's partner field.
            if (ucSuchPanel.ucGeschäftspartner.Geschäftspartner != null)
            {
                // Reads every customer number flagged bAuftragssperre=1.
                using (IDataReaderEx drxSperre = dbConn.getResultReaderEx("Select Nummer from kunden where bAuftragssperre=1"))
                {
                    // Number of the supplier chosen in the partner field.
                    int kdNr = ucSuchPanel.ucGeschäftspartner.Geschäftspartner.Nummer;
                    // Linear scan for the supplier's number among the blocked numbers.
                    while (drxSperre.Read())
                    {
                        // Reads the blocked customer number from the current row.
                        int blockKdNr = drxSperre.GetInt32("Nummer");
                        // Stops scanning at the first matching number.
                        if (kdNr == blockKdNr)
                        {
                            // Marks the supplier as blocked.
                            blSperre = true;
                            // Leaves the scan once a match is found.
                            break;
                        }
                    }
                }
            }
            // Fallback when no partner is chosen: the first selected row of lvBestellungen.
            if (ucSuchPanel.ucGeschäftspartner.Geschäftspartner == null && ucSuchPanel.ActiveListView.Name == "lvBestellungen" && ucSuchPanel.ActiveListView.SelectedItems.Count != 0)
            {
                // Same blocked-number query for the row's supplier.
                using (IDataReaderEx drxSperre = dbConn.getResultReaderEx("Select Nummer from kunden where bAuftragssperre=1"))
                {
                    // The supplier number comes from sub-item 4 of the selected row; int.Parse
                    // throws on non-numeric text.
                    int kdNr = int.Parse(ucSuchPanel.ActiveListView.SelectedItems[0].SubItems[4].Text);
                    // Linear scan for the row's supplier number.
                    while (drxSperre.Read())
                    {
                        // Reads the blocked customer number from the current row.
                        int blockKdNr = drxSperre.GetInt32("Nummer");
                        // Stops scanning at the first matching number.
                        if (kdNr == blockKdNr)
                        {
                            // Marks the supplier as blocked.
                            blSperre = true;
                            // Leaves the scan once a match is found.
                            break;
                        }
                    }
                }
            }
            // A blocked supplier stops the creation with an untranslated message.
            if (blSperre)
            {
                // The message text is not passed through Sprachtools.Translate.
                MessageBox.Show("Der Lieferant hat eine Bestellsperre!");
                // No document is created while the supplier is blocked.
                return;
            }

            // Creates the Liefervereinbarung once no block was found.
            NeuerBeleg(BelegTyp.Liefervereinbarung);
        }

        /// <summary>
        /// Menüpunkt für das Kontextmenü "Archivieren"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void miLVArchivieren_Click(object sender, System.EventArgs e)
        {
            // Archives or restores the current document, depending on its Archiv flag.
            Archivieren();
        }

        /// <summary>
        /// Probes whether the newly picked document can be put in edit mode, and protects
        /// lvPositionen if it cannot. The lock is released again right away.
        /// </summary>
        private void HandleUcSuchPanelBelegChangedEvent(object sender, System.EventArgs e)
        {
            // Starts unprotected; only a failed edit-mode request below sets protection again.
            this.lvPositionen.Protected = false;

            // Releases the previous document's edit mode if it still holds it, before the field is
            // overwritten.
            if (mAusgewaehlterBeleg != null && mAusgewaehlterBeleg.Editiermodus)
            {
                // Leaves the previous document's edit mode.
                mAusgewaehlterBeleg.LeaveEditmode();
            }
            // Takes the panel's current document; null skips the probe and leaves the list
            // unprotected.
            mAusgewaehlterBeleg = ucSuchPanel.CurrentBeleg;
            // Without a current document there is nothing to probe.
            if (mAusgewaehlterBeleg != null)
            {
                // Only EditmodeFailedException counts as "locked"; any other exception passes to
                // the caller.
                try
                {
                    // Tries to take edit mode; if this throws EditmodeFailedException the document
                    // counts as locked.
                    mAusgewaehlterBeleg.QueryEditmode();
                }
                catch (EditmodeFailedException)
                {
                    // Positions of a document that cannot be put in edit mode are shown protected.
                    lvPositionen.Protected = true;
                }
                finally
                {
                    // LeaveEditmode runs in every case, so the probe never keeps edit mode.
                    mAusgewaehlterBeleg.LeaveEditmode();
                }
            }
        }

        /// <summary>
        /// Handlers from here down each create one fixed document type through the inherited
        /// NeuerBeleg.
        /// </summary>
        private void miEinlagerung_Click(object sender, EventArgs e)
        {
            // Creates a new Einlagerung.
            NeuerBeleg(BelegTyp.Einlagerung);
        }

        private void miProformarechnung_Click(object sender, EventArgs e)
        {
            // The Proformarechnung menu item creates a BelegTyp.Flexrechnung.
            NeuerBeleg(BelegTyp.Flexrechnung);
        }

        private void miWareneingang_Click(object sender, EventArgs e)
        {
            // Creates a new Wareneingang.
            NeuerBeleg(BelegTyp.Wareneingang);
        }

        private void miEingangsrechnung_Click(object sender, EventArgs e)
        {
            // The menu item "Rechnung" creates a BelegTyp.Rechnung.
            NeuerBeleg(BelegTyp.Rechnung);
        }

        private void miRückgabeauftrag_Click(object sender, EventArgs e)
        {
            // Creates a new Rückgabeauftrag.
            NeuerBeleg(BelegTyp.Rückgabeauftrag);
        }

        private void miRüstscheinWR_Click(object sender, EventArgs e)
        {
            // Rüstschein WR maps to BelegTyp.Rüstschein.
            NeuerBeleg(BelegTyp.Rüstschein);
        }

        private void miRüstscheinLBS_Click(object sender, EventArgs e)
        {
            // Rüstschein BS maps to BelegTyp.RüstscheinLbs.
            NeuerBeleg(BelegTyp.RüstscheinLbs);
        }

        private void miWarenrückgabe_Click(object sender, EventArgs e)
        {
            // Creates a new Warenrückgabe.
            NeuerBeleg(BelegTyp.Warenrückgabe);
        }

        private void miGutschrift_Click(object sender, EventArgs e)
        {
            // Creates a new Gutschrift.
            NeuerBeleg(BelegTyp.Gutschrift);
        }

        private void miAbrufbestellung_Click(object sender, EventArgs e)
        {
            // Creates a new Abrufbestellung.
            NeuerBeleg(BelegTyp.Abrufbestellung);
        }

        private void miBeistelllieferschein_Click(object sender, EventArgs e)
        {
            // Creates a new Beistelllieferschein.
            NeuerBeleg(BelegTyp.Beistelllieferschein);
        }

        private void miVerbrauchsmeldungLBS_Click(object sender, EventArgs e)
        {
            // The Verbrauchsmeldung menu item creates a BelegTyp.Verbrauchsmeldung.
            NeuerBeleg(BelegTyp.Verbrauchsmeldung);
        }

        private void miStornobestellung_Click(object sender, EventArgs e)
        {
            // The Stornierung menu item creates a BelegTyp.Stornobestellung.
            NeuerBeleg(BelegTyp.Stornobestellung);
        }

        /// <summary>
        /// Maps the configured key for each creation action to its menu handler and returns true so
        /// the key counts as handled. Unmatched keys go to the base form.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Keys are looked up on every key press, so changed key settings take effect at once.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CreateBelegPreisanfrage))
            {
                // Null sender and args are passed because the handlers do not use them.
                miPreisanfrage_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CreateBelegBestellung))
            {
                // Goes through miBestellung_Click, so the supplier block check also runs for the
                // keyboard shortcut.
                miBestellung_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CreateBelegWareneingang))
            {
                // Creates a Wareneingang.
                miWareneingang_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CreateBelegEinlagerung))
            {
                // Creates an Einlagerung, even when the setup has it disabled in the New menu; the
                // enable flags are only set in NeuMenu_Popup.
                miEinlagerung_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CreateBelegRechnung))
            {
                // Creates a Rechnung.
                miEingangsrechnung_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CreateBelegProformarechnung))
            {
                // Creates a Flexrechnung.
                miProformarechnung_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CreateBelegRückgabeauftrag))
            {
                // Creates a Rückgabeauftrag.
                miRückgabeauftrag_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CreateBelegRüstscheinWareneingang))
            {
                // Only the WR Rüstschein has a key action; the BS variant does not.
                miRüstscheinWR_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CreateBelegWarenrückgabe))
            {
                // Creates a Warenrückgabe.
                miWarenrückgabe_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CreateBelegGutschrif))
            {
                // Creates a Gutschrift.
                miGutschrift_Click(null, null);
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.CreateBelegAbrufbestellung))
            {
                // Creates an Abrufbestellung.
                miAbrufbestellung_Click(null, null);
                return true;
            }
            // Keys without a matching action keep the base form's handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Alle Beleg IDs zu einer Bestellung
        /// </summary>
        /// <param name="bestellungID"></param>
        /// <returns></returns>
        private string IDsVonFolgeBelegeFinden(int bestellungID)
        {
            // Every part of the UNION selects only this one column, as UNION requires.
            string Selectstring = " p.BelegID ";
            //folgebelege über artikelpositionen
            string SqlLPID = string.Format(string.Concat("select ", Selectstring, "from EinkaufBeleg p left join user pe on pe.UserID=p.BearbeiterID left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID left join projekte pr on pr.ProjektID=p.DefaultProjektID left join ansprechpartner an on an.AnspID=p.AnspID join EinkaufArtikelpositionen e on e.BelegID=p.BelegID join BestellungArtikelPositionen b on e.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID left join vertraege v on v.hauptbelegID=p.BelegID where b.bestellungID="
                , bestellungID));
            // Appends the second part: orders whose positions have a predecessor position in the
            // given order, which are its successor orders.
            SqlLPID += " union ";
            // The id is appended by string.Concat; string.Format has no placeholders here and
            // returns the text unchanged.
            SqlLPID += string.Format(string.Concat("select ", Selectstring, "from EinkaufBeleg p left join user pe on pe.UserID=p.BearbeiterID left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID left join projekte pr on pr.ProjektID=p.DefaultProjektID left join ansprechpartner an on an.AnspID=p.AnspID join BestellungArtikelPositionen e on e.BestellungID=p.BelegID join BestellungArtikelPositionen b on e.VorgaengerArtikelPositionenID=b.BestellungArtikelPositionenID left join vertraege v on v.hauptbelegID=p.BelegID where b.bestellungID="
                    , bestellungID));
            // Appends the third part: other purchasing documents sharing an order position with
            // the positions of the given document, excluding the document itself.
            SqlLPID += " union ";
            // Here the id and the self-exclusion text are both joined on by string.Concat.
            SqlLPID += string.Format(string.Concat("select ", Selectstring, "from EinkaufBeleg p left join user pe on pe.UserID=p.BearbeiterID left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID left join projekte pr on pr.ProjektID=p.DefaultProjektID left join ansprechpartner an on an.AnspID=p.AnspID join EinkaufArtikelpositionen e on e.BelegID=p.BelegID join EinkaufArtikelpositionen b on b.BestellungArtikelPositionenID=e.BestellungArtikelPositionenID left join vertraege v on v.hauptbelegID=p.BelegID where b.BelegID="
                    , bestellungID, " and p.belegID!=b.BelegID"));
            // Appends the fourth part: orders holding the predecessor positions of the given
            // order's positions.
            SqlLPID += " union ";
            // The left joins (user, payment terms, projects, contacts, contracts) add no filter,
            // and UNION removes the duplicate IDs they may produce.
            SqlLPID += string.Format(string.Concat("select ", Selectstring, "from EinkaufBeleg p left join user pe on pe.UserID=p.BearbeiterID left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID left join projekte pr on pr.ProjektID=p.DefaultProjektID left join ansprechpartner an on an.AnspID=p.AnspID join BestellungArtikelPositionen e on e.BestellungID=p.BelegID join BestellungArtikelPositionen b on b.VorgaengerArtikelPositionenID=e.BestellungArtikelPositionenID left join vertraege v on v.hauptbelegID=p.BelegID where b.bestellungID="
                    , bestellungID));
            // Returns the SQL text only; Archivieren runs it and gets one ID per row.
            return SqlLPID;
        }

        #region BelegEdit spezifische Methoden überschreiben

        /// <summary>
        /// Builds the edit form with a static EditableComboBox flag forced to true, then restores
        /// the old value.
        /// </summary>
        protected override BelegEditFormularBase GetBelegEditFormular()
        {
            // Saves the previous value so it can be restored afterwards.
            bool oldFromDB = EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey;
            // The flag is true only while the edit form's constructor runs.
            EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = true;
            // The finally block restores the flag even when construction throws.
            try
            {
                // The edit form gets the current document and this form as its owner.
                return new EinkaufsBelegEditFormular(beleg, this);
            }
            finally
            {
                // Restores the saved value, so the temporary true never outlives this call.
                EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = oldFromDB;
            }
        }

        #endregion

        #endregion

    }
}
