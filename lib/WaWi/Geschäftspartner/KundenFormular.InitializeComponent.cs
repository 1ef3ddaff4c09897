using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner
{
	/// <summary>
	/// Designer-Teil und Hauptkonstruktor der Kundenmaske (im ersten Stand fehlen sie): Anlage der Steuerelemente,
	/// die die Maske deklariert, und Anschluss ihrer Ereignis-Handler, nach dem Muster der Geschäftspartnermaske.
	/// </summary>
	public partial class KundenFormular
	{
		/// <summary>
		/// Hauptkonstruktor: Kundenmaske, wahlweise als Suche, mit Vorauswahl der Nummer und eines Ansprechpartners
		/// dieser Firma (AnspID, 0 = keiner). KonditionenAnzeigen zeigt die Karte der Konditionen.
		/// </summary>
		public KundenFormular(bool Suche, string Nummer, int AnspID, bool KonditionenAnzeigen)
			: base(FiBuModul.Base.GeschäftspartnerTyp.Kunde, Suche, Nummer, Rolle.WaWi_Verkauf_Kunden)
		{
			InitializeComponent();
			if (User.Current == null) return;
			this.OnInit();
			ucSuchPanel.Loading = true;
			ucSuchPanel.Typ = FiBuModul.Base.GeschäftspartnerTyp.Kunde;
			ucSuchPanel.Loading = false;
			// die Auswahl Kunden/Interessenten (Vorgabe: beide) vor der ersten Suche
			CheckBoxen();
			ucSuchPanel.VorauswahlSetzen(Nummer);
			Text = Sprachtools.Translate("Kunden");
			if (!KonditionenAnzeigen)
				tcFormular.TabPages.Remove(tabPageKonditionen);

			tabPageFaktura.Enter += new EventHandler(tabPageFaktura_Enter);
			tabPageKunde.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageAnsprech.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageKonditionen.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageBelege.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageDokumente.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageLogistik.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPagePlanung.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageMarketing.Enter += new EventHandler(tabPageNichtFaktura_Enter);

			// Ein Ansprechpartner wird nur vorgewählt, wenn auch die Nummer seiner Firma gegeben ist.
			if (AnspID != 0 && Nummer != "")
			{
				this.tcFormular.SelectedTab = tabPageAnsprech;
				foreach (ListViewItem item in this.ucSuchPanel.lvAnsp.Items)
					if (item.Tag is int id && id == AnspID)
						item.Selected = true;
				this.Editiermodus(true);
				this.tbAnspName.Focus();
			}
		}

		/// <summary>
		/// Legt die Steuerelemente an, die die Kundenmaske über die Geschäftspartnermaske hinaus deklariert:
		/// die Karte Marketing (Vertreter, Kategorien, Verkaufsgebiet, Kontakte, Termine) und auf der Karte
		/// Konditionen die kundenspezifischen Preise und die Zuordnung der Konditionen.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox19 = new System.Windows.Forms.GroupBox();
			this.decimalTextBox53 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox54 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label177 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox55 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label178 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label179 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label180 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label181 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label182 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label183 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label184 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox56 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label185 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox57 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label186 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox51 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox52 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox53 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox54 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox55 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.groupBox20 = new System.Windows.Forms.GroupBox();
			this.groupBox21 = new System.Windows.Forms.GroupBox();
			this.decimalTextBox58 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox59 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label187 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label188 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label189 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox56 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label190 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label191 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label192 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label193 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox60 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label194 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox61 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.integerTextBox57 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox58 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox59 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label195 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox62 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label196 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox60 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label197 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox61 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label198 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox63 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label199 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox62 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label200 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox64 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label201 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox65 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label202 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox63 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.groupBox22 = new System.Windows.Forms.GroupBox();
			this.zephirComboBox3 = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.groupBox23 = new System.Windows.Forms.GroupBox();
			this.decimalTextBox66 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox67 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label203 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label204 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label205 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox64 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label206 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label207 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label208 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label209 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox68 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label210 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox69 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.integerTextBox65 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox66 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox67 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label211 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox70 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label212 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox68 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label213 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox69 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label214 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox71 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label215 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox70 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label216 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox72 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label217 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox73 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label218 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox71 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label219 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox18 = new System.Windows.Forms.GroupBox();
			this.integerTextBox47 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label168 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox48 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label169 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label170 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label171 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label172 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox49 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox50 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox51 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox52 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label173 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label174 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label175 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label176 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox48 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox49 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox50 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.decimalTextBox27 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox29 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox30 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label128 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label129 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label130 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label131 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label132 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label133 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox31 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label134 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox32 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label135 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox26 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox27 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox28 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox29 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox30 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cobPreisliste = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.gbPLZuordnung = new System.Windows.Forms.GroupBox();
			this.label53 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.paMarketing = new System.Windows.Forms.Panel();
			this.paVertreterKategorien = new System.Windows.Forms.Panel();
			this.fgbVertreter = new WindowsControlLibrary.FocusableGroupBox();
			this.ucVertreter = new WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls.VertreterListenAnzeige();
			this.paKategorien = new System.Windows.Forms.Panel();
			this.fgbKategorien = new WindowsControlLibrary.FocusableGroupBox();
			this.ucKategorienListenAnzeige = new WindowsControlLibrary.KategorienControls.KategorienListenAnzeige();
			this.fgbVerkaufsgebiete = new WindowsControlLibrary.FocusableGroupBox();
			this.ucVerkaufsgebiet = new WaWi.Geschäftspartner.VerkaufsgebieteModul.VerkaufsgebietPicker();
			this.paTerminKontakt = new System.Windows.Forms.Panel();
			this.fgbKontakte = new WindowsControlLibrary.FocusableGroupBox();
			this.ucKontaktControl1 = new WaWi.Geschäftspartner.MarketingModul.KontaktControl();
			this.splKontakteUndTermine = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.fgbTermine = new WindowsControlLibrary.FocusableGroupBox();
			this.ucTermine = new WaWi.Geschäftspartner.TermineControl.TermineControl();
			this.splMarketingUndTermine = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.groupBox06 = new System.Windows.Forms.GroupBox();
			this.cobABC = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cbPreiseNichtAbspeichern = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tabPageMarketing = new System.Windows.Forms.TabPage();
			this.gbKundenSpezPreise = new WindowsControlLibrary.FocusableGroupBox();
			this.ucVerkaufKundenArtikelpreiseControl = new WaWi.Artikel.Rabatte.Ansichten.VerkaufKundenArtikelpreiseControl();
			this.pnlKonditionen = new System.Windows.Forms.Panel();
			this.cobSchnelldruck = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.lSchnelldruck = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobAngebotsfrist1 = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobLieferzeit1 = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobAuftragsbestätigungsfrist1 = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tcKonditionen = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpKonditionAllgemein = new System.Windows.Forms.TabPage();
			this.tpKonditionZuordnung = new System.Windows.Forms.TabPage();
			this.elvKonditionen = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chGeschäftspartner = new System.Windows.Forms.ColumnHeader();
			this.chEKRabatt = new System.Windows.Forms.ColumnHeader();
			this.chVKRabatt = new System.Windows.Forms.ColumnHeader();
			this.chPreisliste = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			this.tabPageMarketing.Text = Sprachtools.Translate("Marketing");
			this.fgbVertreter.Text = Sprachtools.Translate("Vertreter");
			this.fgbKategorien.Text = Sprachtools.Translate("Kategorien");
			this.fgbVerkaufsgebiete.Text = Sprachtools.Translate("Verkaufsgebiet");
			this.fgbKontakte.Text = Sprachtools.Translate("Kontakte");
			this.fgbTermine.Text = Sprachtools.Translate("Termine");
			Füllen(this.fgbVertreter, this.ucVertreter);
			Füllen(this.fgbKategorien, this.ucKategorienListenAnzeige);
			Füllen(this.fgbVerkaufsgebiete, this.ucVerkaufsgebiet);
			Füllen(this.fgbKontakte, this.ucKontaktControl1);
			Füllen(this.fgbTermine, this.ucTermine);
			this.ucVerkaufsgebiet.Dock = DockStyle.Top;
			this.fgbVerkaufsgebiete.Height = 48;
			this.paKategorien.Dock = DockStyle.Fill;
			this.fgbKategorien.Dock = DockStyle.Fill;
			this.paKategorien.Controls.Add(this.fgbKategorien);
			this.paKategorien.Controls.Add(this.fgbVerkaufsgebiete);
			this.fgbVerkaufsgebiete.Dock = DockStyle.Top;
			this.fgbVertreter.Dock = DockStyle.Left;
			this.fgbVertreter.Width = 300;
			this.paVertreterKategorien.Dock = DockStyle.Top;
			this.paVertreterKategorien.Height = 200;
			this.paVertreterKategorien.Controls.Add(this.paKategorien);
			this.paVertreterKategorien.Controls.Add(this.fgbVertreter);
			this.fgbKontakte.Dock = DockStyle.Fill;
			this.fgbTermine.Dock = DockStyle.Right;
			this.fgbTermine.Width = 400;
			this.splKontakteUndTermine.Dock = DockStyle.Right;
			this.paTerminKontakt.Dock = DockStyle.Fill;
			this.paTerminKontakt.Controls.Add(this.fgbKontakte);
			this.paTerminKontakt.Controls.Add(this.splKontakteUndTermine);
			this.paTerminKontakt.Controls.Add(this.fgbTermine);
			this.splMarketingUndTermine.Dock = DockStyle.Top;
			this.paMarketing.Dock = DockStyle.Fill;
			this.paMarketing.Controls.Add(this.paTerminKontakt);
			this.paMarketing.Controls.Add(this.splMarketingUndTermine);
			this.paMarketing.Controls.Add(this.paVertreterKategorien);
			this.tabPageMarketing.Controls.Add(this.paMarketing);
			this.tcFormular.TabPages.Add(this.tabPageMarketing);

			this.tpKonditionAllgemein.Text = Sprachtools.Translate("Allgemein");
			this.tpKonditionZuordnung.Text = Sprachtools.Translate("Zuordnung");
			this.gbKundenSpezPreise.Text = Sprachtools.Translate("Kundenspezifische Preise");
			this.gbPLZuordnung.Text = Sprachtools.Translate("Preisliste");
			this.lSchnelldruck.Text = Sprachtools.Translate("Schnelldruck");
			this.zephirLabel5.Text = Sprachtools.Translate("Angebotsfrist");
			this.zephirLabel6.Text = Sprachtools.Translate("Lieferzeit");
			this.zephirLabel7.Text = Sprachtools.Translate("Auftragsbestätigungsfrist");
			this.cbPreiseNichtAbspeichern.Text = Sprachtools.Translate("Preise nicht abspeichern");
			Füllen(this.gbPLZuordnung, this.cobPreisliste);
			Füllen(this.gbKundenSpezPreise, this.ucVerkaufKundenArtikelpreiseControl);
			this.gbKundenSpezPreise.Dock = DockStyle.Fill;
			FlowLayoutPanel fluss = new FlowLayoutPanel();
			fluss.Dock = DockStyle.Top;
			fluss.AutoSize = true;
			fluss.Controls.AddRange(WindowsControlLibrary.Base.FeldZeilen.Bilden(this.gbPLZuordnung, this.cobABC, this.cbPreiseNichtAbspeichern, this.lSchnelldruck, this.cobSchnelldruck, this.zephirLabel5, this.cobAngebotsfrist1, this.zephirLabel6, this.cobLieferzeit1, this.zephirLabel7, this.cobAuftragsbestätigungsfrist1));
			this.tpKonditionAllgemein.Controls.Add(this.gbKundenSpezPreise);
			this.tpKonditionAllgemein.Controls.Add(fluss);
			this.chGeschäftspartner.Text = Sprachtools.Translate("Lieferant");
			this.chEKRabatt.Text = Sprachtools.Translate("EK-Rabatt");
			this.chVKRabatt.Text = Sprachtools.Translate("VK-Rabatt");
			this.chPreisliste.Text = Sprachtools.Translate("Preisliste");
			this.chDatum.Text = Sprachtools.Translate("Ablaufdatum");
			this.elvKonditionen.Columns.AddRange(new ColumnHeader[] { this.chGeschäftspartner, this.chEKRabatt, this.chVKRabatt, this.chPreisliste, this.chDatum });
			this.elvKonditionen.View = View.Details;
			this.elvKonditionen.FullRowSelect = true;
			this.elvKonditionen.Dock = DockStyle.Fill;
			this.tpKonditionZuordnung.Controls.Add(this.elvKonditionen);
			this.tcKonditionen.TabPages.Add(this.tpKonditionAllgemein);
			this.tcKonditionen.TabPages.Add(this.tpKonditionZuordnung);
			this.tcKonditionen.Dock = DockStyle.Fill;
			this.pnlKonditionen.Dock = DockStyle.Bottom;
			this.pnlKonditionen.Height = 300;
			this.pnlKonditionen.Controls.Add(this.tcKonditionen);
			this.tabPageKonditionen.Controls.Add(this.pnlKonditionen);

			this.elvKonditionen.ItemBearbeiten += this.elvKonditionen_ItemBearbeiten;
			this.elvKonditionen.ItemHinzufügen += this.elvKonditionen_ItemHinzufügen;
			this.elvKonditionen.ItemLöschen += this.elvKonditionen_ItemLöschen;
			this.fgbKontakte.LostFocus += this.fgbKontakte_LostFocus;
			this.ucKategorienListenAnzeige.GotFocus += this.Kategorien_GotFocus;
			this.ucKategorienListenAnzeige.LostFocus += this.Kategorien_LostFocus;
			this.ucKontaktControl1.KontaktControlListView.GotFocus += this.KontaktControlListView_GotFocus;
			this.ucKontaktControl1.KontaktControlListView.SelectedIndexChanged += this.KontaktControlListView_SelectedIndexChanged;
			this.ucSuchPanel.lvAnsp.SelectedIndexChanged += this.lvAnsp_SelectedIndexChanged;
			this.ucSuchPanel.lvKunden.GotFocus += this.lvKunden_GotFocus;
			this.ucSuchPanel.lvKunden.SelectedIndexChanged += this.lvKunden_SelectedIndexChanged;
			this.ucVerkaufsgebiet.GotFocus += this.Verkaufsgebiete_GotFocus;
			this.ucVerkaufsgebiet.LostFocus += this.Verkaufsgebiete_LostFocus;
			this.ucVertreter.GotFocus += this.Vertreter_GotFocus;
			this.ucVertreter.LostFocus += this.Vertreter_LostFocus;
			this.cobAngebotsfrist1.Leave += this.cobAngebotsfrist_Leave;
			this.cobLieferzeit1.Leave += this.cobLieferzeit_Leave;
			this.cobZahlart.SelectedIndexChanged += this.cobZahlart_SelectedIndexChanged;
			this.tcFormular.SelectedIndexChanged += this.tcFormular_SelectedIndexChanged_1;
			this.Name = "KundenFormular";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Setzt das Steuerelement füllend in seine Gruppe.
		/// </summary>
		private static void Füllen(Control Gruppe, Control Inhalt)
		{
			Inhalt.Dock = DockStyle.Fill;
			Gruppe.Controls.Add(Inhalt);
		}
	}
}
