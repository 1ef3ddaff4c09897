/*
 * A Windows Forms window that lists the history records of one HistoryTables entry, filtered by
 * user, a date range, a change type and a start record. The constructor builds the controls and
 * presets the user picker to the current user. Init then fills the change-type combo according to
 * the table, restores the "from" date from a per-user stored tick offset and wires the filter
 * events. Every filter change and the refresh button run Anzeigen, which builds a query through
 * History.GetQueryByOptionen and loads it into lvHistory. On closing, the "from" date is saved
 * again as an offset from now, so it is applied relative to the day the window is next opened.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;



using PPS.Enumerations;

namespace PPS.Planung.Technologien.Logging
{
	public class PPSÄnderungsübersichtFormular : ZephirBaseWindow
	{
		private HistoryTables histable;
		/// <summary>
		/// Per-user settings key holding the distance in ticks from "now" back to the "from" date.
		/// Init reads it and FormClosing writes it.
		/// </summary>
		private static string hist_dateVon = "FertigungsauftragHistorie/dateVon";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.ZephirToolBar zephirToolBar2;
		private System.Windows.Forms.ToolBarButton buAktualisieren;
		private System.Windows.Forms.ToolBarButton buAufräumen;
		private System.Windows.Forms.ToolBarButton buDrucken;
		private System.Windows.Forms.ToolBarButton buHilfe;
		private System.Windows.Forms.ToolBarButton buBeenden;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobÄnderung;
		private System.Windows.Forms.Label label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
		private WindowsControlLibrary.Benutzerverwaltung.UserPicker ucBenutzer;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
		private System.Windows.Forms.GroupBox groupBox1;
		private LogControl lvHistory;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbStart;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;

		#region Konstruktoren

        /// <summary>
        /// With no argument, the window shows the HistoryTables.Werkbereich history.
        /// </summary>
        public PPSÄnderungsübersichtFormular()
            : this(HistoryTables.Werkbereich)
        {
        }
        public PPSÄnderungsübersichtFormular(HistoryTables table)
            : base(WindowsControlLibrary.Base.Helper.HandBuchTyp.PPS_Änderungsübersicht)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Without a current user, the constructor stops here. Init is never called, so no
			// events are wired and no query is run. FormClosing makes the same check.
			if (User.Current == null)
				return;

			histable = table;

			ucBenutzer.Mitarbeiter = User.Current;
			// Users without role "40" cannot change the picker, so the list stays limited to their
			// own changes.
			ucBenutzer.Protected = !User.Current.IsInRole("40");
			ucBenutzer.ProtectedHelperMessage = Sprachtools.Translate("Zur Ansicht der Änderungen anderer Mitarbeiter wird das Recht Admin benötigt.");

			// Init must run before Anzeigen because Anzeigen reads cobÄnderung.SelectedItem, which
			// Init sets.
			Init();

			Anzeigen();
		}

		#endregion

        #region Initialisierung

		private void Init()
		{
			buHilfe.Visible = false;

			// Typen
			if (histable != null)
			{
				// immer alle
                cobÄnderung.Items.Add(Sprachtools.Translate("Alle Änderungen"));
				// Index 0 is always the "show everything" entry. Anzeigen recognises it by
				// comparing the selected text with the same translated string.
				cobÄnderung.SelectedIndex = 0;

				// Tables are told apart by ID rather than by reference.
				if (histable.ID == HistoryTables.Fertigungsauftrag.ID)
				{
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_FERTIGUNGERSTELLT);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.STATUS);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_SOLLMENGE);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_ZUSATZMENGE);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_FASTART);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_FAENDE);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_EINSTEUERNBIS);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_MENGEBZLAUSSCHUSS);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_ARBEITSGANGGEÄNDERT);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_RESSOURCE);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_MATERIAL);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_BAUGRUPPE);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_EINGELAGERT);
					cobÄnderung.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_AUSGELAGERT);
				}
				else
					if (histable.ID == HistoryTables.Technologie.ID)
				{
					cobÄnderung.Items.Add(PPS.Konstanten.TechnologieKonstanten.PROPERTYNAME_NUMMER);
					cobÄnderung.Items.Add(PPS.Konstanten.TechnologieKonstanten.PROPERTYNAME_BEZEICHNUNG);
					cobÄnderung.Items.Add(PPS.Konstanten.TechnologieKonstanten.PROPERTYNAME_BESCHREIBUNG);
					cobÄnderung.Items.Add(PPS.Konstanten.TechnologieKonstanten.PROPERTYNAME_ENDPRODUKT);
					cobÄnderung.Items.Add(PPS.Konstanten.TechnologieKonstanten.PROPERTYNAME_STATUS);
					cobÄnderung.Items.Add(PPS.Konstanten.TechnologieKonstanten.PROPERTYNAME_LOSGRÖßE);
				}
				else
					if (histable.ID == HistoryTables.Maschine.ID)
				{
					// Maschine
					Array.Sort(PPS.Konstanten.MaschinenKonstanten.konstArray);
					// The preceding Array.Sort sorts the static konstArray in place, so the new
					// order is visible wherever that array is used. The same applies to the other
					// branches below.
					foreach (string str in PPS.Konstanten.MaschinenKonstanten.konstArray)
						cobÄnderung.Items.Add(str);
				}
					else if (histable.ID == HistoryTables.MaschinenPool.ID || histable.ID == HistoryTables.ArbeitskraftPool.ID)
				{
					// Pool
					Array.Sort(PPS.Konstanten.PoolKonstanten.konstArray);
					foreach (string str in PPS.Konstanten.PoolKonstanten.konstArray)
						cobÄnderung.Items.Add(str);
				}
					else if (histable.ID == HistoryTables.Werkbereich.ID)
				{
					// Werkbereich
					Array.Sort(PPS.Konstanten.WerkbereichKonstanten.konstArray);
					foreach (string str in PPS.Konstanten.WerkbereichKonstanten.konstArray)
						cobÄnderung.Items.Add(str);
				}
					else if (histable.ID == HistoryTables.ArbeitskraftGruppe.ID)
				{
					// Arbeitskraftgruppe
					Array.Sort(PPS.Konstanten.ArbeitskraftGruppeKonstanten.konstArray);
					foreach (string str in PPS.Konstanten.ArbeitskraftGruppeKonstanten.konstArray)
						cobÄnderung.Items.Add(str);
				}
				else if (histable.ID == HistoryTables.Werkzeug.ID)
				{
					// Werkzeug
					Array.Sort(PPS.Konstanten.WerkzeugKonstanten.konstArray);
					foreach (string str in PPS.Konstanten.WerkzeugKonstanten.konstArray)
						cobÄnderung.Items.Add(str);
				}
				else if (histable.ID == HistoryTables.Arbeitskraft.ID)
				{
					// Arbeitskraft
					Array.Sort(PPS.Konstanten.ArbeitskraftKonstanten.konstArray);
					foreach (string str in PPS.Konstanten.ArbeitskraftKonstanten.konstArray)
						cobÄnderung.Items.Add(str);
				}
			}

			// SETTING DateVon
			long dateVonTicks = User.Current.GetLongValue(typeof(PPSÄnderungsübersichtFormular), PPSÄnderungsübersichtFormular.hist_dateVon, -1);
			if (dateVonTicks == -1)
				dateVon.ZephirValue = DateTime.Now.AddDays(-7).Date;
			else if (dateVonTicks == 0 && dateVon.AllowEmpty)
				dateVon.ZephirValue = null;
			else
			{
				// AddTicks throws ArgumentOutOfRangeException if the result leaves the DateTime
				// range. The catch then falls back to the 7-day default.
				try
				{
					dateVon.ZephirValue = DateTime.Now.AddTicks(-dateVonTicks);
				}
				catch
				{
					dateVon.ZephirValue = DateTime.Now.AddDays(-7).Date;
				}
			}

			// Events
			zephirToolBar2.ButtonClick += new ToolBarButtonClickEventHandler(zephirToolBar2_ButtonClick);
			dateVon.ContentChanged += new System.EventHandler(this.dateVon_ContentChanged);
			dateBis.ContentChanged += new System.EventHandler(this.dateBis_ContentChanged);
			ucBenutzer.ContentChanged += new System.EventHandler(this.ucBenutzer_AuswahlGeändert);
			cobÄnderung.ContentChanged += new System.EventHandler(this.cobÄnderung_ContentChanged);
		}

		#endregion

        #region Events

		/// <summary>
		/// Each of these handlers reruns the full query, so every filter edit refreshes the list at
		/// once.
		/// </summary>
		private void dateVon_ContentChanged(object sender, System.EventArgs e)
		{
			Anzeigen();
		}
        private void dateBis_ContentChanged(object sender, System.EventArgs e)
		{
			Anzeigen();
		}
        private void cobÄnderung_ContentChanged(object sender, System.EventArgs e)
		{
			Anzeigen();
		}
        private void ucBenutzer_AuswahlGeändert(object sender, System.EventArgs e)
		{
			Anzeigen();
		}

		private void zephirToolBar2_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Closing here also raises FormClosing, which saves the "from" date.
			if (e.Button == buBeenden)
				this.Close();
			else if (e.Button == buAktualisieren)
				Anzeigen();
			else if (e.Button == buDrucken)
				lvHistory.Listendruck();
			else if (e.Button == buAufräumen)
			{
				// The dialog is disposed by the using block, and the list is not reloaded
				// afterwards.
				using (PPSHistoryBereinigenDialog dlg = new PPSHistoryBereinigenDialog(histable))
				{
					dlg.ShowDialog(this);
				}
			}
		}

		#endregion
		
        #region Sonstige Methoden

		/// <summary>
		/// Collects the filter values into plain arguments for History.GetQueryByOptionen and hands
		/// the resulting query string to the virtual list view.
		/// </summary>
		private void Anzeigen()
		{
			if (histable != null)
			{				
				/// Collection Filtern 
				DateTime hh = new DateTime();
				// An empty picker leaves DateTime's default value (DateTime.MinValue) in the
				// corresponding bound. Only the date part of each picker value is used.
				DateTime dd = new DateTime();
                if (dateBis.ZephirValue != null)
                    hh = dateBis.ZephirValue.Date;
                if (dateVon.ZephirValue != null)
					dd = dateVon.ZephirValue.Date;

				string benutzerKürzel = "";
				// The user filter is the employee's VollName, or an empty string when none is
				// available.
				if (ucBenutzer != null && ucBenutzer.Mitarbeiter != null && ucBenutzer.Mitarbeiter.VollName != null)
					benutzerKürzel = ucBenutzer.Mitarbeiter.VollName;

				string aenderung = "";
				// The "Alle Änderungen" entry is passed on as an empty change-type filter. Any
				// other entry is passed on as its text.
				if (cobÄnderung.SelectedItem.ToString() != Sprachtools.Translate("Alle Änderungen"))
					aenderung = cobÄnderung.SelectedItem.ToString();

				// tbStart.Text is passed through unparsed; the designer sets its initial text to
				// "1".
				string query = History.GetQueryByOptionen(histable, dd, hh, benutzerKürzel, aenderung, tbStart.Text);

				lvHistory.VirtualListViewFüllen(query);

				
			}
		}


		#endregion

        #region Programmbeenden
		private void PPSÄnderungsübersichtFormular_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (User.Current == null)
				return;

			// A value of 0 marks an empty date, matching the 0 case in Init.
			long dateVonTicks = -1;

			if (dateVon.ZephirValue == null)
				dateVonTicks = 0;
			else
				dateVonTicks = DateTime.Now.Subtract(dateVon.ZephirValue.Date).Ticks;


			// Stored per form type under hist_dateVon, so each user keeps their own offset.
			User.Current.SetLongValue(typeof(PPSÄnderungsübersichtFormular), PPSÄnderungsübersichtFormular.hist_dateVon, dateVonTicks);
		}
		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// components holds the designer-created ImageList; the controls themselves are
			// disposed by the base class.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// The toolbar sits at the top, the filter group is docked below it, and the list fills the
		/// rest. Both date pickers have time-of-day entry turned off.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPSÄnderungsübersichtFormular));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.zephirToolBar2 = new WindowsControlLibrary.ZephirToolBar();
			this.buAktualisieren = new System.Windows.Forms.ToolBarButton();
			this.buAufräumen = new System.Windows.Forms.ToolBarButton();
			this.buDrucken = new System.Windows.Forms.ToolBarButton();
			this.buHilfe = new System.Windows.Forms.ToolBarButton();
			this.buBeenden = new System.Windows.Forms.ToolBarButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbStart = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobÄnderung = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.ucBenutzer = new WindowsControlLibrary.Benutzerverwaltung.UserPicker();
			this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvHistory = new LogControl();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			// 
			// zephirToolBar2
			// 
			this.zephirToolBar2.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.zephirToolBar2.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
				this.buAktualisieren,
				this.buAufräumen,
				this.buDrucken,
				this.buHilfe,
				this.buBeenden});
			this.zephirToolBar2.ButtonSize = new System.Drawing.Size(80, 40);
			this.zephirToolBar2.DropDownArrows = true;
			this.zephirToolBar2.ImageList = this.imageList1;
			this.zephirToolBar2.Location = new System.Drawing.Point(0, 0);
			this.zephirToolBar2.Name = "zephirToolBar2";
			this.zephirToolBar2.ShowToolTips = true;
			this.zephirToolBar2.Size = new System.Drawing.Size(780, 44);
			this.zephirToolBar2.TabIndex = 6;
			// 
			// buAktualisieren
			// 
			this.buAktualisieren.ImageIndex = 0;
			this.buAktualisieren.Name = "buAktualisieren";
			this.buAktualisieren.Text = "Aktualisieren";
			// 
			// buAufräumen
			// 
			this.buAufräumen.ImageIndex = 4;
			this.buAufräumen.Name = "buAufräumen";
			this.buAufräumen.Text = "Bereinigen";
			// 
			// buDrucken
			// 
			this.buDrucken.ImageIndex = 1;
			this.buDrucken.Name = "buDrucken";
			this.buDrucken.Text = "Drucken";
			// 
			// buHilfe
			// 
			this.buHilfe.ImageIndex = 3;
			this.buHilfe.Name = "buHilfe";
			this.buHilfe.Text = "Hilfe";
			// 
			// buBeenden
			// 
			this.buBeenden.ImageIndex = 2;
			this.buBeenden.Name = "buBeenden";
			this.buBeenden.Text = "Beenden";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.tbStart);
			this.groupBox2.Controls.Add(this.zephirLabel4);
			this.groupBox2.Controls.Add(this.cobÄnderung);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.zephirLabel1);
			this.groupBox2.Controls.Add(this.dateVon);
			this.groupBox2.Controls.Add(this.ucBenutzer);
			this.groupBox2.Controls.Add(this.dateBis);
			this.groupBox2.Controls.Add(this.zephirLabel2);
			this.groupBox2.Controls.Add(this.zephirLabel3);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 44);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(780, 96);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Filter";
			// 
			// tbStart
			// 
			this.tbStart.Location = new System.Drawing.Point(560, 24);
			this.tbStart.MaxLength = 32767;
			this.tbStart.Name = "tbStart";
			this.tbStart.Size = new System.Drawing.Size(69, 21);
			this.tbStart.TabIndex = 6;
			this.tbStart.Text = "1";
			// 
			// zephirLabel4
			// 
			this.zephirLabel4.Location = new System.Drawing.Point(445, 24);
			this.zephirLabel4.Name = "zephirLabel4";
			this.zephirLabel4.Size = new System.Drawing.Size(112, 21);
			this.zephirLabel4.TabIndex = 5;
			this.zephirLabel4.Text = "von Datensatz";
			this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cobÄnderung
			// 
			this.cobÄnderung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobÄnderung.Location = new System.Drawing.Point(112, 56);
			this.cobÄnderung.Name = "cobÄnderung";
			this.cobÄnderung.SelectedID = 0;
			this.cobÄnderung.Size = new System.Drawing.Size(216, 23);
			this.cobÄnderung.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Änderungstyp";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(16, 24);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(90, 21);
			this.zephirLabel1.TabIndex = 2;
			this.zephirLabel1.Text = "Benutzer";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateVon
			// 
			this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateVon.Location = new System.Drawing.Point(432, 56);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Size = new System.Drawing.Size(88, 21);
			this.dateVon.TabIndex = 1;
			this.dateVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateVon.Uhrzeitmöglich = false;
			// 
			// ucBenutzer
			// 
			this.ucBenutzer.Location = new System.Drawing.Point(112, 24);
			this.ucBenutzer.Name = "ucBenutzer";
			this.ucBenutzer.Size = new System.Drawing.Size(304, 21);
			this.ucBenutzer.TabIndex = 0;
			// 
			// dateBis
			// 
			this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateBis.Location = new System.Drawing.Point(560, 56);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Size = new System.Drawing.Size(88, 21);
			this.dateBis.TabIndex = 1;
			this.dateBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateBis.Uhrzeitmöglich = false;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(334, 56);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(95, 21);
			this.zephirLabel2.TabIndex = 2;
			this.zephirLabel2.Text = "Änderung von";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// zephirLabel3
			// 
			this.zephirLabel3.Location = new System.Drawing.Point(525, 56);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(32, 21);
			this.zephirLabel3.TabIndex = 2;
			this.zephirLabel3.Text = "bis";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvHistory);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 140);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(780, 372);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Änderungen";
			// 
			// lvHistory
			// 
			this.lvHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvHistory.Location = new System.Drawing.Point(3, 17);
			this.lvHistory.Name = "lvHistory";
			this.lvHistory.Size = new System.Drawing.Size(774, 352);
			this.lvHistory.TabIndex = 0;
			// 
			// PPSÄnderungsübersichtFormular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(780, 512);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.zephirToolBar2);
			this.Name = "PPSÄnderungsübersichtFormular";
			this.Text = "Änderungsübersicht PPS";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PPSÄnderungsübersichtFormular_FormClosing);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
    }
}
