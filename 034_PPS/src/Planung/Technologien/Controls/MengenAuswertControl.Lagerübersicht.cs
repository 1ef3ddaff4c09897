/*
 * Builds the stock overview rows of the quantity evaluation control in three ways.
 * MaterialLagerÜbersichtinTreeListView merges the prepared entries in mattlv by article and stock,
 * converts their quantities to the PPS unit and adds them under one material node of tlvLager with
 * coverage colours. MaterialStückliste sums the material and technology sub-positions of one
 * production order position into a table keyed by VariantenID and keeps direct articles as
 * separate list entries. ShowLagerÜbersicht consumes the materialien and baugruppen lists, merges
 * repeated entries, fetches stock info through a table shared for the pass and hands each row to
 * CreateAnzeige.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using PPS.PPSUtils;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.ZephirEinrichtung;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Einrichtung;

namespace PPS.Planung.Technologien.Controls
{
  public partial class MengenAuswertControl : ZephirUserControl, IProtectableControl, IEmptyableControl
  {
    #region Methoden
    /// <summary>
    /// Works in two phases. First mattlv is condensed into neuertaTeiV so that each stock-kept
    /// article per stock appears once, with summed quantities and weighted percentages. Then one
    /// child row per condensed entry is added under a new root node. Entries are stored by
    /// reference, so the merging and the later unit conversion change the objects held in mattlv.
    /// </summary>
    private void MaterialLagerÜbersichtinTreeListView()
    {
      // Used only as a list here: Count, the indexer, Add and index assignment collect the
      // condensed entries.
      MaterialClassforTreeListView neuertaTeiV = new MaterialClassforTreeListView();

      //Für jede Position einen Arrayeintrag mit Zusatzdaten anlegen
      for (int i = 0; i < mattlv.Count; i++)
      {
        //Prüfen, ob der Artikel im Array schon erfasst ist
        //wenn ja, dann die Daten hinzaddieren, wenn Pos. Nr gleich(kein
        //Direktartikel)
        //Ansonsten einen neuen Eintrag für jede disponierte Position anlegen
        bool istSchonInArray = false;
        // Index of the last non-direct entry in neuertaTeiV with the same ArtikelNummer and
        // LagerID; it is read only when istSchonInArray is true.
        int posImArray = 0;
        // Direct articles already in neuertaTeiV are never matched here, so only non-direct
        // entries act as merge targets.
        for (int j = 0; j < neuertaTeiV.Count; j++)
        {
          if (neuertaTeiV[j] != null)
          {
            MaterialClassforTreeListView maTV = (MaterialClassforTreeListView)neuertaTeiV[j];
            //Überprüfen ob der Artikel Bestandsführend ist
            //Wenn nicht dann einzeln hinzufügen
            if (!maTV.isDirektArtikel)
            {
              //Wenn Position in Array ist dann Positionen verändern  
              if (maTV.ArtikelNummer == ((MaterialClassforTreeListView)mattlv[i]).ArtikelNummer &&
                  maTV.LagerID == ((MaterialClassforTreeListView)mattlv[i]).LagerID)
              {
                // These two steps set both entries to the earlier DateDisponiert, so the merged
                // row shows the first planned date; for example, day 12 and day 5 both become day
                // 5.
                if (maTV.DateDisponiert > ((MaterialClassforTreeListView)mattlv[i]).DateDisponiert)
                  maTV.DateDisponiert = ((MaterialClassforTreeListView)mattlv[i]).DateDisponiert;
                if (((MaterialClassforTreeListView)mattlv[i]).DateDisponiert > maTV.DateDisponiert)
                  ((MaterialClassforTreeListView)mattlv[i]).DateDisponiert = maTV.DateDisponiert;

                istSchonInArray = true;
                // If several entries match, the last one found is used as the merge target.
                posImArray = j;
              }
            }
          }
        }

        // Sonst den ersten Eintrag des Artikels als Archetyp 
        // Für jede disponierte Position einen Eintrag hinzufügen
        if (!istSchonInArray)
        {
          //Fall 1 der listenführenden Stelle: Kein Eintrag
          neuertaTeiV.Add(mattlv[i]);
        }
        else
        {
          //2. Fall das der Artikel schon im Array befindlich ist.
          //Überprüfen ob der Artikel Bestandsführend ist.Wenn nicht dann die Einträge einzeln eintragen
          MaterialClassforTreeListView maTV = mattlv[i] as MaterialClassforTreeListView;
          // A direct article reaches this branch only when a non-direct entry with its article
          // number and stock already exists. It is then kept as its own row instead of being
          // summed.
          if (maTV.isDirektArtikel)
          {
            // Direct articles with TechPosID 0 are not added in this branch. Others are added once
            // per Nummer, Bezeichnung and TechPosID, so repeats of the same technology position
            // collapse into one row.
            if (maTV.TechPosID != 0)
            {
              istSchonInArray = false;
              for (int j = 0; j < neuertaTeiV.Count; j++)
              {
                MaterialClassforTreeListView special = neuertaTeiV[j] as MaterialClassforTreeListView;
                if ((special.Nummer == maTV.Nummer) &&
                    (special.Bezeichnung == maTV.Bezeichnung) &&
                    (special.TechPosID == maTV.TechPosID))
                {
                  istSchonInArray = true;
                  break;
                }
              }
              if (!istSchonInArray)
                neuertaTeiV.Add(maTV);
            }
          }
          else
          {
            if (posImArray <= neuertaTeiV.Count)
            {
              //Wenn der Eintrag aus dem Array ein Direktartikel ist, hinzufügen des eintrags aus der Liste
              MaterialClassforTreeListView special = neuertaTeiV[posImArray] as MaterialClassforTreeListView;
              if (special.isDirektArtikel)
              {
                neuertaTeiV.Add(special);
              }
              else
              {
                //kumulieren der Menge
                if (special.LagerEntnommen.AktEinheit.Kategorie == maTV.LagerEntnommen.AktEinheit.Kategorie)
                  special.LagerEntnommen = special.LagerEntnommen + maTV.LagerEntnommen;

                //kummulieren Gesamtbenötigung
                WertEinheit zwSumme = special.LagerBenötigtPPSEinheit + maTV.LagerBenötigtPPSEinheit;

                // The percentages are weighted by need. Skipping a zero sum avoids dividing by
                // zero and leaves the target's percentages unchanged. Example: a target at 100 %
                // of 30 needed and a new entry at 50 % of 10 needed give (3000 + 500) / 40 = 87.5
                // %.
                if (zwSumme.Wert > 0)
                {
                  //Berechnung des neuen Prozentwertes, hierfür wird der Anteil an
                  //Benötigung bzw. die gewichtung gewonnen
                  //Es wird zusätzlich überprüft, ob überhaupt irgendwo eine Benötigung vorhanden ist.
                  WertEinheit prozSpecial = ((special.LagerProzWert * special.LagerBenötigtPPSEinheit) +
                    (maTV.LagerProzWert * maTV.LagerBenötigtPPSEinheit)) / zwSumme;

                  special.LagerProzWert = prozSpecial.Wert;

                  prozSpecial = ((special.LagerProzWertBestelltVerfügt * special.LagerBenötigtPPSEinheit) +
                    (maTV.LagerProzWertBestelltVerfügt * maTV.LagerBenötigtPPSEinheit)) / zwSumme;

                  special.LagerProzWertBestelltVerfügt = prozSpecial.Wert;
                }

                // The need is added only after both percentages are computed, because the
                // weighting above uses the target's need from before the merge. With differing
                // unit categories the need is not added, although it did enter zwSumme.
                if (special.LagerBenötigtPPSEinheit.AktEinheit.Kategorie == maTV.LagerBenötigtPPSEinheit.AktEinheit.Kategorie)
                  special.LagerBenötigtPPSEinheit = special.LagerBenötigtPPSEinheit + maTV.LagerBenötigtPPSEinheit;

                neuertaTeiV[posImArray] = special;
              }
            }
          }
        }
      }

      //mit den Listenpositionen das TreeListView füllen
      tlvAnsicht.Empty();
      // Root node for all material rows. Its columns hold only the label and the material type,
      // and the rows below go into its Items.
      TreeListViewItem tlviMaterial = new TreeListViewItem(new string[tlvLager.Columns.Count], false);
      tlviMaterial.ImageIndex = 1;
      tlviMaterial.SubItems[chLagerBez.Index].Text = Sprachtools.Translate("Materialauflistung");
      tlviMaterial.SubItems[chLagerTyp.Index].Text = FAPositionsTyp.Material.Bezeichnung;

      for (int i = 0; i < neuertaTeiV.Count; i++)
      {
        if (neuertaTeiV[i] != null)
        {
          MaterialClassforTreeListView maTV = neuertaTeiV[i] as MaterialClassforTreeListView;
          TreeListViewItem tlviGefunden = new TreeListViewItem(new string[tlvLager.Columns.Count], false);
          // Tag keeps the condensed entry, so the row can be traced back to it.
          tlviGefunden.Tag = maTV;
          tlviGefunden.SubItems[chLagerBez.Index].Text = maTV.MatBez;
          tlviGefunden.SubItems[chLagerBez2.Index].Text = maTV.Bezeichnung2;

          tlviGefunden.SubItems[chLagerNummer.Index].Text = maTV.ArtikelNummer;
          tlviGefunden.SubItems[chLagerNummer2.Index].Text = maTV.ArtikelNummer2;
          tlviGefunden.SubItems[chLagerTyp.Index].Text = maTV.LagerTyp;
          tlviGefunden.SubItems[chLagerZeichnNr.Index].Text = maTV.Zeichnungsnummer;
          tlviGefunden.SubItems[chLagerVersion.Index].Text = maTV.Version;
          tlviGefunden.SubItems[chLagerLagerNummer.Index].Text = maTV.LagerNummer;
          tlviGefunden.SubItems[chLagerLagerBez.Index].Text = maTV.LagerBezeichnung;
          // DateTime.MaxValue marks an entry without a planned date and leaves the date column
          // empty.
          if (maTV.DateDisponiert < DateTime.MaxValue)
            tlviGefunden.SubItems[chLagerDatum.Index].Text = maTV.DateDisponiert.ToShortDateString();

          // The format string takes its decimal count from the PPS quantity setting; for example,
          // a setting of 3 gives "n3".
          if (maTV.Vorlaufbestellung != null)
            tlviGefunden.SubItems[chLagerWBZ.Index].Text = maTV.Vorlaufbestellung.ToString(
              "n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());

          // A Liefertermin equal to DateTime(0), the default value, counts as not set and leaves
          // the column empty.
          if (maTV.Liefertermin != new DateTime(0))
            tlviGefunden.SubItems[chLagerLieferdatum.Index].Text = maTV.Liefertermin.ToShortDateString();

          // Conversion to the PPS unit needs both a unit and a positive factor; otherwise the
          // values are shown in their stored units. With a different unit category the value is
          // multiplied by FaktorLagerZuPPS and relabelled, so 4 with factor 2.5 becomes 10 in the
          // PPS unit. Within one category, GetConverted changes only the unit. The converted
          // values replace those on the entry.
          if ((maTV.PPSEinheit != null) && maTV.FaktorLagerZuPPS > 0)
          {
            //nötigt, sonst gibt es bei der NKS Anzeige eine kleine Ungenauigkeit
            if (maTV.LagerEntnommen.AktEinheit.Kategorie.Bezeichnung != maTV.PPSEinheit.Kategorie.Bezeichnung)// (EnumBezeichnung)
              maTV.LagerEntnommen = new WertEinheit(maTV.LagerEntnommen.Wert * maTV.FaktorLagerZuPPS, maTV.PPSEinheit);
            else if (maTV.LagerEntnommen.AktEinheit.Bezeichnung != maTV.PPSEinheit.Bezeichnung)
              maTV.LagerEntnommen = maTV.LagerEntnommen.GetConverted(maTV.PPSEinheit);

            // Same conversion for the needed quantity, so both columns appear in the PPS unit.
            if (maTV.LagerBenötigtPPSEinheit.AktEinheit.Kategorie.Bezeichnung != maTV.PPSEinheit.Kategorie.Bezeichnung)// (EnumBezeichnung)
              maTV.LagerBenötigtPPSEinheit = new WertEinheit(maTV.LagerBenötigtPPSEinheit.Wert * maTV.FaktorLagerZuPPS, maTV.PPSEinheit);
            else if (maTV.LagerBenötigtPPSEinheit.AktEinheit.Bezeichnung != maTV.PPSEinheit.Bezeichnung)
              maTV.LagerBenötigtPPSEinheit = maTV.LagerBenötigtPPSEinheit.GetConverted(maTV.PPSEinheit);
          }

          // Shows the quantities after the unit conversion above.
          tlviGefunden.SubItems[chLagerEntnommen.Index].Text = Format.NKSMinAnzeigeWE(maTV.LagerEntnommen);
          tlviGefunden.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(maTV.LagerBenötigtPPSEinheit);

          bool specialCase = false;
          // Stock columns are filled only for stock-kept, non-direct entries, and their figures
          // get the PPS unit name appended.
          if (!maTV.isDirektArtikel && maTV.isBestandführung)
          {
            tlviGefunden.SubItems[chLagerStandard.Index].Text = Format.NKSMinAnzeige(maTV.Lagerstandard) + " " + maTV.PPSEinheit.ToString();
            tlviGefunden.SubItems[chLagerGesamt.Index].Text = Format.NKSMinAnzeige(maTV.Lagergesamt) + " " + maTV.PPSEinheit.ToString();
            // For customer-provided material, the reserved, disposed and ordered columns show "-",
            // and the type column gets the translated "KB" marker.
            if (maTV.isKundenbeistellung)
            {
              tlviGefunden.SubItems[chLagerReserviert.Index].Text = "-";
              tlviGefunden.SubItems[chLagerVerfügt.Index].Text = "-";
              tlviGefunden.SubItems[chLagerBestellt.Index].Text = "-";
              tlviGefunden.SubItems[chTyp.Index].Text = tlviGefunden.SubItems[chTyp.Index].Text + " (" + Sprachtools.Translate("KB") + ")";
            }
            else
            {
              tlviGefunden.SubItems[chLagerReserviert.Index].Text = Format.NKSMinAnzeige(maTV.Lagerreserviert) + " " + maTV.PPSEinheit.ToString();
              tlviGefunden.SubItems[chLagerVerfügt.Index].Text = Format.NKSMinAnzeige(maTV.Lagerverfügt) + " " + maTV.PPSEinheit.ToString();
              tlviGefunden.SubItems[chLagerBestellt.Index].Text = Format.NKSMinAnzeige(maTV.Lagerbestellt) + " " + maTV.PPSEinheit.ToString();
            }
            // Coverage is judged only when a target quantity exists. Image 2 marks a percentage of
            // at least 100, and image 3 anything lower.
            if (maTV.LagerSollMenge > 0)
            {
              //Vorausgewählte Bildart wird hier überschrieben, ist bzw. war bei Erstentwicklung
              //ein bestehendes Feature.
              tlviGefunden.ImageIndex = maTV.LagerProzWert >= (decimal)100.0 ? 2 : 3;

              tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].Tag = maTV.ToolTip;
              // The displayed percentage is clamped to the range 0 to 100; for example, 130 shows
              // "100,00 %" and -5 shows "0,00 %".
              if (maTV.LagerProzWert <= 100 && maTV.LagerProzWert >= 0)
                tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("{0} %", maTV.LagerProzWert.ToString("n2"));
              else if (maTV.LagerProzWert > 100)
                tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("100,00 %");
              else if (maTV.LagerProzWert < 0)
                tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("0,00 %");
              // specialCase marks a disagreement between current coverage and coverage that
              // includes orders and dispositions: either the cell shows less than 100 % but
              // inflows cover the need, or it shows 100 % but the need will not stay covered. This
              // check and the later ones compare the shown text with the literal "100,00 %", so
              // they depend on Translate returning that text unchanged.
              if ((tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].Text != "100,00 %" &&
                   maTV.LagerProzWertBestelltVerfügt > (decimal)99.99999) ||
                  (tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].Text == "100,00 %" &&
                   maTV.LagerProzWertBestelltVerfügt < (decimal)99.99999))
              {
                specialCase = true;
              }
            }
            else
            {
              // Without a target quantity, the whole row takes the colour configured for taken
              // material.
              PPSTreeListViewUtils.SetTreeListViewItemColor(tlviGefunden, aktPPSEintrichtung.FarbeEntnommenesMaterial);
            }
          }
          else
          {
            //nicht bestandsf.
            tlviGefunden.SubItems[chLagerStandard.Index].Text = "-";
            tlviGefunden.SubItems[chLagerGesamt.Index].Text = "-";
            // For non-stock entries, direct articles get "-" as their percentage, and all other
            // non-stock entries count as fully available.
            if (maTV.isDirektArtikel)
            {
              tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].Text = "-";
            }
            else
            {
              tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].Text = Sprachtools.Translate("100,00 %");
            }
            tlviGefunden.SubItems[chLagerReserviert.Index].Text = "-";
            tlviGefunden.SubItems[chLagerVerfügt.Index].Text = "-";
            tlviGefunden.SubItems[chLagerBestellt.Index].Text = "-";
            tlviGefunden.SubItems[chLagerLagerNummer.Index].Text = "-";
            tlviGefunden.SubItems[chLagerLagerBez.Index].Text = "-";
            tlviGefunden.ImageIndex = 4;
          }
          // The percentage cell is coloured only for non-direct entries with a target quantity.
          // This includes non-stock ones, which show 100 % and therefore turn green.
          if (!maTV.isDirektArtikel && maTV.LagerSollMenge > 0)
          {
            // Yellow cells get an explanatory text placed before the entry's tooltip. The text is
            // chosen by whether the cell shows 100 %, and both variants name the planned
            // withdrawal date.
            if (specialCase)
            {
              if (tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].Text == "100,00 %")
                tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].Tag = Sprachtools.Translate("Das Material ist momentan vorhanden. Bis zum\r\n" +
                  "Entnahmetermin ({0}) werden aber mehr\r\nLagerentnahmen als Wareneingänge erwartet.\r\n", maTV.DateDisponiert.ToShortDateString()) + maTV.ToolTip;
              else
                tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].Tag = Sprachtools.Translate("Momentan gibt es nicht genügend Material auf\r\n" +
                  "Lager.Bis zum Entnahmetermin ({0}) werden\r\naber noch ausreichend Wareneingänge erwartet.\r\n", maTV.DateDisponiert.ToShortDateString()) + maTV.ToolTip;
              tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.Yellow;
            }
            else if (tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].Text != "100,00 %")
            {
              // Red means less than full current coverage, with no expected relief from inflows.
              tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.Red;
            }
            else
            {
              tlviGefunden.SubItems[chLagerVerfügbarProzent.Index].BackColor = Color.LightGreen;
            }
          }

          tlviMaterial.Items.Add(tlviGefunden);
        }
      }
      // The root node is added to tlvLager even when no entries exist, which gives an empty
      // material node.
      tlvLager.Items.Add(tlviMaterial);
    }
    /// <summary>
    /// Collects quantities for the immediate sub-positions of FAP without recursing into deeper
    /// levels. Stock-kept material and technology positions are summed per VariantenID in HTable,
    /// and direct articles are appended to DirektArtikel one by one. Sub-positions of other types,
    /// and positions for which GetMatZuordnungsBase returns null, are skipped.
    /// </summary>
    private void MaterialStückliste(Hashtable HTable, ArrayList DirektArtikel, FertigungsauftragPosition FAP)
    {
      // Sorting reorders FAP.UnterPositionen itself. It also sets the order in which DirektArtikel
      // is filled and which position's descriptions are written last for a key.
      FAP.UnterPositionen.Sort(new FertigungsauftragPositionComparer());
      foreach (FertigungsauftragPosition f in FAP.UnterPositionen)
      {
        WertEinheit tWeFapSollMenge;
        if (f.Typ == FAPositionsTyp.Material)
        {
          MatZuordnungBase mZ = GetMatZuordnungsBase(f);
          if (mZ != null)
          {
            MaterialPosition matPos = mZ as MaterialPosition;

            WertEinheit varMenge; //(Bestimmte) verbrauchte Menge
            WertEinheit geplFix; //Geplante Durchschn. Menge
            WertEinheit erwAusschuss; //Erwarteter Ausschuss

            // Fills the consumed quantity, planned average, expected scrap and target quantity of
            // this position; tWeFapSollMenge is declared outside the branches and is set only by
            // this call.
            BerechneMaterialMengen(mZ, f, out varMenge, out geplFix, out erwAusschuss, out tWeFapSollMenge);
            string bez2 = "";
            string znr = "";
            string vers = "";
            string artnr2 = "";
            // Any exception while reading article data is ignored, so missing data leaves the
            // empty-string defaults.
            try
            {
              if (matPos.Artikel != null)
              {
                bez2 = matPos.Artikel.Beschreibung;
                artnr2 = matPos.Artikel.Artikelnummer2;
                if (matPos.Artikel.BasisArtikel != null)
                {
                  znr = matPos.Artikel.BasisArtikel.Zeichnungsnummer;
                  vers = matPos.Artikel.BasisArtikel.Version;
                }
              }
            }
            catch
            {
            }
            // Direct articles are never merged; each such position becomes its own entry.
            if (matPos != null && matPos.IsDirektArtikel)
            {
              DirektArtikel.Add(new MengenStruct(f.Typ, matPos.PrintNummer, artnr2, matPos.PrintBezeichnung, bez2,
                                                 varMenge, geplFix, erwAusschuss, tWeFapSollMenge, znr, vers));
            }
            else
            {
              // A VariantenID that is already present takes the accumulating branch instead of
              // Add, which throws ArgumentException for an existing key. Material and technology
              // positions share this key space, so both kinds can meet here.
              if (HTable.ContainsKey(mZ.VariantenID))
              {
                MengenStruct m = (MengenStruct)HTable[mZ.VariantenID];
                m.varMenge += varMenge;
                m.geplantFix += geplFix;
                m.erwAusschuss += erwAusschuss;
                m.weFapSollMenge += tWeFapSollMenge;
                m.Bezeichnung2 = bez2;
                m.ZeichnungsNr = znr;
                m.Version = vers;
              }
              else
              {
                MengenStruct m = new MengenStruct(f.Typ, matPos.PrintNummer, artnr2, matPos.PrintBezeichnung, bez2,
                  varMenge, geplFix, erwAusschuss, tWeFapSollMenge, znr, vers);
                HTable.Add(mZ.VariantenID, m);
              }
            }
          }
        }
        else if (f.Typ == FAPositionsTyp.Technologie)
        {
          MatZuordnungBase mZ = GetMatZuordnungsBase(f);
          if (mZ != null)
          {
            BaugruppenPosition gp = mZ as BaugruppenPosition;

            WertEinheit varMenge; //(Bestimmte) verbrauchte Menge
            WertEinheit geplFix; //Geplante Durchschn. Menge
            WertEinheit erwAusschuss; //Erwarteter Ausschuss

            string bez2 = "";
            string znr = "";
            string vers = "";
            string nummer2 = "";
            try
            {
              // The drawing number and version come from the sub-order of this position when one
              // exists, and otherwise from the technology's base article. Errors are ignored and
              // leave the empty defaults.
              Fertigungsauftrag fav = f.FEAuftrag.GetUnterAuftrag(f);
              if (fav != null)
              {
                znr = fav.ZeichnungsNummer;
                vers = fav.Version;
              }
              else
              {
                znr = gp.Technologie.BasisArtikel.Zeichnungsnummer;
                vers = gp.Technologie.BasisArtikel.Version;
              }
              bez2 = gp.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
              nummer2 = gp.Artikel.Artikelnummer2;
            }
            catch
            {
            }

            BerechneMaterialMengen(mZ, f, out varMenge, out geplFix, out erwAusschuss, out tWeFapSollMenge);
            // Same accumulation by VariantenID as for material, using the assembly's number and
            // name for a new entry.
            if (HTable.ContainsKey(mZ.VariantenID))
            {
              MengenStruct m = (MengenStruct)HTable[mZ.VariantenID];
              m.varMenge += varMenge;
              m.geplantFix += geplFix;
              m.erwAusschuss += erwAusschuss;
              m.weFapSollMenge += tWeFapSollMenge;
              m.Bezeichnung2 = bez2;
              m.ZeichnungsNr = znr;
              m.Version = vers;
            }
            else
            {
              MengenStruct m = new MengenStruct(f.Typ, gp.Nummer, nummer2, gp.Bezeichnung, bez2,
                varMenge, geplFix, erwAusschuss, tWeFapSollMenge, znr, vers);
              HTable.Add(mZ.VariantenID, m);
            }

          }
        }
      }
    }
    /// <summary>
    /// Empties materialien and then baugruppen while building rows, so both must be refilled before
    /// another call. Each list is processed head first: the first item is removed, later matching
    /// items are removed and summed in, and one row per group is added to TLviParent.
    /// </summary>
    private void ShowLagerÜbersicht(TreeListViewItem TLviParent)
    {
      WertEinheit tMenge = null;
      WertEinheit tEntnommen = null;
      // Passed to every GetLagerInfo call of this pass, so all lookups in both loops share it.
      Hashtable materialcache = new Hashtable();
      while (materialien.Count > 0)
      {
        MatZuordnungBase mat = ((MatZuordnungBase)materialien[0]);
        materialien.RemoveAt(0);
        tMenge = mat.MengeKummuliert;
        tEntnommen = mat.EntnommenKummuliert;
        for (int i = 0; i < materialien.Count; i++)
        {
          MatZuordnungBase cm = ((MatZuordnungBase)materialien[i]);
          // Only VariantenID values above 1 are merged; items with smaller IDs always get their
          // own row. Example: items with IDs 7 (5 units), 3 and 7 (2 units) give a row for 7 with
          // 7 units and a separate row for 3.
          if (cm.VariantenID > 1 && cm.VariantenID == mat.VariantenID)
          {
            // i is decremented because RemoveAt shifts the next item into slot i, and that item
            // would otherwise be skipped.
            materialien.RemoveAt(i);
            i--;
            tMenge += cm.MengeKummuliert;
            tEntnommen += cm.EntnommenKummuliert;
          }
        }

        TreeListViewItem tlv = new TreeListViewItem(new string[tlvLager.Columns.Count], false);
        tlv.Tag = mat;
        if (mat is MaterialPosition)
        {
          //Material
          MaterialPosition matpos = mat as MaterialPosition;
          string bez2 = "";
          try
          {
            if (matpos.Artikel != null)
            {
              bez2 = matpos.Artikel.Beschreibung;
            }
          }
          catch
          {
          }
          tlv.SubItems[chLagerBez.Index].Text = matpos.PrintBezeichnung;
          tlv.SubItems[chLagerBez2.Index].Text = bez2;
          tlv.SubItems[chLagerNummer.Index].Text = matpos.PrintNummer;
          tlv.SubItems[chLagerTyp.Index].Text = FAPositionsTyp.Material.Bezeichnung;
          tlv.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(tMenge);
          // When there is no taken quantity, zero in the unit of the needed quantity is shown.
          tlv.SubItems[chLagerEntnommen.Index].Text = tEntnommen != null ? Format.NKSMinAnzeigeWE(tEntnommen) :
            Format.NKSMinAnzeigeWE(new WertEinheit(0.0M, tMenge.AktEinheit));

          LagerBereich lb = null;
          LagerInfoMAC lim = null;
          LagerInfoMAC lim2 = null;
          // Stock info is fetched only for stock-kept, non-direct items with a base article.
          // Otherwise lim, lim2 and lb stay null for CreateAnzeige.
          if (matpos.Artikel.BasisArtikel != null && matpos.Artikel.BasisArtikel.Bestandführung && !matpos.IsDirektArtikel)
          {
            lb = matpos.GetLagerBereich();
            // lim holds stock info for the position's warehouse, filtered by the customer-provided
            // flag and the current order ID (0 when there is no order). lim2 holds info without a
            // warehouse, except for customer-provided material, where lim is reused.
            lim = GetLagerInfo(matpos.Artikel.ID, lb.Lager, materialcache, matpos.IsKundenbeistellung, (aktFertigungsauftrag == null ? 0 : aktFertigungsauftrag.ID));
            lim2 = matpos.IsKundenbeistellung ? lim : GetLagerInfo(matpos.Artikel.ID, null, materialcache, false, 0);
          }
          // The last three arguments are passed empty, with new DateTime() as the date.
          CreateAnzeige(tlv, matpos, lim, lim2, lb, tMenge, null, new DateTime(), null);
        }
        else if (mat is BaugruppenPosition)
        {
          BaugruppenPosition gp = (mat) as BaugruppenPosition;
          tlv.SubItems[chLagerBez.Index].Text = gp.Bezeichnung;
          tlv.SubItems[chLagerBez2.Index].Text = gp.Bezeichnung2;
          tlv.SubItems[chLagerNummer.Index].Text = gp.Nummer;
          tlv.SubItems[chLagerTyp.Index].Text = FAPositionsTyp.Material.Bezeichnung;
          tlv.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(tMenge);
          tlv.SubItems[chLagerEntnommen.Index].Text = tEntnommen != null ? Format.NKSMinAnzeigeWE(tEntnommen) :
            Format.NKSMinAnzeigeWE(new WertEinheit(0.0M, tMenge.AktEinheit));

          LagerBereich lb = null;
          LagerInfoMAC lim = null;
          LagerInfoMAC lim2 = null;
          // Assemblies found in materialien are labelled as Material. Their stock info is looked
          // up by the default variant of the technology's base article, without the
          // customer-provided flag or an order ID.
          if (gp.Technologie.BasisArtikel.Bestandführung)
          {
            lb = gp.GetLagerBereich();
            lim = GetLagerInfo(gp.Technologie.BasisArtikel.DefaultVariante.ID, lb.Lager, materialcache, false, 0);
            lim2 = GetLagerInfo(gp.Technologie.BasisArtikel.DefaultVariante.ID, null, materialcache, false, 0);
          }
          CreateAnzeige(tlv, gp, lim, lim2, lb, tMenge, null, new DateTime(), null);
        }
        TLviParent.Items.Add(tlv);
      }
      // Assemblies are grouped by Technologie.Nummer, with no ID threshold, and their rows show no
      // taken quantity.
      while (baugruppen.Count > 0)
      {
        BaugruppenPosition gp = (BaugruppenPosition)baugruppen[0];
        baugruppen.RemoveAt(0);
        tMenge = gp.MengeKummuliert;
        for (int i = 0; i < baugruppen.Count; i++)
        {
          if (((BaugruppenPosition)baugruppen[i]).Technologie.Nummer == gp.Technologie.Nummer)
          {
            // gp moves to each merged item, so the row's Tag, texts and stock lookup come from the
            // last match, while tMenge holds the sum for the whole group.
            gp = (BaugruppenPosition)baugruppen[i];
            baugruppen.RemoveAt(i);
            i--;
            tMenge += gp.MengeKummuliert;
          }
        }

        TreeListViewItem tlv = new TreeListViewItem(new string[tlvLager.Columns.Count], false);
        tlv.Tag = gp;
        tlv.SubItems[chLagerBez.Index].Text = gp.Bezeichnung;
        tlv.SubItems[chLagerBez2.Index].Text = gp.Bezeichnung2;
        tlv.SubItems[chLagerNummer.Index].Text = gp.Nummer;
        tlv.SubItems[chLagerTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
        tlv.SubItems[chLagerBenötigt.Index].Text = Format.NKSMinAnzeigeWE(tMenge);

        LagerBereich lb = null;
        LagerInfoMAC lim = null;
        LagerInfoMAC lim2 = null;
        if (gp.Technologie.BasisArtikel.Bestandführung)
        {
          lb = gp.GetLagerBereich();
          lim = GetLagerInfo(gp.Technologie.BasisArtikel.DefaultVariante.ID, lb.Lager, materialcache, false, 0);
          lim2 = GetLagerInfo(gp.Technologie.BasisArtikel.DefaultVariante.ID, null, materialcache, false, 0);
        }
        // Same call as for materials, with the summed need of the group.
        CreateAnzeige(tlv, gp, lim, lim2, lb, tMenge, null, new DateTime(), null);
        TLviParent.Items.Add(tlv);
      }
    }

    #endregion
  }
}
