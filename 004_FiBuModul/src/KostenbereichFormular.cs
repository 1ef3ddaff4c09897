/*
 * Provides the form for maintaining cost areas (Kostenbereich). A search panel lists the areas,
 * and a tab page shows the selected area's number, name, remark, flags and overhead factor,
 * together with the cost centres assigned to it. A selection in the search list goes through
 * BereichAusgewählt, which loads the area by ID into aktBereich; MaskenLaden then copies it into
 * the controls, and Speichern copies the controls back and saves. aktBereich is the one current
 * record that all methods share. When the editiermodus flag is set and a cost-centre row is
 * selected, Neu and Löschen act on the cost-centre assignment instead of on the area itself.
 */
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using Fenvito;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul
{
	/// <summary>
	/// Zusammenfassung für KostenbereichFormular.
	/// </summary>
	public class KostenbereichFormular : ZephirBaseForm
	{
		private System.ComponentModel.IContainer components;

		private ZephirTabControl tcFormular;

		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;

		private FocusableGroupBox fgbKonten;

		private EditableListView lvKostenstellen;
		private System.Windows.Forms.GroupBox gbAllgemein;
		private ZephirLabel label1;
		private ZephirLabel label2;
		private ZephirLabel label5;
		private System.Windows.Forms.TabPage tabBereich;
		private ZephirRichTextBox tbBemerkung;
		private ZephirTextBox tbBezeichnung;
		private ZephirCheckBox cbStandard;
		private ZephirLabel label3;
		private ZephirLabel label4;
		private KostenbereichSuchPanel ucSuchPanel;
		private DecimalTextBox tbGKF;
		private ZephirCheckBox cbObligatorisch;
		private IntegerTextBox tbNummer;
		private System.Windows.Forms.ColumnHeader chAktiv;
		private System.Windows.Forms.ColumnHeader chGKZS;

		/// <summary>
		/// Der aktuelle Kostenbereich.
		/// </summary>
		private Kostenbereich aktBereich;

		/// <summary>
		/// Is true only while Neu inserts the new row into the search list. During that time
		/// KostenbereichListView_SelectedIndexChanged returns at once, so it does not ask to save
		/// or reload a record in the middle of the creation.
		/// </summary>
		private bool inserting = false;
	
		/// <summary>
		/// Releases the designer container only when disposing is true, then lets the base form
		/// release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
	
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KostenbereichFormular));
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabBereich = new System.Windows.Forms.TabPage();
			this.gbAllgemein = new System.Windows.Forms.GroupBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbGKF = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cbObligatorisch = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbStandard = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBemerkung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbNummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.fgbKonten = new WindowsControlLibrary.FocusableGroupBox();
			this.lvKostenstellen = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chAktiv = new System.Windows.Forms.ColumnHeader();
			this.chGKZS = new System.Windows.Forms.ColumnHeader();
			this.ucSuchPanel = new FiBuModul.KostenbereichSuchPanel();
			this.tcFormular.SuspendLayout();
			this.tabBereich.SuspendLayout();
			this.gbAllgemein.SuspendLayout();
			this.fgbKonten.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(128, 488);
			this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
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
			this.toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.toolBar.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBar.Size = new System.Drawing.Size(992, 50);
			this.toolBar.TabIndex = 2;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(232, 488);
			this.buErweitern.Size = new System.Drawing.Size(32, 24);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(72, 488);
			this.buOK.Size = new System.Drawing.Size(40, 24);
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid("5036f964-e266-417d-bf7d-5f7dab436e20");
			this.tcFormular.Controls.Add(this.tabBereich);
			this.tcFormular.Location = new System.Drawing.Point(464, 48);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(520, 568);
			this.tcFormular.TabIndex = 1;
			// 
			// tabBereich
			// 
			this.tabBereich.Controls.Add(this.gbAllgemein);
			this.tabBereich.Controls.Add(this.fgbKonten);
			this.tabBereich.Location = new System.Drawing.Point(4, 24);
			this.tabBereich.Name = "tabBereich";
			this.tabBereich.Size = new System.Drawing.Size(512, 540);
			this.tabBereich.TabIndex = 1;
			this.tabBereich.Text = "Kostenbereich";
			this.tabBereich.Visible = false;
			// 
			// gbAllgemein
			// 
			this.gbAllgemein.Controls.Add(this.label4);
			this.gbAllgemein.Controls.Add(this.label3);
			this.gbAllgemein.Controls.Add(this.tbGKF);
			this.gbAllgemein.Controls.Add(this.cbObligatorisch);
			this.gbAllgemein.Controls.Add(this.cbStandard);
			this.gbAllgemein.Controls.Add(this.tbBezeichnung);
			this.gbAllgemein.Controls.Add(this.label5);
			this.gbAllgemein.Controls.Add(this.tbBemerkung);
			this.gbAllgemein.Controls.Add(this.label2);
			this.gbAllgemein.Controls.Add(this.label1);
			this.gbAllgemein.Controls.Add(this.tbNummer);
			this.gbAllgemein.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbAllgemein.Location = new System.Drawing.Point(0, 0);
			this.gbAllgemein.Name = "gbAllgemein";
			this.gbAllgemein.Size = new System.Drawing.Size(512, 200);
			this.gbAllgemein.TabIndex = 0;
			this.gbAllgemein.TabStop = false;
			this.gbAllgemein.Text = "Allgemein";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(224, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 23);
			this.label4.TabIndex = 17;
			this.label4.Text = "%";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 23);
			this.label3.TabIndex = 16;
			this.label3.Text = "Gemeinkostenfaktor";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbGKF
			// 
			this.tbGKF.BackColor = System.Drawing.SystemColors.Window;
			this.tbGKF.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGKF.Location = new System.Drawing.Point(128, 96);
			this.tbGKF.MaxValue = new System.Decimal(new int[] {
                                                                   1410065407,
                                                                   2,
                                                                   0,
                                                                   131072});
			this.tbGKF.MinValue = new System.Decimal(new int[] {
                                                                   0,
                                                                   0,
                                                                   0,
                                                                   0});
			this.tbGKF.Name = "tbGKF";
			this.tbGKF.Size = new System.Drawing.Size(88, 21);
			this.tbGKF.TabIndex = 15;
			this.tbGKF.Value = new System.Decimal(new int[] {
                                                                0,
                                                                0,
                                                                0,
                                                                131072});
			// 
			// cbObligatorisch
			// 
			this.cbObligatorisch.Location = new System.Drawing.Point(288, 96);
			this.cbObligatorisch.Name = "cbObligatorisch";
			this.cbObligatorisch.Size = new System.Drawing.Size(160, 24);
			this.cbObligatorisch.TabIndex = 14;
			this.cbObligatorisch.Text = "obligatorischer Wert";
			// 
			// cbStandard
			// 
			this.cbStandard.Location = new System.Drawing.Point(288, 32);
			this.cbStandard.Name = "cbStandard";
			this.cbStandard.Size = new System.Drawing.Size(128, 24);
			this.cbStandard.TabIndex = 13;
			this.cbStandard.Text = "Standardbereich";
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(128, 68);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(376, 21);
			this.tbBezeichnung.TabIndex = 12;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 64);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 23);
			this.label5.TabIndex = 10;
			this.label5.Text = "Bezeichnung";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBemerkung
			// 
			this.tbBemerkung.AcceptsTab = true;
			this.tbBemerkung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkung.HideSelection = false;
			this.tbBemerkung.Location = new System.Drawing.Point(128, 132);
			this.tbBemerkung.Name = "tbBemerkung";
			this.tbBemerkung.Protected = false;
			this.tbBemerkung.Size = new System.Drawing.Size(376, 64);
			this.tbBemerkung.TabIndex = 4;
			this.tbBemerkung.TabStop = false;
			this.tbBemerkung.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 128);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Bemerkung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 4;
			this.label1.Text = "Nummer";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbNummer
			// 
			this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(128, 32);
			this.tbNummer.MaxLength = 11;
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(88, 21);
			this.tbNummer.TabIndex = 0;
			// 
			// fgbKonten
			// 
			this.fgbKonten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fgbKonten.Controls.Add(this.lvKostenstellen);
			this.fgbKonten.ForeColor = System.Drawing.Color.Black;
			this.fgbKonten.Location = new System.Drawing.Point(0, 200);
			this.fgbKonten.Name = "fgbKonten";
			this.fgbKonten.Size = new System.Drawing.Size(512, 340);
			this.fgbKonten.TabIndex = 1;
			this.fgbKonten.TabStop = false;
			this.fgbKonten.Text = "Kostenstellen";
			// 
			// lvKostenstellen
			// 
			this.lvKostenstellen.AllowColumnReorder = true;
			this.lvKostenstellen.BackColor = System.Drawing.SystemColors.Window;
			this.lvKostenstellen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                              this.chNummer,
                                                                                              this.chBezeichnung,
                                                                                              this.chAktiv,
                                                                                              this.chGKZS});
			this.lvKostenstellen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKostenstellen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKostenstellen.FullRowSelect = true;
			this.lvKostenstellen.GridLines = true;
			this.lvKostenstellen.HideSelection = false;
			this.lvKostenstellen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.LösungAuswählen;
			this.lvKostenstellen.Location = new System.Drawing.Point(3, 17);
			this.lvKostenstellen.Name = "lvKostenstellen";
			this.lvKostenstellen.Protected = false;
			this.lvKostenstellen.Size = new System.Drawing.Size(506, 320);
			this.lvKostenstellen.TabIndex = 0;
			this.lvKostenstellen.UseCompatibleStateImageBehavior = false;
			this.lvKostenstellen.View = System.Windows.Forms.View.Details;
			this.lvKostenstellen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKostenstellen_ItemLöschen);
			this.lvKostenstellen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKostenstellen_ItemHinzufügen);
			this.lvKostenstellen.SelectedIndexChanged += new System.EventHandler(this.lvKostenstellen_SelectedIndexChanged);
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 61;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 277;
			// 
			// chAktiv
			// 
			this.chAktiv.Text = "Status";
			// 
			// chGKZS
			// 
			this.chGKZS.Text = "GKZuschlagssatz";
			this.chGKZS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chGKZS.Width = 100;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(456, 568);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 46;
			// 
			// KostenbereichFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(992, 653);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "KostenbereichFormular";
			this.Text = "Kostenbereiche";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabBereich.ResumeLayout(false);
			this.gbAllgemein.ResumeLayout(false);
			this.gbAllgemein.PerformLayout();
			this.fgbKonten.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// Konstruktor des KostenbereichFormular.
		/// </summary>
		/// <param name="user">Der aktuelle Benutzer.</param>
		public KostenbereichFormular(User user) : this(user, false) { }

		/// <summary>
		/// Konstruktor des KostenbereichFormular.
		/// </summary>
		/// <param name="user">Der aktuelle Benutzer.</param>
		public KostenbereichFormular(User user, bool suche) :
			base(user, LizenzTyp.FiBu, "29")
		{
			// The user and connection are stored before InitializeComponent. InitZephirBaseClass
			// must run after it, because it receives the search panel and tab control that
			// InitializeComponent creates.
			this.user = user;
			dbConn = user.Datenbankverbindung;

			InitializeComponent();
			InitZephirBaseClass(ucSuchPanel, tcFormular, suche);

			// In search mode only the search panel stays visible.
			if (suche)
				tcFormular.Visible = false;


			// ToolBar einstellen.
			toolBar.Buttons.Remove(buDrucken);
			toolBar.Buttons.Remove(buKopieren);

			// Sonstige Controls einstellen.
			buErweitern.Visible = false;

			// Starts the search right away, so the list is filled when the form opens. The
			// selection handlers are attached only after this call.
			ucSuchPanel.SuchfeldFokussieren();
			ucSuchPanel.SucheBeginnen();

			((ListView)ucSuchPanel.KostenbereichListView).SelectedIndexChanged +=
				new EventHandler(KostenbereichListView_SelectedIndexChanged);
			((ListView)ucSuchPanel.KostenbereichListView).ItemActivate +=
				new EventHandler(KostenbereichListView_ItemActivate);
			this.ChangedHandlerInstallieren(tcFormular);

			// Starts read-only; UpdateButtons then sets the toolbar for whatever aktBereich holds
			// at this point.
			Editiermodus(false);

			UpdateButtons();
		} // Konstruktor



		#region Properties u. Kontruktor

		//******** Properties ********//

		/// <summary>
		/// Der aktuelle Datensatz.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			// Gives the base class the current area, or null when none is selected.
			get { return aktBereich; }
		}

		public Kostenbereich Kostenbereich
		{
			get { return aktBereich; }
		}


		//******** abstrakte Methoden der Basisklasse ********//

		protected override void MaskenLaden()
		{
			// With no current area, only the tab's controls are cleared and the cost-centre list
			// is left as it is. Otherwise every field is copied from aktBereich and the cost
			// centres are reloaded from the database. An ApplicationException is reported rather
			// than rethrown, so the controls may be left partly filled.
			try
			{
				if (aktBereich == null)
				{
					LeereMaskeLaden(tcFormular);
					return;
				}
				
				tbBezeichnung.Text = aktBereich.Bezeichnung;
				tbNummer.Value = aktBereich.Nummer;
				cbObligatorisch.Checked = aktBereich.Obligatorisch;
				cbStandard.Checked = aktBereich.Standard;
				tbBemerkung.Text = aktBereich.Bemerkung;
				tbGKF.Value = aktBereich.Gemeinkostenfaktor;

				UpdateKostenstellenListView();
			}
			catch ( ApplicationException appEx )
			{
				ZephirEvents.Notification( appEx );
			}
		}

		/// <summary>
		/// Example: a loaded, unchanged area outside edit mode gets Verwerfen and Speichern
		/// disabled and Löschen and Bearbeiten enabled. A new area enables Speichern and Verwerfen
		/// but not Löschen.
		/// </summary>
		protected override void UpdateButtons()
		{
			// Normalerweise kann ein neuer Datensatz angelegt werden.
			buNeu.Enabled = true;

			if (aktBereich != null)
			{
				// Wenn ein Datensatz vorhanden ist, kann er kopiert werden.
				buKopieren.Enabled = true;
				buVerwerfen.Enabled = aktBereich.Modified || aktBereich.IsNew;
				buSpeichern.Enabled = aktBereich.Modified || aktBereich.IsNew;
				buLöschen.Enabled = !aktBereich.IsNew;
				buBearbeiten.Enabled = !editiermodus;

				// In edit mode with a cost-centre row selected, Löschen removes that assignment.
				// It is therefore enabled only if the row's Tag holds a stored cost-centre ID.
				if (editiermodus && lvKostenstellen.SelectedItems.Count > 0)
				{
					buKopieren.Enabled = false;
					buLöschen.Enabled = lvKostenstellen.SelectedItems[0].Tag != null;
					buBearbeiten.Enabled = false;
				}
			}
                else
				{
					buBearbeiten.Enabled = false;
					buLöschen.Enabled = false;
					buKopieren.Enabled = false;
					buVerwerfen.Enabled = false;
					buSpeichern.Enabled = false;
				}
		} // UpdateButtons

		/// <summary>
		/// Does nothing when the button is disabled or the save prompt is declined. In edit mode
		/// with a cost-centre row selected it assigns another cost centre. Otherwise it leaves
		/// editing, creates an area, inserts its ID into the search list, loads it and opens it for
		/// editing.
		/// </summary>
		protected override void Neu()
		{
			if (!buNeu.Enabled)
				return;

			// Sind Änderungen im letzten Datensatz gemacht worden?
			if (!Speicherabfrage())
				return;

			try
			{
				// Besonderheit dieses Formulares
				// Wenn eine Kostenstelle im LisView ausgewählt ist
				if (lvKostenstellen.SelectedItems.Count > 0 && editiermodus)
					KostenstelleHinzufügen();
				else
				{

					BearbeitenVerlassen(true);
					aktBereich = new Kostenbereich(user);

					// eine neue ID für die ListView holen
					inserting = true;
					ucSuchPanel.ActiveListView.InsertNewItem(aktBereich.ID);
					inserting = false;

					MaskenLaden();
					Bearbeiten();
				}
			}
			catch (ApplicationException appEx)
			{
				ZephirEvents.Notification( appEx );
			}
		} // Neu

		/// <summary>
		/// Does nothing without a current area. The controls are reloaded only when QueryEditmode
		/// returns true; after that, editing is enabled and the number field gets the focus.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (Datensatz == null)
				return;

			try
			{
				if (aktBereich.QueryEditmode())
					MaskenLaden();

				Editiermodus(true);
				tbNummer.Focus();
			}
			catch (ApplicationException appEx)
			{
				ZephirEvents.Notification( appEx );
			}
		} // Bearbeiten

		/// <summary>
		/// With a cost-centre row selected in edit mode, only that assignment is removed and the
		/// area itself is kept.
		/// </summary>
		protected override void Löschen()
		{
			if (!buLöschen.Enabled)
				return;

			if (aktBereich == null)
				return;

			try
			{
				// Ist eine Kostenstelle in der ListView ausgewählt?
				if (lvKostenstellen.SelectedItems.Count > 0 && editiermodus)
				{
					KostenstelleEntfernen();
					return;
				}

				DialogResult result;

				// The default button is No, so pressing Enter does not delete.
				result = MessageBox.Show(this, Sprachtools.Translate("Wollen Sie diesen Kostenbereich wirklich löschen?"),
					Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

				if (result == DialogResult.Yes)
				{
					// löschen und aus ListView entfernen
					aktBereich.Delete();

					// The search-list row is removed only when Delete actually marked the record
					// as deleted.
					if (aktBereich.Deleted)
						ucSuchPanel.KostenbereichListView.DeleteItem(aktBereich.ID);					
				}

				MaskenLaden();
				UpdateButtons();
			}
			catch (Exception e)
			{
				ZephirEvents.Notification( e );
			}
			finally
			{
				// Runs on every path, including the early return for a cost centre and a declined
				// confirmation, so edit mode is always left.
				if (aktBereich != null)
					aktBereich.LeaveEditmode();
			}
		} // Löschen

		/// <summary>
		/// Returns false without touching the record when saving is disabled or a control fails
		/// validation. On a save error it reports the error and returns false. Edit mode is left in
		/// the finally block either way.
		/// </summary>
		protected override bool Speichern()
		{
			if (!buSpeichern.Enabled)
				return false;

			if (!ValidateAllControls(this))
				return false;

			try
			{		
				aktBereich.Bezeichnung = tbBezeichnung.Text;
				aktBereich.Nummer = tbNummer.Value;
				aktBereich.Obligatorisch = cbObligatorisch.Checked;
				aktBereich.Standard = cbStandard.Checked;
				aktBereich.Bemerkung = tbBemerkung.Text;
				aktBereich.Gemeinkostenfaktor = tbGKF.Value;

				aktBereich.Save();

				// Refreshes the area's row in the search list so it shows the saved number, name
				// and factor.
				UpdateListView();
			}
			catch (Exception e)
			{
				ZephirEvents.Notification( e );
				return false;
			}
			finally
			{
				aktBereich.LeaveEditmode();
			}

			return true;
		} // Speichern

		/// <summary>
		/// Rejects pending changes. An area that is new and was never saved also loses its row in
		/// the search list.
		/// </summary>
		protected override void Verwerfen()
		{
			if (!buVerwerfen.Enabled)
				return;

			try
			{
				// Anstehende Änderungen verwerfen.
				BearbeitenVerlassen(true);
				aktBereich.Reject();
				if (aktBereich.IsNew)
					ucSuchPanel.KostenbereichListView.DeleteItem(aktBereich.ID);
				MaskenLaden();
			}
			catch (ApplicationException appEx)
			{
				ZephirEvents.Notification( appEx );
			}
		} // Verwerfen

		protected override void Drucken()
		{
			// Printing only shows a notice; no document is produced.
			MessageBox.Show(Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\n" +
				"Bitte wenden Sie sich an Ihren Fachhändler."), 
				Sprachtools.Translate("Hilfe"), MessageBoxButtons.OK);
		}

		protected override void Schnelldrucken()
		{
		}

		protected override void Kopieren()
		{
		}  // Kopieren

		/// <summary>
		/// Finds the search-list row by area ID and does nothing if there is none. Missing subitems
		/// are padded with empty strings up to the column count. For example, a row with one
		/// subitem in a four-column list gets three more before columns 0 to 2 are written. The
		/// factor is formatted with two decimals.
		/// </summary>
		public void UpdateListView()
		{
			ListViewItem item = ucSuchPanel.KostenbereichListView.FindByTag(aktBereich.ID);

			if (item == null)
				return;

			while (item.SubItems.Count < ucSuchPanel.KostenbereichListView.Columns.Count)
				item.SubItems.Add("");

			item.SubItems[0].Text = aktBereich.Nummer.ToString();
			item.SubItems[1].Text = aktBereich.Bezeichnung;
			item.SubItems[2].Text = aktBereich.Gemeinkostenfaktor.ToString("n2");
		}

		private void UpdateKostenstellenListView()
		{
			try
			{	
				// Clears the list, then reads all rows of type cost centre that belong to
				// aktBereich, ordered by number.
				lvKostenstellen.Empty();

				DB_Connection dbConn = user.Datenbankverbindung;
				ZephirDataTable table = new ZephirDataTable(dbConn,
					"select * from Kostenstelle where eTyp = " + KstKtrTyp.Kostenstelle.ID + 
					" and KostenbereichID =" + aktBereich.ID + " order by nummer");

				table.First();

				while (!table.EOF)
				{
					// Each item is created with one empty string per column, so every subitem
					// exists before it is filled by the header's Index. That Index keeps the
					// designer order even when the user reorders the columns. The Tag holds
					// kostenstelleID, which UpdateButtons and KostenstelleEntfernen use.
					ListViewItem item = new ListViewItem(new string[ lvKostenstellen.Columns.Count ]);
					item.Tag = ((DataRecordEx)table).GetInt32("kostenstelleID");
					lvKostenstellen.Items.Add(item);

					item.SubItems[ chNummer.Index ].Text =
						((DataRecordEx)table).GetString("nummer");
					item.SubItems[ chBezeichnung.Index ].Text =
						((DataRecordEx)table).GetString("aName");
					item.SubItems[ chAktiv.Index ].Text =
						((DataRecordEx)table).GetBoolean("bAktiv") ? "aktiv" : "nicht aktiv";
					item.SubItems[ chGKZS.Index ].Text =
						((DataRecordEx)table).GetDecimal("fpLohnkostenZuschlagsSatz").ToString("n2");

					table.Next();
				}
			}
			catch (ApplicationException appEx)
			{
				ZephirEvents.Notification( appEx );
			}
		} // UpdateKostenstellenListView

		/// <summary>
		/// Opens a cost-centre picker and assigns the chosen cost centre to the current area. If no
		/// cost centre comes back, the method returns before MaskenLaden. After a cancelled dialog
		/// the controls are still reloaded.
		/// </summary>
		private void KostenstelleHinzufügen()
		{
			try
			{
				KostenstelleForm form = new KostenstelleForm(true, "");

				if (form.ShowDialog() == DialogResult.OK)
				{
					Kostenstelle kst = form.GewählteKstKtr;

					if (kst == null)
						return;

					// A cost centre without a valid area ID, or one already on this area, is
					// assigned and saved without asking. Only reassignment from another area needs
					// confirmation.
					if (kst.KostenbereichID.IsValidID() && kst.KostenbereichID != aktBereich.ID)
					{
						if ( MessageBox.Show(
							Sprachtools.Translate("Die Kostenstelle ist bereits dem Kostenbereich \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", new Kostenbereich(user, kst.KostenbereichID).Bezeichnung), 
							Sprachtools.Translate("Zuordnung vorhanden"),
							MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							kst.KostenbereichID = aktBereich.ID;
							kst.Save();
						}
					}
					else
					{
						kst.KostenbereichID = aktBereich.ID;
						kst.Save();
					}					
				}

				MaskenLaden();
			}
			catch (Exception e)
			{
				ZephirEvents.Notification( e );
			}
		} // KostenstelleHinzufügen

		private void KostenstelleEntfernen()
		{
			DialogResult result;
			
			// The question is asked outside the try block. UpdateButtons runs whether the user
			// confirms or not.
			result = MessageBox.Show(Sprachtools.Translate("Möchten Sie diese Kostenstelle wirklich aus dem Kostenbereich löschen?"), 
				Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo);

			try
			{
				if (result == DialogResult.Yes)
				{
					// The row's Tag is the stored ID that UpdateKostenstellenListView put there.
					SachKonto konto = new SachKonto((int)lvKostenstellen.SelectedItems[0].Tag);

					// Damit diese auch verschwindet, wenn "Löschen" gedrückt wird obwohl im
					// editiermodus, wird der betreffende Datensatz in der Datenbank aktualisiert
					// und aus der Liste im Formular entfernt
					konto.AnlageUR = 0;
					konto.Save();
					lvKostenstellen.DeleteItem(konto.ID);
				}

				UpdateButtons();
			}
			catch (Exception e)
			{
				ZephirEvents.Notification( e );
			}
		} // KostenstelleEntfernen

		/// <summary>
		/// An invalid ID leaves no current area, so MaskenLaden then clears the tab's controls.
		/// </summary>
		private void BereichAusgewählt(int id)
		{
			// Sind noch Änderung am letzen Datensatz gemacht worden
			BearbeitenVerlassen(false);

			if (id.IsValidID())
				aktBereich = new Kostenbereich(user, id);
			else
				aktBereich = null;

			MaskenLaden();
		} // BereichAusgewählt

		private void KeinBereichAusgewählt()
		{
			// Sind Änderungen im letzten Datensatz gemacht worden bzw ist ein neuer Datensatz
			// im Editiermodus? Wenn ja, Speicherabfrage.
			BearbeitenVerlassen(true);

			aktBereich = null;

			// The whole form is cleared only when pageflag is false.
			if (!pageflag)
				LeereMaskeLaden(this);
		}

		/// <summary>
		/// The list's own add and delete events go through the same methods as the toolbar buttons.
		/// </summary>
		private void lvKostenstellen_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			// Kostenstelle hinzufügen.
			KostenstelleHinzufügen();
		}

		private void lvKostenstellen_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			// Kostenstelle entfernen
			KostenstelleEntfernen();
		}

		/// <summary>
		/// The Löschen state depends on the selected cost-centre row, so the buttons are
		/// reevaluated on every selection change.
		/// </summary>
		private void lvKostenstellen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		public void KostenbereichListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Sollte der Bereich im inserting-Modus sein, da wir gerade einen neuen Datensatz 
			// angelegt haben, dann bitte Änderungen an den Maskenfeldern nicht als "Edit" werten.

			if (inserting)
				return;
	
			int id = 0;

			// Gab es Änderungen an einem vorhandenen Datensatz?
			if (Speicherabfrage())
			{
				if (ucSuchPanel.KostenbereichListView.SelectedItems.Count != 0)
				{
					// The search-list row's Tag holds the area ID.
					id = (int)ucSuchPanel.KostenbereichListView.SelectedItems[0].Tag;

					if (!pageflag)
						// raus aus dem Bearbeitungsmodus!
						Editiermodus(false);

					// es wurde ein anderer Bereich ausgewählt
					BereichAusgewählt(id);
				}
				else
					KeinBereichAusgewählt();

				UpdateButtons();
			}
		}

		/// <summary>
		/// Activating a search-list row opens the area that its selection already loaded for
		/// editing.
		/// </summary>
		public void KostenbereichListView_ItemActivate(object sender, EventArgs e)
		{
			// neu rein ... und los
			Bearbeiten();
		}
		#endregion Methoden		
	}
}
