/*
 * Dialog logic for one document line: pricing, cost price, and which storage fields and tabs are
 * shown. SelectRabatt builds the applicable fixed prices and discounts for the line and checks the
 * minimum order quantity. It can open a PreisfindungsDialog, where the user may switch the line to
 * a supplier catalog article. It then converts the chosen price to the document's currency,
 * gross/net mode and units and writes it to the line and the price fields. It reads and writes
 * shared dialog state such as pos, tbMenge, rabattBerechnet and loading.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WährungsModul;
using WindowsControlLibrary.ZephirEinrichtung;
using static DatabaseLibrary.Base.DatensatzToolkit;

namespace WaWi.Belege.BaseGUI
{
  public partial class BaseAuswahlDialog : ZephirBaseDialog
  {
    /// <summary>
    /// Runs at most once until rabattBerechnet is cleared. It returns true only when the price
    /// dialog was shown, whether the user confirmed or cancelled, and false in every other case,
    /// including errors.
    /// </summary>
    protected virtual bool SelectRabatt(bool PreisfindungsDialogErzwingen)
    {
      // These two exits come before the try, so they leave rabattBerechnet unchanged and a later
      // call can still run once an article is set.
      if (rabattBerechnet)
        return false;
      if (!DatabaseLibrary.Base.DatensatzToolkit.IsValidID(pos.ArtikelID) && !DatabaseLibrary.Base.DatensatzToolkit.IsValidID(pos.LieferantenartikelID))
        return false;
      Cursor cursor = Cursor;
      Cursor = Cursors.WaitCursor;
      // The sales-unit choice is captured before the quantity field can change below, and all
      // later branches use this snapshot.
      bool flag1 = VerkaufsEinheitAusgewählt;
      try
      {
        if (belegTyp == BelegTyp.Lieferantenpreisanfrage || belegTyp == BelegTyp.Lieferantenbestellung)
        {
          // For supplier requests and orders, the entered quantity is converted to the purchasing
          // unit before it is compared with the minimum. Example: with 60 in selling units and a
          // factor of 12 the compared value is 5, so a minimum of 10 triggers the question.
          decimal num = pos.Lieferantenartikel == null ? pos.EinheitUmrechnungsFaktorZurBerechnung : pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung;
          if (pos.PositionsTyp == PositionsTyp.Lieferantenartikel && pos.Lieferantenartikel != null && pos.Lieferantenartikel.MinBestellmenge > (flag1 ? Math.Round(tbMenge.Value / num, einrichtung.MengenangabenNKS) : tbMenge.Value) && MessageBox.Show(this, Sprachtools.Translate("Die Mindestbestellmenge von {0} {1} wurde unterschritten. Wollen Sie die Menge entsprechend erhöhen!", pos.Lieferantenartikel.MinBestellmenge, pos.Lieferantenartikel.WaWiEinheit.Bezeichnung), Sprachtools.Translate("Mindestbestellmenge unterschritten"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            tbMenge.Value = flag1 ? pos.Lieferantenartikel.MinBestellmenge * pos.EinheitUmrechnungsFaktorZurBerechnung : pos.Lieferantenartikel.MinBestellmenge;
        }
        pos.ZugeordneterGeschäftspartner = ucZugeordneterGeschäftspartner.Geschäftspartner;
        // Two passes fill the collection so that all fixed-price-by-quantity entries come before
        // the other discount types. For a catalog-based supplier line, only entries whose catalog
        // article has the line's order number are kept.
        RabattCollection rabatts = new RabattCollection();
        DateTime date = User.Current.Datenbankverbindung.GetDate();
        // This is the inverse of the user's "hide invalid prices" setting, so with that setting's
        // default of true it is false.
        bool onlyCurrentPricesTest = !user.GetBoolValue(typeof (PreisfindungsControl), "WaWi/Artikel/Ungueltige Preise ausblenden", true);
        foreach (Rabatt rabatt in RabattCollection.BelegPositionsrabatte(pos, 0.0M, pos.ZugeordneterGeschäftspartner, date, onlyCurrentPricesTest).Rabatte)
        {
          if (rabatt.RabattTyp == RabattTyp.FestpreisAbMenge && (pos.PositionsTyp != PositionsTyp.Lieferantenartikel || pos.Lieferantenartikel == null || rabatt.Katalogartikel == null || !(pos.Bestellnummer != rabatt.Katalogartikel.Bestellnummer)))
            new Rabatt(rabatts, rabatt);
        }
        foreach (Rabatt rabatt in RabattCollection.BelegPositionsrabatte(pos, 0.0M, pos.ZugeordneterGeschäftspartner, date, onlyCurrentPricesTest).Rabatte)
        {
          if (rabatt.RabattTyp != RabattTyp.FestpreisAbMenge && (pos.PositionsTyp != PositionsTyp.Lieferantenartikel || pos.Lieferantenartikel == null || rabatt.Katalogartikel == null || !(pos.Bestellnummer != rabatt.Katalogartikel.Bestellnummer)))
            new Rabatt(rabatts, rabatt);
        }
        Lieferant geschäftspartner = beleg.Geschäftspartner as Lieferant;
        // A purchase price suggestion from the supplier catalog alone is enough to offer the price
        // dialog, but only when the caller is not a sales document.
        bool flag2 = !IstVerkaufsbelegeAufrufer && Lieferantenkatalog.EinkaufspreisVorschlagen(geschäftspartner, pos.ArtikelID, pos.LieferantenartikelID);
        if (rabatts.Rabatte.Length != 0 | flag2 || PreisfindungsDialogErzwingen)
        {
          // Target quantity for the price tiers, expressed in purchasing units when a selling unit
          // is selected. It stays 1 if the line has neither a supplier article nor a base article.
          decimal zielmenge1 = 1M;
          if (pos.Lieferantenartikel != null)
          {
            if (VerkaufsEinheitAusgewählt)
              zielmenge1 = Math.Round(tbMenge.Value / pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung, einrichtung.MengenangabenNKS);
            else
              zielmenge1 = tbMenge.Value;
          }
          else if (pos.BasisArtikel != null)
          {
            if (VerkaufsEinheitAusgewählt)
              zielmenge1 = Math.Round(tbMenge.Value / pos.BasisArtikel.FaktorEkZuLagerZurBerechnung, einrichtung.MengenangabenNKS);
            else
              zielmenge1 = tbMenge.Value;
          }
          // Without forcing, supplier price requests never open the dialog and end in the return
          // false below.
          if (PreisfindungsDialogErzwingen || beleg.BelegTyp != BelegTyp.Lieferantenpreisanfrage)
          {
            using (PreisfindungsDialog preisfindungsDialog = new PreisfindungsDialog(rabatts, pos, zielmenge1, IstVerkaufsbelegeAufrufer, beleg.Währung, false, onlyCurrentPricesTest, null))
            {
              // Currency and factor caching are switched on only while the dialog is open, and the
              // finally block switches them off again even if an exception occurs.
              Währung.CacheDataFromDB_Währung = true;
              Lieferantenkatalog.GetFaktorEkZuLager_Cache = true;
              try
              {
                // Tier scaling defaults are set here. num1 is the tier's quantity per price, num2
                // is the ratio of unit factors, and flag3 applies the line's own quantity per
                // price. They stay neutral unless a catalog tier is used without switching the
                // article.
                decimal num1 = 1M;
                decimal num2 = 1M;
                bool flag3 = false;
                if (preisfindungsDialog.ShowDialog(ParentForm) == DialogResult.OK)
                {
                  decimal num3 = 1M;
                  if (preisfindungsDialog.PreisListview.SelectedItems.Count != 0 && beleg.Währung.ID != preisfindungsDialog.Währung.ID)
                  {
                    // The exchange rate factor is the document rate divided by the price's rate,
                    // using 1 when that rate is zero, rounded to six places. Example: rates 1.0
                    // and 1.1 give 0.909091.
                    num3 = FMath.Round(beleg.Währung.FremdwährungsKurs / (preisfindungsDialog.Währung.FremdwährungsKurs != 0.0M ? preisfindungsDialog.Währung.FremdwährungsKurs : 1M), 6);
                    MessageBox.Show(this, Sprachtools.Translate("Der Artikel hat eine vom Beleg abweichende Währung ({0}).\rDiese Währung wird nun mit dem Faktor {1:n8} in die Belegwährung ({2}) umgerechnet.", preisfindungsDialog.Währung.Bezeichnung, num3, beleg.Währung.Bezeichnung), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                  }
                  if (pos.Lieferantenartikel == null && preisfindungsDialog.GewählteStaffel != null)
                  {
                    if (MessageBox.Show(this, Sprachtools.Translate("Sie haben Katalogartikeldaten ausgewählt. Soll der entsprechende Lieferantenkatalogartikel gezogen werden?"), Sprachtools.Translate("Zum Katalogartikel wechseln"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                      pos.PositionsTyp = PositionsTyp.Lieferantenartikel;
                      Lieferantenkatalog gewählteStaffel = preisfindungsDialog.GewählteStaffel;
                      pos.Lieferantenartikel = gewählteStaffel;
                      if (gewählteStaffel.Artikel != null)
                      {
                        pos.Version = gewählteStaffel.Artikel.BasisArtikel.Version;
                        pos.Zeichnungsnummer = gewählteStaffel.Artikel.BasisArtikel.Zeichnungsnummer;
                      }
                      else
                      {
                        pos.Version = "";
                        pos.Zeichnungsnummer = "";
                      }
                      tbBez1.Text = gewählteStaffel.Bezeichnung1;
                      tbBez2.Text = gewählteStaffel.Bezeichnung2;
                      tbArtikelnummer2.Text = pos.ArtikelNummer2;
                      if (this is ArtikelAuswahlDialog artikelAuswahlDialog)
                      {
                        artikelAuswahlDialog.cbEinkaufKonsignation.Checked = gewählteStaffel.EinkaufKonsignation;
                        artikelAuswahlDialog.cbVerkaufKonsignation.Checked = gewählteStaffel.VerkaufKonsignation;
                      }
                      decimal val2 = tbMenge.Value;
                      // After switching to the catalog article, a quantity in storage units is
                      // recalculated into the new article's unit and written back. A quantity in
                      // selling units is only divided for the minimum check below.
                      if (!flag1)
                      {
                        decimal num5 = 1M;
                        if (BelegTypen.IsEinkaufbeleg(belegTyp))
                        {
                          if (!flag1)
                            num5 = pos.BasisArtikel.FaktorEkZuLagerZurBerechnung / pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung;
                        }
                        else if (!flag1)
                          num5 = 1M / pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung;
                        val2 = Math.Round(val2 * num5, einrichtung.MengenangabenNKS);
                        tbMenge.Value = val2;
                      }
                      else
                        val2 = Math.Round(val2 / pos.EinheitUmrechnungsFaktorZurBerechnung, einrichtung.MengenangabenNKS);
                      if (pos.Lieferantenartikel.MinBestellmenge > val2 && MessageBox.Show(this, Sprachtools.Translate("Die Mindestbestellmenge von {0} {1} wurde unterschritten, Sie sollten die Menge entsprechend erhöhen!", pos.Lieferantenartikel.MinBestellmenge, pos.Lieferantenartikel.WaWiEinheit.Bezeichnung), Sprachtools.Translate("Mindestbestellmenge unterschritten"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                        tbMenge.Value = flag1 ? pos.Lieferantenartikel.MinBestellmenge * pos.EinheitUmrechnungsFaktorZurBerechnung : pos.Lieferantenartikel.MinBestellmenge;
                      // loading is set while the unit selection is rebuilt for the new article.
                      loading = true;
                      CobEinheitFestlegen(CobEinheitSperren);
                      loading = false;
                    }
                    else
                    {
                      // The user kept the current article but chose catalog tier data, so the
                      // price is rescaled from the tier's units. Example for a purchase document:
                      // base factor 1, tier factor 10 and tier quantity per price 100 turn a tier
                      // price of 500 into 500 × 0.1 / 100 = 0.5 before flag3 applies
                      // pos.MengeProPreis.
                      if (pos.Artikel != null)
                        num2 = (BelegTypen.IsEinkaufbeleg(belegTyp) ? pos.BasisArtikel.FaktorEkZuLagerZurBerechnung : 1M) / preisfindungsDialog.GewählteStaffel.FaktorEkZuLagerZurBerechnung;
                      num1 = BelegTypen.IsEinkaufbeleg(belegTyp) ? preisfindungsDialog.GewählteStaffel.MengeProPreis : 1M;
                      flag3 = true;
                    }
                  }
                  PreisProAktualisieren();
                  // The net price after the absolute discount is converted to the document
                  // currency first. In gross documents the tax of the line's tax key is then
                  // added, and only after that are the unit scalings applied.
                  decimal num6 = preisfindungsDialog.EinzelpreisOhneRabatte - preisfindungsDialog.RabattAbsolut;
                  if (num3 != 1M)
                    num6 = FMath.Round(num6 * num3, 6);
                  if (beleg.BruttoNetto == BruttoNetto.Brutto)
                    pos.EinzelPreis = FMath.NettoSteuernAufschlagen(num6, pos.Steuerschlüssel.Steuersatz);
                  else
                    pos.EinzelPreis = num6;
                  pos.EinzelPreis *= num2 / num1;
                  if (flag3)
                    pos.EinzelPreis *= pos.MengeProPreis;
                  // If no tier was chosen, the price is multiplied up to the supplier article's
                  // purchasing unit. If a different catalog entry was chosen, the price is
                  // converted by the ratio of the two entries' factor and quantity-per-price
                  // products.
                  if (preisfindungsDialog.GewählteStaffel == null && pos.Lieferantenartikel != null)
                    pos.EinzelPreis *= pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung * (BelegTypen.IsEinkaufbeleg(belegTyp) ? pos.Lieferantenartikel.MengeProPreis : 1M);
                  else if (preisfindungsDialog.GewählteStaffel != null && pos.Lieferantenartikel != null && preisfindungsDialog.GewählteStaffel.ID != pos.Lieferantenartikel.ID)
                    pos.EinzelPreis *= (BelegTypen.IsEinkaufbeleg(belegTyp) ? pos.Lieferantenartikel.MengeProPreis : 1M) * pos.Lieferantenartikel.FaktorEkZuLagerZurBerechnung / ((BelegTypen.IsEinkaufbeleg(belegTyp) ? preisfindungsDialog.GewählteStaffel.MengeProPreis : 1M) * preisfindungsDialog.GewählteStaffel.FaktorEkZuLagerZurBerechnung);
                  katalogartikel = preisfindungsDialog.KatalogArtikel;
                  // The displayed unit price is per selling unit when one is selected, so the
                  // stored price is divided by the conversion factor and by the quantity per
                  // price.
                  tbEinzelpreis.Value = beleg.WertAnzeigen(pos.bVerkaufseinheitAusgewählt ? pos.EinzelPreis / pos.EinheitUmrechnungsFaktorZurBerechnung / pos.MengeProPreis : pos.EinzelPreis, beleg.NksPreise, null);
                  // The discount field shows the surcharge/discount factor as a percentage.
                  // Example: a factor of 0.9 is shown as 10.
                  tbRabatt.Value = (1M - preisfindungsDialog.ZuUndAbschlagsfaktor) * 100M;
                  // If the chosen price came from a supplier price request, that request's BelegID
                  // is looked up by document number and type and stored as the line's source. An
                  // empty result leaves the source unchanged.
                  if (preisfindungsDialog.PreisListview.SelectedItems.Count > 0 && ((Rabatt) preisfindungsDialog.PreisListview.SelectedItems[0].Tag).QuellBelegTyp == BelegTyp.Lieferantenpreisanfrage)
                  {
                    DB_Connection datenbankverbindung = User.Current.Datenbankverbindung;
                    string sql = "SELECT BelegID FROM EinkaufBeleg WHERE Belegnummer=" + ((Rabatt) preisfindungsDialog.PreisListview.SelectedItems[0].Tag).PreisQuelle.ToString() + " AND BelegTyp=" + ((int) BelegTyp.Lieferantenpreisanfrage).ToString();
                    string text = datenbankverbindung.gettext(sql);
                    if (!string.IsNullOrEmpty(text))
                      pos.QuellBelegIdOhneQuellbeleg = text;
                  }
                  // The applied price and discount now count as unedited.
                  einzelpreisGeändert = false;
                  rabattGeändert = false;
                }
              }
              finally
              {
                Währung.CacheDataFromDB_Währung = false;
                Lieferantenkatalog.GetFaktorEkZuLager_Cache = false;
              }
              return true;
            }
          }
        }
        return false;
      }
      catch (Exception ex)
      {
        ZephirEvents.Notification(ex.Message);
        return false;
      }
      finally
      {
        // Set even after an exception, so a failing calculation is not retried automatically.
        rabattBerechnet = true;
        Cursor = cursor;
      }
    }

    /// <summary>
    /// The cost price is the unit price for a quantity of 1 and a quantity per price of 1, less the
    /// manufacturer discount. It is skipped while the field has focus or is protected, and when the
    /// unit price is zero.
    /// </summary>
    protected void Selbstkostenberechnen()
    {
      if (!KonditionsartikelAusgewählt || !SelbstkostenpreisBerechnen || tbSelbstkostenPreis.Protected || tbSelbstkostenPreis.Focused || !IstVerkaufsbelegeAufrufer || tbEinzelpreis.Value == 0.0M)
        return;
      decimal einzelpreis = tbEinzelpreis.Value;
      // The manufacturer discount is ignored when the line has an article whose base article does
      // not allow a line discount.
      decimal herstellerRabatt = pos.Artikel != null && !pos.BasisArtikel.PositionsRabatt ? 0.0M : tbHerstellerrabatt.Value;
      decimal mengeProPreis = 1M;
      // herstellerrabattBerechnen is false only while the cost price field is set.
      herstellerrabattBerechnen = false;
      tbSelbstkostenPreis.Value = Belege.Base.Belege.PositionsGesamtpreisBerechnen(einzelpreis, 1M, mengeProPreis, herstellerRabatt, beleg.NksPreise, pos.bVerkaufseinheitAusgewählt);
      herstellerrabattBerechnen = true;
    }

    protected void ShowLager(bool Show)
    {
      laLager.Visible = Show;
      laLagerPlatz.Visible = Show;
      ucLagerPicker.Visible = Show;
      // The storage picker accepts an empty value whether it is being shown or hidden.
      ucLagerPicker.AllowEmpty = true;
      cobLagerplatz.Visible = Show;
    }

    protected void ShowObjekte(bool Show)
    {
      if (Show)
      {
        // The tab is added only if it is missing, so repeated calls do not duplicate it. Hiding it
        // also selects the first tab.
        if (tabControl.TabPages.Contains(tabPageObjekte))
          return;
        tabControl.TabPages.Add(tabPageObjekte);
      }
      else
      {
        tabControl.TabPages.Remove(tabPageObjekte);
        tabControl.SelectedIndex = 0;
      }
    }

    protected void ShowGebinde(bool Show)
    {
      if (Show)
      {
        // Same add-once and reset-to-first-tab handling as for the objects tab.
        if (tabControl.TabPages.Contains(tabPageGebinde))
          return;
        tabControl.TabPages.Add(tabPageGebinde);
      }
      else
      {
        tabControl.TabPages.Remove(tabPageGebinde);
        tabControl.SelectedIndex = 0;
      }
    }
  }
}
