using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Kostenstelle;
using PersonalModul;
using ProvisionsgruppenModul;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
	/// <summary>
	/// Designer-Teil, Felder und Hauptkonstruktor der Vertretermaske (im ersten Stand fehlen sie): Suchpanel links,
	/// die Karten Vertreter, Konditionen, Belege, Auswertung und Historie füllen den Rest; die Leiste trägt die Schritte
	/// der Provisionsabrechnung (Import, Berechnen, Umbuchen, Periodenabschluss, Reset).
	/// </summary>
	public partial class VertreterFormular
	{
		#region Felder
		/// <summary>Der gezeigte Vertreter (die Auswahl des Suchdialogs, VertreterPicker liest ihn).</summary>
		public Vertreter vertreter;
		private VertreterKonditionen vertreterkondition;
		private VertreterBelege vertreterbelege;
		private VertreterProvision vertreterprovision;
		/// <summary>Karten Konditionen, Belege, Auswertung, Historie: schon für diesen Vertreter gefüllt.</summary>
		private bool[] tabpage_gefüllt = new bool[4];
		/// <summary>Solange eine neue Zeile in die Suchliste kommt, lädt deren Auswahl nichts.</summary>
		private bool inserting = false;

		// Belegimport im eigenen Thread
		private Thread importthread;
		/// <summary>Gesetzt: der Import läuft weiter; zurückgesetzt hält er vor dem nächsten Beleg.</summary>
		private ManualResetEvent signal = new ManualResetEvent(true);
		private bool abbrechen = false;
		private BelegImport bi;
		private VertreterControls.Statusdialog stat;
		private ZephirDataTable zdt;
		private int exceptions = 0;
		private int zugeordnet = 0;
		/// <summary>1: Import läuft (Abbrechen an), 2: Import beendet (Import an).</summary>
		private int importthreadaufruf = 0;

		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Steuerelemente
		private VertreterSuchPanel ucSuchPanel;
		private ZephirTabControl tcFormular;
		private TabPage tabPageVertreter;
		private TabPage tabPageKonditionen;
		private TabPage tabPageBelege;
		private TabPage tabPageAuswertung;
		private TabPage tabPageHistorie;

		private ZephirTextBox tbVertreterNr;
		private ZephirComboBox cobAdressart;
		private ZephirLabel lbaktiv;
		private ZephirDatePicker dateEintritt;
		private ZephirDatePicker dateAustritt;
		private ZephirDatePicker dateBerechnen;
		private KostenstellePicker kostenstellenpicker;
		private KostenstellePicker kostenträgerpicker;
		private ProvisionsgruppenPicker provisionsgruppenPicker1;
		private GroupBox grpKunde;
		private GroupBox grpLieferant;
		private GroupBox grpPersonal;
		private KundenPicker kundenPicker;
		private LieferantenPicker lieferantenPicker;
		private PersonalPicker personalPicker;
		private AnschriftsFeld ucAnschrift;
		private ZephirRichTextBox riNotiz;

		private EditableListView lvKonditionen;
		private ColumnHeader chArt;
		private ColumnHeader chvon;
		private ColumnHeader chbis;
		private ColumnHeader chProvisionsgr;
		private ColumnHeader chBedingung;
		private ColumnHeader chGesamtumsatz;
		private ColumnHeader chGesamtRohgewinn;
		private DecimalTextBox tbGesamtumsatz;
		private DecimalTextBox tbRohgewinn;

		private EditableListView lvBelege;
		private ColumnHeader chBelegnummer;
		private ColumnHeader chPositionsnummer;
		private ColumnHeader chUmsatz;
		private ColumnHeader chRohgewinn;
		private ColumnHeader chArt1;
		private ColumnHeader chObjekt;
		private ColumnHeader chDate;
		private ColumnHeader chZahlungsdatum;
		private ColumnHeader chaus;
		private ColumnHeader chAnteil;
		private MenuItem miUmbuchen;

		private EditableListView lvProvision;
		private ColumnHeader chDatum;
		private ColumnHeader chProvisionsart;
		private ColumnHeader chUmsRoh;
		private ColumnHeader chProvGruppe;
		private ColumnHeader chProvProz;
		private ColumnHeader chProvEuro;
		private ColumnHeader chBasis;
		private ImageList illvAuswertung;
		private DecimalTextBox tbPrSumme;
		private DecimalTextBox tbGebuchteProv;
		private DecimalTextBox tbNichtGebuchtProv;
		private DecimalTextBox tbProvAufUmsatz;
		private DecimalTextBox tbProvAufRohgew;
		private ZephirCheckBox cbGedruckt;

		private ZephirListView lvPeriode;
		private ColumnHeader chNr;
		private ColumnHeader chZeitraum;
		private ColumnHeader chPeriode;
		private ColumnHeader chAbrechnungsbetrag;
		private ColumnHeader chProvision;
		private ColumnHeader chAuswDatum;
		private ZephirCheckBox cbAlle;
		private ZephirButton buBelege;
		private ZephirListView lvHistorie;
		private ColumnHeader chBasisH;
		private ColumnHeader chProvArtH;
		private ColumnHeader chProvisionGruppeH;
		private ColumnHeader chProvisionH;
		private ColumnHeader chProvSatzH;
		private ColumnHeader chUmsatzRohgewinnH;
		private ColumnHeader chBuchungstag;

		private ToolStripButton tsImport;
		private ToolStripButton tsImportAbbrechen;
		private ToolStripButton tsBerechnen;
		private ToolStripButton tsUmbuchen;
		private ToolStripButton tsAbschluss;
		private ToolStripButton tsReset;
		#endregion

		/// <summary>
		/// Vertretermaske; Suche: als Auswahldialog (OK gibt GewählterVertreter zurück), nummer: vorgewählter Vertreter.
		/// </summary>
		public VertreterFormular(User user, bool suche, string nummer)
			: base(user, CallaTia.LizenzTyp.ProvisionsgruppenVerwalten, "1C")
		{
			InitializeComponent();
			InitZephirBaseClass(ucSuchPanel, tcFormular, suche);
			// Die Reihenfolge folgt den IDs der Typen: Speichern liest den Typ über den gewählten Index.
			cobAdressart.Items.AddRange(new object[] { VertreterTyp.Lieferant, VertreterTyp.Kunde, VertreterTyp.Personal });
			kostenstellenpicker.Typ = KstKtrTyp.Kostenstelle;
			kostenträgerpicker.Typ = KstKtrTyp.Kostenträger;
			ucSuchPanel.DataBase = dbConn;
			ucSuchPanel.VertreterListView.SelectedIndexChanged += new EventHandler(lvVertreter_SelectedIndexChanged);
			ucSuchPanel.VertreterListView.ItemActivate += new EventHandler(lvVertreter_ItemActivate);
			KeinVertreterAusgewählt();
			ucSuchPanel.VorauswahlSetzen(nummer);
		}

		/// <summary>
		/// Der gewählte Vertreter (Auswahldialog).
		/// </summary>
		public Vertreter GewählterVertreter
		{
			get { return vertreter; }
		}

		protected override IDatensatz Datensatz
		{
			get { return vertreter; }
		}

		/// <summary>
		/// Leert die Maske: kein Vertreter gewählt.
		/// </summary>
		private void KeinVertreterAusgewählt()
		{
			vertreter = null;
			Editiermodus(false);
			LeereMaskeLaden(tcFormular);
			Reset_ListViewFlags();
			MaskenLaden();
			UpdateButtons();
		}

		/// <summary>
		/// Legt einen neuen Vertreter an (nach der Speicherabfrage) und stellt ihn als neue Zeile in die Suchliste.
		/// </summary>
		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			try
			{
				vertreter = new Vertreter(user);
				ListViewItem li = new ListViewItem(new string[ucSuchPanel.VertreterListView.Columns.Count]);
				li.Tag = vertreter.ID;
				inserting = true;
				ucSuchPanel.VertreterListView.Items.Add(li);
				li.Selected = true;
				li.Focused = true;
				li.EnsureVisible();
				inserting = false;
				Reset_ListViewFlags();
				tcFormular.SelectedTab = tabPageVertreter;
				MaskenLaden();
				UpdateListViewItem();
				Bearbeiten();
			}
			catch (ApplicationException e)
			{
				inserting = false;
				ZephirEvents.Notification(e);
			}
		}

		/// <summary>
		/// Neue Kondition des Vertreters über den Konditionendialog; abgebrochen wird die angelegte Zeile wieder gelöscht.
		/// </summary>
		private void NeueVertreterkondition()
		{
			if (vertreter == null)
				return;
			if (vertreter.IsNew)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte speichern Sie erst den Vertreter, bevor Sie eine neue Kondition anlegen!"), Sprachtools.S_Achtung);
				return;
			}
			try
			{
				vertreterkondition = new VertreterKonditionen(vertreter);
				using (VertreterKonditionenFormular f = new VertreterKonditionenFormular(user, ref vertreterkondition, ref vertreter))
				{
					if (f.ShowDialog(this) == DialogResult.OK)
						UpdateVertreterKonditionenListView();
					else
						vertreterkondition.Delete();
				}
			}
			catch (ApplicationException e)
			{
				ZephirEvents.Notification(e);
			}
		}

		/// <summary>
		/// Übernimmt die bearbeitete Kondition in die Konditionen des Vertreters und füllt die Liste neu.
		/// </summary>
		private void UpdateVertreterKonditionenListView()
		{
			if (vertreter == null || vertreterkondition == null)
				return;
			IList konditionen = vertreter.Vertreterkonditionen;
			int i = 0;
			while (i < konditionen.Count && ((VertreterKonditionen) konditionen[i]).ID != vertreterkondition.ID)
				i++;
			if (i < konditionen.Count)
				konditionen[i] = vertreterkondition;
			else
				konditionen.Add(vertreterkondition);
			VertreterkonditionenAuflisten(vertreter);
		}

		/// <summary>
		/// Die Zeile des Vertreters in der Suchliste zeigt seine gespeicherten Werte.
		/// </summary>
		private void UpdateListViewItem()
		{
			if (vertreter == null)
				return;
			ListViewItem li = ucSuchPanel.VertreterListView.FindByTag(vertreter.ID);
			if (li == null)
				return;
			while (li.SubItems.Count < ucSuchPanel.VertreterListView.Columns.Count)
				li.SubItems.Add("");
			li.SubItems[ucSuchPanel.chNummer.Index].Text = vertreter.Nummer;
			li.SubItems[ucSuchPanel.chName.Index].Text = vertreter.Name;
			li.SubItems[ucSuchPanel.chAdressart.Index].Text = vertreter.Vertretertyp != null ? vertreter.Vertretertyp.Bezeichnung : "";
			li.SubItems[ucSuchPanel.chStammnummer.Index].Text = vertreter.FremdNummer;
		}

		/// <summary>
		/// Schritte der Leiste: Import/Abbrechen nach dem Stand des Importthreads, Umbuchen bei gewähltem Beleg,
		/// Berechnen bei gewähltem Vertreter außerhalb der Bearbeitung; Import, Berechnen, Umbuchen, Periodenabschluss
		/// und Reset nur mit dem Recht der Maske zu ändern (Lizenz und Rolle, wie ihr Bearbeiten).
		/// </summary>
		protected override void UpdateButtons()
		{
			base.UpdateButtons();
			if (tsImport == null)
				return;
			bool importLäuft = importthread != null && importthread.IsAlive;
			tsImportAbbrechen.Enabled = importLäuft;
			tsImport.Enabled = !importLäuft && PermSet.Edit;
			tsBerechnen.Enabled = !editiermodus && vertreter != null && !vertreter.IsNew && PermSet.Edit;
			tsUmbuchen.Enabled = !editiermodus && tcFormular.SelectedTab == tabPageBelege && lvBelege.SelectedItems.Count > 0 && PermSet.Edit;
			miUmbuchen.Enabled = tsUmbuchen.Enabled;
			tsAbschluss.Enabled = PermSet.Edit;
			tsReset.Enabled = PermSet.Edit;
		}

		/// <summary>
		/// Führt funktion im Thread von c aus (aus dem Importthread über Invoke, sonst direkt).
		/// </summary>
		private static void InvokeIfRequired(Control c, Delegate funktion)
		{
			if (c.InvokeRequired)
				c.Invoke(funktion);
			else
				funktion.DynamicInvoke(null);
		}

		/// <summary>
		/// Legt die Steuerelemente an, die die Maske deklariert, in der schlichtesten Form; die Ereignisse gehen an die
		/// Handler der Maske.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ucSuchPanel = new VertreterSuchPanel();
			this.tcFormular = new ZephirTabControl();
			this.tabPageVertreter = new TabPage();
			this.tabPageKonditionen = new TabPage();
			this.tabPageBelege = new TabPage();
			this.tabPageAuswertung = new TabPage();
			this.tabPageHistorie = new TabPage();
			this.tbVertreterNr = new ZephirTextBox();
			this.cobAdressart = new ZephirComboBox();
			this.lbaktiv = new ZephirLabel();
			this.dateEintritt = new ZephirDatePicker();
			this.dateAustritt = new ZephirDatePicker();
			this.dateBerechnen = new ZephirDatePicker();
			this.kostenstellenpicker = new KostenstellePicker();
			this.kostenträgerpicker = new KostenstellePicker();
			this.provisionsgruppenPicker1 = new ProvisionsgruppenPicker();
			this.grpKunde = new GroupBox();
			this.grpLieferant = new GroupBox();
			this.grpPersonal = new GroupBox();
			this.kundenPicker = new KundenPicker();
			this.lieferantenPicker = new LieferantenPicker();
			this.personalPicker = new PersonalPicker();
			this.ucAnschrift = new AnschriftsFeld();
			this.riNotiz = new ZephirRichTextBox();
			this.lvKonditionen = new EditableListView();
			this.chArt = Spalte("Art", 100);
			this.chvon = Spalte("von", 100);
			this.chbis = Spalte("bis", 100);
			this.chProvisionsgr = Spalte("Provisionsgruppe", 100);
			this.chBedingung = Spalte("Bedingung", 80);
			this.chGesamtumsatz = Spalte("Gesamtumsatz", 100, HorizontalAlignment.Right);
			this.chGesamtRohgewinn = Spalte("Gesamtrohgewinn", 100, HorizontalAlignment.Right);
			this.tbGesamtumsatz = new DecimalTextBox();
			this.tbRohgewinn = new DecimalTextBox();
			this.lvBelege = new EditableListView();
			this.chBelegnummer = Spalte("Beleg", 80);
			this.chPositionsnummer = Spalte("Pos.", 40);
			this.chUmsatz = Spalte("Umsatz", 80, HorizontalAlignment.Right);
			this.chRohgewinn = Spalte("Rohgewinn", 80, HorizontalAlignment.Right);
			this.chArt1 = Spalte("Art", 80);
			this.chObjekt = Spalte("Objekt", 100);
			this.chDate = Spalte("Datum", 80);
			this.chZahlungsdatum = Spalte("Zahlungsdatum", 80);
			this.chaus = Spalte("aus", 80);
			this.chAnteil = Spalte("Anteil", 60, HorizontalAlignment.Right);
			this.miUmbuchen = new MenuItem();
			this.lvProvision = new EditableListView();
			this.chDatum = Spalte("Datum", 80);
			this.chProvisionsart = Spalte("Provisionsart", 120);
			this.chUmsRoh = Spalte("Umsatz/Rohgewinn", 100, HorizontalAlignment.Right);
			this.chProvGruppe = Spalte("Provisionsgruppe", 100);
			this.chProvProz = Spalte("Provision %", 70, HorizontalAlignment.Right);
			this.chProvEuro = Spalte("Provision", 80, HorizontalAlignment.Right);
			this.chBasis = Spalte("Basis", 80);
			this.illvAuswertung = new ImageList(this.components);
			this.tbPrSumme = new DecimalTextBox();
			this.tbGebuchteProv = new DecimalTextBox();
			this.tbNichtGebuchtProv = new DecimalTextBox();
			this.tbProvAufUmsatz = new DecimalTextBox();
			this.tbProvAufRohgew = new DecimalTextBox();
			this.cbGedruckt = new ZephirCheckBox();
			this.lvPeriode = new ZephirListView();
			this.chNr = Spalte("Nr.", 40);
			this.chZeitraum = Spalte("Zeitraum", 120);
			this.chPeriode = Spalte("Periode", 120);
			this.chAbrechnungsbetrag = Spalte("Abrechnungsbetrag", 100, HorizontalAlignment.Right);
			this.chProvision = Spalte("Provision", 80, HorizontalAlignment.Right);
			this.chAuswDatum = Spalte("Buchungsdatum", 80);
			this.cbAlle = new ZephirCheckBox();
			this.buBelege = new ZephirButton();
			this.lvHistorie = new ZephirListView();
			this.chBasisH = Spalte("Basis", 80);
			this.chProvArtH = Spalte("Provisionsart", 120);
			this.chProvisionGruppeH = Spalte("Provisionsgruppe", 100);
			this.chProvisionH = Spalte("Provision", 80, HorizontalAlignment.Right);
			this.chProvSatzH = Spalte("Provision %", 70, HorizontalAlignment.Right);
			this.chUmsatzRohgewinnH = Spalte("Umsatz/Rohgewinn", 100, HorizontalAlignment.Right);
			this.chBuchungstag = Spalte("Buchungstag", 80);
			this.tsImport = Knopf("Belege importieren");
			this.tsImportAbbrechen = Knopf("Import abbrechen");
			this.tsBerechnen = Knopf("Provision berechnen");
			this.tsUmbuchen = Knopf("Umbuchen");
			this.tsAbschluss = Knopf("Periodenabschluss");
			this.tsReset = Knopf("Reset");
			this.SuspendLayout();
			// Set_ListView_Flags erkennt die Karten an ihren Namen.
			this.tabPageVertreter.Name = "tabPageVertreter";
			this.tabPageKonditionen.Name = "tabPageKonditionen";
			this.tabPageBelege.Name = "tabPageBelege";
			this.tabPageAuswertung.Name = "tabPageAuswertung";
			this.tabPageHistorie.Name = "tabPageHistorie";

			// Karte Vertreter
			this.cobAdressart.DropDownStyle = ComboBoxStyle.DropDownList;
			this.lbaktiv.AutoSize = true;
			this.grpKunde.Text = Sprachtools.Translate("Kunde");
			this.grpLieferant.Text = Sprachtools.Translate("Lieferant");
			this.grpPersonal.Text = Sprachtools.Translate("Mitarbeiter");
			Gruppe(this.grpKunde, this.kundenPicker);
			Gruppe(this.grpLieferant, this.lieferantenPicker);
			Gruppe(this.grpPersonal, this.personalPicker);
			this.ucAnschrift.Width = 400;
			this.riNotiz.Size = new System.Drawing.Size(400, 80);
			Seite(this.tabPageVertreter, "Vertreter",
				Feld("Vertreter-Nr.", this.tbVertreterNr), Feld("Adressart", this.cobAdressart), this.lbaktiv,
				this.grpKunde, this.grpLieferant, this.grpPersonal, this.ucAnschrift,
				Feld("Eintritt", this.dateEintritt), Feld("Austritt", this.dateAustritt), Feld("Berechnen bis", this.dateBerechnen),
				Feld("Kostenstelle", this.kostenstellenpicker), Feld("Kostenträger", this.kostenträgerpicker),
				Feld("Provisionsgruppe", this.provisionsgruppenPicker1), Feld("Notiz", this.riNotiz));

			// Karte Konditionen
			Liste(this.lvKonditionen, this.chArt, this.chvon, this.chbis, this.chProvisionsgr, this.chBedingung, this.chGesamtumsatz, this.chGesamtRohgewinn);
			this.lvKonditionen.ItemActivateAktion = ItemActivateAktion.Bearbeiten;
			Seite(this.tabPageKonditionen, "Konditionen", this.lvKonditionen,
				Feld("Gesamtumsatz direkt", this.tbGesamtumsatz), Feld("Rohgewinn direkt", this.tbRohgewinn));

			// Karte Belege
			this.miUmbuchen.Text = Sprachtools.Translate("Umbuchen");
			Liste(this.lvBelege, this.chBelegnummer, this.chPositionsnummer, this.chUmsatz, this.chRohgewinn, this.chArt1, this.chObjekt, this.chDate, this.chZahlungsdatum, this.chaus, this.chAnteil);
			this.lvBelege.Löschabfrage = true;
			this.lvBelege.contextMenu.MenuItems.Add(this.miUmbuchen);
			Seite(this.tabPageBelege, "Belege", this.lvBelege);

			// Karte Auswertung
			this.illvAuswertung.ColorDepth = ColorDepth.Depth32Bit;
			Liste(this.lvProvision, this.chDatum, this.chProvisionsart, this.chUmsRoh, this.chProvGruppe, this.chProvProz, this.chProvEuro, this.chBasis);
			this.lvProvision.SmallImageList = this.illvAuswertung;
			this.cbGedruckt.Text = Sprachtools.Translate("gedruckt");
			Seite(this.tabPageAuswertung, "Auswertung", this.lvProvision,
				Feld("Provisionssumme", this.tbPrSumme), Feld("gebuchte Provision", this.tbGebuchteProv),
				Feld("nicht gebuchte Provision", this.tbNichtGebuchtProv), Feld("Provision auf Umsatz", this.tbProvAufUmsatz),
				Feld("Provision auf Rohgewinn", this.tbProvAufRohgew), this.cbGedruckt);

			// Karte Historie
			Liste(this.lvPeriode, this.chNr, this.chZeitraum, this.chPeriode, this.chAbrechnungsbetrag, this.chProvision, this.chAuswDatum);
			Liste(this.lvHistorie, this.chBasisH, this.chProvArtH, this.chProvisionGruppeH, this.chProvisionH, this.chProvSatzH, this.chUmsatzRohgewinnH, this.chBuchungstag);
			this.cbAlle.Text = Sprachtools.Translate("alle Perioden");
			this.buBelege.Text = Sprachtools.Translate("Belege");
			Seite(this.tabPageHistorie, "Historie", this.lvPeriode, this.cbAlle, this.buBelege, this.lvHistorie);

			this.tcFormular.TabPages.AddRange(new TabPage[] { this.tabPageVertreter, this.tabPageKonditionen, this.tabPageBelege, this.tabPageAuswertung, this.tabPageHistorie });
			this.tcFormular.Dock = DockStyle.Fill;
			this.ucSuchPanel.Dock = DockStyle.Left;
			this.ucSuchPanel.Width = 300;

			// Leiste: die Schritte der Provisionsabrechnung
			this.tsImportAbbrechen.Enabled = false;
			this.toolStripBase.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), this.tsImport, this.tsImportAbbrechen, this.tsBerechnen, this.tsUmbuchen, this.tsAbschluss, this.tsReset });

			// Ereignisse
			this.cobAdressart.SelectedIndexChanged += this.cobAdressart_SelectedIndexChanged;
			this.kundenPicker.AuswahlGeändert += this.kundenPicker_AuswahlGeändert;
			this.lieferantenPicker.AuswahlGeändert += this.lieferantenPicker_AndererLieferantAusgewählt_1;
			this.personalPicker.AuswahlGeändert += this.personalPicker_AuswahlGeändert_1;
			this.dateAustritt.ContentChanged += this.dateAustritt_ContentChanged;
			this.lvKonditionen.ItemHinzufügen += this.lvKonditionen_ItemHinzufügen_1;
			this.lvKonditionen.ItemBearbeiten += this.lvKonditionen_ItemBearbeiten_1;
			this.lvKonditionen.ItemLöschen += this.lvKonditionen_ItemLöschen_1;
			this.lvBelege.ItemLöschen += this.lvBelege_ItemLöschen;
			this.lvBelege.SelectedIndexChanged += this.lvBelege_SelectedIndexChanged;
			this.miUmbuchen.Click += this.miUmbuchen_Click;
			this.lvProvision.ItemLöschen += this.lvProvision_ItemLöschen;
			this.lvPeriode.SelectedIndexChanged += this.lvPeriode_SelectedIndexChanged;
			this.cbAlle.CheckedChanged += this.cbAlle_CheckedChanged;
			this.buBelege.Click += this.buBelege_Click;
			this.tcFormular.SelectedIndexChanged += this.tcFormular_SelectedIndexChanged;
			this.Activated += this.VertreterFormular_Activated;

			this.Controls.Add(this.tcFormular);
			this.Controls.Add(this.ucSuchPanel);
			this.ClientSize = new System.Drawing.Size(1000, 600);
			this.Name = "VertreterFormular";
			this.Text = Sprachtools.Translate("Vertreter");
			this.ResumeLayout(false);
		}

		private static ColumnHeader Spalte(string Text, int Breite)
		{
			return Spalte(Text, Breite, HorizontalAlignment.Left);
		}

		private static ColumnHeader Spalte(string Text, int Breite, HorizontalAlignment Ausrichtung)
		{
			ColumnHeader ch = new ColumnHeader();
			ch.Text = Sprachtools.Translate(Text);
			ch.Width = Breite;
			ch.TextAlign = Ausrichtung;
			return ch;
		}

		private static ToolStripButton Knopf(string Text)
		{
			ToolStripButton b = new ToolStripButton(Sprachtools.Translate(Text));
			b.DisplayStyle = ToolStripItemDisplayStyle.Text;
			return b;
		}

		private static void Liste(ZephirListView Liste, params ColumnHeader[] Spalten)
		{
			Liste.Columns.AddRange(Spalten);
			Liste.View = View.Details;
			Liste.FullRowSelect = true;
			Liste.HideSelection = false;
			Liste.MultiSelect = false;
			Liste.Size = new System.Drawing.Size(640, 200);
		}

		/// <summary>
		/// Gruppe um einen Picker (nur die zur Adressart passende ist sichtbar).
		/// </summary>
		private static void Gruppe(GroupBox Gruppe, Control Picker)
		{
			Gruppe.Size = new System.Drawing.Size(400, 50);
			Picker.Dock = DockStyle.Fill;
			Gruppe.Controls.Add(Picker);
		}

		/// <summary>
		/// Ein Feld mit seiner Beschriftung davor.
		/// </summary>
		private static Control Feld(string Beschriftung, Control Feld)
		{
			FlowLayoutPanel zeile = new FlowLayoutPanel();
			zeile.AutoSize = true;
			zeile.WrapContents = false;
			Label l = new Label();
			l.Text = Sprachtools.Translate(Beschriftung);
			l.Width = 150;
			l.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			if (Feld.Width < 150)
				Feld.Width = 150;
			zeile.Controls.Add(l);
			zeile.Controls.Add(Feld);
			return zeile;
		}

		/// <summary>
		/// Registerkarte mit ihrer Beschriftung; die Felder stehen im Fluss untereinander.
		/// </summary>
		private static void Seite(TabPage Seite, string Text, params Control[] Felder)
		{
			Seite.Text = Sprachtools.Translate(Text);
			FlowLayoutPanel fluss = new FlowLayoutPanel();
			fluss.Dock = DockStyle.Fill;
			fluss.AutoScroll = true;
			fluss.FlowDirection = FlowDirection.TopDown;
			fluss.WrapContents = false;
			fluss.Controls.AddRange(Felder);
			Seite.Controls.Add(fluss);
		}
	}
}
