/*
 * Fills the rows of the control's two tree lists for a technology or a production order, one row
 * per position. InitAuswahl stores the technology, top-level quantity and order and calls Empty on
 * both tree lists. With an order it hands off to FertigungsauftragAnzeigen; otherwise it builds a
 * root row for the technology and passes it to the Create/Show methods for the chosen
 * MengenAuswertArt. FillStrukturStückListeItem fills a row according to the position type and
 * passes material and assembly assignments to FillStrukturListenMaterialItem, which gets the
 * quantities from BerechneMaterialMengen. GetDispoDate reads a disposition date from the hashtable
 * it is given, or works one out and caches it there.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;


using DatabaseLibrary;


using PPS.Enumerations;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WindowsControlLibrary.BaseControls;


namespace PPS.Planung.Technologien.Controls
{
	public partial class MengenAuswertControl : WindowsControlLibrary.Base.ZephirUserControl, WindowsControlLibrary.IProtectableControl, WindowsControlLibrary.BaseControls.IEmptyableControl
	{
		#region Stückliste

    /// <summary>
    /// Returns whether the row is worth keeping. For a technology position it is true if the
    /// assembly fill succeeded or the row already has children. For a work step it is true only if
    /// children exist. For a material position it returns the result of
    /// FillStrukturListenMaterialItem, and for any other type it returns false.
    /// </summary>
    private bool FillStrukturStückListeItem(TreeListViewItem TLvi, PPS.Fertigungsaufträge.FertigungsauftragPosition FAP, System.Collections.Hashtable VerplantesMaterial ,System.Collections.Hashtable HT_DispoDaten)
    {
      if (FAP.Typ == FAPositionsTyp.Technologie)
			{
				TLvi.SubItems[chBezeichnung.Index].Text = FAP.Bezeichnung;
				TLvi.SubItems[chBezeichnung2.Index].Text = FAP.Bezeichnung2;
				TLvi.SubItems[chNummer.Index].Text = FAP.PositionsNummerText;
                TLvi.SubItems[chNummer2.Index].Text = FAP.WaWiArtikel != null ? FAP.WaWiArtikel.Artikelnummer2 : "";
				TLvi.SubItems[chTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;

				// Version and drawing number come from this position's sub-order if there is one,
				// otherwise from the base article; if neither exists, both columns keep their
				// previous text.
				Fertigungsauftrag UnterAU = FAP.FEAuftrag.GetUnterAuftrag(FAP);
				if (UnterAU != null)
				{
					TLvi.SubItems[chVersion.Index].Text = UnterAU.Version;
					TLvi.SubItems[chZeichnNr.Index].Text = UnterAU.ZeichnungsNummer;
				}
				else // dann nimmt man den BasisArtikel
				{
					if(FAP?.WaWiArtikel?.BasisArtikel != null)
					{
						TLvi.SubItems[chVersion.Index].Text = FAP.WaWiArtikel.BasisArtikel.Version;
						TLvi.SubItems[chZeichnNr.Index].Text = FAP.WaWiArtikel.BasisArtikel.Zeichnungsnummer;
					}
				}

				TLvi.ImageIndex = 0;

				// Baugruppe

				PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase MatBase = GetMatZuordnungsBase(FAP);
				// If the assignment is a BaugruppenPosition or MaterialPosition,
				// FillStrukturListenMaterialItem overwrites the name, number, type, image and Tag
				// set above with that assignment's values.
				bool baugruppeOK = FillStrukturListenMaterialItem(TLvi, MatBase, FAP);

				// Child rows must already exist before this point; each direct child is passed to
				// SortTreeListViewItems, but the row itself is not.
				foreach(TreeListViewItem childTLV in TLvi.Items)
				{
					SortTreeListViewItems( childTLV );
				}


        return baugruppeOK || TLvi.Items.Count > 0;

			}
			else if (FAP.Typ == FAPositionsTyp.Arbeitsgang) // Ag
			{
				// TechPosition and its Arbeitsgang must be set for work-step positions; this line
				// reads both without a null check.
				TLvi.SubItems[chBezeichnung.Index].Text = FAP.TechPosition.Arbeitsgang.Bezeichnung;
				TLvi.SubItems[chNummer.Index].Text = FAP.TechPosition.Arbeitsgang.ArbeitsgangNummer;
				TLvi.SubItems[chTyp.Index].Text = FAPositionsTyp.Arbeitsgang.Bezeichnung;

				TLvi.ImageIndex = 6;

				foreach(TreeListViewItem childTLV in TLvi.Items)
				{
					SortTreeListViewItems( childTLV );
				}

				return TLvi.Items.Count > 0;
			}
			else if (FAP.Typ == FAPositionsTyp.Material)
			{
				PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase MatBase = GetMatZuordnungsBase(FAP);

				return FillStrukturListenMaterialItem(TLvi, MatBase, FAP);
			}

			return false;
		}

		/// <summary>
		/// Returns false and leaves the row untouched when either argument is null or MatBase is
		/// neither a MaterialPosition nor a BaugruppenPosition; both handled branches set the Tag
		/// and return true.
		/// </summary>
		private bool FillStrukturListenMaterialItem (TreeListViewItem TLvi, PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MatZuordnungBase MatBase, PPS.Fertigungsaufträge.FertigungsauftragPosition FAP)
    {
			if (MatBase != null && FAP != null)
			{
				if (MatBase is PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition)
				{
					PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition matPos = MatBase as PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition;

					#region Beschreibung setzen

					string artB2 = "";
					string artB2NrrForEins = "";
					// Any exception while reading article data is swallowed. Values assigned
					// before the failure are kept, so a failing BasisArtikel still leaves both
					// description strings filled.
					try
					{
						if (matPos.Artikel != null)
						{
							artB2 = matPos.Artikel.Beschreibung;
              artB2NrrForEins = matPos.Artikel.Artikelnummer2;

							if (matPos.Artikel.BasisArtikel != null)
							{

								TLvi.SubItems[chZeichnNr.Index].Text = matPos.Artikel.BasisArtikel.Zeichnungsnummer;
								TLvi.SubItems[chVersion.Index].Text = matPos.Artikel.BasisArtikel.Version;
							}
						}
					}
					catch
					{
					}

					TLvi.SubItems[chBezeichnung2.Index].Text = artB2;
					TLvi.SubItems[chBezeichnung.Index].Text = matPos.PrintBezeichnung;
					TLvi.SubItems[chNummer.Index].Text = matPos.PrintNummer;
          TLvi.SubItems[chNummer2.Index].Text = artB2NrrForEins; 

					// Customer-supplied material gets the translated "KB" in parentheses after the
					// material type label.
					if (matPos.IsKundenbeistellung)
					{
						TLvi.SubItems[chTyp.Index].Text = FAPositionsTyp.Material.Bezeichnung + " (" + Sprachtools.Translate("KB") + ")";
					}
					else
					{
						TLvi.SubItems[chTyp.Index].Text = FAPositionsTyp.Material.Bezeichnung;
					}
					#endregion

					WertEinheit varMat, fixMat, exkl, kumMat;
					// Variable, fixed, excluded and cumulative quantities all come from
					// BerechneMaterialMengen; the excluded quantity goes into the scrap column.
					// Each value is formatted with NKSMinAnzeigeWE.
					BerechneMaterialMengen(matPos, FAP, out varMat, out fixMat, out exkl, out kumMat);

					TLvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(varMat);
					TLvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(fixMat);
					TLvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(exkl);
					TLvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(kumMat);

					// The row keeps its MatZuordnungBase in Tag; image 5 marks material rows and
					// image 4 marks assembly rows.
					TLvi.Tag = MatBase;
					TLvi.ImageIndex = 5;

					return true;
				}
				else if (MatBase is PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition)
				{
					PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition baugruppePos = MatBase as PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition;

					#region Beschreibung setzen

					string artB2 = "";
					string artB2NrrForEins = "";
          
          // Everything in this block is best effort. If any step fails (for example a missing
          // article or technology), the assignments that follow it are skipped and
          // artB2/artB2NrrForEins stay empty.
          try
					{
						// Uses the same version and drawing-number rule as the technology branch:
						// the sub-order first, then the base article of the position's WaWi
						// article.
						Fertigungsauftrag auf = FAP.FEAuftrag.GetUnterAuftrag(FAP);

						if (auf != null)
						{
							TLvi.SubItems[chVersion.Index].Text = auf.Version;
							TLvi.SubItems[chZeichnNr.Index].Text = auf.ZeichnungsNummer;
						}
						else if (FAP.WaWiArtikel?.BasisArtikel != null)
						{
							TLvi.SubItems[chVersion.Index].Text = FAP.WaWiArtikel.BasisArtikel.Version;
							TLvi.SubItems[chZeichnNr.Index].Text = FAP.WaWiArtikel.BasisArtikel.Zeichnungsnummer;
						}

            // The second article number is assigned before the description, so a missing
            // technology or default variant in the next line still leaves the number filled.
            artB2NrrForEins = baugruppePos.Artikel.Artikelnummer2;
						artB2 = baugruppePos.Technologie.BasisArtikel.DefaultVariante.Beschreibung;						
					}
					catch
					{

					}

					TLvi.SubItems[chBezeichnung2.Index].Text = artB2;
					TLvi.SubItems[chBezeichnung.Index].Text = baugruppePos.Bezeichnung;
					TLvi.SubItems[chNummer.Index].Text = baugruppePos.Nummer;
          TLvi.SubItems[chNummer2.Index].Text = artB2NrrForEins;
					// Assembly rows show the technology type label, not the material label.
					TLvi.SubItems[chTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;

					#endregion

					WertEinheit varMat,fixMat, exkl,kumMat;
					BerechneMaterialMengen(baugruppePos, FAP, out varMat, out fixMat,out exkl, out kumMat);

					TLvi.SubItems[chMengeVar.Index].Text = Format.NKSMinAnzeigeWE(varMat);
					TLvi.SubItems[chMengeFix.Index].Text = Format.NKSMinAnzeigeWE(fixMat);
					TLvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(exkl);
					TLvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(kumMat);

					TLvi.Tag = MatBase;
					TLvi.ImageIndex = 4;

					return true;
				}
			}

			return false;
		}

    /// <summary>
    /// Looks up the date by the exact MatPosID first, then by the negated TechPosID (the assembly
    /// entry). Only if both are missing does it work one out. The hashtable must not be null, and
    /// its values must be DateTime.
    /// </summary>
    private DateTime GetDispoDate(int MatPosID, PPS.Fertigungsaufträge.FertigungsauftragPosition FAP, System.Collections.Hashtable HT_DispoDaten)
		{
			DateTime disoDateObj = DateTime.MinValue;

			if (HT_DispoDaten.Contains(MatPosID))
			{
				disoDateObj = (DateTime)HT_DispoDaten[MatPosID];
			}
			else if (HT_DispoDaten.Contains(-FAP.TechPosID)) //Baugruppe
			{
				disoDateObj = (DateTime)HT_DispoDaten[-FAP.TechPosID];
			}
			else
			{
				// The server date is fetched before the scheduled work step is looked up, and only
				// the branch without a scheduled work step uses it.
				DateTime serverDispoDate = User.Current.Datenbankverbindung.GetDate();

				TerminierterArbeitsgang terminierteAg = TerminierterArbeitsgang.GetTerminierteAGbyTechPos(FAP.TechPosID);
				if (terminierteAg == null)
				{
					// Wenn es keine TAGs mehr gibt (oder nie eins gab)
					if (FAP.FEAuftrag.WunschStart == null || FAP.FEAuftrag.WunschStart.Date < serverDispoDate)  // Auftrag bereits nach vorne gerutscht
					{
						disoDateObj = serverDispoDate;
					}
					else
					{
						DateTime wunschDate = FAP.FEAuftrag.WunschStart.Date;
						disoDateObj = wunschDate.Date;
					}
				}
				else
				{
					// A scheduled work step always wins over the order's wish start; only its
					// start date is used, without the time.
					disoDateObj = terminierteAg.Start.Date;
				}

				// Add cannot hit a duplicate key here, because this branch runs only when the
				// negated TechPosID is absent. Later calls for the same technology position then
				// take the second branch.
				HT_DispoDaten.Add(-FAP.TechPosID, disoDateObj); // Baugruppe
			}

			return disoDateObj;
		}

		#endregion

    #region Anzeigen

    /// <summary>
    /// Technologie must not be null. A non-null order takes priority over Auswahl, and an Auswahl
    /// that matches no branch leaves both lists empty.
    /// </summary>
    public void InitAuswahl(Technologie Technologie, WertEinheit OberoberMenge, PPS.Fertigungsaufträge.Fertigungsauftrag FA, MengenAuswertArt Auswahl)
		{
			this.aktPPSEintrichtung = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung();
			this.aktFertigungsauftrag = FA;
			aktTechnologie = Technologie;
			oberoberMenge = OberoberMenge;
			// The null check runs after the fields are assigned, so a failing call still replaces
			// the stored order, technology and quantity.
			if (aktTechnologie == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Technologie sollte über die Property Technologie zugewiesen werden!"));
			}

			tlvAnsicht.Empty();
			tlvLager.Empty();

			// Daten aktualisieren!
			if (FA != null)
			{
				// The early return skips the Refresh calls at the end of the method.
				FertigungsauftragAnzeigen(FA, Auswahl);
				return;
			}
			else if (Auswahl == MengenAuswertArt.StrukturStückliste)
			{
				// The row gets one string per column, so every SubItems index used below exists.
				TreeListViewItem tlvTech = new TreeListViewItem(new string[tlvAnsicht.Columns.Count], false);

				string art2 = "";
				try
				{
					art2 = aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung;
				}
				catch
				{
				}

				tlvTech.SubItems[chBezeichnung.Index].Text = aktTechnologie.Bezeichnung;
				tlvTech.SubItems[chBezeichnung2.Index].Text = art2;
				tlvTech.SubItems[chNummer.Index].Text = aktTechnologie.Nummer;
				// Variante is read without a try block, unlike the BasisArtikel chain above it.
				tlvTech.SubItems[chNummer2.Index].Text = aktTechnologie.Variante.Artikelnummer2;
				tlvTech.SubItems[chTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
				tlvTech.ImageIndex = 0;

				tlvTech.Tag = aktTechnologie;


				tlvAnsicht.Items.Add(tlvTech);
				tlvAnsicht.Visible = true;
				tlvLager.Visible = false;

				tlvAnsicht.BeginUpdate();
				// BeginUpdate before building and EndUpdate after expanding stop the list
				// repainting while rows are added.
				CreateStrukturStücklistenAnsicht(tlvTech, aktTechnologie, oberoberMenge);

        // Sorting runs after the whole structure is built, on each child of the root row.
        foreach (TreeListViewItem childTLV in tlvTech.Items)
				{
					SortTreeListViewItems( childTLV );
				}

				tlvAnsicht.ExpandAll();
        tlvAnsicht.EndUpdate();
			}
			else if (Auswahl == MengenAuswertArt.MengenStückliste)
			{

				TreeListViewItem tlvTech = new TreeListViewItem(new string[tlvAnsicht.Columns.Count], false);

				string art2 = "";
				try
				{
					art2 = aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung;
				}
				catch
				{
				}

				tlvTech.SubItems[chBezeichnung.Index].Text = aktTechnologie.Bezeichnung;
				tlvTech.SubItems[chBezeichnung2.Index].Text = art2;
				tlvTech.SubItems[chNummer.Index].Text = aktTechnologie.Nummer;
				tlvTech.SubItems[chNummer2.Index].Text = aktTechnologie.Variante.Artikelnummer2;
				tlvTech.SubItems[chTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
				tlvTech.ImageIndex = 0;
				tlvTech.Tag = aktTechnologie;

				tlvAnsicht.Items.Add(tlvTech);
				tlvAnsicht.Visible = true;
				tlvLager.Visible = false;

				// Only the quantity and stock modes clear these collections before their Create
				// step; the two structure modes do not touch them.
				materialien.Clear();
				baugruppen.Clear();

				tlvAnsicht.BeginUpdate();
				// CreateMengenStückliste runs before ShowMengenStückliste, which then receives the
				// root row.
				CreateMengenStückliste(oberoberMenge, aktTechnologie);
				ShowMengenStückliste(tlvTech);
				tlvAnsicht.ExpandAll();
				tlvAnsicht.EndUpdate();
			}
			else if (Auswahl == MengenAuswertArt.LagerÜbersicht)
			{
				// Unlike the stock-structure mode, this root row leaves the second number column
				// empty.
				TreeListViewItem tlvTech = new TreeListViewItem(new string[tlvLager.Columns.Count], false);

				tlvTech.SubItems[chLagerBez.Index].Text = aktTechnologie.Bezeichnung;
				try
				{
					tlvTech.SubItems[chLagerBez2.Index].Text = aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung;
				}
				catch
				{
				}
				tlvTech.SubItems[chLagerNummer.Index].Text = aktTechnologie.Nummer;
				tlvTech.SubItems[chLagerTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
				tlvTech.ImageIndex = 0;
				tlvTech.Tag = aktTechnologie;

				tlvLager.Items.Add(tlvTech);
				// Each mode shows exactly one of the two tree lists and hides the other.
				tlvAnsicht.Visible = false;
				tlvLager.Visible = true;
				materialien.Clear();
				baugruppen.Clear();

				tlvLager.BeginUpdate();
				CreateLagerÜbersicht(oberoberMenge, aktTechnologie);
				ShowLagerÜbersicht(tlvTech);
				tlvLager.ExpandAll();
				tlvLager.EndUpdate();

			}
			else if (Auswahl == MengenAuswertArt.LagerStrukturÜbersicht)
			{
				TreeListViewItem tlvTech = new TreeListViewItem(new string[tlvLager.Columns.Count], false);

				string art2 = "";
				try
				{
					art2 = aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung;
				}
				catch
				{
				}

				tlvTech.SubItems[chLagerBez.Index].Text = aktTechnologie.Bezeichnung;
				tlvTech.SubItems[chLagerBez2.Index].Text = art2;
				tlvTech.SubItems[chLagerNummer.Index].Text = aktTechnologie.Nummer;
				tlvTech.SubItems[chLagerNummer2.Index].Text = aktTechnologie.Variante.Artikelnummer2;
				tlvTech.SubItems[chLagerTyp.Index].Text = FAPositionsTyp.Technologie.Bezeichnung;
				tlvTech.ImageIndex = 0;

				tlvTech.Tag = aktTechnologie;

				tlvLager.Items.Add(tlvTech);
				tlvAnsicht.Visible = false;
				tlvLager.Visible = true;

				tlvLager.BeginUpdate();
				CreateLagerStrukturÜbersicht(tlvTech, aktTechnologie, oberoberMenge);
				tlvLager.ExpandAll();
				tlvLager.EndUpdate();
			}


			// Both lists are refreshed whatever mode was chosen, including when no branch matched.
			tlvLager.Refresh();
			tlvAnsicht.Refresh();
		}

		#endregion
	}
}
