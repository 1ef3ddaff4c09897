/*
 * Hosts the import dialog, in which import profiles and their scripts are searched, edited and
 * run, and through which profiles are loaded from and written to .zpd profile files. Both
 * constructors run InitializeCustomizing and InitializeComponent first and call Init only when a
 * current user exists. Init then sets list view column types, hooks the search panel's list views,
 * fills both delimiter combo boxes from Zeichensatz, adds the toolbar buttons, registers the event
 * handlers and sets tooltips. Focus handlers put the dialog into script or profile editing
 * depending on which control gets focus. Loading a profile file rebases every script's paths onto
 * a folder the user picks, saves each script and shows the profile in the search panel.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerimport.Base;
using StücklistenModul;
using WaWi.Stückliste;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;


namespace Benutzerimport.Dialoge
{
	public partial class Importdialog : ZephirBaseForm, IImportDialog
	{

        /// <summary>
        /// PROFIL and SKRIPT are the two values skriptOderProfil can hold, so false stands for
        /// profile and true for script.
        /// </summary>
        private const bool PROFIL = false;
        private const bool SKRIPT = true;
        private Profil aktProfil;
		/// <summary>
		/// Evaluated once when the dialog is constructed; the licence check result is negated, so
		/// true means the feature check failed.
		/// </summary>
		private bool ProfildateiErstellenAusschalten = !CallaTia.Lizenzen.CheckExtendedFeature (99998);
		private ZephirDate erstellt=null;
		private ArrayList Felder=null;
		private ArrayList Typen=null;
		/// <summary>
		/// Capacity 129 is only an initial size; InitialisiereZeichensatz adds 34 entries, and each
		/// call appends them again.
		/// </summary>
		private ArrayList Zeichensatz=new ArrayList(129);
		/// <summary>
		/// Set to true only while ProfilDateiLaden adds the loaded profile to the search panel, and
		/// reset right afterwards.
		/// </summary>
		private bool inserting=false;
		private bool deleting=false;
		private bool nurAuflisten=false;
		private bool skriptOderProfil=false;
		private bool lvSkripte_SelectedIndexChanged_Active=true;
		private string feldname;
		private bool Ladevorgang=false;
		private bool Progressbarsetzen=false;
        private Basis basis;

        private ToolBarButton buLog;
        private ToolBarButton buImport;
        private ToolBarButton buProfil;

        private bool editiermodus_profil = false;
        private bool editiermodus_skript = false;
        private Stückliste stückliste;
        private int anzahlStücklistenPositionenVorImport;
        private bool transferPfadWirdGeradeGeändert;
        private bool cbTrennzeichenInRuheLassen;

        private ColumnHeader columnHeader1;
        private TabPage tpAllgemein;
        private TabPage tpZuordnung;
        private TabPage tpFortschritt;
        private TabPage tpDateiaufbau;
        private GroupBox groupBox3;
        private ZephirTabControl tcImport;
        private ContextMenu contextMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private ZephirTextBox tbName;
        private ZephirTextBox tbDatum;
        private Label label21;
        private Label label22;
        private FocusableGroupBox gbProfil;
        private FocusableGroupBox gbSkript;
        private ColumnHeader chWert;
        private ColumnHeader chIndex;
        private ColumnHeader chIndex2;
        private ColumnHeader chFeldname;
        private ImportSuchPanel ucImportSuchPanel;
        private Button buÜbernehmen;
        private Button buEntfernen;
        private ColumnHeader chTyp;
        private Label label16;
        private GroupBox gpImportstatus;
        private Label label15;
        private TextBox tbStatus;
        public TextBox tbFehlgeschlagen;
        internal TextBox tbErfolgreich;
        private TextBox tbStartzeit;
        private TextBox tbSkript;
        private TextBox tbDateiname;
        private Label label9;
        private Label label8;
        private Label label5;
        private Label label4;
        private Label label3;
        private GroupBox gpFortschritt;
        private Label label7;
        private Label label6;
        private GroupBox groupBox1;
        private ZephirRichTextBox rtBeschreibung;
        private GroupBox groupBox2;
        private ZephirRichTextBox rtKommentar;
        private GroupBox groupBox4;
        private Label lbDateityp;
        private ZephirButton buPfadSuche;
        private ZephirTextBox tbTransferpfad;
        private GroupBox groupBox5;
        private ZephirComboBox cbArt;
        private GroupBox groupBox6;
        private GroupBox gpVoransicht;
        private GroupBox gpOption;
        private TextBox tbFeldanzahl;
        private Label label1;
        private ZephirComboBox cbZusatztrennzeichen;
        private ZephirComboBox cbTrennzeichen;
        private Label label12;
        private Label label18;
        private Label label19;
        private ZephirComboBox cbCodierung;
        private ZephirCheckBox cbBelege;
        private ZephirNumericUpDown dpDatensatz;
        private ZephirListView lvDatenSatzVorAnsicht;
        private ZephirCheckBox cbSpaltenNamen;
        private ProgressBar pBProfile;
        private ProgressBar pBSkripte;
        private ZephirListView lvZephirAnsicht;
        private ZephirListView lvDateiAnsicht;
        private TabPage tpFunktion;
        private GroupBox gBFunktion;
        private GroupBox gBVoransicht2;
        private ZephirListView lvDatenSatzVorAnsicht2;
        private ZephirButton buHinzufügen;
        private MenuItem mIProfildateiErstellen;
        private ZephirComboBox cbAktion;
        private ZephirComboBox cbOperator;
        private ZephirComboBox cbSpalte;
        private ZephirCheckBox cbFunktionenAktivieren;
        private ZephirListView lvFunktionen;
        private ColumnHeader chFunktion;
        private ZephirButton buFunktionEntfernen;
        private ColumnHeader chFunktionsIndex;
        private Label lblBenutzerwert1;
        private Label lblBenutzerwert2;
        private Label lblAktion;
        private ZephirTextBox tbBenutzerwert1;
        private Label lblOperator;
        private Label lblSpalte;
        private Label lblDatensätze;
        private ZephirComboBox cbDatensätze;
        private ZephirTextBox tbBenutzerwert2;
        private ContextMenu contextMenu2;
        private MenuItem mIProfildateiLaden;
        private ZephirButton buLangtextVerzeichnis;
        private ZephirTextBox tbLangtextVerzeichnis;
        private Label lblLangtextVerzeichnis;
        private ZephirCheckBox cbTrimmen;
        private Label lbNotFound;
        private System.ComponentModel.IContainer components;

        #region Konstruktoren

        /// <summary>
        /// Constructor for the current user; the base class receives that user, the ImportTask
        /// licence type and the form key "18".
        /// </summary>
        public Importdialog ( ImportModus modus ) : base ( Benutzerverwaltung.User.Current, CallaTia.LizenzTyp.ImportTask, "18" )
		{
			InitializeCustomizing (Fenvito.Dal.Schema.Tables.Profile);
			InitializeComponent ();
			// Without a current user the dialog keeps only its designer state: no column types,
			// handlers, toolbar buttons or delimiter entries are set up.
			if ( Benutzerverwaltung.User.Current == null ) return;
            ucImportSuchPanel.Modus = modus;
			// Here the user field is set before Init runs.
			user = Benutzerverwaltung.User.Current;
			Init ();
        }

        /// <summary>
        /// Constructor for an explicit user; the base receives that user and the form key "43".
        /// </summary>
        public Importdialog(Benutzerverwaltung.User user, ImportModus modus)
            : base(user, CallaTia.LizenzTyp.ImportTask, "43")
		{
            InitializeCustomizing(Fenvito.Dal.Schema.Tables.Profile);
			InitializeComponent ();
			// The guard tests Benutzerverwaltung.User.Current, not the user parameter, and
			// this.user is assigned only after Init has run.
			if ( Benutzerverwaltung.User.Current == null ) return;
            ucImportSuchPanel.Modus = modus;
            Init();
			this.user = user;
		}

        #endregion Konstruktoren

        #region Abfangen von GotFocus
        /// <summary>
        /// Wires GotFocus so that all file-layout, mapping, function and comment controls switch to
        /// script editing, while only name, date and description switch to profile editing; it is
        /// called once at the end of Init, and a second call would register every handler twice.
        /// </summary>
        private void setzeFocusEvents() {
            cbTrennzeichen.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            cbZusatztrennzeichen.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            cbCodierung.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
  
            cbSpaltenNamen.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            cbTrimmen.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
           
            cbArt.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            tbTransferpfad.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            buPfadSuche.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);

            tbLangtextVerzeichnis.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            buLangtextVerzeichnis.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);

            rtKommentar.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);

            // Focus on the tab control itself also counts as script editing.
            tcImport.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);

            lvZephirAnsicht.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            buÜbernehmen.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            buEntfernen.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);

            lvDatenSatzVorAnsicht2.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);

            cbFunktionenAktivieren.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            lvFunktionen.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            cbDatensätze.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            cbSpalte.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            cbOperator.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            tbBenutzerwert1.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            tbBenutzerwert2.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            cbAktion.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            buHinzufügen.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);
            buFunktionEntfernen.GotFocus += new System.EventHandler(this.setzeBearbeitenAufSkript);

            // Only these three fields belong to the profile itself; every other control above
            // belongs to the selected script.
            tbName.GotFocus += new System.EventHandler(this.setzeBearbeitenAufProfil);
            tbDatum.GotFocus += new System.EventHandler(this.setzeBearbeitenAufProfil);
            rtBeschreibung.GotFocus += new System.EventHandler(this.setzeBearbeitenAufProfil);

        }
        #endregion Abfangen von GotFocus

        /// <summary>
        /// Subscribed to Closed in Init and does nothing when the form closes.
        /// </summary>
        private void ImportDialog_Closed(object sender, EventArgs e)
        {
            
        }
   
        #region Profildatei-Verwaltung
        /// <summary>
        /// Imports a profile from a .zpd file, makes it the current profile, rebases the paths of
        /// all its scripts onto a folder the user chooses, saves them and shows the profile and its
        /// scripts in the search panel.
        /// </summary>
        private void ProfilDateiLaden()
        {
            OpenFileDialog OFD = new OpenFileDialog();
            OFD.Title = "Suche nach einer Profildatei";
            OFD.Filter = "Profildateien (*.zpd)|*.zpd";
            // The dialog result is not checked; a cancelled dialog leaves FileName empty, so the
            // method then does nothing.
            OFD.ShowDialog();

            if (OFD.FileName != "")
            {
                Profildatei profIn = new Profildatei();
                // aktProfil is replaced by the imported profile, which is marked as coming from a
                // profile file.
                aktProfil = profIn.ProfildateiImportieren(OFD.FileName);
                aktProfil.ProfilAusProfildatei = true;

                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.Description = "Bitte wählen Sie das Verzeichnis in dem sich die Auslagerungsdateien befinden.";

                // Repeats until a folder is chosen; cancelling also leaves SelectedPath empty and
                // shows the warning again, so the user must choose a folder to go on.
                do
                {
                    fbd.ShowDialog();

                    if (fbd.SelectedPath == "")
                    {
                        MessageBox.Show(Sprachtools.Translate("Sie müssen ein Verzeichnis wählen!"), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        continue;
                    }
                    
                }while (fbd.SelectedPath == "");
                // Each script is put into edit mode, gets its paths rewritten, is saved and leaves
                // edit mode again, in that order.
                foreach (ImportSkript skript in aktProfil.Skripte)
                {
                    skript.QueryEditmode();

                    // Verarbeiten des Pfad der Auslagerungsdatei 
                    skript.TransferdateiPfad = skript.TransferdateiPfad.Remove(0, Math.Max(0, skript.TransferdateiPfad.LastIndexOf("\\")));

                    if (skript.TransferdateiPfad.EndsWith("\\"))
                         skript.TransferdateiPfad.Remove(skript.TransferdateiPfad.Length - 1);

                    // Joins folder and file name with exactly one backslash: "D:\" and
                    // "\artikel.csv" give "D:\artikel.csv" here, "D:\Import" and "artikel.csv" get
                    // one added in the next branch, and "D:\Import" with "\artikel.csv" is simply
                    // concatenated in the last branch.
                    if (skript.TransferdateiPfad.StartsWith("\\") && fbd.SelectedPath.EndsWith("\\"))
                        skript.TransferdateiPfad = fbd.SelectedPath.Remove(fbd.SelectedPath.Length - 1) + skript.TransferdateiPfad;
                    else if(!skript.TransferdateiPfad.StartsWith("\\") && !fbd.SelectedPath.EndsWith("\\"))
                        skript.TransferdateiPfad = fbd.SelectedPath + @"\" + skript.TransferdateiPfad;
                    else
                        skript.TransferdateiPfad = fbd.SelectedPath + skript.TransferdateiPfad;

                    // Only scripts that already had a long text folder get the chosen folder; an
                    // empty value stays empty.
                    if (skript.LangTextVerzeichnis != "")
                        skript.LangTextVerzeichnis = fbd.SelectedPath;

                    skript.Speichern();
                    skript.LeaveEditmode();
                }

                
                // Runs only after every script of the profile has been saved.
                ProfilAktualisieren();

                // The flag brackets the insertion into the search panel and is cleared as soon as
                // the call returns.
                inserting = true;
                ucImportSuchPanel.ProfilAusProfildateiHinzufügen(aktProfil);
                inserting = false;

                tbName.Text = aktProfil.Name;
                // Only the date part is shown, in the short date format of the current culture.
                tbDatum.Text = aktProfil.Erstellungsdatum.Date.ToShortDateString();
                rtBeschreibung.Text = aktProfil.Beschreibung;

                // Afterwards the scripts are listed, the general tab is selected and the toolbar
                // state is refreshed.
                ucImportSuchPanel.SkripteAuflisten(aktProfil);

                tcImport.SelectedTab = tpAllgemein;
                UpdateButtons();

            }
        }

        /// <summary>
        /// Shows ProfildateiDialog modally and, on OK, writes aktProfil as a profile file to the
        /// chosen path with the entered licence key.
        /// </summary>
        private void ProfilDateiErstellen()
        {
            ProfildateiDialog pdd = new ProfildateiDialog();
            pdd.ShowDialog();
            if (pdd.DialogResult == DialogResult.OK )
            {
                // The dialog is closed before the file is written; any other result than OK or
                // Cancel skips both branches.
                pdd.Close();
                Profildatei profOut = new Profildatei(aktProfil);
                profOut.ProfildateiGenerieren(pdd.Pfad, pdd.Lizenzschlüssel);
            }
            else if(pdd.DialogResult == DialogResult.Cancel)
                pdd.Close();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // on every path.
            pdd.Dispose();
            
        }
        #endregion Profildatei-Verwaltung

        #region Menüpunkte
        /// <summary>
        /// Wired to the menu item in Init; it only forwards to ProfilDateiErstellen.
        /// </summary>
        private void mIProfildateiErstellen_Click(object sender, EventArgs e)
        {
            ProfilDateiErstellen();
        }

        /// <summary>
        /// Wired to the menu item in Init; it only forwards to ProfilDateiLaden.
        /// </summary>
        private void mIProfildateiLaden_Click(object sender, EventArgs e)
        {
            ProfilDateiLaden();
        }

        #endregion Menüpunkte

        #region Init
        /// <summary>
        /// Sets up the dialog once after InitializeComponent; it subscribes events without
        /// unsubscribing, so calling it twice would make every handler run twice.
        /// </summary>
        private void Init()
		{
			// The array has one slot per column; only the named columns get a type, all others
			// keep the enum's default value.
			ZephirColumnTypes [] types = new ZephirColumnTypes [ lvDateiAnsicht.Columns.Count ];
			types [ chIndex.Index ] = ZephirColumnTypes.Decimal;
			types [ chWert.Index ]  = ZephirColumnTypes.Text;
			lvDateiAnsicht.SetColumnTypes ( types );

			types = new ZephirColumnTypes [ lvZephirAnsicht.Columns.Count ];
			types [ chTyp.Index ]		= ZephirColumnTypes.Text;
			types [ chFeldname.Index ]	= ZephirColumnTypes.Text;
			types [ chIndex2.Index ]	= ZephirColumnTypes.Decimal;
			lvZephirAnsicht.SetColumnTypes ( types );

            
            // Focus on the profile or script list of the search panel is routed to separate
            // handlers, while losing focus shares one handler.
            ucImportSuchPanel.ProfilListView.GotFocus += new EventHandler(profilListView_GotFocus);
            ucImportSuchPanel.SkriptListView.GotFocus += new EventHandler(skriptListView_GotFocus);

            ucImportSuchPanel.ProfilListView.LostFocus += new EventHandler(listView_LostFocus);
            ucImportSuchPanel.SkriptListView.LostFocus += new EventHandler(listView_LostFocus);

           
            InitZephirBaseClass(ucImportSuchPanel, tcImport, false);

			HandBuchTyp = HandBuchTyp.Importtask;

            // The search is started before the delimiter combos are filled.
            ucImportSuchPanel.SucheBeginnen();

			// Index 0 refers to the items present at this point, because the Zeichensatz entries
			// are appended only by the loop further down.
			cbTrennzeichen.SelectedIndex=0;
            cbCodierung.SelectedIndex=0;
            cbZusatztrennzeichen.SelectedIndex = 0;
            
			// Zeichensatz must be filled before the loop below copies it into the combo boxes.
			InitialisiereZeichensatz();
            // The toolbar buttons must exist before their ToolTipText is set further down.
            InitialisiereToolBarButtons();
			
			cbArtFüllen();
			lvZephirAnsicht.Sorting=SortOrder.None;
			lvDateiAnsicht.Sorting=SortOrder.None;
			buKopieren.Visible=true;
			// The record selector starts at record 1.
			dpDatensatz.Value=1;
        
			// Both combo boxes get the same entries in the same order, so a given character has
			// the same index in each.
			for(int i=0; i<Zeichensatz.Count; i++)
			{
				cbTrennzeichen.Items.Add(Zeichensatz[i]);
				cbZusatztrennzeichen.Items.Add(Zeichensatz[i]);
			}

            // Installs the change handlers on the whole form first, so that one control can be
            // excluded right afterwards.
            ChangedHandlerInstallieren(this);

            // Ausschalten des ChangedEventHandlers bei diesem Control, da Fehler in der ImportAnsicht sonst durch ChangedSetzen der Profil verursacht wurde
            ChangedHandlerDeinstallieren(this.dpDatensatz);
            

            // Called once, after the change handlers are in place and before the event
            // subscriptions.
            SetProtected(false, false);

            #region EventSubscriber
            // The profile list reacts to activation and selection, the script list also to check
            // changes.
            ucImportSuchPanel.ProfilListView.ItemActivate += new EventHandler(lvProfile_ItemActivate);
            ucImportSuchPanel.ProfilListView.SelectedIndexChanged += new EventHandler(lvProfile_SelectedIndexChanged);


            ucImportSuchPanel.SkriptListView.SelectedIndexChanged += new EventHandler(lvSkripte_SelectedIndexChanged);
            ucImportSuchPanel.SkriptListView.ItemActivate += new EventHandler(lvSkripte_ItemActivate);
            ucImportSuchPanel.SkriptListView.ItemCheck += new ItemCheckEventHandler(SkriptListView_ItemCheck);

            // Dragging a row out of the file view and dropping it on the field view is handled by
            // these three handlers.
            lvDateiAnsicht.ItemDrag += new ItemDragEventHandler(lvDateiAnsicht_ItemDrag);

            lvZephirAnsicht.DragDrop += new DragEventHandler(lvZephirAnsicht_DragDrop);
            lvZephirAnsicht.DragEnter += new DragEventHandler(lvZephirAnsicht_DragEnter);

            dpDatensatz.Click += new EventHandler(dpDatensatz_Click);
            dpDatensatz.MouseWheel += new MouseEventHandler(dpDatensatz_MouseWheel);

            cbFunktionenAktivieren.CheckedChanged += new EventHandler(cbFunktionenAktivieren_CheckedChanged);
            buHinzufügen.Click += new EventHandler(buHinzufügen_Click);
            buFunktionEntfernen.Click += new EventHandler(buFunktionEntfernen_Click);
            cbAktion.SelectedValueChanged += new EventHandler(cbAktion_SelectedValueChanged);
            lvFunktionen.SelectedIndexChanged += new EventHandler(lvFunktionen_SelectedIndexChanged);
            mIProfildateiErstellen.Click += new EventHandler(mIProfildateiErstellen_Click);
            mIProfildateiLaden.Click += new EventHandler(mIProfildateiLaden_Click);

            this.Closed += new EventHandler(ImportDialog_Closed);

            buLangtextVerzeichnis.Click += new EventHandler(buLangtextVerzeichnis_Click);
            tbLangtextVerzeichnis.TextChanged += new EventHandler(tbLangtextVerzeichnis_TextChanged);

            #endregion

            #region Tooltips

            // ToolTipText is set directly on the toolbar buttons, while the form's controls use
            // the shared toolTip component.
            buLog.ToolTipText = "Zeigt die Inhalt des LogFiles an";
            buImport.ToolTipText = "Startet den Datentransfer";
            toolTip.SetToolTip(this.cbArt, Sprachtools.Translate("Legt die Art fest"));
            toolTip.SetToolTip(this.buÜbernehmen, Sprachtools.Translate("Erstellt im angegebenen Feld eine Zuordnung"));
            toolTip.SetToolTip(this.buEntfernen, Sprachtools.Translate("Entfernt die Zuordnung im angegebenen Feld"));
            toolTip.SetToolTip(this.cbBelege, Sprachtools.Translate("Erzeugt die Folgebelege"));
            toolTip.SetToolTip(this.cbCodierung, Sprachtools.Translate("Stellt den Umlaut richtig dar"));
            toolTip.SetToolTip(this.cbTrennzeichen, Sprachtools.Translate("Gibt das Trennzeichen an wodurch die Felder getrennt sind"));
            toolTip.SetToolTip(this.cbZusatztrennzeichen, Sprachtools.Translate("Gibt das zusätzliche Trennzeichen an wodurch die Felder getrennt sind"));
            toolTip.SetToolTip(this.tbFeldanzahl, Sprachtools.Translate("Gibt an wieviele Felder sich in der Auslagerungsdatei befinden "));
            toolTip.SetToolTip(this.cbSpaltenNamen, Sprachtools.Translate("Gibt an ob die erste Zeile in der Auslagerungsdatei die Feldnamen enthält."));
            toolTip.SetToolTip(this.lvDatenSatzVorAnsicht, Sprachtools.Translate("Zeigt die ersten 5 Datensätze der Auslagerungsdatei."));
            toolTip.SetToolTip(this.cbTrimmen, Sprachtools.Translate("Whitespacezeichen an Anfang und Ende von Zeichenketten werden entfernt."));

            toolTip.SetToolTip(this.buPfadSuche, Sprachtools.Translate("Wählen Sie hier Ihre Auslagerungsdatei"));
            toolTip.SetToolTip(this.buLangtextVerzeichnis, Sprachtools.Translate("Wählen Sie hier Ihr Verzeichnis mit den Langtextdateien aus"));

            // SetToolTip replaces an existing text, so this text for cbArt overrides the one set
            // earlier.
            toolTip.SetToolTip(this.cbArt, Sprachtools.Translate("Gibt an in welches Modul die Daten übermittelt werden sollen."));
            toolTip.SetToolTip(this.tcImport, Sprachtools.Translate("Gibt an in welches Modul Daten übermittelt werden sollen."));

            #endregion Tooltips

            // Die Labels und Textboxen für Langtexte sollen nur angezeigt werden wenn
            // Langtexte zugewiesen wurden.
            lblLangtextVerzeichnis.Visible = false;
            tbLangtextVerzeichnis.Visible = false;
            buLangtextVerzeichnis.Visible = false;

			// Runs after the long text controls are hidden.
			UpdateButtons();

            // The follow-up documents checkbox stays hidden.
            cbBelege.Visible = false;

            // Eventhandler installieren
            setzeFocusEvents();
            // Calls the resize handler once with null arguments to lay out the group box at start,
            // so that handler must cope with null sender and args.
            groupBox3_Resize(null, null);
            // Set last, so the window can be resized whatever border style was set before.
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;

		}

        /// <summary>
        /// Creates the Start, Profil and Log buttons and inserts them at positions 8, 9 and 10,
        /// which requires the toolbar to hold at least 8 buttons already, otherwise Insert throws;
        /// it also disables Bearbeiten and resets the mode to profile.
        /// </summary>
        private void InitialisiereToolBarButtons()
        {
            buLog = new ToolBarButton();
            buLog.Text = Sprachtools.Translate("Log");
            buLog.ImageIndex = 15;
            buImport = new ToolBarButton();
            buImport.Text = Sprachtools.Translate("Start");
            buImport.ImageIndex = 5;
            buBearbeiten.Enabled = false;
            buBearbeiten.Text = Sprachtools.Translate("Bearbeiten");
            skriptOderProfil = PROFIL;
            buProfil = new ToolBarButton();
            // The Profil button is a drop-down button that opens contextMenu2.
            buProfil.DropDownMenu = contextMenu2;
            buProfil.ImageIndex = 13;
            buProfil.Style = ToolBarButtonStyle.DropDownButton;
            buProfil.Text = Sprachtools.Translate("Profil");

            toolBar.Buttons.Insert(8, buImport);
            toolBar.Buttons.Insert(9, buProfil);
            toolBar.Buttons.Insert(10, buLog);
        }

        /// <summary>
        /// Adds 34 entries, each beginning with the character it stands for, followed by its German
        /// name; the combo boxes show these texts, so their order fixes the delimiter indices.
        /// </summary>
        private void InitialisiereZeichensatz()
        {
            Zeichensatz.Add("!    Ausrufungszeichen");
            Zeichensatz.Add("''   Gerade Anführungszeichen oben");
            Zeichensatz.Add("#    Nummer-Zeichen");
            Zeichensatz.Add("$    Dollar-Zeichen");
            Zeichensatz.Add("%    Prozent-Zeichen");
            Zeichensatz.Add("&    Kaufmännisches Und");
            Zeichensatz.Add("'    Apostroph");
            Zeichensatz.Add("(    Linke Klammer");
            Zeichensatz.Add(")    Rechte Klammer");
            Zeichensatz.Add("*    Sternchen");
            Zeichensatz.Add("+    Plus");
            Zeichensatz.Add(",    Komma");
            Zeichensatz.Add("-    Bindestrich");
            Zeichensatz.Add(".    Punkt");
            Zeichensatz.Add("/    Schrägstrich");
            Zeichensatz.Add(":    Doppelpunkt");
            Zeichensatz.Add(";    Semikolon ");
            Zeichensatz.Add("<    Kleiner als");
            Zeichensatz.Add("=    Gleichheitszeichen");
            Zeichensatz.Add(">    Größer als");
            Zeichensatz.Add("?    Fragezeichen");
            Zeichensatz.Add("@    at-Zeichen");
            Zeichensatz.Add("[    Linke, eckige Klammer");
            Zeichensatz.Add("\\    Umgekehrter Schrägstrich");
            Zeichensatz.Add("]    Rechte, eckige Klammer");
            Zeichensatz.Add("^    Zirkumflex");
            Zeichensatz.Add("_    Unterstrich");
            Zeichensatz.Add("`    Akut");
            Zeichensatz.Add("{    Linke geschweifte Klammer");
            Zeichensatz.Add("|    senkrechter Strich");
            Zeichensatz.Add("}    Rechte geschweifte Klammer");
            Zeichensatz.Add("~    Tilde");
            // Line break and tab have no printable character, so their entries begin with a
            // placeholder or with spaces.
            Zeichensatz.Add("[]   Zeilenumbruch");
            Zeichensatz.Add("     Tabulator");
        }
		#endregion Init

		#region Initialisieren Zephir Ansicht ( Zephirfelder, Feldtyp aktuelle Tabelle)

		/// <summary>
		/// Asks ZephirSpalten for the fields and types of the given import type, then keeps the
		/// lists it exposes afterwards in Felder and Typen; read before the call, they would hold
		/// the result of an earlier lookup.
		/// </summary>
		private void Init_FeldnamenFürZephirAnsicht(ImportTyp aus)
		{
			ZephirSpalten.GetZephirFelderUndTypen(aus);
			Felder=ZephirSpalten.Felder;
			Typen=ZephirSpalten.Typen;
		}

		#endregion Initialisieren
    }
}
