using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner
{
	/// <summary>
	/// Designer-Teil und Hauptkonstruktor der Lieferantenmaske (im ersten Stand fehlen sie), nach dem Muster der
	/// Geschäftspartnermaske und des Hauptkonstruktors der älteren Lieferantenmaske (LieferantenModul).
	/// </summary>
	public partial class LieferantenFormular
	{
		/// <summary>
		/// Hauptkonstruktor: Hersteller arbeiten unter der Herstellerrolle, alle anderen unter der Lieferantenrolle;
		/// AnspDerGesuchtenFirmaPerIDAuswählen (0 = keiner) wählt einen Ansprechpartner der gesuchten Firma vor.
		/// </summary>
		public LieferantenFormular(FiBuModul.Base.LieferantenTyp LieferantenTyp, bool Suche, string Nummer, int AnspDerGesuchtenFirmaPerIDAuswählen)
			: base(FiBuModul.Base.GeschäftspartnerTyp.Lieferant, Suche, Nummer, LieferantenTyp == FiBuModul.Base.LieferantenTyp.Hersteller ? Rolle.WaWi_Einkauf_Hersteller : Rolle.WaWi_Einkauf_Lieferanten)
		{
			InitializeComponent();
			if (User.Current == null) return;
			this.OnInit();

			ucSuchPanel.Loading = true;
			ucSuchPanel.Typ = FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
			ucSuchPanel.LieferantenTyp = LieferantenTyp;
			ucSuchPanel.Loading = false;
			ucSuchPanel.VorauswahlSetzen(Nummer);

			this.lieferantenTyp = LieferantenTyp;
			if (LieferantenTyp == FiBuModul.Base.LieferantenTyp.Hersteller)
				Text = FiBuModul.Base.LieferantenTyp.Hersteller.ToString();
			else
				Text = FiBuModul.Base.LieferantenTyp.Lieferant.ToString();

			tabPageFaktura.Enter += new EventHandler(tabPageFaktura_Enter);
			tabPageKunde.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageAnsprech.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageKonditionen.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageBelege.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageDokumente.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageLogistik.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPagePlanung.Enter += new EventHandler(tabPageNichtFaktura_Enter);
			tabPageKontakte.Enter += tabPageNichtFaktura_Enter;

			if (AnspDerGesuchtenFirmaPerIDAuswählen != 0 && Nummer != "")
			{
				this.tcFormular.SelectedTab = tabPageAnsprech;
				foreach (ListViewItem item in this.ucSuchPanel.lvAnsp.Items)
					if ((int)item.Tag == AnspDerGesuchtenFirmaPerIDAuswählen)
						this.ucSuchPanel.lvAnsp.Items[item.Index].Selected = true;
				if (kunde.QueryEditmode())
					this.MaskenLaden();
				this.Editiermodus(true);
				this.tbAnspName.Focus();
			}
		}

		/// <summary>
		/// Legt die Steuerelemente an, die die Lieferantenmaske über die Geschäftspartnermaske hinaus deklariert:
		/// die Karte Kontakte (Kontakte, Termine, Kategorien) und auf der Karte Konditionen die Einkaufskonditionen
		/// und die Zuordnung der Konditionen.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.decimalTextBox27 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox28 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox29 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label127 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label128 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label129 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label130 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label131 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox30 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label132 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox31 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label133 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox26 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox27 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox28 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox29 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox30 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.groupBox12 = new System.Windows.Forms.GroupBox();
			this.groupBox13 = new System.Windows.Forms.GroupBox();
			this.decimalTextBox32 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox33 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label134 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label135 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label136 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox31 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label137 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label138 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label139 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label140 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox34 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label141 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox35 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.integerTextBox32 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox33 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox34 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label142 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox36 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label143 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox35 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label144 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox36 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label145 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox37 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label146 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox37 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label147 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox38 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label148 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox39 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label149 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox38 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.groupBox16 = new System.Windows.Forms.GroupBox();
			this.zephirComboBox2 = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.groupBox17 = new System.Windows.Forms.GroupBox();
			this.decimalTextBox40 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox41 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label150 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label151 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label152 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox39 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label154 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label155 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label156 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label157 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox42 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label158 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox43 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.integerTextBox40 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox41 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.integerTextBox42 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label159 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox44 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label160 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox43 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label161 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox44 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label162 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox45 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label163 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox45 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label164 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox46 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label165 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox47 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label166 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox46 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label167 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox18 = new System.Windows.Forms.GroupBox();
			this.decimalTextBox48 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label168 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox49 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label169 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label170 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox50 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.groupBox19 = new System.Windows.Forms.GroupBox();
			this.decimalTextBox51 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label171 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label172 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox52 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox53 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label173 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox54 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label174 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox55 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label175 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox56 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox57 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox58 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox59 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label176 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label177 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label178 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label179 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox20 = new System.Windows.Forms.GroupBox();
			this.decimalTextBox60 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox61 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox62 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox63 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox64 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox65 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox66 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox67 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox68 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label180 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label181 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label182 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label183 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox69 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label184 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbLieferant = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbHersteller = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.decimalTextBox1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label42 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox3 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label48 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label49 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.decimalTextBox4 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.decimalTextBox5 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label50 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label51 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label52 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.integerTextBox1 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tabPageKontakte = new System.Windows.Forms.TabPage();
			this.fgbKontakte = new WindowsControlLibrary.FocusableGroupBox();
			this.ucKontaktControl1 = new WaWi.Geschäftspartner.MarketingModul.KontaktControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.fgbTermine = new WindowsControlLibrary.FocusableGroupBox();
			this.ucTermine = new WaWi.Geschäftspartner.TermineControl.TermineControl();
			this.fgbKategorien = new WindowsControlLibrary.FocusableGroupBox();
			this.ucKategorienListenAnzeige = new WindowsControlLibrary.KategorienControls.KategorienListenAnzeige();
			this.groupBox06 = new System.Windows.Forms.GroupBox();
			this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobABC = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.splTermineUndKontakte = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.cbPreiseNichtAbspeichern = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cobAngebotsfrist1 = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobLieferzeit1 = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobAuftragsbestätigungsfrist1 = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.ucEinkaufKonditionenPanel = new WaWi.Belege.BaseGUI.EinkaufKonditionenPanel();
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
			this.cbLieferant.Text = Sprachtools.Translate("Lieferant");
			this.cbHersteller.Text = Sprachtools.Translate("Hersteller");
			this.LaLieferungAn.Text = Sprachtools.Translate("Lieferung von");
			this.LaZahlungserfahrung.Text = Sprachtools.Translate("Liefererfahrung");
			this.LaEigeneNummer.Text = Sprachtools.Translate("Eigene Nr. bei Lieferant");
			this.LaLiefersperreAbMahnstufe.Text = Sprachtools.Translate("Rückgabesperre ab Mahnstufe");
			SetLtzAngebotBez(Sprachtools.Translate("Ltz. Preisanfrage"));
			SetLtzAngebotsummeBez(Sprachtools.Translate("Preisanfragesumme"));
			SetLtzAuftragBez(Sprachtools.Translate("Ltz. Bestellung"));
			SetLtzAuftragsummeBez(Sprachtools.Translate("Bestellungssumme"));
			this.tabPageKontakte.Text = Sprachtools.Translate("Kontakte");
			this.fgbKontakte.Text = Sprachtools.Translate("Kontakte");
			this.fgbTermine.Text = Sprachtools.Translate("Termine");
			this.fgbKategorien.Text = Sprachtools.Translate("Kategorien");
			Füllen(this.fgbKontakte, this.ucKontaktControl1);
			Füllen(this.fgbTermine, this.ucTermine);
			Füllen(this.fgbKategorien, this.ucKategorienListenAnzeige);
			this.fgbKategorien.Dock = DockStyle.Top;
			this.fgbKategorien.Height = 200;
			this.fgbKontakte.Dock = DockStyle.Fill;
			this.fgbTermine.Dock = DockStyle.Right;
			this.fgbTermine.Width = 400;
			this.splTermineUndKontakte.Dock = DockStyle.Right;
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Controls.Add(this.fgbKontakte);
			this.panel1.Controls.Add(this.splTermineUndKontakte);
			this.panel1.Controls.Add(this.fgbTermine);
			this.tabPageKontakte.Controls.Add(this.panel1);
			this.tabPageKontakte.Controls.Add(this.fgbKategorien);
			this.tcFormular.TabPages.Add(this.tabPageKontakte);

			this.tpKonditionAllgemein.Text = Sprachtools.Translate("Allgemein");
			this.tpKonditionZuordnung.Text = Sprachtools.Translate("Zuordnung");
			this.zephirLabel5.Text = Sprachtools.Translate("Angebotsfrist");
			this.zephirLabel6.Text = Sprachtools.Translate("Lieferzeit");
			this.zephirLabel7.Text = Sprachtools.Translate("Auftragsbestätigungsfrist");
			this.cbPreiseNichtAbspeichern.Text = Sprachtools.Translate("Preise nicht abspeichern");
			this.ucEinkaufKonditionenPanel.Dock = DockStyle.Fill;
			FlowLayoutPanel fluss = new FlowLayoutPanel();
			fluss.Dock = DockStyle.Top;
			fluss.AutoSize = true;
			fluss.Controls.AddRange(WindowsControlLibrary.Base.FeldZeilen.Bilden(this.cbLieferant, this.cbHersteller, this.cobABC, this.cbPreiseNichtAbspeichern, this.zephirLabel5, this.cobAngebotsfrist1, this.zephirLabel6, this.cobLieferzeit1, this.zephirLabel7, this.cobAuftragsbestätigungsfrist1));
			this.tpKonditionAllgemein.Controls.Add(this.ucEinkaufKonditionenPanel);
			this.tpKonditionAllgemein.Controls.Add(fluss);
			this.chGeschäftspartner.Text = Sprachtools.Translate("Kunde");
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
			this.tcKonditionen.Dock = DockStyle.Bottom;
			this.tcKonditionen.Height = 300;
			this.tabPageKonditionen.Controls.Add(this.tcKonditionen);

			this.cbHersteller.CheckedChanged += this.cbHersteller_CheckedChanged;
			this.cbLieferant.CheckedChanged += this.cbLieferant_CheckedChanged;
			this.cobAngebotsfrist1.Leave += this.cobAngebotsfrist_Leave;
			this.cobLieferzeit1.Leave += this.cobLieferzeit_Leave;
			this.elvKonditionen.ItemBearbeiten += this.elvKonditionen_ItemBearbeiten;
			this.elvKonditionen.ItemHinzufügen += this.elvKonditionen_ItemHinzufügen;
			this.elvKonditionen.ItemLöschen += this.elvKonditionen_ItemLöschen;
			this.tcKonditionen.Enter += this.gbKonditionen_Enter;
			this.tcKonditionen.Leave += this.gbKonditionen_Leave;
			this.fgbKontakte.LostFocus += this.fgbKontakte_LostFocus;
			this.ucKategorienListenAnzeige.GotFocus += this.Kategorien_GotFocus;
			this.ucKategorienListenAnzeige.LostFocus += this.Kategorien_LostFocus;
			this.ucKontaktControl1.KontaktControlListView.GotFocus += this.KontaktControlListView_GotFocus;
			this.ucKontaktControl1.KontaktControlListView.SelectedIndexChanged += this.KontaktControlListView_SelectedIndexChanged;
			this.ucSuchPanel.lvKunden.GotFocus += this.lvKunden_GotFocus;
			this.tcFormular.SelectedIndexChanged += this.tcFormular_SelectedIndexChanged;
			this.Name = "LieferantenFormular";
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
