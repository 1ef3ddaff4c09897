/*
 * Shows and edits Werkbereich records. Selecting a row in the search panel's list loads the record
 * into aktWerkbereich by the row's Tag ID, fills the resource list and copies the fields into the
 * Stammdaten tab. Neu and Bearbeiten switch the form into edit mode; Speichern writes the fields
 * back, saves and refreshes the list row, and Verwerfen rejects the changes. The inserting flag
 * mutes selection handling while the code changes the list itself. Resources of the current record
 * can be assigned through Neu or moved to another Werkbereich from the context menu.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Stammdaten
{
	/// <summary>
	/// Stammdatenformular für Werkbereiche.
	/// </summary>
	public class WerkbereichFormular : ZephirBaseForm
	{
		private System.ComponentModel.IContainer components;
		private TabPage tabPageStammdaten;
		private GroupBox groupBox3;
		private ZephirLabel label10;
		private ZephirLabel label9;
		private GroupBox groupBox1;
		private ZephirLabel labBezeichnung;
		private ZephirLabel label5;
		private ZephirLabel label2;
		private ZephirTextBox tbNummer;
		private ZephirTextBox tbBezeichnung;
		private ZephirTabControl tabControl2;
		private ZephirDatePicker dateAngelegtAm;
		private ZephirDatePicker dateLetzteAenderung;
		private ZephirTextBox tbMatchCode;
		private WerkbereichSuchPanel ucSuchPanel;
		private ZephirLabel label12;
		private ZephirRichTextBox riBeschreibung;
		private GroupBox groupBox2;
		private ZephirLabel label1;
		private DecimalTextBox tbFlächenkosten;
		private ZephirLabel label3;

		/// <summary>
		/// Loaded in Init; supplies the number of decimal places for the cost field's display
		/// format.
		/// </summary>
		ZephirEinrichtung einrichtung;
		/// <summary>
		/// True while this code inserts or rewrites list items, so SelectedIndexChanged and Neu
		/// return early instead of reloading or prompting.
		/// </summary>
		bool inserting = false;
		/// <summary>
		/// The currently loaded record, or null when nothing is selected; exposed through Datensatz
		/// and GewaehlterWerkbereich.
		/// </summary>
		Werkbereich aktWerkbereich = null;
		/// <summary>
		/// Lets MaskenLaden fill the fields even when another tab is selected; this class only ever
		/// resets it to false.
		/// </summary>
		bool bearbeiten = false;
		bool suche;


		/// <summary>
		/// Benutzte Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WerkbereichFormular));
			this.tabControl2 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPageStammdaten = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbFlächenkosten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateLetzteAenderung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.riBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labBezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMatchCode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ucSuchPanel = new WerkbereichSuchPanel();
			this.tabControl2.SuspendLayout();
			this.tabPageStammdaten.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(256, 600);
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
			this.toolBar.Size = new System.Drawing.Size(944, 50);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(344, 600);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(168, 600);
			// 
			// tabControl2
			// 
			this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tabControl2.ControlGuid = new System.Guid("83d2591f-4dc7-49aa-888b-b75883e043b9");
			this.tabControl2.Controls.Add(this.tabPageStammdaten);
			this.tabControl2.Location = new System.Drawing.Point(392, 56);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(552, 568);
			this.tabControl2.TabIndex = 48;
			// 
			// tabPageStammdaten
			// 
			this.tabPageStammdaten.Controls.Add(this.groupBox2);
			this.tabPageStammdaten.Controls.Add(this.groupBox3);
			this.tabPageStammdaten.Controls.Add(this.groupBox1);
			this.tabPageStammdaten.Location = new System.Drawing.Point(4, 24);
			this.tabPageStammdaten.Name = "tabPageStammdaten";
			this.tabPageStammdaten.Size = new System.Drawing.Size(544, 540);
			this.tabPageStammdaten.TabIndex = 0;
			this.tabPageStammdaten.Text = "Stammdaten";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.tbFlächenkosten);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 200);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(544, 340);
			this.groupBox2.TabIndex = 17;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Kosten";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label3.Location = new System.Drawing.Point(216, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 16);
			this.label3.TabIndex = 25;
			this.label3.Text = "€ / m²";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbFlächenkosten
			// 
			this.tbFlächenkosten.Location = new System.Drawing.Point(112, 24);
			this.tbFlächenkosten.MaxValue = new System.Decimal(new int[] {
																			 1316134902,
																			 2328,
																			 0,
																			 65536});
			this.tbFlächenkosten.MinValue = new System.Decimal(new int[] {
																			 1316134902,
																			 2328,
																			 0,
																			 -2147418112});
			this.tbFlächenkosten.Name = "tbFlächenkosten";
			this.tbFlächenkosten.Size = new System.Drawing.Size(100, 21);
			this.tbFlächenkosten.TabIndex = 24;
			this.tbFlächenkosten.Value = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 40);
			this.label1.TabIndex = 23;
			this.label1.Text = "Raumkostensatz pro Monat";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.dateLetzteAenderung);
			this.groupBox3.Controls.Add(this.dateAngelegtAm);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.label12);
			this.groupBox3.Controls.Add(this.riBeschreibung);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox3.Location = new System.Drawing.Point(0, 80);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(544, 120);
			this.groupBox3.TabIndex = 16;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Historie";
			// 
			// label10
			// 
			this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label10.Location = new System.Drawing.Point(320, 24);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(120, 24);
			this.label10.TabIndex = 20;
			this.label10.Text = "letzte Änderung am";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateLetzteAenderung
			// 
			this.dateLetzteAenderung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dateLetzteAenderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateLetzteAenderung.Location = new System.Drawing.Point(448, 24);
			this.dateLetzteAenderung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateLetzteAenderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateLetzteAenderung.Name = "dateLetzteAenderung";
			this.dateLetzteAenderung.Size = new System.Drawing.Size(88, 20);
			this.dateLetzteAenderung.TabIndex = 19;
			// 
			// dateAngelegtAm
			// 
			this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateAngelegtAm.Location = new System.Drawing.Point(112, 24);
			this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.Name = "dateAngelegtAm";
			this.dateAngelegtAm.Size = new System.Drawing.Size(88, 20);
			this.dateAngelegtAm.TabIndex = 18;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 24);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 24);
			this.label9.TabIndex = 17;
			this.label9.Text = "angelegt am";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label12.Location = new System.Drawing.Point(8, 56);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(80, 24);
			this.label12.TabIndex = 22;
			this.label12.Text = "Beschreibung";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// riBeschreibung
			// 
			this.riBeschreibung.AcceptsTab = true;
			this.riBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.riBeschreibung.Font = new System.Drawing.Font("Arial", 8.95F);
			this.riBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.riBeschreibung.HideSelection = false;
			this.riBeschreibung.Location = new System.Drawing.Point(112, 56);
			this.riBeschreibung.Name = "riBeschreibung";
			this.riBeschreibung.Protected = false;
			this.riBeschreibung.Size = new System.Drawing.Size(424, 56);
			this.riBeschreibung.TabIndex = 22;
			this.riBeschreibung.TabStop = false;
			this.riBeschreibung.Text = "zephirRichTextBox2";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labBezeichnung);
			this.groupBox1.Controls.Add(this.tbMatchCode);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.tbNummer);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(544, 80);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			// 
			// labBezeichnung
			// 
			this.labBezeichnung.Location = new System.Drawing.Point(8, 48);
			this.labBezeichnung.Name = "labBezeichnung";
			this.labBezeichnung.Size = new System.Drawing.Size(80, 24);
			this.labBezeichnung.TabIndex = 11;
			this.labBezeichnung.Text = "Bezeichnung";
			this.labBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMatchCode
			// 
			this.tbMatchCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbMatchCode.BackColor = System.Drawing.SystemColors.Window;
			this.tbMatchCode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMatchCode.Location = new System.Drawing.Point(376, 16);
			this.tbMatchCode.Name = "tbMatchCode";
			this.tbMatchCode.Size = new System.Drawing.Size(160, 21);
			this.tbMatchCode.TabIndex = 12;
			this.tbMatchCode.Text = "zephirTextBox4";
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label5.Location = new System.Drawing.Point(304, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 24);
			this.label5.TabIndex = 13;
			this.label5.Text = "Matchcode";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbNummer
			// 
			this.tbNummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(112, 16);
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(184, 21);
			this.tbNummer.TabIndex = 0;
			this.tbNummer.Text = "zephirTextBox1";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 24);
			this.label2.TabIndex = 7;
			this.label2.Text = "Nummer";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(112, 48);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(424, 21);
			this.tbBezeichnung.TabIndex = 9;
			this.tbBezeichnung.Text = "zephirTextBox2";
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(384, 544);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 49;
			// 
			// WerkbereichFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(944, 629);
			this.Controls.Add(this.tabControl2);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "WerkbereichFormular";
			this.Text = "Werkbereich";
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tabControl2, 0);
			this.tabControl2.ResumeLayout(false);
			this.tabPageStammdaten.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public WerkbereichFormular(bool suche, string nummer) : base(CallaTia.LizenzTyp.Standard, "51")
		{
			// Stored before InitializeComponent so the flag is set before any control exists.
			this.suche = suche;

			InitializeComponent();

			// Without a logged-on user the constructor stops here, leaving the controls built but
			// with no search, handlers or data.
			if (User.Current == null) return;

			InitZephirBaseClass(ucSuchPanel, tabControl2, suche);

			// The given number is used as the search panel's preselection.
			Init(nummer);
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public WerkbereichFormular() : base(CallaTia.LizenzTyp.Standard, "51")
		{
			this.suche = false;

			InitializeComponent();

			if (User.Current == null) return;

			InitZephirBaseClass(ucSuchPanel, tabControl2, false);

			// An empty preselection string is passed, so the search starts without a number
			// filter.
			Init("");
		}



		/// <summary>
		/// Initialisierung.
		/// </summary>
		private void Init(string suchString)
		{
			user = User.Current;
			ucSuchPanel.User = user;

			// Focusing the resource list disables the delete button, because deleting applies only
			// to Werkbereich rows.
			ucSuchPanel.LvRessourcen.GotFocus += new EventHandler(LvRessourcen_GotFocus);

			// Komponenten initialisieren
			LeereMaskeLaden(tabControl2);

			UpdateButtons();

			Editiermodus(false);

			// The unit label follows the client's currency code, e.g. "EUR / m²".
			label3.Text = User.Current.Mandant.Währung.WKZ + " / m²";

			einrichtung = ZephirEinrichtung.GetEinrichtung();
			// Builds a standard numeric format string from the configured decimal places; 2 gives
			// "n2", so 1234.5 displays as 1,234.50 in an English culture.
			tbFlächenkosten.Format = "n" + einrichtung.EinzelpreiseNKS_PPS;


			ChangedHandlerInstallieren(tabControl2);

			ucSuchPanel.WerkbereichListView.SelectedIndexChanged += new EventHandler(WerkbereichListView_SelectedIndexChanged);
			ucSuchPanel.WerkbereichListView.ItemActivate += new EventHandler(WerkbereichListView_ItemActivate);
			ucSuchPanel.WerkbereichListView.GotFocus += new EventHandler(WerkbereichListView_GotFocus);

			// The list handlers are attached before the search starts, so any selection the search
			// produces goes through SelectedIndexChanged.
			ucSuchPanel.VorauswahlSetzen(suchString);
			ucSuchPanel.SucheBeginnen();
			ucSuchPanel.SuchfeldFokussieren();

			buÄnderungen.Visible = true;
		}

		/// <summary>
		/// get: Der ausgewählte Werkbereich.
		/// </summary>
		public Werkbereich GewaehlterWerkbereich
		{
			get { return aktWerkbereich; }
		}

		/// <summary>
		/// Activating a row opens it for editing only when the form is not already in edit mode.
		/// </summary>
		void WerkbereichListView_ItemActivate(object sender, EventArgs e)
		{
			if (!this.editiermodus)
			{
				this.Bearbeiten();
			}
		}

		/// <summary>
		/// Loads the selected record. If Speicherabfrage returns false, the handler stops and the
		/// current record and its unsaved edits stay in place.
		/// </summary>
		void WerkbereichListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (inserting) return;

			if (!this.Speicherabfrage()) return;

			if (ucSuchPanel.WerkbereichListView.SelectedItems.Count > 0)
			{

				if (!pageflag)
					Editiermodus(false);

				// The row's Tag must hold the record ID as an int; a new Werkbereich object is
				// built from it on each selection.
				aktWerkbereich = new Werkbereich((int)ucSuchPanel.WerkbereichListView.Items[ucSuchPanel.WerkbereichListView.SelectedIndices[0]].Tag);
				ucSuchPanel.LvRessourcen.Protected=false;
				ucSuchPanel.Fill_lvRessourcen(aktWerkbereich.ID);
				MaskenLaden();
				// The first entry of the changes menu is enabled only while a record is selected.
				this.buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;
			}
			else
			{
				KeinWerkbereichAusgewaehlt();
				this.buÄnderungen.DropDownMenu.MenuItems[0].Enabled = false;
			}
			this.UpdateButtons();
		}

		/// <summary>
		/// Adapts the shared item menu to the list it opens on: for Werkbereich rows it adds a
		/// move-all entry, and for resource rows it drops delete and edit and adds a move-selected
		/// entry.
		/// </summary>
		protected override void OnContextMenuAnpassen(ZephirListView lv)
		{
			if (lv == ucSuchPanel.WerkbereichListView)
			{
				itemMenu.MenuItems.Remove(miSeparator3);
				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add("Verschieben", new System.EventHandler(miVerschiebenAll_Click));
			}
			if (lv == ucSuchPanel.LvRessourcen)
			{
				itemMenu.MenuItems.Remove(miLöschen);
				itemMenu.MenuItems.Remove(miBearbeiten);
				itemMenu.MenuItems.Remove(miSeparator2);
				itemMenu.MenuItems.Remove(miSeparator3);
				itemMenu.MenuItems.Add("Verschieben", new System.EventHandler(miVerschieben_Click));
				buLöschen.Enabled = true;
			}
		}

		/// <summary>
		/// After a confirmation that defaults to No, moves every resource in the resource list; it
		/// needs a loaded aktWerkbereich for the source ID.
		/// </summary>
		private void miVerschiebenAll_Click(object sender, EventArgs e)
		{

			ArrayList RessourcenIds = new ArrayList();
			DialogResult dr;
			dr = MessageBox.Show(this, Sprachtools.Translate("Wollen Sie alle Ressourcen aus der Zuordnung in einen anderen Werkbereich verschieben?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if (dr == DialogResult.Yes)
			{
			try
			{
				ListViewItem[] listItems = new ListViewItem[ucSuchPanel.LvRessourcen.Items.Count];
				// The items are copied into an array first, so the dialog receives a snapshot;
				// each item's Tag must hold an int resource ID.
				ucSuchPanel.LvRessourcen.Items.CopyTo(listItems, 0);
				foreach (ListViewItem li in listItems)
				{
					RessourcenIds.Add((int)li.Tag);
				}

				using (PPS.Organisationseinheiten.Werkbereichsverschiebung wv = new PPS.Organisationseinheiten.Werkbereichsverschiebung(RessourcenIds, listItems, aktWerkbereich.ID))
					wv.ShowDialog();
			}
			catch (System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
			}
		}

		/// <summary>
		/// Like the move-all handler, but passes only the selected resource rows and asks for no
		/// confirmation.
		/// </summary>
		private void miVerschieben_Click(object sender, EventArgs e)
		{
			ArrayList RessourcenIds = new ArrayList();
			try
			{
			ListViewItem[] listItems = new ListViewItem[ucSuchPanel.LvRessourcen.SelectedItems.Count];
			ucSuchPanel.LvRessourcen.SelectedItems.CopyTo(listItems, 0);
			foreach (ListViewItem li in listItems)
			{
				RessourcenIds.Add((int)li.Tag);
			}

			PPS.Organisationseinheiten.Werkbereichsverschiebung wv = new PPS.Organisationseinheiten.Werkbereichsverschiebung(RessourcenIds, listItems, aktWerkbereich.ID);
			wv.ShowDialog();
			}
			catch (System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		void LvRessourcen_GotFocus(object sender, EventArgs e)
		{
			buLöschen.Enabled = false;
		}

		/// <summary>
		/// With a row selected, copy, edit and delete are offered and New is disabled; with none
		/// selected it is the reverse.
		/// </summary>
		void WerkbereichListView_GotFocus(object sender, EventArgs e)
		{
			if (ucSuchPanel.WerkbereichListView.SelectedItems.Count > 0)
			{
				buKopieren.Enabled = true;
				buBearbeiten.Enabled = true;
				this.buNeu.Enabled = false;
				buLöschen.Enabled = true;
			}
			else
			{
				buKopieren.Enabled = false;
				buBearbeiten.Enabled = false;
				this.buNeu.Enabled = true;
				buLöschen.Enabled = false;
			}
		}

		/// <summary>
		/// Resets the form to the no-selection state: it leaves edit mode, clears the fields unless
		/// pageflag is set, and empties and locks the resource list.
		/// </summary>
		private void KeinWerkbereichAusgewaehlt()
		{
			BearbeitenVerlassen(true);
			if (!pageflag)
				LeereMaskeLaden(this);

			ucSuchPanel.LvRessourcen.Empty();
			ucSuchPanel.LvRessourcen.Protected = true;

			aktWerkbereich = null;
			bearbeiten = false;
			UpdateButtons();
		}

		/// <summary>
		/// Shows the change history only for a loaded record, keyed by its ID.
		/// </summary>
		protected override void ÄnderungsHistorie()
		{
			if (aktWerkbereich != null)
			{
				using (WindowsControlLibrary.Logging.PPSHistoryAnzeigeDialog frm = new WindowsControlLibrary.Logging.PPSHistoryAnzeigeDialog(WindowsControlLibrary.Logging.HistoryTables.Werkbereich, aktWerkbereich.ID, ""))
				{
					frm.ShowDialog(ZephirBaseForm.MainWindow);
				}
			}
		}

		protected override void ÄnderungsÜbersicht()
		{
			using (WindowsControlLibrary.Logging.PPSÄnderungsübersichtFormular frm = new WindowsControlLibrary.Logging.PPSÄnderungsübersichtFormular( WindowsControlLibrary.Logging.HistoryTables.Werkbereich ))
				frm.ShowDialog( ZephirBaseForm.MainWindow );
		}

		#region FormularLogik

		/// <summary>
		/// Gives the base form access to the current record; it is null when nothing is selected.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get { return this.aktWerkbereich; }
		}

		/// <summary>
		/// Buttonaktivierung
		/// </summary>
		protected override void UpdateButtons()
		{
			// Save and discard are enabled only for a record that has changes or has not yet been
			// saved.
			bool änderungen = (aktWerkbereich != null && (aktWerkbereich.Modified || aktWerkbereich.IsNew));
			buVerwerfen.Enabled = änderungen;
			buSpeichern.Enabled = änderungen;

			// bearbeiten
			if (ucSuchPanel.WerkbereichListView.Focused)
				buBearbeiten.Enabled = (aktWerkbereich != null && !editiermodus);
			if (ucSuchPanel.WerkbereichListView.SelectedItems.Count > 0)
			{
				// ist Datensatz selektiert?

				// löschen
				buLöschen.Enabled = (aktWerkbereich != null && !aktWerkbereich.IsNew);
				buNeu.Enabled = (aktWerkbereich != null);

				// kopieren
				if (ucSuchPanel.WerkbereichListView.Focused)
				{
					this.buKopieren.Enabled = (aktWerkbereich != null && !editiermodus);
					this.buBearbeiten.Enabled = false;
					buBearbeiten.Enabled = (aktWerkbereich != null);
				}

				if (ucSuchPanel.LvRessourcen.Focused)
				{
					this.buNeu.Enabled = true;
				}
				
				this.buLöschen.Enabled = true;
			}
			else
			{
				this.buBearbeiten.Enabled = false;
				this.buLöschen.Enabled = false;
				this.buNeu.Enabled = true;
				this.buKopieren.Enabled = false;
			}

			// This final assignment overrides every earlier buLöschen setting: delete is enabled
			// only outside edit mode, with the Werkbereich list active and a row selected.
			this.buLöschen.Enabled = (!editiermodus && this.ucSuchPanel.ActiveListView == this.ucSuchPanel.WerkbereichListView && this.ucSuchPanel.WerkbereichListView.SelectedItems.Count > 0);
		}

		/// <summary>
		/// Fills the fields only when the Stammdaten tab is shown or bearbeiten is set; otherwise
		/// the controls keep their previous contents.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (aktWerkbereich != null)
			{
				if (tabControl2.SelectedTab == tabPageStammdaten || bearbeiten)
				{
					this.tbBezeichnung.Text = aktWerkbereich.Bezeichnung;
					this.tbNummer.Text = aktWerkbereich.Nummer;
					this.tbMatchCode.Text = aktWerkbereich.MatchCode;
					this.dateAngelegtAm.Value = aktWerkbereich.AngelegtAm;
					this.dateLetzteAenderung.ZephirValue = aktWerkbereich.LetzteÄnderung;
					this.riBeschreibung.Rtf = aktWerkbereich.BeschreibungRTF;
					this.tbFlächenkosten.Value = aktWerkbereich.FlächenKostenProQm;
				}
			}
		}

		/// <summary>
		/// Copies the editable fields back into aktWerkbereich, which must not be null; the dates
		/// are not copied because they are locked in edit mode.
		/// </summary>
		private void DatenAusDialog()
		{
			aktWerkbereich.Nummer = this.tbNummer.Text;
			aktWerkbereich.Bezeichnung = this.tbBezeichnung.Text;
			aktWerkbereich.MatchCode = this.tbMatchCode.Text;
			aktWerkbereich.BeschreibungRTF = this.riBeschreibung.Rtf;

			aktWerkbereich.FlächenKostenProQm = this.tbFlächenkosten.Value;
		}

		private void UpdateListView()
		{
			// Suchliste aktualisieren
			inserting = true;
			ListViewItem lvi;
			lvi = ucSuchPanel.WerkbereichListView.FindByTag(aktWerkbereich.ID);
			if (lvi != null)
			{
				// Pads the row to the column count so subitems 1 and 2 exist; for example, a row
				// holding only its number in a three-column list gets two empty subitems added.
				while (lvi.SubItems.Count < ucSuchPanel.WerkbereichListView.Columns.Count)
					lvi.SubItems.Add("");

				lvi.SubItems[0].Text = aktWerkbereich.Nummer.ToString();
				lvi.SubItems[1].Text = aktWerkbereich.Bezeichnung.ToString();
				lvi.SubItems[2].Text = aktWerkbereich.MatchCode.ToString();

				// Re-sorts the list by the first column, so a changed number moves the row to its
				// new position.
				ucSuchPanel.WerkbereichListView.SortBy(0, true);
			}
			inserting = false;
		}

		/// <summary>
		/// Has two modes: with the resource list focused and a Werkbereich selected, it opens the
		/// assignment dialog and reloads the resources on OK; otherwise it starts a new
		/// Werkbereich.
		/// </summary>
		protected override void Neu()
		{
			if (ucSuchPanel.LvRessourcen.Focused && ucSuchPanel.WerkbereichListView.SelectedItems.Count > 0)
			{
				PPS.Organisationseinheiten.RessourcenZuordnungDialog rzd;
				rzd = new PPS.Organisationseinheiten.RessourcenZuordnungDialog(this.aktWerkbereich);
				rzd.Text = Sprachtools.Translate("Zuordnung von Ressourcen zu einem bestimmten Werkbereich");
				if (rzd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					ucSuchPanel.Fill_lvRessourcen(aktWerkbereich.ID);
				}
				rzd.Dispose();
			}
			else
			{
				if (inserting) return;

				if (this.Speicherabfrage() && this.buNeu.Enabled)
				{
					this.LeereMaskeLaden(tabControl2);
					this.Editiermodus(true);
					dateAngelegtAm.Protected = true;
					dateLetzteAenderung.Protected = true;
					tbNummer.Focus();

					// The new record supplies its default number and creation date, which are
					// shown in the form before the list row is inserted.
					aktWerkbereich = new Werkbereich();
					this.tbNummer.Text = aktWerkbereich.Nummer;
					dateAngelegtAm.Value = aktWerkbereich.AngelegtAm.Date;

					// The list row is inserted under the inserting flag, so the selection handler
					// does not reload or prompt for it.
					inserting = true;
					ListViewItem lvi = new ListViewItem();
					lvi = ucSuchPanel.WerkbereichListView.InsertNewItem( aktWerkbereich.ID );
					lvi.SubItems[0].Text = aktWerkbereich.Nummer;
					inserting = false;

					UpdateButtons();
				}
			}
		}

		protected override void Bearbeiten()
		{
			// Does nothing when no record is loaded or the record is already being edited.
			if (aktWerkbereich == null || aktWerkbereich.Editiermodus) return;

			try
			{
				// If QueryEditmode throws, the exception is reported and the form stays out of
				// edit mode, because Editiermodus(true) is never reached.
				this.aktWerkbereich.QueryEditmode();
				Editiermodus(true);
				dateAngelegtAm.Protected = true;
				dateLetzteAenderung.Protected = true;
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}

			UpdateButtons();
		}

		/// <summary>
		/// Returns false without touching the record when any control on the tab control fails
		/// validation. If the save throws, the record keeps the values copied from the form and
		/// false is returned.
		/// </summary>
		protected override bool Speichern()
		{
			bool erfolg;
			if (ValidateAllControls(tabControl2))
			{
				try
				{
					DatenAusDialog();
					aktWerkbereich.Save();

					UpdateButtons();
					// The list row is refreshed only after a successful save, so it shows the
					// saved number, name and match code.
					UpdateListView();

					erfolg = true;
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
					erfolg = false;
				}
			}
			else
			{
				UpdateButtons();
				return false;
			}

			return erfolg;
		}

		protected override void Verwerfen()
		{
			// The record is rejected only in edit mode with discard enabled and unsaved
			// modifications; otherwise the form just leaves edit mode.
			if (this.editiermodus && this.buVerwerfen.Enabled && aktWerkbereich.Modified)
			{
				aktWerkbereich.Reject();
				Editiermodus(false);
				// If the rejected record ends up flagged as deleted, its list row is removed as
				// well.
				if(aktWerkbereich.Deleted)
				{
					ucSuchPanel.WerkbereichListView.DeleteItem(aktWerkbereich.ID);
				}
			}
			else
				Editiermodus(false);

			UpdateButtons();
			UpdateListView();
			// Requires aktWerkbereich to be set, because the list row and the resource list are
			// both refreshed from its ID.
			ucSuchPanel.Fill_lvRessourcen(aktWerkbereich.ID);
		}

		protected override void Löschen()
		{
			// Uses the same conditions as the final delete-button rule in UpdateButtons, together
			// with the button's enabled state.
			if (buLöschen.Enabled == true && this.ucSuchPanel.ActiveListView == this.ucSuchPanel.WerkbereichListView && this.ucSuchPanel.WerkbereichListView.SelectedItems.Count > 0)
			{
				// The record with ID 1 is the standard record and is refused with a notice.
				if (aktWerkbereich.ID == 1)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Der Standarddatensatz kann nicht gelöscht werden!"));
					return;
				}

				DialogResult dr;
				dr = MessageBox.Show(this, Sprachtools.Translate("Dieser Werkbereich wirklich löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (dr == DialogResult.Yes)
				{
					try
					{
						aktWerkbereich.Delete();
					}
					catch (ApplicationException ex)
					{
						ZephirEvents.Notification(ex);
					}
					// The row is removed only if the record reports Deleted, so a failed delete
					// leaves the list unchanged.
					if (aktWerkbereich.Deleted)
					{
						ucSuchPanel.WerkbereichListView.DeleteItem (ucSuchPanel.WerkbereichListView.SelectedItems[0].Tag);
					}
				}
			}
		}

		#endregion

	}
}
