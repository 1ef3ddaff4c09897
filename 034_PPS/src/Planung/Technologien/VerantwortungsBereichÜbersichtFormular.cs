/*
 * Shows an overview of responsibility areas, one list row per VerantwortBereicheÜbersicht entry,
 * and opens the selected technology for editing. The constructor builds a reduced toolbar with an
 * added refresh button, then Init loads the list. Init runs again on refresh, on a checkbox change
 * and after each edit dialog. The checkbox sets the filter: when checked, the current user is
 * passed to getVerantwortungsbereichÜbersicht, and when unchecked, null is passed. Each row keeps
 * its technology ID in Tag, which BearbeitenTechnologie reads back to build the Technologie it
 * puts into edit mode.
 */
using DatabaseLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien.Verantwortungsbereich;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Zusammenfassung für VerantwortungsBereichÜbersichtFormular.
	/// </summary>
	public class VerantwortungsBereichÜbersichtFormular : ZephirBaseForm
	{
		private ColumnHeader chTechnologieNummer;
		private ColumnHeader chLetzterBearbeiter;
		private ZephirListView lvVerantwortBereiche;
		private ColumnHeader chTechnologieBezeichnung;
		private ColumnHeader chTätigkeit;
		private ColumnHeader chBearbeiterBereich;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ImageList imageList1;
		private ColumnHeader chletzteAenderung;
		private GroupBox groupBox2;
		private GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox ucAuswahlAlle;
		#region Sonstiges
		/// <summary>
		/// Holds the latest result of getVerantwortungsbereichÜbersicht; Init fills it and
		/// FillListView reads it.
		/// </summary>
		private ArrayList verantBereiche;
		#endregion

		protected override IDatensatz Datensatz
		{
			get
			{
				return null;
			}
		}
		/// <summary>
		/// Empty override, so creating entries does nothing here; the Neu button is also removed
		/// from the toolbar.
		/// </summary>
		protected override void Neu() {}
		protected override void Bearbeiten()
		{
			BearbeitenTechnologie();
		}
		/// <summary>
		/// Edit is enabled for any non-empty selection; with MultiSelect on, BearbeitenTechnologie
		/// still opens only the first selected item.
		/// </summary>
		protected override void UpdateButtons()
		{
			if(lvVerantwortBereiche.SelectedItems.Count > 0) {
				buBearbeiten.Enabled = true;
			}
			else {
				buBearbeiten.Enabled = false;
			}
		}
		/// <summary>
		/// The added refresh button is handled here, and every other button goes to the base
		/// handling.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e) {
			if(e.Button == buAktualisieren) Aktualisieren(); 
			else base.OnToolbarButtonClick (e);
		}

		#region init
		private ToolBarButton buAktualisieren;
		private Benutzerverwaltung.User user;

		public VerantwortungsBereichÜbersichtFormular() : base(Benutzerverwaltung.User.Current, LizenzTyp.Planung, "53") {
			// Erforderlich für die Windows Form-Designerunterstützung
			InitializeComponent();
			Initialize();
			
			// user must be set before Init, which passes it to the query when the checkbox is
			// checked.
			user = User.Current;
			Init();
		}

		void Initialize() {
			// The base setup runs first; the buttons it provides are then removed and the refresh
			// button is inserted.
			InitZephirBaseClass(null, null, false);
			toolBar.Buttons.Remove(buSpeichern);
			toolBar.Buttons.Remove(buLöschen);
			toolBar.Buttons.Remove(buNeu);
			toolBar.Buttons.Remove(buVerwerfen);
			buAktualisieren = new ToolBarButton("Aktualisieren");
			buAktualisieren.ToolTipText = Sprachtools.Translate("Aktualisiert die angezeigten Daten.");
			// The refresh icon from imageList1 is added to the toolbar's image list, and the
			// returned value becomes the button's image index.
			buAktualisieren.ImageIndex = AddImageToImageList(imageList1.Images[0]);
			// Position 2 is counted among the buttons that remain after the removals.
			toolBar.Buttons.Insert(2, buAktualisieren);

			// With the box unchecked, the first Init passes null as the filter argument.
			ucAuswahlAlle.Checked = false;
		}

		#region Initialisierung
		private void Init() {
			buBearbeiten.ToolTipText = Sprachtools.Translate("Öffnet die ausgewählte Technologie - F4");

			if (ucAuswahlAlle.Checked == true)
				verantBereiche = VerantwortBereicheÜbersicht.getVerantwortungsbereichÜbersicht(user);
			else
				verantBereiche = VerantwortBereicheÜbersicht.getVerantwortungsbereichÜbersicht(null);

			FillListView();
			UpdateButtons();
		}
		#endregion
		#region Darstellung
		#region Technologieliste
		void FillListView() {
			lvVerantwortBereiche.Empty();
			foreach (VerantwortBereicheÜbersicht vb in verantBereiche) {
				AddListViewItem(vb);
			}
		}
		private void AddListViewItem(VerantwortBereicheÜbersicht vb)
		{
			ListViewItem lvi = new ListViewItem(new string[lvVerantwortBereiche.Columns.Count]);

			lvi.SubItems[chTechnologieNummer.Index].Text = vb.TechnologieNummer;
			lvi.SubItems[chTechnologieBezeichnung.Index].Text = vb.TechnologieBezeichnung;
			// Joins first and last name with a space through the "{0} {1}" pattern.
			lvi.SubItems[chLetzterBearbeiter.Index].Text = Sprachtools.Translate("{0} {1}", vb.VNameLetzterBearbeiter, vb.NameLetzterBearbeiter);
			// Only the date part is shown, as day.month.four-digit year.
			lvi.SubItems[chletzteAenderung.Index].Text = vb.TechAngelegtDatum.Date.ToString("dd.MM.yyyy");
			lvi.SubItems[chTätigkeit.Index].Text = vb.VerantwortbereichTätigkeit;

			// The cell is filled from what is present: both values give "name / area", a name
			// alone gives the name, an area alone gives the area, and with neither the cell stays
			// empty.
			if (vb.BearbeiterVollname != null && vb.BearbeiterVollname != "" && vb.BereichBezeichnung != null && vb.BereichBezeichnung != "")
				lvi.SubItems[chBearbeiterBereich.Index].Text = Sprachtools.Translate("{0} / {1}", vb.BearbeiterVollname, vb.BereichBezeichnung);
			else
			{
				if (vb.BearbeiterVollname != null && vb.BearbeiterVollname != "")
					lvi.SubItems[chBearbeiterBereich.Index].Text = vb.BearbeiterVollname;
				else
				{
					if (vb.BereichBezeichnung != null && vb.BereichBezeichnung != "")
						lvi.SubItems[chBearbeiterBereich.Index].Text = vb.BereichBezeichnung;
				}
			}

			// Tag keeps the technology ID, which BearbeitenTechnologie casts back to int.
			lvi.Tag = vb.TechnologieID;
			lvVerantwortBereiche.BeginUpdate();
			lvVerantwortBereiche.Items.Add(lvi);
			lvVerantwortBereiche.EndUpdate();
		}

		private void BearbeitenTechnologie() {

			if(lvVerantwortBereiche.SelectedItems.Count > 0) {
				ListViewItem lvi = lvVerantwortBereiche.SelectedItems[0];
				Technologie tech = new Technologie((int) lvi.Tag); 
				try {
					// Edit mode is taken before the dialog opens; if any step here throws, a catch
					// leaves edit mode again, and the list is refreshed only after the dialog
					// closes normally.
					tech.QueryEditmode();
					TechnologieEditForm technologieForm = new TechnologieEditForm(tech);
					technologieForm.ShowDialog(this);
					Aktualisieren();
				} 
				catch(System.ApplicationException ex) {
					tech.LeaveEditmode();
					ZephirEvents.Notification(ex);
				} 
				catch {
					tech.LeaveEditmode();
					ZephirEvents.Notification(Sprachtools.Translate("#PPS001 Es ist ein Fehler während des Öffnens der Technologie aufgetreten!"));
				} 
			}
		}
		#endregion

		#endregion
		#endregion

		#region Methoden
		/// <summary>
		/// Reloads from the database using the current checkbox state.
		/// </summary>
		private void Aktualisieren() {
			Init();
		}
		#endregion
		#region Eventhandler
		private void lvVerantwortBereiche_ItemActivate(object sender, EventArgs e)
		{
			BearbeitenTechnologie();
		}
		private void lvVerantwortBereiche_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// Toggling the checkbox reloads the list with the new filter.
		/// </summary>
		private void ucAuswahlAlle_CheckedChanged(object sender, EventArgs e)
		{
			Init();
		}
		#endregion
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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


		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerantwortungsBereichÜbersichtFormular));
			this.lvVerantwortBereiche = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chTechnologieNummer = new System.Windows.Forms.ColumnHeader();
			this.chTechnologieBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chLetzterBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.chletzteAenderung = new System.Windows.Forms.ColumnHeader();
			this.chTätigkeit = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiterBereich = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucAuswahlAlle = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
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
			this.imageList.Images.SetKeyName(19, "BINOCULR.ICO");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(992, 42);
			// 
			// lvVerantwortBereiche
			// 
			this.lvVerantwortBereiche.AllowColumnReorder = true;
			this.lvVerantwortBereiche.BackColor = System.Drawing.SystemColors.Window;
            this.lvVerantwortBereiche.ColorBackground = System.Drawing.Color.Empty;
            this.lvVerantwortBereiche.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTechnologieNummer,
            this.chTechnologieBezeichnung,
            this.chLetzterBearbeiter,
            this.chletzteAenderung,
            this.chTätigkeit,
            this.chBearbeiterBereich});
            this.lvVerantwortBereiche.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvVerantwortBereiche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvVerantwortBereiche.FullRowSelect = true;
			this.lvVerantwortBereiche.GridLines = true;
			this.lvVerantwortBereiche.HideSelection = false;
			this.lvVerantwortBereiche.Location = new System.Drawing.Point(3, 17);
			this.lvVerantwortBereiche.MultiSelect = true;
			this.lvVerantwortBereiche.Name = "lvVerantwortBereiche";
			this.lvVerantwortBereiche.Protected = false;
			this.lvVerantwortBereiche.Size = new System.Drawing.Size(986, 444);
			this.lvVerantwortBereiche.TabIndex = 0;
			this.lvVerantwortBereiche.UseCompatibleStateImageBehavior = false;
			this.lvVerantwortBereiche.View = System.Windows.Forms.View.Details;
			this.lvVerantwortBereiche.SelectedIndexChanged += new System.EventHandler(this.lvVerantwortBereiche_SelectedIndexChanged);
			this.lvVerantwortBereiche.ItemActivate += new System.EventHandler(this.lvVerantwortBereiche_ItemActivate);
			// 
			// chTechnologieNummer
			// 
			this.chTechnologieNummer.Text = "Nummer";
			this.chTechnologieNummer.Width = 63;
			// 
			// chTechnologieBezeichnung
			// 
			this.chTechnologieBezeichnung.Text = "Bezeichnung";
			this.chTechnologieBezeichnung.Width = 113;
			// 
			// chLetzterBearbeiter
			// 
			this.chLetzterBearbeiter.Text = "letzter Bearbeiter";
			this.chLetzterBearbeiter.Width = 147;
			// 
			// chletzteAenderung
			// 
			this.chletzteAenderung.Text = "letzte Änderung";
			this.chletzteAenderung.Width = 115;
			// 
			// chTätigkeit
			// 
			this.chTätigkeit.Text = "Tätigkeit";
			this.chTätigkeit.Width = 192;
			// 
			// chBearbeiterBereich
			// 
			this.chBearbeiterBereich.Text = "Bearbeiter/Bereich";
			this.chBearbeiterBereich.Width = 279;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "aktu.gif");
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.lvVerantwortBereiche);
			this.groupBox2.Location = new System.Drawing.Point(0, 104);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(992, 464);
			this.groupBox2.TabIndex = 48;
			this.groupBox2.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.ucAuswahlAlle);
			this.groupBox1.Location = new System.Drawing.Point(0, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(992, 56);
			this.groupBox1.TabIndex = 49;
			this.groupBox1.TabStop = false;
			// 
			// ucAuswahlAlle
			// 
			this.ucAuswahlAlle.AutoSize = true;
			this.ucAuswahlAlle.Location = new System.Drawing.Point(16, 24);
			this.ucAuswahlAlle.Name = "ucAuswahlAlle";
			this.ucAuswahlAlle.Size = new System.Drawing.Size(390, 19);
			this.ucAuswahlAlle.TabIndex = 0;
			this.ucAuswahlAlle.Text = "nur dem aktuellen Nutzer zugeordnete Aufgabenbereiche anzeigen";
			this.ucAuswahlAlle.CheckedChanged += new System.EventHandler(this.ucAuswahlAlle_CheckedChanged);
			// 
			// VerantwortungsBereichÜbersichtFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(992, 573);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "VerantwortungsBereichÜbersichtFormular";
			this.Text = "Übersicht nicht abgeschlossene Verantwortungsbereiche";
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
