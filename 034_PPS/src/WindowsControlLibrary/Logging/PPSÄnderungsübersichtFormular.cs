/*
 * Shows the change history of one history table in a Windows form, filtered by user, change type,
 * a date range and a start record. The table-taking constructor sets up the user picker, Init
 * fills the change-type list for that table and restores the start date, and Anzeigen then loads
 * the list. Every filter change and the refresh button call Anzeigen again, which passes the
 * current filter values to History.GetHistoryObjekteByOptionen and hands the result to the log
 * list. On closing, the start date is saved as a distance back from the current time, so the next
 * opening reopens the same relative window.
 */
using WindowsControlLibrary.Base.Helper;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary;
namespace WindowsControlLibrary.Logging
{
	/// <summary>
	/// Formular für PPS	Änderungsübersicht
	/// </summary>
	public class PPSÄnderungsübersichtFormular : ZephirBaseWindow
	{
	


		#region Designer Generated 
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private ZephirToolBar zephirToolBar2;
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
		
		private Benutzerverwaltung.UserPicker ucBenutzer;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
		private System.Windows.Forms.GroupBox groupBox1;
		
		private LogControl lvHistory;
		
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbStart;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
		
		/// <summary>
		/// Table whose history is shown; it stays null in the parameterless constructor, so Init
		/// leaves the change-type list empty and Anzeigen does nothing.
		/// </summary>
		private HistoryTables histable;
		#endregion

		
		/// <summary>
		/// Releases the designer container, which owns the image list, before the base form cleans
		/// up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer Generated 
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
			this.ucBenutzer = new Benutzerverwaltung.UserPicker();
			this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvHistory = new LogControl();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();

			this.imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream"));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");

			this.zephirToolBar2.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.zephirToolBar2.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[]{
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
			this.buAktualisieren.ImageIndex = 0;
			this.buAktualisieren.Name = "buAktualisieren";
			this.buAktualisieren.Text = "Aktualisieren";
			this.buAufräumen.ImageIndex = 4;
			this.buAufräumen.Name = "buAufräumen";
			this.buAufräumen.Text = "Bereinigen";
			this.buDrucken.ImageIndex = 1;
			this.buDrucken.Name = "buDrucken";
			this.buDrucken.Text = "Drucken";
			this.buHilfe.ImageIndex = 3;
			this.buHilfe.Name = "buHilfe";
			this.buHilfe.Text = "Hilfe";
			this.buBeenden.ImageIndex = 2;
			this.buBeenden.Name = "buBeenden";
			this.buBeenden.Text = "Beenden";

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
		
			this.tbStart.Location = new System.Drawing.Point(560, 24);
			this.tbStart.Name = "tbStart";
			this.tbStart.Size = new System.Drawing.Size(69, 21);
			this.tbStart.TabIndex = 6;
			this.tbStart.Text = "1";

			this.zephirLabel4.Location = new System.Drawing.Point(442, 24);
			this.zephirLabel4.Name = "zephirLabel4";
			this.zephirLabel4.Size = new System.Drawing.Size(112, 21);
			this.zephirLabel4.TabIndex = 5;
			this.zephirLabel4.Text = "von Datensatz";
			this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			this.cobÄnderung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobÄnderung.Location = new System.Drawing.Point(112, 56);
			this.cobÄnderung.Name = "cobÄnderung";
			this.cobÄnderung.Size = new System.Drawing.Size(216, 23);
			this.cobÄnderung.TabIndex = 4;
			
			this.label1.Location = new System.Drawing.Point(16, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Änderungstyp";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		
			this.zephirLabel1.Location = new System.Drawing.Point(16, 24);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(90, 21);
			this.zephirLabel1.TabIndex = 2;
			this.zephirLabel1.Text = "Benutzer";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		
			this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateVon.Location = new System.Drawing.Point(432, 56);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Size = new System.Drawing.Size(87, 21);
			this.dateVon.TabIndex = 1;
			
			this.ucBenutzer.Location = new System.Drawing.Point(112, 24);
			this.ucBenutzer.Name = "ucBenutzer";
			this.ucBenutzer.Size = new System.Drawing.Size(304, 21);
			this.ucBenutzer.TabIndex = 0;
		
			this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateBis.Location = new System.Drawing.Point(560, 56);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Size = new System.Drawing.Size(87, 21);
			this.dateBis.TabIndex = 1;
		
			this.zephirLabel2.Location = new System.Drawing.Point(334, 56);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(92, 21);
			this.zephirLabel2.TabIndex = 2;
			this.zephirLabel2.Text = "Änderung von";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		
			this.zephirLabel3.Location = new System.Drawing.Point(522, 56);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(32, 21);
			this.zephirLabel3.TabIndex = 2;
			this.zephirLabel3.Text = "bis";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		
			this.groupBox1.Controls.Add(this.lvHistory);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 140);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(780, 372);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Änderungen";
		
			this.lvHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvHistory.Location = new System.Drawing.Point(3, 17);
			this.lvHistory.Name = "lvHistory";
			this.lvHistory.Size = new System.Drawing.Size(774, 352);
			this.lvHistory.TabIndex = 0;
		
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
		
		/// <summary>
		/// Raises InvalidOperationException unless DesignMode is true at this point; only the other
		/// constructor sets histable and the user picker.
		/// </summary>
		public PPSÄnderungsübersichtFormular():base(HandBuchTyp.PPSÄnderungsübersicht)
		{
			InitializeComponent();
			
			if(!this.DesignMode)
				throw new System.InvalidOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("designmode only"));
			
			Init();
		}
		
				
		public PPSÄnderungsübersichtFormular(HistoryTables table):base(HandBuchTyp.PPSÄnderungsübersicht)
		{
			InitializeComponent();
					
			histable = table;
			
			ucBenutzer.Mitarbeiter = Benutzerverwaltung.User.Current;
			// The picker is protected unless the current user has role "40"; the helper message
			// shown then refers to the Admin right.
			ucBenutzer.Protected = !Benutzerverwaltung.User.Current.IsInRole("40");
			ucBenutzer.ProtectedHelperMessage = "Zur Ansicht der Änderungen anderer Mitarbeiter wird das Recht Admin benötigt.";
				
			// Init must run before Anzeigen, because Anzeigen reads the selected combo item and
			// the restored start date.
			Init();
			
			Anzeigen();
		}
		
		
		private void Init()
		{
			this.buHilfe.Visible = false;
			
			#region Änderungstypen in cobÄnderungen einpflegen
			if(histable != null)
			{
				// The first entry at index 0 stands for no filter; Anzeigen compares against this
				// exact text and then sends an empty option.
				cobÄnderung.Items.Add("Alle Änderungen");
				cobÄnderung.SelectedIndex = 0;
				
				if(histable.ID == HistoryTables.Fertigungsauftrag.ID)
				{
					cobÄnderung.Items.Add("Fertigungsauftrag erstellt");
					cobÄnderung.Items.Add("Status");
					cobÄnderung.Items.Add("Sollmenge");
					cobÄnderung.Items.Add("Zusatzmenge");
					cobÄnderung.Items.Add("Fertigungsauftrag-Start");
					cobÄnderung.Items.Add("Fertigungsauftrag-Ende");
					cobÄnderung.Items.Add("Fertigungsauftrag Einsteurn Bis");
					cobÄnderung.Items.Add("Ausschuss");
					cobÄnderung.Items.Add("Arbeitsgang");
					cobÄnderung.Items.Add("Eigenleistung");
					cobÄnderung.Items.Add("Ressource");
					cobÄnderung.Items.Add("Material");
					cobÄnderung.Items.Add("Baugruppe");
				}
				else if(histable.ID == HistoryTables.Technologie.ID)
				{
					cobÄnderung.Items.Add("Technologienummer");
					cobÄnderung.Items.Add("Bezeichnung");
					cobÄnderung.Items.Add("Beschreibung");
					cobÄnderung.Items.Add("Baugruppennummer");
					cobÄnderung.Items.Add("Technologiestatus");
					cobÄnderung.Items.Add("Losgröße");
				}
				else if(histable.ID == HistoryTables.Maschine.ID)
				{
					// Array.Sort reorders the shared static array in place, so other readers of
					// konstArray also see it sorted.
					Array.Sort(PPS.Konstanten.MaschinenKonstanten.konstArray);
					foreach(string text in PPS.Konstanten.MaschinenKonstanten.konstArray)
						cobÄnderung.Items.Add(text);
				}
				else if(histable.ID == HistoryTables.MaschinenPool.ID  || histable.ID == HistoryTables.ArbeitskraftPool.ID)
				{
					Array.Sort(PPS.Konstanten.PoolKonstanten.konstArray);
					foreach(string text in PPS.Konstanten.PoolKonstanten.konstArray)
						cobÄnderung.Items.Add(text);
				}
				else if(histable.ID == HistoryTables.Werkbereich.ID)
				{
					Array.Sort(PPS.Konstanten.WerkbereichKonstanten.konstArray);
					foreach(string text in PPS.Konstanten.WerkbereichKonstanten.konstArray)
						cobÄnderung.Items.Add(text);
				}
				else if(histable.ID == HistoryTables.ArbeitskraftGruppe.ID)
				{
					Array.Sort(PPS.Konstanten.ArbeitskraftGruppeKonstanten.konstArray);
					foreach(string text in PPS.Konstanten.ArbeitskraftGruppeKonstanten.konstArray)
						cobÄnderung.Items.Add(text);
				}
				else if(histable.ID == HistoryTables.Werkzeug.ID)
				{
					Array.Sort(PPS.Konstanten.WerkzeugKonstanten.konstArray);
					foreach(string text in PPS.Konstanten.WerkzeugKonstanten.konstArray)
						cobÄnderung.Items.Add(text);
				}
				else if(histable.ID == HistoryTables.Arbeitskraft.ID)
				{
					Array.Sort(PPS.Konstanten.ArbeitskraftKonstanten.konstArray);
					foreach(string text in PPS.Konstanten.ArbeitskraftKonstanten.konstArray)
						cobÄnderung.Items.Add(text);
				}
			}
			#endregion
			
			#region Werte für DateVon setzen
			// Reads the span saved on closing, in ticks; -1 means nothing has been saved yet.
			long zeitSpanne = Benutzerverwaltung.User.Current.GetLongValue(typeof(PPSÄnderungsübersichtFormular), hist_dateVon, -1);
			
			// With nothing saved, the start defaults to midnight seven days ago; a saved 0 means
			// the field was empty and is restored as empty only if the picker allows that.
			if(zeitSpanne == -1)
				dateVon.Value = DateTime.Now.AddDays(-7).Date;
			else if(zeitSpanne == 0 && dateVon.AllowEmpty)
				dateVon.ZephirValue = null;
			else
			{
				try
				{
					// For a saved span of three days, the start becomes now minus three days; if
					// the result is out of range and throws, it falls back to the seven-day
					// default.
					dateVon.Value = DateTime.Now.AddTicks(-zeitSpanne);
				}
				catch
				{
					dateVon.Value = DateTime.Now.AddDays(-7).Date;
				}
			}
			#endregion
			
			#region Events zuweisen

			// Handlers are attached only after the start date is restored, so setting it does not
			// trigger an extra reload.
			this.zephirToolBar2.ButtonClick += new ToolBarButtonClickEventHandler(this.zephirToolBar2_ButtonClick);			
			this.dateVon.ContentChanged += new EventHandler(dateVon_ContentChanged);
			this.dateBis.ContentChanged += new EventHandler(dateBis_ContentChanged);
			this.ucBenutzer.ContentChanged += new EventHandler(ucBenutzer_AuswahlGeändert);
			this.cobÄnderung.ContentChanged += new EventHandler(cobÄnderung_ContentChanged);
			#endregion
		}

		#region FormularEvents
		
		private void dateVon_ContentChanged(object sender, EventArgs e)
		{
			Anzeigen();
		}
	
	
		private void dateBis_ContentChanged(object sender, EventArgs e)
		{
			Anzeigen();
		}
	
	
		private void cobÄnderung_ContentChanged(object sender, EventArgs e)
		{
			Anzeigen();
		}
	
	
		private void ucBenutzer_AuswahlGeändert(object sender, EventArgs  e)
		{
			Anzeigen();
		}	
		
		private void zephirToolBar2_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button == this.buBeenden)
				Close();
			else if(e.Button == this.buAktualisieren)
				Anzeigen();
			else if(e.Button == this.buDrucken)
				lvHistory.Listendruck();
			else if(e.Button == this.buAufräumen)
			{
				// The cleanup dialog works on the same table; the list is not reloaded afterwards.
				using(PPSHistoryBereinigenDialog dia = new PPSHistoryBereinigenDialog(histable))
					dia.ShowDialog(this);
			}
		}
		#endregion
		
		private void Anzeigen()
		{
			if(histable != null)
			{
				// An empty date picker leaves its bound at default(DateTime), which is
				// DateTime.MinValue.
				System.DateTime bis =  new DateTime();
				System.DateTime von =  new DateTime();
				
				if(dateBis.ZephirValue != null)
					bis = dateBis.ZephirValue.Date;
					
				if(dateVon.ZephirValue != null)
					von = dateVon.ZephirValue.Date;
					
				string benutzer = "";
				// An empty name is passed when no employee is picked.
				if(ucBenutzer != null && ucBenutzer.Mitarbeiter != null && ucBenutzer.Mitarbeiter.VollName != null)
					benutzer = ucBenutzer.Mitarbeiter.VollName;
					
				string option ="";
				if(cobÄnderung.SelectedItem.ToString() != "Alle Änderungen")
					option = cobÄnderung.SelectedItem.ToString();
				
				// tbStart.Text is passed on unparsed as the start record; the returned list
				// replaces the log list contents.
				ArrayList arr = WindowsControlLibrary.Logging.History.GetHistoryObjekteByOptionen(histable, von,  bis, benutzer, option, tbStart.Text);
				this.lvHistory.ListviewFüllen(arr);
			}
		}

		private void PPSÄnderungsübersichtFormular_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Stores 0 for an empty start date, so Init restores it as empty.
			long time = -1;
			if(dateVon.ZephirValue == null)
				time = 0;
			else
			{
				// The span from the start date to now is saved, not the date itself; a start at
				// midnight seven days ago, closed at 10:00, saves seven days and ten hours.
				time = DateTime.Now.Subtract(dateVon.Value).Ticks;
			}
			
			Benutzerverwaltung.User.Current.SetLongValue(typeof(PPSÄnderungsübersichtFormular), hist_dateVon, time);
		}
		/// <summary>
		/// Settings key under this form type that holds the saved start-date span.
		/// </summary>
		private static string hist_dateVon = "FertigungsauftragHistorie/dateVon";
		
	}
}
