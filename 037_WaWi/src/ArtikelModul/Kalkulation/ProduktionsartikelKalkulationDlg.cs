/*
 * Dialog that recalculates a production article's sales tier prices from its manufacturing costs.
 * The constructor loads the cost rows with all of them checked and restores the last scheme by
 * name. Clicking "Aktualisieren" deletes the tiers whose PreisQuelle is 0 or -1, then builds one
 * tier per checked cost row by applying the chosen scheme to that row's cost price. It also warns
 * when a price falls below cost plus the profit-and-risk surcharge. Closing with OK stores the
 * scheme name on the base article, and choosing a customer highlights that customer's price list.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using KundenModul;
using ArtikelModul.Rabatte;
using LagerModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Kalkulation
{
  /// <summary>
  /// Kalkuliert die Verkaufsstaffeln eines Produktionsartikels aus den Herstellkosten.
  /// </summary>
  public class ProduktionsartikelKalkulationDlg : FenvitoDialog
  {
    #region Private Fields
    private System.ComponentModel.IContainer components;
    private KalkulationsschemenPicker ucKalkulationsschema;
    private System.Windows.Forms.Button buGenerieren;
    private VerkaufArtikelStaffelpreiseControl ucVerkaufArtikelStaffelpreise;
    private FenvitoLabel laSelektion;
    private System.Windows.Forms.Button buAllesAuswählen;
    private System.Windows.Forms.Button buNichtsAuswählen;
    private System.Windows.Forms.Button buAuswahlUmkehren;
    private FenvitoLabel label1;
    private System.Windows.Forms.Panel panelPK;
    private System.Windows.Forms.Panel panelVK;
    private WindowsControlLibrary.BaseControls.FenvitoSplitter splHerstellkostenUndVerkaufsstaffeln;
    private WindowsControlLibrary.FenvitoLabel laGewinnUndRisiko;
    private WindowsControlLibrary.FenvitoLabel laGewinnUndRisikoUnterschritten;
    private WindowsControlLibrary.FenvitoComboBox cbKalkschema;
    private KundenModul.KundenPicker ucKunde;
    private WindowsControlLibrary.FenvitoLabel laKunde;
    private FertigungspreiseControl ucFertigungspreise;
    /// <summary>
    /// Article being calculated; it is not set when the designer constructor is used.
    /// </summary>
    private Artikel artikel;
    
    /// <summary>
    /// Clean up any resources being used.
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

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(ProduktionsartikelKalkulationDlg));
      this.buGenerieren = new System.Windows.Forms.Button();
      this.laSelektion = new WindowsControlLibrary.FenvitoLabel();
      this.buAllesAuswählen = new System.Windows.Forms.Button();
      this.buNichtsAuswählen = new System.Windows.Forms.Button();
      this.buAuswahlUmkehren = new System.Windows.Forms.Button();
      this.label1 = new WindowsControlLibrary.FenvitoLabel();
      this.panelPK = new System.Windows.Forms.Panel();
      this.ucFertigungspreise = new ArtikelModul.Kalkulation.FertigungspreiseControl();
      this.laGewinnUndRisiko = new WindowsControlLibrary.FenvitoLabel();
      this.splHerstellkostenUndVerkaufsstaffeln = new WindowsControlLibrary.BaseControls.FenvitoSplitter();
      this.panelVK = new System.Windows.Forms.Panel();
      this.ucKunde = new KundenModul.KundenPicker();
      this.laKunde = new WindowsControlLibrary.FenvitoLabel();
      this.cbKalkschema = new WindowsControlLibrary.FenvitoComboBox();
      this.ucKalkulationsschema = new ArtikelModul.Kalkulation.KalkulationsschemenPicker();
      this.ucVerkaufArtikelStaffelpreise = new ArtikelModul.Rabatte.VerkaufArtikelStaffelpreiseControl();
      this.laGewinnUndRisikoUnterschritten = new WindowsControlLibrary.FenvitoLabel();
      this.panelPK.SuspendLayout();
      this.panelVK.SuspendLayout();
      this.SuspendLayout();
      // 
      // buGenerieren
      // 
      this.buGenerieren.Location = new System.Drawing.Point(290, 7);
      this.buGenerieren.Name = "buGenerieren";
      this.buGenerieren.Size = new System.Drawing.Size(90, 25);
      this.buGenerieren.TabIndex = 3;
      this.buGenerieren.Text = "Aktualisieren";
      this.toolTip.SetToolTip(this.buGenerieren, "kalkuliert die Staffelpreise neu - F10");
      this.buGenerieren.Click += new System.EventHandler(this.buGenerieren_Click);
      // 
      // laSelektion
      // 
      this.laSelektion.Location = new System.Drawing.Point(8, 8);
      this.laSelektion.Name = "laSelektion";
      this.laSelektion.Size = new System.Drawing.Size(102, 21);
      this.laSelektion.TabIndex = 0;
      this.laSelektion.Text = "Selektion Staffeln";
      this.laSelektion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // buAllesAuswählen
      // 
      this.buAllesAuswählen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.buAllesAuswählen.Location = new System.Drawing.Point(132, 8);
      this.buAllesAuswählen.Name = "buAllesAuswählen";
      this.buAllesAuswählen.Size = new System.Drawing.Size(76, 23);
      this.buAllesAuswählen.TabIndex = 1;
      this.buAllesAuswählen.Text = "Alle";
      this.buAllesAuswählen.Click += new System.EventHandler(this.buAllesAuswählen_Click);
      // 
      // buNichtsAuswählen
      // 
      this.buNichtsAuswählen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.buNichtsAuswählen.Location = new System.Drawing.Point(216, 8);
      this.buNichtsAuswählen.Name = "buNichtsAuswählen";
      this.buNichtsAuswählen.Size = new System.Drawing.Size(76, 23);
      this.buNichtsAuswählen.TabIndex = 2;
      this.buNichtsAuswählen.Text = "Keine";
      this.buNichtsAuswählen.Click += new System.EventHandler(this.buNichtsAuswählen_Click);
      // 
      // buAuswahlUmkehren
      // 
      this.buAuswahlUmkehren.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.buAuswahlUmkehren.Location = new System.Drawing.Point(300, 8);
      this.buAuswahlUmkehren.Name = "buAuswahlUmkehren";
      this.buAuswahlUmkehren.Size = new System.Drawing.Size(76, 23);
      this.buAuswahlUmkehren.TabIndex = 3;
      this.buAuswahlUmkehren.Text = "Umkehren";
      this.buAuswahlUmkehren.Click += new System.EventHandler(this.buAuswahlUmkehren_Click);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(120, 21);
      this.label1.TabIndex = 0;
      this.label1.Text = "Kalkulationsschema";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // panelPK
      // 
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
      // 
      // ucFertigungspreise
      // 
      this.ucFertigungspreise.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.ucFertigungspreise.CheckBoxes = true;
      this.ucFertigungspreise.Location = new System.Drawing.Point(0, 40);
      this.ucFertigungspreise.Name = "ucFertigungspreise";
      this.ucFertigungspreise.Size = new System.Drawing.Size(752, 184);
      this.ucFertigungspreise.TabIndex = 4;
      // 
      // laGewinnUndRisiko
      // 
      this.laGewinnUndRisiko.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.laGewinnUndRisiko.Location = new System.Drawing.Point(434, 8);
      this.laGewinnUndRisiko.Name = "laGewinnUndRisiko";
      this.laGewinnUndRisiko.Size = new System.Drawing.Size(310, 23);
      this.laGewinnUndRisiko.TabIndex = 4;
      this.laGewinnUndRisiko.Text = "Gewinn- und Risikozuschlag: ";
      this.laGewinnUndRisiko.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // splHerstellkostenUndVerkaufsstaffeln
      // 
      this.splHerstellkostenUndVerkaufsstaffeln.Dock = System.Windows.Forms.DockStyle.Top;
      this.splHerstellkostenUndVerkaufsstaffeln.Location = new System.Drawing.Point(0, 224);
      this.splHerstellkostenUndVerkaufsstaffeln.MinExtra = 50;
      this.splHerstellkostenUndVerkaufsstaffeln.MinSize = 50;
      this.splHerstellkostenUndVerkaufsstaffeln.Name = "splHerstellkostenUndVerkaufsstaffeln";
      this.splHerstellkostenUndVerkaufsstaffeln.Size = new System.Drawing.Size(752, 12);
      this.splHerstellkostenUndVerkaufsstaffeln.TabIndex = 1;
      this.splHerstellkostenUndVerkaufsstaffeln.TabStop = false;
      // 
      // panelVK
      // 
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
      // 
      // ucKunde
      // 
      this.ucKunde.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ucKunde.AnsprechpartnerPflicht = false;
      this.ucKunde.KundenNummer = "";
      this.ucKunde.KundeValidieren = true;
      this.ucKunde.Location = new System.Drawing.Point(452, 9);
      this.ucKunde.Name = "ucKunde";
      this.ucKunde.Size = new System.Drawing.Size(294, 20);
      this.ucKunde.TabIndex = 7;
      this.ucKunde.AuswahlGeändert += new System.EventHandler(this.ucKunde_AuswahlGeändert);
      // 
      // laKunde
      // 
      this.laKunde.Location = new System.Drawing.Point(396, 9);
      this.laKunde.Name = "laKunde";
      this.laKunde.Size = new System.Drawing.Size(48, 20);
      this.laKunde.TabIndex = 6;
      this.laKunde.Text = "Kunde";
      this.laKunde.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbKalkschema
      // 
      this.cbKalkschema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbKalkschema.Location = new System.Drawing.Point(136, 8);
      this.cbKalkschema.Name = "cbKalkschema";
      this.cbKalkschema.Size = new System.Drawing.Size(127, 23);
      this.cbKalkschema.TabIndex = 1;
      // 
      // ucKalkulationsschema
      // 
      this.ucKalkulationsschema.ComboBox = null;
      this.ucKalkulationsschema.Kalkulationsschema = null;
      this.ucKalkulationsschema.Location = new System.Drawing.Point(263, 9);
      this.ucKalkulationsschema.Name = "ucKalkulationsschema";
      this.ucKalkulationsschema.Size = new System.Drawing.Size(17, 21);
      this.ucKalkulationsschema.TabIndex = 2;
      // 
      // ucVerkaufArtikelStaffelpreise
      // 
      this.ucVerkaufArtikelStaffelpreise.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ucVerkaufArtikelStaffelpreise.Location = new System.Drawing.Point(0, 40);
      this.ucVerkaufArtikelStaffelpreise.Name = "ucVerkaufArtikelStaffelpreise";
      this.ucVerkaufArtikelStaffelpreise.Protected = false;
      this.ucVerkaufArtikelStaffelpreise.Rabatte = null;
      this.ucVerkaufArtikelStaffelpreise.Size = new System.Drawing.Size(752, 180);
      this.ucVerkaufArtikelStaffelpreise.StaffelImportierenMöglich = false;
      this.ucVerkaufArtikelStaffelpreise.TabIndex = 5;
      // 
      // laGewinnUndRisikoUnterschritten
      // 
      this.laGewinnUndRisikoUnterschritten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.laGewinnUndRisikoUnterschritten.ForeColor = System.Drawing.Color.Red;
      this.laGewinnUndRisikoUnterschritten.Location = new System.Drawing.Point(16, 464);
      this.laGewinnUndRisikoUnterschritten.Name = "laGewinnUndRisikoUnterschritten";
      this.laGewinnUndRisikoUnterschritten.Size = new System.Drawing.Size(512, 24);
      this.laGewinnUndRisikoUnterschritten.TabIndex = 3;
      this.laGewinnUndRisikoUnterschritten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ProduktionsartikelKalkulationDlg
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(752, 501);
      this.Controls.Add(this.laGewinnUndRisikoUnterschritten);
      this.Controls.Add(this.panelVK);
      this.Controls.Add(this.splHerstellkostenUndVerkaufsstaffeln);
      this.Controls.Add(this.panelPK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimumSize = new System.Drawing.Size(760, 528);
      this.Name = "ProduktionsartikelKalkulationDlg";
      this.Text = "Produktionsartikel Kalkulation";
      this.Controls.SetChildIndex(this.panelPK, 0);
      this.Controls.SetChildIndex(this.splHerstellkostenUndVerkaufsstaffeln, 0);
      this.Controls.SetChildIndex(this.panelVK, 0);
      this.Controls.SetChildIndex(this.laGewinnUndRisikoUnterschritten, 0);
      this.panelPK.ResumeLayout(false);
      this.panelVK.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Konstruktor nur für den VS.Net-Designer. Nicht benutzen!
    /// </summary>
    public ProduktionsartikelKalkulationDlg()
    {
      InitializeComponent();
      // Any logged-in user makes this constructor throw, so it only works where User.Current is
      // null.
      if (User.Current != null) throw new NotImplementedException(Sprachtools.Translate("designmode only"));
    }
    public ProduktionsartikelKalkulationDlg(Artikel artikel, string lastKalk)
    {
      //
      // Windows Form-Designer Unterstützung
      //
      InitializeComponent();
      this.artikel = artikel;
      ucFertigungspreise.Laden(artikel, lastKalk);
      foreach (ListViewItem item in ucFertigungspreise.Items)
        item.Checked = true;
      ucVerkaufArtikelStaffelpreise.Artikel = artikel;
      // The scheme is set before the combo is attached, so the setter's rebuild returns early and
      // the ComboBox assignment below builds the list once with this scheme preselected.
      ucKalkulationsschema.Kalkulationsschema = (new KalkulationsschemenCollection()).GetByName(artikel.BasisArtikel.LetztesKalkulationsschemaHerstellkosten);
      ucKalkulationsschema.ComboBox = cbKalkschema;
      // Reloaded so the label shows the current surcharge setting.
      LagerEinrichtung.GetEinrichtung().Reload();
      laGewinnUndRisiko.Text += LagerEinrichtung.GetEinrichtung().GewinnUndRisikoZuschlag.ToString("n2");
      buGenerieren.Select();
    }
    #endregion

    #region Eventhandler
    private void buGenerieren_Click(object sender, System.EventArgs e)
    {
      // Without a scheme nothing is deleted or logged.
      if (ucKalkulationsschema.Kalkulationsschema == null)
      {
        FenvitoEvents.Notification(Sprachtools.Translate("Bitte wählen Sie ein Kalkulationsschema aus."));
        return;
      }
      artikel.BasisArtikel.History.LogUpdate("Kalkulation Verkaufsstaffeln aus Herstellkosten", true);
      //Schema anwenden
      Kalkulationsschema rabattSchema = ucKalkulationsschema.Kalkulationsschema;
      RabattCollection list = RabattCollection.VerkaufArtikelStaffelpreise(artikel);
      ArrayList gefiltert = new ArrayList();
      // Only tiers with PreisQuelle 0 or -1 are replaced, and other tiers are kept. They are
      // collected first so the deletes do not run while list.Rabatte is being enumerated.
      foreach (Rabatt r in list.Rabatte)
        if (r.PreisQuelle == 0 || r.PreisQuelle == -1) gefiltert.Add(r);
      // Löschen aller Staffelpreise
      for (int i = 1, n = gefiltert.Count; i <= n; i++)
        ((Rabatt) gefiltert[i - 1]).Delete();
      // Neu anlegen
      laGewinnUndRisikoUnterschritten.Text = Sprachtools.Translate("");
      // Each checked cost row becomes exactly one new tier, so unchecking every row leaves the
      // article with none of the replaced tiers.
      foreach (ListViewItem item in ucFertigungspreise.CheckedItems)
      {
        Fertigungskosten fkosten = item.Tag as Fertigungskosten;
        // Mengen umrechnen
        decimal menge = FMath.Round(artikel.BasisArtikel.PpsEinheitZuVkEinheit(fkosten.MengeAb), 2);
        // Datensatz anlegen
        Rabatt rabatt = new Rabatt(list);
        // Quantity taken from the cost row's MengeAb after conversion from the production unit to
        // the sales unit, rounded to two places.
        rabatt.Menge = menge;
        rabatt.DateVon = DateTime.Now;
        // One value per price list, taken from the scheme's first Preisliste.Length values, so the
        // scheme needs at least that many values.
        decimal[] markierteWerte = new decimal[rabatt.Preisliste.Length];
        for (int i = 0; i < rabatt.Preisliste.Length; i++)
          markierteWerte[i] = rabattSchema.Werte[i];
        decimal herstellkosten = fkosten.Selbstkostenpreis;
        // The scheme's calculation type turns the cost price and these values into one price per
        // price list, and those prices are copied into the new tier.
        decimal[] ergebnis = rabattSchema.KalkulationsArt.Anwenden(artikel.BasisArtikel, markierteWerte,
          herstellkosten, rabatt.Preisliste, SelbstkostenpreisQuelle.Herstellkosten);
        ergebnis.CopyTo(rabatt.Preisliste, 0);
        // The scheme ID is recorded on the tier before it is saved.
        rabatt.KalkulationsschemaID = rabattSchema.ID;
        rabatt.Save();
        // Every index is checked. Index i is also used to look up the price
        // list name.
        for (int i = 0; i < rabatt.Preisliste.Length; i++)
        {
          // The minimum price does not depend on i, so every price list is compared against the
          // same cost-plus-surcharge value.
          decimal mingewinn = FMath.Round(FMath.ProzentAufschlagen(herstellkosten, LagerEinrichtung.GetEinrichtung().GewinnUndRisikoZuschlag));
          // The label keeps only the last violation found, because later rows and lists overwrite
          // earlier messages.
          if (mingewinn > rabatt.Preisliste[i])
            laGewinnUndRisikoUnterschritten.Text = "! Mindestgewinn unterschritten. Minimum VK-Preis für Preisliste '" + LagerEinrichtung.GetEinrichtung().Preislisten[i] +
              "' = " + mingewinn.ToString("n2");
        }
      }
      ucVerkaufArtikelStaffelpreise.Artikel = artikel;
    }
    private void buAllesAuswählen_Click(object sender, System.EventArgs e)
    {
      foreach (ListViewItem item in ucFertigungspreise.Items)
        item.Checked = true;
    }
    private void buNichtsAuswählen_Click(object sender, System.EventArgs e)
    {
      foreach (ListViewItem item in ucFertigungspreise.Items)
        item.Checked = false;
    }
    private void buAuswahlUmkehren_Click(object sender, System.EventArgs e)
    {
      foreach (ListViewItem item in ucFertigungspreise.Items)
        item.Checked = !item.Checked;
    }
    #endregion

    #region Overrides
    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);
      // Saved only on OK, as a name, which the constructor resolves again with GetByName the next
      // time the dialog opens.
      if (DialogResult == DialogResult.OK && ucKalkulationsschema.Kalkulationsschema != null)
        artikel.BasisArtikel.LetztesKalkulationsschemaHerstellkosten = ucKalkulationsschema.Kalkulationsschema.Bezeichnung;
    }
    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
    {
      // The shortcut is consumed even when the button is disabled, so it never reaches the base
      // handler.
      if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.TextAnhaengen))
      {
        if (buGenerieren.Enabled) buGenerieren_Click(null, null);
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData); // assume key wasn't handled.
    }
    #endregion

    private void ucKunde_AuswahlGeändert(object sender, EventArgs e)
    {
      // -1 when no customer is selected; otherwise the customer's price list index is marked.
      ucVerkaufArtikelStaffelpreise.SetMarkiertePreisliste(ucKunde.Kunde == null ? -1 : ucKunde.Kunde.Preisliste);
    }
  }
}
