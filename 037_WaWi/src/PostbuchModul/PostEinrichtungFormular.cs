/*
 * Provides the form for setting up post books: a search panel lists the books, and a tab control
 * edits the selected book's number, name and area, the users allowed to use it with their rights,
 * its archiving and its immediate-entry setting. Picking a row in the search list runs
 * EintragAusgewählt, which loads the book and its user list, and MaskenLaden then fills the
 * controls. Speichern writes the fields back through DatenAusDialog and saves the book and each
 * modified user. The immediate-entry choice is written to the postbuecher table at once when the
 * combo text changes, and again on save. The flags inserting and hakenladen suppress event
 * handling while the form itself changes list rows or the combo, and UpdateButtons recomputes
 * every toolbar button after each state change.
 */
using WindowsControlLibrary.Base.Helper;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using CallaTia;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WaWi.Postbuch;
namespace PostbuchModul
{
	/// <summary>
	/// Summary description for PostEinrichtungFormular.
	/// </summary>
	public class PostEinrichtungFormular : FenvitoBaseForm
	{
		/// <summary>
		/// Book currently shown; null when no row is selected, which most methods check before
		/// doing anything.
		/// </summary>
		public Postbuch aktPostbuch;
		/// <summary>
		/// Users of the current book as loaded by UpdateUser; the rights handlers read entry n-1
		/// for row n of lvUser.
		/// </summary>
		public System.Collections.IList aktPostbuchUserListe;
		/// <summary>
		/// Index of the selected row in lvUser, or -1 when none is selected; SpeicherabfrageUser
		/// only asks about unsaved rights when it is above -1.
		/// </summary>
		public int aktPostbuchUserIndex;
		/// <summary>
		/// Set while rows are added or updated in code, so that Neu and the search list's selection
		/// handler ignore the resulting events.
		/// </summary>
		private bool inserting = false;
		/// <summary>
		/// True while a book is being created or edited; it makes MaskenLaden fill the data fields
		/// even when the archive tab is selected.
		/// </summary>
		private bool bearbeiten = false;
		/// <summary>
		/// True when the form is opened as a chooser; a double-click on a book then acts like OK
		/// instead of starting editing.
		/// </summary>
		private bool suche = false;
		/// <summary>
		/// Guards the immediate-entry combo: while true, cobSoforteintrag_TextChanged writes
		/// nothing, and MaskenLaden skips reading the value again.
		/// </summary>
		private bool hakenladen = false;
		/// <summary>
		/// Marks unsaved rights changes on users; it enables saving and triggers the prompt in
		/// SpeicherabfrageUser.
		/// </summary>
		private bool aktPostbuchuserModified = false;
		/// <summary>
		/// Set only in the constructor, when the PZE licence can be opened; without it the New
		/// button stays disabled.
		/// </summary>
		private readonly bool lizenzManagement;
		/// <summary>
		/// Set when the user cancels the rights prompt, so the next call to SpeicherabfrageUser
		/// returns false once and then clears it.
		/// </summary>
		private bool abgebrochen = false;
        public Postbuch PostbuecherID;

		private System.ComponentModel.IContainer components;
		private PostEinrichtungSuchPanel ucSuchPanel;
		private WindowsControlLibrary.FenvitoTabControl tcEinrichtung;
		private System.Windows.Forms.TabPage tabEinrichtung;
		private System.Windows.Forms.GroupBox gbZugang;
		private System.Windows.Forms.GroupBox gbDaten;
		private WindowsControlLibrary.FenvitoLabel laNummer;
		private WindowsControlLibrary.FenvitoLabel laBezeichnung;
		private WindowsControlLibrary.FenvitoLabel laBereich;
		private WindowsControlLibrary.FenvitoTextBox tbNummer;
		private WindowsControlLibrary.FenvitoTextBox tbBezeichnung;
		private PersonalModul.Unternehmensstruktur.BereichePicker ucBereichPicker;
		private WindowsControlLibrary.SpecialControls.EditableListView lvUser;
		private System.Windows.Forms.ColumnHeader chUser;
		private System.Windows.Forms.TabPage tabArchiv;
		private System.Windows.Forms.GroupBox gbArchivieren;
		private WindowsControlLibrary.FenvitoRadioButton rbArchivAufheb;
		private WindowsControlLibrary.FenvitoRadioButton rbArchivTrue;
		private WindowsControlLibrary.FenvitoLabel label11;
		private WindowsControlLibrary.FenvitoDatePicker dateAbschlussBis;
		private WindowsControlLibrary.FenvitoLabel label10;
		private WindowsControlLibrary.FenvitoDatePicker dateAbschlussVon;
		private System.Windows.Forms.Button buArchiv;
		private System.Windows.Forms.ColumnHeader chRechte;
		private WindowsControlLibrary.FenvitoComboBox cobSoforteintrag;
		private WindowsControlLibrary.FenvitoLabel laSoforteintrag;
		private System.Windows.Forms.GroupBox gbRechte;
		private WindowsControlLibrary.FenvitoCheckBox cbSchreibrecht;
		private WindowsControlLibrary.FenvitoCheckBox cbLeserecht;
		private WindowsControlLibrary.FenvitoCheckBox cbLöschrecht;

        /// <summary>
        /// Opens the form for normal use: no chooser mode, the search text becomes "*", and the
        /// search starts at once.
        /// </summary>
        public PostEinrichtungFormular(User user)
            : this(user,false,string.Empty)
        {
            ucSuchPanel.SucheBeginnen();
        }
		/// <summary>
		/// Display texts of the immediate-entry setting, stored as 1, 0 and 2 in that order.
		/// </summary>
		string[] sofeintr = new string[3];
		/// <summary>
		/// The base call passes user, licence type and a form key; the steps below depend on the
		/// controls built by InitializeComponent.
		/// </summary>
		public PostEinrichtungFormular(User user, bool suche, string suchstring) : base(user, CallaTia.LizenzTyp.Unbekannt, "70")
		{
			this.user=user;
            this.dbConn = user.Datenbankverbindung;
			InitializeComponent();
			sofeintr[0] = "immer";
			sofeintr[1] = "nach Rückfrage";
			sofeintr[2] = "nie";
			cobSoforteintrag.Items.AddRange(sofeintr);
			// The combo starts locked and is unlocked only by Bearbeiten, or for book ID 1 by the
			// list selection handler.
			this.cobSoforteintrag.ProtectedSperre = true;
			this.cobSoforteintrag.Protected = true;
			this.suche = suche;
			InitFenvitoBaseClass(ucSuchPanel, tcEinrichtung, suche);
            this.HandBuchTyp = HandBuchTyp.PostEinrichtung;
			buDrucken.Visible=false;
			toolBar.Buttons.Remove(buDrucken);
			ChangedHandlerInstallieren(tcEinrichtung);
			this.rbArchivTrue.Checked=true;
			// A null or empty search string falls back to "*".
			this.ucSuchPanel.tbSuchText.Text = suchstring != null && suchstring != string.Empty ? suchstring : "*";
			ucSuchPanel.PostbücherListView.SelectedIndexChanged += new EventHandler(PostbücherListView_SelectedIndexChanged);
            ucSuchPanel.PostbücherListView.ItemActivate += new EventHandler(PostbücherListView_ItemActivate);
			cobSoforteintrag.TextChanged += new EventHandler(cobSoforteintrag_TextChanged);
			
            // Starts with an empty mask, edit mode off and the rights boxes disabled and cleared
            // before anything is selected.
            LeereMaskeLaden(tcEinrichtung);			
			BearbeitenVerlassen();
			Postbücher.GetStandardPostbuch();
			Editiermodus(false);
			// The licence is only probed: if it opens, it is closed again at once and
			// lizenzManagement is set.
			Lizenz licpb = Lizenzen.OpenLicense(LizenzTyp.PZE);
			if(licpb != null)
			{
				lizenzManagement = true;
				Lizenzen.CloseLicense(licpb);
			}
			else
			{
				// Without the licence, the area filter in the search panel is locked.
				ucSuchPanel.ucBereichePicker.Protected = true;
			}
			UpdateGbZugang(false);
			UpdateGbZugang(false,false,false);
			// Without Write permission for "46", the archive group is hidden.
			if(!Benutzerverwaltung.User.Current.RolePermission("46", RoleAccess.Write))
			{
				gbArchivieren.Hide();
			}
			UpdateButtons();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostEinrichtungFormular));
			this.tcEinrichtung = new WindowsControlLibrary.FenvitoTabControl();
			this.tabEinrichtung = new System.Windows.Forms.TabPage();
			this.gbRechte = new System.Windows.Forms.GroupBox();
			this.cbSchreibrecht = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbLeserecht = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbLöschrecht = new WindowsControlLibrary.FenvitoCheckBox();
			this.gbDaten = new System.Windows.Forms.GroupBox();
			this.ucBereichPicker = new PersonalModul.Unternehmensstruktur.BereichePicker();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
			this.laBereich = new WindowsControlLibrary.FenvitoLabel();
			this.laBezeichnung = new WindowsControlLibrary.FenvitoLabel();
			this.laNummer = new WindowsControlLibrary.FenvitoLabel();
			this.gbZugang = new System.Windows.Forms.GroupBox();
			this.lvUser = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chUser = new System.Windows.Forms.ColumnHeader();
			this.chRechte = new System.Windows.Forms.ColumnHeader();
			this.tabArchiv = new System.Windows.Forms.TabPage();
			this.gbArchivieren = new System.Windows.Forms.GroupBox();
			this.laSoforteintrag = new WindowsControlLibrary.FenvitoLabel();
			this.cobSoforteintrag = new WindowsControlLibrary.FenvitoComboBox();
			this.rbArchivAufheb = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbArchivTrue = new WindowsControlLibrary.FenvitoRadioButton();
			this.label11 = new WindowsControlLibrary.FenvitoLabel();
			this.dateAbschlussBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.dateAbschlussVon = new WindowsControlLibrary.FenvitoDatePicker();
			this.buArchiv = new System.Windows.Forms.Button();
			this.ucSuchPanel = new WaWi.Postbuch.PostEinrichtungSuchPanel();
			this.tcEinrichtung.SuspendLayout();
			this.tabEinrichtung.SuspendLayout();
			this.gbRechte.SuspendLayout();
			this.gbDaten.SuspendLayout();
			this.gbZugang.SuspendLayout();
			this.tabArchiv.SuspendLayout();
			this.gbArchivieren.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buAbbrechen.Location = new System.Drawing.Point(256, 384);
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
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(758, 50);
			// 
			// buErweitern
			// 
			this.buErweitern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buErweitern.Location = new System.Drawing.Point(336, 384);
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buOK.Location = new System.Drawing.Point(176, 384);
			// 
			// tcEinrichtung
			// 
			this.tcEinrichtung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcEinrichtung.ControlGuid = new System.Guid("7ba5b5fa-4a7c-4beb-b2d7-63332386d975");
			this.tcEinrichtung.Controls.Add(this.tabEinrichtung);
			this.tcEinrichtung.Controls.Add(this.tabArchiv);
			this.tcEinrichtung.Location = new System.Drawing.Point(376, 56);
			this.tcEinrichtung.Name = "tcEinrichtung";
			this.tcEinrichtung.SelectedIndex = 0;
			this.tcEinrichtung.Size = new System.Drawing.Size(390, 352);
			this.tcEinrichtung.TabIndex = 47;
			this.tcEinrichtung.SelectedIndexChanged += new System.EventHandler(this.tcEinrichtung_SelectedIndexChanged);
			// 
			// tabEinrichtung
			// 
			this.tabEinrichtung.Controls.Add(this.gbRechte);
			this.tabEinrichtung.Controls.Add(this.gbDaten);
			this.tabEinrichtung.Controls.Add(this.gbZugang);
			this.tabEinrichtung.Location = new System.Drawing.Point(4, 24);
			this.tabEinrichtung.Name = "tabEinrichtung";
			this.tabEinrichtung.Size = new System.Drawing.Size(382, 324);
			this.tabEinrichtung.TabIndex = 0;
			this.tabEinrichtung.Text = "Einrichtung";
			// 
			// gbRechte
			// 
			this.gbRechte.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbRechte.Controls.Add(this.cbSchreibrecht);
			this.gbRechte.Controls.Add(this.cbLeserecht);
			this.gbRechte.Controls.Add(this.cbLöschrecht);
			this.gbRechte.Location = new System.Drawing.Point(0, 108);
			this.gbRechte.Name = "gbRechte";
			this.gbRechte.Size = new System.Drawing.Size(382, 56);
			this.gbRechte.TabIndex = 5;
			this.gbRechte.TabStop = false;
			this.gbRechte.Text = "Rechte";
			// 
			// cbSchreibrecht
			// 
			this.cbSchreibrecht.AutoSize = true;
			this.cbSchreibrecht.Location = new System.Drawing.Point(156, 24);
			this.cbSchreibrecht.Name = "cbSchreibrecht";
			this.cbSchreibrecht.Size = new System.Drawing.Size(82, 19);
			this.cbSchreibrecht.TabIndex = 1;
			this.cbSchreibrecht.Text = "Schreiben";
			this.cbSchreibrecht.UseVisualStyleBackColor = true;
			this.cbSchreibrecht.CheckedChanged += new System.EventHandler(this.cbSchreibrecht_CheckedChanged);
			// 
			// cbLeserecht
			// 
			this.cbLeserecht.AutoSize = true;
			this.cbLeserecht.Location = new System.Drawing.Point(40, 24);
			this.cbLeserecht.Name = "cbLeserecht";
			this.cbLeserecht.Size = new System.Drawing.Size(61, 19);
			this.cbLeserecht.TabIndex = 0;
			this.cbLeserecht.Text = "Lesen";
			this.cbLeserecht.UseVisualStyleBackColor = true;
			this.cbLeserecht.CheckedChanged += new System.EventHandler(this.cbLeserecht_CheckedChanged);
			// 
			// cbLöschrecht
			// 
			this.cbLöschrecht.AutoSize = true;
			this.cbLöschrecht.Location = new System.Drawing.Point(282, 24);
			this.cbLöschrecht.Name = "cbLöschrecht";
			this.cbLöschrecht.Size = new System.Drawing.Size(74, 19);
			this.cbLöschrecht.TabIndex = 1;
			this.cbLöschrecht.Text = "Löschen";
			this.cbLöschrecht.UseVisualStyleBackColor = true;
			this.cbLöschrecht.CheckedChanged += new System.EventHandler(this.cbLöschrecht_CheckedChanged);
			// 
			// gbDaten
			// 
			this.gbDaten.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbDaten.Controls.Add(this.ucBereichPicker);
			this.gbDaten.Controls.Add(this.tbBezeichnung);
			this.gbDaten.Controls.Add(this.tbNummer);
			this.gbDaten.Controls.Add(this.laBereich);
			this.gbDaten.Controls.Add(this.laBezeichnung);
			this.gbDaten.Controls.Add(this.laNummer);
			this.gbDaten.Location = new System.Drawing.Point(0, 0);
			this.gbDaten.Name = "gbDaten";
			this.gbDaten.Size = new System.Drawing.Size(382, 106);
			this.gbDaten.TabIndex = 4;
			this.gbDaten.TabStop = false;
			// 
			// ucBereichPicker
			// 
			this.ucBereichPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucBereichPicker.Location = new System.Drawing.Point(96, 76);
			this.ucBereichPicker.Name = "ucBereichPicker";
			this.ucBereichPicker.Size = new System.Drawing.Size(278, 21);
			this.ucBereichPicker.TabIndex = 6;
			this.ucBereichPicker.AuswahlGeändert += new System.EventHandler(this.ucBereichPicker_AuswahlGeändert);
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(96, 48);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(278, 21);
			this.tbBezeichnung.TabIndex = 5;
			// 
			// tbNummer
			// 
			this.tbNummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(96, 20);
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(278, 21);
			this.tbNummer.TabIndex = 4;
			// 
			// laBereich
			// 
			this.laBereich.Location = new System.Drawing.Point(8, 76);
			this.laBereich.Name = "laBereich";
			this.laBereich.Size = new System.Drawing.Size(80, 21);
			this.laBereich.TabIndex = 3;
			this.laBereich.Text = "Bereich";
			this.laBereich.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laBezeichnung
			// 
			this.laBezeichnung.Location = new System.Drawing.Point(8, 48);
			this.laBezeichnung.Name = "laBezeichnung";
			this.laBezeichnung.Size = new System.Drawing.Size(80, 21);
			this.laBezeichnung.TabIndex = 2;
			this.laBezeichnung.Text = "Bezeichnung";
			this.laBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laNummer
			// 
			this.laNummer.Location = new System.Drawing.Point(8, 20);
			this.laNummer.Name = "laNummer";
			this.laNummer.Size = new System.Drawing.Size(56, 21);
			this.laNummer.TabIndex = 1;
			this.laNummer.Text = "Nummer";
			this.laNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbZugang
			// 
			this.gbZugang.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbZugang.Controls.Add(this.lvUser);
			this.gbZugang.Location = new System.Drawing.Point(0, 164);
			this.gbZugang.Name = "gbZugang";
			this.gbZugang.Size = new System.Drawing.Size(382, 156);
			this.gbZugang.TabIndex = 3;
			this.gbZugang.TabStop = false;
			this.gbZugang.Text = "Zugang";
			// 
			// lvUser
			// 
			this.lvUser.AllowColumnReorder = true;
			this.lvUser.BackColor = System.Drawing.SystemColors.Window;
			this.lvUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					this.chUser,
																					this.chRechte});
			this.lvUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvUser.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvUser.FullRowSelect = true;
			this.lvUser.GridLines = true;
			this.lvUser.HideSelection = false;
			this.lvUser.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.lvUser.Location = new System.Drawing.Point(3, 17);
			this.lvUser.Name = "lvUser";
			this.lvUser.Protected = false;
			this.lvUser.Size = new System.Drawing.Size(376, 136);
			this.lvUser.TabIndex = 0;
			this.lvUser.UseCompatibleStateImageBehavior = false;
			this.lvUser.View = System.Windows.Forms.View.Details;
			this.lvUser.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvUser_ItemLöschen);
			this.lvUser.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvUser_ItemHinzufügen);
			this.lvUser.SelectedIndexChanged += new System.EventHandler(this.lvUser_SelectedIndexChanged);
			// 
			// chUser
			// 
			this.chUser.Text = "User";
			// 
			// chRechte
			// 
			this.chRechte.Text = "Rechte";
			// 
			// tabArchiv
			// 
			this.tabArchiv.Controls.Add(this.gbArchivieren);
			this.tabArchiv.Location = new System.Drawing.Point(4, 24);
			this.tabArchiv.Name = "tabArchiv";
			this.tabArchiv.Size = new System.Drawing.Size(382, 324);
			this.tabArchiv.TabIndex = 1;
			this.tabArchiv.Text = "Archivierung";
			// 
			// gbArchivieren
			// 
			this.gbArchivieren.Controls.Add(this.laSoforteintrag);
			this.gbArchivieren.Controls.Add(this.cobSoforteintrag);
			this.gbArchivieren.Controls.Add(this.rbArchivAufheb);
			this.gbArchivieren.Controls.Add(this.rbArchivTrue);
			this.gbArchivieren.Controls.Add(this.label11);
			this.gbArchivieren.Controls.Add(this.dateAbschlussBis);
			this.gbArchivieren.Controls.Add(this.label10);
			this.gbArchivieren.Controls.Add(this.dateAbschlussVon);
			this.gbArchivieren.Controls.Add(this.buArchiv);
			this.gbArchivieren.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbArchivieren.Location = new System.Drawing.Point(0, 0);
			this.gbArchivieren.Name = "gbArchivieren";
			this.gbArchivieren.Size = new System.Drawing.Size(382, 154);
			this.gbArchivieren.TabIndex = 8;
			this.gbArchivieren.TabStop = false;
			// 
			// laSoforteintrag
			// 
			this.laSoforteintrag.Location = new System.Drawing.Point(16, 119);
			this.laSoforteintrag.Name = "laSoforteintrag";
			this.laSoforteintrag.Size = new System.Drawing.Size(172, 27);
			this.laSoforteintrag.TabIndex = 11;
			this.laSoforteintrag.Text = "Kontakte in Postbuch und\r\nBriefdokumente archivieren";
			this.laSoforteintrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSoforteintrag
			// 
			this.cobSoforteintrag.FormattingEnabled = true;
			this.cobSoforteintrag.Location = new System.Drawing.Point(205, 121);
			this.cobSoforteintrag.Name = "cobSoforteintrag";
			this.cobSoforteintrag.Size = new System.Drawing.Size(110, 23);
			this.cobSoforteintrag.TabIndex = 10;
			// 
			// rbArchivAufheb
			// 
			this.rbArchivAufheb.Location = new System.Drawing.Point(88, 56);
			this.rbArchivAufheb.Name = "rbArchivAufheb";
			this.rbArchivAufheb.Size = new System.Drawing.Size(112, 24);
			this.rbArchivAufheb.TabIndex = 2;
			this.rbArchivAufheb.Text = "Archiv aufheben";
			// 
			// rbArchivTrue
			// 
			this.rbArchivTrue.Location = new System.Drawing.Point(224, 56);
			this.rbArchivTrue.Name = "rbArchivTrue";
			this.rbArchivTrue.Size = new System.Drawing.Size(96, 24);
			this.rbArchivTrue.TabIndex = 1;
			this.rbArchivTrue.Text = "Archivieren";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(192, 24);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(32, 21);
			this.label11.TabIndex = 6;
			this.label11.Text = "bis";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateAbschlussBis
			// 
			this.dateAbschlussBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateAbschlussBis.Location = new System.Drawing.Point(224, 24);
			this.dateAbschlussBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAbschlussBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateAbschlussBis.Name = "dateAbschlussBis";
			this.dateAbschlussBis.Size = new System.Drawing.Size(87, 21);
			this.dateAbschlussBis.TabIndex = 4;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 24);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 21);
			this.label10.TabIndex = 4;
			this.label10.Text = "Datum von";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateAbschlussVon
			// 
			this.dateAbschlussVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateAbschlussVon.Location = new System.Drawing.Point(88, 24);
			this.dateAbschlussVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAbschlussVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateAbschlussVon.Name = "dateAbschlussVon";
			this.dateAbschlussVon.Size = new System.Drawing.Size(87, 21);
			this.dateAbschlussVon.TabIndex = 3;
			// 
			// buArchiv
			// 
			this.buArchiv.Location = new System.Drawing.Point(88, 84);
			this.buArchiv.Name = "buArchiv";
			this.buArchiv.Size = new System.Drawing.Size(224, 23);
			this.buArchiv.TabIndex = 5;
			this.buArchiv.Text = "Jetzt durchführen";
			this.buArchiv.Click += new System.EventHandler(this.buArchiv_Click);
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(368, 328);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 46;
			// 
			// PostEinrichtungFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(758, 413);
			this.Controls.Add(this.tcEinrichtung);
			this.Controls.Add(this.ucSuchPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(774, 440);
			this.Name = "PostEinrichtungFormular";
			this.Text = "Postbucheinrichtung";
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.tcEinrichtung, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcEinrichtung.ResumeLayout(false);
			this.tabEinrichtung.ResumeLayout(false);
			this.gbRechte.ResumeLayout(false);
			this.gbRechte.PerformLayout();
			this.gbDaten.ResumeLayout(false);
			this.gbDaten.PerformLayout();
			this.gbZugang.ResumeLayout(false);
			this.tabArchiv.ResumeLayout(false);
			this.gbArchivieren.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Properties

		/// <summary>
		/// The base form's shared save, reject and change logic operates on the current book
		/// through this property.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get
			{ 
				return aktPostbuch;
			}
		}

		/// <summary>
		/// Exposes the search panel's list as the base form's active list.
		/// </summary>
		public override WindowsControlLibrary.FenvitoListView ActiveListView
		{
			get
			{ 
				return (WindowsControlLibrary.FenvitoListView)this.ucSuchPanel.PostbücherListView;
			}
		}
		#endregion

		#region überschriebene gemeinsame Methoden

		/// <summary>
		/// neuen Datensatz anlegen
		/// </summary>
		protected override void Neu()
		{
			// Does nothing while rows are being inserted or when the user cancels the pending save
			// prompt.
			if(!this.buNeu.Enabled || inserting || !Speicherabfrage()) return;
			Benutzerverwaltung.User.Current.RolePermissionEx("46", RoleAccess.Create);
			// When the user list has focus, New adds a user to the current book instead of
			// creating a book.
			if(this.lvUser.Focused)
			{
				lvUser_ItemHinzufügen(null,null);
				return;
			}
			try
			{
				BearbeitenVerlassen();
				// The new book exists only in memory until Speichern; edit mode and bearbeiten
				// make MaskenLaden show its empty fields.
				this.aktPostbuch = new Postbuch(this.user);
				Editiermodus(true);
				this.bearbeiten=true;
				MaskenLaden();
				this.tbNummer.Focus();
				UpdateButtons();
			}
			catch(System.ApplicationException ex)
			{
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Erstellen"));
			}
		}

		/// <summary>
		/// gezeigten Inhalt in Datenbank speichern
		/// </summary>
		protected override bool Speichern()
		{
			// Returns false without saving when the button is disabled, nothing is loaded, or any
			// control fails validation.
			if(!this.buSpeichern.Enabled || this.aktPostbuch == null || !this.ValidateAllControls(this)) return false;
			Benutzerverwaltung.User.Current.RolePermissionEx("46", RoleAccess.Read | RoleAccess.Write);
			try
			{
				// Read before Save so that a book created in this session is still known to be new
				// when the list row is added below.
				bool isNew = aktPostbuch.IsNew;
				// Throws ApplicationException on a missing name or area; the catch below turns
				// that into a notification and a false result.
				DatenAusDialog();
				aktPostbuch.Save();
				// Only users flagged Modified are written, so unchanged rights cause no database
				// writes.
				if(this.aktPostbuchUserListe != null)
				{
					foreach(Postbuchuser pbuser in aktPostbuchUserListe)
					{
						if(pbuser.Modified) pbuser.Save();
					}
				}
				if(isNew)
				{
					ListViewItem i = new ListViewItem(); // leeres ListViewItem
					// mit Tag versehen
					i.Tag = aktPostbuch.ID;
					// item an ListView hinzufügen
					this.ucSuchPanel.PostbücherListView.Items.Add(i);
				}
				// Same mapping as cobSoforteintrag_TextChanged: "immer" stores 1, "nach Rückfrage"
				// 0, "nie" 2; any other text leaves the column as it is.
				if(this.cobSoforteintrag.Text == "immer")
				{
					DatabaseLibrary.Parameter parameter = new DatabaseLibrary.Parameter("SofortEintrag", 1);
					Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("postbuecher", "PostbuchID = " + this.aktPostbuch.ID, parameter);
				}
				else if (this.cobSoforteintrag.Text == "nach Rückfrage")
				{
					DatabaseLibrary.Parameter parameter = new DatabaseLibrary.Parameter("SofortEintrag", 0);
					Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("postbuecher", "PostbuchID = " + this.aktPostbuch.ID, parameter);
				}
				else if (this.cobSoforteintrag.Text == "nie")
				{
					DatabaseLibrary.Parameter parameter = new DatabaseLibrary.Parameter("SofortEintrag", 2);
					Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("postbuecher", "PostbuchID = " + this.aktPostbuch.ID, parameter);
				}

                // Rights changes are saved by now; clearing the flag lets UpdateButtons disable
                // Save again.
                this.aktPostbuchuserModified = false;                               
				// Fills in the texts of the list row, including the blank row just added for a new
				// book.
				UpdateListViewItem();
				UpdateUser();
				UpdateButtons();
			}
			catch(System.ApplicationException ex)
			{
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// markierter Datensatz zur Bearbeitung öffnen
		/// </summary>
		protected override void Bearbeiten()
		{
            // Returns without editing when nothing is loaded, the button is disabled, or the
            // loaded book is the standard post book.
            if (aktPostbuch == null || !this.buBearbeiten.Enabled || aktPostbuch.ID == Postbücher.GetStandardPostbuch().ID) return;
			Benutzerverwaltung.User.Current.RolePermissionEx("46", RoleAccess.Read | RoleAccess.Write);
			try
			{
                // When QueryEditmode returns true, the mask is reloaded before edit mode is
                // switched on.
                if (aktPostbuch.QueryEditmode())
				{
					// neu laden, da Versionskonflikt erkannt wurde
					MaskenLaden();
				}
				Editiermodus(true);
				bearbeiten = true;
				// Maske neu laden
				MaskenLaden();
				// Unlocks the immediate-entry combo, which stays locked outside of editing.
				this.cobSoforteintrag.ProtectedSperre = false;
				this.cobSoforteintrag.Protected = false;
				this.tbNummer.Focus();// Focus setzen auf Nummer

				// Buttons korrigieren
				UpdateButtons();
			}
			catch(System.ApplicationException ex)
			{
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Bearbeiten"));
			}
		}


		/// <summary>
		/// Datensatz löschen
		/// </summary>
		protected override void Löschen()
		{
			if(!this.buLöschen.Enabled) return;
			// Checks Create and Delete permission for "46" before deleting anything.
			Benutzerverwaltung.User.Current.RolePermissionEx("46", RoleAccess.Create | RoleAccess.Delete);

            // With the user list focused, Delete removes the selected user instead of the book,
            // and edit mode stays on.
            if(this.lvUser.Focused)
			{
                lvUser_ItemLöschen(null, null);
                this.editiermodus = true;
				return;
			}
			System.Windows.Forms.DialogResult result;
			// Sicherheitsabfrage einblenden
			result = System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Möchten Sie dieses Postbuch wirklich löschen?"),
																Sprachtools.Translate("Achtung"),
																System.Windows.Forms.MessageBoxButtons.YesNo,
																System.Windows.Forms.MessageBoxIcon.Question,
																System.Windows.Forms.MessageBoxDefaultButton.Button2);
			// The question defaults to No, so pressing Enter keeps the book.
			if(result == System.Windows.Forms.DialogResult.Yes)
			{
				try
				{
					BearbeitenVerlassen();
					// The book's user rows are deleted first, then the book itself; the list row
					// is found by the book ID.
					dbConn.DeleteMultipleRows("postbuchuser","PostbuchID=" + this.aktPostbuch.ID);
					this.aktPostbuch.Delete();
					this.ucSuchPanel.PostbücherListView.DeleteItem(this.aktPostbuch.ID);
					this.aktPostbuch = null;
				}
				catch(System.Exception ex)
				{
					FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Löschen"));
				}
			}
		}

		/// <summary>
		/// momentane Änderungen verwerfen
		/// </summary>
		protected override void Verwerfen()
		{
			// Discards changes to the book and to every modified user, then reloads the mask from
			// the rejected state.
			if(!buVerwerfen.Enabled || aktPostbuch == null) return;
			Benutzerverwaltung.User.Current.RolePermissionEx("46", RoleAccess.Read | RoleAccess.Write);

			aktPostbuch.Reject();
			if(aktPostbuchUserListe != null)
			{
				foreach(Postbuchuser pbuser in aktPostbuchUserListe)
				{
					if(pbuser.Modified) pbuser.Reject();
				}
			}
			// A book that was never saved has no database row, so its list entry is removed and
			// the mask is cleared instead of reloaded.
			if(aktPostbuch.IsNew)
			{
				ucSuchPanel.PostbücherListView.DeleteItem(aktPostbuch.ID);
				aktPostbuch = null;
				this.KeinEintragAusgewählt();
			}
			this.aktPostbuchuserModified = false;
			bearbeiten = false;
			this.BearbeitenVerlassen();
			UpdateGbZugang(false,false,false);
			UpdateGbZugang(false);
			// Returns at once inside MaskenLaden when the rejected book was new, because
			// aktPostbuch is null by then.
			this.MaskenLaden();

		}


		/// <summary>
		/// an Standarddrucker schicken
		/// </summary>
		protected override void Schnelldrucken()
		{
			
		}

		/// <summary>
		/// in Druckstrecke einfügen
		/// </summary>
		protected override void Drucken()
		{
			
		}
		/// <summary>
		/// zugehörigen Datensatz kopieren
		/// </summary>
		protected override void Kopieren()
		{
			
		}
		/// <summary>
		/// fuellt die Felder der Maske
		/// </summary>
		protected override void MaskenLaden()
		{
            // Nothing to show without a book; the controls keep whatever they contain.
            if (aktPostbuch == null)
            {
                return;
            }
			// Edit mode is switched off while fields are filled, so events such as the area
			// picker's do not mark the book as modified; it is restored at the end.
			bool tempedit = editiermodus;
			editiermodus = false;
            if (!this.hakenladen)
            {
                this.hakenladen = true;
                // Maps the stored value back to the combo text: "1" gives immer, "0" nach
                // Rückfrage, "2" nie; any other result leaves the text unchanged. hakenladen keeps
                // the text change from being written back.
                string sofortid = dbConn.gettext("SELECT Soforteintrag FROM postbuecher WHERE PostbuchID =" + this.aktPostbuch.ID);
                if (sofortid == "1")
                {
                    this.cobSoforteintrag.Text = "immer";
                }
                else if (sofortid == "0")
                {
                    this.cobSoforteintrag.Text = "nach Rückfrage";
                }
                else if (sofortid == "2")
                {
                    this.cobSoforteintrag.Text = "nie";
                }
                this.hakenladen = false;
            }
			// On the archive tab the data fields are loaded only while editing; switching tabs
			// calls this method again.
			if(this.tcEinrichtung.SelectedTab == this.tabEinrichtung || this.bearbeiten == true)
			{
				tbNummer.Text = aktPostbuch.Nummer;
				tbBezeichnung.Text = aktPostbuch.Bezeichnung;
				this.ucBereichPicker.Bereich = aktPostbuch.Bereich;                
				UpdateGbZugang(false);
				UpdateGbZugang(false,false,false);
				UpdateButtons();
			}
			editiermodus = tempedit;
		}

		/// <summary>
		/// Recomputes every toolbar button from the current book, its modified flags and the user's
		/// permissions for "46".
		/// </summary>
		protected override void UpdateButtons()
		{
			bool enableRowButtons = (aktPostbuch != null);
			// Save is possible for a book that is new, modified, or has unsaved user rights.
			bool enableSpeichern = (enableRowButtons && (aktPostbuch.Modified || aktPostbuch.IsNew || this.aktPostbuchuserModified));
			// Book ID 1 cannot be rejected, edited or deleted here. For example, with book 1
			// loaded and Write permission, Bearbeiten stays disabled.
			bool enableSuperDeluxe = (enableRowButtons && aktPostbuch.ID == 1);

			if(this.user.RolePermission("46", RoleAccess.Delete)) buVerwerfen.Enabled = !enableSuperDeluxe && enableSpeichern;
			else buVerwerfen.Enabled = false;

			if(this.user.RolePermission("46", RoleAccess.Write)) buSpeichern.Enabled = enableSpeichern;
			else buSpeichern.Enabled = false;


			// New requires the licence and is blocked while there are unsaved changes.
			if(this.user.RolePermission("46", RoleAccess.Create)) buNeu.Enabled = lizenzManagement && !enableSpeichern;
			else buNeu.Enabled = false;

			if(this.user.RolePermission("46", RoleAccess.Write)) buBearbeiten.Enabled = !enableSuperDeluxe && enableRowButtons && !editiermodus;
			else buBearbeiten.Enabled = false;

			buKopieren.Enabled = false;

			if(this.user.RolePermission("46", RoleAccess.Delete)) buLöschen.Enabled = !enableSuperDeluxe && enableRowButtons;
			else buLöschen.Enabled = false;

		    // Archiving needs only a loaded book, regardless of permissions.
		    buArchiv.Enabled = enableRowButtons;

			buDrucken.Enabled = false;
        }

		/// <summary>
		/// After the base class sets edit mode, the archive group is always made editable again, so
		/// archiving works outside edit mode too.
		/// </summary>
		protected override void Editiermodus(bool editable)
		{
			base.Editiermodus(editable);
			if(this.aktPostbuch != null && aktPostbuch.ID == Postbücher.GetStandardPostbuch().ID)
			{
				editable = false;
			}
			this.SetEditable(gbArchivieren,true);
		}

		/// <summary>
		/// Maskendaten in den Datensatz übertragen
		/// </summary>
		private void DatenAusDialog()
		{
			// Only an empty name is rejected; a name of blanks passes, and the number is not
			// checked at all.
			if(this.tbBezeichnung.Text=="")
			{
				this.tbBezeichnung.Focus();
				throw new System.ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Bezeichnung an."));
			}

			if(this.ucBereichPicker.Bereich==null)
			{
				this.ucBereichPicker.Focus();
				throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Bereich aus."));
            }

			this.aktPostbuch.Bereich = this.ucBereichPicker.Bereich;
			aktPostbuch.Nummer = tbNummer.Text;
			aktPostbuch.Bezeichnung = tbBezeichnung.Text;
		}
		
		/// <summary>
		/// nach dem Speichern den ListViewItem updaten und auffrischen
		/// </summary>
		private void UpdateListViewItem()
		{
			this.inserting = true; // kein Event Behandlung erwünscht

			ListViewItem i = ucSuchPanel.PostbücherListView.FindByTag(aktPostbuch.ID);
			if(i != null)
			{
				// A row added for a new book has only one subitem; with three columns, for
				// example, two empty ones are added so the column indexes below exist.
				while(i.SubItems.Count < ucSuchPanel.PostbücherListView.Columns.Count)
				{
					i.SubItems.Add(String.Empty);
				}
				i.SubItems[ucSuchPanel.chBezeichnung.Index].Text = aktPostbuch.Bezeichnung;
				i.SubItems[ucSuchPanel.chNummer.Index].Text = aktPostbuch.Nummer;
				// The area must be set here; DatenAusDialog guarantees that for rows saved through
				// Speichern.
				i.SubItems[ucSuchPanel.chBereich.Index].Text = aktPostbuch.Bereich.Bezeichnung;
			}
			this.inserting=false; // wieder eingeschaltet
		}

		/// <summary>
		/// Loads the book with this ID as the current one, together with its users, and shows it.
		/// </summary>
		private void EintragAusgewählt(int id)
		{
			try
			{
				BearbeitenVerlassen();
				// laden
				aktPostbuch = new Postbuch(user, id);
				UpdateUser();
				// No user row is selected in the freshly loaded list, so rights edits and the
				// rights prompt stay inactive.
				aktPostbuchUserIndex = -1;
				// anzeigen
				MaskenLaden();
				// When pageflag is set, edit mode is requested right after loading.
				if(pageflag) aktPostbuch.QueryEditmode();
			}
            catch(System.ApplicationException ex)
			{
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Laden"));
			}
		}

		/// <summary>
		/// Resets the form to the no-selection state: empty mask, locked combo, no book or users,
		/// rights boxes cleared and disabled.
		/// </summary>
		private void KeinEintragAusgewählt()
		{
			// Set while clearing, so that emptying the combo writes no immediate-entry value.
			this.hakenladen = true;
			this.BearbeitenVerlassen();
			if(!pageflag) LeereMaskeLaden(this);
			this.cobSoforteintrag.ProtectedSperre = true;
			this.cobSoforteintrag.Protected = true;
			this.aktPostbuch = null;
			this.aktPostbuchUserListe = null;
			this.aktPostbuchUserIndex = -1;
			this.bearbeiten = false;
			this.hakenladen = false;
			this.UpdateGbZugang(false);
			this.UpdateGbZugang(false, false, false);
			this.aktPostbuchuserModified = false;
			this.UpdateButtons();
		}

		/// <summary>
		/// Reloads the user list from the database and keeps the previously selected row index, if
		/// there was one.
		/// </summary>
		private void UpdateUser()
		{
            if (aktPostbuch == null)
            {
                return;
            }
			int selItem = -1;
			if(this.lvUser.SelectedIndices.Count > 0)
			{
				selItem = this.lvUser.SelectedIndices[0];
			}
			// Empties the list and refills it from GetPBUser, keeping rows and list entries in the
			// same order.
			this.lvUser.Empty();
			this.aktPostbuchUserListe = this.aktPostbuch.GetPBUser();
			foreach(Postbuchuser pbUser in this.aktPostbuchUserListe)
			{
				this.AddUserItem(pbUser);
			}
			if(selItem != -1)
			{
				this.lvUser.SelectedIndices.Add(selItem);
			}
			this.lvUser.Select();
		}

		private void AddUserItem(Postbuchuser pbUser)
		{
			this.inserting=true; // kein Event Behandlung erwünscht

			// One empty string per column, so every column index can be written to directly.
			ListViewItem i = new ListViewItem(new string[this.lvUser.Columns.Count]); // leeres ListViewItem mit gleicher Anzahl von String-Elementen wie Spalten
			i.Tag = pbUser; // mit Tag versehen
			i.SubItems[this.chUser.Index].Text = pbUser.PBUser.VollName;
			i.SubItems[this.chRechte.Index].Text = this.PostbuchUserRechteToString(pbUser);
			
			this.lvUser.Items.Add(i); // item an ListView hinzufügen
			this.inserting=false;
		}

		/// <summary>
		/// Sets the three rights check boxes; paired with the overload below to clear and disable
		/// them.
		/// </summary>
		private void UpdateGbZugang(bool LeserechtChecked, bool SchreibrechtChecked, bool LöschrechtChecked)
		{
			this.cbLeserecht.Checked = LeserechtChecked;
			this.cbSchreibrecht.Checked = SchreibrechtChecked;
			this.cbLöschrecht.Checked = LöschrechtChecked;
		}

		private void UpdateGbZugang(bool enabled)
		{
			this.cbLeserecht.Enabled = enabled;
			this.cbSchreibrecht.Enabled = enabled;
			this.cbLöschrecht.Enabled = enabled;
		}

		/// <summary>
		/// Matches by user ID against the loaded list of this book.
		/// </summary>
		private bool UserAlreadyAdded(User u)
		{
			foreach(Postbuchuser pbUser in this.aktPostbuchUserListe)
			{
				if(pbUser.PBUser.ID == u.ID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds a four-letter code, upper case for a granted right: read, write, a third letter
		/// that also follows write, then delete. Read and delete only gives "LsnX".
		/// </summary>
		private string PostbuchUserRechteToString(Postbuchuser pbu)
		{
			string ret = pbu.Leserecht ? "L":"l";
			ret += pbu.Schreibrecht ? "S":"s";
			ret += pbu.Schreibrecht ? "N":"n"; // m+P
			ret += pbu.Löschrecht ? "X":"x";
			return ret;
		}

		/// <summary>
		/// Asks whether to save changed user rights; returns false when the caller must stop, that
		/// is on Cancel or a failed save.
		/// </summary>
		private bool SpeicherabfrageUser()
		{
			if(this.abgebrochen)
			{
				this.abgebrochen=false;
				return false;
			}
			try
			{
				// The search panel's auto-focus is turned off while the dialog is shown and
				// restored in finally, even if saving throws.
				if(SuchPanel != null) SuchPanel.NoAutoFocus=true;
				DialogResult dlgResult;
				// Asks only when a user row is selected and its rights were changed.
				if(this.aktPostbuchUserIndex > -1 && this.aktPostbuchuserModified) // Änderungen sollen gespeichert werden?
				{
					dlgResult = System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Wollen Sie die vorgenommenen Änderungen speichern?"), 
						Sprachtools.Translate("Speichern"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					switch(dlgResult)
					{
						case DialogResult.Yes:
							return Speichern();
						case DialogResult.No:
							this.Verwerfen();
							return true;
						case DialogResult.Cancel:
							this.abgebrochen=true;
							return false;
					}
				}
				return true;
			}
			finally
			{
				if(SuchPanel != null) SuchPanel.NoAutoFocus=false;
			}
		}
		#endregion

		#region unternehmensspezifische Methoden

		protected override void OnClosing(CancelEventArgs e)
		{
			// The close is cancelled when the rights prompt returns false; isClosing is true only
			// during the prompt.
			base.OnClosing (e);
			this.isClosing=true;
			if(!this.SpeicherabfrageUser()) e.Cancel=true;
			this.isClosing=false;
		}

        private void PostbücherListView_ItemActivate(object sender, EventArgs e)
        {
            // A double-click with no book loaded does nothing.
            if(aktPostbuch == null)
            {
                return;
            }
            // as a choice (Weiterleiten, Verschieben) the double-click chooses, as OK does
            if (this.suche)
                this.buOK.PerformClick();
            else
                this.Bearbeiten();
        }
		private void PostbücherListView_SelectedIndexChanged(object sender,System.EventArgs e)
		{
			// The guards run in order: rows being inserted, then the base save prompt, then the
			// rights prompt; if any returns false the selection is not loaded.
			if ( this.inserting || !Speicherabfrage() || !this.SpeicherabfrageUser()) return;
			try
			{
				if(this.ucSuchPanel.PostbücherListView.SelectedItems.Count > 0)
				{
					// Edit mode is switched off before loading the new row, unless pageflag is set
					// and no book is loaded.
					if(!pageflag || aktPostbuch != null) Editiermodus(false); // ausschalten, da loading
					// Row tags hold the book ID as an int; Speichern adds new rows with such a
					// tag.
					EintragAusgewählt((int)this.ucSuchPanel.PostbücherListView.SelectedItems[0].Tag);
                    // Book ID 1 never enters edit mode here, so its combo is unlocked directly for
                    // users with Write permission.
                    if (aktPostbuch != null && aktPostbuch.ID == 1)
                    {
                        bool k = !user.RolePermission("46", RoleAccess.Write);
                        this.cobSoforteintrag.ProtectedSperre = k;
                        this.cobSoforteintrag.Protected = k;
                    }
				}
				else
				{
					KeinEintragAusgewählt();
				}
				UpdateButtons();
			}
            catch(System.ApplicationException ex)
			{
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Laden"));
			}
		}

		/// <summary>
		/// Archives or restores the book's entries between the two dates and reports how many
		/// entries were affected.
		/// </summary>
		private void buArchiv_Click(object sender, System.EventArgs e)
		{
			if(this.aktPostbuch!=null)
			{
				// Both dates are required; without them, nothing is archived.
				if(dateAbschlussVon.FenvitoValue==null || dateAbschlussBis.FenvitoValue==null)
				{
					MessageBox.Show(Sprachtools.Translate("Bitte geben sie ein gültiges Datum an."),
						Sprachtools.Translate("Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Stop);
					return;
				}
				// The radio button chooses the direction: checked archives, unchecked restores
				// from the archive.
				int anzahl = this.aktPostbuch.ArchiviereEinträge(this.rbArchivTrue.Checked, this.dateAbschlussVon.FenvitoValue, this.dateAbschlussBis.FenvitoValue);
				if(this.rbArchivTrue.Checked)
				{
					MessageBox.Show(Sprachtools.Translate("Postbucheinträge archiviert: {0}",anzahl));
				}
				else
				{
					MessageBox.Show(Sprachtools.Translate("Postbucheinträge aus dem Archiv geholt: {0}",anzahl));
				}
			}

		}

		/// <summary>
		/// Writes the immediate-entry setting to the database at once, without waiting for
		/// Speichern, unless the text is being set by the form itself.
		/// </summary>
		private void cobSoforteintrag_TextChanged(object sender, System.EventArgs e)
		{   
			if(this.aktPostbuch != null && !this.hakenladen)
			{
				if(this.cobSoforteintrag.Text == "immer")
				{
					DatabaseLibrary.Parameter parameter = new DatabaseLibrary.Parameter("SofortEintrag", 1);
					Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("postbuecher", "PostbuchID = " + this.aktPostbuch.ID, parameter);
				}
				else if (this.cobSoforteintrag.Text == "nach Rückfrage")
				{
					DatabaseLibrary.Parameter parameter = new DatabaseLibrary.Parameter("SofortEintrag", 0);
					Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("postbuecher", "PostbuchID = " + this.aktPostbuch.ID, parameter);
				}
				else if (this.cobSoforteintrag.Text == "nie")
				{
					DatabaseLibrary.Parameter parameter = new DatabaseLibrary.Parameter("SofortEintrag", 2);
					Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("postbuecher", "PostbuchID = " + this.aktPostbuch.ID, parameter);
				}
			}
		}

		/// <summary>
		/// Adds a user to the book; it also runs from Neu with null arguments when the user list
		/// has focus.
		/// </summary>
		private void lvUser_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			// Stops only when the form is outside edit mode and the user also lacks Write
			// permission.
			if(!editiermodus && !this.user.RolePermission("46", RoleAccess.Write)) return;
			// A new book or unsaved rights must be saved first; after saving, Bearbeiten reopens
			// the book for editing.
			if(this.aktPostbuch.IsNew || this.aktPostbuchuserModified)
			{
				DialogResult result = MessageBox.Show(Sprachtools.Translate("Um Benutzer für dieses Postbuch anlegen zu können muss zuerst das Postbuch gespeichert werden. "
																			+"Soll dies jetzt getan werden?"),
					Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if(result == DialogResult.Yes)
				{
					if(!this.Speichern())
					{
						return;
					}
					this.Bearbeiten();
				}
				else
				{
					return;
				}
			}
			BenutzerverwaltungsFormular frmBenutzerverwaltung = new BenutzerverwaltungsFormular(this.user,true);
			// Modal anzeigen
			if(frmBenutzerverwaltung.ShowDialog() == DialogResult.OK)
			{
				try
				{
					User u = frmBenutzerverwaltung.AusgewählterUser;
					// A user picker closed with OK but no selection adds nothing.
					if(u == null) return;

					if(this.UserAlreadyAdded(u))
					{
						System.Windows.Forms.MessageBox.Show("Dieser User existiert schon als Nutzer dieses Postbuchs (" +
							this.aktPostbuch.Bezeichnung + ").", "Fehler",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						return;
					}

					// A user who fails IsPBUser still gets added; the message is only a warning.
					if(!this.aktPostbuch.IsPBUser(u))
					{
						MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der User {0} hat nicht die benötigten Rechte oder Rolle um das Postbuch später einsehen zu können. "
							+"Um das zu Ändern geben Sie Ihm zumindest die Rolle Postbuch_User in der Benutzerverwaltung.", u.Username),
							WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					// The new user is saved at once with no rights; the list is then reloaded from
					// the database and a row is appended.
					Postbuchuser pbUser = new Postbuchuser(user,aktPostbuch,u); // neuer Postbuchuser ohne Rechte
					pbUser.Save();
					this.aktPostbuchUserListe = this.aktPostbuch.GetPBUser();
					this.AddUserItem(pbUser);
				}
				catch(System.ApplicationException ex)
				{
					FenvitoEvents.Notification(ex, Sprachtools.Translate("Achtung"));
				}
			}
		}

		private void lvUser_ItemLöschen(object sender,WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			// Same guard as adding: stops only when outside edit mode and without Write
			// permission.
			if(!editiermodus && !this.user.RolePermission("46", RoleAccess.Write)) return;
			if(this.lvUser.SelectedItems.Count > 0 && this.lvUser.SelectedItems[0].Tag != null)
			{
				Postbuchuser pbUser = (Postbuchuser)this.lvUser.SelectedItems[0].Tag;
				DialogResult result = MessageBox.Show(Sprachtools.Translate("Möchten Sie den User {0} wirklich dauerhaft aus dem Postbuch {1}"
																			+" ausschließen?", 
																			pbUser.PBUser.Username, aktPostbuch.Bezeichnung),
																Sprachtools.Translate("Achtung"), 
																MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if(result == DialogResult.Yes)
				{
					// Removal is written to the database immediately, not deferred to Speichern.
					// The user leaves the list beside the rows too (row n is entry n-1 there).
					pbUser.Delete();
					this.aktPostbuchUserListe.RemoveAt(this.lvUser.SelectedItems[0].Index - 1);
					// The list entry is removed first, since its index is read from the selected
					// row, which must still be present.
					this.lvUser.Items.Remove(this.lvUser.SelectedItems[0]);
				}
			}
		}

		/// <summary>
		/// Shows the rights of the selected user, or clears and disables the boxes when editing is
		/// off, nothing is selected, or row 0 is selected.
		/// </summary>
		private void lvUser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!this.editiermodus ||  this.aktPostbuch == null || this.lvUser.SelectedItems.Count == 0 || this.lvUser.Items[0].Selected)
			{
				UpdateGbZugang(false,false,false);
				UpdateGbZugang(false);
				return;
			}
			aktPostbuchUserIndex = this.lvUser.SelectedItems[0].Index;
			// The handlers are detached while the boxes are set from the stored rights, so loading
			// does not mark the user as modified; they are reattached afterwards.
			this.cbLeserecht.CheckedChanged -= new System.EventHandler(this.cbLeserecht_CheckedChanged);
			this.cbSchreibrecht.CheckedChanged -= new System.EventHandler(this.cbSchreibrecht_CheckedChanged);
			this.cbLöschrecht.CheckedChanged -= new System.EventHandler(this.cbLöschrecht_CheckedChanged);
			// Row n reads list entry n-1, the same offset the rights handlers use.
			Postbuchuser pbu = (Postbuchuser)this.aktPostbuchUserListe[this.aktPostbuchUserIndex-1]; // dasselbe wie this.lvUser.SelectedItems[0].Tag

			UpdateGbZugang(pbu.Leserecht,pbu.Schreibrecht,pbu.Löschrecht);
			UpdateGbZugang(true);

			// Events neu einkoppeln
			this.cbLeserecht.CheckedChanged += new System.EventHandler(this.cbLeserecht_CheckedChanged);
			this.cbSchreibrecht.CheckedChanged += new System.EventHandler(this.cbSchreibrecht_CheckedChanged);
			this.cbLöschrecht.CheckedChanged += new System.EventHandler(this.cbLöschrecht_CheckedChanged);
		}

		/// <summary>
		/// Stores the read right of the selected user and marks it for saving in Speichern.
		/// </summary>
		private void cbLeserecht_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!this.editiermodus || this.aktPostbuch == null || this.lvUser.SelectedItems.Count == 0 || this.lvUser.Items[0].Selected) return;
			((Postbuchuser)this.aktPostbuchUserListe[this.aktPostbuchUserIndex-1]).Leserecht = this.cbLeserecht.Checked;
			((Postbuchuser)this.aktPostbuchUserListe[this.aktPostbuchUserIndex-1]).SetModified();
			this.aktPostbuchuserModified = true;
			UpdateButtons();
			// Removing read also removes write and delete. Their own handlers then store false for
			// those rights as well.
			if(!this.cbLeserecht.Checked)
			{
				this.cbSchreibrecht.Checked = false;
				this.cbLöschrecht.Checked = false;
			}
		}

		/// <summary>
		/// Stores the write right; granting it also checks read, whose handler then marks that
		/// change too.
		/// </summary>
		private void cbSchreibrecht_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!this.editiermodus || this.aktPostbuch == null || this.lvUser.SelectedItems.Count == 0 || this.lvUser.Items[0].Selected) return;
			((Postbuchuser)this.aktPostbuchUserListe[this.aktPostbuchUserIndex-1]).Schreibrecht = this.cbSchreibrecht.Checked;
			((Postbuchuser)this.aktPostbuchUserListe[this.aktPostbuchUserIndex-1]).SetModified();
			this.aktPostbuchuserModified = true;
			if(this.cbSchreibrecht.Checked)
			{
				this.cbLeserecht.Checked = true;
			}
			UpdateButtons();
		}

		/// <summary>
		/// Stores the delete right; granting it also checks read, just as granting write does.
		/// </summary>
		private void cbLöschrecht_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!this.editiermodus || this.aktPostbuch == null || this.lvUser.SelectedItems.Count == 0 || this.lvUser.Items[0].Selected) return;
			((Postbuchuser)this.aktPostbuchUserListe[this.aktPostbuchUserIndex-1]).Löschrecht = this.cbLöschrecht.Checked;
			((Postbuchuser)this.aktPostbuchUserListe[this.aktPostbuchUserIndex-1]).SetModified();
			this.aktPostbuchuserModified = true;
			if(this.cbLöschrecht.Checked)
			{
				this.cbLeserecht.Checked = true;
			}
			UpdateButtons();
		}

		/// <summary>
		/// Reloads the mask, since the data fields are filled only while the Einrichtung tab is
		/// shown or a book is being edited.
		/// </summary>
		private void tcEinrichtung_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			MaskenLaden();
		}

		#endregion

		/// <summary>
		/// Area changes count as edits only in edit mode; MaskenLaden turns edit mode off while it
		/// sets the picker.
		/// </summary>
		private void ucBereichPicker_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if(editiermodus) Datensatz.SetModified();
		}
	}
}
