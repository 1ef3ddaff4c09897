/*
 * Recalculates a production article's sales price tiers from its manufacturing cost tiers and
 * shows the result. The constructor loads the cost tiers, preselects the schema last used for this
 * article (or the stock setup's production schema) and shows the profit and risk surcharge.
 * Generating, by button or key, deletes the tiers whose PreisQuelle is 0 or -1 and builds one new
 * tier for each checked cost row, all inside a transaction that is rolled back on any exception.
 * Closing with OK stores the chosen schema's name on the base article.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Rabatte;
using WaWi.Artikel.Rabatte.Ansichten;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Kalkulation;
public class ProduktionsartikelKalkulationDlg : FenvitoDialog
{
	private WaWi.Artikel.Artikelstamm.Artikel artikel;

	private IContainer components;

	private KalkulationsschemenPicker ucKalkulationsschema;

	private Button buGenerieren;

	private VerkaufArtikelStaffelpreiseControl ucVerkaufArtikelStaffelpreise;

	private FenvitoLabel laSelektion;

	private Button buAllesAuswählen;

	private Button buNichtsAuswählen;

	private Button buAuswahlUmkehren;

	private FenvitoLabel label1;

	private Panel panelPK;

	private Panel panelVK;

	private FenvitoSplitter splHerstellkostenUndVerkaufsstaffeln;

	private FenvitoLabel laGewinnUndRisiko;

	private FenvitoLabel laGewinnUndRisikoUnterschritten;

	private FenvitoComboBox cbKalkschema;

	private KundenPicker ucKunde;

	private FenvitoLabel laKunde;

	private FertigungspreiseControl ucFertigungspreise;

	public ProduktionsartikelKalkulationDlg()
	{
		InitializeComponent();
		// This constructor exists for the designer only; it throws as soon as a user is logged in.
		if (User.Current != null)
		{
			throw new NotImplementedException(Sprachtools.Translate("designmode only"));
		}
	}

	public ProduktionsartikelKalkulationDlg(WaWi.Artikel.Artikelstamm.Artikel artikel, string lastKalk)
	{
		InitializeComponent();
		this.artikel = artikel;
		ucFertigungspreise.Laden(artikel, lastKalk);
		ucVerkaufArtikelStaffelpreise.Artikel = artikel;
		// The schema is looked up by the name stored on the base article; if the lookup returns
		// null, the next step falls back to the production schema.
		ucKalkulationsschema.Kalkulationsschema = new KalkulationsschemenCollection().GetByName(artikel.BasisArtikel.LetztesKalkulationsschemaHerstellkosten);
		if (ucKalkulationsschema.Kalkulationsschema == null)
		{
			ucKalkulationsschema.Kalkulationsschema = LagerEinrichtung.GetEinrichtung().Produktionsschema;
		}
		ucKalkulationsschema.ComboBox = cbKalkschema;
		// Reload runs before the surcharge is read for the label text.
		LagerEinrichtung.GetEinrichtung().Reload();
		laGewinnUndRisiko.Text = Sprachtools.Translate("Gewinn- und Risikozuschlag: ") + LagerEinrichtung.GetEinrichtung().GewinnUndRisikoZuschlag.ToString("n2");
		buGenerieren.Select();
	}

	private void buGenerieren_Click(object sender, EventArgs e)
	{
		// Without a schema, nothing is deleted or written.
		if (ucKalkulationsschema.Kalkulationsschema == null)
		{
			FenvitoEvents.Notification(Sprachtools.Translate("Bitte wählen Sie ein Kalkulationsschema aus."));
			return;
		}
		using TransactionWrapper transactionWrapper = TransactionWrapper.Wrap(User.Current.Datenbankverbindung);
		try
		{
			artikel.BasisArtikel.DefaultVariante.History.LogUpdate(Sprachtools.Translate("Kalkulation Verkaufsstaffeln aus Herstellkosten"), true);
			Kalkulationsschema kalkulationsschema = ucKalkulationsschema.Kalkulationsschema;
			RabattCollection rabattCollection = RabattCollection.VerkaufArtikelStaffelpreise(artikel);
			ArrayList arrayList = new ArrayList();
			// Tiers are only collected during enumeration and deleted afterwards, so Rabatte is
			// not changed while it is being iterated; tiers with any other PreisQuelle are kept.
			foreach (Rabatt item in rabattCollection.Rabatte)
			{
				if (item.PreisQuelle == 0L || item.PreisQuelle == -1)
				{
					arrayList.Add(item);
				}
			}
			int num = arrayList.Count;
			for (int i = 1; i <= num; i++)
			{
				((Rabatt)arrayList[i - 1]).Delete();
			}
			// The warning is cleared once per run, and each price below the minimum overwrites it,
			// so only the last violation is shown.
			laGewinnUndRisikoUnterschritten.Text = "";
			for (int j = 0; j < ucFertigungspreise.dvgMengenstaffel.RowCount; j++)
			{
				DataGridViewRow dataGridViewRow = ucFertigungspreise.dvgMengenstaffel.Rows[j];
				if ((bool)dataGridViewRow.Cells[ucFertigungspreise.dgcheckbox.Index].Value)
				{
					Fertigungskosten fertigungskosten = dataGridViewRow.Tag as Fertigungskosten;
					// The cost tier's quantity is converted from the PPS unit to the sales unit
					// and rounded to two decimals.
					decimal num2 = FMath.Round(artikel.BasisArtikel.PpsEinheitZuVkEinheit(fertigungskosten.MengeAb), 2);
					Rabatt rabatt = new Rabatt(rabattCollection);
					rabatt.Menge = num2;
					rabatt.DateVon = DateTime.Now;
					// One schema value is copied for each price list, which requires Werte to have
					// at least as many entries as Preisliste.
					decimal[] array = new decimal[rabatt.Preisliste.Length];
					for (int k = 0; k < rabatt.Preisliste.Length; k++)
					{
						array[k] = kalkulationsschema.Werte[k];
					}
					decimal selbstkostenpreis = fertigungskosten.Selbstkostenpreis;
					// The result of Anwenden, based on the tier's cost price, overwrites the new
					// tier's prices from index 0.
					kalkulationsschema.KalkulationsArt.Anwenden(artikel.BasisArtikel, array, selbstkostenpreis, rabatt.Preisliste, SelbstkostenpreisQuelle.Herstellkosten).CopyTo(rabatt.Preisliste, 0);
					rabatt.KalkulationsschemaID = kalkulationsschema.ID;
					// The tier is saved before the minimum check, so a price below the minimum is
					// still stored and only produces a warning.
					rabatt.Save();
					int num3 = 0;
					while (num3 < rabatt.Preisliste.Length)
					{
						// The minimum is the cost price plus the surcharge percentage, and it is
						// the same for every price list.
						decimal d = FMath.Round(FMath.ProzentAufschlagen(selbstkostenpreis, LagerEinrichtung.GetEinrichtung().GewinnUndRisikoZuschlag));
						if (d > rabatt.Preisliste[num3])
						{
							laGewinnUndRisikoUnterschritten.Text = Sprachtools.Translate("! Mindestgewinn unterschritten. Minimum VK-Preis für Preisliste '{0}' = {1}", LagerEinrichtung.GetEinrichtung().Preislisten[num3], d.ToString("n2"));
						}
						num3++;
					}
				}
			}
			// Artikel is assigned again so the tier view is set from the article after the
			// changes.
			ucVerkaufArtikelStaffelpreise.Artikel = artikel;
		}
		catch
		{
			// Rollback undoes the deletions and saves made so far, and the exception is then
			// rethrown to the caller.
			transactionWrapper.Rollback();
			throw;
		}
	}

	private void buAllesAuswählen_Click(object sender, EventArgs e)
	{
		ucFertigungspreise.alleauswählen();
	}

	private void buNichtsAuswählen_Click(object sender, EventArgs e)
	{
		ucFertigungspreise.alleabwählen();
	}

	private void buAuswahlUmkehren_Click(object sender, EventArgs e)
	{
		ucFertigungspreise.alleumkehren();
	}

	protected override void OnClosed(EventArgs e)
	{
		base.OnClosed(e);
		// The schema is stored only when the dialog closes with OK and a schema is selected.
		if (base.DialogResult == DialogResult.OK && ucKalkulationsschema.Kalkulationsschema != null)
		{
			artikel.BasisArtikel.LetztesKalkulationsschemaHerstellkosten = ucKalkulationsschema.Kalkulationsschema.Bezeichnung;
		}
	}

	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.WeiterHinten))
		{
			// The key is consumed even when the button is disabled, so the base class never sees
			// it.
			if (buGenerieren.Enabled)
			{
				buGenerieren_Click(null, null);
			}
			return true;
		}
		return base.ProcessCmdKey(ref msg, keyData);
	}

	private void ucKunde_AuswahlGeändert(object sender, EventArgs e)
	{
		// With no customer, -1 is passed in place of a price list.
		ucVerkaufArtikelStaffelpreise.SetMarkiertePreisliste((ucKunde.Kunde == null) ? (-1) : ucKunde.Kunde.Preisliste);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(WaWi.Artikel.Kalkulation.ProduktionsartikelKalkulationDlg));
		this.buGenerieren = new System.Windows.Forms.Button();
		this.laSelektion = new WindowsControlLibrary.FenvitoLabel();
		this.buAllesAuswählen = new System.Windows.Forms.Button();
		this.buNichtsAuswählen = new System.Windows.Forms.Button();
		this.buAuswahlUmkehren = new System.Windows.Forms.Button();
		this.label1 = new WindowsControlLibrary.FenvitoLabel();
		this.panelPK = new System.Windows.Forms.Panel();
		this.ucFertigungspreise = new WaWi.Artikel.Artikelstamm.FertigungspreiseControl();
		this.laGewinnUndRisiko = new WindowsControlLibrary.FenvitoLabel();
		this.splHerstellkostenUndVerkaufsstaffeln = new WindowsControlLibrary.BaseControls.FenvitoSplitter();
		this.panelVK = new System.Windows.Forms.Panel();
		this.ucKunde = new WaWi.Geschäftspartner.KundenPicker();
		this.laKunde = new WindowsControlLibrary.FenvitoLabel();
		this.cbKalkschema = new WindowsControlLibrary.FenvitoComboBox();
		this.ucKalkulationsschema = new WaWi.Artikel.Kalkulation.KalkulationsschemenPicker();
		this.ucVerkaufArtikelStaffelpreise = new WaWi.Artikel.Rabatte.Ansichten.VerkaufArtikelStaffelpreiseControl();
		this.laGewinnUndRisikoUnterschritten = new WindowsControlLibrary.FenvitoLabel();
		this.panelPK.SuspendLayout();
		this.panelVK.SuspendLayout();
		base.SuspendLayout();
		this.buGenerieren.Location = new System.Drawing.Point(290, 7);
		this.buGenerieren.Name = "buGenerieren";
		this.buGenerieren.Size = new System.Drawing.Size(90, 25);
		this.buGenerieren.TabIndex = 3;
		this.buGenerieren.Text = "Kalkulieren";
		this.toolTip.SetToolTip(this.buGenerieren, "Kalkuliert die Staffelpreise neu - F10");
		this.buGenerieren.Click += new System.EventHandler(buGenerieren_Click);
		this.laSelektion.Location = new System.Drawing.Point(8, 8);
		this.laSelektion.Name = "laSelektion";
		this.laSelektion.Size = new System.Drawing.Size(102, 21);
		this.laSelektion.TabIndex = 0;
		this.laSelektion.Text = "Selektion Staffeln";
		this.laSelektion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.buAllesAuswählen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.buAllesAuswählen.Location = new System.Drawing.Point(132, 8);
		this.buAllesAuswählen.Name = "buAllesAuswählen";
		this.buAllesAuswählen.Size = new System.Drawing.Size(76, 23);
		this.buAllesAuswählen.TabIndex = 1;
		this.buAllesAuswählen.Text = "Alle";
		this.buAllesAuswählen.Click += new System.EventHandler(buAllesAuswählen_Click);
		this.buNichtsAuswählen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.buNichtsAuswählen.Location = new System.Drawing.Point(216, 8);
		this.buNichtsAuswählen.Name = "buNichtsAuswählen";
		this.buNichtsAuswählen.Size = new System.Drawing.Size(76, 23);
		this.buNichtsAuswählen.TabIndex = 2;
		this.buNichtsAuswählen.Text = "Keine";
		this.buNichtsAuswählen.Click += new System.EventHandler(buNichtsAuswählen_Click);
		this.buAuswahlUmkehren.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.buAuswahlUmkehren.Location = new System.Drawing.Point(300, 8);
		this.buAuswahlUmkehren.Name = "buAuswahlUmkehren";
		this.buAuswahlUmkehren.Size = new System.Drawing.Size(76, 23);
		this.buAuswahlUmkehren.TabIndex = 3;
		this.buAuswahlUmkehren.Text = "Umkehren";
		this.buAuswahlUmkehren.Click += new System.EventHandler(buAuswahlUmkehren_Click);
		this.label1.Location = new System.Drawing.Point(8, 9);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(120, 21);
		this.label1.TabIndex = 0;
		this.label1.Text = "Kalkulationsschema";
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.panelPK.Controls.Add(this.laSelektion);
		this.panelPK.Controls.Add(this.buAllesAuswählen);
		this.panelPK.Controls.Add(this.buNichtsAuswählen);
		this.panelPK.Controls.Add(this.buAuswahlUmkehren);
		this.panelPK.Controls.Add(this.ucFertigungspreise);
		this.panelPK.Controls.Add(this.laGewinnUndRisiko);
		this.panelPK.Dock = System.Windows.Forms.DockStyle.Top;
		this.panelPK.Location = new System.Drawing.Point(0, 0);
		this.panelPK.Name = "panelPK";
		this.panelPK.Size = new System.Drawing.Size(752, 224);
		this.panelPK.TabIndex = 0;
		this.ucFertigungspreise.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.ucFertigungspreise.CheckBoxes = true;
		this.ucFertigungspreise.Location = new System.Drawing.Point(0, 40);
		this.ucFertigungspreise.Name = "ucFertigungspreise";
		this.ucFertigungspreise.Size = new System.Drawing.Size(752, 184);
		this.ucFertigungspreise.TabIndex = 4;
		this.laGewinnUndRisiko.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.laGewinnUndRisiko.Location = new System.Drawing.Point(434, 8);
		this.laGewinnUndRisiko.Name = "laGewinnUndRisiko";
		this.laGewinnUndRisiko.Size = new System.Drawing.Size(310, 23);
		this.laGewinnUndRisiko.TabIndex = 4;
		this.laGewinnUndRisiko.Text = "Gewinn- und Risikozuschlag: ";
		this.laGewinnUndRisiko.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.splHerstellkostenUndVerkaufsstaffeln.Dock = System.Windows.Forms.DockStyle.Top;
		this.splHerstellkostenUndVerkaufsstaffeln.Location = new System.Drawing.Point(0, 224);
		this.splHerstellkostenUndVerkaufsstaffeln.MinExtra = 50;
		this.splHerstellkostenUndVerkaufsstaffeln.MinSize = 50;
		this.splHerstellkostenUndVerkaufsstaffeln.Name = "splHerstellkostenUndVerkaufsstaffeln";
		this.splHerstellkostenUndVerkaufsstaffeln.Size = new System.Drawing.Size(752, 12);
		this.splHerstellkostenUndVerkaufsstaffeln.TabIndex = 1;
		this.splHerstellkostenUndVerkaufsstaffeln.TabStop = false;
		this.panelVK.Controls.Add(this.ucKunde);
		this.panelVK.Controls.Add(this.laKunde);
		this.panelVK.Controls.Add(this.cbKalkschema);
		this.panelVK.Controls.Add(this.buGenerieren);
		this.panelVK.Controls.Add(this.label1);
		this.panelVK.Controls.Add(this.ucKalkulationsschema);
		this.panelVK.Controls.Add(this.ucVerkaufArtikelStaffelpreise);
		this.panelVK.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelVK.Location = new System.Drawing.Point(0, 236);
		this.panelVK.Name = "panelVK";
		this.panelVK.Size = new System.Drawing.Size(752, 225);
		this.panelVK.TabIndex = 2;
		this.ucKunde.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.ucKunde.AnsprechpartnerPflicht = false;
		this.ucKunde.KundenNummer = "";
		this.ucKunde.KundeValidieren = true;
		this.ucKunde.Location = new System.Drawing.Point(452, 9);
		this.ucKunde.Name = "ucKunde";
		this.ucKunde.Size = new System.Drawing.Size(294, 20);
		this.ucKunde.TabIndex = 7;
		this.ucKunde.AuswahlGeändert += new System.EventHandler(ucKunde_AuswahlGeändert);
		this.laKunde.Location = new System.Drawing.Point(396, 9);
		this.laKunde.Name = "laKunde";
		this.laKunde.Size = new System.Drawing.Size(48, 20);
		this.laKunde.TabIndex = 6;
		this.laKunde.Text = "Kunde";
		this.laKunde.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.cbKalkschema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbKalkschema.Location = new System.Drawing.Point(136, 8);
		this.cbKalkschema.Name = "cbKalkschema";
		this.cbKalkschema.Size = new System.Drawing.Size(127, 23);
		this.cbKalkschema.TabIndex = 1;
		this.ucKalkulationsschema.ComboBox = null;
		this.ucKalkulationsschema.Kalkulationsschema = null;
		this.ucKalkulationsschema.Location = new System.Drawing.Point(263, 9);
		this.ucKalkulationsschema.Name = "ucKalkulationsschema";
		this.ucKalkulationsschema.Size = new System.Drawing.Size(18, 21);
		this.ucKalkulationsschema.TabIndex = 2;
		this.ucVerkaufArtikelStaffelpreise.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.ucVerkaufArtikelStaffelpreise.Location = new System.Drawing.Point(0, 40);
		this.ucVerkaufArtikelStaffelpreise.Name = "ucVerkaufArtikelStaffelpreise";
		this.ucVerkaufArtikelStaffelpreise.Protected = false;
		this.ucVerkaufArtikelStaffelpreise.Rabatte = null;
		this.ucVerkaufArtikelStaffelpreise.Size = new System.Drawing.Size(752, 180);
		this.ucVerkaufArtikelStaffelpreise.StaffelImportierenMöglich = false;
		this.ucVerkaufArtikelStaffelpreise.TabIndex = 5;
		this.laGewinnUndRisikoUnterschritten.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.laGewinnUndRisikoUnterschritten.ForeColor = System.Drawing.Color.Red;
		this.laGewinnUndRisikoUnterschritten.Location = new System.Drawing.Point(16, 464);
		this.laGewinnUndRisikoUnterschritten.Name = "laGewinnUndRisikoUnterschritten";
		this.laGewinnUndRisikoUnterschritten.Size = new System.Drawing.Size(512, 24);
		this.laGewinnUndRisikoUnterschritten.TabIndex = 3;
		this.laGewinnUndRisikoUnterschritten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		base.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
		base.ClientSize = new System.Drawing.Size(752, 501);
		base.Controls.Add(this.laGewinnUndRisikoUnterschritten);
		base.Controls.Add(this.panelVK);
		base.Controls.Add(this.splHerstellkostenUndVerkaufsstaffeln);
		base.Controls.Add(this.panelPK);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
		base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
		base.MinimumSize = new System.Drawing.Size(760, 528);
		base.Name = "ProduktionsartikelKalkulationDlg";
		base.Text = "Produktionsartikel Kalkulation";
		base.Controls.SetChildIndex(this.panelPK, 0);
		base.Controls.SetChildIndex(this.splHerstellkostenUndVerkaufsstaffeln, 0);
		base.Controls.SetChildIndex(this.panelVK, 0);
		base.Controls.SetChildIndex(this.laGewinnUndRisikoUnterschritten, 0);
		this.panelPK.ResumeLayout(false);
		this.panelVK.ResumeLayout(false);
		base.ResumeLayout(false);
	}
}
